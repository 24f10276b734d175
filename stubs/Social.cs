// Stand-in for Unity's Social API (UnityEngine.Social): sign-in and leaderboards; the user is never signed in.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    class LocalUser : ILocalUser
    {
        public bool authenticated { get { return false; } }
        public string userName { get { return ""; } }

        public void Authenticate(Action<bool> callback)
        {
            callback?.Invoke(false);
        }
    }
}

namespace UnityEngine
{
    // Records every report and leaderboard call in Reports; every report answers false.
    public static class Social
    {
        public static readonly List<string> Reports = new List<string>();
        public static readonly ILocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reports.Add(FormattableString.Invariant($"progress {achievementID} {progress}"));
            callback?.Invoke(false);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Reports.Add($"score {board} {score}");
            callback?.Invoke(false);
        }

        public static void ShowLeaderboardUI()
        {
            // This stub shows nothing, but Unity's call opens the platform's leaderboard view.
            Reports.Add("show leaderboard");
        }
    }
}
