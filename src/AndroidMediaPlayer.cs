/*
 * Wraps an Android media engine behind the player interfaces by driving a Java core object through
 * JNI and a native library through P/Invoke. The constructor asks the native library for an
 * integer player handle, then gives that handle, an engine-specific Java object and the option
 * string to the Java core. Playback, track, timing and volume calls go to the core by exported
 * method name, and fall back to neutral values while it is null. Frame, texture and index calls go
 * to the native library, keyed by the same handle. When Unity renders on a separate thread, they
 * are queued as render-thread plugin events.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;

internal class AndroidMediaPlayer : MediaPlayerBase, IPlayerControl, IPlayerTracks, IPlayerSurface {

	private const string CLASS_PACKAGE = "unitydirectionkit/universalmediaplayer/";
	private const string CLASS_NAME_CORE = CLASS_PACKAGE + "core/UniversalMediaPlayer";
	private const string CLASS_NAME_NATIVE = CLASS_PACKAGE + "nativeplayer/MediaPlayerNative";
	private const string CLASS_NAME_VLC = CLASS_PACKAGE + "libvlcplayer/MediaPlayerVLC";
	private const string CLASS_NAME_EXO = CLASS_PACKAGE + "exoplayer/MediaPlayerExo";

	private AndroidJavaObject _pluginInstance;
	private object _internalMediaPlayer;
	private int _player;

	public AndroidMediaPlayer(VlcPlayerOptions playerSettings) {
		// The handle from UMPNativeInit is kept in _player and passed as playerIndex to every
		// native call, so the Java side and the native side refer to the same player slot.
		_player = UMPNativeInit();
		AndroidJavaObject androidJavaObject = null;
		// Only the LibVLC branch fills _internalMediaPlayer. If PlayerType matches no branch,
		// androidJavaObject stays null and the core is built with a null engine.
		if (playerSettings.PlayerType == VlcPlayerOptions.PlaybackEngine.Native)
			androidJavaObject = new AndroidJavaObject(CLASS_NAME_NATIVE);
		else if (playerSettings.PlayerType == VlcPlayerOptions.PlaybackEngine.LibVLC) {
			androidJavaObject = new AndroidJavaObject(CLASS_NAME_VLC);
			_internalMediaPlayer = new MediaStatsReader(androidJavaObject);
		}
		else if (playerSettings.PlayerType == VlcPlayerOptions.PlaybackEngine.Exo) {
			androidJavaObject = new AndroidJavaObject(CLASS_NAME_EXO);
		}
		// The core receives the native handle, the engine object and the string that GetOptions
		// returns for a newline character.
		_pluginInstance = new AndroidJavaObject(CLASS_NAME_CORE, _player, androidJavaObject, playerSettings.GetOptions('\n'));
	}

	public int NativeHandle {
		get { return _player; }
	}

	/// <summary>
	/// Holds the MediaStatsReader created for the LibVLC engine; for the other engines it is null.
	/// </summary>
	public object UserData {
		get { return _internalMediaPlayer; }
	}

	/// <summary>
	/// With multithreaded rendering, GL.IssuePluginEvent runs the native frame-buffer callback on
	/// the render thread with _player as its event id. Otherwise the update is called directly on
	/// this thread. The RequestFrame methods below take the same path.
	/// </summary>
	public void RequestFrameUpdate() {
		if (SystemInfo.graphicsMultiThreaded) {
			GL.IssuePluginEvent(UMPNativeGetUpdateFrameBufferCallback(), _player);
		} else {
			UMPNativeUpdateFrameBuffer(_player);
		}
	}

	public void RequestFrameRender() {
		if (SystemInfo.graphicsMultiThreaded) {
			GL.IssuePluginEvent(UMPNativeGetUpdateFrameBufferCallback(), _player);
		} else {
			UMPNativeUpdateFrameBuffer(_player);
		}
	}

	public void RequestFrameDraw() {
		if (SystemInfo.graphicsMultiThreaded) {
			GL.IssuePluginEvent(UMPNativeGetUpdateFrameBufferCallback(), _player);
		} else {
			UMPNativeUpdateFrameBuffer(_player);
		}
	}

	public void RequestFrameSync() {
		if (SystemInfo.graphicsMultiThreaded) {
			GL.IssuePluginEvent(UMPNativeGetUpdateFrameBufferCallback(), _player);
		} else {
			UMPNativeUpdateFrameBuffer(_player);
		}
	}

	public void RequestFrameCommit() {
		if (SystemInfo.graphicsMultiThreaded) {
			GL.IssuePluginEvent(UMPNativeGetUpdateFrameBufferCallback(), _player);
		} else {
			UMPNativeUpdateFrameBuffer(_player);
		}
	}

	public void RequestFrameFlush() {
		if (SystemInfo.graphicsMultiThreaded) {
			GL.IssuePluginEvent(UMPNativeGetUpdateFrameBufferCallback(), _player);
		} else {
			UMPNativeUpdateFrameBuffer(_player);
		}
	}

	/// <summary>
	/// Does nothing until the core exists. On the multithreaded path, the event id is the core's
	/// raw JNI object pointer cast to int, so the native callback can reach the Java object from
	/// the render thread.
	/// </summary>
	public void UpdateSurfaceTexture() {
		if (_pluginInstance != null) {
			if (SystemInfo.graphicsMultiThreaded) {
				GL.IssuePluginEvent(UMPNativeGetUpdateSurfaceTextureCallback(), (int)_pluginInstance.GetRawObject());
			} else {
				_pluginInstance.Call("exportUpdateSurfaceTexture");
			}
		}
	}

	/// <summary>
	/// This getter and the eight that follow all return the same native render callback pointer.
	/// None of them depends on _player.
	/// </summary>
	public IntPtr GetRenderCallback() {
		return UMPNativeGetUnityRenderCallback();
	}

	public IntPtr GetUnityRenderHandle() {
		return UMPNativeGetUnityRenderCallback();
	}

	public IntPtr GetRenderTarget() {
		return UMPNativeGetUnityRenderCallback();
	}

	public IntPtr GetRenderCallbackHandle() {
		return UMPNativeGetUnityRenderCallback();
	}

	public IntPtr GetRenderPointer() {
		return UMPNativeGetUnityRenderCallback();
	}

	public IntPtr GetRenderHandle() {
		return UMPNativeGetUnityRenderCallback();
	}

	public IntPtr GetFrameCallback() {
		return UMPNativeGetUnityRenderCallback();
	}

	public IntPtr GetRenderTargetPointer() {
		return UMPNativeGetUnityRenderCallback();
	}

	public IntPtr GetRenderTexture() {
		return UMPNativeGetUnityRenderCallback();
	}

	/// <summary>
	/// This method and the six after it all bind the given native texture pointer to this player's
	/// slot through the same native call.
	/// </summary>
	public void SetTexture(IntPtr texture) {
		UMPNativeSetTexture(_player, texture);
	}

	public void AssignTexture(IntPtr texture) {
		UMPNativeSetTexture(_player, texture);
	}

	public void BindTextureHandle(IntPtr texture) {
		UMPNativeSetTexture(_player, texture);
	}

	public void SubmitTexture(IntPtr texture) {
		UMPNativeSetTexture(_player, texture);
	}

	public void BindNativeTexture(IntPtr texture) {
		UMPNativeSetTexture(_player, texture);
	}

	public void AttachTexture(IntPtr texture) {
		UMPNativeSetTexture(_player, texture);
	}

	public void AttachNativeTexture(IntPtr texture) {
		UMPNativeSetTexture(_player, texture);
	}

	/// <summary>
	/// These four upload methods all pass the buffer pointer and its width and height unchanged to
	/// the native pixel-buffer setter for this player.
	/// </summary>
	public void UploadPixels(IntPtr buffer, int width, int height) {
		UMPNativeSetPixelsBuffer(_player, buffer, width, height);
	}

	public void UploadPixelsRaw(IntPtr buffer, int width, int height) {
		UMPNativeSetPixelsBuffer(_player, buffer, width, height);
	}

	public void UploadPixelsCopy(IntPtr buffer, int width, int height) {
		UMPNativeSetPixelsBuffer(_player, buffer, width, height);
	}

	public void UploadPixelsBuffer(IntPtr buffer, int width, int height) {
		UMPNativeSetPixelsBuffer(_player, buffer, width, height);
	}

	/// <summary>
	/// These four methods all make the same native index update for this player.
	/// </summary>
	public void UpdateFrameIndex() {
		UMPNativeUpdateIndex(_player);
	}

	public void RefreshFrameIndex() {
		UMPNativeUpdateIndex(_player);
	}

	public void ResetFrameIndex() {
		UMPNativeUpdateIndex(_player);
	}

	public void UpdateIndexBuffer() {
		UMPNativeUpdateIndex(_player);
	}

	#region Android native functions

	/// <summary>
	/// Every import binds to the native library "UniversalMediaPlayer", which must be present in
	/// the Android build.
	/// </summary>
	[DllImport("UniversalMediaPlayer")]
	private static extern int UMPNativeInit();
	[DllImport("UniversalMediaPlayer")]
	private static extern IntPtr UMPNativeGetUnityRenderCallback();
	[DllImport("UniversalMediaPlayer")]
	private static extern IntPtr UMPNativeGetUpdateFrameBufferCallback();
	[DllImport("UniversalMediaPlayer")]
	private static extern IntPtr UMPNativeGetUpdateSurfaceTextureCallback();
	[DllImport("UniversalMediaPlayer")]
	private static extern IntPtr UMPNativeGetPlayCallback();
	[DllImport("UniversalMediaPlayer")]
	private static extern void UMPNativeUpdateFrameBuffer(int playerIndex);
	[DllImport("UniversalMediaPlayer")]
	private static extern void UMPNativeSetPixelsBuffer(int playerIndex, IntPtr texturePtr, int width, int height);
	[DllImport("UniversalMediaPlayer")]
	private static extern void UMPNativeSetTexture(int playerIndex, IntPtr texturePtr);
	[DllImport("UniversalMediaPlayer")]
	private static extern void UMPNativeUpdateIndex(int playerIndex);

	#endregion

	/// <summary>
	/// These eight members are fixed answers: the two checks report false, the readiness check
	/// reports true, and each setter ignores its arguments.
	/// </summary>
	public bool IsUnsupported(object args = null) { return false; }
	public bool IsDisabledState(object args = null) { return false; }
	public bool IsAlwaysReady(object args = null) { return true; }
	public void SetFlagIgnored(bool value, object args = null) { }
	public void SetLoopFlag(bool value, object args = null) { }
	public void SetIgnoredFlag(bool value, object args = null) { }
	public void SetActiveFlag(bool value, object args = null) { }
	public void SetPausedFlag(bool value, object args = null) { }

	/// <summary>
	/// First asks the core for the track count, then makes one id call and one name call per index.
	/// With no core, or a count of zero, the result is an empty array and never null.
	/// </summary>
	public TrackInfo[] GetAudioTracks(object args = null) {
		var result = new List<TrackInfo>();
		if (_pluginInstance != null) {
			var count = _pluginInstance.Call<int>("exportGetAudioTracksLength");
			for (int i = 0; i < count; i++) {
				var id = _pluginInstance.Call<int>("exportGetAudioTrackId", i);
				var name = _pluginInstance.Call<string>("exportGetAudioTrackName", i);
				result.Add(new TrackInfo(id, name));
			}
		}
		return result.ToArray();
	}

	/// <summary>
	/// Returns 0 whether or not the core exists. The return value says nothing about whether the
	/// track was switched.
	/// </summary>
	public int SetAudioTrack(int trackId, object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportSetAudioTrack", trackId);
		}
		return 0;
	}

	public int GetAudioTrack(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<int>("exportGetAudioTrack");
		}
		return 0;
	}

	/// <summary>
	/// Uses the same count-then-index walk as GetAudioTracks, but over the subtitle tracks.
	/// </summary>
	public TrackInfo[] GetSpuTracks(object args = null) {
		var result = new List<TrackInfo>();
		if (_pluginInstance != null) {
			var count = _pluginInstance.Call<int>("exportGetSpuTracksLength");
			for (int i = 0; i < count; i++) {
				var id = _pluginInstance.Call<int>("exportGetSpuTrackId", i);
				var name = _pluginInstance.Call<string>("exportGetSpuTrackName", i);
				result.Add(new TrackInfo(id, name));
			}
		}
		return result.ToArray();
	}

	/// <summary>
	/// Like SetAudioTrack, this returns 0 in every case.
	/// </summary>
	public int SetSpuTrack(int trackId, object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportSetSpuTrack", trackId);
		}
		return 0;
	}

	public int GetSpuTrack(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<int>("exportGetSpuTrack");
		}
		return 0;
	}

	/// <summary>
	/// The long value is sent to the core unchanged; the unit is whatever exportSetTime expects.
	/// </summary>
	public void SetTime(long time, object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportSetTime", time);
		}
	}

	public long GetTime(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<long>("exportGetTime");
		}
		return 0L;
	}

	public long GetDuration(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<long>("exportDuration");
		}
		return 0L;
	}

	public void SetPosition(float position, object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportSetPosition", position);
		}
	}

	public float GetPosition(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<float>("exportGetPosition");
		}
		return 0f;
	}

	/// <summary>
	/// Defaults to 1f, normal speed, when there is no core, unlike the other getters, which default
	/// to zero.
	/// </summary>
	public float GetPlaybackRate(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<float>("exportGetPlaybackRate");
		}
		return 1f;
	}

	/// <summary>
	/// With no core, the raw value 0 is cast to PlayerState, so callers get that enum's zero
	/// member.
	/// </summary>
	public PlayerState GetPlaybackState() {
		var state = 0;
		if (_pluginInstance != null) {
			state=_pluginInstance.Call<int>("exportGetState");
		}
		return (PlayerState)state;
	}

	/// <summary>
	/// Reads the state value in three typed steps, going on only when a reading is negative. For
	/// example, a float of -1 leads to the long query; a long of 42 then returns a boxed long 42,
	/// and the string query is never made. The returned object's runtime type therefore depends on
	/// which step stopped.
	/// </summary>
	public object ReadStateValue() {
		object value = _pluginInstance.Call<float>("exportGetStateFloatValue");
		if ((float)value < 0f) {
			value = _pluginInstance.Call<long>("exportGetStateLongValue");
			if ((long)value < 0L) {
				value = _pluginInstance.Call<string>("exportGetStateStringValue");
			}
		}
		return value;
	}

	public int GetVideoWidth(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<int>("exportVideoWidth");
		}
		return 0;
	}

	public int GetVideoHeight(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<int>("exportVideoHeight");
		}
		return 0;
	}

	public int GetVolume(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<int>("exportGetVolume");
		}
		return 0;
	}

	/// <summary>
	/// Returns 1 whether or not the core exists.
	/// </summary>
	public int SetVolume(int volume, object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportSetVolume", volume);
		}
		return 1;
	}

	/// <summary>
	/// On the multithreaded path the play request is queued as a render-thread event, and true is
	/// returned before the Java method has run. On the direct path, the result comes from
	/// exportPlay.
	/// </summary>
	public bool Play(object args = null) {
		var result = false;
		if (SystemInfo.graphicsMultiThreaded) {
			GL.IssuePluginEvent(UMPNativeGetPlayCallback(), (int)_pluginInstance.GetRawObject());
			result = true;
		} else {
			result = _pluginInstance.Call<bool>("exportPlay");
		}
		return result;
	}

	public void Pause(object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportPause");
		}
	}

	public void Stop(object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportStop");
		}
	}

	/// <summary>
	/// Only calls exportRelease on the core. _pluginInstance keeps its reference, so later calls
	/// still reach the Java object.
	/// </summary>
	public void ReleasePlayer(object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportRelease");
		}
	}

	public bool IsPlaying(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<bool>("exportIsPlaying");
		}
		return false;
	}

	public bool IsReady(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<bool>("exportIsReady");
		}
		return false;
	}

	/// <summary>
	/// Reports the core's video frame counter, or 0 without a core.
	/// </summary>
	public int GetVideoFrameCount(object args = null) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<int>("exportVideoFramesCounter");
		}
		return 0;
	}

	public bool SetSubtitleFile(Uri path) {
		if (_pluginInstance != null) {
			return _pluginInstance.Call<bool>("exportSetSubtitleFile", path.AbsoluteUri);
		}
		return false;
	}

	public void SetDataSource(string path, object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportSetDataSource", path);
		}
	}

	/// <summary>
	/// true means only that the rate was sent to the core, not that the engine accepted it.
	/// </summary>
	public bool SetPlaybackRate(float rate, object args = null) {
		if (_pluginInstance != null) {
			_pluginInstance.Call("exportSetPlaybackRate", rate);
			return true;
		}
		return false;
	}
}
