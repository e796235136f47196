// Stand-in for the Google Play Games plug-in (GooglePlayGames): the sign-in service is not rebuilt. A local
// player signs in unless told to refuse (RefuseSignIn, starting from PLAYGAMES_REFUSE_SIGNIN=1); achievements
// and leaderboards are kept in memory; callbacks run at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly Player player = new Player();
        readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();
        readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled { get; set; }
        public static bool RefuseSignIn { get; set; } = RefusedByEnvironment;

        static bool RefusedByEnvironment => Environment.GetEnvironmentVariable("PLAYGAMES_REFUSE_SIGNIN") == "1";

        public static void Activate() => Social.Active = Instance;

        // Signed out, nothing kept, no active platform.
        public static void Reset()
        {
            Instance.player.authenticated = false;
            Instance.leaderboards.Clear();
            Instance.achievements.Clear();
            Social.Active = null;
            RefuseSignIn = RefusedByEnvironment;
            DebugLogEnabled = false;
        }

        public ILocalUser localUser => player;
        public IReadOnlyDictionary<string, long> Leaderboards => leaderboards;

        public Achievement GetAchievement(string id) => achievements.TryGetValue(id, out Achievement a) ? a : new Achievement { id = id };

        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            if (player.authenticated) Kept(id).CurrentSteps += steps;
            // The callback runs before this method returns, and a signed-out player's report is
            // dropped and answered with false; the real plug-in answers asynchronously once the
            // Play Games service replies.
            callback?.Invoke(player.authenticated);
        }

        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (player.authenticated) Kept(id).progress = Math.Max(Kept(id).progress, progress);
            callback?.Invoke(player.authenticated);
        }

        // Keeps the best score of each leaderboard.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (player.authenticated) leaderboards[board] = leaderboards.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
            callback?.Invoke(player.authenticated);
        }

        /// <summary>
        /// Writes the kept achievements, sorted, to the console, where the real plug-in opens the
        /// Play Games achievements screen; ShowLeaderboardUI below prints in the same way.
        /// </summary>
        public void ShowAchievementsUI() => Print("achievements", achievements.Values.Select(a =>
            $"{a.id} steps {a.CurrentSteps} progress {a.progress.ToString(CultureInfo.InvariantCulture)}"));

        public void ShowLeaderboardUI() => Print("leaderboards", leaderboards.Select(p => $"{p.Key} {p.Value}"));

        static void Print(string what, IEnumerable<string> entries)
        {
            string list = string.Join("; ", entries.OrderBy(e => e, StringComparer.Ordinal));
            Console.WriteLine($"[Play Games] {what}: {(list.Length == 0 ? "none" : list)}");
        }

        Achievement Kept(string id)
        {
            if (!achievements.TryGetValue(id, out Achievement a)) achievements[id] = a = new Achievement { id = id };
            return a;
        }

        sealed class Player : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                if (!RefuseSignIn) authenticated = true;
                callback?.Invoke(!RefuseSignIn);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    // Success values are above 0, failures at or below 0.
    public enum ResponseStatus
    {
        Success = 1,
        Failed = -1,
    }

    public class Achievement
    {
        public string id { get; internal set; }
        public int CurrentSteps { get; internal set; }
        public double progress { get; internal set; }
    }
}
