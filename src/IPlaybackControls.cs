using UnityEngine;

/// <summary>
/// Listener of a media player's events, registered through MediaPlayer / the engines.
/// </summary>
public interface IPlaybackControls
{
    void OnPlayerOpening();
    void OnPlayerBuffering(float percentage);
    void OnPlayerImageReady(Texture2D videoTexture);
    void OnPlayerPrepared(int videoWidth, int videoHeight);
    void OnPlayerPlaying();
    void OnPlayerPaused();
    void OnPlayerStopped();
    void OnPlayerEndReached();
    void OnPlayerEncounteredError();
}

// Interfaces SceneMain and UMPUIExample declare; no member is called through them.
public interface IPanelVisibility { }
public interface IClickSink { }
public interface IBrowserScriptHost { }
public interface IBrowserHandler { }
public interface IButtonClickHandler { }
public interface IDialogResponder { }
public interface IBookmarkStore { }
public interface IBrowserCommandSink { }
public interface IAudioControl { }
public interface IButtonStateSink { }
public interface IAudioCues { }
