/*
 * Controls a red ragdoll fighter like the player movement script, but with instance hp and alive
 * and an intro delay. Each frame it activates the head and both swords chosen by saved
 * preferences, re-reads the swords' renderers and colliders, and enables only the side matching
 * onRight. Until IdleAnim clears awake it plays idle. After that, joystick walking and jumping run
 * while SceneManagement.pause is false. At hp 0 or below it marks itself dead, pauses three
 * seconds later and shows bluewins or redwins according to blue1red2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementRed : MonoBehaviour
{
    //Player
    public GameObject restartMenuGO;
    
    //Legs
    public GameObject leftLeg;
    public GameObject rightLeg;
    private Rigidbody2D leftLegRB;
    private Rigidbody2D rightLegRB;

    //critical
    public Rigidbody2D rb;
    public Animator anim;
    public Animator restartMenu;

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
    
    //Head control
    [Header("Head")]
    public GameObject[] redHead;

    //Sword control
    public GameObject[] RedRightSwordS;
    public GameObject[] RedLeftSwordS;

    [SerializeField]
    private SpriteRenderer redRightSword;
    [SerializeField]
    private SpriteRenderer redLeftSword;

    [SerializeField]
    private BoxCollider2D swordRRed;
    [SerializeField]
    private BoxCollider2D swordLRed;

    //right/left
    public bool onRight = true;

    //hp
    public int hp = 10;
    public bool alive = true;
    /// <summary>
    /// True from Start until the first queued IdleAnim fires; while true, input is ignored.
    /// </summary>
    private bool awake = true;

    //keys
    public KeyCode left;
    public KeyCode right;
    public KeyCode jump;

    //Joystick
    public Joystick joystick;

    private void Start()
    {
        leftLegRB = leftLeg.GetComponent<Rigidbody2D>();
        rightLegRB = rightLeg.GetComponent<Rigidbody2D>();
        restartMenuGO.SetActive(false);
        alive = true;
        awake = true;
        
        // A missing key gives index 0; both indexes pick the head and swords on every frame in
        // Update.
        redHeadSelected = PlayerPrefs.GetInt("redHeadSelected");
        redSwordSelected = PlayerPrefs.GetInt("redSwordSelected");
        Debug.Log(redHeadSelected);
    }

    private void Update()
    {
        // Activation repeats every frame, and nothing here deactivates the other heads or swords.
        redHead[redHeadSelected].SetActive(true);
        RedRightSwordS[redSwordSelected].SetActive(true);
        // The serialized renderer and collider fields are overwritten each frame from the selected
        // sword, so inspector values are replaced.
        redRightSword = RedRightSwordS[redSwordSelected].GetComponent<SpriteRenderer>();
        swordRRed = RedRightSwordS[redSwordSelected].GetComponent<BoxCollider2D>();

        RedLeftSwordS[redSwordSelected].SetActive(true);
        redLeftSword = RedLeftSwordS[redSwordSelected].GetComponent<SpriteRenderer>();
        swordLRed = RedLeftSwordS[redSwordSelected].GetComponent<BoxCollider2D>();
        

        Debug.Log(redHeadSelected);

        if (awake == true)
        {
            anim.Play("idle");
            // Queued on every awake frame, but the first call to fire clears awake, so the intro
            // ends about 3.8 s after the first Update.
            Invoke("IdleAnim", 3.8f);
        }

        if(awake == false)
        {
            if(SceneManagement.pause == false)
            {
                if (alive == true)
                {
                    //Joystick
                    if (joystick.Horizontal >= 0.2f)
                    {
                        anim.Play("WalkRight");
                        StartCoroutine(MoveRight(stepWait));
                        onRight = true;
                    }

                    if (joystick.Horizontal <= -0.2f)
                    {
                        anim.Play("WalkLeft");
                        StartCoroutine(MoveLeft(stepWait));
                        onRight = false;
                    }

                    // Only exactly 0 plays idle; small nonzero stick values leave the current
                    // animation running.
                    if (joystick.Horizontal == 0)
                    {
                        anim.Play("idle");
                    }
                }
                else
                {
                    anim.Play("Death");
                    // This is queued again on every dead, unpaused frame, so Restart fires
                    // repeatedly, beginning three seconds after death.
                    Invoke("Restart", 3f);
                }

                if (alive == true)
                {
                    isOnGrounded = Physics2D.OverlapCircle(playerPos.position, positionRadius, ground);

                    //Joystick
                    if (isOnGrounded == true && joystick.Vertical >= 0.5f)
                    {
                        rb.AddForce(Vector2.up * jumpForce);
                    }
                }
            }
            
        }

        // The off side loses both its renderer and its collider, so only the facing sword is drawn
        // and can hit.
        if (onRight == true)
        {
            redRightSword.enabled = true;
            redLeftSword.enabled = false;

            swordRRed.enabled = true;
            swordLRed.enabled = false;
        }

        if (onRight == false)
        {
            redRightSword.enabled = false;
            redLeftSword.enabled = true;

            swordRRed.enabled = false;
            swordLRed.enabled = true;
        }

        if (hp <= 0)
        {
            alive = false;
            Invoke("DeathIsPaused", 3f);
            // With blue1red2 set to 1 this fighter's death shows redwins, with 2 it shows
            // bluewins, and any other value shows neither.
            if(blue1red2 == 1)
            {
                bluewins.SetActive(false);
                redwins.SetActive(true);
            }
            if (blue1red2 == 2)
            {
                bluewins.SetActive(true);                
                redwins.SetActive(false);
            }
            
        }
    }
    IEnumerator MoveRight(float seconds)
    {
        // Force scales with Time.deltaTime: speed 1.5 in a 1/60 s frame gives 25 per push.
        leftLegRB.AddForce(Vector2.right * (speed * 1000) * Time.deltaTime);
        yield return new WaitForSeconds(seconds);
        rightLegRB.AddForce(Vector2.right * (speed * 1000) * Time.deltaTime);
    }

    IEnumerator MoveLeft(float seconds)
    {
        rightLegRB.AddForce(Vector2.left * (speed * 1000) * Time.deltaTime);
        yield return new WaitForSeconds(seconds);
        leftLegRB.AddForce(Vector2.left * (speed * 1000) * Time.deltaTime);
    }

    private void Restart()
    {
        restartMenuGO.SetActive(true);
        restartMenu.Play("RestartMenu");
    }

    public int blue1red2;

    public GameObject bluewins;
    public GameObject redwins;

    int redHeadSelected;

    int redSwordSelected;

    private void DeathIsPaused()
    {
        // This is the same flag that gates this script's input and drives the Blur volumes.
        SceneManagement.pause = true;
        
    }

    private void IdleAnim()
    {
        awake = false;
    }
}
