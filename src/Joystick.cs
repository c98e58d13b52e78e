using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. Horizontal and Vertical are the drag's offset from the stick's centre over its
/// radius, kept within length 1, and go back to 0 when the stick is released.
/// </summary>
public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public float radius = 100f;
    public AxisOptions axisOptions = AxisOptions.Both;
    private Vector2 input = Vector2.zero;

    public float Horizontal { get { return axisOptions == AxisOptions.Vertical ? 0 : input.x; } }
    public float Vertical { get { return axisOptions == AxisOptions.Horizontal ? 0 : input.y; } }

    public void OnDrag(PointerEventData eventData)
    {
        input = (eventData.position - (Vector2)transform.position) / radius;
        if (input.magnitude > 1)
        {
            input = input.normalized;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
    }
}
