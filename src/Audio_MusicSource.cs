/*
 * Fades music in from silence to its inspector volume over three seconds after a one-frame delay,
 * and mutes or unmutes its audio source when the music manager raises its static events,
 * unsubscribing on destroy.
 */
using System.Collections;
using UnityEngine;

public class Audio_MusicSource : MonoBehaviour
{
    private float _volumeOnAwake;
    private AudioSource _audio;

    private void Awake()
    {
        Audio_MusicManager.onMute += OnMute;
        Audio_MusicManager.offMute += OffMute;
        _audio = audio;
        // The starting volume becomes the fade target; zeroing it before playback makes the fade
        // begin silent.
        _volumeOnAwake = audio.volume;
        _audio.volume = 0;
        StartCoroutine(ChangeVolume());
    }

    private void OnDestroy()
    {
        Audio_MusicManager.onMute -= OnMute;
        Audio_MusicManager.offMute -= OffMute;
    }

    private IEnumerator ChangeVolume()
    {
        yield return null;
        _audio.Play();
        float fadeStart = Time.time;
        while (_audio.volume < _volumeOnAwake)
        {
            // Lerp clamps t, so full volume is reached 3 seconds after the fade starts, ending the
            // loop.
            _audio.volume = Mathf.Lerp(0, _volumeOnAwake, (Time.time - fadeStart)/3);
            yield return null;
        }
    }

    private void OnMute()
    {
        audio.mute = true;
    }

    private void OffMute()
    {
        audio.mute = false;
    }

}
