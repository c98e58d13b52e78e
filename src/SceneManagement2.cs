/*
 * Same pause menu and scene loading as SceneManagement, for two MovementRed fighters, with its own
 * static pause flag separate from SceneManagement.pause.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class SceneManagement2 : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject pauseButton;
    public static bool pause;
    public MovementRed mvRed;
    public MovementRed mvBlue;
    public Animator anim;
    
    void Start()
    {
        pauseMenu.SetActive(false);
        // Reset on each scene load, since a static value would otherwise carry over from the
        // previous scene.
        pause = false;
    }

    // Update is called once per frame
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
        // The menu is forced hidden every frame while either fighter is dead, even if PauseButton
        // just opened it.
        if (!mvRed.alive)
        {
            pauseMenu.SetActive(false);
        }
        if (!mvBlue.alive)
        {
            pauseMenu.SetActive(false);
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
        // The delay lets the Cancel animation play before the menu is hidden; pause clears at
        // once.
        Invoke("CancelInvokeAnim", 0.2f);
        pause = false;
    }
    void CancelInvokeAnim()
    {
        pauseMenu.SetActive(false);
    }
    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void Play(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
