// Stand-in for SteamManager, the sample script shipped with Steamworks.NET that starts the Steam API.
// It initialises only when a Steam client is running, which none is here.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get; private set; }
}
