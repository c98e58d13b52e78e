using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's health as a fill bar and hides it while the player is dead.
/// </summary>
public class HealthBar : MonoBehaviour
{
    public GameObject canvas;
    public Image img;

    // Start is called before the first frame update
    void Start()
    {
        canvas.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Full at 25 hp: 25 * 0.01 * 4 = 1.
        img.fillAmount = CharacterMovement.hp*0.01f*4;
        if(CharacterMovement.hp<=0){
            canvas.SetActive(false);
        }
        // Checked after the hp test, so a respawn shows the bar even while hp is still 0.
        if(CharacterMovement.respawn){
            canvas.SetActive(true);
        }
    }
}
