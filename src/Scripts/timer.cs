/*
 * Counts down timesec seconds, playing a tick and updating the text each second. It then calls
 * timerunout on every listed object that has an ItimerListener component, such as GM, and skips
 * objects without one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class timer : MonoBehaviour {
    public Timertype t;
    public GUIText text;
    public List<GameObject> listeners = new List<GameObject>();
    public float timesec = 3;

    Soundcrol SoundSource;

    public enum Timertype {
        CountdownTimer
    }

    // Use this for initialization
    private void Start() {
        SoundSource = GameObject.Find("Soundcrol").GetComponent<Soundcrol>();
        StartCoroutine(CountDown());
    }

    // Update is called once per frame
    private void Update() {
    }

    private IEnumerator CountDown() {
        while (timesec > 0) {
            // WaitForSeconds uses scaled time, so a time scale of 0 holds the countdown. With
            // timesec 3, the text shows 2, 1 and 0.
            yield return new WaitForSeconds(1);
            timesec--;
            SoundSource.SendMessage("Playtime");
            showtext(timesec);
        }

        foreach (GameObject listener in listeners) {
            ItimerListener timerListener = (ItimerListener)listener.GetComponent(typeof(ItimerListener));
            if (timerListener != null) {
                timerListener.timerunout();
            }
        }
    }

    private void showtext(float amount) {
        text.text = Mathf.Max(0, amount).ToString();
    }
}
