// Stand-in for UnityEngine.Social (the platform sign-in, achievements and leaderboards service):
// a local player signs in at once; achievements and scores are recorded and read back.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unlike Unity's ILocalUser, which also carries the profile members such as userName, this
    /// interface has only these two.
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    /// <summary>
    /// Unity's IAchievement also has progress, completion and reporting members; this one has only
    /// the id.
    /// </summary>
    public interface IAchievement
    {
        string id { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public string userName
            {
                get { return "Local Player"; }
            }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: signed in as " + userName);
                if (callback != null)
                {
                    Engine.Guard(() => callback(true));
                }
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        static readonly LocalUser user = new LocalUser();
        static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>Records the progress once signed in; answers whether it was recorded.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok)
            {
                Achievement a;
                if (!achievements.TryGetValue(achievementID, out a))
                {
                    a = new Achievement { id = achievementID };
                    achievements[achievementID] = a;
                }
                a.percentCompleted = Math.Max(a.percentCompleted, progress);
                Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
            }
            Answer(callback, ok);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok)
            {
                scores.Add(new KeyValuePair<string, long>(board, score));
                Debug.Log("Social: score " + score + " on '" + board + "'");
            }
            Answer(callback, ok);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            List<IAchievement> list = new List<IAchievement>(achievements.Values);
            if (callback != null)
            {
                Engine.Guard(() => callback(list.ToArray()));
            }
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements screen with " + achievements.Count + " achievement(s): " + string.Join(", ", achievements.Keys));
        }

        public static void ShowLeaderboardUI()
        {
            List<string> shown = scores.ConvertAll(s => s.Value + " on '" + s.Key + "'");
            Debug.Log("Social: leaderboard screen with " + scores.Count + " score(s): " + string.Join(", ", shown));
        }

        static void Answer(Action<bool> callback, bool ok)
        {
            if (callback != null)
            {
                Engine.Guard(() => callback(ok));
            }
        }

        internal static void ResetState()
        {
            user.authenticated = false;
            achievements.Clear();
            scores.Clear();
        }
    }
}
