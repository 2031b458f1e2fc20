// Stand-in for the Google Play Games plugin: no Play Games service is reached. Signing in signs the
// local player in at once; what the game reports (scores per leaderboard, progress and steps per
// achievement) is kept in memory, and the loads answer from what is kept. The two UI calls only
// count that they were shown.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        public int achievementsUIShown, leaderboardUIShown;

        /// <summary>There is no saved-games service here, so the configuration changes nothing.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config) { }

        /// <summary>Makes the platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => user;

        public void SignOut() => user.authenticated = false;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
                scores[board] = Math.Max(score, scores.TryGetValue(board, out long best) ? best : long.MinValue);
            callback(user.authenticated);
        }

        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            if (user.authenticated)
                progress[achievementID] = Math.Max(value, progress.TryGetValue(achievementID, out double was) ? was : 0);
            callback(user.authenticated);
        }

        public void IncrementAchievement(string achievementID, int stepsToIncrement, Action<bool> callback)
        {
            if (user.authenticated)
                steps[achievementID] = stepsToIncrement + (steps.TryGetValue(achievementID, out int was) ? was : 0);
            callback(user.authenticated);
        }

        /// <summary>An achievement counts as completed once its reported progress reaches 100.</summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            // Only achievements whose progress was reported are listed here, and steps from
            // IncrementAchievement never complete one. The real plugin lists every achievement of
            // the game.
            callback(progress.Select(p => (IAchievement)new PlayGamesAchievement(p.Key, p.Value >= 100)).ToArray());
        }

        public void ShowAchievementsUI()
        {
            if (user.authenticated)
                achievementsUIShown++;
        }

        public void ShowLeaderboardUI()
        {
            if (user.authenticated)
                leaderboardUIShown++;
        }

        public ILeaderboard CreateLeaderboard() => new PlayGamesLeaderboard(this);

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            bool kept = user.authenticated && scores.ContainsKey(leaderboardId);
            // At most one row comes back here: the best score reported on this device. The real
            // service also returns rows for other players.
            long[] rows = kept ? new[] { scores[leaderboardId] }.Take(rowCount).ToArray() : new long[0];
            callback(new LeaderboardScoreData { Valid = user.authenticated, ApproximateCount = (ulong)rows.Length, Scores = rows });
        }

        class PlayGamesLeaderboard : ILeaderboard
        {
            readonly PlayGamesPlatform platform;
            public PlayGamesLeaderboard(PlayGamesPlatform platform) { this.platform = platform; }
            public string id { get; set; }
            public void LoadScores(Action<bool> callback) => callback(platform.user.authenticated && platform.scores.ContainsKey(id));
        }

        class PlayGamesAchievement : IAchievement
        {
            public PlayGamesAchievement(string id, bool completed) { this.id = id; this.completed = completed; }
            public string id { get; }
            public bool completed { get; }
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public string userName => authenticated ? "Local Player" : string.Empty;
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds at once and shows no UI in this stub. The real plugin can
            // fail and then calls back with false.
            authenticated = true;
            callback(true);
        }
    }

    /// <summary>Empty shell: named only in a signature in src/.</summary>
    public class TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public class LeaderboardScoreData
    {
        public bool Valid { get; internal set; }
        public ulong ApproximateCount { get; internal set; }
        public long[] Scores { get; internal set; }
    }

    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() => this;
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
