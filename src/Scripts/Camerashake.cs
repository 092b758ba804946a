/*
 * Shakes the camera when the A key is pressed or another script sets the static shake flag;
 * otherwise it eases the camera back to (0, 0, -10) by 10% of the remaining gap each frame.
 */
using UnityEngine;

public class Camerashake : MonoBehaviour
{
    Vector3 newpos;
    public static bool shake;
    private float curtime = 0;
    private float shaketime = 10;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            shake = true;
        }

        if (shake)
        {

            this.transform.position =Vector3.Lerp(this.transform.position, new Vector3(0,0,-10),0.1f);
            newpos = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), -10);
            // curtime counts frames, so with shaketime 10, frames 1 to 9 jitter and frame 10
            // clears the flag and the counter.
            curtime++;

            if(curtime < shaketime)
            {
                this.transform.position = Vector3.Lerp(this.transform.position, newpos, 0.1f);
            }
            else
            {
                curtime = 0;
                shake = false;
            }


        }
       else
        {
            this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(0, 0, -10), 0.1f);
        }

    }
}
