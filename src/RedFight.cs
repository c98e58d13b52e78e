/*
 * Drives a fighter's attack animation, slash particles and swing sound from a fighting flag that
 * Attack sets and a delayed DontFight clears. While unpaused and alive, each fighting frame plays
 * the side's attack animation and queues a slash and the attack's end; idle frames count down a
 * one-second timer that re-arms the sound.
 */
using UnityEngine;

public class RedFight : MonoBehaviour
{
    public Animator anim;
    public bool fighting;
    public bool audioIsReady = true;
    public MovementRed mv;
    public ParticleSystem slashR;
    public ParticleSystem slashL;
    public AudioSource swing;
    public GameObject findSwing;
    float timer = 1f;


    void Start()
    {
        fighting = false;
        audioIsReady = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Fetched every frame, so swing follows whichever SwingSound-tagged object exists now,
        // including one kept from an earlier scene.
        findSwing = GameObject.FindGameObjectWithTag("SwingSound");
        swing = findSwing.GetComponent<AudioSource>();
        if(SceneManagement.pause == false)
        {
            if (mv.alive)
            {
                if (fighting)
                {
                    if (mv.onRight)
                    {
                        anim.Play("RightFight");
                        if (audioIsReady == true)
                        {
                            // audioIsReady drops at once, so one slash is queued per ready period
                            // even though this branch runs every frame.
                            Invoke("SlashR", 0.2f);
                            audioIsReady = false;
                        }
                        // Queued again each fighting frame; the earliest pending call ends the
                        // attack about 0.4 s after it began.
                        Invoke("DontFight", 0.4f);
                    }
                    if (!mv.onRight)
                    {
                        anim.Play("LeftFight");
                        if (audioIsReady == true)
                        {
                            Invoke("SlashL", 0.2f);
                            audioIsReady = false;
                        }
                        Invoke("DontFight", 0.4f);
                    }
                }
                else
                {
                    anim.Play("dontFight");
                    // Only idle frames count: with the timer at 1, a full idle second must pass
                    // before another slash can be queued.
                    timer -= Time.deltaTime;
                    if (timer <= 0)
                    {
                        audioIsReady = true;
                        timer = 1f;
                    }

                }
            }
            else
            {
                anim.Play("death1");
            }
        }
        

    }
    void DontFight()
    {
        fighting = false;


    }
    public void Attack()
    {
        // A new attack drops the ends still pending from the last one.
        CancelInvoke("DontFight");
        fighting = true;
        Debug.Log("jó");
    }
    void SlashR()
    {
        slashR.Play();
        swing.Play();
        audioIsReady = false;


    }
    void SlashL()
    {
        slashL.Play();
        swing.Play();
        audioIsReady = false;
    }
}
