// Stand-in for Unity Ads, UnityEngine.Advertisements (not the SDK): no ad network; an ad shown always finishes, nothing is paid.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public interface IUnityAdsInitializationListener
    {
        void OnInitializationComplete();
        void OnInitializationFailed(UnityAdsInitializationError error, string message);
    }

    public static class Advertisement
    {
        static bool initialized;
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();

        /// <summary>Ready for a non-empty game id; the listener is told whether it worked.</summary>
        public static void Initialize(string gameId, bool testMode = false, IUnityAdsInitializationListener initializationListener = null)
        {
            bool ok = !string.IsNullOrEmpty(gameId);
            initialized |= ok;
            if (ok) initializationListener?.OnInitializationComplete();
            else initializationListener?.OnInitializationFailed(new UnityAdsInitializationError(), "game id is empty");
        }

        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);
        public static void RemoveListener(IUnityAdsListener listener) => listeners.Remove(listener);
        public static bool IsReady(string placementId) => initialized;

        /// <summary>Every listener is told the ad started, then that it finished.</summary>
        public static void Show(string placementId)
        {
            foreach (var listener in listeners.ToArray()) listener.OnUnityAdsDidStart(placementId);
            foreach (var listener in listeners.ToArray()) listener.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
        }

        internal static void Reset()
        {
            initialized = false;
            listeners.Clear();
        }
    }
}
