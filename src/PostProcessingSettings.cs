/*
 * Lets the player toggle post-processing from a settings image and keeps the volume matched to the
 * saved ppvOnOff value, where 0 means on. On the first run, marked by FirstStartPP being 0, it
 * saves ppvOnOff as 1, so the effect starts off. The image's fillCenter shows the state, and
 * TurnOnOffPostProcessing flips both it and the saved value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.Rendering;

public class PostProcessingSettings : MonoBehaviour
{
    public Image postProcessOnOf;
    public PostProcessVolume ppv;

    public static int firstStart;
    // Start is called before the first frame update
    void Start()
    {
        firstStart=PlayerPrefs.GetInt("FirstStartPP");
        if(firstStart==0){
            PlayerPrefs.SetInt("ppvOnOff",1);
            PlayerPrefs.SetInt("FirstStartPP",1);
            firstStart=PlayerPrefs.GetInt("FirstStartPP");
        }

        if(PlayerPrefs.GetInt("ppvOnOff")==0){
            ppv.enabled=true;
            postProcessOnOf.fillCenter = true;
        }else{    
            ppv.enabled=false;
            postProcessOnOf.fillCenter = false;
            }
    }

    // Update is called once per frame
    void Update()
    {
        
        // The ppvOnOff check below sets ppv.enabled in both branches, so it decides the final
        // state in each frame.
        if(PlayerPrefs.GetInt("FirstStartPP")==1){
            ppv.enabled=false;
        }else{
            ppv.enabled=true;
        }
        // As in PostProcessingIngame, a saved 0 means on.
        if(PlayerPrefs.GetInt("ppvOnOff")==0){
            ppv.enabled=true;
            postProcessOnOf.fillCenter = true;
        }else{
            ppv.enabled=false;
            postProcessOnOf.fillCenter = false;
        }
    }

        public void TurnOnOffPostProcessing(){
        if(postProcessOnOf.fillCenter){
        postProcessOnOf.fillCenter = false;
            PlayerPrefs.SetInt("ppvOnOff",1);
        }else{
            postProcessOnOf.fillCenter = true;
            PlayerPrefs.SetInt("ppvOnOff",0);
        }
    }
    
}
