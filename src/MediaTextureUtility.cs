/*
 * Static Unity helpers for a media player. They turn raw 4-byte-per-pixel frame buffers into
 * Color32 pixels or an average Color, and pick a texture format for each platform. They also
 * resolve local media paths to file URIs and put a finished texture on UI or mesh targets.
 * ResolveFileUri uses CheckAndroidFileExists and GetDataRootSuffix to look in streaming assets and
 * the Android data root before it puts the prefix back.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UMP;

public class MediaTextureUtility {
	private enum LogLevel {
		DEBUG,
		WARNING,
		ERROR,
	}

	private delegate void LogHandler(string message, MediaTextureUtility.LogLevel level);

	private MediaTextureUtility.LogHandler _logHandler;

	private const string PluginFolder = "/UniversalMediaPlayer";

	private const string FilePrefix = "file:///";

	/// <summary>
	/// Each 4-byte group is read as B, G, R, A and reordered into Color32; for example, bytes 10,
	/// 20, 30, 255 give Color32(30, 20, 10, 255).
	/// </summary>
	public static Color32[] DecodeBgraPixels(byte[] frameBuffer) {
		Color32[] c;

		c = new Color32[frameBuffer.Length / 4];

		for (int i = 0; i < frameBuffer.Length; i += 4) {
			Color32 cc = new Color32(frameBuffer[i + 2], frameBuffer[i + 1], frameBuffer[i],
				frameBuffer[i + 3]);
			c[i / 4] = cc;
		}
		return c;
	}

	public static string ResolveFileUri(string path) {
		if (path.StartsWith(FilePrefix)) {
			path = path.Substring(FilePrefix.Length);

			// A stripped path found under streaming assets is joined onto streamingAssetsPath, so
			// the Android check below starts from that full path.
			if (CheckAndroidFileExists(path)) {
				path = Path.Combine(Application.streamingAssetsPath, path);
			}
		}

		if (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Android) {
			// The relative or streaming path is prefixed with the storage root from
			// GetDataRootSuffix and replaces the path only if that file exists.
			string rootedPath = GetDataRootSuffix() + path;

			if (File.Exists(rootedPath)) {
				path = rootedPath;
			}
		}

		// A local path gets its prefix back even when the file is missing, so the player reports
		// the missing file instead of reading the bare path as a network location.
		if (File.Exists(path) || Path.IsPathRooted(path)) {
			path = FilePrefix + path;
		}

		return path;
	}

	public static bool CheckAndroidFileExists(string filePath) {
		if (filePath.StartsWith(FilePrefix)) {
			filePath = filePath.Substring(FilePrefix.Length);
		}

		if (!filePath.Contains(Application.streamingAssetsPath)) {
			filePath = Path.Combine(Application.streamingAssetsPath, filePath);
		}

		// Off Android a plain File.Exists check decides; on Android the path is fetched with a web
		// request instead.
		if (UMPSettings.RuntimePlatform != UMPSettings.PlatformKind.Android) {
			return File.Exists(filePath);
		}

		UnityWebRequest request = UnityWebRequest.Get(filePath);
		request.SendWebRequest();

		// Busy-waits until the request finishes or its first bytes arrive; a request with no error
		// at that point counts as an existing file.
		while (!request.isDone && (request.downloadProgress <= 0f)) {
			;
		}

		bool exists = string.IsNullOrEmpty(request.error);
		request.Dispose();
		return exists;
	}

	/// <summary>
	/// The greedy group captures everything from the leading slash up to the last "Android"; for
	/// example, "/storage/emulated/0/Android/data/x/files" yields "/storage/emulated/0/".
	/// </summary>
	private static Regex AndroidPathRegex = new Regex("(^\\/.*)Android");

	public static string GetDataRootSuffix() {
		Match match = MediaTextureUtility.AndroidPathRegex.Match(Application.persistentDataPath);

		if (match.Length > 1) {
			return match.Groups[1].Value;
		}

		// With no match the whole persistent data path is the root.
		return Application.persistentDataPath;
	}

	public static Texture2D CreateDesktopTexture(int width, int height) {
		// Windows, Mac and Linux get BGRA32; every other platform gets RGBA32.
		if ((UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Win) || (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Mac) || (UMPSettings.RuntimePlatform == UMPSettings.PlatformKind.Linux)) {
			return new Texture2D(width, height, TextureFormat.BGRA32, false);
		}

		return new Texture2D(width, height, TextureFormat.RGBA32, false);
	}

	public static Color ComputeQuadAverage(byte[] frameBuffer) {
		if (frameBuffer == null) {
			return Color.black;
		}

		long r = 0,
			g = 0,
			b = 0,
			rg = 0,
			lenght = frameBuffer.Length / 4;

		// The pixel count must be positive and a multiple of 4: 16 bytes (4 pixels) pass, 8 bytes
		// (2 pixels) return black.
		if ((lenght <= 0) || ((lenght % 4) != 0)) {
			return Color.black;
		}

		for (int i = 0; i < frameBuffer.Length; i += 4) {
			r += frameBuffer[i];
			g += frameBuffer[i + 1];
			b += frameBuffer[i + 2];
			rg += frameBuffer[i + 3];
		}
		// Channel sums are divided by the pixel count and by 255, so each component falls in
		// Color's 0..1 range; for example, bytes 200 give 0.78.
		return new Color(r / (lenght * 255f), g / (lenght * 255f), b / (lenght * 255f), rg / (lenght * 255f));
	}

	public static void ApplyTextureWithWarning(Texture2D texture, GameObject[] renderingObjects) {
		if (renderingObjects == null) {
			return;
		}

		foreach (var renderingObject in renderingObjects) {
			if (renderingObject == null) {
				continue;
			}

			var rawImage = renderingObject.GetComponent<RawImage>();

			// A RawImage takes precedence; the MeshRenderer is only checked when there is none.
			if (rawImage != null) {
				rawImage.texture = texture;
			} else {
				var meshRenderer = renderingObject.GetComponent<MeshRenderer>();

				if ((meshRenderer != null) && (meshRenderer.material != null)) {
					meshRenderer.material.mainTexture = texture;
				} else {
					Debug.LogError(renderingObject.name + ": don't have 'RawImage' or 'MeshRenderer' component - ignored");
				}
			}
		}
	}
}
