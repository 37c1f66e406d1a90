/*
 * Follows the sound manager's mute events for its audio source and on Start applies a mute already
 * in effect.
 */
using UnityEngine;

public class Audio_SoundSource : MonoBehaviour
{
    private void Awake()
    {
        Audio_SoundManager.onMute += OnMute;
        Audio_SoundManager.offMute += OffMute;
    }

    private void Start()
    {
        // Needs the manager's Instance set before this Start runs.
        if(Audio_SoundManager.Instance.isMuted)
            OnMute();
    }

    private void OnDestroy()
    {
        Audio_SoundManager.onMute -= OnMute;
        Audio_SoundManager.offMute -= OffMute;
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
