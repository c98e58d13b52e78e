/*
 * When a trigger collider tagged Enemy enters while fg reports fighting, one hit point comes off
 * enemyHP and the blood particles play; each entry counts once.
 */
using UnityEngine;

public class RedAttack : MonoBehaviour
{
    public RedFight fg;
    public MovementRed enemyHP;
    public string enemy;
    public ParticleSystem blood;
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
       
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            Debug.Log("érinti");
            if (fg.fighting)
            {
                Debug.Log("sebzi");
                enemyHP.hp = enemyHP.hp -1;
                blood.Play();
            }
        }

    }
}
