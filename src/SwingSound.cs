/*
 * Keeps one SwingSound-tagged object across scene loads; a copy that finds another with the tag
 * destroys itself.
 */
using UnityEngine;

public class SwingSound : MonoBehaviour
{
    void Awake()
    {
        if(GameObject.FindGameObjectsWithTag("SwingSound").Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
