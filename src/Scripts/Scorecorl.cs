/*
 * Copies the static GM.score into the GUI text every frame.
 */
using UnityEngine;

public class Scorecorl : MonoBehaviour {
    public GUIText text;

    // Update is called once per frame
    private void Update() {
        text.text = GM.score.ToString();
    }
}
