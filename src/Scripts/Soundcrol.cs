/*
 * Plays the sound effect in a fixed SoundEffect slot, so the clip order must match these indices.
 * Other scripts reach the private methods through SendMessage by name, so renaming one breaks
 * those calls. Awake caches the AudioSource before other scripts' Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Soundcrol : MonoBehaviour {
    private AudioSource Source;
    public List<AudioClip> SoundEffect = new List<AudioClip>();

    // Use this for initialization
    private void Awake() {
        Source = GetComponent<AudioSource>();
    }

    private void PlayEatingEgg() {
        Source.PlayOneShot(SoundEffect[0], 1);
    }

    private void Playexplosion() {
        Source.PlayOneShot(SoundEffect[1], 1);
    }

    private void Playbreak() {
        Source.PlayOneShot(SoundEffect[2], 1);
    }

    private void Playboom() {
        Source.PlayOneShot(SoundEffect[3], 1);
    }

    private void Playtime() {
        Source.PlayOneShot(SoundEffect[4], 1);
    }

    private void Playtryagain() {
        Source.PlayOneShot(SoundEffect[5], 1);
    }

    private void Playbutton() {
        Source.PlayOneShot(SoundEffect[6], 1);
    }
}
