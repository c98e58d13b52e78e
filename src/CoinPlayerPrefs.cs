using UnityEngine;
using TMPro;

/// <summary>
/// Shows the saved coin total, read fresh each frame so purchases show up at once.
/// </summary>
public class CoinPlayerPrefs : MonoBehaviour
{
    public TMP_Text coin;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
 
            coin.text = PlayerPrefs.GetInt ("Coin").ToString();
 

    }
}
