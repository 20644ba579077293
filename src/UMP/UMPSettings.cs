using System.IO;
using UnityEngine;

namespace UMP
{
    /// <summary>
    /// Project-wide player settings: the platform the player runs on, where the native libraries
    /// are found, and the engines allowed on mobile.
    /// </summary>
    public class UMPSettings
    {
        public enum PlatformKind
        {
            Win,
            Mac,
            Linux,
            WebGL,
            Android,
            IPhone,
            AppleTV,
            None,
            Undefined
        }

        private static readonly UMPSettings instance = new UMPSettings();

        public static UMPSettings Instance
        {
            get { return instance; }
        }

        public static PlatformKind RuntimePlatform
        {
            get
            {
                switch (Application.platform)
                {
                    case UnityEngine.RuntimePlatform.WindowsPlayer:
                    case UnityEngine.RuntimePlatform.WindowsEditor:
                        return PlatformKind.Win;
                    case UnityEngine.RuntimePlatform.OSXPlayer:
                    case UnityEngine.RuntimePlatform.OSXEditor:
                        return PlatformKind.Mac;
                    case UnityEngine.RuntimePlatform.LinuxPlayer:
                    case UnityEngine.RuntimePlatform.LinuxEditor:
                        return PlatformKind.Linux;
                    case UnityEngine.RuntimePlatform.WebGLPlayer:
                        return PlatformKind.WebGL;
                    case UnityEngine.RuntimePlatform.Android:
                        return PlatformKind.Android;
                    case UnityEngine.RuntimePlatform.IPhonePlayer:
                        return PlatformKind.IPhone;
                    case UnityEngine.RuntimePlatform.tvOS:
                        return PlatformKind.AppleTV;
                }
                return PlatformKind.None;
            }
        }

        /// <summary>"Win", "Mac" or "Linux" on the desktop, else empty.</summary>
        public static string RuntimePlatformFolderName
        {
            get
            {
                PlatformKind platform = RuntimePlatform;
                return platform <= PlatformKind.Linux ? platform.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Folder of libvlc; empty means the system's library search path (Debian's libvlc).
        /// </summary>
        public string LibrariesPath = string.Empty;

        public PlayerOptions.PlayerBackend PlayersIPhone = PlayerOptions.PlayerBackend.Native | PlayerOptions.PlayerBackend.FFmpeg;

        public VlcPlayerOptions.PlaybackEngine PlayersAndroid = VlcPlayerOptions.PlaybackEngine.Native | VlcPlayerOptions.PlaybackEngine.LibVLC | VlcPlayerOptions.PlaybackEngine.Exo;

        /// <summary>
        /// Folder of the UniversalMediaPlayer plugin: the program's own folder, where the build
        /// puts it.
        /// </summary>
        public string GetPluginPath(PlatformKind platform, bool fullPath)
        {
            return Path.GetDirectoryName(typeof(UMPSettings).Assembly.Location);
        }
    }
}
