/*
 * Swaps between two post-processing volumes each frame. While SceneManagement.pause is true the
 * blur volume is on and the global one off; otherwise it is the reverse.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class Blur : MonoBehaviour
{
    public PostProcessVolume global, blur;


    void Start()
    {
        global.enabled = true;
        blur.enabled = false;
    }

    void Update()
    {
        Debug.Log("GameIsPaused = " + SceneManagement.pause);

        if (SceneManagement.pause == true)
        {
            global.enabled = false;
            blur.enabled = true;
        }       
        else
        {
            global.enabled = true;
            blur.enabled = false;
        }
        // Checked after the pause branch, so a pending respawn turns blur off even while paused,
        // which leaves neither volume enabled.
        if (CharacterMovement.respawn == true)
        {
            blur.enabled = false;
        }
       
    }
}
