/*
 * A singleton that outlives scene loads: Get returns the instance set in Awake, or builds one on a
 * new GameObject. Each effect gets its own AudioSource, added on first play and reused after that,
 * so the effect enum indexes both the clip and source arrays. Music is started or stopped in Start
 * from the same saved flag that gates effects.
 */
using UnityEngine;

// Plays the game's sound effects (MelriLio_Enums.SFX), each on its own AudioSource, and its music, and keeps
// the audio on/off settings that SettingsPanel changes (stored by it as PlayerPrefs "playAudio").
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the effect enum and sized to COUNT, so every value below COUNT has a slot.
    /// </summary>
    public AudioClip[] m_sfxClips = new AudioClip[(int)MelriLio_Enums.SFX.COUNT];
    public AudioSource m_musicSource;

    public bool m_bSFXEnabled = true;
    private AudioSource[] _sfxSources = new AudioSource[(int)MelriLio_Enums.SFX.COUNT];

    private static SoundManager _instance;

    public static SoundManager Get()
    {
        if (_instance == null)
        {
            _instance = new GameObject("SoundManager").AddComponent<SoundManager>();
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
        // Audio is on when nothing is stored; any stored value other than 1 turns it off.
        m_bSFXEnabled = PlayerPrefs.GetInt("playAudio", 1) == 1;
    }

    void Start()
    {
        ToggleMusic(m_bSFXEnabled);
    }

    public AudioSource PlaySoundEffect(MelriLio_Enums.SFX sfx, bool loop)
    {
        // Returns null while effects are off, so callers must check the result before using it.
        if (!m_bSFXEnabled)
        {
            return null;
        }
        AudioSource source = _sfxSources[(int)sfx];
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = m_sfxClips[(int)sfx];
            _sfxSources[(int)sfx] = source;
        }
        source.loop = loop;
        // Playing the same effect again restarts its one source rather than layering a second
        // copy.
        source.Play();
        return source;
    }

    public bool IsSoundEffectPlaying(MelriLio_Enums.SFX sfx)
    {
        return _sfxSources[(int)sfx] != null && _sfxSources[(int)sfx].isPlaying;
    }

    public void StopSoundEffect(MelriLio_Enums.SFX sfx)
    {
        if (_sfxSources[(int)sfx] != null)
        {
            _sfxSources[(int)sfx].Stop();
        }
    }

    public void ToggleSFX(bool on)
    {
        m_bSFXEnabled = on;
        if (!on)
        {
            for (int i = 0; i < _sfxSources.Length; i++)
            {
                StopSoundEffect((MelriLio_Enums.SFX)i);
            }
        }
    }

    public void ToggleMusic(bool on)
    {
        if (m_musicSource == null)
        {
            return;
        }
        if (on)
        {
            m_musicSource.Play();
        }
        else
        {
            m_musicSource.Stop();
        }
    }
}
