using UnityEngine;

/// <summary>
/// Ragdoll limb: each frame turns its body toward targetRotation, force * deltaTime of the way.
/// </summary>
public class Balance : MonoBehaviour
{
    public float targetRotation;
    public float force;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        rb.MoveRotation(Mathf.LerpAngle(rb.rotation, targetRotation, force * Time.deltaTime));
    }
}
