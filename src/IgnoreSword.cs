using UnityEngine;

/// <summary>
/// Stops objects on layer 12 from colliding with each other.
/// </summary>
public class IgnoreSword : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This is a global physics setting; calling it each frame keeps it on.
        Physics2D.IgnoreLayerCollision(12, 12);
    }
}
