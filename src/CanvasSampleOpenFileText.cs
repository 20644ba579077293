/*
 * On a button click, passes Title, Directory, Extension and Multiselect to
 * ConfigFileReader.GPEDKNOIAHI, turns the first returned path into a URI and loads that file's
 * text into output through a coroutine.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class CanvasSampleOpenFileText:MonoBehaviour, IPointerDownHandler, IEventSystemHandler {


    public bool Multiselect;
    public string Title = string.Empty;
    public string FileName = string.Empty;
    public string Directory = string.Empty;
    public string Extension = string.Empty;
    public Text output;
    [System.Diagnostics.DebuggerHidden]
    IEnumerator ShowFileText(string url) {
        var www = new WWW(url);
        yield return www;
        output.text = www.text;
    }
    public void OnPointerDown(PointerEventData eventData) {
    }
    private void Start() {
        Button component;
        component = GetComponent<Button>();
        component.onClick.AddListener(OnClick);
    }
    private void OnClick() {
        string[] paths = ConfigFileReader.GPEDKNOIAHI(Title, Directory, Extension, Multiselect);
        // With no paths, output is left unchanged. With several, only the first is shown.
        if (paths.Length > 0) {
            StartCoroutine(ShowFileText(new Uri(paths[0]).AbsoluteUri));
        }
    }
}
