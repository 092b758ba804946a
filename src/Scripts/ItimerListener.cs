/// <summary>
/// Declares the single timerunout callback that an implementing script must provide.
/// </summary>
public interface ItimerListener {
    void timerunout();
}
