/*
 * Controls one enemy. After a short idle wake-up it walks toward the player's side marker while on
 * ground, and it stops when Colliders.wichColider reports contact. It draws its health bar from
 * hp. When hp reaches zero it shows a floating coin text once and adds one kill to
 * CharacterMovement.killCounter. Three seconds later it sets the static next flag and destroys its
 * root object, and Spawner watches next to create a replacement. Movement stops while
 * SceneManagementPlay.pause is set.
 */
using System.Diagnostics.Tracing;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnemyFollowPlayerPlay : MonoBehaviour
{
    public bool onLeft = true;
    public Transform playerRight;
    public Transform playerLeft;
    [SerializeField]
    private float agroRange;
    [SerializeField]
    private float moveSpeed;

    private Rigidbody2D rb2d;
    public Animator anim;

    public SpriteRenderer swordR,swordL;
    public int hp;
    public int maxHp;

    public bool alive = true;
    public bool awake = true;

    public static bool next = false;
    public GameObject destroy;

    public Image img;
    public float imgValue;

    public GameObject floatingText;
    public GameObject coinScript;
    public GameObject floatingTransform;

    public bool getKill = true;
    private bool justOnce = true;


    public float positionRadius;
    public Transform playerPos;
    private bool isOnGrounded;
    public LayerMask[] ground;
    // Start is called before the first frame update
    void Start()
    {
        // These are absolute paths from the scene root. The two markers under the player are the
        // chase targets and set the agro distance.
        playerRight = transform.Find("/BlueWarrior/nyak/distanceToPlayerRight");
        playerLeft = transform.Find("/BlueWarrior/nyak/distanceToPlayerLeft");
        next = false;
        onLeft = true;
        rb2d = GetComponent<Rigidbody2D>();
        swordR.enabled = false;
        hp = maxHp;
        awake = true;
        CharacterMovement.healup = false;
        getKill = true;
        justOnce = true;
        // Writes the reward into the floatingText prefab's TextMesh before any copy is made, using
        // the dbCoin of the Coin on coinScript.
        floatingText.GetComponentInChildren<TextMesh> ().text = "+"+coinScript.GetComponent<Coin> ().dbCoin.ToString();
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first ground mask is checked here; ChasePlayer also accepts ground[1].
        isOnGrounded = Physics2D.OverlapCircle(playerPos.position, positionRadius, ground[0]);
        
        // The bar is full when hp*imgValue reaches 100, so with imgValue 4 an hp of 25 fills it
        // completely.
        img.fillAmount = hp*0.01f*imgValue;
        // coinScript is replaced every frame by the object tagged Manager, so the inspector value
        // only matters in Start.
        coinScript=GameObject.FindGameObjectWithTag("Manager");

        // This branch runs on every frame while hp is at or below zero and schedules DeathIsPaused
        // each time. justOnce keeps the floating text to one copy.
        if(hp<=0){
            ShowGold();
            alive = false;
            CharacterMovement.healup = true;
            Invoke("DeathIsPaused",3.0f);
        }
        // awake starts true, so the first frames play idle and schedule IdleAnim. After 3 s awake
        // turns false and chasing may begin.
        if(awake==true){
            anim.Play("idle");
            Invoke("IdleAnim",3.0f);
        }
        if(SceneManagementPlay.pause==false){
            // getKill guards Kill, so the death branch counts a single kill.
            if(getKill){
                if(alive==true){
                    if(onLeft == true){
                    swordL.enabled = true;
                    swordR.enabled = false;
                        if (Vector2.Distance(transform.position, playerLeft.position)<agroRange && awake == false){
                            if(CharacterMovement.alive){
                                if(CharacterMovement.respawn==false){
                                ChasePlayer();
                                }
                            }else{
                                anim.Play("idle");
                                return;
                            }
                        }
                    }
                    else{
                        swordR.enabled = true;
                        swordL.enabled = false;
                        if (Vector2.Distance(transform.position, playerRight.position)<agroRange && awake == false){
                            if(CharacterMovement.alive){
                                if(CharacterMovement.respawn==false){
                                ChasePlayer();
                                }
                            }else{
                                anim.Play("idle");
                                return;
                            }
                        }
                    }
                }else{
                    anim.Play("Death");
                    Kill();
                    
                }
            }
        }
    }

    private void ChasePlayer(){
        if(isOnGrounded || Physics2D.OverlapCircle(playerPos.position, positionRadius, ground[1])){
        if (transform.position.x < playerRight.position.x){
            anim.Play("WalkRight");
            rb2d.velocity = new Vector2(moveSpeed, 0);
            onLeft = false;
        }
        if (transform.position.x > playerLeft.position.x){
            rb2d.velocity = new Vector2(-moveSpeed, 0);
            anim.Play("WalkLeft");
            onLeft = true;
        }
        }else{
            rb2d.velocity = new Vector2(0, 0);
            anim.Play("idle");
        }
        if(Colliders.wichColider == 1){
            rb2d.velocity=new Vector2(0,0);
            anim.Play("idle");
        }
        if(Colliders.wichColider == 2){
            rb2d.velocity=new Vector2(0,0);
            anim.Play("idle");
        }
        

        
    }

    private void DeathIsPaused(){
            next = true;
            Destroy(destroy);
    }
    private void IdleAnim(){
        awake=false;
    }
    private void Kill(){
        CharacterMovement.killCounter++;
        getKill=false;
    }
    private void ShowGold(){
         if(floatingText && justOnce==true)
        {
            Instantiate(floatingText, floatingTransform.transform.position, Quaternion.identity);
            floatingText.GetComponentInChildren<TextMesh>().text = "+"+coinScript.GetComponent<Coin>().dbCoin.ToString();
            justOnce = false;
        }
    }
}
