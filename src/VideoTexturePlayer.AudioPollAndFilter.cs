/*
 * Polls the owning player's native layer for an audio parameter string until it reports a nonzero
 * value, yielding null after each unsuccessful poll so a caller can retry on its next step. The
 * string holds two integers separated by '@'. A small nested filter supplies predicates that match
 * tracks by record id or file id against one stored target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

public partial class VideoTexturePlayer : BasePlayer, IMediaPlayer, IAudioTrackSelector, IIdentified
{
	private sealed class RecordEnumerator : IEnumerator, IDisposable, IEnumerator<object>
	{
		internal string CurrentLine;

		internal int SecondValue;

		internal int FirstValue;

		internal VideoTexturePlayer Owner;

		internal object CurrentValue;

		internal bool IsDisposed;

		internal int State;

		[DebuggerHidden]
		public RecordEnumerator()
		{
		}

		public bool MoveNext()
		{
			// The state is cleared first, so any call after completion or Dispose returns false;
			// states 0 and 1 both poll.
			uint num = (uint)this.State;
			this.State = -1;
			switch (num)
			{
			case 0u:
			case 1u:
				this.CurrentLine = this.Owner.nativeApi.GetAudioParamsString('@');
				// Reset because a string without '@' never parses a second value.
				this.SecondValue = 0;
				if (!string.IsNullOrEmpty(this.CurrentLine))
				{
					string[] array = this.CurrentLine.Split('@');
					if (array.Length >= 1)
					{
						int.TryParse(array[0], out this.FirstValue);
						if (array.Length >= 2)
						{
							int.TryParse(array[1], out this.SecondValue);
						}
						// For example "0@0" yields and polls again, while "0@2" ends the
						// enumeration.
						if (this.FirstValue > 0 || this.SecondValue > 0)
						{
							this.State = -1;
							return false;
						}
					}
				}
				this.CurrentValue = null;
				if (!this.IsDisposed)
				{
					// After Dispose the state stays -1, so the next MoveNext stops instead of
					// polling.
					this.State = 1;
				}
				return true;
			}
			return false;
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.CurrentValue;
			}
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.CurrentValue;
			}
		}

		[DebuggerHidden]
		public void Dispose()
		{
			this.IsDisposed = true;
			this.State = -1;
		}

		[DebuggerHidden]
		public void Reset()
		{
			throw new NotSupportedException();
		}
	}

	private sealed class AudioTrackFilter
	{
		/// <summary>
		/// Both predicates compare against this one id, so it must be set before either is used.
		/// </summary>
		internal int TargetId;

		internal bool MatchesLeftId(TrackInfo track)
		{
			return track.GetRecordId() == this.TargetId;
		}

		internal bool MatchesRightId(TrackInfo track)
		{
			return track.GetFileId() == this.TargetId;
		}
	}
}
