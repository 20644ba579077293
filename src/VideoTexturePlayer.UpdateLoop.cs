/*
 * Runs playback updates as a resumable step sequence. Each MoveNext call checks that the native
 * player is playing, caches the media tracks, rebuilds the video texture and issues a render event
 * when ChapterCount changes, then announces Prepared and Playing once the media is ready. The
 * state field records where to resume, and Dispose stops the sequence.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class VideoTexturePlayer : BasePlayer, IMediaPlayer, IAudioTrackSelector, IIdentified
{
    private sealed partial class PlaybackStateEnumerator : IEnumerator, IDisposable, IEnumerator<object>
    {
        object IEnumerator<object>.Current
        {
            get { return current; }
        }

        object IEnumerator.Current
        {
            get { return current; }
        }

        public bool MoveNext()
        {
            // Reading state and then setting it to -1 means a call that throws leaves the sequence
            // ended.
            int resumeState = state;
            state = -1;
            switch (resumeState)
            {
                // Only the first call clears the cached tracks and Started. States 1 and 2 resume
                // with both kept.
                case 0:
                    tracks = null;
                    Started = false;
                    break;
                case 1:
                case 2:
                    break;
                default:
                    return false;
            }

            if (owner.mediaPlayerHandle != IntPtr.Zero && owner.nativeApi.IsPlaying(owner.mediaPlayerHandle))
            {
                if (tracks == null)
                {
                    tracks = owner.Tracks;
                    // With no tracks yet, the step yields with state 1 and tracks still null, so
                    // the next call looks them up again.
                    if (tracks == null)
                    {
                        current = null;
                        if (!disposed)
                        {
                            state = 1;
                        }
                        return true;
                    }
                    // Started becomes true if any track is a KeyFrameTrack. It picks the readiness
                    // test below.
                    foreach (MediaTrack track in tracks)
                    {
                        if (track is KeyFrameTrack)
                        {
                            Started = true;
                        }
                    }
                }

                // This runs only when ChapterCount differs from the last value stored in
                // frameCounter, for example 3 against 2.
                if (owner.ChapterCount != owner.frameCounter)
                {
                    owner.frameCounter = owner.ChapterCount;
                    owner.UpdateFrameRate(owner.frameCounter);
                    // While needsRedraw is set, the texture is not rebuilt. Clearing isSeekable
                    // lets ImageReady fire for the new texture.
                    if (!owner.needsRedraw)
                    {
                        if (owner.videoTexture != null)
                        {
                            UnityEngine.Object.Destroy(owner.videoTexture);
                            owner.videoTexture = null;
                        }
                        owner.videoTexture = MediaTextureUtility.CreateDesktopTexture(owner.audioFormat.Width, owner.audioFormat.Height);
                        MediaTextureUtility.ApplyTextureWithWarning(owner.videoTexture, owner.renderTargets);
                        owner.nativeApi.SetTexture(owner.videoTexture.GetNativeTexturePtr());
                        owner.needsRedraw = true;
                        owner.isSeekable = false;
                    }
                    UnityEngine.GL.IssuePluginEvent(owner.nativeApi.GetRenderCallbackFlag(), owner.nativeApi.InstanceId);
                    if (!owner.isSeekable)
                    {
                        owner.playerEventSource.EnqueueEvent(PlayerState.ImageReady, owner.videoTexture);
                        owner.isSeekable = true;
                    }
                }

                if (!owner.autoPlay)
                {
                    // With a key-frame track, readiness needs both videoTexture and audioFormat.
                    // Otherwise tracks alone are enough. Setting autoPlay makes this fire once.
                    if (Started ? owner.videoTexture != null && owner.audioFormat != null : tracks != null)
                    {
                        owner.autoPlay = true;
                        // A pending stop defers Paused with Prepared and the dimensions, and stops
                        // playback instead of announcing Playing.
                        if (owner.isStopRequested)
                        {
                            owner.playerEventSource.DeferEvent(PlayerState.Paused, PlayerState.Prepared, new UnityEngine.Vector2(owner.VideoWidth, owner.ChannelCount));
                            owner.StopPlayback();
                        }
                        else
                        {
                            owner.playerEventSource.EnqueueEvent(PlayerState.Prepared, new UnityEngine.Vector2(owner.VideoWidth, owner.ChannelCount));
                            owner.playerEventSource.EnqueueEvent(PlayerState.Playing);
                        }
                    }
                }
            }

            // After disposal, state stays -1, so the next MoveNext returns false.
            current = null;
            if (!disposed)
            {
                state = 2;
            }
            return true;
        }

        public void Dispose()
        {
            disposed = true;
            state = -1;
        }

        public void Reset()
        {
            // The sequence cannot be rewound.
            throw new NotSupportedException();
        }
    }
}
