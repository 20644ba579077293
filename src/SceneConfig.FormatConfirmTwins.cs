/*
 * Holds confirmation handlers that, given true, run a fixed sequence of SceneMain path calls,
 * reset the saved configuration and switch to another scene. Every handler runs its steps in the
 * same order: a preparatory call (PreSDCardFormat or ResetAndReload), seven removals (DeletePath
 * or DeleteDirectoryContents), five creations (EnsureDirectory, EnsureDirectory2 or CreatePath),
 * one ConfigManager reset, Release, and finally SceneManager.LoadScene. Each path is KeyPrefix
 * with a literal appended, so that shared prefix decides where every call lands. A false argument
 * makes any handler return at once with no effect, and nothing here catches exceptions, so a
 * failing call stops the rest of its sequence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class SceneConfig : MonoBehaviour
{
    private sealed partial class SceneActions
    {
        /// <summary>
        /// Runs the whole sequence only when confirmed is true. With false, the body is skipped, so
        /// no path is touched, no config is saved and the scene does not change.
        /// </summary>
        internal void ConfirmReset(bool confirmed)
        {
            if (confirmed)
            {
                // PreSDCardFormat runs before any removal, so whatever it sets up is already done
                // when the seven delete calls below start.
                SceneMain.GetSharedInstance().PreSDCardFormat();
                // Each key is plain concatenation with no separator. If KeyPrefix has length n,
                // the key is exactly n characters of prefix followed by the literal. Changing
                // KeyPrefix therefore moves every delete and create in this handler at once.
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "Toggle3");
                // This key goes to DeletePath here and to EnsureDirectory again below. Because
                // every removal comes before every creation, the create call is the last to act on
                // it. Reordering the two groups would make the delete the final call on that key.
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + ")");
                // Calls go through four different SceneMain accessors (Instance, GetInstance,
                // GetInstance2, GetSharedInstance). When editing, keep each call on the accessor
                // it already uses, since this code does not show whether they return the same
                // object.
                SceneMain.Instance().DeletePath(KeyPrefix + "Panel");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "D2");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "Panel");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "ImageArrow");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "Text");
                // Creation starts only after all seven removals have returned.
                SceneMain.Instance().EnsureDirectory2(KeyPrefix + "Caiguna");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "PanelF");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + ")");
                SceneMain.GetInstance().EnsureDirectory(KeyPrefix + "ImagePlay");
                SceneMain.GetSharedInstance().EnsureDirectory(KeyPrefix + "[LoadLibrary] Can't load '{0}' library");
                // The config reset runs after every path call and before Release, so it executes
                // while SceneMain has not yet been released.
                ConfigManager.ResetAndSaveConfigThird();
                // Release comes after the save and before the scene change. If any earlier call
                // throws, Release and the scene load are never reached.
                SceneMain.Instance().Release();
                // In its default single mode, SceneManager.LoadScene replaces the open scenes, and
                // the switch takes effect on a later frame. Placing it last lets the rest of this
                // method finish first. The name must be in the build's scene list, or Unity logs
                // an error and stays in the current scene.
                SceneManager.LoadScene("15000");
            }
        }

        /// <summary>
        /// Same step order as ConfirmReset, but it opens with ResetAndReload instead of
        /// PreSDCardFormat and mixes DeleteDirectoryContents with DeletePath among its removals.
        /// </summary>
        internal void ConfirmPasswordEntry(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetSharedInstance().ResetAndReload();
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "+7:00");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "120");
                // DeleteDirectoryContents and DeletePath are distinct SceneMain methods. Swapping
                // one for the other on a key changes which operation runs on it.
                SceneMain.GetInstance().DeleteDirectoryContents(KeyPrefix + ",");
                SceneMain.GetInstance().DeleteDirectoryContents(KeyPrefix + " : ");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "txt");
                SceneMain.Instance().DeletePath(KeyPrefix + ":rtsp-tcp");
                SceneMain.Instance().DeletePath(KeyPrefix + "화요일");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "600");
                SceneMain.Instance().EnsureDirectory2(KeyPrefix + "exportSetPlaybackRate");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "ToggleVolt3");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "signature");
                SceneMain.GetSharedInstance().EnsureDirectory2(KeyPrefix + "PanelEdit");
                // This handler uses ResetAndSaveConfigThird; others use ResetAndSaveConfigAlias or
                // ResetAndSaveConfig. When copying a handler, carry its reset variant with it.
                ConfigManager.ResetAndSaveConfigThird();
                // Release here goes through GetInstance2, not Instance as in ConfirmReset.
                SceneMain.GetInstance2().Release();
                SceneManager.LoadScene("비밀번호가 입력되지 않았습니다.");
            }
        }

        /// <summary>
        /// Opens with PreSDCardFormat and ends with ResetAndSaveConfigAlias rather than the Third
        /// variant.
        /// </summary>
        internal void ConfirmParkWeek(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.Instance().PreSDCardFormat();
                SceneMain.GetInstance().DeleteDirectoryContents(KeyPrefix + "PanelPark");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "Toggle1");
                SceneMain.GetSharedInstance().DeleteDirectoryContents(KeyPrefix + "ButtonRecord");
                SceneMain.Instance().DeleteDirectoryContents(KeyPrefix + " ");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "수요일");
                SceneMain.GetInstance().DeleteDirectoryContents(KeyPrefix + "Eastern Time");
                // Long literals are appended exactly like short ones. The key is the prefix
                // followed by every character of the literal, slashes included, with nothing
                // trimmed or inserted.
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "unitydirectionkit/universalmediaplayer/exoplayer/MediaPlayerExo");
                SceneMain.GetInstance().EnsureDirectory2(KeyPrefix + "Panel");
                SceneMain.GetSharedInstance().EnsureDirectory2(KeyPrefix + "TextTitle");
                SceneMain.Instance().EnsureDirectory2(KeyPrefix + "SliderVolume");
                // The placeholder text is only concatenated, never passed to string.Format. The
                // braces and the newline escape stay in the key as written, the escape becoming
                // one line-feed character.
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "{0:F2} ({1})\n{2:F2} ({3})");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "PanelFront");
                // ResetAndSaveConfigAlias is the reset used here, after all path calls.
                ConfigManager.ResetAndSaveConfigAlias();
                SceneMain.Instance().Release();
                SceneManager.LoadScene("TextWeek");
            }
        }

        /// <summary>
        /// Opens with ResetAndReload on Instance, then makes four DeletePath and three
        /// DeleteDirectoryContents calls before its five creations.
        /// </summary>
        internal void ConfirmSelectionClear(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.Instance().ResetAndReload();
                SceneMain.GetSharedInstance().DeleteDirectoryContents(KeyPrefix + "exportPause");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "MySaveFile");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "TextSpeed");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "선택된 영상이 없습니다.");
                SceneMain.Instance().DeleteDirectoryContents(KeyPrefix + "TextPlayUnit");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "CODEC=");
                // This literal is plain text in the key; nothing here compiles or matches it as a
                // pattern. Each doubled backslash in source is one backslash in the string, so \\b
                // contributes the two characters backslash and b.
                SceneMain.GetInstance().DeletePath(KeyPrefix + "{0}:\\bfunction\\b\\([a],b\\).(\\breturn\\b)?.?\\w+\\.");
                SceneMain.GetInstance().EnsureDirectory2(KeyPrefix + "DropMinute");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "true");
                // This is the same KeyPrefix-plus-literal key that ConfirmReset passes to
                // DeletePath. The two handlers make opposite calls on it, so which one ran last
                // decides the final call on that key.
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "Toggle3");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "ButtonNext");
                SceneMain.Instance().EnsureDirectory2(KeyPrefix + "$1");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.Instance().Release();
                SceneManager.LoadScene("PanelTop");
            }
        }

        /// <summary>
        /// Follows the shared order with ResetAndReload first. Its last creation uses CreatePath,
        /// the third creation method besides the two EnsureDirectory variants.
        /// </summary>
        internal void ConfirmInitialize(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetInstance().ResetAndReload();
                // The literal is appended after KeyPrefix, so even a scheme-like string ends up
                // inside the key rather than replacing the prefix.
                SceneMain.GetSharedInstance().DeleteDirectoryContents(KeyPrefix + "file:///");
                SceneMain.Instance().DeletePath(KeyPrefix + ":");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "상시 충격 이벤트");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "PanelItem");
                SceneMain.Instance().DeletePath(KeyPrefix + " (Paused)");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "0 of 0");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "PanelLeft");
                SceneMain.Instance().EnsureDirectory2(KeyPrefix + "유효한 형식의 파일이 아닙니다.");
                SceneMain.GetSharedInstance().EnsureDirectory(KeyPrefix + "+0:00");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "초기화를 완료하였습니다.");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "Track 2");
                SceneMain.Instance().CreatePath(KeyPrefix + "TextUse");
                ConfigManager.ResetAndSaveConfigThird();
                // Release here goes through GetSharedInstance.
                SceneMain.GetSharedInstance().Release();
                SceneManager.LoadScene("(");
            }
        }

        /// <summary>
        /// Opens with PreSDCardFormat. Four of its removals are DeleteDirectoryContents and three
        /// are DeletePath; three of its five creations use CreatePath.
        /// </summary>
        internal void ConfirmYearSettings(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.Instance().PreSDCardFormat();
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "TextYear");
                SceneMain.GetSharedInstance().DeleteDirectoryContents(KeyPrefix + "_BorderUWidth");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "yes");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "PanelR");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "/INF");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "ButtonTime");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "(");
                // This handler only creates this key and never deletes it, so no removal earlier
                // in the method acts on it.
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "화요일");
                SceneMain.GetInstance2().CreatePath(KeyPrefix + " : ");
                SceneMain.GetInstance2().CreatePath(KeyPrefix + "TextUse");
                SceneMain.GetSharedInstance().EnsureDirectory2(KeyPrefix + "Panel");
                SceneMain.GetInstance().CreatePath(KeyPrefix + "ToggleMileage");
                // The reset runs only after the last CreatePath returns.
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.Instance().Release();
                SceneManager.LoadScene("Dropdown List");
            }
        }

        /// <summary>
        /// Opens with ResetAndReload and uses ResetAndSaveConfigAlias near the end.
        /// </summary>
        internal void ConfirmViewerInfo(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetSharedInstance().ResetAndReload();
                SceneMain.Instance().DeleteDirectoryContents(KeyPrefix + "TextTotalTime");
                SceneMain.Instance().DeletePath(KeyPrefix + "--android-display-chroma");
                // The Panel key goes to DeletePath here, to DeleteDirectoryContents three lines
                // later and to EnsureDirectory further down. With both removals ahead of the
                // create, EnsureDirectory is the last call on that key.
                SceneMain.Instance().DeletePath(KeyPrefix + "Panel");
                SceneMain.Instance().DeletePath(KeyPrefix + "PanelFront");
                SceneMain.Instance().DeleteDirectoryContents(KeyPrefix + "PanelSave");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "Panel");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "/Volumes");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "Toggle1");
                SceneMain.GetInstance().EnsureDirectory(KeyPrefix + "Panel");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "저장을 실패하였습니다.");
                SceneMain.GetInstance().EnsureDirectory2(KeyPrefix + "ToggleVolt1");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "ButtonEvent");
                ConfigManager.ResetAndSaveConfigAlias();
                SceneMain.GetSharedInstance().Release();
                // The scene name contains placeholders and a newline and is passed unformatted.
                // LoadScene compares it with the build's scene names exactly as written.
                SceneManager.LoadScene("PC Viewer : {0}\nFirmware : {1}");
            }
        }

        /// <summary>
        /// Calls PreSDCardFormat through GetInstance2. Three of its five creations use CreatePath.
        /// </summary>
        internal void ConfirmTimeZone(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetInstance2().PreSDCardFormat();
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "PanelFront");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "ButtonRecord");
                SceneMain.GetSharedInstance().DeleteDirectoryContents(KeyPrefix + "+11:00");
                SceneMain.GetInstance().DeleteDirectoryContents(KeyPrefix + "단위");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "PanelPark");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "Label");
                // Image1 is deleted here through GetInstance and ensured two lines later through
                // Instance, which keeps delete-before-create for this key.
                SceneMain.GetInstance().DeletePath(KeyPrefix + "Image1");
                SceneMain.GetInstance2().CreatePath(KeyPrefix + "0");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "Image1");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "분");
                // CreatePath and EnsureDirectory are separate methods; which one a key receives
                // stays as written per handler.
                SceneMain.GetSharedInstance().CreatePath(KeyPrefix + "화요일");
                SceneMain.GetSharedInstance().CreatePath(KeyPrefix + "파일을 저장할 수 없습니다.");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.GetSharedInstance().Release();
                // The name is a plain literal passed straight to LoadScene; it is not built from
                // KeyPrefix.
                SceneManager.LoadScene(".AVI");
            }
        }

        /// <summary>
        /// Opens with ResetAndReload and mixes DeletePath with DeleteDirectoryContents among its
        /// removals.
        /// </summary>
        internal void ConfirmPlayerPause(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.Instance().ResetAndReload();
                SceneMain.GetInstance().DeletePath(KeyPrefix + "OnPlayerPaused");
                SceneMain.Instance().DeleteDirectoryContents(KeyPrefix + "5000");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "00:00");
                SceneMain.Instance().DeletePath(KeyPrefix + "PDFBookmark");
                SceneMain.GetInstance().DeleteDirectoryContents(KeyPrefix + "?");
                // PanelRecordSize goes to DeletePath here and to EnsureDirectory as the first
                // creation right after, so the create is the last call on it.
                SceneMain.Instance().DeletePath(KeyPrefix + "PanelRecordSize");
                SceneMain.Instance().DeletePath(KeyPrefix + "MediaPlayerFront");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "PanelRecordSize");
                SceneMain.Instance().CreatePath(KeyPrefix + "200");
                SceneMain.Instance().CreatePath(KeyPrefix + "Label");
                SceneMain.GetSharedInstance().EnsureDirectory2(KeyPrefix + "Image2");
                SceneMain.GetInstance2().CreatePath(KeyPrefix + "PanelFront");
                ConfigManager.ResetAndSaveConfigThird();
                // Release here goes through GetInstance.
                SceneMain.GetInstance().Release();
                SceneManager.LoadScene("/");
            }
        }

        /// <summary>
        /// Opens with ResetAndReload. Four of its five creations use CreatePath.
        /// </summary>
        internal void ConfirmGpsPanel(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.Instance().ResetAndReload();
                SceneMain.GetInstance().DeletePath(KeyPrefix + "dxva2");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "$1");
                SceneMain.GetInstance().DeleteDirectoryContents(KeyPrefix + "TextUse");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "ToggleSpeed");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "DropSystemLanguage");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "=");
                SceneMain.Instance().DeletePath(KeyPrefix + "Caracas");
                SceneMain.Instance().CreatePath(KeyPrefix + "월요일");
                SceneMain.GetInstance().CreatePath(KeyPrefix + "Image1");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + " : ");
                SceneMain.Instance().CreatePath(KeyPrefix + "PDFDocument");
                // The tab escape appends a single tab character, so this key is one character
                // longer than KeyPrefix.
                SceneMain.GetInstance2().CreatePath(KeyPrefix + "\t");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.Instance().Release();
                SceneManager.LoadScene("PanelGps");
            }
        }

        /// <summary>
        /// Opens with PreSDCardFormat and ends with ResetAndSaveConfigAlias. The Image2 key is
        /// passed to DeletePath twice.
        /// </summary>
        internal void ConfirmAudioTrack(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.Instance().PreSDCardFormat();
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "Label");
                SceneMain.Instance().DeletePath(KeyPrefix + "Image2");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "4000");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "TogglePark6");
                // This is the second DeletePath on the same key, after the call through Instance.
                // This handler does not check the first call's outcome before repeating it.
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "Image2");
                SceneMain.Instance().DeletePath(KeyPrefix + "TextUse");
                SceneMain.Instance().DeletePath(KeyPrefix + "Native library problem: can't set new audio track");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "TextDate");
                SceneMain.GetInstance().EnsureDirectory(KeyPrefix + "Assets");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "_2.");
                SceneMain.GetInstance().EnsureDirectory(KeyPrefix + "GMT");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "파일이 없습니다.");
                ConfigManager.ResetAndSaveConfigAlias();
                SceneMain.GetInstance2().Release();
                SceneManager.LoadScene("500");
            }
        }

        /// <summary>
        /// Calls PreSDCardFormat through GetInstance, then six DeletePath calls and one
        /// DeleteDirectoryContents.
        /// </summary>
        internal void ConfirmDrivingSearch(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetInstance().PreSDCardFormat();
                SceneMain.Instance().DeletePath(KeyPrefix + "TextUnselectLog");
                SceneMain.Instance().DeletePath(KeyPrefix + "Search Results Count: ");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "$1");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "-");
                SceneMain.Instance().DeleteDirectoryContents(KeyPrefix + "Sound Files");
                // Because the string is only concatenated, the doubled braces are not format
                // escapes here. Both braces stay doubled in the key.
                SceneMain.Instance().DeletePath(KeyPrefix + "(?!h\\.){0}=function\\(\\w+\\)\\{{(.*?)\\}}");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "www.youtube");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "ButtonBack");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "/CONFIG/config.bin");
                SceneMain.GetSharedInstance().CreatePath(KeyPrefix + "/");
                // The newline escape yields a key of KeyPrefix followed by one line-feed
                // character.
                SceneMain.Instance().CreatePath(KeyPrefix + "\n");
                SceneMain.GetSharedInstance().EnsureDirectory2(KeyPrefix + "\\w+(?:.|\\[)(\\\"?\\w+(?:\\\")?)\\]?\\(");
                ConfigManager.ResetAndSaveConfigAlias();
                SceneMain.GetInstance().Release();
                SceneManager.LoadScene("주행");
            }
        }

        /// <summary>
        /// Opens with ResetAndReload through GetInstance2. All seven of its removals are
        /// DeletePath.
        /// </summary>
        internal void ConfirmExportTime(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetInstance2().ResetAndReload();
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "true");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "https:");
                // The \0 escape appends one null character, giving a key of length
                // KeyPrefix.Length + 1.
                SceneMain.Instance().DeletePath(KeyPrefix + "\0");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "D2");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + " ");
                SceneMain.Instance().DeletePath(KeyPrefix + "/front.jpg");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "PanelQuality");
                SceneMain.GetInstance().CreatePath(KeyPrefix + "화요일");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "TextUse");
                SceneMain.GetSharedInstance().CreatePath(KeyPrefix + "WIDTH=");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "Image1");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + ", ");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.Instance().Release();
                SceneManager.LoadScene("exportSetTime");
            }
        }

        /// <summary>
        /// Calls PreSDCardFormat through Instance, then makes six DeletePath calls and one
        /// DeleteDirectoryContents, followed by two CreatePath and three EnsureDirectory-style
        /// calls.
        /// </summary>
        internal void ConfirmGpsNext(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.Instance().PreSDCardFormat();
                SceneMain.Instance().DeletePath(KeyPrefix + "Toggle1");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "ButtonNextGps");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "ButtonLog");
                SceneMain.Instance().DeletePath(KeyPrefix + "[");
                // Panel has its contents removed here and is passed to EnsureDirectory2 as the
                // final creation, after every removal.
                SceneMain.Instance().DeleteDirectoryContents(KeyPrefix + "Panel");
                SceneMain.Instance().DeletePath(KeyPrefix + ")");
                SceneMain.Instance().DeletePath(KeyPrefix + "20");
                SceneMain.GetInstance().CreatePath(KeyPrefix + "Label");
                SceneMain.GetSharedInstance().EnsureDirectory(KeyPrefix + "PDFAction");
                SceneMain.GetInstance2().CreatePath(KeyPrefix + "20000");
                SceneMain.GetInstance().EnsureDirectory(KeyPrefix + "Content");
                SceneMain.Instance().EnsureDirectory2(KeyPrefix + "Panel");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.GetInstance().Release();
                SceneManager.LoadScene(" : ");
            }
        }

        /// <summary>
        /// One of two handlers, with ConfirmDeleteVideos, that call plain ResetAndSaveConfig
        /// instead of the Third or Alias variant.
        /// </summary>
        internal void ConfirmSettingsSave(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetSharedInstance().ResetAndReload();
                SceneMain.Instance().DeletePath(KeyPrefix + "Image1");
                SceneMain.GetSharedInstance().DeleteDirectoryContents(KeyPrefix + "ToggleMid");
                SceneMain.Instance().DeletePath(KeyPrefix + "F1");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "ButtonRear");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "Panel");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "User-Agent");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "TextDeleteLog");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + "LD_LIBRARY_PATH");
                SceneMain.GetInstance().EnsureDirectory2(KeyPrefix + "PanelItem");
                SceneMain.GetSharedInstance().EnsureDirectory2(KeyPrefix + "설정");
                SceneMain.GetSharedInstance().CreatePath(KeyPrefix + "vaapi");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "SaveVideoPath");
                // The plain reset variant runs here, still after all path calls and before
                // Release.
                ConfigManager.ResetAndSaveConfig();
                SceneMain.Instance().Release();
                SceneManager.LoadScene(", ");
            }
        }

        /// <summary>
        /// Calls PreSDCardFormat through GetInstance. The scene it loads has the same literal as
        /// the key it passes to CreatePath just before.
        /// </summary>
        internal void ConfirmTextUse(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetInstance().PreSDCardFormat();
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "ButtonPlay");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "?");
                // The placeholder text is concatenated unformatted, so its braces and newline stay
                // in the key.
                SceneMain.GetInstance().DeleteDirectoryContents(KeyPrefix + "{0} ({1})\n{2} ({3})");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "ButtonPrevGps");
                SceneMain.Instance().DeletePath(KeyPrefix + "ToggleOff");
                SceneMain.Instance().DeletePath(KeyPrefix + "Image1");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "Eastern Time");
                SceneMain.Instance().EnsureDirectory2(KeyPrefix + "Toggle3");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "_INF_2.AVI");
                SceneMain.Instance().CreatePath(KeyPrefix + "Pause");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + " : ");
                // This is the last creation, so it runs after every removal in the handler.
                SceneMain.GetSharedInstance().CreatePath(KeyPrefix + "TextUse");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.GetInstance2().Release();
                SceneManager.LoadScene("TextUse");
            }
        }

        /// <summary>
        /// Opens with PreSDCardFormat, makes six DeletePath calls and one DeleteDirectoryContents,
        /// and uses plain ResetAndSaveConfig.
        /// </summary>
        internal void ConfirmDeleteVideos(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetInstance().PreSDCardFormat();
                SceneMain.GetInstance().DeletePath(KeyPrefix + "Panel");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "RV16");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "ToggleEvent");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "Image1");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "fallback_host");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "/EVENT");
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "선택한 영상들을 삭제하시겠습니까?");
                SceneMain.GetSharedInstance().EnsureDirectory(KeyPrefix + "-1:00");
                SceneMain.Instance().CreatePath(KeyPrefix + "UniversalMediaPlayer");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "Image2");
                SceneMain.GetInstance2().EnsureDirectory(KeyPrefix + "(");
                // CreatePath receives the literal after KeyPrefix like every other key; its
                // wording has no effect on the call.
                SceneMain.Instance().CreatePath(KeyPrefix + "Can't create new libVLC object instance");
                ConfigManager.ResetAndSaveConfig();
                SceneMain.GetInstance().Release();
                // The scene switch is queued last, after Release through GetInstance.
                SceneManager.LoadScene("ButtonRecord");
            }
        }

        /// <summary>
        /// Calls PreSDCardFormat through GetSharedInstance. Label has its contents removed and
        /// later goes to CreatePath.
        /// </summary>
        internal void ConfirmMediaPlayer(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetSharedInstance().PreSDCardFormat();
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "4");
                // The escaped quotes become real quote characters in the key, one at each end of
                // the literal.
                SceneMain.GetSharedInstance().DeletePath(KeyPrefix + "\"INFINITY\"");
                SceneMain.GetInstance2().DeleteDirectoryContents(KeyPrefix + "Label");
                SceneMain.GetInstance().DeletePath(KeyPrefix + "Page count: ");
                SceneMain.Instance().DeletePath(KeyPrefix + "ToggleVolt4");
                SceneMain.GetInstance2().DeletePath(KeyPrefix + "PanelRecordSize");
                SceneMain.Instance().DeletePath(KeyPrefix + "Panel");
                SceneMain.GetSharedInstance().EnsureDirectory(KeyPrefix + "PanelF");
                SceneMain.GetInstance2().EnsureDirectory2(KeyPrefix + ":network-caching");
                // This CreatePath on Label follows its DeleteDirectoryContents call above, so
                // creation is the last call on that key.
                SceneMain.Instance().CreatePath(KeyPrefix + "Label");
                SceneMain.Instance().EnsureDirectory(KeyPrefix + "/");
                SceneMain.GetInstance().CreatePath(KeyPrefix + "ButtonUnitKm");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.Instance().Release();
                // This is the final step, reached only if every earlier call returned without
                // throwing.
                SceneManager.LoadScene("UniversalMediaPlayer");
            }
        }
    }
}
