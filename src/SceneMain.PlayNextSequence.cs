/*
 * Runs a three-step, frame-by-frame sequence that advances the owner's example list to its next
 * entry, meant to be driven as a coroutine by repeated MoveNext calls. The first step claims the
 * owner's isToggleBusy flag and turns off the delete-all-log toggle. The second shows the rear,
 * label and error panels, hides the background and moves the marker. The third calls OnNext and
 * releases the busy flag; when nothing follows, it also stops auto play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using ZenFulcrum.EmbeddedBrowser;
using System;
using System.Diagnostics;

public partial class SceneMain : MonoBehaviour, IPlaybackControls, IPanelVisibility, IClickSink, IBrowserScriptHost, IBrowserHandler, IButtonClickHandler, IDialogResponder, IBookmarkStore, IBrowserCommandSink, IAudioControl, IButtonStateSink, IAudioCues
{
    private sealed partial class PanelSequence : IEnumerator, IDisposable, IEnumerator<object>
    {
        /// <summary>
        /// Setting State to -1 sends the next MoveNext past every case, so it returns false.
        /// </summary>
        [DebuggerHidden]
        public void Dispose()
        {
            IsDisposed = true;
            State = -1;
        }

        object IEnumerator<object>.Current
        {
            [DebuggerHidden]
            get
            {
                return Current;
            }
        }

        public bool MoveNext()
        {
            // The unsigned cast turns -1 into a value that matches no case, so a finished or
            // disposed sequence simply returns false.
            uint num = (uint)State;
            State = -1;
            switch (num)
            {
            case 0u:
                // If another sequence holds the flag, this one ends at once and changes nothing.
                if (Owner.isToggleBusy)
                {
                    break;
                }
                Owner.isToggleBusy = true;
                Owner.DeleteAllLogToggle.isOn = false;
                Current = null;
                // If disposed during this step, State stays -1, so the resume after this yield
                // ends the sequence.
                if (!IsDisposed)
                {
                    State = 1;
                }
                return true;
            case 1u:
                Owner.RearPanelRect.gameObject.SetActive(true);
                Owner.LabelImage.gameObject.SetActive(true);
                Owner.ErrorPanel.gameObject.SetActive(true);
                Owner.BackgroundImage.gameObject.SetActive(false);
                // Only x is set, to 82; y keeps its current value.
                Owner.MarkerRect.anchoredPosition = new Vector2(82f, Owner.MarkerRect.anchoredPosition.y);
                Current = null;
                if (!IsDisposed)
                {
                    State = 2;
                }
                return true;
            case 2u:
                HasNext = Owner.ExampleList.OnNext(IsInstant);
                if (!HasNext)
                {
                    // No next entry: auto play is switched off and pending state cleared.
                    Owner.AutoPlayToggle.isOn = false;
                    Owner.PendingObject = null;
                    Owner.autoStart = false;
                    Owner.isToggleBusy = false;
                    // In instant mode the panels are left as they are and players are not stopped.
                    if (!IsInstant)
                    {
                        Owner.RearPanelRect.gameObject.SetActive(true);
                        Owner.LabelImage.gameObject.SetActive(true);
                        Owner.ErrorPanel.gameObject.SetActive(true);
                        Owner.BackgroundImage.gameObject.SetActive(false);
                        Owner.MarkerRect.anchoredPosition = new Vector2(82f, Owner.MarkerRect.anchoredPosition.y);
                        Owner.StopPlayersAndResetToggle();
                    }
                }
                else
                {
                    Owner.autoStart = false;
                    Owner.isToggleBusy = false;
                }
                break;
            }
            return false;
        }

        [DebuggerHidden]
        void IEnumerator.Reset()
        {
            // Replaying requires a new instance.
            throw new NotSupportedException();
        }

        object IEnumerator.Current
        {
            [DebuggerHidden]
            get
            {
                return Current;
            }
        }
    }
}
