/*
 * Turns the kill count into coins each frame and shows coins and kills. Once the map is done and
 * ApplyCoin.apply is set, it adds this run's coins to the saved "Coin" total a single time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Coin : MonoBehaviour
{
	public static int coin;
	public static int curruntCoin;
	public TMP_Text coinText;
	public TMP_Text killText;
	public static bool getCoin = true;
	public int dbCoin = 5;

	public static bool TwoX;
	public Button btn;
	// Start is called before the first frame update
	void Start()
	{
		getCoin = true;
		coin = PlayerPrefs.GetInt("Coin");
		Debug.Log (PlayerPrefs.GetInt ("Coin") + " CoinsPlayerPrefs");
		TwoX = false;
		curruntCoin = 0;
	}

	private void Update()
	{
			// The run's coins are recomputed from scratch each frame, so 4 kills at dbCoin 5 give
			// 20.
			curruntCoin = CharacterMovement.killCounter * dbCoin;
			Debug.Log ("Coins: " + curruntCoin);
			coinText.text = "COINS: +" + curruntCoin.ToString();
			killText.text = "KILLS: " + CharacterMovement.killCounter.ToString();
			if (CharacterMovement.mapDone) {
				if (getCoin) {
					if (ApplyCoin.apply) {
						coin += curruntCoin;
						PlayerPrefs.SetInt ("Coin", coin);
						// Clearing getCoin stops the payout from repeating on later frames, and
						// from then on the else branch disables btn.
						getCoin = false;
					}
					
				} else {
					btn.interactable = false;
				}
			}
	}
}
