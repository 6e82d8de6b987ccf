// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no network; a video is ready a second
// of game time after Initialize and after each Show, and a shown video is only counted and printed.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public const float ReadySeconds = 1f;

        private static bool _initialized;
        private static float _readyAt;

        /// <summary>Videos shown since the start or the last Reset.</summary>
        public static int ShownCount { get; private set; }

        public static void Initialize(string gameId)
        {
            if (_initialized) return;
            _initialized = true;
            _readyAt = Time.time + ReadySeconds;
            Debug.Log("Unity Ads: initialized for game " + gameId);
        }

        public static bool IsReady()
        {
            return _initialized && Time.time >= _readyAt;
        }

        /// <summary>Uses the ready video up; the next one is ready ReadySeconds later.</summary>
        public static void Show()
        {
            if (!IsReady())
            {
                Debug.LogWarning("Unity Ads: Show called with no video ready");
                return;
            }
            ShownCount++;
            _readyAt = Time.time + ReadySeconds;
            Debug.Log("Unity Ads: video shown (" + ShownCount + ")");
        }

        /// <summary>Back to before Initialize, for tests that run many scenes in one process.</summary>
        public static void Reset()
        {
            _initialized = false;
            _readyAt = 0;
            ShownCount = 0;
        }
    }
}
