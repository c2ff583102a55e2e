/*
 * Plays the ambience source on Awake when a SoundManager exists and its SFX flag is on, otherwise
 * stops it if playing.
 */
using UnityEngine;

public class MatchSFX : MonoBehaviour
{

    public AudioSource ambience;

    void Awake()
    {
        if (ambience != null && SoundManager.Get() != null)
        {
            if (SoundManager.Get().m_bSFXEnabled)
            {
                ambience.Play();
            }
            else
            {
                if (ambience.isPlaying)
                    ambience.Stop();
            }
        }
    }
}
