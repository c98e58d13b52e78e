/*
 * Loads whichever scene name is passed in, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopSceneManager : MonoBehaviour{
    public void Play(string sceneName){
        SceneManager.LoadScene(sceneName);
    }
}
