using UnityEngine;

/// <summary>
/// Puts one enemy at the spawn point at start and another each time one dies.
/// </summary>
public class Spawner : MonoBehaviour
{
    public int enemyIndex;
    public static int enemyStaticIndex;
    [SerializeField]
    private GameObject[] enemyPrefab;
    public Transform trans;
    // Start is called before the first frame update
    void Start()
    {
        Instantiate(enemyPrefab[enemyIndex], trans.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        // Shares the current enemy type through a static field.
        enemyStaticIndex = enemyIndex;
        // Clearing the flag right away makes one enemy spawn per death.
        if(EnemyFollowPlayerPlay.next == true){
           SpawnEnemy(enemyPrefab[enemyIndex]);
           EnemyFollowPlayerPlay.next = false;
        }
    }

    public void SpawnEnemy(GameObject enemy){
        Instantiate(enemy, trans.position, Quaternion.identity);
    }

    
}
