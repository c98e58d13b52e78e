/*
 * Shows a 3-2-1-FIGHT!!! countdown with its sound at scene start, and keeps the static
 * pauseButtonInteractable false until the text is hidden at 3.8 s. Each step is chained through a
 * flag: Two sets done, Update then queues One a second later, and One sets fight so that Update
 * queues FightText.
 */
using UnityEngine;
using TMPro;

public class Onetwothreenim : MonoBehaviour
{

    public GameObject text;
    public TMP_Text txt;
    private bool done;
    private bool fight;
    public AudioSource onetwothree;

    /// <summary>
    /// Reset to false in Start and set true only by DesabledText.
    /// </summary>
    public static bool pauseButtonInteractable;

    void Start()
    {
        onetwothree.Play();
        txt.text = "3";
        text.SetActive(true);
        pauseButtonInteractable = false;
        // Hiding runs on its own timer and does not wait for the chained steps.
        Invoke("DesabledText", 3.8f);
        Invoke("Two", 0.9f);
    }

    void Update()
    {
        // Timeline: "2" at 0.9 s, "1" about 1 s later, "FIGHT!!!" about 1 s after that, hidden at
        // 3.8 s.
        if(done == true)
        {
            Invoke("One", 1f);
            // Cleared right after queuing so that One is invoked only once.
            done = false;
        }    
        if(fight == true)
        {
            Invoke("FightText", 1f);
            fight = false;
        }
    }

    private void Two()
    {
        txt.text = "2";
        done = true;
    }

    private void One()
    {
        txt.text = "1";
        fight = true;
    }

    private void FightText()
    {
        txt.text = "FIGHT!!!";
    }

    private void DesabledText()
    {
        text.SetActive(false);
        pauseButtonInteractable = true;
    }
}
