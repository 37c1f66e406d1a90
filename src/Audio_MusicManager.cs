/*
 * Turns the music checkbox state into static mute and unmute events that music sources subscribe
 * to; the checkbox is read once, a frame after Start begins, and again on every click.
 */
using System;
using System.Collections;
using UnityEngine;

public class Audio_MusicManager : MonoBehaviour
{
    #region Events
    public static event EventHandler onMute;
    public static event EventHandler offMute;
    #endregion
    public static Audio_MusicManager Instance;
    public SettingsMenu_CheckBox MusicCheckBox;



    private void Awake()
    {
        Instance = this;
        MusicCheckBox.onClick += OnCheckBox;
    }

    private IEnumerator Start()
    {
        yield return null;
        ChangeAudioState(!MusicCheckBox.CheckEnabled);
    }

    private void OnDestroy()
    {
        MusicCheckBox.onClick -= OnCheckBox;
    }

    public void ChangeAudioState(bool mute)
    {
        // A checked box means music plays, so callers pass the inverse of the check state.
        if (mute) OnMute();
        else OffMute();
    }

    private void OnCheckBox()
    {
        ChangeAudioState(!MusicCheckBox.CheckEnabled);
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
