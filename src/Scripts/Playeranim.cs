/*
 * Each physics step, counts the shared static flash value down, draws the sprite only on even
 * counts, and faces it by buttonmovement.dirright.
 */
using UnityEngine;

public class Playeranim : MonoBehaviour {
    public static int flash;

    SpriteRenderer sprite;

    // Use this for initialization
    private void Start() {
        sprite = GetComponent<SpriteRenderer>();
    }

    private void FixedUpdate() {
        if (flash > 0) {
            flash--;
            sprite.enabled = flash % 2 == 0;
        }
        sprite.flipX = !buttonmovement.dirright;
    }
}
