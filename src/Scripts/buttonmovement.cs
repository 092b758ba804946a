/*
 * Handles on-screen touch buttons in the game scene. Update passes ButtonTexture to the inherited
 * TouchInput, and the On handlers act by Buttontype. Left and right move the player while touched.
 * The other types return to the start scene, retry, pause or toggle the ranking by setting GM's
 * static flags.
 */
using UnityEngine;

public class buttonmovement : touchmanger {
    public type Buttontype;

    public GameObject Playergameobject;

    public GUITexture ButtonTexture;

    public float Movespeed = 2.5f;

    public static bool dirright;

    private bool pause;
    private bool showGUI;

    private int ranktime = 0;

    public enum type {
        Leftbutton,

        Rightbutton,

        Playbutton,

        RankButton,

        Pausebutton,

        startbutton,

        menurank,
        sharerank,
    }

    private void Awake() {
    }

    Soundcrol SoundSource;
    // Use this for initialization
    private void Start() {
        SoundSource = GameObject.Find("Soundcrol").GetComponent<Soundcrol>();
    }

    // Update is called once per frame
    private void Update() {
        TouchInput(ButtonTexture);
    }

    private void OnFirstTouchBegin() {
        switch (Buttontype) {
            
            case type.startbutton:
                // timeScale persists across scene loads, so it is set back to 1 in case the game
                // was paused.
                SoundSource.SendMessage("Playbutton");
                GM.gamestart = false;
                pause = false;
                showGUI = false;
                Time.timeScale = 1;
                Application.LoadLevel("Startscene");
                break;
            case type.Playbutton:
                SoundSource.SendMessage("Playtryagain");
                // GM.up makes GM slide the panels up and restart the round.
                GM.up = true;
                GM.rankb = false;
                break;

            case type.RankButton:
                SoundSource.SendMessage("Playbutton");
                // ranktime limits the sort to the first press on this button instance; later
                // presses only toggle the board.
                if (ranktime == 0) {
                    Ranking.ranking();
                    ranktime++;
                }
                GM.rankb = !GM.rankb;
                break;

            case type.Pausebutton:
                SoundSource.SendMessage("Playbutton");
                pause = !pause;

                if (pause == true) {
                    // A time scale of 0 stops FixedUpdate, so GM stops spawning eggs and checking
                    // losses, and the countdown's WaitForSeconds stalls.
                    Time.timeScale = 0;

                    pause = true;
                    showGUI = true;
                }

                else if (pause == false) {
                    Time.timeScale = 1;
                    pause = false;
                    showGUI = false;
                }

                if (showGUI)
                {
                    GameObject.Find("Timeer").GetComponent<GUIText>().enabled = false;
                    GameObject.Find("Pause").GetComponent<GUITexture>().enabled = true;
                }
                else if (!showGUI)
                {
                    // The countdown text returns only while the countdown is still running,
                    // because gamestart turns true when it ends.
                    if (!GM.gamestart)
                    {
                        GameObject.Find("Timeer").GetComponent<GUIText>().enabled = true;

                    }
                    GameObject.Find("Pause").GetComponent<GUITexture>().enabled = false;
                }
                break;
        }
    }

    private void OnFirstTouch() {
        switch (Buttontype) {
            case type.Leftbutton:
                if (GM.gameover == false) {
                    // Multiplying by GM.dir swaps the direction while a purple egg's effect lasts.
                    // Time.deltaTime makes the speed Movespeed units per second.
                    Playergameobject.transform.Translate(-Vector2.right * Time.deltaTime * Movespeed * GM.dir);
                    dirright = false;
                }
                break;

            case type.Rightbutton:
                if (GM.gameover == false) {
					Playergameobject.transform.Translate(Vector2.right * Time.deltaTime * Movespeed * GM.dir);
                    dirright = true;
                }
                break;
        }
    }

    private void OnSecTouch() {
        switch (Buttontype) {
            case type.Leftbutton:
                if (GM.gameover == false) {
                    // Repeats the first-touch movement, so the button also moves the player on the
                    // second touch.
                    Playergameobject.transform.Translate(-Vector2.right * Time.deltaTime * Movespeed * GM.dir);
                    dirright = false;
                }
                break;

            case type.Rightbutton:
                if (GM.gameover == false) {
                    dirright = true;
					Playergameobject.transform.Translate(Vector2.right * Time.deltaTime * Movespeed * GM.dir);
                }
                break;
        }
    }

    private void OnSecTouchEnd() {
        switch (Buttontype) {
            case type.Leftbutton:
                break;

            case type.Rightbutton:
                break;
        }
    }
}
