using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.Rendering;

/// <summary>
/// Turns the in-game post-processing volume on or off from the saved setting.
/// </summary>
public class PostProcessingIngame : MonoBehaviour
{
    public PostProcessVolume ppv;

    // Start is called before the first frame update
    void Start()
    {
        PostProcessingSettings.firstStart=PlayerPrefs.GetInt("FirstStartPP");
        // On first start, saves the setting as 1 and marks first start as done.
        if(PostProcessingSettings.firstStart==0){
            PlayerPrefs.SetInt("ppvOnOff",1);
            PlayerPrefs.SetInt("FirstStartPP",1);
            PostProcessingSettings.firstStart=PlayerPrefs.GetInt("FirstStartPP");
        }

        if(PlayerPrefs.GetInt("ppvOnOff")==0){
            ppv.enabled=true;
        }else{    
            ppv.enabled=false;
            }
    }

    // Update is called once per frame
    void Update()
    {
        
        // The ppvOnOff check below always sets the final value, so this one does not decide.
        if(PlayerPrefs.GetInt("FirstStartPP")==1){
            ppv.enabled=false;
        }else{
            ppv.enabled=true;
        }
        // A saved 0 enables the volume; TurnOnOffPostProcessing writes 0 when it shows the effect
        // as on.
        if(PlayerPrefs.GetInt("ppvOnOff")==0){
            ppv.enabled=true;
        }else{
            ppv.enabled=false;
        }
    }
}
