/*
 * Shows the center sprite for the last catch result, which egg writes to the static egg.center.
 * Start resets the result to normal, and Update sets the matching sprite every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorlCenter : MonoBehaviour {
    public List<Sprite> Center = new List<Sprite>();
    // Use this for initialization
    private void Start() {
        egg.center = egg.centertype.normal;
    }

    private void Update() {
        // Center must hold at least six sprites, and its order differs from the enum order: normal
        // uses index 5 and good uses index 0.
        switch (egg.center) {
            case egg.centertype.normal:
                GetComponent<SpriteRenderer>().sprite = Center[5];
                break;
            case egg.centertype.good:
                GetComponent<SpriteRenderer>().sprite = Center[0];
                break;
            case egg.centertype.verygood:
                GetComponent<SpriteRenderer>().sprite = Center[1];
                break;
            case egg.centertype.purple:
                GetComponent<SpriteRenderer>().sprite = Center[2];
                break;
            case egg.centertype.miss:
                GetComponent<SpriteRenderer>().sprite = Center[3];
                break;
            case egg.centertype.black:
                GetComponent<SpriteRenderer>().sprite = Center[4];
                break;
        }
    }
}
