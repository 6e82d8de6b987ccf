// Stand-in for the Facebook SDK (Facebook.Unity): no network; logging in always succeeds for a local
// user, and shared links are recorded and printed.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        private static readonly List<SharedLink> _shared = new List<SharedLink>();

        public static bool IsLoggedIn { get; private set; }

        /// <summary>Links shared since the start or the last Reset, oldest first.</summary>
        public static IReadOnlyList<SharedLink> Shared { get { return _shared; } }

        public static void LogIn()
        {
            IsLoggedIn = true;
            Debug.Log("Facebook: logged in as the local user");
        }

        /// <summary>Ignored, with a warning, when not logged in.</summary>
        public static void ShareLink(string link, string message)
        {
            if (!IsLoggedIn)
            {
                Debug.LogWarning("Facebook: ShareLink called while not logged in");
                return;
            }
            _shared.Add(new SharedLink(link, message));
            Debug.Log("Facebook: shared " + link + " \"" + message + "\"");
        }

        /// <summary>Logged out with nothing shared, for tests that run many scenes in one process.</summary>
        public static void Reset()
        {
            IsLoggedIn = false;
            _shared.Clear();
        }
    }

    public sealed class SharedLink
    {
        public readonly string link;
        public readonly string message;

        public SharedLink(string link, string message)
        {
            this.link = link;
            this.message = message;
        }
    }
}
