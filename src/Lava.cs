/*
 * Kills the player on contact by zeroing hp and clearing alive.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag =="Player"){
            CharacterMovement.hp=0;
            CharacterMovement.alive=false;
        }
    }
}
