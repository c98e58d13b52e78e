/*
 * Runs the sword shop. One sword model is shown at a time, next and previous wrap around, and the
 * shown index is saved as SelectedSword only if that sword is unlocked. Start reads each sword's
 * unlock flag from PlayerPrefs under its name, treats price 0 as unlocked, and shows the saved
 * sword. Each frame the buy button is hidden for owned swords, or else labelled with the price and
 * enabled only when the saved coins cover it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopManager : MonoBehaviour
{
    public int curruntSwordIndex;
    public GameObject[] swordModels;
    public SwordBlueprint[] swords;
    public Button buyButton;
    // Start is called before the first frame update
    void Start()
    {
        foreach(var sword in swords){
            if(sword.price == 0){
                sword.isUnlocked = true;
            }else{
                sword.isUnlocked = PlayerPrefs.GetInt(sword.name,0) != 0;
            }
        }
        curruntSwordIndex = PlayerPrefs.GetInt("SelectedSword", 0);

        foreach (GameObject swordModel in swordModels)
        {
            swordModel.SetActive(false);
        }
        // PlayerPrefs gives 0 when SelectedSword was never saved, so the first model shows.
        swordModels[curruntSwordIndex].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateUI();
    }

    public void ChangeNext()
    {
        swordModels[curruntSwordIndex].SetActive(false);
        curruntSwordIndex++;
        // With 3 models, index 2 wraps to 0 here, and ChangePrevious wraps 0 back to 2.
        if(curruntSwordIndex== swordModels.Length){
            curruntSwordIndex=0;
        }
        swordModels[curruntSwordIndex].SetActive(true);
        if (!swords [curruntSwordIndex].isUnlocked) {
            return;
        }
        PlayerPrefs.SetInt("SelectedSword",curruntSwordIndex);
    }
    public void ChangePrevious()
    {
        swordModels[curruntSwordIndex].SetActive(false);
        curruntSwordIndex--;
        if(curruntSwordIndex== -1){
            curruntSwordIndex=swordModels.Length-1;
        }
        swordModels[curruntSwordIndex].SetActive(true);
        if (!swords [curruntSwordIndex].isUnlocked) {
            return;
        }
        PlayerPrefs.SetInt("SelectedSword",curruntSwordIndex);
    }

    /// <summary>
    /// Marks the shown sword owned and selected, then takes its price from the saved coins. For
    /// example, 100 coins and a price of 30 leave 70.
    /// </summary>
    public void UnlockSword(){
        SwordBlueprint sword = swords [curruntSwordIndex];
        PlayerPrefs.SetInt(sword.name, 1);
        PlayerPrefs.SetInt ("SelectedSword", curruntSwordIndex);
        sword.isUnlocked = true;
        PlayerPrefs.SetInt ("Coin", PlayerPrefs.GetInt ("Coin", 0) - sword.price);
    }

    private void UpdateUI(){
        SwordBlueprint sword = swords[curruntSwordIndex];
        if(sword.isUnlocked){
            buyButton.gameObject.SetActive(false);
        }else{
            buyButton.gameObject.SetActive(true);
        
        TMP_Text buyText=buyButton.GetComponentInChildren<TextMeshProUGUI>();
        buyText.text = "BUY -"+sword.price;
        if(sword.price<=PlayerPrefs.GetInt("Coin", 0)){
            buyButton.interactable =true;
        }else{
            buyButton.interactable =false;
        }
        }
    }
}
