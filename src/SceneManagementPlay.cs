/*
 * Owns the static pause flag that other scripts read, and the pause menu that sets and clears it.
 * Each frame it hides the pause button while paused, unless the player is respawning, and hides
 * the menu once the player is dead. Restart and Play load scenes and put the player back alive at
 * 25 hp.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagementPlay : MonoBehaviour
{
    public GameObject pauseMenu,pauseButton;
    public static bool pause;
    public Animator anim;

    private string sceneName;
    // Start is called before the first frame update
    void Start()
    {
        pauseMenu.SetActive(false);
        pause=false;
    }

    // Update is called once per frame
    void Update()
    {
        if(pause){
            pauseButton.SetActive(false);
        }else{
            pauseButton.SetActive(true);
        }
        if(CharacterMovement.respawn){
            pauseButton.SetActive(true);
        }

        if(CharacterMovement.alive == false){
            pauseMenu.SetActive(false);
        }

        sceneName=SceneManager.GetActiveScene().name;
        
    }

    public void PauseButton(){
        pauseMenu.SetActive(true);
        anim.Play("Pause");
    pause = true;
    }

    public void Cancel(){
        anim.Play("Cancel");
        // The menu is hidden 0.2 s later so the Cancel animation can play first, while play
        // resumes at once.
        Invoke("CancelInvokeAnim",0.2f);
        pause=false;
    }
    private void CancelInvokeAnim(){
        pauseMenu.SetActive(false);
    }
    public void Restart(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        CharacterMovement.alive=true;
        CharacterMovement.hp = 25;
    }

    public void Play(string sceneName){
        SceneManager.LoadScene(sceneName);
        if(sceneName == "Menu"){
            CharacterMovement.alive=true;
            CharacterMovement.hp = 25;
        }
    }

}
