/*
 * Encodes a solid red 100x100 PNG once in Awake, then writes those bytes on each button click to
 * the path that ConfigFileReader.ANDJFHPOLME builds from the four public fields.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CanvasSampleSaveFileImage : MonoBehaviour, IPointerDownHandler {
  private byte[] pngData;

  public string Title = string.Empty;
  public string Directory = string.Empty;
  public string FileName = string.Empty;
  public string Extension = string.Empty;

  private void Start() {
    var Component_Button = GetComponent<Button>();
    Component_Button.onClick.AddListener(OnClick);
  }

  /// <summary>
  /// Awake runs before Start, so pngData is filled before the click listener is added.
  /// </summary>
  private void Awake() {
    int width = 100;
    int height = 100;
    Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
    for (int x = 0; x < width; x++) {
      for (int y = 0; y < height; y++) {
        texture.SetPixel(x, y, Color.red);
      }
    }
    texture.Apply();
    pngData = texture.EncodeToPNG();
    // Only the encoded bytes are kept, so the texture can be destroyed.
    Destroy(texture);
  }

  public void OnPointerDown(PointerEventData eventData) {
  }

  public void OnClick() {
    string path = ConfigFileReader.ANDJFHPOLME(Title, Directory, FileName, Extension);
    // A null or empty path skips the write.
    if (!string.IsNullOrEmpty(path)) {
      File.WriteAllBytes(path, pngData);
    }
  }
}
