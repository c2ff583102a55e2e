// Stand-in for Steamworks.NET's stats, achievements and leaderboards (SteamUserStats, CallResult<T> and the
// types they pass). No Steam client runs here. The user's achievements are a small working store: read at
// SteamManager's start from SteamAchievements.txt under Application.persistentDataPath (one name a line), recorded
// by SetAchievement, kept in the file by StoreStats, answered by GetAchievement. Leaderboards are Steam's servers:
// an API call's handle is invalid, so its CallResult is never answered.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Steamworks
{
    public struct SteamAPICall_t
    {
    }

    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public struct LeaderboardScoreUploaded_t
    {
        public byte m_bSuccess;
        public int m_nScore;
    }

    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodKeepBest = 1
    }

    public static class SteamUserStats
    {
        static HashSet<string> _achievements;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "SteamAchievements.txt"); }
        }

        // What the Steam client reads for the user at the API's start
        internal static bool Init()
        {
            _achievements = File.Exists(FilePath) ? new HashSet<string>(File.ReadAllLines(FilePath)) : new HashSet<string>();
            return true;
        }

        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            return new SteamAPICall_t();
        }

        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            return new SteamAPICall_t();
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = SteamManager.Initialized && _achievements.Contains(pchName);
            return SteamManager.Initialized;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!SteamManager.Initialized)
            {
                return false;
            }
            _achievements.Add(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            if (!SteamManager.Initialized)
            {
                return false;
            }
            File.WriteAllLines(FilePath, _achievements);
            return true;
        }
    }

    public class CallResult<T> where T : struct
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func)
        {
        }
    }
}
