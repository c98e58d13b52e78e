using UnityEngine;
using TMPro;

/// <summary>
/// Shows the kill count in play and on the game-over screen.
/// </summary>
public class KillCounter : MonoBehaviour
{
    public TMP_Text killCounter;
    public TMP_Text killCounterGameOver;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copied before the in-game text updates, so the game-over text lags by one frame.
        killCounterGameOver.text = killCounter.text;
        killCounter.text = CharacterMovement.killCounter.ToString();
    }
}
