using System;
using UnityEngine;

// Shares the newspaper's headline to Twitter, Facebook and Instagram through the device's native share plugins.
// None of those plugins or apps exists on this platform, so each share reports that it was not made.
public class SocialManager : MonoBehaviour
{
    private static SocialManager _instance;

    public static SocialManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("SocialManager").AddComponent<SocialManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShareTwitterScreenshotNative(Action<bool> callback)
    {
        callback(false);
    }

    public void FacebookShareScreenshotNative(Action<bool> callback)
    {
        callback(false);
    }

    public void ShareInstagramScreenshot(string text, Action<bool> callback)
    {
        callback(false);
    }
}
