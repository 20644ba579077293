/*
 * Lets the user pick one of the volumes returned by AppUtilities.ListConfiguredVolumes from a
 * dropdown and pass it to SceneMain as an SD card root. Start fills the child Dropdown named
 * DropDrive and wires every child Button to OnClick, which acts only on ButtonClose and ButtonOk.
 * Both of those buttons unload this scene. ButtonOk first requires a CONFIG/config.bin file under
 * the chosen volume, and shows a message and leaves the scene open when the file is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneSD : MonoBehaviour
{
    private List<string> driveList;
    private Dropdown dropDown;
    /// <summary>
    /// Holds the same names as driveList in the same order, so a Dropdown index maps directly to a
    /// volume name.
    /// </summary>
    private List<string> dropdownItems = new List<string>();

    void Start()
    {
        this.driveList = AppUtilities.ListConfiguredVolumes();
        RectTransform[] componentsInChildren = GetComponentsInChildren<RectTransform>(true);
        for (int i = 0; i < componentsInChildren.Length; i++) {
            if (componentsInChildren[i].name == "DropDrive") {
                this.dropDown = componentsInChildren[i].GetComponent<Dropdown>();
                int index = 0;
                while (index < this.driveList.Count) {
                    this.dropdownItems.Add(this.driveList[index]);
                    ++index;
                }
                this.dropDown.ClearOptions();
                this.dropDown.AddOptions(this.dropdownItems);
            }
        }
        Button[] componentsInChildren1 = GetComponentsInChildren<Button>(true);
        Button[] buttonArray = componentsInChildren1;
        int index1 = 0;
        while (index1 < buttonArray.Length) {
            Button button = buttonArray[index1];
            // The lambda captures the per-iteration local, so each listener passes its own button
            // rather than the last one in the array.
            button.onClick.AddListener(() => this.OnClick(button));
            ++index1;
        }
        TextTranslator.ApplyEscapedNewlineTranslation(this.gameObject);
    }

    void Update() {
        AppUtilities.FitCanvasToScreenHigh(this.gameObject, false);
    }

    void OnClick(Button button) {
        if (button.name == "ButtonClose") {
            if (SceneMain.Instance().IsPrevPlayMode())
                SceneMain.Instance().PauseVideo();

            SceneManager.UnloadSceneAsync("SceneSD");
            return;
        } else if (button.name == "ButtonOk") {
            int value = this.dropDown.value;
            // Stops an index past the volume list. For example, with no volumes the empty dropdown
            // reports 0, and 0 >= 0 returns here.
            if (value >= this.driveList.Count)
                return;

            // A volume named X becomes the root /Volumes/X, and SceneMain receives that root
            // rather than the config file path.
            string path = "/Volumes/" + this.dropdownItems[value];
            string path2 = path + "/CONFIG/config.bin";
            if (!AppUtilities.IsConfigPresent(path2)) {
                SceneMsg.Open(MessageButtons.Ok2, TextTranslator.TranslateEscapedNewline("블랙박스 SD카드를 로드할 수 없습니다."), string.Empty, null);
                return;
            }

            string[] args = new string[] { path };
            SceneMain.Instance().OnLoadSDCard(args);
            if (SceneMain.Instance().IsPrevPlayMode())
                SceneMain.Instance().PauseVideo();

            SceneManager.UnloadSceneAsync("SceneSD");
            return;
        } else
            return;
    }
}
