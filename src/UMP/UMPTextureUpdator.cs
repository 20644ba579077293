/*
 * Shows the player's decoded video frames in a RawImage. When the player reports an image is
 * ready, a texture of matching size is created and assigned. Each frame, Update copies the
 * player's raw buffer into it only when the frame mark has changed. On stop the texture is
 * destroyed, which halts uploads. Handlers are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace UMP
{
    public class UMPTextureUpdator : MonoBehaviour
    {
        [SerializeField]
        private RawImage _image;
        [SerializeField]
        private UniversalMediaPlayer _player;
        private Texture2D _videoTexture;
        /// <summary>
        /// Compared against the player's frame mark so the same buffer is not uploaded twice.
        /// </summary>
        private long _lastUpdatedIndex;

        private void DestroyOldTexture()
        {
            if (_videoTexture != null)
            {
                Destroy(_videoTexture);
            }

            // A null texture also stops Update from reading ImageBuf until the next image-ready
            // event.
            _videoTexture = null;
        }

        private void HandleNewTexture(Texture inTexture)
        {
            if (_videoTexture != null)
            {
                Destroy(_videoTexture);
            }

            // Only the width and height are taken from inTexture; its pixels arrive later through
            // ImageBuf in Update.
            _videoTexture = MediaTextureUtility.CreateDesktopTexture(inTexture.width, inTexture.height);
            _videoTexture.Apply();

            _image.texture = _videoTexture;
        }

        private void Start()
        {
            // start event
            _player.AddImageReadyEvent(HandleNewTexture);
            _player.AddStoppedEvent(DestroyOldTexture);
        }

        private void Update()
        {
            if (_videoTexture != null && _lastUpdatedIndex != _player.CurrentFrameMark)
            {
                _videoTexture.LoadRawTextureData(_player.ImageBuf);
                // Apply uploads the loaded bytes to the GPU; without it the image keeps showing
                // the previous frame.
                _videoTexture.Apply();
                _lastUpdatedIndex = _player.CurrentFrameMark;
            }
        }

        private void OnDestroy()
        {
            // Unsubscribing keeps the player from calling handlers on a destroyed component.
            _player.RemoveImageReadyEvent(HandleNewTexture);
            _player.RemoveStoppedEvent(DestroyOldTexture);
        }
    }
}
