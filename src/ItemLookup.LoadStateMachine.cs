/*
 * Implements a hand-written, two-step iterator that loads a page and turns it into video streams.
 * The first MoveNext builds a request with a User-Agent header and exposes it as Current, so the
 * caller can wait on it. The second reads the response, extracts the player config JSON, builds
 * streams stamped with the player script name, and reports through OnLoaded or ErrorCallback.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using System;
using System.Diagnostics;
using UnityEngine;

internal partial class ItemLookup :MediaSourceBase {
	private sealed partial class LoadStateMachine :IEnumerator, IDisposable, IEnumerator<object> {
		public bool MoveNext ()
		{
			uint state = (uint)State;

			// Clearing State before running a step means any exit path ends the iteration unless
			// the step sets a new state.
			State  = -1;

			switch (state) {
			case 0:
				Headers = new Dictionary<string, string> ();

				Headers.Add ("User-Agent", UserAgent);

				Request = new WWW (Url, null, Headers);

				Current = Request;

				// When Disposing is set, State stays -1, so the next call returns false without
				// parsing.
				if (!Disposing) {
					State = 1;
				}

				return true;
			case 1:

				if (!String.IsNullOrEmpty (Request.error)) {
					if (ErrorCallback != null) {
						ErrorCallback (("YoutubeVideoParser error: " + Request.error));
					}
				} else {
					try {
						string page = Request.text;

						// Unavailability is only logged, and parsing continues.
						if (Owner.IsPlayerUnavailable (page)) {
							UnityEngine.Debug.Log ("YoutubeVideoParser error: video is unavailable");
						}
						Regex configRegex	= new Regex ("ytplayer\\.config\\s*=\\s*(\\{.+?\\});", RegexOptions.Singleline);

						// Match.Result throws when nothing matched, and the catch below reports
						// that as an error.
						string json	= configRegex.Match (page).Result ("$1");

						ItemSource source	= new ItemSource (json);

						string title	= Owner.ReadTitleArg (source);

						IEnumerable<MatchGroup> urls	= CreateUrlEnumerable (source);

						// ToList fixes the stream objects, so the PlayerVersion set below stays on
						// the same objects passed to OnLoaded.
						IEnumerable<VideoStream> streams	= BuildStreams (urls, title).ToList ();

						string playerVersion	= ExtractPlayerJsName (source);

						foreach (VideoStream stream	in streams) {
							stream.PlayerVersion = playerVersion;
						}

						if (OnLoaded != null) {
							OnLoaded (Url, streams.ToArray ());
						}
					} catch (Exception ex) {
						if (ErrorCallback != null) {
							ErrorCallback ("YoutubeVideoParser error: maybe your youtube link is incorrect or not supported - " + ex.ToString ());
						}
					}
				}

				State = -1;

				break;
			}

			return false;
		}

		[DebuggerHidden]
		public void Reset ()
		{
			// The iterator runs once and cannot be restarted.
			throw new NotSupportedException ();
		}
	}
}
