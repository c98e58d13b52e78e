using UnityEngine;

public class StickmanAttack : MonoBehaviour
{
    public FightPlay fg; 
    public EnemyFollowPlayerPlay enemyHP; 
    public string enemy;
    public ParticleSystem blood;

    /// <summary>
    /// Only colliders tagged "Enemy" count, as long as fg.fighting is true.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
            Debug.Log("érinti");
            if (collision.tag == "Enemy" && fg.fighting)
            {
                Debug.Log("sebzi");
                enemyHP.hp = enemyHP.hp - 1;
                blood.Play();
            }
 
    }
}
