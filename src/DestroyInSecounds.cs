/*
 * Destroys its own GameObject secondToDestroy seconds after it starts.
 */
using UnityEngine;

public class DestroyInSecounds : MonoBehaviour
{
    [SerializeField]
    private float secondToDestroy = 1.0f;
    void Start()
    {
        Destroy(this.gameObject, secondToDestroy);
    }
}
