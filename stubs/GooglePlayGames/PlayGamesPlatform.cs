// Stand-in for the Play Games plug-in (sign-in and leaderboards). The local player signs in on
// this machine, and each board's scores are kept in a file in the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();

        public static PlayGamesPlatform Instance { get; private set; }

        public ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>Makes Play Games the active Social platform; a new run starts signed out.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform))
            {
                Instance = new PlayGamesPlatform();
                Social.Active = Instance;
            }
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return user.authenticated;
        }

        /// <summary>Keeps the player's best score on the board.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Dictionary<string, long> scores = Scores(board);
            long best;
            if (!scores.TryGetValue(user.userName, out best) || score > best)
                scores[user.userName] = score;
            File.WriteAllLines(BoardPath(board), scores.Select(s => s.Key + "\t" + s.Value));
            callback(true);
        }

        /// <summary>Writes the board to the screen, best score first.</summary>
        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("[Play Games] Leaderboard " + board + ":");
            foreach (KeyValuePair<string, long> entry in Scores(board).OrderByDescending(s => s.Value))
                Console.WriteLine("  " + entry.Key + "  " + entry.Value);
        }

        private static Dictionary<string, long> Scores(string board)
        {
            string path = BoardPath(board);
            if (!File.Exists(path))
                return new Dictionary<string, long>();
            return File.ReadAllLines(path).Select(l => l.Split('\t'))
                .ToDictionary(p => p[0], p => long.Parse(p[1]));
        }

        private static string BoardPath(string board)
        {
            return Path.Combine(Application.persistentDataPath, "Leaderboard_" + board + ".txt");
        }

        private sealed class LocalUser : ILocalUser
        {
            internal bool authenticated;
            internal string userName;

            /// <summary>Signs in this machine's user.</summary>
            public void Authenticate(Action<bool> callback)
            {
                userName = Environment.UserName;
                authenticated = true;
                Console.WriteLine("[Play Games] Signed in as " + userName);
                callback(true);
            }
        }
    }
}
