/*
 * Handles the menu scene's touch buttons: buttonnum 1 loads the start scene and buttonnum 2
 * toggles the ranking board. Update chooses target positions from the static menumove and eases
 * the menu and the board 10% of the way each frame. It also fades the black overlay once
 * Transformscene is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class menucorl : touchmanger {
    public static bool menumove = false;
    public GUITexture button;
    public int buttonnum;

    GameObject Guibutton;
    GameObject menu;
    GameObject Rankbord;

    Vector3 menupos;
    Vector3 bordpos;
    SpriteRenderer black;
    static public bool Transformscene;
    Soundcrol SoundSource;
    // Use this for initialization
    private void Start() {
        Guibutton = GameObject.Find("Guibutton");
        SoundSource = GameObject.Find("Soundcrol").GetComponent<Soundcrol>();

        black = GameObject.Find("black").GetComponent<SpriteRenderer>();
        bordpos = new Vector3(10, 0);

        menupos = new Vector3(0, 1.5f, 0);
        menu = GameObject.Find("menu");
        Rankbord = GameObject.Find("bord");
    }

    // Update is called once per frame
    private void Update() {
        if (menumove == true) {
            bordpos = new Vector3(0, 0);

            // With the board open, the menu moves up to y 5 while the board slides from x 10 to
            // the center.
            menupos = new Vector3(0, 5f, 0);
        }
        else {
            bordpos = new Vector3(10, 0);

            menupos = new Vector3(0, 1.5f, 0);
        }


        if (Transformscene)
        {
            Guibutton.SetActive(false);
            // Lerping to opaque white shows the overlay sprite's own colors at full alpha.
            Color blackout = new Color(1, 1, 1, 1);
            black.color = Color.Lerp(black.color, blackout, 0.2f);

        }

        menu.transform.position = Vector3.Lerp(menu.transform.position, menupos, 0.1f);
        Rankbord.transform.position = Vector3.Lerp(Rankbord.transform.position, bordpos, 0.1f);
        TouchInput(button);
    }

    private void OnFirstTouchBegin() {
        switch (buttonnum) {
            case 1:
                Transformscene = true;
                SoundSource.SendMessage("Playbutton");
                Application.LoadLevel("Startscene");
                break;

            case 2:
                SoundSource.SendMessage("Playbutton");
                // menumove is static, so the open or closed state carries over to later scene
                // loads.
                menumove = !menumove;


                break;
        }
    }
}
