/*
 * Keeps the five best scores in PlayerPrefs keys "1" to "5". rank is kept ascending, so rank[5] is
 * first place, and rank[0] is a spare slot where a new score waits until sorting.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ranking : MonoBehaviour {

    public static int[] rank = new int[6];

    public Text rank1;
    public Text rank2;
    public Text rank3;
    public Text rank4;
    public Text rank5;

    bool addd = false;

    // Use this for initialization
    private void Start() {
        readrank();
        ranking();
        saverank();
    }

    // Update is called once per frame
    private void Update() {
        addrank();
        saverank();
        showrank();
    }

    private void showrank() {
        rank1.text = "1st ----- " + PlayerPrefs.GetInt("1");
        rank2.text = "2nd ----- " + PlayerPrefs.GetInt("2");
        rank3.text = "3rd ----- " + PlayerPrefs.GetInt("3");
        rank4.text = "4th ----- " + PlayerPrefs.GetInt("4");
        rank5.text = "5ive ----- " + PlayerPrefs.GetInt("5");
    }

    private void addrank() {
        // Once the game is over, a score above rank[0] that is not already in the array replaces
        // rank[0]. It reaches the saved places only when ranking() sorts again.
        if (GM.gameover && GM.score > rank[0]) {
            for (int i = 0; i < rank.Length; i++) {
                if (GM.score == rank[i]) {
                    break;
                }

                else if (GM.score != rank[i] && i == rank.Length - 1) {
                    rank[0] = GM.score;
                }
            }
        }
    }

    /// <summary>
    /// This is an ascending bubble sort over all six slots. Example: [25,10,20,30,40,50] becomes
    /// [10,20,25,30,40,50], so 10 falls into rank[0] and is no longer saved.
    /// </summary>
    public static void ranking() {
        for (int j = 0; j <= rank.Length; j++) {
            for (int i = 0; i < rank.Length - 1; i++) {
                if (rank[i] > rank[i + 1]) {
                    int tmp = rank[i];
                    rank[i] = rank[i + 1];
                    rank[i + 1] = tmp;
                }
            }
        }
    }

    public static void saverank() {
        PlayerPrefs.SetInt("5", rank[1]);
        PlayerPrefs.SetInt("4", rank[2]);
        PlayerPrefs.SetInt("3", rank[3]);
        PlayerPrefs.SetInt("2", rank[4]);
        PlayerPrefs.SetInt("1", rank[5]);
    }

    public static void readrank() {
        rank[1] = PlayerPrefs.GetInt("5");
        rank[2] = PlayerPrefs.GetInt("4");
        rank[3] = PlayerPrefs.GetInt("3");
        rank[4] = PlayerPrefs.GetInt("2");
        rank[5] = PlayerPrefs.GetInt("1");
    }
}
