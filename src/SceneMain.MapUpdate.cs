/*
 * Pushes one map update to the embedded browser as a two-step enumerator. The first step scales
 * the stored pointer coordinates and shows the error panel when either one is zero. Otherwise it
 * hides the panel and runs initmap, once while auto-advance is set, or movemap with the owner's
 * speed and track indices. It then yields null once and finishes on the next call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using ZenFulcrum.EmbeddedBrowser;

public partial class SceneMain : MonoBehaviour, IPlaybackControls, IPanelVisibility, IClickSink, IBrowserScriptHost, IBrowserHandler, IButtonClickHandler, IDialogResponder, IBookmarkStore, IBrowserCommandSink, IAudioControl, IButtonStateSink, IAudioCues
{
    private sealed partial class BrowserUpdateEnumerator : IEnumerator, IDisposable, IEnumerator<object>
    {
        public bool MoveNext()
        {
            // State is set to -1 before the switch, so a step that throws leaves the enumerator
            // finished.
            int state = State;
            State = -1;
            switch (state)
            {
                case 0:
                    // Coordinates are stored as integers scaled by 100000, so 4512345 becomes
                    // 45.12345.
                    NormalizedX = PointerX / 100000f;
                    NormalizedY = PointerY / 100000f;
                    if (Owner.IsAutoAdvance)
                    {
                        // A zero on either axis means there is no position: the panel is shown, no
                        // script runs, and auto-advance stays set for a later attempt.
                        if (NormalizedX == 0f || NormalizedY == 0f)
                        {
                            if (!Owner.ErrorPanel.gameObject.active)
                            {
                                Owner.ErrorPanel.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            if (Owner.ErrorPanel.gameObject.active)
                            {
                                Owner.ErrorPanel.gameObject.SetActive(false);
                            }
                            // The flag is cleared here, so initmap is sent only once and later
                            // calls go to movemap.
                            Owner.IsAutoAdvance = false;
                            // The invariant culture keeps a dot as the decimal separator under any
                            // locale.
                            Owner.BrowserView.EvalJS(string.Concat(new object[] { "initmap(", NormalizedX.ToString(CultureInfo.InvariantCulture), ", ", NormalizedY.ToString(CultureInfo.InvariantCulture), ");" }), "scripted command");
                        }
                    }
                    else if (NormalizedX == 0f || NormalizedY == 0f)
                    {
                        if (!Owner.ErrorPanel.gameObject.active)
                        {
                            Owner.ErrorPanel.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (Owner.ErrorPanel.gameObject.active)
                        {
                            Owner.ErrorPanel.gameObject.SetActive(false);
                        }
                        Owner.BrowserView.EvalJS(string.Concat(new object[] { "movemap(", NormalizedX.ToString(CultureInfo.InvariantCulture), ", ", NormalizedY.ToString(CultureInfo.InvariantCulture), ", ", Owner.PlaySpeedIndex, ", ", Owner.CurrentTrackIndex, ");" }), "scripted command");
                        // Both indices are reset after being sent, so each value reaches movemap
                        // only once.
                        Owner.PlaySpeedIndex = 0;
                        Owner.CurrentTrackIndex = 0;
                    }
                    current = null;
                    // If disposal was requested, State stays -1, so the next MoveNext returns
                    // false without passing through state 1.
                    if (!IsDisposeRequested)
                    {
                        State = 1;
                    }
                    return true;
                case 1:
                    State = -1;
                    break;
            }
            return false;
        }

        object IEnumerator<object>.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return current;
            }
        }
    }
}
