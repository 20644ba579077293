/*
 * When switched on, deletes seven folders under KeyPrefix, recreates five of them, resets and
 * saves the config, then calls Release and reloads the SceneMain scene.
 */
using UnityEngine;

public partial class SceneConfig : MonoBehaviour
{
	private sealed partial class SceneActions
	{
		internal void ResetFolderStructure(bool isOn)
		{
			// Passing false does nothing.
			if (isOn)
			{
				SceneMain.Instance().PreSDCardFormat();
				SceneMain.Instance().DeletePath(KeyPrefix + "/BOOKMARK");
				SceneMain.Instance().DeletePath(KeyPrefix + "/CONFIG");
				SceneMain.Instance().DeletePath(KeyPrefix + "/EVENT");
				SceneMain.Instance().DeletePath(KeyPrefix + "/INF");
				SceneMain.Instance().DeletePath(KeyPrefix + "/PARK");
				SceneMain.Instance().DeletePath(KeyPrefix + "/PEVENT");
				SceneMain.Instance().DeletePath(KeyPrefix + "/USER");
				// BOOKMARK and PEVENT are deleted above but not recreated here.
				SceneMain.Instance().CreatePath(KeyPrefix + "/EVENT");
				SceneMain.Instance().CreatePath(KeyPrefix + "/INF");
				SceneMain.Instance().CreatePath(KeyPrefix + "/PARK");
				SceneMain.Instance().CreatePath(KeyPrefix + "/USER");
				SceneMain.Instance().CreatePath(KeyPrefix + "/CONFIG");
				// This runs only after the CONFIG folder has been recreated.
				ConfigManager.ResetAndSaveConfigThird();
				SceneMain.Instance().Release();
				// The scene reload comes after Release.
				UnityEngine.SceneManagement.SceneManager.LoadScene("SceneMain");
			}
		}
	}
}
