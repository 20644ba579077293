// TEMPORARY, branch config only: stands in for the two SceneMain members ConfigManager calls
// (Instance, GetCardPath) until src/SceneMain*.cs are in the build (branch mainscene).
// Delete this file when they are.
using UnityEngine;

public class SceneMain : MonoBehaviour
{
    private static SceneMain Instance3 = null;
    private static string SdCardRoot;

    public static SceneMain Instance()
    {
        return Instance3;
    }

    public string GetCardPath()
    {
        return SdCardRoot;
    }
}
