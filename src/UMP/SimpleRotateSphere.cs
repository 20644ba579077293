/*
 * Rotates the main camera while the left mouse button is dragged, turning vertical mouse movement
 * into pitch and horizontal movement into yaw.
 */
using UnityEngine;

namespace UMP
{
    public class SimpleRotateSphere : MonoBehaviour
    {

        [SerializeField, Range(1f, 100f)]
        private float _rotationSpeed = 4f;

        /// <summary>
        /// Null means no drag is in progress; it is set on button press and cleared on release.
        /// </summary>
        Vector2? _lastMousePosition;
        /// <summary>
        /// Accumulated pitch and yaw in degrees; the rotation is rebuilt from these each time, so
        /// roll stays zero.
        /// </summary>
        float x; float y;

        Transform _transform;

        private void Awake() {
            _transform = Camera.main.transform;
        }

        void Update() {
            if (_lastMousePosition != null) {
                if (Input.GetMouseButton(0)) {
                    // Positions are compared as truncated integers, so sub-pixel movement causes
                    // no rotation and leaves the stored position unchanged.
                    if (
                            (int)_lastMousePosition.Value.x != (int)Input.mousePosition.x ||
                            (int)_lastMousePosition.Value.y != (int)Input.mousePosition.y
                        ) {
                        x += (_lastMousePosition.Value.y - Input.mousePosition.y) * Time.deltaTime * _rotationSpeed;
                        y -= (_lastMousePosition.Value.x - Input.mousePosition.x) * Time.deltaTime * _rotationSpeed;
                        _transform.rotation = Quaternion.Euler(x, y, 0);
                        _lastMousePosition = Input.mousePosition;
                    }
                } else {
                    _lastMousePosition = null;
                }
            } else if (Input.GetMouseButtonDown(0)) {
                _lastMousePosition = Input.mousePosition;
            }
        }

    }
}
