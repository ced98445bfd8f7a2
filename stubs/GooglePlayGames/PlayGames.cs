// Stand-in for the Play Games sign-in plug-in (GooglePlayGames), a sign-in service: no account is
// reached. Sign-in succeeds unless SignInAvailable is false (the host's --offline). While signed in,
// scores and achievement progress are kept in memory and loaded back; signed out, reports fail.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool SignInAvailable = true;
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        bool _signedIn;
        readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> _progress = new Dictionary<string, double>();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public void Authenticate(Action<bool> callback)
        {
            // The callback runs at once, inside the call, whereas the plug-in reports sign-in
            // later, once the account is reached.
            _signedIn = SignInAvailable;
            Engine.Print(_signedIn ? "[sign-in] signed in" : "[sign-in] failed: offline");
            callback(_signedIn);
        }

        public void SignOut() { _signedIn = false; }
        public bool IsAuthenticated() { return _signedIn; }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long score;
            Engine.Print("[leaderboard " + leaderboardId + "] " + (_scores.TryGetValue(leaderboardId, out score) ? score.ToString() : "no score"));
        }

        public void ShowAchievementsUI()
        {
            Engine.Print("[achievements] " + (_progress.Count == 0 ? "none" : string.Join(", ", _progress.Select(p => p.Key + " " + p.Value + "%"))));
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // The last reported score replaces the stored one, even a lower one, whereas a Play
            // Games leaderboard keeps the player's best.
            if (_signedIn) _scores[board] = score;
            callback(_signedIn);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (_signedIn) _progress[achievementID] = progress;
            callback(_signedIn);
        }

        public ILeaderboard CreateLeaderboard() { return new Leaderboard(this); }

        class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
        }

        class Leaderboard : ILeaderboard
        {
            readonly PlayGamesPlatform _platform;

            public Leaderboard(PlayGamesPlatform platform) { _platform = platform; }

            public string id { get; set; }
            public IScore[] scores { get; private set; } = new IScore[0];

            public void LoadScores(Action<bool> callback)
            {
                long value;
                bool found = _platform._signedIn && _platform._scores.TryGetValue(id, out value);
                // Only the player's own score is returned, not the board's entries.
                scores = found ? new IScore[] { new Score { leaderboardID = id, value = _platform._scores[id] } } : new IScore[0];
                callback(_platform._signedIn);
            }
        }
    }
}
