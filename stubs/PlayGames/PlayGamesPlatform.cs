// Stand-in for the Google Play Games plug-in (a sign-in service), written for this project: no
// network. Signing in always succeeds with a local player; boards keep each best score and
// achievements their progress, in memory for this run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }

        public readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        /// <summary>Makes a platform for this run the one behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => user;

        public void SignOut() => user.authenticated = false;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated && (!BestScores.TryGetValue(board, out long best) || score > best)) BestScores[board] = score;
            callback?.Invoke(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated && (!Achievements.TryGetValue(achievementID, out double old) || progress > old)) Achievements[achievementID] = progress;
            callback?.Invoke(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in BestScores) Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
        }

        public void ShowAchievementsUI()
        {
            foreach (var a in Achievements) Debug.Log("Achievement " + a.Key + ": " + a.Value + "%");
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
