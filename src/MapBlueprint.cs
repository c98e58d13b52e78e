/*
 * Shop entry for one map; its name is the PlayerPrefs unlock key.
 */
using UnityEngine;

[System.Serializable]
public class MapBlueprint
{
    public string name;
    public int index;
    public int price;
    public bool isUnlocked;
}
