// Stand-in for the phone's sign-in, leaderboard and achievement service: scores and achievements
// are read from plain files under Application.persistentDataPath that a user or a test writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Leaderboards
{
    public enum TimeScope
    {
        Daily = 0,
        Weekly = 1,
        AllTime = 2
    }

    /// <summary>One ranked row of a query.</summary>
    public class LeaderboardEntry
    {
        public int mode;
        public string player;
        public int score;
        public int highBlock;
        public int level;
        public DateTime posted;
        public bool isFriend;
        public string tag;
        public int rank;
        public bool isLocalPlayer;
    }

    /// <summary>
    /// Scores live in leaderboard.txt, one tab-separated line per score:
    /// mode, player, score, highest block, its level, time posted (ISO 8601 UTC), friend (true/false), score tag.
    /// Blank lines, lines starting with '#' and lines that don't parse are skipped.
    /// Unlocked achievements live in achievements.txt, one id a line.
    /// Callbacks are invoked at once.
    /// </summary>
    public static class LeaderboardService
    {
        public const string PlayerVariable = "LEADERBOARD_PLAYER";
        public const int PageSize = 10;

        private static string _player;

        /// <summary>The local player's name; when not set, the environment variable LEADERBOARD_PLAYER.</summary>
        public static string Player
        {
            get { return _player ?? Environment.GetEnvironmentVariable(PlayerVariable); }
            set { _player = value; }
        }

        /// <summary>Null while signed out.</summary>
        public static string SignedInPlayer { get; private set; }

        public static bool IsSignedIn { get { return SignedInPlayer != null; } }

        public static string ScoresFile { get { return Path.Combine(Application.persistentDataPath, "leaderboard.txt"); } }

        public static string AchievementsFile { get { return Path.Combine(Application.persistentDataPath, "achievements.txt"); } }

        /// <summary>Signs in Player; with no name set it fails and leaves the service signed out.</summary>
        public static void SignIn(Action<bool> callback)
        {
            string name = Player;
            SignedInPlayer = string.IsNullOrWhiteSpace(name) ? null : name;
            callback(IsSignedIn);
        }

        /// <summary>
        /// Each player's best score at the mode posted within the time scope, ranked highest first
        /// (rank 1 up); friendsOnly keeps lines marked friend and the local player's own. A page
        /// of at most PageSize rows: the top ones, or a window centred on the local player (the
        /// top when the player has no score there). Signed out: an empty page.
        /// </summary>
        public static void LoadScores(int mode, TimeScope scope, bool friendsOnly, bool aroundPlayer, Action<LeaderboardEntry[]> callback)
        {
            if (!IsSignedIn)
            {
                callback(new LeaderboardEntry[0]);
                return;
            }
            DateTime now = DateTime.UtcNow;
            DateTime since = scope == TimeScope.Daily ? now.AddDays(-1) : scope == TimeScope.Weekly ? now.AddDays(-7) : DateTime.MinValue;
            List<LeaderboardEntry> ranked = ReadScores()
                .Where(e => e.mode == mode && e.posted >= since && (!friendsOnly || e.isFriend || e.player == SignedInPlayer))
                .GroupBy(e => e.player)
                .Select(g => g.OrderByDescending(e => e.score).ThenBy(e => e.posted).First())
                .OrderByDescending(e => e.score).ThenBy(e => e.posted)
                .ToList();
            for (int i = 0; i < ranked.Count; i++)
            {
                ranked[i].rank = i + 1;
                ranked[i].isLocalPlayer = ranked[i].player == SignedInPlayer;
            }
            int start = 0;
            int own = ranked.FindIndex(e => e.isLocalPlayer);
            if (aroundPlayer && own >= 0)
            {
                start = Math.Max(0, Math.Min(own - PageSize / 2, ranked.Count - PageSize));
            }
            callback(ranked.Skip(start).Take(PageSize).ToArray());
        }

        /// <summary>Records the achievement once; unlocking it again changes nothing.</summary>
        public static void UnlockAchievement(string id)
        {
            if (IsUnlocked(id)) return;
            File.AppendAllLines(AchievementsFile, new[] { id });
        }

        public static bool IsUnlocked(string id)
        {
            return File.Exists(AchievementsFile) && File.ReadAllLines(AchievementsFile).Any(l => l.Trim() == id);
        }

        private static IEnumerable<LeaderboardEntry> ReadScores()
        {
            if (!File.Exists(ScoresFile)) yield break;
            foreach (string line in File.ReadAllLines(ScoresFile))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split('\t');
                if (f.Length < 7
                    || !int.TryParse(f[0], out int mode)
                    || !int.TryParse(f[2], out int score)
                    || !int.TryParse(f[3], out int highBlock)
                    || !int.TryParse(f[4], out int level)
                    || !DateTime.TryParse(f[5], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime posted)
                    || !bool.TryParse(f[6], out bool isFriend))
                {
                    continue;
                }
                yield return new LeaderboardEntry
                {
                    mode = mode,
                    player = f[1],
                    score = score,
                    highBlock = highBlock,
                    level = level,
                    posted = posted,
                    isFriend = isFriend,
                    tag = f.Length > 7 ? f[7] : string.Empty
                };
            }
        }
    }
}
