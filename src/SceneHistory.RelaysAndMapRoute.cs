/*
 * Forwards Unity UI events to SceneHistory handlers, and sends a list of GPS points to a page in
 * an embedded browser. Each relay object holds one control and its owning SceneHistory. Its
 * methods match the listener signatures that UnityEvents need, drop the event argument, and pass
 * the control itself to one of the owner's handlers. Which handler runs depends only on which
 * relay method is wired. HistoryEnumerator does a single step: it scales the RawX/RawY pair and
 * every point, joins the point coordinates into two strings, and evaluates initlog or pathlog in
 * the browser, choosing by the owner's hasPendingUpdate flag and then clearing it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using ZenFulcrum.EmbeddedBrowser;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneHistory : MonoBehaviour
{
    private sealed partial class ButtonActions
    {
        /// <summary>
        /// Relay methods for a single button. Each calls one of three owner handlers (HandleClick,
        /// OnClick or OnButtonClicked) with TargetButton, so the handler can tell which button
        /// fired. The relays differ only in which handler they call, so rewiring a button means
        /// picking a relay whose body calls the wanted handler.
        /// </summary>
        internal void Relay1()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void Relay2()
        {
            Owner.HandleClick(TargetButton);
        }

        /// <summary>
        /// This is the first relay here that goes to OnClick instead of HandleClick; Relay6 to
        /// Relay8, Relay13, Relay16, Relay18 and Relay19 do the same.
        /// </summary>
        internal void Relay3()
        {
            Owner.OnClick(TargetButton);
        }

        /// <summary>
        /// Goes to OnButtonClicked, as do Relay5, Relay9, Relay15 and Relay17.
        /// </summary>
        internal void Relay4()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void Relay5()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void Relay6()
        {
            Owner.OnClick(TargetButton);
        }

        internal void Relay7()
        {
            Owner.OnClick(TargetButton);
        }

        internal void Relay8()
        {
            Owner.OnClick(TargetButton);
        }

        internal void Relay9()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void Relay10()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void Relay11()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void Relay12()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void Relay13()
        {
            Owner.OnClick(TargetButton);
        }

        internal void Relay14()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void Relay15()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void Relay16()
        {
            Owner.OnClick(TargetButton);
        }

        internal void Relay17()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void Relay18()
        {
            Owner.OnClick(TargetButton);
        }

        internal void Relay19()
        {
            Owner.OnClick(TargetButton);
        }
    }

    /// <summary>
    /// Toggle counterpart. Each relay fits a toggle's bool value-changed listener but discards
    /// isOn, so the handler receives only TargetToggle, not the new value.
    /// </summary>
    private sealed class ToggleCallbacks
    {
        /// <summary>
        /// The toggle handed to the handler; it must be assigned before any relay fires, or the
        /// handler receives null.
        /// </summary>
        internal Toggle TargetToggle;
        /// <summary>
        /// The SceneHistory whose handler is called; a relay fired while this is null throws
        /// NullReferenceException.
        /// </summary>
        internal SceneHistory Owner;

        internal void ToggleRelay1(bool isOn)
        {
            Owner.OnToggleValueChanged(TargetToggle);
        }

        internal void ToggleRelay2(bool isOn)
        {
            Owner.OnToggleValueChanged(TargetToggle);
        }

        /// <summary>
        /// Routes to OnPeriodToggled rather than OnToggleValueChanged; ToggleRelay6, 7, 11 and 12
        /// do the same.
        /// </summary>
        internal void ToggleRelay3(bool isOn)
        {
            Owner.OnPeriodToggled(TargetToggle);
        }

        internal void ToggleRelay4(bool isOn)
        {
            Owner.OnToggleValueChanged(TargetToggle);
        }

        internal void ToggleRelay5(bool isOn)
        {
            Owner.OnToggleValueChanged(TargetToggle);
        }

        internal void ToggleRelay6(bool isOn)
        {
            Owner.OnPeriodToggled(TargetToggle);
        }

        internal void ToggleRelay7(bool isOn)
        {
            Owner.OnPeriodToggled(TargetToggle);
        }

        internal void ToggleRelay8(bool isOn)
        {
            Owner.OnToggleValueChanged(TargetToggle);
        }

        internal void ToggleRelay9(bool isOn)
        {
            Owner.OnToggleValueChanged(TargetToggle);
        }

        /// <summary>
        /// This is the only toggle relay that calls OnScaleToggled.
        /// </summary>
        internal void ToggleRelay10(bool isOn)
        {
            Owner.OnScaleToggled(TargetToggle);
        }

        internal void ToggleRelay11(bool isOn)
        {
            Owner.OnPeriodToggled(TargetToggle);
        }

        internal void ToggleRelay12(bool isOn)
        {
            Owner.OnPeriodToggled(TargetToggle);
        }

        internal void ToggleRelay13(bool isOn)
        {
            Owner.OnToggleValueChanged(TargetToggle);
        }
    }

    /// <summary>
    /// Slider counterpart. Each relay fits a slider's float value-changed listener, drops the
    /// value, and hands TargetSlider to either OnSliderChanged or OnSliderChanged2.
    /// </summary>
    private sealed class SliderCallbacks
    {
        internal Slider TargetSlider;
        internal SceneHistory Owner;

        internal void SliderRelay1(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay2(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        /// <summary>
        /// First relay to use OnSliderChanged2; relays 4, 5, 10, 12, 13, 15, 16, 18, 19 and 24 also
        /// do.
        /// </summary>
        internal void SliderRelay3(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay4(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay5(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay6(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay7(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay8(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay9(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay10(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay11(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay12(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay13(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay14(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay15(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay16(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay17(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay18(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay19(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay20(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay21(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay22(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay23(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }

        internal void SliderRelay24(float value)
        {
            Owner.OnSliderChanged2(TargetSlider);
        }

        internal void SliderRelay25(float value)
        {
            Owner.OnSliderChanged(TargetSlider);
        }
    }

    /// <summary>
    /// A second set of button relays with its own TargetButton and Owner. It follows the same
    /// pattern as ButtonActions and reaches the same three handlers.
    /// </summary>
    private sealed class ButtonCallbacks2
    {
        internal Button TargetButton;
        internal SceneHistory Owner;

        internal void ButtonRelay1()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay2()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay3()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay4()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay5()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay6()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay7()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay8()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay9()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay10()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay11()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay12()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay13()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay14()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay15()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay16()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay17()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay18()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay19()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay20()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay21()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay22()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay23()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay24()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay25()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay26()
        {
            Owner.OnButtonClicked(TargetButton);
        }

        internal void ButtonRelay27()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay28()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay29()
        {
            Owner.HandleClick(TargetButton);
        }

        internal void ButtonRelay30()
        {
            Owner.OnClick(TargetButton);
        }

        internal void ButtonRelay31()
        {
            Owner.OnClick(TargetButton);
        }
    }

    private sealed partial class HistoryEnumerator : IEnumerator, IDisposable, IEnumerator<object>
    {
        internal int RawX;
        internal float ScaledX;
        internal int RawY;
        internal float ScaledY;
        internal string LongitudeText;
        internal string LatitudeText;
        internal List<GPS> Points;
        internal SceneHistory Owner;
        internal object CurrentItem;
        internal bool IsDisposing;
        internal int State;

        public bool MoveNext()
        {
            // The state is read and then set to -1 before any work, so if the body throws, the
            // enumerator is left finished rather than able to run again.
            int state = State;
            State = -1;
            // Only state 0 does work; -1 (running, disposed or failed) and 1 (already stepped)
            // both end the enumeration.
            if (state != 0)
            {
                return false;
            }

            // The integer inputs are divided by 100000 as floats; for example, RawX = 150000 gives
            // ScaledX = 1.5.
            ScaledX = RawX / 100000f;
            ScaledY = RawY / 100000f;
            // Cleared so the strings hold only this call's points. With an empty Points list both
            // stay empty, and the page call gets two empty quoted strings.
            LongitudeText = string.Empty;
            LatitudeText = string.Empty;
            // Builds both strings in one pass, in list order, putting "A" between entries. For
            // example, two points with LONGITUDE 150000 and 250000 give "1.5A2.5".
            for (int i = 0; i < Points.Count; i++)
            {
                LongitudeText = LongitudeText + (Points[i].LONGITUDE / 100000f).ToString(System.Globalization.CultureInfo.InvariantCulture);
                // The check on i keeps a separator off the end; for a single point the string is
                // just that point's value.
                if (i < Points.Count - 1)
                {
                    LongitudeText = LongitudeText + "A";
                }
                // Written with the invariant culture, so the page always gets a dot decimal
                // separator.
                LatitudeText = LatitudeText + (Points[i].LATITUDE / 100000f).ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (i < Points.Count - 1)
                {
                    LatitudeText = LatitudeText + "A";
                }
            }

            // The pending flag selects initlog for the first push after the flag is set, and
            // pathlog for every push after that until it is set again.
            if (Owner.hasPendingUpdate)
            {
                // The arguments go in the order ScaledX, ScaledY, latitude string, then longitude
                // string, which differs from the build order above. Both strings are wrapped in
                // single quotes as JavaScript string literals.
                Owner.EmbeddedBrowser.EvalJS(string.Concat(new object[] { "initlog(", ScaledX.ToString(System.Globalization.CultureInfo.InvariantCulture), ", ", ScaledY.ToString(System.Globalization.CultureInfo.InvariantCulture), ", '", LatitudeText, "', '", LongitudeText, "');" }), "scripted command");
                // Cleared only after the initlog call returns, so if EvalJS throws, the flag stays
                // set and the next run tries initlog again.
                Owner.hasPendingUpdate = false;
            }
            else
            {
                // Same argument layout as the initlog call; only the function name differs.
                Owner.EmbeddedBrowser.EvalJS(string.Concat(new object[] { "pathlog(", ScaledX.ToString(System.Globalization.CultureInfo.InvariantCulture), ", ", ScaledY.ToString(System.Globalization.CultureInfo.InvariantCulture), ", '", LatitudeText, "', '", LongitudeText, "');" }), "scripted command");
            }

            // The single step yields null. When driven as a Unity coroutine, the next MoveNext
            // comes a frame later and returns false.
            CurrentItem = null;
            // If Dispose ran while the body was executing, the state stays -1 so the enumeration
            // ends.
            if (!IsDisposing)
            {
                State = 1;
            }
            // True reports that the one step happened; the caller's next call gets false.
            return true;
        }

        /// <summary>
        /// Both Current getters return CurrentItem, which is null before and after the step.
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                return CurrentItem;
            }
        }

        object IEnumerator<object>.Current
        {
            get
            {
                return CurrentItem;
            }
        }

        /// <summary>
        /// Marks the enumerator finished, so later MoveNext calls return false; calling it again
        /// has no further effect.
        /// </summary>
        public void Dispose()
        {
            IsDisposing = true;
            State = -1;
        }

        /// <summary>
        /// Rewinding isn't supported; a new HistoryEnumerator has to be made to push the points
        /// again.
        /// </summary>
        void IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }
    }
}
