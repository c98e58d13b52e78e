/*
 * Keeps a single persistent GameMusic-tagged object for in-game music. Its AudioSource is disabled
 * in the menu and shop scenes and enabled in every other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicGameBC : MonoBehaviour
{
    public AudioSource gameBC;
    public string sceneName;

    private void Awake()
    {
        // The count includes this object, so only the first instance survives later scene loads.
        if (GameObject.FindGameObjectsWithTag("GameMusic").Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // Starts off; Update enables it on the first frame if the active scene is not a menu or
        // shop.
        gameBC.enabled = false;
    }

    void Update()
    {
        sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == "Menu" || sceneName == "CharacterCustomization" || sceneName == "MapShop" || sceneName == "SwordShop") {
            gameBC.enabled = false;
        }
        else
        {
            gameBC.enabled = true;
        }
    }
}
