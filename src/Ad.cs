/*
 * Registers itself as the ads listener, initializes the ads service, waits frame by frame until
 * the rewarded placement is ready, then shows it once. The listener callbacks only write to the
 * log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class Ad : MonoBehaviour, IUnityAdsListener
{
    string placement = "Rewarded_Android";

    IEnumerator Start()
    {
        Advertisement.AddListener(this);
        Advertisement.Initialize("YOUR_GAME_ID", true);

        // Each check yields one frame and there is no time limit, so the coroutine keeps polling
        // for as long as the placement stays unready.
        while (!Advertisement.IsReady(placement))
        {
            yield return null;
        }

        Advertisement.Show(placement);
    }

    void OnDestroy()
    {
        // Unregisters so the ads service stops calling back into a destroyed component.
        Advertisement.RemoveListener(this);
    }

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        // Skipped results fall through both branches and log nothing.
        if (showResult == ShowResult.Finished)
        {
            Debug.Log("van reklám lets goo");
        }
        else if (showResult == ShowResult.Failed)
        {
            Debug.Log("hát rohadtul nem működik");
        }
    }

    public void OnUnityAdsDidStart(string placementId)
    {
        Debug.Log("OnUnityAdsDidStart");
    }

    public void OnUnityAdsReady(string placementId)
    {
        Debug.Log("OnUnityAdsReady");
    }

    public void OnUnityAdsDidError(string message)
    {
        Debug.Log("OnUnityAdsDidError");
    }
}
