/*
 * Runs the pause menu and scene loading. The static pause flag it sets is read elsewhere, such as
 * by RedFight, to freeze play; each frame it hides the pause button while paused, hides the menu
 * once mv dies, and mirrors Onetwothreenim.pauseButtonInteractable onto pButton.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class SceneManagement : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject pauseButton;
    public Button pButton;
    public static bool pause;
    public MovementRed mv;
    public Animator anim;
    string sceneName;
    void Start()
    {
        pauseMenu.SetActive(false);
        pause = false;
    }
    void Update()
    {
        if (pause)
        {
            pauseButton.SetActive(false);
        }
        else
        {
            pauseButton.SetActive(true);
        }
        if (!mv.alive)
        {
            pauseMenu.SetActive(false);
        }
        sceneName = SceneManager.GetActiveScene().name;

        if(Onetwothreenim.pauseButtonInteractable == false)
        {
            pButton.interactable = false;
        }
        else
        {
            pButton.interactable = true;
        }


    }
    public void PauseButton()
    {
        pauseMenu.SetActive(true);
        anim.Play("Pause");
        pause = true;

    }
    public void Cancel()
    {
        anim.Play("Cancel");
        // The menu stays up 0.2 s so the Cancel animation can play, while pause clears
        // immediately.
        Invoke("CancelInvokeAnim", 0.2f);
        pause = false;
    }
    void CancelInvokeAnim()
    {
        pauseMenu.SetActive(false);
    }
    public void Restart()
    {
        // Reloading by build index restarts the current scene; Start then resets pause to false.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void Play(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
