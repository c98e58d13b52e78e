/*
 * Sets the static apply flag when Play is called and loads the Menu scene one second later. Start
 * resets the flag to false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ApplyCoin : MonoBehaviour
{
    public static bool apply;

    private void Start()
    {
        apply = false;
    }

    public void Play()
    {
        apply = true;
        Invoke("NextScene", 1f);
    }

    private void NextScene()
    {
        SceneManager.LoadScene("Menu");
    }

}
