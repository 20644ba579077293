/*
 * Holds one video entry's data (path, name, time text, an index, a category and check/playing
 * flags) as a Unity-serializable value type, and turns that state into display values. The
 * GetTypeColor methods map the category to one of a shared set of static category colors. The
 * GetPanelColor methods pick between two shared panel colors by the playing flag. The GetTypeLabel
 * methods map the category to a string returned by TextTranslator. None of these methods assigns a
 * field, so after construction they can be called in any order and any number of times.
 */
using System;
using UnityEngine;


namespace ReuseScroller
{
    /// <summary>
    /// Because of Serializable, Unity's serializers and inspector can persist the public instance
    /// fields; the static colors below belong to the type and are not part of a serialized item. As
    /// a struct, each assignment or list read hands out a copy, so setting check or playing on a
    /// copy leaves the stored element unchanged until the copy is written back.
    /// </summary>
    [Serializable]
    public struct VideoItem
    {
        /// <summary>
        /// Stored exactly as passed to the constructor with no null or empty check, so a null path
        /// stays null.
        /// </summary>
        public string path;
        public string name;
        /// <summary>
        /// Kept as text, so nothing in this struct parses, validates or orders items by it.
        /// </summary>
        public string time;

        /// <summary>
        /// The constructor always starts this at false; any later change happens only on the copy
        /// that is written to.
        /// </summary>
        public bool check;
        /// <summary>
        /// Taken as given with no range or uniqueness check, so negative or repeated values are
        /// kept.
        /// </summary>
        public int index;
        /// <summary>
        /// The only input of every GetPanelColor method: true selects crPanelSel and false selects
        /// crPanelNor.
        /// </summary>
        public bool playing;
        /// <summary>
        /// Drives every GetTypeColor and GetTypeLabel switch; a value outside INF, EVENT, PARK and
        /// USER takes each method's fallback return after the switch.
        /// </summary>
        public MediaCategory type;

        /// <summary>
        /// Static, so one copy is shared by every item and is set once when the type is
        /// initialized; alpha 255 makes it fully opaque. crInf is also the fallback color for any
        /// type outside the four handled cases. The field is not readonly, so assigning it would
        /// recolor every item at once.
        /// </summary>
        static Color32 crInf = new Color32(40, 131, 208, 255);
        static Color32 crEvent = new Color32(201, 88, 219, 255);
        static Color32 crPark = new Color32(229, 90, 90, 255);
        static Color32 crPEvent = new Color32(142, 126, 0, 255);
        static Color32 crUser = new Color32(95, 223, 60, 255);

        /// <summary>
        /// Declared as Color but initialized from Color32, so each byte becomes a float in 0..1
        /// once at type initialization (216 becomes 216/255, about 0.847). It is converted back to
        /// Color32 each time a GetPanelColor method returns it.
        /// </summary>
        static Color crPanelNor = new Color32(216, 240, 252, 255);
        /// <summary>
        /// Returned instead of crPanelNor whenever playing is true; it goes through the same
        /// Color-to-Color32 conversion on return.
        /// </summary>
        static Color crPanelSel = new Color32(237, 242, 108, 255);

        /// <summary>
        /// Parameters arrive in the order index, type, name, path, time, which differs from the
        /// field order. Because name, path and time are all strings, swapping them positionally
        /// compiles without error. All seven instance fields are assigned, and check and playing
        /// always start false.
        /// </summary>
        public VideoItem(int index, MediaCategory type, string name, string path, string time)
        {
            this.index = index;
            this.name = name;
            this.time = time;
            this.check = false;
            this.path = path;
            this.type = type;
            playing = false;
        }

