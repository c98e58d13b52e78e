/*
 * Runs the map shop. It shows one map model at a time, steps through them in a loop, and saves the
 * shown index as SelectedMap only when that map is unlocked. At start, unlock state is read from
 * PlayerPrefs under each map's name, and maps priced 0 are always unlocked. The buy button is
 * refreshed each frame, and Play loads the scene named "lvl" plus the saved index.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class MapShopManager : MonoBehaviour
{
     /// <summary>
     /// This index is used for both mapModels and maps, so the two arrays must line up.
     /// </summary>
     public int curruntMapIndex;
    public GameObject[] mapModels;
    public MapBlueprint[] maps;
    public Button buyButton;
    // Start is called before the first frame update
    void Start()
    {
        foreach(var map in maps){
            if(map.price == 0){
                map.isUnlocked = true;
            }else{
                map.isUnlocked = PlayerPrefs.GetInt(map.name,0) != 0;
            }
        }
        curruntMapIndex = PlayerPrefs.GetInt("SelectedMap", 0);

        foreach (GameObject Model in mapModels)
        {
            Model.SetActive(false);
        }
        mapModels[curruntMapIndex].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateUI();
    }

    public void ChangeNext()
    {
       mapModels [curruntMapIndex].SetActive (false);
       curruntMapIndex++;
       if(curruntMapIndex== mapModels.Length){
           curruntMapIndex= 0;
       }
       mapModels [curruntMapIndex].SetActive (true);
       // Browsing a locked map leaves the saved SelectedMap unchanged, so Play still loads the
       // earlier saved choice.
       if (!maps [curruntMapIndex].isUnlocked) {
            return;
        }
       PlayerPrefs.SetInt ("SelectedMap", curruntMapIndex);
    }
    public void ChangePrevious()
    {
        mapModels[curruntMapIndex].SetActive(false);
        curruntMapIndex--;
        if(curruntMapIndex== -1){
            curruntMapIndex=mapModels.Length-1;    
        }
        mapModels[curruntMapIndex].SetActive(true);
        if (!maps [curruntMapIndex].isUnlocked) {
            return;
        }
        PlayerPrefs.SetInt("SelectedMap",curruntMapIndex);
    }

    public void UnlockSword(){
        MapBlueprint map = maps [curruntMapIndex];
        PlayerPrefs.SetInt(map.name, 1);
        PlayerPrefs.SetInt ("SelectedMap", curruntMapIndex);
        map.isUnlocked = true;
        // Deducts the price from the saved coin total. UpdateUI only enables the button when that
        // total covers the price.
        PlayerPrefs.SetInt ("Coin", PlayerPrefs.GetInt ("Coin", 0) - map.price);
    }

    private void UpdateUI(){
         MapBlueprint map = maps[curruntMapIndex];
        if(map.isUnlocked){
            buyButton.gameObject.SetActive(false);
        }else{
            buyButton.gameObject.SetActive(true);
        
        TMP_Text buyText=buyButton.GetComponentInChildren<TextMeshProUGUI>();
        buyText.text = "BUY -"+map.price;
        if(map.price<=PlayerPrefs.GetInt("Coin", 0)){
            buyButton.interactable =true;
        }else{
            buyButton.interactable =false;
        }
        }
    }
    public void Play(){
        
        SceneManager.LoadScene("lvl"+PlayerPrefs.GetInt("SelectedMap"));
        
    }
}
