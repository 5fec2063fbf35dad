// Stand-in for the Play Games sign-in service, which can't be had here and is not rebuilt: sign-in
// answers yes on the next frame, and the achievement steps and scores it is sent are kept in
// memory and printed by its screens.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform mInstance;

        private bool mAuthenticated;
        private readonly SortedDictionary<string, int> mSteps = new SortedDictionary<string, int>();
        private readonly SortedDictionary<string, long> mScores = new SortedDictionary<string, long>();

        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            mInstance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new PlayGamesPlatform();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Makes this platform the one that Social hands its calls to.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return new LocalUser(this); }
        }

        public bool IsAuthenticated()
        {
            return mAuthenticated;
        }

        public void SignOut()
        {
            mAuthenticated = false;
        }

        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            int held;
            mSteps.TryGetValue(id, out held);
            mSteps[id] = held + steps;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            mScores[board] = score;
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements:");
            foreach (KeyValuePair<string, int> pair in mSteps)
            {
                Console.WriteLine("  " + pair.Key + ": " + pair.Value + " steps");
            }
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:");
            foreach (KeyValuePair<string, long> pair in mScores)
            {
                Console.WriteLine("  " + pair.Key + ": " + pair.Value);
            }
        }

        private class LocalUser : ILocalUser
        {
            private readonly PlayGamesPlatform mPlatform;

            public LocalUser(PlayGamesPlatform platform)
            {
                mPlatform = platform;
            }

            /// <summary>
            /// The answer comes on the next frame, on the main thread, as the service answers
            /// later.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                Engine.Post(() => {
                    mPlatform.mAuthenticated = true;
                    callback(true);
                });
            }
        }
    }
}