        /// <summary>
        /// Each handled case returns at once; for example, type EVENT returns crEvent (201, 88,
        /// 219, 255). Any other value leaves the switch and gets crInf, the same color as INF.
        /// </summary>
        public Color32 GetTypeColor7()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// Gives the same mapping as GetTypeColor7 through its own switch, so editing one of these
        /// methods does not change the others.
        /// </summary>
        public Color32 GetTypeColor12()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// Color32 is a struct, so the caller gets a copy; changing the returned color does not
        /// alter the shared static field.
        /// </summary>
        public Color32 GetTypeColor10()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// With playing true the result is crPanelSel (237, 242, 108, 255); with playing false it
        /// is crPanelNor (216, 240, 252, 255), after the float round trip described at crPanelNor.
        /// </summary>
        public Color32 GetPanelColor21()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        /// <summary>
        /// For type PARK this traces to crPark (229, 90, 90, 255); for USER, to crUser (95, 223,
        /// 60, 255).
        /// </summary>
        public Color32 GetTypeColor2()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// Reads only type and the static colors, so repeated calls on the same item give the same
        /// result until type or a static color is reassigned.
        /// </summary>
        public Color32 GetTypeColor15()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetTypeColor13()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetTypeColor20()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// An unhandled type falls through to crInf, so it looks the same as an INF item when drawn
        /// with this color.
        /// </summary>
        public Color32 GetTypeColor6()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// Reads the playing flag of this copy; a copy taken before playing was set still returns
        /// crPanelNor.
        /// </summary>
        public Color32 GetPanelColor8()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor30()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor31()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        /// <summary>
        /// Same four-way switch with crInf as fallback; to add a category, each GetTypeColor method
        /// needs its own new case, or the category shows as crInf.
        /// </summary>
        public Color32 GetTypeColor16()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetTypeColor21()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetTypeColor22()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetTypeColor23()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetTypeColor14()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// A two-way choice with no dependence on type, so a playing item gets crPanelSel whatever
        /// its category.
        /// </summary>
        public Color32 GetPanelColor16()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetTypeColor24()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// Returns Color32 although crPanelNor and crPanelSel are stored as Color, so Unity's
        /// implicit Color-to-Color32 conversion runs on every call.
        /// </summary>
        public Color32 GetPanelColor3()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetTypeColor3()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetPanelColor28()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor4()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor33()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor5()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        /// <summary>
        /// Example: an item built with MediaCategory.USER returns crUser here, and crInf again if
        /// type is later changed to a value the switch does not list.
        /// </summary>
        public Color32 GetTypeColor19()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetPanelColor6()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        /// <summary>
        /// Example: after the constructor, playing is false, so a fresh item returns crPanelNor
        /// until a caller sets playing on the stored copy.
        /// </summary>
        public Color32 GetPanelColor18()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor17()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor2()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor12()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetTypeColor5()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetPanelColor13()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor35()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor10()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor23()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor26()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor11()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        /// <summary>
        /// Each branch returns straight from a static field, so the method allocates nothing.
        /// </summary>
        public Color32 GetTypeColor11()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetPanelColor19()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor9()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor20()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor15()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        /// <summary>
        /// An unlisted type reaches the return after the switch; nothing is logged or thrown for
        /// it.
        /// </summary>
        public Color32 GetTypeColor8()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetPanelColor34()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetTypeColor4()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// Like every GetPanelColor method, the result depends on playing alone and not on check or
        /// index.
        /// </summary>
        public Color32 GetPanelColor14()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetTypeColor9()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetPanelColor36()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        /// <summary>
        /// Mapping: INF to crInf, EVENT to crEvent, PARK to crPark, USER to crUser; everything else
        /// to crInf.
        /// </summary>
        public Color32 GetTypeColor1()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetTypeColor17()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        public Color32 GetTypeColor18()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return crInf;
                case MediaCategory.EVENT:
                    return crEvent;
                case MediaCategory.PARK:
                    return crPark;
                case MediaCategory.USER:
                    return crUser;
            }
            return crInf;
        }
        /// <summary>
        /// Example: playing true gives (237, 242, 108, 255), the selection color; false gives the
        /// normal panel color.
        /// </summary>
        public Color32 GetPanelColor1()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor7()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor22()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor24()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor25()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor32()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor27()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
        public Color32 GetPanelColor29()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }

        /// <summary>
        /// TextTranslator is called with a fresh literal on every call and nothing is cached, so
        /// the result is whatever TextTranslator returns at call time. The fallback passes the same
        /// key as the EVENT case, so an unhandled type gets EVENT's text.
        /// </summary>
        public string GetTypeLabel5()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("80");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("ToggleMid");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("\uc8fc\ucc28");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline(":max-fps");
            }
            return TextTranslator.TranslateEscapedNewline("ToggleMid");
        }
        /// <summary>
        /// The fallback key differs from all four case keys, so an unhandled type gets text
        /// distinct from every handled category's key.
        /// </summary>
        public string GetTypeLabel23()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("/");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("Image1");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("\uc120\ud0dd\ub41c \uc601\uc0c1\uc774 \uc5c6\uc2b5\ub2c8\ub2e4.");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("34");
            }
            return TextTranslator.TranslateEscapedNewline("Toggle1");
        }
        /// <summary>
        /// All five branches go through TranslateEscapedNewline with different keys.
        /// </summary>
        public string GetTypeLabel24()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("ToggleOff");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("/");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("TogglePark6");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("PanelMsgPW");
            }
            return TextTranslator.TranslateEscapedNewline("signature");
        }
        /// <summary>
        /// Only the four listed categories get their own key; every other type value takes the
        /// fallback key after the switch.
        /// </summary>
        public string GetTypeLabel12()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("Toggle5");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("\"{0}\":");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("DropSpeed");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("TextDate");
            }
            return TextTranslator.TranslateEscapedNewline(",");
        }
        /// <summary>
        /// Every branch, fallback included, uses TranslateEscapedNewline, so the returned text
        /// follows that one method's handling.
        /// </summary>
        public string GetTypeLabel2()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("PanelR");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("PanelPC");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("Panel");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("Toggle4");
            }
            return TextTranslator.TranslateEscapedNewline("bin");
        }
        /// <summary>
        /// Each category maps to its own key; the string is produced by TextTranslator on each
        /// call, not stored in the item.
        /// </summary>
        public string GetTypeLabel14()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("/");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("PanelMain");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("PanelTipEvent");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("TextUse");
            }
            return TextTranslator.TranslateEscapedNewline("8000");
        }
        /// <summary>
        /// Only the PARK branch goes through TranslateNewlineToComma; the other branches and the
        /// fallback use TranslateEscapedNewline, so PARK text is processed by a different method.
        /// </summary>
        public string GetTypeLabel6()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("/CONFIG/config.bin");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline(" ");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateNewlineToComma("CHANNELS=");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline(":videotoolbox");
            }
            return TextTranslator.TranslateEscapedNewline("\n");
        }
        /// <summary>
        /// Unlike the color methods, the fallback here does not reuse the INF key, so an unhandled
        /// type does not get INF's text.
        /// </summary>
        public string GetTypeLabel3()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("TextUse");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("TextYear");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("600");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("Image2");
            }
            return TextTranslator.TranslateEscapedNewline("enter");
        }
        /// <summary>
        /// The four cases and the fallback each pass a different key to TranslateEscapedNewline.
        /// </summary>
        public string GetTypeLabel7()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("youtu.be/");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("true");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("40");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("/");
            }
            return TextTranslator.TranslateEscapedNewline("ButtonLog");
        }
        /// <summary>
        /// Example: an item of type PARK returns TranslateEscapedNewline applied to the PARK
        /// literal; a type outside the four takes the fallback literal instead.
        /// </summary>
        public string GetTypeLabel15()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("(");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("5000");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("\uc6d4\uc694\uc77c");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("\ub2e8\uc704");
            }
            return TextTranslator.TranslateEscapedNewline("adaptive_fmts");
        }
        /// <summary>
        /// The four handled keys and the fallback key are all different, so each outcome can be
        /// told apart by its source key.
        /// </summary>
        public string GetTypeLabel8()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("1000");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("/");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("TextCal");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("Image1");
            }
            return TextTranslator.TranslateEscapedNewline("Image2");
        }
        /// <summary>
        /// The EVENT branch alone uses TranslateNewlineToComma; the others use
        /// TranslateEscapedNewline.
        /// </summary>
        public string GetTypeLabel10()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("ImageLine4");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateNewlineToComma("SceneSD");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("PlayType");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("ja");
            }
            return TextTranslator.TranslateEscapedNewline(" : ");
        }
        /// <summary>
        /// Reads only type, so two items of the same category always pass the same key.
        /// </summary>
        public string GetTypeLabel4()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("Image2");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("\uc2dc\uac04");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("ToggleAll");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("TextUse");
            }
            return TextTranslator.TranslateEscapedNewline("PanelRecordSize");
        }
        /// <summary>
        /// The PARK branch alone uses TranslateNewlineToComma; INF, EVENT, USER and the fallback
        /// use TranslateEscapedNewline.
        /// </summary>
        public string GetTypeLabel17()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("Image2");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("TDB.Load() Gps \ud30c\uc77c\uc774 \uc5c6\uc74c");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateNewlineToComma("ToggleMPH");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("InputPath");
            }
            return TextTranslator.TranslateEscapedNewline("ButtonLog");
        }
        /// <summary>
        /// The fallback passes the same key as INF, which matches the color methods falling back to
        /// crInf. An unhandled type therefore gets INF's color from those methods and INF's text
        /// from this one.
        /// </summary>
        public string GetTypeLabel22()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("\uc8fc\ud589");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("\uc774\ubca4\ud2b8");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("\uc8fc\ucc28");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("\uc218\ub3d9");
            }
            return TextTranslator.TranslateEscapedNewline("\uc8fc\ud589");
        }
        /// <summary>
        /// The EVENT branch alone uses TranslateNewlineToComma; the other three cases and the
        /// fallback use TranslateEscapedNewline.
        /// </summary>
        public string GetTypeLabel9()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline(",");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateNewlineToComma("+5:00");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("file:///");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("10");
            }
            return TextTranslator.TranslateEscapedNewline("TextMileage");
        }
        /// <summary>
        /// All branches use TranslateEscapedNewline, and the fallback key matches none of the four
        /// case keys.
        /// </summary>
        public string GetTypeLabel20()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("Ekaterinburg");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("TextDate");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("\ud69f\uc218");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("\" ");
            }
            return TextTranslator.TranslateEscapedNewline("125");
        }
        /// <summary>
        /// The INF branch alone uses TranslateNewlineToComma; EVENT, PARK, USER and the fallback
        /// use TranslateEscapedNewline.
        /// </summary>
        public string GetTypeLabel21()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateNewlineToComma("TextDate");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("}");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("Toggle (");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("\ub054");
            }
            return TextTranslator.TranslateEscapedNewline(")");
        }
        /// <summary>
        /// Each call does one switch on type and one TextTranslator call, so per-row cost depends
        /// on that translator method.
        /// </summary>
        public string GetTypeLabel16()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("900");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("DropLanguage");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline(":clock-jitter");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("PC Viewer : {0}");
            }
            return TextTranslator.TranslateEscapedNewline("Panel");
        }
        /// <summary>
        /// The handled categories all go through TranslateEscapedNewline; only the fallback for an
        /// unlisted type uses TranslateNewlineToComma.
        /// </summary>
        public string GetTypeLabel1()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("ImageMap");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("TextMonth");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("{");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("25");
            }
            return TextTranslator.TranslateNewlineToComma("PDFBitmap");
        }
        /// <summary>
        /// INF and EVENT pass the same key, so these two categories get identical text here while
        /// PARK and USER differ.
        /// </summary>
        public string GetTypeLabel13()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("Panel");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("Panel");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("PanelNormal");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("Image1");
            }
            return TextTranslator.TranslateEscapedNewline("\ud3c9\uade0 \uc18d\ub3c4");
        }
        /// <summary>
        /// Each of the four handled categories passes its own key to TranslateEscapedNewline.
        /// </summary>
        public string GetTypeLabel11()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("\\/");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("D2");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("ToggleAll");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("BOOKMARK");
            }
            return TextTranslator.TranslateEscapedNewline("");
        }
        /// <summary>
        /// Example: type USER takes the fourth case and returns that case's translated literal; a
        /// type value not listed goes to the final return.
        /// </summary>
        public string GetTypeLabel25()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("D2");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline("ToggleOff");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("OnPlayerSnapshotTaken: ");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("\uc77c\uc694\uc77c");
            }
            return TextTranslator.TranslateEscapedNewline("4");
        }
        /// <summary>
        /// Every branch goes through TranslateEscapedNewline, and the fallback key differs from
        /// each case key.
        /// </summary>
        public string GetTypeLabel18()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("TogglePark12");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline(":min-frames");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline("ToggleOff");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("PanelF");
            }
            return TextTranslator.TranslateEscapedNewline("120");
        }
        /// <summary>
        /// Like the other label methods, this changes no field; only the returned string depends on
        /// type.
        /// </summary>
        public string GetTypeLabel19()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("TextWeek");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateEscapedNewline(":videotoolbox");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateEscapedNewline(", '");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("TextCancelLog");
            }
            return TextTranslator.TranslateEscapedNewline("ToggleOff");
        }
    }
}
