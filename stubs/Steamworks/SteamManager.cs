// Stand-in for SteamManager, the sample script shipped with Steamworks.NET that starts the Steam API. As the sample
// does, it makes its own object, kept across scenes, the first time it is asked, and starts the API in Awake. The
// API it starts is the stand-in's achievement store (SteamUserStats), which needs no Steam client, so it is
// initialised once running.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager s_instance;
    bool m_bInitialized;

    static SteamManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                return new GameObject("SteamManager").AddComponent<SteamManager>();
            }
            return s_instance;
        }
    }

    public static bool Initialized
    {
        get { return Instance.m_bInitialized; }
    }

    void Awake()
    {
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;
        DontDestroyOnLoad(gameObject);
        m_bInitialized = SteamUserStats.Init();
    }
}
