/*
 * Shows a modal dialog by loading the "SceneMsg" scene additively. The dialog can be a plain or
 * titled OK message, a Yes/No prompt, a panel that copies the current play list to a chosen
 * folder, or a panel that saves a snapshot from the front player. Open stores the request in
 * static fields and loads the scene. Start, on the scene's instance, reads those statics to pick
 * and fill the matching panel and wires every button to OnClick. Video saving copies files one at
 * a time, each finished copy starting the next. Close reports the result to the stored callback,
 * may pause playback, and unloads the scene.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneMsg : MonoBehaviour
{
    /// <summary>
    /// The request lives in statics because the scene instance that displays it does not exist yet
    /// when Open runs; Start reads these after the load.
    /// </summary>
    static MessageButtons s_eSetup;
    static string 	s_strText;
    static string 	s_strTitle;
    static DialogCallback s_pResultFunc;
    /// <summary>
    /// Queue of source paths for the current video save, indexed by s_nFilesTotalProgress; clearing
    /// it also makes late progress callbacks return early.
    /// </summary>
    static List<string>	s_lsFiles = new List<string>();
    /// <summary>
    /// Camera channel passed to the download task; it is reset to CH2 on every Open and changed
    /// only by the channel buttons.
    /// </summary>
    static CameraChannel s_eResource;		// SaveVideo
    /// <summary>
    /// True when the play list holds a tracked clip, which makes the user pick a channel in
    /// PanelType before choosing a folder.
    /// </summary>
    static bool		s_bUseRearFront;	// SaveVideo
    RectTransform m_pRectMenu;
    RectTransform m_pRectBackFront;
    RectTransform m_pRectResource;
    Image		m_pImageProgress;
    InputField  m_pInputFolder;
    InputField  m_pInputFolderShot;
    Text m_pTextCount;
    /// <summary>
    /// Snapshot file name, built in Start from the dialog text plus ".jpg".
    /// </summary>
    string		m_strSaveFile;          //20190701
    int		m_nSaveFile;

    public static void Open(MessageButtons eSetup, string strText, string strTitle = "", DialogCallback pResutlFunc = null)
    {
        s_eSetup = eSetup;
        s_strText = strText;
        s_pResultFunc = pResutlFunc;
        s_strTitle = strTitle;
        // Reset on each call so a channel picked in an earlier dialog does not carry over.
        s_eResource = CameraChannel.CH2;
        // An empty title is replaced here, so in Start the titled Ok2 and YesNo panels are the
        // ones shown unless the product name is empty too.
        if (s_strTitle == string.Empty)
            s_strTitle = Application.productName;
        if (s_eSetup == MessageButtons.SaveVideo)
        {
            s_bUseRearFront = false;
            // One tracked clip name anywhere in the list is enough to require the channel choice.
            List<string> lsFiles = SceneMain.Instance().GetPlayVideoList();
            for (int i = 0; i < lsFiles.Count; i++)
            {
                if (AppUtilities.IsTrackedClipName(lsFiles[i]))
                {
                    s_bUseRearFront = true;
                    break;
                }
            }
        }
        // Additive loading keeps the calling scene underneath, and the statics above must already
        // be set because Start reads them after the load.
        SceneManager.LoadScene("SceneMsg", LoadSceneMode.Additive);
    }

    void Start()
    {
        // Passing true includes inactive children, so hidden panels are still found and can be
        // switched on.
        RectTransform[] pChilds = GetComponentsInChildren<RectTransform>(true);
        for (int i = 0; i < pChilds.Length; i++)
        {
            // Each named panel is shown only for its own setup and hidden for every other one;
            // when the setup matches but the title test fails, the panel is left in the state the
            // scene gives it.
            if (pChilds[i].name == "PanelNormal")
            {
                switch (s_eSetup)
                {
                    case MessageButtons.Ok2:
                        if (s_strTitle == string.Empty)
                        {
                            pChilds[i].Find("Text").GetComponent<Text>().text = s_strText;
                            pChilds[i].gameObject.SetActive(true);
                        }
                        break;
                    default:
                        pChilds[i].gameObject.SetActive(false);
                        break;
                }
            }
            else if (pChilds[i].name == "PanelNormalTitle")
            {
                switch (s_eSetup)
                {
                    case MessageButtons.Ok2:
                        if (s_strTitle != string.Empty)
                        {
                            pChilds[i].Find("TextTitle").GetComponent<Text>().text = s_strTitle;
                            pChilds[i].Find("Text").GetComponent<Text>().text = s_strText;
                            pChilds[i].gameObject.SetActive(true);
                        }
                        break;
                    default:
                        pChilds[i].gameObject.SetActive(false);
                        break;
                }
            }
            else if (pChilds[i].name == "PanelYesNo")
            {
                switch (s_eSetup)
                {
                    case MessageButtons.YesNo:
                        if (s_strTitle == string.Empty)
                        {
                            pChilds[i].Find("Text").GetComponent<Text>().text = s_strText;
                            pChilds[i].gameObject.SetActive(true);
                        }
                        break;
                    default:
                        pChilds[i].gameObject.SetActive(false);
                        break;
                }
            }
            else if (pChilds[i].name == "PanelYesNoTitle")
            {
                switch (s_eSetup)
                {
                    case MessageButtons.YesNo:
                        if (s_strTitle != string.Empty)
                        {
                            pChilds[i].Find("TextTitle").GetComponent<Text>().text = s_strTitle;
                            pChilds[i].Find("Text").GetComponent<Text>().text = s_strText;
                            pChilds[i].gameObject.SetActive(true);
                        }
                        break;
                    default:
                        pChilds[i].gameObject.SetActive(false);
                        break;
                }
            }
            else if (pChilds[i].name == "PanelSaveVideo")
            {
                switch (s_eSetup)
                {
                    case MessageButtons.SaveVideo:
                        pChilds[i].Find("PanelSelect").Find("Text").GetComponent<Text>().text = TextTranslator.TranslateEscapedNewline("선택한 파일을 아래 경로에 저장합니다.");
                        // The progress bar starts at zero width, and OnCopyFile widens it up to
                        // 400 as a file copies.
                        pChilds[i].Find("PanelSave").Find("ImageProgress").GetComponent<RectTransform>().sizeDelta
                            = new Vector2(0.0f, 11.0f);
                        pChilds[i].gameObject.SetActive(true);

                        m_pImageProgress = pChilds[i].Find("PanelSave").Find("ImageProgress").GetComponent<Image>();
                        break;
                    default:
                        pChilds[i].gameObject.SetActive(false);
                        break;
                }
            }
            else if (pChilds[i].name == "PanelSaveShot")
            {
                switch (s_eSetup)
                {
                    case MessageButtons.SaveShot:
                        // For example, the text "shot01" gives "shot01.jpg", which is shown here
                        // and later handed to Snapshot.
                        m_strSaveFile = s_strText + ".jpg";
                        pChilds[i].Find("PanelSelect").Find("Text").GetComponent<Text>().text = TextTranslator.TranslateEscapedNewline("캡처한 사진을 아래 경로에 저장합니다.");
                        pChilds[i].Find("PanelSelect").Find("TextFileName").GetComponent<Text>().text = m_strSaveFile;       //20190701
                        pChilds[i].gameObject.SetActive(true);
                        break;
                    default:
                        pChilds[i].gameObject.SetActive(false);
                        break;
                }
            }
            else if (pChilds[i].name == "PanelSelect" && pChilds[i].parent.name == "PanelSaveVideo")
            {
                // Inside PanelSaveVideo, folder selection is shown at once only when no channel
                // choice is needed, the progress panel stays hidden until Yes, and PanelType
                // appears only when a channel must be picked.
                m_pRectMenu = pChilds[i];
                m_pRectMenu.gameObject.SetActive(!s_bUseRearFront);
            }
            else if (pChilds[i].name == "PanelSave" && pChilds[i].parent.name == "PanelSaveVideo")
            {
                m_pRectBackFront = pChilds[i];
                m_pRectBackFront.gameObject.SetActive(false);
            }
            else if (pChilds[i].name == "PanelType" && pChilds[i].parent.name == "PanelSaveVideo")
            {
                m_pRectResource = pChilds[i];
                m_pRectResource.gameObject.SetActive(s_bUseRearFront);
            }
            else if (pChilds[i].name == "InputPath" && pChilds[i].parent.parent.name == "PanelSaveVideo")
            {
                m_pInputFolder = pChilds[i].GetComponent<InputField>();
                // Uses the last saved folder, or a Movies folder under the project root if none
                // has been saved; ButtonPath falls back to a different default.
                m_pInputFolder.text = PlayerPrefs.GetString("SaveVideoPath", AppUtilities.GetProjectRootPath() + "/Movies");
            }
            else if (pChilds[i].name == "InputPath" && pChilds[i].parent.parent.name == "PanelSaveShot")
            {
                m_pInputFolderShot = pChilds[i].GetComponent<InputField>();
                m_pInputFolderShot.text = PlayerPrefs.GetString("SaveShotPath", AppUtilities.GetProjectRootPath() + "/Pictures");
            }
            else if (pChilds[i].name == "TextFileCount")
            {
                m_pTextCount = pChilds[i].GetComponent<Text>();
            }
        }
        Button[] pButtons = GetComponentsInChildren<Button>(true);
        for (int i = 0; i < pButtons.Length; i++)
        {
            // Copying to a local lets each lambda capture its own button instead of the shared
            // loop index.
            Button pButton = pButtons[i];
            pButton.onClick.AddListener(() =>
            {
                OnClick(pButton);
            });
        }
        TextTranslator.ApplyEscapedNewlineTranslation(gameObject);
    }

    void Update()
    {
        // Refits the canvas every frame so that screen size changes are applied while the dialog
        // is open.
        AppUtilities.FitCanvasToScreenHigh(gameObject, false);
    }

    #region Resource

    /// <summary>
    /// Buttons are matched by name, and the same names appear in several panels, so Yes means
    /// different things depending on s_eSetup.
    /// </summary>
    void OnClick(Button pButton)
    {
        if (pButton.name == "ButtonOk")
        {
            Close(true);
            return;
        }
        else if (pButton.name == "ButtonYes")
        {
            if (s_eSetup == MessageButtons.SaveVideo)
            {
                bool bSave = false;
                // A missing folder is created first; the path is stored and the copy starts only
                // when the folder exists or was created.
                if (!Directory.Exists(m_pInputFolder.text))
                {
                    if (Directory.CreateDirectory(m_pInputFolder.text) != null)
                        bSave = true;
                }
                else
                    bSave = true;
                if (bSave)
                {
                    PlayerPrefs.SetString("SaveVideoPath", m_pInputFolder.text);
                    PlayerPrefs.Save();
                    m_pRectMenu.gameObject.SetActive(false);
                    m_pRectBackFront.gameObject.SetActive(true);
                    // The counter restarts at zero before the play list is appended, so copying
                    // begins at the first queued entry.
                    s_nFilesTotalProgress = 0;
                    List<string> lsFiles = SceneMain.Instance().GetPlayVideoList();
                    for (int i = 0; i < lsFiles.Count; i++)
                    {
                        s_lsFiles.Add(lsFiles[i]);
                    }
                    // Only the first file is started here; the download callback chains the rest.
                    OnCopyFile(s_nFilesTotalProgress, m_pInputFolder.text);
                }
            }
            else if (s_eSetup == MessageButtons.SaveShot)
            {
                bool bSave = false;
                if (!Directory.Exists(m_pInputFolderShot.text))
                {
                    if (Directory.CreateDirectory(m_pInputFolderShot.text) != null)
                        bSave = true;
                }
                else
                    bSave = true;
                if (bSave)
                {
                    PlayerPrefs.SetString("SaveShotPath", m_pInputFolderShot.text);
                    PlayerPrefs.Save();
                    // The snapshot is written to folder + "/" + file name, and the dialog then
                    // closes and reports true.
                    SceneMain.Instance().m_pMediaPlayerFront.Snapshot(m_pInputFolderShot.text + "/" + m_strSaveFile);
                    Close(true);
                }
            }
            else
                Close(true);
            return;
        }
        else if (pButton.name == "ButtonCancel" || pButton.name == "ButtonClose")
        {
            Close(false);
            return;
        }

        else if (pButton.name == "ButtonPath")
        {
            string strPath = string.Empty;
            switch (s_eSetup)
            {
                case MessageButtons.SaveVideo:
                    // "/Volumes/" is only the fallback when no path has been saved, unlike the
                    // project-root defaults used in Start.
                    strPath = PlayerPrefs.GetString("SaveVideoPath", "/Volumes/");
                    break;
                case MessageButtons.SaveShot:
                    strPath = PlayerPrefs.GetString("SaveShotPath", "/Volumes/");
                    break;
            }
            // The chooser's string array goes to OnSaveFolder, which fills the input field that
            // matches the setup.
            OnSaveFolder(ConfigFileReader.ReadConfigFile(TextTranslator.TranslateEscapedNewline("저장할 폴더 선택"), strPath, false));
            return;
        }
        else if (pButton.name == "Button2ch")
        {
            // Picking a channel hides PanelType and reveals folder selection; the Front and Rear
            // buttons below do the same with their own channel.
            s_eResource = CameraChannel.CH2;
            m_pRectResource.gameObject.SetActive(false);
            m_pRectMenu.gameObject.SetActive(true);
            return;
        }

        else if (pButton.name == "ButtonFront")
        {
            s_eResource = CameraChannel.FRONT;
            m_pRectResource.gameObject.SetActive(false);
            m_pRectMenu.gameObject.SetActive(true);
        }
        else if (pButton.name == "ButtonRear")
        {
            s_eResource = CameraChannel.REAR;
            m_pRectResource.gameObject.SetActive(false);
            m_pRectMenu.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Counts finished files and doubles as the index of the next file to copy; it is static so the
    /// chained callbacks share one value.
    /// </summary>
    static int s_nFilesTotalProgress;
    void OnCopyFile(int nIndex, string strCopyPath)
    {
        // For example, index 0 of 3 queued files shows "(1 / 3)".
        m_pTextCount.text = "(" + (nIndex + 1) + " / " + s_lsFiles.Count + ")";

        // The destination keeps the source file name, so ".../clips/a.mp4" copied to "/Volumes/X"
        // becomes "/Volumes/X/a.mp4". The callback gets a per-file percent and a state: 1 ends the
        // file, a negative value means failure, and any other value only updates the bar.
        StartCoroutine(AppUtilities.CreateDownloadTask(s_eResource, s_lsFiles[nIndex], strCopyPath + "/" + Path.GetFileName(s_lsFiles[nIndex]), (int nFileProgress, int nFileState) =>
        {
            // An empty queue means the run has already finished or failed, so later callbacks are
            // ignored.
            if (s_lsFiles.Count == 0) return;

            // The percent is scaled to a 400-wide bar with integer math, so 37 gives 37*400/100 =
            // 148.
            m_pImageProgress.GetComponent<RectTransform>().sizeDelta = new Vector2(nFileProgress * 400 / 100, 11.0f);

            if (nFileState == 1)
            {
                s_nFilesTotalProgress += 1;
                // With 3 files, the third completion brings the count to 3 and ends the run.
                if (s_nFilesTotalProgress >= s_lsFiles.Count)
                {
                    s_lsFiles.Clear();
                    s_lsFiles.TrimExcess();
                    RectTransform[] pChilds = GetComponentsInChildren<RectTransform>(true);
                    for (int i = 0; i < pChilds.Length; i++)
                    {
                        if (pChilds[i].name == "PanelNormal")
                        {
                            // On success the selection is reset and the plain panel is reused for
                            // the message; its OK button then closes the dialog with true.
                            SceneMain.Instance().SetSelectReset();
                            pChilds[i].Find("Text").GetComponent<Text>().text = TextTranslator.TranslateEscapedNewline("저장을 완료하였습니다.");
                            pChilds[i].gameObject.SetActive(true);
                        }
                        else if (pChilds[i].name == "PanelSaveVideo")
                            pChilds[i].gameObject.SetActive(false);
                    }
                    return;
                }
                // The next copy is started from inside this callback, so files are copied strictly
                // one after another.
                OnCopyFile(s_nFilesTotalProgress, strCopyPath);
            }
            else if (nFileState < 0)
            {
                // Any failure stops the whole run; files still queued are dropped and the plain
                // panel is shown with its message.
                s_lsFiles.Clear();
                s_lsFiles.TrimExcess();
                RectTransform[] pChilds = GetComponentsInChildren<RectTransform>(true);
                for (int i = 0; i < pChilds.Length; i++)
                {
                    if (pChilds[i].name == "PanelNormal")
                    {
                        pChilds[i].Find("Text").GetComponent<Text>().text = TextTranslator.TranslateEscapedNewline("저장을 실패하였습니다.");
                        pChilds[i].gameObject.SetActive(true);
                    }
                    else if (pChilds[i].name == "PanelSaveVideo")
                        pChilds[i].gameObject.SetActive(false);
                }
            }
        }));
    }

    public void OnSaveFolder(string[] strPath)
    {
        // A single empty entry is treated as a cancelled chooser and ignored without any message.
        if (strPath.Length == 1 && string.IsNullOrEmpty(strPath[0])) // null(cancel)
            return;
        // No entries, or an empty first entry among several, is logged, and a new Ok2 dialog is
        // opened through Open, which overwrites the static request fields.
        if (strPath.Length == 0 || string.IsNullOrEmpty(strPath[0]))
        { // Can't get path..
            Debug.LogError("OnSaveFolder() Null - " + strPath.Length);
            Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("파일을 저장할 수 없습니다."));
            return;
        }
        switch (s_eSetup)
        {
            case MessageButtons.SaveVideo:
                m_pInputFolder.text = System.Uri.UnescapeDataString(strPath[0].Replace("file://", string.Empty));
                break;
            case MessageButtons.SaveShot:
                m_pInputFolderShot.text = System.Uri.UnescapeDataString(strPath[0].Replace("file://", string.Empty));
                break;
        }
    }

    #endregion

    /// <summary>
    /// Static, so any code can close the current dialog. The callback runs before the unload, and
    /// playback is paused after either save mode when IsPrevPlayMode returns true.
    /// </summary>
    public static void Close(bool bOk)
    {
        if (s_pResultFunc != null) s_pResultFunc(bOk);
        if (s_eSetup == MessageButtons.SaveShot && SceneMain.Instance().IsPrevPlayMode()) SceneMain.Instance().PauseVideo();
        else if (s_eSetup == MessageButtons.SaveVideo && SceneMain.Instance().IsPrevPlayMode()) SceneMain.Instance().PauseVideo();
        SceneManager.UnloadSceneAsync("SceneMsg");
    }

}
