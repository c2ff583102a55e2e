// Stand-in for Steamworks.NET's stats, achievements and leaderboards (SteamUserStats, CallResult<T> and the
// types they pass). No Steam client runs here: SteamManager never initialises, the calls fail as the API's do
// without a client, and an API call's handle is invalid, so its CallResult is never answered.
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
            pbAchieved = false;
            return false;
        }

        public static bool SetAchievement(string pchName)
        {
            return false;
        }

        public static bool StoreStats()
        {
            return false;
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
