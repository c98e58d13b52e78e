/*
 * Drives the joystick-controlled player ragdoll. Timed forces on the legs make it walk, an upward
 * force makes it jump when a ground circle overlaps, and the arm Balance targets follow the
 * stick's vertical axis. Static fields carry state between components: hp and alive decide death,
 * healup restores hp, respawn (set by AdsManager after a rewarded view) revives the player, and
 * mapDone shows the win menu. Walking, jumping and arm aim run only while
 * SceneManagementPlay.pause is false, but the sword swap and the death, heal, respawn and win
 * checks run every frame. Death schedules the restart menu and a pause three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class CharacterMovement : MonoBehaviour
{
    public GameObject restartMenuGO;
    public Animator restartMenu;

    //Legs
    public GameObject leftLeg;
    public GameObject rightLeg;
    private Rigidbody2D leftLegRB;
    private Rigidbody2D rightLegRB;

    //critical
    public Rigidbody2D rb;
    public Animator anim;

    [SerializeField]
    private float speed = 1.5f;
    [SerializeField]
    private float stepWait = 0.5f;
    [SerializeField]
    private float jumpForce = 10f;

    private bool isOnGrounded;
    public float positionRadius;
    public LayerMask ground;
    public Transform playerPos;

    //Joystick
    public Joystick joystick;

    //right/left
    public bool onRight = true;

    //sword control
    public GameObject[] rightSword;
    public GameObject[] leftSword;

    //hp
    public static int hp = 25;
    /// <summary>
    /// Used only by the heal; both respawn paths restore a fixed 25 instead.
    /// </summary>
    public int maxHp = 25;
    /// <summary>
    /// hp and alive are static and shared by every instance; Start resets alive but not hp.
    /// </summary>
    public static bool alive = true;

    //Joystick stuff
    public Balance rightArm;
    public Balance rightDownerArm;

    Coroutine regen;

    public GameObject winMenu;
    public static int killCounter = 0;

    /// <summary>
    /// Consumed by Update in the same frame: hp is set to maxHp and the flag is cleared.
    /// </summary>
    public static bool healup = false;

    /// <summary>
    /// Stays true until InvokeRespawn runs, so every frame in between calls RespawnAd and queues
    /// another InvokeRespawn.
    /// </summary>
    public static bool respawn = false;

    public static bool mapDone = false;

    private void Start()
    {
        leftLegRB = leftLeg.GetComponent<Rigidbody2D>();
        rightLegRB = rightLeg.GetComponent<Rigidbody2D>();
        restartMenuGO.SetActive(false);
        alive = true;

        // The SelectedSword preference indexes both sword arrays; a missing key gives 0, and a
        // value past the array length throws.
        rightSword[PlayerPrefs.GetInt("SelectedSword")].SetActive(true);
        
        killCounter = 0;
        mapDone = false;
        winMenu.SetActive(false);
    }

    void Update()
    {
        //WALK
        if (SceneManagementPlay.pause == false)
        {
            if (alive == true)
            {
                //Joystick
                if (joystick.Horizontal >= 0.2f)
                {
                    anim.Play("WalkRight");
                    // A new coroutine starts on every frame the stick is held, so many steps
                    // overlap; each one pushes one leg now and the other after stepWait.
                    StartCoroutine(MoveRight(stepWait));
                    onRight = true;
                }

                if (joystick.Horizontal <= -0.2f)
                {
                    anim.Play("WalkLeft");
                    StartCoroutine(MoveLeft(stepWait));
                    onRight = false;
                }

                // Only exactly 0 plays idle; values strictly between -0.2 and 0.2 leave the
                // current animation running.
                if (joystick.Horizontal == 0)
                {
                    anim.Play("idle");
                }
            }
            else
            {
                anim.Play("Death");
                // This is queued again on every dead, unpaused frame, so RestartMenu fires
                // repeatedly, beginning three seconds after death.
                Invoke("RestartMenu", 3f);
            }

            //Jump
            if (alive == true)
            {
                isOnGrounded = Physics2D.OverlapCircle(playerPos.position, positionRadius, ground);

                //Joystick
                if (isOnGrounded == true && joystick.Vertical >= 0.5f)
                {
                    // Force is added on every grounded frame with the stick up, so a jump builds
                    // over several frames until the circle leaves the ground.
                    rb.AddForce(Vector2.up * jumpForce);
                }
            }

            //Joystick
            //angle
            if(joystick.Vertical >= 0.1f && joystick.Vertical <= 1f)
            {
                if (joystick.Horizontal > 0)
                {
                    // Example: Vertical 0.5 gives 0.5*100*2-10 = 90; Vertical 1 gives 190.
                    rightArm.targetRotation = joystick.Vertical * 100 * 2 - 10;
                    rightDownerArm.targetRotation = joystick.Vertical * 100 * 2 - 10;
                }
            }
            else
            {
                // Below 0.1 vertical the arms return to 0.
                rightArm.targetRotation = 0;
                rightDownerArm.targetRotation = 0;
            }

            // Runs after the first block, so below 0.1 both blocks reset to 0, and with a leftward
            // stick the negated angle overwrites (Vertical 0.5 gives -110); with Horizontal
            // exactly 0 the arms keep their last target.
            if (joystick.Vertical >= 0.1f && joystick.Vertical <= 1f)
            {
                if(joystick.Horizontal < 0)
                {
                    rightArm.targetRotation = -joystick.Vertical * 100 * 2 - 10;
                    rightDownerArm.targetRotation = -joystick.Vertical * 100 * 2 - 10;
                }
            }
            else
            {
                rightArm.targetRotation = 0;
                rightDownerArm.targetRotation = 0;
            }

        }
        

        //pick left or right sword
        if (onRight == true)
        {            
            rightSword[PlayerPrefs.GetInt("SelectedSword")].SetActive(true);
            leftSword[PlayerPrefs.GetInt("SelectedSword")].SetActive(false);
            // The hidden sword is moved onto the visible one so the swap keeps the same position.
            leftSword[PlayerPrefs.GetInt("SelectedSword")].transform.position = rightSword[PlayerPrefs.GetInt("SelectedSword")].transform.position;
        }
        if (onRight == false)
        {
            rightSword[PlayerPrefs.GetInt("SelectedSword")].SetActive(false);
            leftSword[PlayerPrefs.GetInt("SelectedSword")].SetActive(true);
            rightSword[PlayerPrefs.GetInt("SelectedSword")].transform.position = leftSword[PlayerPrefs.GetInt("SelectedSword")].transform.position;
        }

        if (hp <= 0)
        {
            alive = false;
            // Every frame with hp at or below 0 queues another pause three seconds later.
            Invoke("DeathIsPaused", 3f);
        }

        if (healup == true)
        {
            hp = maxHp;
            healup = false;
            Debug.Log("HealUp: " + hp);
        }

        if (respawn == true)
        {
            // RespawnAd revives at once; InvokeRespawn repeats the revive three seconds later and
            // is the only place that clears respawn.
            RespawnAd();
            Invoke("InvokeRespawn", 3f);
        }
        if(mapDone == true)
        {
            winMenu.SetActive(true);
        }
    }

    IEnumerator MoveRight(float seconds)
    { 
        // Force scales with Time.deltaTime: speed 1.5 in a 1/60 s frame gives 1500/60 = 25.
        leftLegRB.AddForce(Vector2.right * (speed*1000) * Time.deltaTime);
        yield return new WaitForSeconds(seconds);
        rightLegRB.AddForce(Vector2.right * (speed * 1000) * Time.deltaTime);
    }

    IEnumerator MoveLeft(float seconds)
    {        
        rightLegRB.AddForce(Vector2.left * (speed * 1000) * Time.deltaTime);
        yield return new WaitForSeconds(seconds);
        leftLegRB.AddForce(Vector2.left * (speed * 1000) * Time.deltaTime);
    }

    private void DeathIsPaused()
    {
        SceneManagementPlay.pause = true;
    }

    private void RestartMenu()
    {
        restartMenuGO.SetActive(true);
        restartMenu.Play("RestartMenu");
    }

    private void RespawnAd()
    {
        alive = true;
        // A fixed 25, not maxHp.
        hp = 25;
        restartMenuGO.SetActive(false);
        SceneManagementPlay.pause = false;
    }

    private void InvokeRespawn()
    {
        respawn = false;
        alive = true;
        hp = 25;
        restartMenuGO.SetActive(false);
        SceneManagementPlay.pause = false;
    }

}
