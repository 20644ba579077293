using UnityEngine.SceneManagement;

public static partial class AppUtilities
{
    /// <summary>
    /// True while the scene of that name is loaded, e.g. "SceneMsg" while a dialog is open.
    /// </summary>
    public static bool IsSceneLoaded(string sceneName)
    {
        return SceneManager.GetSceneByName(sceneName).isLoaded;
    }
}
