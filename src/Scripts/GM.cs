/*
 * Runs one round of the egg-catching game. Each fixed step it checks the quit keys, ends the game
 * after more than four errors, slides the game-over and rank panels, hides life icons and spawns
 * eggs. State is shared through static fields that egg, buttonmovement, Ranking and the countdown
 * read and write. Eggs spawn only after timerunout sets gamestart, and restart resets the statics
 * because they outlive scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GM : MonoBehaviour,ItimerListener {
    public static int score;
    public float inspeed;
    public int ram;

    public GameObject n;
    public GameObject g;
    public GameObject p;
    public GameObject b;
    public GameObject v;
    public GameObject rainbow;
    public GameObject bonus;

    public SpriteRenderer l1;
    public SpriteRenderer l2;
    public SpriteRenderer l3;
    public SpriteRenderer l4;
    public SpriteRenderer l5;

    GameObject gameoverscreen;
    GameObject Guibutton;
    GameObject Rankbord;
    GameObject Pause;

    public static bool gameover;
    public static bool up;
    public static bool rankb;
    public static bool bonustime;
    public static bool gamestart;
    public static int errcount;
    public static int high;
    public static float timer;


    public int eggtime;
    protected float speed = 2.0f;

    public static int dir = 1;

    public int mother = 80;

    /// <summary>
    /// The countdown timer calls this through ItimerListener when it reaches zero. It lets eggs
    /// spawn and hides the countdown text.
    /// </summary>
    public void  timerunout()
    {
        gamestart = true;
        GameObject.Find("Timeer").GetComponent<GUIText>().enabled = false;
    }

    private void FixedUpdate() {
        detectExitkey();
        losedetect();
        gameovermoveinUP();
        showlife();
        eggappeartime();
    }

    private void Start() {
        high = PlayerPrefs.GetInt("high");

        gameoverscreen = GameObject.Find("GameoverScreen");
        Guibutton = GameObject.Find("Guibutton");
        Rankbord = GameObject.Find("bord");
        Pause = GameObject.Find("pause");
		Pause.GetComponent<GUITexture>().enabled = true;
		Pause.GetComponent<buttonmovement>().enabled = true;
    }

    // Update is called once per frame
    private void Update() {
    }

    /// <summary>
    /// dir is 1 or -1 and multiplies the player's movement, so each call swaps the left and right
    /// controls.
    /// </summary>
    public static void ChangeDir() {
        dir *= -1;
    }

    private void eggappeartime() {
        eggtime++;

        // The spawn interval shrinks as the score rises and stops updating once it is 25 or less.
        // For example, score 10 gives 100 - 50 = 50 fixed steps between eggs.
        if (mother > 25) {
            mother = 100 - score * 5;
        }
        if (eggtime % mother == 0 && gamestart) {
            {
                instanceEgg();
            }
        }
    }

    private void instanceEgg() {
        if (gameover == false) {
            // Random.Range with ints excludes its upper bound, so each tier adds one egg kind. Up
            // to 5 only n spawns, then g joins, b from 10, p from 25 and v from 40. A score of
            // exactly 5 falls in the first branch.
            if (score <= 5) {
                ram = 1;
            }
            else if (score >= 5 && score < 10)
                ram = Random.Range(1, 3);
            else if (score >= 10 && score < 25)
                ram = Random.Range(1, 4);
            else if (score >= 25 && score < 40)
                ram = Random.Range(1, 5);
            else if (score >= 40 && score < 55)
                ram = Random.Range(1, 6);
            else if (score >= 55)
                ram = Random.Range(1, 6);



            Vector3 last = new Vector3(Random.Range(-2.2f, 2.3f), 6, 0);
            switch (ram) {
                case 1:
                    Instantiate(n, last, Quaternion.identity);
                    break;
                case 2:
					Instantiate(g, last, Quaternion.identity);
                    break;

                case 3:
                    Instantiate(b, last, Quaternion.identity);
                    break;

                case 4:
                    Instantiate(p, last, Quaternion.identity);
                    break;

                case 5:
                    Instantiate(v, last, Quaternion.identity);
                    break;
            }
        }
    }

    private void losedetect() {
        // Black eggs add 5 at once and other eggs add 1 per miss, so the fifth miss ends the game.
        // This repeats every fixed step, which keeps easing the panels toward the center.
        if (errcount > 4) {
            gameover = true;

            if (score > high) {
                high = score;

                PlayerPrefs.SetInt("high", score);
            }

			Pause.GetComponent<GUITexture>().enabled = false;
			Pause.GetComponent<buttonmovement>().enabled = false;

            Vector3 p1 = new Vector3(0, 0, 0);
            gameoverscreen.transform.position = Vector3.Lerp(gameoverscreen.transform.position, p1, 0.1f);
            Guibutton.transform.position = Vector3.Lerp(Guibutton.transform.position, p1, 0.1f);
        }
    }

    private void gameovermoveinUP() {
        if (up) {
            // Clearing errcount stops losedetect from pulling the panels back down while they
            // slide up.
            errcount = 0;
            Vector3 p1 = new Vector3(0, 8, 0);
            gameoverscreen.transform.position = Vector3.Lerp(gameoverscreen.transform.position, p1, 0.1f);
            Guibutton.transform.position = Vector3.Lerp(Guibutton.transform.position, p1, 0.1f);

            // The Invoke is queued on every fixed step while up is true. restart clears up and
            // reloads the start scene.
            Invoke("restart", 1.5f);
        }
        if (rankb) {
            Vector3 Bordin = new Vector3(0, 0, 0);
            Vector3 Bordout = new Vector3(0, 6f, 0);
            gameoverscreen.transform.position = Vector3.Lerp(gameoverscreen.transform.position, Bordout, 0.1f);
            Rankbord.transform.position = Vector3.Lerp(Rankbord.transform.position, Bordin, 0.1f);
        }

        else if (!rankb) {
            Vector3 p1 = new Vector3(10, 0, 0);
            Rankbord.transform.position = Vector3.Lerp(Rankbord.transform.position, p1, 0.1f);
        }
    }

    private void showlife() {
        if (gameover) {
            l1.enabled = false;
            l2.enabled = false;
            l3.enabled = false;
            l4.enabled = false;
            l5.enabled = false;
        }

        // Each case hides one icon, from l5 down to l1. Icons hidden by earlier misses stay hidden
        // as errcount rises one at a time.
        switch (errcount) {
            case 1:
                l5.enabled = false;
                break;

            case 2:
                l4.enabled = false;
                break;

            case 3:
                l3.enabled = false;
                break;

            case 4:
                l2.enabled = false;
                break;

            case 5:
                l1.enabled = false;
                break;
        }
    }

    private void restart() {
        // Static fields keep their values across LoadLevel, so they are reset here for the next
        // round.
        dir = 1;
        errcount = 0;
        gameover = false;
        score = 0;
        up = false;
        gamestart = false;
        Application.LoadLevel("Startscene");
    }
    private void detectExitkey()
    {
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

}
