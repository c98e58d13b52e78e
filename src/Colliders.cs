using UnityEngine;

/// <summary>
/// One of the enemy's two side zones (side 1 right, 2 left). While the player is inside, it reports
/// its side in wichColider and raises hit; hit drops when the player leaves.
/// </summary>
public class Colliders : MonoBehaviour
{
    public static int wichColider;
    public static bool hit;
    public int side;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        OnTriggerStay2D(collision);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            wichColider = side;
            hit = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            hit = false;
        }
    }
}
