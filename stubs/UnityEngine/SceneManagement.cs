// Stand-in for the Unity engine (UnityEngine.SceneManagement). Engine scenes are not written: loading a
// scene makes a root GameObject named after it carrying the MonoBehaviour of that name. Single mode
// replaces the loaded scenes, Additive keeps them; UnloadSceneAsync destroys the scene's root.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal GameObject m_Root;
        public string name { get { return m_Root != null ? m_Root.name : null; } }
        public bool isLoaded { get { return m_Root != null; } }
        public bool IsValid() { return m_Root != null; }
        /// <summary>
        /// Always -1 here; Unity gives the scene's index in the build settings, and -1 only for
        /// scenes that are not in the build.
        /// </summary>
        public int buildIndex { get { return -1; } }
        /// <summary>
        /// Unity gives the scene's asset path here; this stub gives the scene name instead.
        /// </summary>
        public string path { get { return name; } }
        public GameObject[] GetRootGameObjects() { return m_Root != null ? new[] { m_Root } : new GameObject[0]; }
    }

    public static class SceneManager
    {
        static readonly List<GameObject> s_Scenes = new List<GameObject>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount { get { s_Scenes.RemoveAll(g => g == null); return s_Scenes.Count; } }

        /// <summary>The MonoBehaviour type that carries a scene's name, or null when it is not in the build.</summary>
        public static Type FindSceneScript(string sceneName)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                Type t = types.FirstOrDefault(x => x.Name == sceneName && typeof(MonoBehaviour).IsAssignableFrom(x) && !x.IsAbstract);
                if (t != null) return t;
            }
            return null;
        }

        public static Scene GetActiveScene() { s_Scenes.RemoveAll(g => g == null); return new Scene { m_Root = s_Scenes.FirstOrDefault() }; }
        public static Scene GetSceneByName(string name) { return new Scene { m_Root = s_Scenes.FirstOrDefault(g => g != null && g.name == name) }; }
        public static Scene GetSceneAt(int index) { s_Scenes.RemoveAll(g => g == null); return new Scene { m_Root = s_Scenes[index] }; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// Unity loads a scene by its build index; this stub always throws.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { throw new ArgumentException("Scenes are loaded by name in this player."); }
        /// <summary>
        /// The load happens at once here, and sceneLoaded is raised before the call returns;
        /// Unity's LoadScene completes on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Type script = FindSceneScript(sceneName);
            if (script == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because its scene script is not in the build.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in GameObject.s_Roots.ToArray())
                    if (!root.m_DontDestroy) Object.DestroyImmediate(root);
                s_Scenes.Clear();
            }
            var go = new GameObject(sceneName);
            s_Scenes.Add(go);
            go.AddComponent(script);
            sceneLoaded?.Invoke(new Scene { m_Root = go }, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            GameObject root = s_Scenes.FirstOrDefault(g => g != null && g.name == sceneName);
            if (root == null) throw new ArgumentException("Scene to unload is invalid");
            s_Scenes.Remove(root);
            Object.Destroy(root);
            sceneUnloaded?.Invoke(new Scene { m_Root = root });
            return new AsyncOperation();
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.name); }
        [Obsolete] public static bool UnloadScene(string sceneName) { UnloadSceneAsync(sceneName); return true; }
    }
}
