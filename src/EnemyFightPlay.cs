/*
 * Drives an enemy's attack animation from the shared Colliders.wichColider value and the facing in
 * efp. A value of 1 with the enemy facing right plays the right attack, 2 with it facing left
 * plays the left one, and 0 stops it. Each attack schedules a slash effect with the swing sound,
 * then a reset of wichColider to 0. The swing sound is looked up by its SwingSound tag every
 * frame. Nothing below runs while SceneManagementPlay.pause is set, and a dead efp only plays its
 * death animation.
 */
using UnityEngine;

public class EnemyFightPlay : MonoBehaviour
{
    /// <summary>
    /// Static, so every enemy using this script shares it. It is set while an attack plays and
    /// cleared when wichColider is 0.
    /// </summary>
    public static bool isFight;
    public bool audioIsReady = true;
    private float timer = 1.0f;
    public EnemyFollowPlayerPlay efp;
    public Animator anim;
    public ParticleSystem slashR, slashL;
    public AudioSource swing;
    public GameObject findSwing;
    
    // Start is called before the first frame update
    void Start()
    {
        audioIsReady = true;
    }

    // Update is called once per frame
    void Update()
    {
        findSwing=GameObject.FindGameObjectWithTag("SwingSound");
        swing=findSwing.GetComponent<AudioSource>();
        
        if(!CharacterMovement.alive){
            DontFight();
            anim.Play("dontFight");
        }


        if(SceneManagementPlay.pause==false){
            if(efp.alive == true){
                if(Colliders.wichColider == 1 && efp.onLeft == false){
                    anim.Play("RightFight");
                    isFight=true;
                    // The slash starts 0.2 s in, once a second, and the attack ends at 0.4 s; the
                    // end is scheduled again on every frame the attack lasts.
                    if(audioIsReady){ Invoke("SlashR",0.2f); audioIsReady = false;};
                    Invoke("DontFight",0.4f);
                    //audio
                    timer -= Time.deltaTime;
                    // timer counts down only on attack frames. After 1 s of them audioIsReady
                    // comes back, so another slash can be scheduled.
                    if(timer <= 0.0f)
                    {
                        audioIsReady = true;
                        timer = 1.0f;
                    }
                }
                if(Colliders.wichColider == 2 && efp.onLeft == true){
                    anim.Play("LeftFight");
                    isFight=true;
                    if(audioIsReady){ Invoke("SlashL",0.2f); audioIsReady = false;};
                    Invoke("DontFight",0.4f);
                    //audio
                    timer -= Time.deltaTime;
                    if(timer <= 0.0f)
                    {
                        audioIsReady = true;
                        timer = 1.0f;
                    }
                }
                if(Colliders.wichColider == 0){
                    anim.Play("dontFight");
                    isFight=false;
                }
            }else{
                anim.Play("death1");
            }
        }
    }
    private void DontFight(){
        Colliders.wichColider = 0;
    }
    private void SlashR(){
        slashR.Play();
        swing.Play();
       audioIsReady = false;
        
    }
    private void SlashL(){
        slashL.Play();
        swing.Play();
        audioIsReady = false;
       
    }

}
