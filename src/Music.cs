/*
 * Keeps one persistent background-music object across scenes and enables its AudioSource only in
 * the menu and shop scenes listed in Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Music : MonoBehaviour
{
    public AudioSource backgroundMusic;
    public string sceneName;

    private void Awake()
    {
        // The count includes this object, so a second Music-tagged object created by reloading a
        // scene destroys itself.
        if(GameObject.FindGameObjectsWithTag("Music").Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        backgroundMusic.enabled = true;
    }

    void Update()
    {
        // Polled every frame, so the switch applies from the first frame of a new scene.
        sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == "Menu" || sceneName == "CharacterCustomization" || sceneName == "MapShop" || sceneName == "SwordShop")
        {
            backgroundMusic.enabled = true;
        }
        else
        {
            backgroundMusic.enabled = false;
        }
    }
}
