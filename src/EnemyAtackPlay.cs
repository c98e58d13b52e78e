using UnityEngine;

/// <summary>
/// Takes health from the player when this enemy's sword touches them while a hit is active.
/// </summary>
public class EnemyAtackPlay : MonoBehaviour
{
    public ParticleSystem blood;
    private void HpMinus()
    {
        CharacterMovement.hp--;
        blood.Play();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only damages the player, and only while Colliders.hit is set and the player is alive.
        if(collision.collider.tag == "Player"){
            if(Colliders.hit && CharacterMovement.alive==true){
                // Each contact schedules a single hit. It lands half a second after contact, and
                // still lands if the player moves away in that time.
                Invoke("HpMinus",0.5f);
            }
        }
    }
}
