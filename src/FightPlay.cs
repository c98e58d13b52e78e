using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the player's attack animation, plays the slash effect of the chosen sword and the swing
/// sound.
/// </summary>
public class FightPlay : MonoBehaviour
{
    public Animator anim;
    public bool fighting;
    public CharacterMovement mv;
    public ParticleSystem[] slashR, slashL;
    public AudioSource swing;
    public GameObject findSwing;
    public bool audioIsReady = true;
    private float timer = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        fighting = false;
        audioIsReady = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The swing source is looked up by tag every frame; an object tagged "SwingSound" must
        // exist.
        findSwing=GameObject.FindGameObjectWithTag("SwingSound");
        swing=findSwing.GetComponent<AudioSource>();
        if(SceneManagementPlay.pause==false){
            if(CharacterMovement.alive){
                anim.SetBool("RespawnTrue",true);
                if(fighting){
                    // Facing comes from CharacterMovement.onRight; the two checks are exclusive,
                    // so one side plays.
                    if(mv.onRight){
                        anim.SetBool("isFightRight",true);
                        // The slash starts 0.2 s in, once, and Attack stays on until 0.4 s; the end
                        // is scheduled again on each frame it lasts.
                        if(audioIsReady){ Invoke("SlashR",0.2f); audioIsReady = false;};
                        Invoke("DontFight",0.4f);
                        
                    }
                    if(!mv.onRight){
                        anim.SetBool("isFightLeft",true);
                        if(audioIsReady){ Invoke("SlashL",0.2f); audioIsReady = false;};
                        Invoke("DontFight",0.4f);
                        
                    }
                }else{
                    anim.SetBool("isFightLeft",false);
                    anim.SetBool("isFightRight",false);
                    //audio
                        {
                                // Unlike the enemy, the sound cooldown runs down only while not
                                // attacking, about 1 s.
                                timer -= Time.deltaTime;
                                if(timer <= 0.0f)
                                {
                                        audioIsReady = true;
                                        timer = 1.0f;
                                }
                        }
                }
            }else{
                // The death animation is held off while a respawn is under way.
                if(!CharacterMovement.respawn){
                anim.Play("DeathPlay");
                anim.SetBool("RespawnTrue",false);
                }
            }
        }
    }
    void DontFight(){
        fighting = false;
    }
    /// <summary>
    /// Entry point for the attack input; DontFight clears it after 0.4 s. The ends still pending
    /// from the last attack are dropped.
    /// </summary>
    public void Attack(){
        CancelInvoke("DontFight");
        fighting = true;
        Debug.Log("jó");
    }
     private void SlashR(){
        // The saved sword index picks the effect, so slashR and slashL need an entry for every
        // sword.
        slashR[PlayerPrefs.GetInt("SelectedSword")].Play();
        swing.Play();
        audioIsReady = false;
        
    }
    private void SlashL(){
        slashL[PlayerPrefs.GetInt("SelectedSword")].Play();
        swing.Play();
        audioIsReady = false;
        
    }
}
