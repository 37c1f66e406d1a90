/*
 * Plays hit or headshot clips through one audio source with a random pitch, ignoring requests
 * while a clip is still playing.
 */
using UnityEngine;

public class Audio_Hitmarker : MonoBehaviour
{
    public static Audio_Hitmarker Instance;
    public AudioClip HitmarkerClip;
    public AudioClip HeadshotClip;

    private void Awake()
    {    
        Instance = this;
    }

    public void PlayHitmarker()
    {
        // Resetting first keeps offsets from stacking; pitch ends between 0.8 and 1.2.
        audio.pitch = 1;
        if (!audio.isPlaying)
        {
            audio.pitch += Random.Range(-0.2f, 0.2f);
            audio.clip = HitmarkerClip;
            audio.Play();
        }
    }

    public void PlayHeadshot()
    {
        audio.pitch = 1;
        if (!audio.isPlaying)
        {
            audio.pitch += Random.Range(-0.2f, 0.2f);
            audio.clip = HeadshotClip;
            audio.Play();
        }

    }
}
