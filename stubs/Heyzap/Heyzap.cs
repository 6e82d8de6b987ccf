// Stand-in for the Heyzap ads SDK (Heyzap): no network; a fetched video becomes available after a
// second of game time and plays for three, its callbacks delivered by a hidden object's coroutines.
using System;
using System.Collections;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public delegate void NetworkCallbackListener(string network, string callback);

        internal static NetworkCallbackListener networkListener;
        private static HeyzapRunner _runner;

        public static bool IsStarted { get; private set; }
        public static bool IsMediationTestSuiteShown { get; private set; }

        /// <summary>
        /// Makes every fetch end in "fetch_failed". Starts as the environment variable
        /// HEYZAP_FETCH_FAILS=1 says, and Reset reads it again.
        /// </summary>
        public static bool FetchFails { get; set; } = FetchFailsFromEnvironment();

        public static void Start(string publisherId, int flags)
        {
            IsStarted = true;
            Debug.Log("Heyzap: started for publisher " + publisherId);
        }

        public static void ShowMediationTestSuite()
        {
            if (!IsStarted)
            {
                Debug.LogWarning("Heyzap: Start must be called before the mediation test suite is shown");
                return;
            }
            IsMediationTestSuiteShown = true;
            Debug.Log("Heyzap: mediation test suite open");
        }

        public static void SetNetworkCallbackListener(NetworkCallbackListener listener)
        {
            networkListener = listener;
        }

        /// <summary>
        /// Back to before Start, for tests that run many scenes in one process; a video still
        /// playing ends first, with "hide".
        /// </summary>
        public static void Reset()
        {
            HZVideoAd.Clear();
            if (_runner != null) UnityEngine.Object.Destroy(_runner.gameObject);
            _runner = null;
            networkListener = null;
            IsStarted = false;
            IsMediationTestSuiteShown = false;
            FetchFails = FetchFailsFromEnvironment();
        }

        private static bool FetchFailsFromEnvironment()
        {
            return Environment.GetEnvironmentVariable("HEYZAP_FETCH_FAILS") == "1";
        }

        // Made again when a scene reset has destroyed it.
        internal static void Run(IEnumerator routine)
        {
            if (_runner == null) _runner = new GameObject("HeyzapAds").AddComponent<HeyzapRunner>();
            _runner.StartCoroutine(routine);
        }
    }

    public static class HZVideoAd
    {
        public const float FetchSeconds = 1f;
        public const float VideoSeconds = 3f;

        public delegate void AdDisplayListener(string state, string tag);

        private static AdDisplayListener _displayListener;
        private static bool _available, _showing;

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            _displayListener = listener;
        }

        /// <summary>Does nothing before HeyzapAds.Start.</summary>
        public static void Fetch()
        {
            if (HeyzapAds.IsStarted && !_available) HeyzapAds.Run(FetchRoutine());
        }

        public static bool IsAvailable()
        {
            return _available;
        }

        /// <summary>Uses the video up; with none available the display listener hears "failed".</summary>
        public static void Show()
        {
            if (!_available || _showing)
            {
                Report("failed", false);
                return;
            }
            _available = false;
            _showing = true;
            HeyzapAds.Run(PlayRoutine());
        }

        internal static void Clear()
        {
            if (_showing) Report("hide", true);
            _displayListener = null;
            _available = _showing = false;
        }

        private static IEnumerator FetchRoutine()
        {
            yield return new WaitForSeconds(FetchSeconds);
            if (HeyzapAds.FetchFails)
            {
                Report("fetch_failed", false);
            }
            else if (!_available)
            {
                _available = true;
                Report("available", false);
            }
        }

        private static IEnumerator PlayRoutine()
        {
            yield return null;
            Report("show", true);
            yield return new WaitForSeconds(VideoSeconds);
            _showing = false;
            Report("hide", true);
        }

        private static void Report(string state, bool toNetworkListener)
        {
            Debug.Log("Heyzap: video " + state);
            if (_displayListener != null) _displayListener(state, "default");
            if (toNetworkListener && HeyzapAds.networkListener != null) HeyzapAds.networkListener("heyzap", state);
        }
    }

    internal sealed class HeyzapRunner : MonoBehaviour { }
}
