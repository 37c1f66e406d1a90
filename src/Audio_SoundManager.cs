/*
 * Mirrors the sound checkbox as static mute and unmute events for sound sources and keeps the
 * latest state in isMuted, so sources created later can match it. The first broadcast comes one
 * frame after Start, then one on every click.
 */
using System;
using UnityEngine;
using System.Collections;

public class Audio_SoundManager : MonoBehaviour
{
    #region Events
    public static event EventHandler onMute;
    public static event EventHandler offMute;
    #endregion
    public static Audio_SoundManager Instance;
    public SettingsMenu_CheckBox SoundCheckBox;
    private bool _isMuted;

    public bool isMuted { get { return _isMuted; } }

    private void Awake()
    {
        Instance = this;
        SoundCheckBox.onClick += OnCheckBox;
    }

    private IEnumerator Start()
    {
        yield return null;
        ChangeAudioState(!SoundCheckBox.CheckEnabled);
    }

    private void OnDestroy()
    {
        SoundCheckBox.onClick -= OnCheckBox;
    }

    public void ChangeAudioState(bool mute)
    {
        if (mute) OnMute();
        else OffMute();
        // Set after the events fire, so handlers still see the previous value during the
        // broadcast.
        _isMuted = mute;
    }

    private void OnCheckBox()
    {
        ChangeAudioState(!SoundCheckBox.CheckEnabled);
    }

    private void OnMute()
    {
        if (onMute != null)
            onMute();
    }

    private void OffMute()
    {
        if (offMute != null)
            offMute();
    }
}
