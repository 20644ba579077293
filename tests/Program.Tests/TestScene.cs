/*
 * Helpers that build scene hierarchies by name, press buttons and step frames. Add creates a child
 * with the given components and returns it, so calls can nest. Find searches all descendants,
 * inactive ones included. Click invokes a Button's onClick directly, without input events.
 * RunUntil and RunFor advance frames with a short sleep between them, and RunUntil fails the test
 * if its condition is not met within the limit.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ReuseScroller;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Building the named controls scene scripts look up, and running the stand-in's frames.
static class TestScene
{
    public static GameObject Add(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Passing false keeps local position, rotation and scale rather than world values, so the
        // child starts at its parent's origin.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static GameObject Find(GameObject parent, string name)
    {
        // First throws when no name matches, so a misspelt control fails at the lookup. The parent
        // itself is also searched.
        return parent.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    public static void Click(GameObject parent, string name) { Find(parent, name).GetComponent<Button>().onClick.Invoke(); }

    public static GameObject SceneRoot(string scene)
    {
        Scene s = SceneManager.GetSceneByName(scene);
        return s.isLoaded ? s.GetRootGameObjects()[0] : null;
    }

    /// <summary>The clip list ("Panel") with its content and a row prefab kept outside the scene.</summary>
    public static GameObject AddClipList(GameObject root)
    {
        GameObject list = Add(root, "Panel", typeof(ScrollRect), typeof(ExampleController));
        list.GetComponent<ScrollRect>().content = Add(list, "Content").GetComponent<RectTransform>();
        var cell = new GameObject("Cell", typeof(VideoCell)).GetComponent<VideoCell>();
        cell.textTime = Add(cell.gameObject, "TextTime", typeof(Text)).GetComponent<Text>();
        cell.textName = Add(cell.gameObject, "TextName", typeof(Text)).GetComponent<Text>();
        cell.textType = Add(cell.gameObject, "TextType", typeof(Text)).GetComponent<Text>();
        cell.imageType = Add(cell.gameObject, "ImageType", typeof(Image)).GetComponent<Image>();
        cell.toggleCheck = Add(cell.gameObject, "ToggleCheck", typeof(Toggle)).GetComponent<Toggle>();
        cell.button = Add(cell.gameObject, "ButtonCell", typeof(Button)).GetComponent<Button>();
        // The row prefab is inactive and has no parent, so it never shows in the scene itself.
        cell.gameObject.SetActive(false);
        list.GetComponent<ExampleController>().cellPrefab = cell;
        return list;
    }

    public static void RunUntil(Func<bool> done, double seconds = 15)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < seconds)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(10);
        }
        // done() is evaluated again after the loop, so a condition met on the last frame still
        // passes.
        Assert.True(done(), "timed out");
    }

    public static void RunFor(double seconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.Elapsed.TotalSeconds < seconds)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(10);
        }
    }
}
