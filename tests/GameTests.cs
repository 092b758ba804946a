/*
 * Plays the game as a user would, through the host's scene builders, the stub engine's frames and
 * the host's typed commands, and checks score, lives, eggs, screens and saved ranks. The
 * constructor resets every static the scripts share, clears saved prefs, reseeds Random with 1 and
 * loads the game scene without running a frame, so Awake and Start come with the first Wait. A
 * frame is 0.02 seconds, so 50 frames make one second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes the start builds, from a fresh state, as a player would.
public class GameTests {
    public GameTests() {
        GM.score = GM.errcount = 0;
        GM.gameover = GM.up = GM.rankb = GM.gamestart = false;
        GM.dir = 1;
        Ranking.rank = new int[6];
        menucorl.menumove = menucorl.Transformscene = false;
        Camerashake.shake = false;
        Playeranim.flash = 0;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quit = false;
        UnityEngine.Random.InitState(1);
        Host.Register();
        Engine.Load("Startscene");
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static GM Gm => Find("GM").GetComponent<GM>();
    static Vector3 Player => Find("PLAYER").transform.position;
    /// <summary>
    /// Only clones count, since Host.Egg keeps the prefabs out of Engine.objects.
    /// </summary>
    static List<egg> Eggs => Engine.objects.Select(o => o.GetComponent<egg>()).Where(e => e != null).ToList();
    static string Centre => Find("Center").GetComponent<SpriteRenderer>().sprite.name;
    static bool Shown(string life) => Find(life).GetComponent<SpriteRenderer>().enabled;
    static void Wait(int frames) => Host.Frames(frames);

    /// <summary>
    /// A clone at y 0 can only fall onto the player near its x: the two boxes meet within (0.8 +
    /// 0.5) / 2 = 0.65, so a drop 2 to the side lands clear of it.
    /// </summary>
    static GameObject Drop(GameObject prefab, float x) => Object.Instantiate(prefab, new Vector3(x, 0), Quaternion.identity);

    /// <summary>
    /// Gives up after 100 frames, two seconds, and then fails.
    /// </summary>
    static void WaitUntil(System.Func<bool> done) {
        for (int i = 0; i < 100 && !done(); i++) Wait(1);
        Assert.True(done());
    }

    [Fact]
    public void CountdownShowsTwoOneZeroASecondApartThenStartsPlay() {
        var text = Find("Timeer").GetComponent<GUIText>();
        foreach (var n in new[] { "2", "1", "0" }) {
            Wait(49);
            Assert.NotEqual(n, text.text);
            Assert.False(GM.gamestart);
            Wait(1);
            Assert.Equal(n, text.text);
        }
        Assert.True(GM.gamestart);
        Assert.False(text.enabled);
    }

    [Fact]
    public void HeldButtonsMoveThePlayerUntilTheGameIsOver() {
        float x = Player.x;
        Host.Do("hold Right 11");
        Assert.Equal(x + 0.5f, Player.x, 3);
        Host.Do("hold Play Left 11");
        Assert.Equal(x, Player.x, 3);
        GM.ChangeDir();
        Host.Do("hold Right 11");
        Assert.Equal(x - 0.5f, Player.x, 3);
        GM.gameover = true;
        Host.Do("hold Left 11");
        Assert.Equal(x - 0.5f, Player.x, 3);
    }

    [Fact]
    public void OncePlayStartsAnEggAppearsAtTheTopEveryMotherFrames() {
        // Moving the player to x 15 keeps it from catching anything; the first egg appears on the
        // 200th frame at y 6, above the screen's top of 5.
        Find("PLAYER").transform.position = new Vector3(15, 0);
        Wait(199);
        Assert.Empty(Eggs);
        Wait(1);
        var first = Assert.Single(Eggs);
        Assert.Equal(egg.type.n, first.e1);
        Assert.Equal(6, first.transform.position.y, 1);
        Wait(Gm.mother - 1);
        Assert.Single(Eggs);
        Wait(1);
        Assert.Equal(2, Eggs.Count);
    }

    [Fact]
    public void CaughtEggsScoreByColour() {
        var score = Find("score").GetComponent<GUIText>();
        foreach (var (prefab, total, centre) in new[] { (Gm.n, 1, "good"), (Gm.g, 3, "verygood"), (Gm.v, 13, "verygood") }) {
            var falling = Drop(prefab, Player.x);
            WaitUntil(() => !Engine.objects.Contains(falling));
            Wait(1);
            Assert.Equal(total, GM.score);
            Assert.Equal(total.ToString(), score.text);
            Assert.Equal(centre, Centre);
        }
    }

    [Fact]
    public void EachEggOnTheGroundTakesTheNextLifeAndBreaks() {
        // Lives go out from l5 down, one per missed egg; four misses leave l1 shown and the game
        // still running.
        var lives = new[] { "l5", "l4", "l3", "l2" };
        for (int missed = 1; missed <= 4; missed++) {
            var broken = Drop(Gm.n, Player.x + 2).GetComponent<Animator>();
            WaitUntil(() => broken.trigger == "break");
            Wait(1);
            Assert.Equal(missed, GM.errcount);
            Assert.Equal("miss", Centre);
            Assert.All(lives.Take(missed), l => Assert.False(Shown(l)));
            Assert.All(lives.Skip(missed).Append("l1"), l => Assert.True(Shown(l)));
            Assert.False(GM.gameover);
        }
    }

    [Fact]
    public void TheFifthMissEndsTheGameAndKeepsABeatenHighScore() {
        // A first frame lets Awake and Start run before the statics are set. The fifth miss then
        // ends the game and saves the score of 3 as high, and a lower score afterwards leaves it.
        Wait(1);
        GM.errcount = 4;
        GM.score = 3;
        Drop(Gm.n, Player.x + 2);
        WaitUntil(() => GM.gameover);
        Wait(30);
        Assert.Equal(3, PlayerPrefs.GetInt("high"));
        Assert.All(new[] { "l1", "l2", "l3", "l4", "l5" }, l => Assert.False(Shown(l)));
        Assert.False(Find("pause").GetComponent<buttonmovement>().enabled);
        Assert.Equal(0, Find("GameoverScreen").transform.position.y, 0);
        GM.score = 2;
        Wait(1);
        Assert.Equal(3, PlayerPrefs.GetInt("high"));
    }

    [Fact]
    public void ABlackEggCaughtEndsTheGameAndOnTheGroundOnlyShakes() {
        // A black egg on the ground shakes the camera but costs no life; caught, it ends the game
        // and sets errcount to 5.
        var camera = Find("Main Camera").transform;
        Drop(Gm.b, Player.x + 2);
        WaitUntil(() => Camerashake.shake);
        Assert.Equal(0, GM.errcount);
        Wait(1);
        Assert.NotEqual(new Vector3(0, 0, -10), camera.position);
        Assert.False(GM.gameover);
        Wait(60);
        Drop(Gm.b, Player.x);
        WaitUntil(() => GM.gameover);
        Assert.True(Camerashake.shake);
        Assert.Equal(5, GM.errcount);
    }

    [Fact]
    public void APurpleEggTurnsTheControlsRoundForTwoSecondsAndMakesThePlayerBlink() {
        var sprite = Find("anim").GetComponent<SpriteRenderer>();
        Drop(Gm.p, Player.x);
        WaitUntil(() => GM.dir == -1);
        Wait(1);
        bool blink = sprite.enabled;
        Wait(1);
        Assert.NotEqual(blink, sprite.enabled);
        Wait(20);
        Assert.Equal(0, Playeranim.flash);
        Assert.True(sprite.enabled);
        Assert.Equal(-1, GM.dir);
        Wait(78);
        Assert.Equal(1, GM.dir);
    }

    [Fact]
    public void TryAgainMovesTheScreensUpAndStartsAFreshGame() {
        var oldGm = Gm;
        GM.score = 4;
        GM.errcount = 5;
        GM.dir = -1;
        Wait(40);
        Host.Do("tap Play");
        Wait(20);
        Assert.True(Find("GameoverScreen").transform.position.y > 5);
        Assert.Same(oldGm, Gm);
        Wait(60);
        Assert.NotSame(oldGm, Gm);
        Assert.Equal((0, 0, 1, false, false), (GM.score, GM.errcount, GM.dir, GM.gameover, GM.gamestart));
        Assert.Equal("3", Find("Timeer").GetComponent<GUIText>().text);
    }

    [Fact]
    public void TheRankBoardComesInWithTheTopFiveAndTheFinishedScoreOnce() {
        int[] saved = { 9, 5, 3, 2, 1 };
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt((i + 1).ToString(), saved[i]);
        GM.score = 4;
        GM.errcount = 5;
        Wait(40);
        Host.Do("tap Rank");
        Wait(60);
        Assert.Equal(0, Find("bord").transform.position.x, 1);
        var ranking = Find("bord").GetComponent<Ranking>();
        Assert.Equal("1st ----- 9", ranking.rank1.text);
        Assert.Equal("3rd ----- 4", ranking.rank3.text);
        Assert.Equal("5ive ----- 2", ranking.rank5.text);
        Host.Do("tap Rank");
        Wait(60);
        Assert.Equal(10, Find("bord").transform.position.x, 1);
        Assert.Equal(new[] { 9, 5, 4, 3, 2 }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt(i.ToString())));
    }

    [Fact]
    public void PauseStopsTimeAndShowsTheOverlayUntilTappedAgain() {
        var text = Find("Timeer").GetComponent<GUIText>();
        var falling = Drop(Gm.n, Player.x + 2).transform;
        Wait(1);
        Host.Do("tap pause");
        float y = falling.position.y;
        Wait(100);
        Assert.Equal(y, falling.position.y);
        Assert.Equal("3", text.text);
        Assert.False(text.enabled);
        Assert.True(Find("Pause").GetComponent<GUITexture>().enabled);
        Host.Do("tap pause");
        Wait(1);
        Assert.True(falling.position.y < y);
        Assert.True(text.enabled);
        Assert.False(Find("Pause").GetComponent<GUITexture>().enabled);
    }

    [Fact]
    public void TheStartButtonReloadsTheGameWaitingForTheCountdown() {
        var oldGm = Gm;
        Wait(150);
        GM.errcount = 5;
        Wait(40);
        Host.Do("tap start");
        Assert.NotSame(oldGm, Gm);
        Assert.False(GM.gamestart);
        Assert.Equal("3", Find("Timeer").GetComponent<GUIText>().text);
    }

    [Fact]
    public void TheMenuMovesForTheBoardAndPlayLoadsTheGame() {
        // Loads the menu directly; a Rank tap moves the menu up to y 5 as the board comes in, and
        // Play loads Startscene within the tap.
        Engine.Load("menu");
        Host.Do("tap Rank");
        Wait(60);
        Assert.Equal(5, Find("menu").transform.position.y, 1);
        Assert.Equal(0, Find("bord").transform.position.x, 1);
        Host.Do("tap Play");
        Assert.True(menucorl.Transformscene);
        Assert.Equal("Startscene", Engine.loaded);
        Assert.NotNull(Find("GM"));
    }

    [Fact]
    public void EscapeAndMenuQuitAndAShakesTheCamera() {
        var camera = Find("Main Camera").transform;
        Host.Do("key A");
        Assert.NotEqual(new Vector3(0, 0, -10), camera.position);
        Wait(80);
        var off = camera.position - new Vector3(0, 0, -10);
        Assert.True(System.Math.Abs(off.x) + System.Math.Abs(off.y) < 0.01f);
        foreach (var key in new[] { "Escape", "Menu" }) {
            Application.quit = false;
            Host.Do("key " + key);
            Assert.True(Application.quit);
        }
    }

    [Fact]
    public void TheTaggedObjectMakesTheSpriteFlashAndReturnToItsColour() {
        var sprite = Find("PLAYER").GetComponent<SpriteRenderer>();
        var white = new Color(1, 1, 1, 1);
        Wait(10);
        Assert.Equal(white, sprite.color);
        Drop(Gm.n, Player.x);
        WaitUntil(() => sprite.color.g < 0.5f);
        Wait(150);
        Assert.Equal(1, sprite.color.g, 2);
        Find("PLAYER").GetComponent<Flashcolor>().FlashColors[0] = new Color(0, 0, 0, 0);
        Drop(Gm.n, Player.x);
        Assert.True(System.Threading.Tasks.Task.Run(() => WaitUntil(() => GM.score == 2)).Wait(5000));
        Wait(10);
        Assert.Equal(1, sprite.color.g, 2);
    }

    [Fact]
    public void RanksSortAscendingAndAreSavedBestFirst() {
        Ranking.rank = new[] { 6, 5, 1, 9, 3, 7 };
        Ranking.ranking();
        Assert.Equal(new[] { 1, 3, 5, 6, 7, 9 }, Ranking.rank);
        Ranking.saverank();
        Assert.Equal(new[] { 9, 7, 6, 5, 3 }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt(i.ToString())));
        Ranking.rank = new int[6];
        Ranking.readrank();
        Assert.Equal(new[] { 0, 3, 5, 6, 7, 9 }, Ranking.rank);
    }

    [Fact]
    public void NewColoursAppearAsTheScoreGrows() {
        GM.gamestart = true;
        var known = new HashSet<egg>();
        var bands = new[] {
            (5, 1000, new[] { egg.type.n }),
            (7, 1000, new[] { egg.type.n, egg.type.g }),
            (12, 1000, new[] { egg.type.n, egg.type.g, egg.type.b }),
            (30, 2000, new[] { egg.type.n, egg.type.g, egg.type.p, egg.type.b }),
            (60, 3000, new[] { egg.type.n, egg.type.g, egg.type.p, egg.type.b, egg.type.v }),
        };
        foreach (var (score, frames, types) in bands) {
            var seen = new SortedSet<egg.type>();
            for (int i = 0; i < frames; i++) {
                GM.score = score;
                GM.errcount = 0;
                GM.gameover = false;
                Engine.Frame();
                seen.UnionWith(Eggs.Where(known.Add).Select(e => e.e1));
            }
            Assert.Equal(types, seen);
        }
    }

    [Fact]
    public void TouchesOffAButtonOrOffTheScreenOrSecondToBeginPressNothing() {
        float x = Player.x;
        Host.Frames(10, new Touch { position = new Vector2(0, 0), phase = TouchPhase.Stationary });
        Assert.Equal(x, Player.x);
        Host.Do("tap Play");
        Assert.False(GM.up);
        Wait(1);
        Host.Frames(1, Host.Finger("Left", TouchPhase.Stationary), Host.Finger("pause", TouchPhase.Began));
        Assert.Equal(1, Time.timeScale);
    }
}
