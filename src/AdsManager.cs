/*
 * Initializes the ads service, registers itself as listener, and offers play methods for an
 * interstitial, a rewarded and a double-coin rewarded placement. The finish callback turns
 * completed rewarded views into game state. A finished rewarded view sets
 * CharacterMovement.respawn and clears SceneManagementPlay.pause. A finished double-coin view adds
 * twice Coin.curruntCoin to Coin.coin and saves the total, at most once per component lifetime
 * because of TwoXCoin.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class AdsManager : MonoBehaviour, IUnityAdsListener
{
    string gameId = "YOUR_GAME_ID";
    /// <summary>
    /// Set in Start and cleared after the first double-coin payout, so later finished views of that
    /// placement pay nothing.
    /// </summary>
    private bool TwoXCoin;

    void Start()
    {
        Advertisement.Initialize(gameId);
        Advertisement.AddListener(this);

        Debug.Log(gameId);
        TwoXCoin = true;
    }

    void OnDestroy()
    {
        Advertisement.RemoveListener(this);
    }

    public void PlayAd()
    {
        // Integer Random.Range excludes its upper bound, so x is 0 or 1.
        int x = Random.Range(0, 2);
        // This unbraced if governs the whole following if/else, so when x is 0 nothing is shown,
        // logged or re-initialized.
        if(x == 1)
        if (Advertisement.IsReady("Interstitial_Android"))
        {
            Advertisement.Show("Interstitial_Android");    
        }
        else
        {
            Debug.Log("Ad is not ready");
            // Initializes again whenever the interstitial isn't ready.
            Advertisement.Initialize(gameId);
        }
    }

    public void PlayRewardedAd()
    {
        if (Advertisement.IsReady("Rewarded_Android"))
        {
            Advertisement.Show("Rewarded_Android");
        }
        else
        {
            Debug.Log("Rewarded ad is not ready");
        }
    }

    public void PlayRewardedAd2X()
    {
        if (Advertisement.IsReady("2xRewarded"))
        {
            Advertisement.Show("2xRewarded");
        }
        else
        {
            Debug.Log("Rewarded2x ad is not ready");
        }
    }

    public void OnUnityAdsReady(string placementId)
    {
        Debug.Log("ADS ARE READY!");
    }
    public void OnUnityAdsDidError(string message)
    {
        Debug.Log("ERROR: "+message);
    }
    public void OnUnityAdsDidStart(string placementId)
    {
        Debug.Log("VIDEO STRARTED");
    }

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        // Only a Finished result rewards; skipped or failed views change nothing.
        if(placementId == "Rewarded_Android" && showResult == ShowResult.Finished)
        {
            Debug.Log("PLAYER SHOLUD BE REWARDED!");
            CharacterMovement.respawn = true;
            SceneManagementPlay.pause = false;
        }

        if (placementId == "2xRewarded" && showResult == ShowResult.Finished)
        {
            if (TwoXCoin == true)
            {
                Debug.Log("PLAYER SHOLUD BE REWARDED 2X!");

                // Example: with curruntCoin 10 and coin 50, coin becomes 70 and is stored under
                // the Coin key.
                Coin.coin += Coin.curruntCoin * 2;
                PlayerPrefs.SetInt("Coin", Coin.coin);

                Coin.getCoin = false;
                TwoXCoin = false;                
            }
        }

    }
}
