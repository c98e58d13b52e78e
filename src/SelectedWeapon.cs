using UnityEngine;

/// <summary>
/// Shows only the sword whose index is saved as selected.
/// </summary>
public class SelectedWeapon : MonoBehaviour
{
    public int curruntSwordIndex;
    public GameObject[] swords;
    // Start is called before the first frame update
    void Start()
    {
        curruntSwordIndex = PlayerPrefs.GetInt("SelectedSword", 0);

        foreach (GameObject sword in swords)
        {
            sword.SetActive(false);
        }
        // The saved index must be within swords.
        swords[curruntSwordIndex].SetActive(true);
    }


}
