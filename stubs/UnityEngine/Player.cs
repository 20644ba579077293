// Stand-in for the Unity player (the host's part): loads the first scene, "SceneMain", and runs frames
// until Application.Quit() or --frames N.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        public const string FirstScene = "SceneMain";

        public static int Main(string[] args)
        {
            int frames = 0;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
            if (SceneManager.FindSceneScript(FirstScene) == null)
            {
                Console.Error.WriteLine("The scene script " + FirstScene + " is not in the build.");
                return 1;
            }
            SceneManager.LoadScene(FirstScene);
            PlayerLoop.Run(frames);
            return Environment.ExitCode;
        }
    }
}
