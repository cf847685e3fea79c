/*
 * Keeps an object pinned over a root transform that a perspective camera draws, redrawn through an
 * orthographic-style camera. Init must run first and store both cameras, the root, scale and
 * offset. After that, LateUpdate does work only while both cameras are set and enabled. Each frame
 * it projects the root into perspective viewport space and raises it by _offset. Unless the boss
 * is entering or exiting, it clamps that point inside screen margins. It eases toward that point,
 * converts the result back to world space through the other camera, and sizes the object as a
 * fixed share of that camera's view height.
 */
using UnityEngine;

namespace Fish
{
    public class BossOnePlusOneTowardCamera : MonoBehaviour{
    
        private Transform _root;
        private Camera _camera;
        private Camera _cameraPerspective;
        private bool _bossEnter;
        private bool _bossExit;

        /// <summary>
        /// Share of the camera's full view height the object spans when _scale is 1.
        /// </summary>
        private float _desiredViewportHeight = 0.13888f;
        private float _scale = 1.0f;
        public float _offset = 0.2f;

        private Vector3 _currentScreenPos = Vector3.zero;
        private Vector3 velocity = Vector3.zero;
        private float _smoothTime = 0.1f;

        /// <summary>
        /// Seeds _currentScreenPos from the root's projected position, so the first SmoothDamp
        /// starts there and not from the viewport corner at zero.
        /// </summary>
        public void Init (Camera cam, Camera cameraPerspective, Transform transform, float scale, bool bossEnter, float newOffset) {
            _camera = cam;
            _cameraPerspective = cameraPerspective;
            _root = transform;
            _scale = scale;
            _bossEnter = bossEnter;
            _bossExit = false;
            _offset = newOffset;

            if (_cameraPerspective != null && _cameraPerspective.enabled) {
                _currentScreenPos = cameraPerspective.WorldToViewportPoint (_root.position);
            }
        }

        public void SetBossEnter(bool enter) {
            _bossEnter = enter;
        }
        
        public void SetBossExit(bool enter) {
            _bossExit = enter;
        }

        public void SetOffset(float newOffset) {
            _offset = newOffset;
        }

        public void LateUpdate () {

            if (_camera != null && _cameraPerspective != null && _camera.enabled && _cameraPerspective.enabled) {
                // 每帧重设朝向
                this.transform.forward = _camera.transform.forward;

                // 计算倒角坐标
                Vector3 originalPos = _root.position;

                // Viewport units run 0 to 1, so an _offset of 0.2 raises the point by a fifth of
                // the screen height.
                Vector3 worldOffset = _cameraPerspective.WorldToViewportPoint(originalPos) + new Vector3(0, _offset, 0);
                // Margins apply only while neither enter nor exit is flagged, which lets the
                // object follow the boss past the screen edge then; e.g. y 0.9 + 0.2 = 1.1 is
                // clamped to 0.83.
                if (!_bossEnter && !_bossExit) {
                    worldOffset.x = worldOffset.x >= 0.177f ? worldOffset.x : 0.177f;
                    worldOffset.x = worldOffset.x <= 0.823f ?  worldOffset.x : 0.823f;
                    worldOffset.y = worldOffset.y >= 0.17f ? worldOffset.y : 0.17f;
                    worldOffset.y = worldOffset.y <= 0.83f ? worldOffset.y : 0.83f;
                }
                // Depth at which ViewportToWorldPoint places the point in front of _camera.
                worldOffset.z = 10.0f;
                // velocity is carried between frames by ref, which SmoothDamp needs to ease
                // smoothly over about _smoothTime seconds.
                _currentScreenPos = Vector3.SmoothDamp(_currentScreenPos, worldOffset, ref velocity, _smoothTime);

                Vector3 currentWorldPos = _camera.ViewportToWorldPoint(_currentScreenPos);
                this.transform.position = currentWorldPos;

                // 设置缩放量
                var orthographicSize = _camera.orthographicSize * 2;
                var height = _camera.pixelHeight;
                var scale = height / orthographicSize;
                // Example: orthographicSize 5 gives a view height of 10, so with _scale 1 the
                // object becomes 1.3888 world units tall and wide; z scale is kept.
                var expectWorldHeight = _scale * orthographicSize * _desiredViewportHeight;

                this.transform.localScale = new Vector3(expectWorldHeight, expectWorldHeight, this.transform.localScale.z);
            }
        }
    }
}
