/*
 * Shop entry for one sword; its name is the PlayerPrefs unlock key.
 */
using UnityEngine;

[System.Serializable]
public class SwordBlueprint
{
    public string name;
    public int index;
    public int price;
    public bool isUnlocked;
}
