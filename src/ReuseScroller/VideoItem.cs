using System;
using UnityEngine;


namespace ReuseScroller
{
    [Serializable]
    public struct VideoItem
    {
        public string path;
        public string name;
        public string time;

        public bool check;
        public int index;
        public bool playing;
        public MediaCategory type;

        static Color32 crInf = new Color32(40, 131, 208, 255);
        static Color32 crEvent = new Color32(201, 88, 219, 255);
        static Color32 crPark = new Color32(229, 90, 90, 255);
        static Color32 crPEvent = new Color32(142, 126, 0, 255);
        static Color32 crUser = new Color32(95, 223, 60, 255);

        static Color crPanelNor = new Color32(216, 240, 252, 255);
        static Color crPanelSel = new Color32(237, 242, 108, 255);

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
        public Color32 GetPanelColor21()
        {
            if (playing)
                return crPanelSel;
            return crPanelNor;
        }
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

        public string GetTypeLabel5()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateOneToOpenFile("80");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateTimeZone("ToggleMid");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateScriptedCommand("\uc8fc\ucc28");
                case MediaCategory.USER:
                    return TextTranslator.TranslateTextUse(":max-fps");
            }
            return TextTranslator.TranslateSlashEscape("ToggleMid");
        }
        public string GetTypeLabel23()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateFijiService("/");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslatePanelDash("Image1");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateTextUse("\uc120\ud0dd\ub41c \uc601\uc0c1\uc774 \uc5c6\uc2b5\ub2c8\ub2e4.");
                case MediaCategory.USER:
                    return TextTranslator.TranslateSubtitleFile("34");
            }
            return TextTranslator.TranslateLabelPath("Toggle1");
        }
        public string GetTypeLabel24()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslatePanelItemExtension("ToggleOff");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslatePanelDash("/");
                case MediaCategory.PARK:
                    return TextTranslator.TranslatePageBreak("TogglePark6");
                case MediaCategory.USER:
                    return TextTranslator.TranslateEscapedNewline("PanelMsgPW");
            }
            return TextTranslator.TranslatePageBreak("signature");
        }
        public string GetTypeLabel12()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateButtonClose("Toggle5");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateFrameDrop("\"{0}\":");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateLabelSnapshot("DropSpeed");
                case MediaCategory.USER:
                    return TextTranslator.TranslatePanelItemImage("TextDate");
            }
            return TextTranslator.TranslateImage1Panel(",");
        }
        public string GetTypeLabel2()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateTextUse("PanelR");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateBackButton("PanelPC");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateSlashEscape("Panel");
                case MediaCategory.USER:
                    return TextTranslator.TranslateTimezoneLabel("Toggle4");
            }
            return TextTranslator.TranslateZoomIn("bin");
        }
        public string GetTypeLabel14()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateButtonClose("/");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslatePageBreak("PanelMain");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateTimezoneLabel("PanelTipEvent");
                case MediaCategory.USER:
                    return TextTranslator.TranslateD2ToSixteenK("TextUse");
            }
            return TextTranslator.TranslateButtonClose("8000");
        }
        public string GetTypeLabel6()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateTimezoneLabel("/CONFIG/config.bin");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateStopLabel(" ");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateNewlineToComma("CHANNELS=");
                case MediaCategory.USER:
                    return TextTranslator.TranslateSToComma(":videotoolbox");
            }
            return TextTranslator.TranslateCrAverage("\n");
        }
        public string GetTypeLabel3()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateStopLabel("TextUse");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateLabelSnapshot("TextYear");
                case MediaCategory.PARK:
                    return TextTranslator.TranslatePanelItemExtension("600");
                case MediaCategory.USER:
                    return TextTranslator.TranslateTextUse("Image2");
            }
            return TextTranslator.TranslateLabelPath("enter");
        }
        public string GetTypeLabel7()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslatePanelItemImage("youtu.be/");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslatePanelItemImage("true");
                case MediaCategory.PARK:
                    return TextTranslator.TranslatePanelDash("40");
                case MediaCategory.USER:
                    return TextTranslator.TranslatePageBreak("/");
            }
            return TextTranslator.TranslateD2Desktop("ButtonLog");
        }
        public string GetTypeLabel15()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateTextUse("(");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateD2ToSixteenK("5000");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateSlashEscape("\uc6d4\uc694\uc77c");
                case MediaCategory.USER:
                    return TextTranslator.TranslateImage1Panel("\ub2e8\uc704");
            }
            return TextTranslator.TranslateD2Desktop("adaptive_fmts");
        }
        public string GetTypeLabel8()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateD2Desktop("1000");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateD2Number("/");
                case MediaCategory.PARK:
                    return TextTranslator.TranslatePageBreak("TextCal");
                case MediaCategory.USER:
                    return TextTranslator.TranslateStopLabel("Image1");
            }
            return TextTranslator.TranslateSelectFolder("Image2");
        }
        public string GetTypeLabel10()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateLabelPath("ImageLine4");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateNewlineToComma("SceneSD");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateSToComma("PlayType");
                case MediaCategory.USER:
                    return TextTranslator.TranslateSubtitleFile("ja");
            }
            return TextTranslator.TranslateFijiService(" : ");
        }
        public string GetTypeLabel4()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateImage1Panel("Image2");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateSelectFolder("\uc2dc\uac04");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateSelectFolder("ToggleAll");
                case MediaCategory.USER:
                    return TextTranslator.TranslateStopLabel("TextUse");
            }
            return TextTranslator.TranslateD2Desktop("PanelRecordSize");
        }
        public string GetTypeLabel17()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateD2Desktop("Image2");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateTextUse("TDB.Load() Gps \ud30c\uc77c\uc774 \uc5c6\uc74c");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateNewlineToComma("ToggleMPH");
                case MediaCategory.USER:
                    return TextTranslator.TranslateD2ToSixteenK("InputPath");
            }
            return TextTranslator.TranslateEscapedNewline("ButtonLog");
        }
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
        public string GetTypeLabel9()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateBackButton(",");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateNewlineToComma("+5:00");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateTimezoneLabel("file:///");
                case MediaCategory.USER:
                    return TextTranslator.TranslateTextUse("10");
            }
            return TextTranslator.TranslatePanelItemImage("TextMileage");
        }
        public string GetTypeLabel20()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateSubtitleFile("Ekaterinburg");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateTimezoneLabel("TextDate");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateZoomIn("\ud69f\uc218");
                case MediaCategory.USER:
                    return TextTranslator.TranslateMilesPanel("\" ");
            }
            return TextTranslator.TranslateScriptedCommand("125");
        }
        public string GetTypeLabel21()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateNewlineToComma("TextDate");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateD2Desktop("}");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateTimezoneLabel("Toggle (");
                case MediaCategory.USER:
                    return TextTranslator.TranslatePageBreak("\ub054");
            }
            return TextTranslator.TranslateTimeZone(")");
        }
        public string GetTypeLabel16()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateOneToOpenFile("900");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateOneToOpenFile("DropLanguage");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateMilesPanel(":clock-jitter");
                case MediaCategory.USER:
                    return TextTranslator.TranslatePanelItemImage("PC Viewer : {0}");
            }
            return TextTranslator.TranslateD2ToSixteenK("Panel");
        }
        public string GetTypeLabel1()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateSToComma("ImageMap");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateImage1Panel("TextMonth");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateLabelSnapshot("{");
                case MediaCategory.USER:
                    return TextTranslator.TranslateFijiService("25");
            }
            return TextTranslator.TranslateNewlineToComma("PDFBitmap");
        }
        public string GetTypeLabel13()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateD2ToSixteenK("Panel");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateFijiService("Panel");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateButtonClose("PanelNormal");
                case MediaCategory.USER:
                    return TextTranslator.TranslateTimeZone("Image1");
            }
            return TextTranslator.TranslatePanelItemImage("\ud3c9\uade0 \uc18d\ub3c4");
        }
        public string GetTypeLabel11()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateMilesPanel("\\/");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateBackButton("D2");
                case MediaCategory.PARK:
                    return TextTranslator.TranslatePanelItemImage("ToggleAll");
                case MediaCategory.USER:
                    return TextTranslator.TranslateZoomIn("BOOKMARK");
            }
            return TextTranslator.TranslateD2ToSixteenK("");
        }
        public string GetTypeLabel25()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateIdLog("D2");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateSubtitleFile("ToggleOff");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateD2ToSixteenK("OnPlayerSnapshotTaken: ");
                case MediaCategory.USER:
                    return TextTranslator.TranslatePanelDash("\uc77c\uc694\uc77c");
            }
            return TextTranslator.TranslateMilesPanel("4");
        }
        public string GetTypeLabel18()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateEscapedNewline("TogglePark12");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateMilesPanel(":min-frames");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateSToComma("ToggleOff");
                case MediaCategory.USER:
                    return TextTranslator.TranslateStopLabel("PanelF");
            }
            return TextTranslator.TranslateImage1Panel("120");
        }
        public string GetTypeLabel19()
        {
            switch (type)
            {
                case MediaCategory.INF:
                    return TextTranslator.TranslateLabelSnapshot("TextWeek");
                case MediaCategory.EVENT:
                    return TextTranslator.TranslateTextUse(":videotoolbox");
                case MediaCategory.PARK:
                    return TextTranslator.TranslateSToComma(", '");
                case MediaCategory.USER:
                    return TextTranslator.TranslatePanelItemImage("TextCancelLog");
            }
            return TextTranslator.TranslateSlashEscape("ToggleOff");
        }
    }
}
