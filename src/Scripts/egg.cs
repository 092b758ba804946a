/*
 * Drives one falling egg. Touching an object tagged "me" scores points or applies the egg's
 * effect, and hitting the ground costs a life. It writes the static center result that CorlCenter
 * shows, triggers the Center animator, plays sounds through Soundcrol and changes GM's shared
 * score, errcount, gameover and dir.
 */
using UnityEngine;

public class egg : MonoBehaviour {
    public static centertype center;
    public type e1;
    public int time;
    public float force;

    Animator player;
    Animator centeranim;
    Soundcrol SoundSource;

    public enum centertype {
        good,
        verygood,
        normal,
        miss,
        purple,
        black
    }

    public enum type {
        n,
        g,
        p,
        b,
        v,
        rainbow
    }

    // Use this for initialization
    void Start()
    {
        centeranim = GameObject.Find("Center").GetComponent<Animator>();
        SoundSource = GameObject.Find("Soundcrol").GetComponent<Soundcrol>();
        player = GameObject.Find("anim").GetComponent<Animator>();
        // Layer 8 collisions with itself are ignored, so objects on that layer pass through each
        // other.
        Physics2D.IgnoreLayerCollision(8, 8, true);
    }

    void FixedUpdate()
    {
        time++;
        // An egg still present after 201 fixed steps is removed.
        if (time > 200)
        {
            Destroy(gameObject);
        }
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "me")
        {
            switch (e1)
            {
                case type.g:
                    SoundSource.SendMessage("PlayEatingEgg");
                    // After game over the egg is still eaten and removed, but it no longer scores.
                    if (!GM.gameover)
                    {
                        center = centertype.verygood;
                        centeranim.SetTrigger("change");
                        GM.score += 2;
                    }
                    Destroy(gameObject);
                    break;

                case type.n:
                    if (!GM.gameover)
                    {
                        center = centertype.good;
                        centeranim.SetTrigger("change");
                        GM.score++;
                    }
                    SoundSource.SendMessage("PlayEatingEgg");
                    Destroy(gameObject);
                    break;

                case type.v:
                    if (!GM.gameover)
                    {
                        center = centertype.verygood;
                        centeranim.SetTrigger("change");
                        GM.score += 10;
                    }
                    SoundSource.SendMessage("PlayEatingEgg");
                    Destroy(gameObject);
                    break;

                case type.p:
                    // A purple egg flips the controls and schedules a second flip two seconds
                    // later. The egg is hidden rather than destroyed so this component still
                    // exists for the delayed ChangeDir, which flips back and destroys it.
                    center = centertype.purple;
                    centeranim.SetTrigger("change");
                    SoundSource.SendMessage("PlayEatingEgg");
                    Playeranim.flash = 15;
                    GM.ChangeDir();
                    Invoke("ChangeDir", 2f);
                    gameObject.SetActive(false);
                    break;

                case type.b:
                    center = centertype.black;
                    Camerashake.shake = true;
                    centeranim.SetTrigger("boom");
                    SoundSource.SendMessage("Playexplosion");
                    GetComponent<Animator>().SetTrigger("boom");
                    player.SetInteger("anim", 2);
                    GameObject playerObject = GameObject.Find("PLAYER");
                    Physics2D.IgnoreCollision(playerObject.GetComponent<BoxCollider2D>(), GetComponent<CircleCollider2D>(), true);
                    playerObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 100000f * Time.deltaTime);
                    // Adding 5 pushes errcount past GM's limit of 4, so the game ends and every
                    // life icon hides. The player's collision with this egg is ignored so it is
                    // not hit again while exploding.
                    GM.gameover = true;
                    GM.errcount += 5;
                    break;
            }
        }
        else if (coll.gameObject.tag == "ground")
        {
            // A black egg reaching the ground does not count as a miss.
            if (e1 != type.b && !GM.gameover)
            {
                center = centertype.miss;
                centeranim.SetTrigger("change");
            }

            // Ignoring the player's collider keeps the broken egg from being caught again while it
            // lies on the ground.
            Physics2D.IgnoreCollision(GameObject.Find("PLAYER").GetComponent<BoxCollider2D>(), GetComponent<CircleCollider2D>(), true);

            switch (e1)
            {
                case type.g:
                case type.n:
                case type.v:
                case type.p:
                    GetComponent<Animator>().SetTrigger("break");
                    SoundSource.SendMessage("Playbreak");
                    // Each missed non-black egg costs one life, and GM ends the game on the fifth
                    // miss.
                    GM.errcount++;
                    break;

                case type.b:
                    Camerashake.shake = true;
                    SoundSource.SendMessage("Playboom");
                    GetComponent<Animator>().SetTrigger("boom");
                    break;
            }
        }
    }

    void ChangeDir()
    {
        // Undoes the purple egg's direction swap, then removes the hidden egg.
        GM.ChangeDir();
        Destroy(gameObject);
    }

    public void destory()
    {
        Destroy(gameObject);
    }
}
