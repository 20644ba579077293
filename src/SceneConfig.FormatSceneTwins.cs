/*
 * Seven confirmation callbacks on the nested SceneActions class reset stored data and settings and
 * then switch to another Unity scene. Each acts only when passed true: it first runs a preparation
 * call on a SceneMain instance, then removes a fixed set of paths built from KeyPrefix, creates
 * another set, resets and saves configuration through ConfigManager, calls Release and finally
 * loads its named scene. The methods share no state beyond KeyPrefix and the objects returned by
 * the static SceneMain getters and ConfigManager. The order inside each method matters, because
 * the scene switch must come last. DriveSlot, at the end, pairs a view object with a DRIVE value.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class SceneConfig : MonoBehaviour
{
    private sealed partial class SceneActions
    {
        /// <summary>
        /// Receives the answer of a confirmation prompt; false leaves storage, configuration and
        /// the current scene untouched, while true runs the full reset and opens the
        /// "PanelSaveShot" scene.
        /// </summary>
        internal void LoadSaveShotScene(bool confirmed)
        {
            if (confirmed)
            {
                // PreSDCardFormat runs before any path is touched; four of the seven methods start
                // this way, while the other three start with ResetAndReload instead.
                SceneMain.GetInstance2().PreSDCardFormat();
                // Every path is KeyPrefix concatenated directly with a literal, so a KeyPrefix
                // without a trailing separator joins straight onto the literal text.
                SceneMain.GetSharedInstance().DeletePath(this.KeyPrefix + "\x22NEGINFINITY\x22");
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "Label");
                SceneMain.Instance().DeletePath(this.KeyPrefix + "ImageArrow");
                SceneMain.GetSharedInstance().DeletePath(this.KeyPrefix + "/");
                // These entries go through DeleteDirectoryContents rather than DeletePath; which
                // of the two calls a literal is passed to is fixed per entry in each method's
                // list.
                SceneMain.Instance().DeleteDirectoryContents(this.KeyPrefix + "7");
                SceneMain.Instance().DeleteDirectoryContents(this.KeyPrefix + "PDFSearchHandle");
                SceneMain.GetInstance2().DeleteDirectoryContents(this.KeyPrefix + "[YouTubeVideo.Decrypt] jsPlayer request is failed: {0}");
                // All creation steps follow all deletions, so a literal that appears in both lists
                // ends up recreated; EnsureDirectory, EnsureDirectory2 and CreatePath are mixed
                // from entry to entry.
                SceneMain.Instance().EnsureDirectory(this.KeyPrefix + "Text");
                SceneMain.GetSharedInstance().EnsureDirectory2(this.KeyPrefix + "40");
                SceneMain.GetInstance().EnsureDirectory(this.KeyPrefix + "ToggleMPH");
                SceneMain.GetInstance2().EnsureDirectory2(this.KeyPrefix + "Panel");
                SceneMain.Instance().CreatePath(this.KeyPrefix + "ToggleVolt5");
                // Configuration is reset and saved only after the path layout has been rebuilt,
                // and before Release and the scene switch.
                ConfigManager.ResetAndSaveConfigThird();
                // Release is called on a SceneMain instance just before leaving the scene; which
                // getter supplies that instance varies from method to method.
                SceneMain.GetInstance().Release();
                // SceneManager.LoadScene with only a name replaces the loaded scenes, and Unity
                // completes the load in a later frame, so it stays the final step.
                SceneManager.LoadScene("PanelSaveShot");
            }
        }

        /// <summary>
        /// Same sequence as LoadSaveShotScene, with its own path lists, ending in the "ButtonLog"
        /// scene.
        /// </summary>
        internal void LoadButtonLogScene(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.Instance().PreSDCardFormat();
                SceneMain.Instance().DeletePath(this.KeyPrefix + "false");
                SceneMain.GetSharedInstance().DeletePath(this.KeyPrefix + "USER");
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "PanelItem");
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "Win");
                SceneMain.Instance().DeleteDirectoryContents(this.KeyPrefix + "TextYear");
                // "PanelItem" is deleted a second time here, through a different getter than the
                // earlier call.
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "PanelItem");
                SceneMain.GetSharedInstance().DeletePath(this.KeyPrefix + "\\(\\w+,(\\d+)\\)");
                SceneMain.GetInstance2().CreatePath(this.KeyPrefix + "InstallDir");
                SceneMain.GetInstance2().CreatePath(this.KeyPrefix + "libvlccore");
                SceneMain.GetInstance2().CreatePath(this.KeyPrefix + "+7:00");
                SceneMain.GetSharedInstance().CreatePath(this.KeyPrefix + "ButtonLog");
                // "false" was deleted at the start of this method and is created again here, so
                // after a confirmed call that path exists.
                SceneMain.GetInstance2().CreatePath(this.KeyPrefix + "false");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.GetInstance2().Release();
                SceneManager.LoadScene("ButtonLog");
            }
        }

        /// <summary>
        /// Begins with ResetAndReload instead of PreSDCardFormat, then keeps the same delete,
        /// create, save, release and load order, ending in "ToggleOff".
        /// </summary>
        internal void LoadToggleOffScene(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetSharedInstance().ResetAndReload();
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "InputPath");
                SceneMain.Instance().DeletePath(this.KeyPrefix + "fixed-size-width");
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "Toggle1");
                SceneMain.GetSharedInstance().DeleteDirectoryContents(this.KeyPrefix + " not found");
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "후방");
                SceneMain.Instance().DeletePath(this.KeyPrefix + "TextUse");
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "ToggleMute");
                SceneMain.GetInstance2().EnsureDirectory2(this.KeyPrefix + "player-type");
                SceneMain.Instance().EnsureDirectory2(this.KeyPrefix + "Panel");
                SceneMain.GetSharedInstance().EnsureDirectory2(this.KeyPrefix + "Km/h");
                SceneMain.GetSharedInstance().CreatePath(this.KeyPrefix + "주차녹화 시간");
                SceneMain.GetInstance().EnsureDirectory(this.KeyPrefix + "Toggle5");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.Instance().Release();
                SceneManager.LoadScene("ToggleOff");
            }
        }

        internal void LoadFileRootScene(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetSharedInstance().ResetAndReload();
                SceneMain.GetSharedInstance().DeleteDirectoryContents(this.KeyPrefix + "ImageArrow");
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "/");
                SceneMain.GetInstance().DeleteDirectoryContents(this.KeyPrefix + "목요일");
                SceneMain.Instance().DeletePath(this.KeyPrefix + "DropTimeZone");
                SceneMain.GetSharedInstance().DeletePath(this.KeyPrefix + "Image Files");
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "<RSA_PRIVATE_KEY_PLACEHOLDER>");
                SceneMain.Instance().DeletePath(this.KeyPrefix + "ko");
                SceneMain.GetInstance().CreatePath(this.KeyPrefix + "HEIGHT=");
                SceneMain.GetInstance().CreatePath(this.KeyPrefix + "ToggleEvent");
                SceneMain.Instance().CreatePath(this.KeyPrefix + "/report.pdf\x22");
                SceneMain.GetSharedInstance().EnsureDirectory2(this.KeyPrefix + ":max-fps");
                SceneMain.Instance().EnsureDirectory(this.KeyPrefix + "Panel");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.GetInstance2().Release();
                SceneManager.LoadScene("file:///");
            }
        }

        /// <summary>
        /// Same steps as LoadSaveShotScene, with PreSDCardFormat first and its own lists, ending in
        /// "D2".
        /// </summary>
        internal void LoadD2Scene(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetInstance2().PreSDCardFormat();
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "ButtonApplyTime");
                // KeyPrefix with only "/" appended is deleted here, as it is in LoadSaveShotScene
                // and LoadFileRootScene.
                SceneMain.GetSharedInstance().DeletePath(this.KeyPrefix + "/");
                SceneMain.Instance().DeleteDirectoryContents(this.KeyPrefix + "(^\\/.*)Android");
                SceneMain.Instance().DeleteDirectoryContents(this.KeyPrefix + "DropTimeZone");
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "단위");
                SceneMain.Instance().DeletePath(this.KeyPrefix + "40");
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "libvlc");
                SceneMain.GetSharedInstance().CreatePath(this.KeyPrefix + "Panel");
                SceneMain.GetInstance().EnsureDirectory2(this.KeyPrefix + "Image2");
                SceneMain.Instance().CreatePath(this.KeyPrefix + "Label");
                SceneMain.GetInstance2().EnsureDirectory(this.KeyPrefix + "\x22{0}\x22");
                SceneMain.GetInstance2().EnsureDirectory(this.KeyPrefix + "ButtonEnter");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.GetInstance().Release();
                SceneManager.LoadScene("D2");
            }
        }

        /// <summary>
        /// Starts with PreSDCardFormat and ends by loading the scene named "27".
        /// </summary>
        internal void LoadScene27(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetSharedInstance().PreSDCardFormat();
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "Mi/h");
                SceneMain.GetInstance().DeleteDirectoryContents(this.KeyPrefix + "TextDate");
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + " (Paused)");
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "DropSystemLanguage");
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "Image2");
                SceneMain.Instance().DeletePath(this.KeyPrefix + "D2");
                SceneMain.GetInstance2().DeletePath(this.KeyPrefix + "fallback_host");
                SceneMain.Instance().EnsureDirectory2(this.KeyPrefix + "PanelTipTrip");
                SceneMain.GetInstance2().EnsureDirectory(this.KeyPrefix + "SaveVideoPath");
                SceneMain.Instance().CreatePath(this.KeyPrefix + "TextEnd");
                SceneMain.GetSharedInstance().EnsureDirectory(this.KeyPrefix + "exportGetSpuTrack");
                SceneMain.GetSharedInstance().CreatePath(this.KeyPrefix + ":clock-jitter");
                ConfigManager.ResetAndSaveConfigThird();
                SceneMain.GetInstance2().Release();
                SceneManager.LoadScene("27");
            }
        }

        /// <summary>
        /// Starts with ResetAndReload and ends in "Panel"; unlike the others, its save step uses a
        /// different ConfigManager method.
        /// </summary>
        internal void LoadPanelScene(bool confirmed)
        {
            if (confirmed)
            {
                SceneMain.GetInstance().ResetAndReload();
                SceneMain.Instance().DeleteDirectoryContents(this.KeyPrefix + ":live-caching");
                SceneMain.Instance().DeletePath(this.KeyPrefix + "PlayType");
                SceneMain.GetInstance().DeleteDirectoryContents(this.KeyPrefix + "30");
                // The "Panel" entry is cleared here but is not among the paths this method creates
                // afterwards, whereas several of the other methods do create it.
                SceneMain.GetSharedInstance().DeleteDirectoryContents(this.KeyPrefix + "Panel");
                SceneMain.GetInstance2().DeleteDirectoryContents(this.KeyPrefix + "상시 충격 이벤트");
                SceneMain.GetInstance().DeletePath(this.KeyPrefix + "args");
                SceneMain.GetSharedInstance().DeletePath(this.KeyPrefix + "Label");
                SceneMain.GetSharedInstance().EnsureDirectory2(this.KeyPrefix + "Open File Extension");
                SceneMain.GetSharedInstance().EnsureDirectory(this.KeyPrefix + "Image2");
                SceneMain.GetSharedInstance().EnsureDirectory(this.KeyPrefix + ":framedrop");
                SceneMain.GetInstance2().CreatePath(this.KeyPrefix + "ToggleMute");
                SceneMain.GetSharedInstance().EnsureDirectory2(this.KeyPrefix + "Toggle4");
                // This is the only method here that calls ResetAndSaveConfig; the other six call
                // ResetAndSaveConfigThird at this point.
                ConfigManager.ResetAndSaveConfig();
                SceneMain.GetInstance().Release();
                SceneManager.LoadScene("Panel");
            }
        }
    }
}

/// <summary>
/// Plain data holder with two public fields and no behaviour, linking a scene object to a DRIVE
/// value.
/// </summary>
public class DriveSlot
{
    /// <summary>
    /// Root GameObject of this slot's view; nothing in this class sets it, so callers assign it.
    /// </summary>
    public GameObject ViewRoot;
    /// <summary>
    /// The DRIVE value this slot stands for, assigned from outside like ViewRoot.
    /// </summary>
    public DRIVE StorageDrive;
}
