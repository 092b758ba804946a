// Does Unity's part for the game: builds its two scenes in code from the objects the scripts look up,
// runs the engine's frames, turns typed commands into touches and keys, and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    /// <summary>
    /// Printed in place of the state when Do rejects a line; a rejected line runs no frames.
    /// </summary>
    const string Usage = "usage: tap NAME | hold NAME [NAME2] FRAMES | wait FRAMES | key A|Escape|Menu";

    /// <summary>
    /// An optional first argument seeds Random so a run can be repeated; one Frame runs before the
    /// first Show so every script has had Awake and Start.
    /// </summary>
    public static void Main(string[] args) {
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Register();
        Engine.Load("menu");
        Engine.Frame();
        Console.WriteLine(Show());
        // Quit is checked before each read, so a command that leads a script to call
        // Application.Quit still prints its state and then ends the loop.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;) {
            Console.WriteLine(Do(line) ? Show() : Usage);
        }
    }

    /// <summary>
    /// Engine.Load calls the builder stored under a name, so any scene name given to
    /// Application.LoadLevel must be registered here, or that load throws.
    /// </summary>
    public static void Register() {
        Engine.scenes["menu"] = Menu;
        Engine.scenes["Startscene"] = Game;
    }

    public static void Menu() {
        Sounds();
        var gui = Make("Guibutton", 0, 0);
        Make("black", 0, 0).AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        Make("menu", 0, 1.5f);
        // The board starts at x 10, beyond OnScreen's limit of 3, so Show reports it as out.
        Board();
        MenuButton("Play", 1, -1, gui);
        MenuButton("Rank", 2, -2.5f, gui);
    }

    public static void Game() {
        Sounds();
        var center = Make("Center", 0, 2);
        center.AddComponent<SpriteRenderer>();
        center.AddComponent<Animator>();
        center.AddComponent<CorlCenter>().Center.AddRange(
            new[] { "good", "verygood", "purple", "miss", "black", "normal" }.Select(n => new Sprite { name = n }));
        var ground = Make("ground", 0, -4);
        ground.tag = "ground";
        // The ground has no Rigidbody2D, so the stub's physics rests bodies on it: the player's
        // 0.8 box settles with its centre at -4 + (0.8 + 1) / 2 = -3.1, where it is placed.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
        var player = Make("PLAYER", 0, -3.1f);
        player.tag = "me";
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        var flash = player.AddComponent<Flashcolor>();
        flash.CollionOthersTag = "egg";
        flash.FlashColors.Add(new Color(1, 0, 0, 1));
        flash.OgColor = new Color(1, 1, 1, 1);
        var anim = Make("anim", 0, 0, player);
        anim.AddComponent<Animator>();
        anim.AddComponent<SpriteRenderer>();
        anim.AddComponent<Playeranim>();

        var gm = Make("GM", 0, 0).AddComponent<GM>();
        gm.n = Egg(egg.type.n);
        gm.g = Egg(egg.type.g);
        gm.p = Egg(egg.type.p);
        gm.b = Egg(egg.type.b);
        gm.v = Egg(egg.type.v);
        gm.l1 = Make("l1", -2.4f, 4.5f).AddComponent<SpriteRenderer>();
        gm.l2 = Make("l2", -1.9f, 4.5f).AddComponent<SpriteRenderer>();
        gm.l3 = Make("l3", -1.4f, 4.5f).AddComponent<SpriteRenderer>();
        gm.l4 = Make("l4", -0.9f, 4.5f).AddComponent<SpriteRenderer>();
        gm.l5 = Make("l5", -0.4f, 4.5f).AddComponent<SpriteRenderer>();
        // Made at y 8, past OnScreen's limit of 4, so the game over screen starts out of view.
        Make("GameoverScreen", 0, 8);
        var gui = Make("Guibutton", 0, 8);
        Board();
        // Play at (-1, -1) under Guibutton sits at (-1, 7), outside the |y| <= 5 that HitTest
        // accepts, so it cannot be tapped until the group moves down.
        Button("Play", buttonmovement.type.Playbutton, -1, -1, gui);
        Button("Rank", buttonmovement.type.RankButton, 1, -1, gui);
        Button("start", buttonmovement.type.startbutton, 0, -2.5f, gui);
        var pause = Button("pause", buttonmovement.type.Pausebutton, 2.4f, 4.5f);
        // The engine neither starts nor updates a disabled behaviour, so pause ignores taps until
        // a script enables it.
        pause.enabled = false;
        pause.ButtonTexture.enabled = false;
        Make("Pause", 0, 0).AddComponent<GUITexture>().enabled = false;
        Button("Left", buttonmovement.type.Leftbutton, -2, -4.5f).Playergameobject = player;
        Button("Right", buttonmovement.type.Rightbutton, 2, -4.5f).Playergameobject = player;

        var time = Make("Timeer", 0, 0);
        var timer = time.AddComponent<timer>();
        timer.text = time.AddComponent<GUIText>();
        timer.text.text = "3";
        timer.listeners.Add(gm.gameObject);
        var score = Make("score", 0, 3.5f);
        score.AddComponent<Scorecorl>().text = score.AddComponent<GUIText>();
        var camera = Make("Main Camera", 0, 0);
        // The tests measure camera shake as the offset from (0, 0, -10).
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camerashake>();
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null) {
        var o = new GameObject(name);
        // The position is set before the parent, so with the stub's Transform x and y become an
        // offset from the parent; a child made at (0, 0) sits wherever its parent is.
        o.transform.position = new Vector3(x, y);
        o.transform.parent = parent?.transform;
        return o;
    }

    static void Sounds() {
        var o = Make("Soundcrol", 0, 0);
        o.AddComponent<AudioSource>();
        o.AddComponent<Soundcrol>().SoundEffect.AddRange(new[] { "eating egg", "explosion", "break", "boom", "time", "try again", "button" }
            .Select(n => new AudioClip { name = n }));
    }

    /// <summary>
    /// Ranking gets its five Text components directly, because GetComponent&lt;Text&gt; would
    /// return the first one for all five.
    /// </summary>
    static void Board() {
        var o = Make("bord", 10, 0);
        var r = o.AddComponent<Ranking>();
        r.rank1 = o.AddComponent<Text>();
        r.rank2 = o.AddComponent<Text>();
        r.rank3 = o.AddComponent<Text>();
        r.rank4 = o.AddComponent<Text>();
        r.rank5 = o.AddComponent<Text>();
    }

    static void MenuButton(string name, int number, float y, GameObject parent) {
        var o = Make(name, 0, y, parent);
        var b = o.AddComponent<menucorl>();
        b.buttonnum = number;
        b.button = o.AddComponent<GUITexture>();
    }

    static buttonmovement Button(string name, buttonmovement.type type, float x, float y, GameObject parent = null) {
        var o = Make(name, x, y, parent);
        var b = o.AddComponent<buttonmovement>();
        b.Buttontype = type;
        b.ButtonTexture = o.AddComponent<GUITexture>();
        return b;
    }

    // A prefab: not in the scene itself.
    static GameObject Egg(egg.type type) {
        // The GameObject constructor adds every object to Engine.objects; removing it here keeps
        // the prefab out of Find, Frame, physics and Show, while Instantiate's clones join the
        // scene through that same constructor.
        var o = new GameObject(type.ToString()) { tag = "egg", layer = 8 };
        Engine.objects.Remove(o);
        o.AddComponent<egg>().e1 = type;
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<Animator>();
        o.AddComponent<CircleCollider2D>().size = new Vector2(0.5f, 0.5f);
        o.AddComponent<Rigidbody2D>();
        return o;
    }

    /// <summary>
    /// A finger at the button's own position lands in its texture whenever the button is on screen;
    /// the name must belong to an active object, or Find gives null and this throws.
    /// </summary>
    public static Touch Finger(string button, TouchPhase phase) {
        var p = GameObject.Find(button).transform.position;
        return new Touch { position = new Vector2(p.x, p.y), phase = phase };
    }

    /// <summary>
    /// Touches are added again every frame because Frame clears Input at its end.
    /// </summary>
    public static void Frames(int count, params Touch[] touches) {
        for (int i = 0; i < count && !Application.quit; i++) {
            Input.touches.AddRange(touches);
            Engine.Frame();
        }
    }

    // Runs one typed command; false when it is not one.
    public static bool Do(string line) {
        // For "hold Play Left 11", counted is true with n 11 and buttons are Play and Left; for
        // "tap Play" the only button is Play; for wait and key there are none.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n = 0;
        bool counted = w.Length > 1 && int.TryParse(w[^1], out n) && n > 0;
        var buttons = w.Skip(1).Take(w.Length - (w.FirstOrDefault() == "tap" ? 1 : 2)).ToArray();
        // Each named button must be an active object with a GUITexture, so Finger cannot fail; an
        // empty line passes here with no buttons and then returns false from the switch.
        if (!buttons.All(b => GameObject.Find(b)?.GetComponent<GUITexture>() != null)) return false;
        switch (w.FirstOrDefault()) {
            case "wait" when w.Length == 2 && counted:
                Frames(n);
                return true;
            case "tap" when w.Length == 2:
                Frames(1, Finger(w[1], TouchPhase.Began));
                Frames(1, Finger(w[1], TouchPhase.Ended));
                return true;
            // A hold of n frames takes n + 1: "hold Right 11" gives Began, ten Stationary frames,
            // then Ended. Two names become touches 0 and 1, which touchmanger answers differently.
            case "hold" when w.Length is 3 or 4 && counted:
                for (int i = 0; i <= n; i++) {
                    var phase = i == 0 ? TouchPhase.Began : i == n ? TouchPhase.Ended : TouchPhase.Stationary;
                    Frames(1, buttons.Select(b => Finger(b, phase)).ToArray());
                }
                return true;
            // Enum.TryParse also accepts numbers, so "key 1" presses Escape; the key lasts one
            // frame, since Frame clears it.
            case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key):
                Input.keys.Add(key);
                Frames(1);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Stricter than the screen in y: the menu at y 1.5 is in, while the board at x 10 and the game
    /// over screen at y 8 are out.
    /// </summary>
    static bool OnScreen(string name) {
        var p = GameObject.Find(name).transform.position;
        return Math.Abs(p.x) < 3 && Math.Abs(p.y) < 4;
    }

    /// <summary>
    /// Only active eggs in Engine.objects are listed, so prefabs never appear; the timer shows only
    /// while its text is enabled.
    /// </summary>
    public static string Show() {
        var r = GameObject.Find("bord").GetComponent<Ranking>();
        string ranks = "ranks: " + string.Join(", ", new[] { r.rank1, r.rank2, r.rank3, r.rank4, r.rank5 }.Select(t => t.text));
        if (Engine.loaded == "menu") {
            return $"[menu] menu {(OnScreen("menu") ? "in" : "up")}, rank board {(OnScreen("bord") ? "in" : "out")}\n  {ranks}";
        }
        var timer = GameObject.Find("Timeer").GetComponent<GUIText>();
        int lives = new[] { "l1", "l2", "l3", "l4", "l5" }.Count(l => GameObject.Find(l).GetComponent<SpriteRenderer>().enabled);
        var eggs = Engine.objects.Select(o => o.GetComponent<egg>()).Where(e => e != null && e.gameObject.activeInHierarchy)
            .Select(e => $" {e.e1}({e.transform.position.x:0.0},{e.transform.position.y:0.0})");
        return $"[game] score {GameObject.Find("score").GetComponent<GUIText>().text}{(timer.enabled ? ", timer " + timer.text : "")}"
            + $", lives {lives}, player x {GameObject.Find("PLAYER").transform.position.x:0.00}"
            + $", centre {GameObject.Find("Center").GetComponent<SpriteRenderer>().sprite?.name}, eggs:{string.Join("", eggs)}\n"
            + $"  high {GM.high}, game over screen {(OnScreen("GameoverScreen") ? "in" : "out")}, rank board {(OnScreen("bord") ? "in" : "out")}"
            + $", pause {(GameObject.Find("Pause").GetComponent<GUITexture>().enabled ? "on" : "off")}, {ranks}";
    }
}
