/*
 * Tints the SpriteRenderer through FlashColors. The Flash coroutine sets the current target index,
 * and Update eases the color toward that target, or back to OgColor once flashing ends. Flashing
 * starts in Start for StrartFlash, runs practically forever for AlwaysFlash, or begins on a
 * collision with an object tagged CollionOthersTag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Flashcolor : MonoBehaviour {
    public FlashType type;
    public List<Color> FlashColors = new List<Color>();
    public string CollionOthersTag;
    public float FlashTime = 1;
    [Range(0.01f, 1)]
    public float FlashSpeed = 0.3f;
    public Color OgColor;
    [Range(0.01f, 1)]
    public float smooth = 0.1f;

    private int colornum;
    private bool changecolor;

    public enum FlashType {
        Collison,
        StrartFlash,
        AlwaysFlash
    }

    // Use this for initialization
    private void Start() {
        if (type == FlashType.StrartFlash) {
            StartCoroutine(Flash(FlashSpeed, FlashTime));
        }
        else if (type == FlashType.AlwaysFlash) {
            FlashTime = 100000000000000;
            StartCoroutine(Flash(FlashSpeed, FlashTime));
        }
    }

    // Update is called once per frame
    private void Update() {
        if (type == FlashType.AlwaysFlash) {
            FlashTime++;
        }

        if (changecolor == true) {
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, FlashColors[colornum], smooth);
        }
        else if (changecolor == false) {
            GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, OgColor, smooth);
        }
    }

    private void OnCollisionEnter2D(Collision2D coll) {
        if (type == FlashType.Collison) {
            if (coll.gameObject.tag == CollionOthersTag) {
                StartCoroutine(Flash(FlashSpeed, FlashTime));
            }
        }
    }

    private IEnumerator Flash(float flashspeed, float flashtime) {
        changecolor = true;
        float current = Time.time;
        // Elapsed time is checked only after a full pass over the list, so each pass holds every
        // color for flashspeed seconds. Entries equal to transparent black (0,0,0,0) are skipped,
        // and a list holding only such entries ends the flash at once.
        while (Time.time - current < flashtime && FlashColors.Exists(c => c != new Color(0, 0, 0, 0))) {
            foreach (Color listcolor in FlashColors) {
                if (listcolor != new Color(0, 0, 0, 0)) {
                    // IndexOf returns the first matching entry, so a repeated color always points
                    // at its first position.
                    colornum = FlashColors.IndexOf(listcolor);
                    yield return new WaitForSeconds(flashspeed);
                }
            }
        }
        changecolor = false;
    }
}
