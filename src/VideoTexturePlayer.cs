/*
 * Wraps a native media player reached through handle fields, and most members check their handle
 * against IntPtr.Zero and fall back to a default value or do nothing when it is unset.
 * SubscribeEvents attaches nine native event types with one callback pointer and InstanceId, and
 * UnsubscribeEvents detaches the same nine; ReleaseResources runs that detach before disposing the
 * player and then releasing the library handle. Frame pixels go through a PixelBuffer2 kept in
 * audioFormat, whose address ConfigureAudio or ConfigureVideo hands to the native side. Audio
 * samples are copied through a pinned GCHandle into audioPipeline. Stop resets the shared counters
 * and flags, frees the pinned handle and drains queued events so a later start begins from zero.
 */
using System;
using UnityEngine;

public partial class VideoTexturePlayer : BasePlayer, IMediaPlayer, IAudioTrackSelector, IIdentified
{

	#region Event Handler
	/// <summary>
	/// Attaches the single callback p_event to nine event types in a fixed order, passing
	/// InstanceId cast to a pointer as the last argument of each call. Any nonzero return throws
	/// OutOfMemoryException naming that event; event types attached before the failure are left
	/// attached.
	/// </summary>
	private void SubscribeEvents(IntPtr p_event_manager, IntPtr p_event)
	{
		string failedMessage = "Failed to subscribe to event notification";

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerOpening,   p_event,  (IntPtr)nativeApi.InstanceId)       != 0)
			throw new OutOfMemoryException(failedMessage + " (Opening)");

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerBuffering, p_event,  (IntPtr)nativeApi.InstanceId)     != 0)
			throw new OutOfMemoryException(failedMessage + " (Buffering)");

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerPaused,    p_event,  (IntPtr)nativeApi.InstanceId)        != 0)
			throw new OutOfMemoryException(failedMessage + " (Paused)");

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerStopped,   p_event,  (IntPtr)nativeApi.InstanceId)       != 0)
			throw new OutOfMemoryException(failedMessage + " (Stopped)");

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerEndReached, p_event,  (IntPtr)nativeApi.InstanceId)     != 0)
			throw new OutOfMemoryException(failedMessage + " (EndReached)");

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerEncounteredError, p_event,  (IntPtr)nativeApi.InstanceId)    != 0)
			throw new OutOfMemoryException(failedMessage + " (EncounteredError)");

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerTimeChanged, p_event, (IntPtr)nativeApi.InstanceId)     != 0)
			throw new OutOfMemoryException(failedMessage + " (TimeChanged)");

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerPositionChanged, p_event,  (IntPtr)nativeApi.InstanceId) != 0)
			throw new OutOfMemoryException(failedMessage + " (PositionChanged)");

		if (nativeApi.RegisterEventAttach(p_event_manager, MediaPlayerEventType.MediaPlayerSnapshotTaken, p_event, (IntPtr)nativeApi.InstanceId)   != 0)
			throw new OutOfMemoryException(failedMessage + " (SnapshotTaken)");
	}

	/// <summary>
	/// func is a running frame count. Once at least one second of Time.time has passed since the
	/// last sample, framesPerSecond becomes the frames gained since then. Example: lastFrameCount
	/// 120, func 150 and 1.02 s elapsed give framesPerSecond 30 and lastFrameCount 150.
	/// </summary>
	private void UpdateFrameRate(int func)
	{
		float currTime = UnityEngine.Time.time;

		// If the clock reads earlier than the stored sample time, elapsed is clamped to 0, so no
		// sample is taken on that call.
		currTime = currTime > lastFpsSampleTime ? currTime - lastFpsSampleTime : 0;

		if (currTime >= 1)
		{
			framesPerSecond				= (func - lastFrameCount);
			lastFrameCount		= func;

			// Time.time is read again because currTime now holds the elapsed interval, not the
			// clock value.
			lastFpsSampleTime	= UnityEngine.Time.time;
		}
	}

	private void SuppressUpdates()
	{
		// Sets the shared ended flag; Stop also clears it.
		ended = true;
	}

	private void ResumeUpdates()
	{
		ended = false;
	}

	#endregion Event Handler

	#region Option Settings

	/// <summary>
	/// Releases the native pixel buffer first. The existing PixelBuffer2 is kept only if its size
	/// matches; otherwise it is freed, and a new one is made and its address, width and height are
	/// passed on. needsRedraw is set to true only when a buffer is created.
	/// </summary>
	private void ConfigureAudio(int p_width, int p_height)
	{
		nativeApi.ReleasePixelsBuffer();

		if (audioFormat != null)
		{
			if (audioFormat.ScanWidth() != p_width || audioFormat.HeightSetting() != p_height)
			{
				audioFormat.ReleasePixelsChi();
				audioFormat = null;
			}
		}

		if (audioFormat == null)
		{
			audioFormat = new PixelBuffer2(p_width, p_height);
			nativeApi.SetPixelsBuffer(audioFormat.PixelAddressSigma(), audioFormat.WidthLimit(), audioFormat.GetHeight());

			needsRedraw		= true;
		}
	}

	#endregion Option Settings

	#region Class Functions

	/// <summary>
	/// Copies the native audio samples into the given buffer and hands them to the audio outputs.
	/// </summary>
	/// <param name="p_channel"></param>
	/// <param name="p_samples"></param>
	/// <param name="p_format"></param>
	private void ProcessAudioSamples(int p_channel, float[] p_samples, UMP.AudioOutput.AudioSampleFormat p_format)
	{
		// A call with a zero pointer and a count of 0 asks how many floats are available without
		// copying any.
		int requiredFloatsToCopy = nativeApi.GetAudioSamples(System.IntPtr.Zero, 0, p_format);
		// Copies only when at least a full array's worth is available. With 2048 available and
		// Length 1024, it copies 1024; with 512 available, nothing is copied on this call.
		if (requiredFloatsToCopy >= p_samples.Length)
		{
			// Pins once and reuses the handle on later calls until Stop frees it.
			if (pinnedSampleBuffer.IsAllocated == false)
				pinnedSampleBuffer = System.Runtime.InteropServices.GCHandle.Alloc(p_samples, System.Runtime.InteropServices.GCHandleType.Pinned);

			nativeApi.GetAudioSamples(pinnedSampleBuffer.AddrOfPinnedObject(), p_samples.Length, p_format);
			audioPipeline.TrySetBufferForeach(p_channel, p_samples);
		}

		// Once every channel has a buffer, that many samples are cleared on the native side and
		// the assignments are reset so the next round starts empty.
		if (audioPipeline.AllBuffersAssigned == true)
		{
			nativeApi.ClearAudioSamples(p_samples.Length);
			audioPipeline.ClearBufferAssignments();
		}
	}

	/// <summary>
	/// Detaches the native media player events.
	/// </summary>
	/// <param name="p_event_manager"></param>
	/// <param name="p_event"></param>
	private void UnsubscribeEvents(IntPtr p_event_manager, IntPtr p_event)
	{
		// Detaches the same nine event types, in the same order and with the same arguments as
		// SubscribeEvents. Return values are ignored, so every detach is attempted.
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerOpening,   p_event,		(IntPtr)nativeApi.InstanceId);
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerBuffering, p_event,		(IntPtr)nativeApi.InstanceId);
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerPaused,    p_event,		(IntPtr)nativeApi.InstanceId);
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerStopped,   p_event,		(IntPtr)nativeApi.InstanceId);
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerEndReached, p_event,		(IntPtr)nativeApi.InstanceId);
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerEncounteredError, p_event,	(IntPtr)nativeApi.InstanceId);
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerTimeChanged, p_event,		(IntPtr)nativeApi.InstanceId);
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerPositionChanged, p_event,	(IntPtr)nativeApi.InstanceId);
		nativeApi.DetachEventHandler(p_event_manager, MediaPlayerEventType.MediaPlayerSnapshotTaken, p_event,		(IntPtr)nativeApi.InstanceId);
	}

	#endregion Class Functions

	#region Class Properties

	public TrackInfo[] GetVideoTracks()
	{
		// Returns the result of nativeApi.GetAudioTracks, or null without a player handle.
		return mediaPlayerHandle != IntPtr.Zero ? nativeApi.GetAudioTracks(mediaPlayerHandle) : null;
	}

	public int ChannelCount
	{
		get
		{
			int value = 0;

			if (mediaPlayerHandle != IntPtr.Zero)
			{
				// The value comes from ReadVideoHeight; without a player handle the property
				// returns 0.
				value = nativeApi.ReadVideoHeight(mediaPlayerHandle);

				if (audioFormat != null)
				{
					// Falls back to the pixel buffer's Height when the native value is not
					// positive, or when a fixed video size or VideoBufferSize is set. Example:
					// native 0 and buffer height 720 give 720.
					if ((value <= 0) || (options.FixedVideoSize != Vector2.zero || options.VideoBufferSize))
						value = audioFormat.Height;
				}
			}
			return value;
		}
	}

	/// <summary>
	/// Gets or sets the file system location.
	/// </summary>
	/// <value>
	/// The file system location.
	/// </value>
	public string Location
	{
		get
		{
			return currentUrl;
		}

		set
		{
			// Without a player handle the assignment is dropped entirely, and currentUrl is not
			// stored either.
			if (mediaPlayerHandle != IntPtr.Zero)
			{
				currentUrl = value;

				// The previous media is released before its replacement is created.
				if (mediaHandle != IntPtr.Zero)
					nativeApi.ReleaseMedia(mediaHandle);

				mediaHandle = nativeApi.CreateMediaFromLocation(libraryHandle, MediaTextureUtility.ResolveFileUri(currentUrl));

				if (mediaOptions != null)
				{
					foreach (string opt in mediaOptions)
					{
						// Only options containing a colon are appended; other options are skipped
						// without notice.
						if (opt.Contains(":"))
						{
							nativeApi.AppendMediaOption(mediaHandle, opt);
						}
					}
				}
				nativeApi.SetPlayerMedia(mediaPlayerHandle, mediaHandle);
			}
		}
	}

	/// <summary>
	/// Sets the volume.
	/// </summary>
	/// <param name="value">The volume value.</param>
	public void SetVolume(int value)
	{
		if (mediaPlayerHandle != IntPtr.Zero)
		{
			nativeApi.SetVolume(value, mediaPlayerHandle);
		}
	}

	/// <summary>
	/// Gets the player state.
	/// </summary>
	public PlayerState GetState()
	{
		// Reports Opening until an event manager handle exists.
		return (eventManagerHandle != IntPtr.Zero ? nativeApi.GetPlayerStateValue() : PlayerState.Opening);
	}

	public MediaTrack[] Tracks
	{
		get
		{
			// Returns null when there is no media, or when the native info array is null or empty.
			if (mediaHandle != IntPtr.Zero)
			{
				NativeTrackInfo[] infoArray = nativeApi.GetMediaTracksInfo(mediaHandle);
				if (infoArray != null && infoArray.Length > 0)
				{
					System.Collections.Generic.List<MediaTrack> returnList = new System.Collections.Generic.List<MediaTrack>(infoArray.Length);

					foreach(NativeTrackInfo info in infoArray)
					{
						// Track types not handled in this switch are dropped, so the result can be
						// shorter than infoArray.
						switch(info.Type)
						{
							case TrackType.Unknown:
								returnList.Add(new UnknownTrack(info.Id, info.Codec, info.Profile, info.Level));
								break;

							case TrackType.Video:
								returnList.Add(new KeyFrameTrack(info.Id, info.Codec, info.Profile, info.Level, info.Video.Width, info.Video.Height));
								break;

							case TrackType.Audio:
								returnList.Add(new AudioTrack(info.Id, info.Codec, info.Profile, info.Level, info.Audio.Channels, info.Audio.Rate));
								break;

							case TrackType.Text:
								returnList.Add(new TextTrack(info.Id, info.Codec, info.Profile, info.Level));
								break;
						}
					}
					return returnList.ToArray();
				}
			}
			return null;
		}
	}

	/// <param name="p_width"></param>
	/// <param name="p_height"></param>
	private void ConfigureVideo(int p_width, int p_height)
	{
		// Same flow as ConfigureAudio, but it uses ApplyPixelsBuffer and sets needsRedraw to false
		// when a new buffer is created.
		nativeApi.ReleasePixelsBuffer();

		if (audioFormat != null)
		{
			if (audioFormat.ColumnTotal() != p_width || audioFormat.ScanHeight() != p_height)
			{
				audioFormat.ReleasePixelsEta();
				audioFormat = null;
			}
		}

		if (audioFormat == null)
		{
			audioFormat = new PixelBuffer2(p_width, p_height);
			nativeApi.ApplyPixelsBuffer(audioFormat.PixelAddressNu(), audioFormat.WidthOfImage(), audioFormat.CurrentHeight());

			needsRedraw = false;
		}
	}

	public TrackInfo SpuTrack
	{
		get
		{
			AudioTrackFilter tmpTrackInfo = new AudioTrackFilter();

			if (mediaPlayerHandle == IntPtr.Zero)
				return null;

			// The native id is stored in the filter, whose MatchesLeftId is then used as the
			// predicate over AvailableAudioTracks.
			tmpTrackInfo.TargetId		= nativeApi.ReadSpu(mediaPlayerHandle);

			// SingleOrDefault returns null when no track matches and throws
			// InvalidOperationException when more than one matches.
			return System.Linq.Enumerable.SingleOrDefault<TrackInfo>(AvailableAudioTracks, tmpTrackInfo.MatchesLeftId);
		}

		set
		{
			int result = nativeApi.SetSpu(value.Id, mediaPlayerHandle);

			// A native return of -1 is turned into an exception; any other value is accepted.
			if (result == -1)
				throw new Exception("Native library problem: can't set new spu track");
		}
	}

	/// <summary>
	/// Gets or sets the position.
	/// </summary>
	public float Position
	{
		get
		{
			if (mediaPlayerHandle != IntPtr.Zero)
			{
				// The value comes from GetVideoScale; without a player handle the getter returns 0
				// and the setter does nothing.
				return nativeApi.GetVideoScale(mediaPlayerHandle);
			}
			return 0;
		}

		set
		{
			if (mediaPlayerHandle != IntPtr.Zero)
			{
				nativeApi.SetVideoScale(mediaPlayerHandle, value);
			}
		}
	}

	/// <summary>
	/// Tears down in this order: pause, drop managed handlers, detach native events, clear the log
	/// binding, clear audio handlers, dispose the player, release the library.
	/// </summary>
	public void ReleaseResources()
	{
		if (mediaPlayerHandle != IntPtr.Zero)
		{
			Pause();
		}

		// Ensure that all media player's attached events are also destroyed...
		if (playerEventSource != null)
		{
			playerEventSource.ClearExternalHandlers();
			playerEventSource					= null;

			if (eventCallbackHandle != IntPtr.Zero)
			{
				UnsubscribeEvents(eventManagerHandle, eventCallbackHandle);
			}
		}

		if (eventBinding != null)
		{
			eventBinding.ClearEntryHandlers();

			// The log callback is unset only when audioMode is not its default value and a library
			// handle exists.
			if (audioMode != default(AudioMode) && libraryHandle != IntPtr.Zero)
			{
				nativeApi.UnsetLogCallback(libraryHandle);
			}
		}

		if (audioPipeline != null)
		{
			audioPipeline.ClearAllHandlers();
		}

		if (mediaPlayerHandle != IntPtr.Zero)
		{
			nativeApi.DisposePlayer(mediaPlayerHandle);
		}

		// Zeroing the handle, even when no disposal ran, makes the other members return their
		// fallback values afterwards.
		mediaPlayerHandle			= IntPtr.Zero;

		if (libraryHandle != IntPtr.Zero)
		{
			nativeApi.ReleaseInstanceHandle(libraryHandle);
		}

		libraryHandle				= IntPtr.Zero;
	}

	public int GetTitleCount()
	{
		// Returns 1 when there is no player handle.
		return (mediaPlayerHandle != IntPtr.Zero) ? nativeApi.CountVideoTracks(mediaPlayerHandle) : 1;
	}

	public bool GetMuteState()
	{
		// Without a player this returns true, whereas Muted returns false in the same case.
		return (mediaPlayerHandle != IntPtr.Zero) ? nativeApi.IsMuted(mediaPlayerHandle) : true;
	}

	public void StopPlayback()
	{
		if (mediaPlayerHandle != IntPtr.Zero)
		{
			// The update coroutine is stopped only when renderTargets is null, while audio outputs
			// are paused only when renderTargets is set.
			if (renderTargets == null && updateCoroutine != null)
			{
				hostBehaviour.StopCoroutine(updateCoroutine);
				updateCoroutine = null;
			}

			nativeApi.PausePlayer(mediaPlayerHandle);

			if (audioPipeline != null && renderTargets != null)
			{
				audioPipeline.PauseAllEach();
			}
		}
	}

	public object GetEventManager()
	{
		// Returns the boxed GetStateValue result, or null until an event manager handle exists.
		return (eventManagerHandle != IntPtr.Zero) ? nativeApi.GetStateValue() : null;
	}

	public TrackInfo[] GetSubtitleTracks()
	{
		return mediaPlayerHandle != IntPtr.Zero ?  nativeApi.GetVideoTrackDescriptions(mediaPlayerHandle) : null;
	}

	/// <summary>
	/// Gets the media length, in milliseconds.
	/// </summary>
	/// <value>
	/// The media length.
	/// </value>
	public long Time
	{
		get
		{
			// Length in milliseconds from GetLength, or 0 without a player; FormatTime formats
			// this value.
			return (mediaPlayerHandle != IntPtr.Zero) ? nativeApi.GetLength(mediaPlayerHandle) : 0L;
		}
	}

	public TrackInfo[] GetAllTracks()
	{
		return mediaPlayerHandle != IntPtr.Zero ? nativeApi.GetSpuTracks(mediaPlayerHandle) : null;
	}

	/// <param name="p_change"></param>
	public void RemoveListener(IPlaybackControls p_change)
	{
		// Removes the nine handlers of p_change; nothing is done when playerEventSource is null.
		if (playerEventSource != null)
		{
			playerEventSource.Opening				-= p_change.OnPlayerOpening;
			playerEventSource.Buffering			-= p_change.OnPlayerBuffering;
			playerEventSource.ImageReady			-= p_change.OnPlayerImageReady;
			playerEventSource.Prepared		-= p_change.OnPlayerPrepared;
			playerEventSource.Playing				-= p_change.OnPlayerPlaying;
			playerEventSource.Paused				-= p_change.OnPlayerPaused;
			playerEventSource.Stopped				-= p_change.OnPlayerStopped;
			playerEventSource.EndReached			-= p_change.OnPlayerEndReached;
			playerEventSource.EncounteredError		-= p_change.OnPlayerEncounteredError;
		}
	}

	/// <summary>
	/// Gets the buffering progress while playing.
	/// </summary>
	public float BufferingProgress
	{
		get
		{
			// Reports the GetFramesPerSecond value only while a player exists and IsPlaying, that
			// is autoPlay, is true; otherwise 0.
			return (mediaPlayerHandle != IntPtr.Zero && IsPlaying) ? nativeApi.GetFramesPerSecond(mediaPlayerHandle) : 0;
		}
	}

	/// <summary>
	/// Gets or sets whether the audio is muted.
	/// </summary>
	public bool Muted
	{
		get
		{
			return (mediaPlayerHandle != IntPtr.Zero) ? nativeApi.IsMuted(mediaPlayerHandle) : false;
		}

		set
		{
			if (mediaPlayerHandle != IntPtr.Zero)
			{
				nativeApi.SetMute(value, mediaPlayerHandle);
			}
		}
	}

	public void SetTime(long value)
	{
		if (mediaPlayerHandle != IntPtr.Zero)
		{
			nativeApi.SetTime(value, mediaPlayerHandle);
		}
	}

	/// <summary>
	/// Gets or sets the play back rate.
	/// </summary>
	/// <value>
	/// The play back rate.
	/// </value>
	public float PlaybackRate
	{
		get
		{
			return (mediaPlayerHandle != IntPtr.Zero) ? nativeApi.GetPlaybackRateValue(mediaPlayerHandle) : 0;
		}
		set
		{
			if (mediaPlayerHandle != IntPtr.Zero)
			{
				// A false result throws; without a player handle the setter does nothing.
				bool result = nativeApi.SetRateSucceeded(value, mediaPlayerHandle);
				if (!result)
				{
					throw new Exception("Native library problem: can't change playback rate");
				}
			}
		}
	}

	/// <summary>
	/// Gets or sets the volume.
	/// </summary>
	public float Volume
	{
		get
		{
			// The getter reads ReadPosition and returns 0 without a player.
			return (mediaPlayerHandle != IntPtr.Zero) ? nativeApi.ReadPosition(mediaPlayerHandle) : 0;
		}
		set
		{
			// Native audio samples are cleared before the handle check, so this runs even without
			// a player.
			nativeApi.ClearAudioSamples(0);

			if (mediaPlayerHandle != IntPtr.Zero)
			{
				nativeApi.ApplyPosition(value, mediaPlayerHandle);
			}

			// Sets the frame counter to value × BufferedLength, truncated. Example: 0.5 × 3000
			// gives 1500, and a BufferedLength of 0 or less gives 0.
			nativeApi.ApplyFramesCounter(BufferedLength > 0 ? (int)(value * BufferedLength) : 0);
		}
		}

	/// <summary>
	/// Removes the listeners.
	/// </summary>
	/// <param name="p_change">P change.</param>
		public void ClearListener(IPlaybackControls p_change)
		{
			// Performs the same nine removals as RemoveListener.
			if (playerEventSource != null)
			{
			playerEventSource.Opening				-= p_change.OnPlayerOpening;
			playerEventSource.Buffering			-= p_change.OnPlayerBuffering;
			playerEventSource.ImageReady			-= p_change.OnPlayerImageReady;
			playerEventSource.Prepared		-= p_change.OnPlayerPrepared;
			playerEventSource.Playing				-= p_change.OnPlayerPlaying;
			playerEventSource.Paused				-= p_change.OnPlayerPaused;
			playerEventSource.Stopped				-= p_change.OnPlayerStopped;
			playerEventSource.EndReached			-= p_change.OnPlayerEndReached;
			playerEventSource.EncounteredError		-= p_change.OnPlayerEncounteredError;
		}
	}

	/// <summary>
	/// Determines whether this instance is paused.
	/// </summary>
	public bool IsPaused
	{
		get
		{
			// Returns the IsWillPlay result, or false without a player.
			return (mediaPlayerHandle != IntPtr.Zero) ? nativeApi.IsWillPlay(mediaPlayerHandle) : false;
	}
	}

	/// <param name="p_options"></param>
	public void AddSubtitleFile(string p_options)
	{
		if (mediaPlayerHandle != IntPtr.Zero)
		{
			// Passes p_options as the third argument of TakeSnapshot, with zeros for the numeric
			// arguments.
			nativeApi.TakeSnapshot(mediaPlayerHandle, 0u, p_options, 0u, 0u);
		}
	}

	/// <summary>
	/// Gets the frames per second.
	/// </summary>
	public float FramesPerSecondValue
	{
		get
		{
			// Last value computed by UpdateFrameRate; Stop resets it to 0.
			return framesPerSecond;
		}
	}

	public void Stop(bool resetTexture)
	{
		// Does nothing unless a player exists and isInitialized is true.
		if (mediaPlayerHandle != IntPtr.Zero && isInitialized)
		{
			nativeApi.HaltPlayer(mediaPlayerHandle);

			if (updateCoroutine != null)
			{
				hostBehaviour.StopCoroutine(updateCoroutine);
				updateCoroutine = null;
			}

			// Resetting the counters and sample time lets UpdateFrameRate and the playback flags
			// start fresh on the next run.
			frameCounter			= 0;
			framesPerSecond			= 0;
			lastFrameCount			= 0;
			lastFpsSampleTime		= 0;
			isInitialized			= false;
			ended					= false;
			isStopRequested			= false;
			autoPlay				= false;
			isSeekable				= false;

			nativeApi.ApplyFramesCounter(0);
			nativeApi.ClearAudioSamples(0);
			nativeApi.ReleasePixelsBuffer();

			// needsRedraw is set when the texture is kept; the texture and pixel buffer are
			// destroyed only when resetTexture is true.
			needsRedraw = !resetTexture;

			if (resetTexture)
			{
				if (videoTexture != null)
				{
					UnityEngine.Object.Destroy(videoTexture);
					videoTexture = null;
				}

				if (audioFormat != null)
				{
					audioFormat.ReleasePixelsDelta();
					audioFormat = null;
				}
			}

			// Freeing the pinned handle makes the next ProcessAudioSamples call pin its array
			// again.
			if (pinnedSampleBuffer.IsAllocated)
				pinnedSampleBuffer.Free();

			if (audioPipeline != null)
				audioPipeline.StopEveryOutput();

			// Queued player events and log entries are drained so none are delivered after the
			// stop.
			if (playerEventSource != null)
				playerEventSource.DrainEvents();

			if (eventBinding != null)
				eventBinding.DrainAllPendingEntries();
		}
	}

	public bool IsPlaying
	{
		get
		{
			// Returns autoPlay, which Stop clears; IsActive returns the same flag.
			return autoPlay;
		}
	}

	public int OutputDeviceCount
	{
		get
		{
			// Returns the GetLogLevelValue result, or -1 without a library handle.
			return (libraryHandle != IntPtr.Zero) ? nativeApi.GetLogLevelValue() : -1;
		}
	}

	/// <summary>
	/// Formats the current time.
	/// </summary>
	/// <param name="p_time_coded_type">Whether milliseconds are included.</param>
	/// <returns></returns>
	public string FormatTime(bool p_time_coded_type)
	{
		// Example: a Time of 3723456 ms formats as 01:02:03:456, or as 01:02:03 without
		// milliseconds. TimeSpan.Hours drops whole days, so 25 hours shows as 01.
		System.TimeSpan p_time_coded_structure = System.TimeSpan.FromMilliseconds(Time);

		string p_time_coded_value = p_time_coded_type ?
			string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D3}", p_time_coded_structure.Hours, p_time_coded_structure.Minutes, p_time_coded_structure.Seconds, p_time_coded_structure.Milliseconds) :
			string.Format("{0:D2}:{1:D2}:{2:D2}",       p_time_coded_structure.Hours, p_time_coded_structure.Minutes, p_time_coded_structure.Seconds);

		return p_time_coded_value;
	}

	public bool IsActive()
	{
		return autoPlay;
	}

	public void SetSpuTrack(TrackInfo value)
	{
		// Uses GetFrameId as the track id; a native return of -1 throws an exception with a fixed
		// message.
		int result = nativeApi.SetSpu(value.GetFrameId(), mediaPlayerHandle);

		if (result == -1)
			throw new Exception("Mi/h");
	}

	public TrackInfo GetSpuTrack()
	{
		// Performs the same lookup as the SpuTrack getter.
		AudioTrackFilter tmpTrackInfo = new AudioTrackFilter();

		if (mediaPlayerHandle == IntPtr.Zero)
			return null;

		tmpTrackInfo.TargetId		= nativeApi.ReadSpu(mediaPlayerHandle);

		return System.Linq.Enumerable.SingleOrDefault<TrackInfo>(AvailableAudioTracks, tmpTrackInfo.MatchesLeftId);
	}

	public PlayerConfig Output
	{
		get
		{
			// Returns the options object itself, the same one ChannelCount consults.
			return options;
		}
	}

	public object GetNativeObject()
	{
		// Returns the same value as GetEventManager.
		return (eventManagerHandle != IntPtr.Zero) ? nativeApi.GetStateValue() : null;
	}
	#endregion Class Properties

}
