/*
 * Two-player ready screen. Each side toggles ready with its button, which locks that side's first
 * four buttons. Once both sides are ready, it sets gameIsStarted and loads sceneName.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReadyScript : MonoBehaviour
{
    public bool isReadyBlue, isReadyRed;
    public TMP_Text blueReady, RedReady;
    public string sceneName;
    public Button[] blueButtons,redButtons;
    public static bool gameIsStarted;

    // Start is called before the first frame update
    void Start()
    {
        isReadyBlue=false;
        isReadyRed=false;
        gameIsStarted=false;
    }

    // Update is called once per frame
    void Update()
    {
        if(isReadyBlue){
            // The label names what the next press does. It reads UNREADY while ready, and the
            // press that unreadies writes READY back.
            blueReady.text="UNREADY";
            // Only the first four entries are touched, so each button array needs at least four.
            for(int i=0 ; i<4 ; i++){
                blueButtons[i].interactable=false;
            }
        }else{
            for(int i=0 ; i<4 ; i++){
                blueButtons[i].interactable=true;
            }
        }

        if(isReadyRed){
            RedReady.text="UNREADY";
            for(int i=0 ; i<4 ; i++){
                redButtons[i].interactable=false;
            }
        }else{
            for(int i=0 ; i<4 ; i++){
                redButtons[i].interactable=true;
            }
        }

        if(isReadyBlue && isReadyRed){
            // gameIsStarted is static, so it keeps its value through the scene load.
            gameIsStarted = true;
        SceneManager.LoadScene(sceneName);
        }

    }
    public void PressReadyBlue(){
    if(isReadyBlue){
        blueReady.text="READY";
        isReadyBlue=false;
    }else{
        isReadyBlue=true;
    }
    }   
    public void PressReadyRed(){
        if(isReadyRed){
            RedReady.text="READY";
            isReadyRed=false;
        }else{
            isReadyRed=true;
        }
    }     

}
