// Stand-in for the sign-in and leaderboard service: a local service for the player of this machine.
// Signing in succeeds while signInAvailable holds; reported best scores and achievement progress are
// kept for the run and handed back or printed. No invented players or scores.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        string userName { get; }
        Texture2D image { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static bool signInAvailable = true;
        public static readonly Dictionary<string, Dictionary<string, long>> scores = new Dictionary<string, Dictionary<string, long>>();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        class LocalUser : ILocalUser
        {
            public string id { get { return "local"; } }
            public string userName { get { return Environment.UserName; } }
            public Texture2D image { get { return null; } }
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = signInAvailable;
                callback(authenticated);
            }
        }

        class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
        }

        /// <summary>Keeps the player's best on that board.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                if (!scores.ContainsKey(board)) scores[board] = new Dictionary<string, long>();
                long best;
                scores[board].TryGetValue(user.id, out best);
                scores[board][user.id] = Math.Max(best, score);
            }
            callback(user.authenticated);
        }

        public static void ReportProgress(string achievementID, double progressDone, Action<bool> callback)
        {
            if (user.authenticated) progress[achievementID] = progressDone;
            callback(user.authenticated);
        }

        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            Dictionary<string, long> entries;
            scores.TryGetValue(board, out entries);
            callback((entries ?? new Dictionary<string, long>()).OrderByDescending(e => e.Value).Select(e => (IScore)new Score { userID = e.Key, value = e.Value }).ToArray());
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[leaderboard]");
            foreach (var board in scores)
                foreach (var entry in board.Value)
                    Console.WriteLine("  " + board.Key + ": " + (entry.Key == user.id ? user.userName : entry.Key) + " " + entry.Value);
            foreach (var achievement in progress)
                Console.WriteLine("  " + achievement.Key + ": " + achievement.Value + "%");
        }
    }
}
