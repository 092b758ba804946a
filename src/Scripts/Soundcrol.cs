using System.Collections.Generic;
using UnityEngine;

public class Soundcrol : MonoBehaviour {
    private AudioSource Sorce;
    public List<AudioClip> SoundEffect = new List<AudioClip>();

    // Use this for initialization
    private void Awake() {
        Sorce = GetComponent<AudioSource>();
    }

    private void PlayEatingEgg() {
        Sorce.PlayOneShot(SoundEffect[0], 1);
    }

    private void Playexplosion() {
        Sorce.PlayOneShot(SoundEffect[1], 1);
    }

    private void Playbreak() {
        Sorce.PlayOneShot(SoundEffect[2], 1);
    }

    private void Playboom() {
        Sorce.PlayOneShot(SoundEffect[3], 1);
    }

    private void Playtime() {
        Sorce.PlayOneShot(SoundEffect[4], 1);
    }

    private void Playtryagain() {
        Sorce.PlayOneShot(SoundEffect[5], 1);
    }

    private void Playbutton() {
        Sorce.PlayOneShot(SoundEffect[6], 1);
    }
}
