using UnityEngine;

/// <summary>
/// Pages through weapon objects in a loop, showing one at a time.
/// </summary>
public class WeaponSelector : MonoBehaviour
{
    public int weaponSelected;
    public GameObject[] weapon;
    void Awake()
    {
            weaponSelected = 0;
    }

  
    // Update is called once per frame
    void Update()
    {
        // Hands the weapon on to the two-player warrior, which wears the one saved here.
        PlayerPrefs.SetInt("redSwordSelected", weaponSelected);
    }
    public void NextWeapon(){ 
        weapon [weaponSelected].SetActive (false);
        // Wraps forward, e.g. with 3 weapons, 2 goes to 0.
        weaponSelected = (weaponSelected + 1) % weapon.Length;
        weapon [weaponSelected].SetActive (true);
    }
    public void PreviousWeapon()
    {
        weapon [weaponSelected].SetActive (false);
        weaponSelected--;
        if (weaponSelected < 0) {
            // Wraps back, e.g. with 3 weapons, 0 goes to 2.
            weaponSelected += weapon.Length;
        }
        weapon [weaponSelected].SetActive (true);
    }
}
