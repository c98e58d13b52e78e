using UnityEngine;

/// <summary>
/// itemSprites needs at least three entries; indexes 0 to 2 are used directly.
/// </summary>
public class itemSwich : MonoBehaviour
{
    public int item;
    public SpriteRenderer[] itemSprites;
    // Start is called before the first frame update
    void Start()
    {
        item = 0;
        itemSprites[0].enabled=true;
        itemSprites[1].enabled=false;
        itemSprites[2].enabled=false;

    }

    // Update is called once per frame
    void Update()
    {
        // Clamps instead of wrapping, so NextFace at the last item and PreviousFace at the first
        // do nothing visible.
        if (item >= 3)
        {
        item = 2;
        }

        if (item <= -1)
        {
       item = 0;
        }
        // Hands the face on to the two-player warrior, which wears the one saved here.
        PlayerPrefs.SetInt("redHeadSelected", item);

        // Exactly one sprite is enabled at a time.
        if(item == 0)
        {
       itemSprites[0].enabled=true;
       itemSprites[1].enabled=false;
       itemSprites[2].enabled=false;
       Debug.Log("0");
        }

        if(item == 1)
        {
      itemSprites[0].enabled=false;
      itemSprites[1].enabled=true;
      itemSprites[2].enabled=false;
      Debug.Log("1");
        }

        if(item == 2)
        {
      itemSprites[0].enabled=false;
      itemSprites[1].enabled=false;
      itemSprites[2].enabled=true;
      Debug.Log("2");
        }

    }

    public void NextFace() 
    { 
        item ++;
    }

    public void PreviousFace() 
    { 
        item --;
    }

}
