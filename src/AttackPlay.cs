/*
 * Applies sword damage to the current enemy. Each frame it looks up the enemy object chosen by
 * Spawner.enemyStaticIndex and caches its EnemyFollowPlayerPlay component. When it collides with
 * an Enemy-tagged collider, it subtracts damage from that component's hp and plays the blood
 * particles, but only while fg.fighting and the enemy's alive flag are both true.
 */
using UnityEngine;

public class AttackPlay : MonoBehaviour
{
    public FightPlay fg;

    public GameObject enemyHpObj;
    public EnemyFollowPlayerPlay enemyHP;
    public string enemy;
    public ParticleSystem blood;
    public int damage;
    void Start()
    {
    }

    void Update()
    {
        // The enemy is found every frame by an exact root path chosen by enemyStaticIndex. An
        // index outside 0..4, or a path that matches nothing, keeps the previous target.
        if (Spawner.enemyStaticIndex == 0)
        {
            enemyHpObj = GameObject.Find("/RedWarriorLVL1(Clone)/Test");
        }

        if (Spawner.enemyStaticIndex == 1)
        {
            enemyHpObj = GameObject.Find("/RedWarriorLVL2(Clone)/Test");
        }

        if (Spawner.enemyStaticIndex == 2)
        {
            enemyHpObj = GameObject.Find("/RedWarriorLVL3(Clone)/Test");
        }

        if (Spawner.enemyStaticIndex == 3)
        {
            enemyHpObj = GameObject.Find("/RedWarriorLVL4(Clone)/Test");
        }

        if (Spawner.enemyStaticIndex == 4)
        {
            enemyHpObj = GameObject.Find("/RedWarriorLVL5(Clone)/Test");
        }

        // When Find returns null, the component cached on an earlier frame is kept.
        if (enemyHpObj != null) enemyHP = enemyHpObj.GetComponent<EnemyFollowPlayerPlay>();

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Enemy")
        {
            Debug.Log("érinti");
            // The target is whatever Update last cached; the collided object itself does not
            // choose which enemy is damaged.
            if (fg.fighting == true && enemyHP.alive == true)
            {
                Debug.Log("sebzi");
                // Example: hp 30 with damage 8 leaves 22; no lower bound is applied here.
                enemyHP.hp = enemyHP.hp - damage;
                blood.Play();
            }
        }

    }
}
