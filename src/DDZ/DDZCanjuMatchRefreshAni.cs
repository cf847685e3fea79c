/*
 * Plays a logo background animation on one half, or the full width, of the screen. It resizes a
 * background image and rescales its texture, then drives a shader texture offset through a
 * reusable DOTween sequence. On the first call, Init copies the image's material so texture
 * changes stay on this instance, then caches the Animator state hash. Each PlayAni call restarts
 * the Animator state and lays out the image for the given side. It then replays the sequence,
 * building it the first time only. OnDestroy kills the sequence.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZCanjuMatchRefreshAni : MonoBehaviour
    {
        private Material _mat;
        private RectTransform _rect;
        private Animator _ani;
        private int _aniHash;
        private Sequence _seq;
        /// <summary>
        /// Reference layout size; widths below are measured in these units, not in pixels.
        /// </summary>
        const int OriWidth = 1560;
        const int OriHeight = 720;
        private float _screenWidth;
        private bool _isInit = false;
        void Init()
        {
            if(_isInit)return;
            _isInit = true;
            // Screen width scaled to a 720-unit height. For example, 1920x1080 gives 1920 * (720 /
            // 1080) = 1280 units.
            _screenWidth = Screen.width * (OriHeight / (float) Screen.height);
            _rect = transform.Find("root/bg_image").GetComponent<RectTransform>();
            var img = _rect.GetComponent<Image>();
            var srcMat = img.material;
            _ani = transform.GetComponent<Animator>();
            // A new Material instance built from the image's material, so changing texture scale
            // and offset does not affect other Images that use the source material.
            _mat = new Material(srcMat);
            img.material = _mat;
            _aniHash = Animator.StringToHash("ddz_zc_logo_bg_an");
        }
        public void PlayAni(string pos)
        {
            Init();
            _ani.Play(_aniHash, 0, 0f);
            Vector2 offset = new Vector2(0f, -0.5f);
            var width = 1f;
            var scaleFactor = new Vector2(1f, 1f);

            switch (pos)
            {
                case "left":
                    width=_screenWidth/2f;
                    _rect.SetSizeDeltaWidth(width);
                    // Samples only the part of the texture that fits the half width. With 1280
                    // units, width 640 gives scale 640 / 1560 ≈ 0.41 and offset (1 - 0.41) / 2 ≈
                    // 0.295, which centers the sampled strip.
                    scaleFactor.x = width / OriWidth;
                    _mat.SetTextureScale("_MainTex", scaleFactor);
                    var x = (1f - scaleFactor.x) / 2f;
                    _mat.SetTextureOffset("_MainTex", new Vector2(x, 0f));
                    // Moves the node left by half its width so the image covers the left half of
                    // the screen; "right" mirrors this with a positive x.
                    transform.localPosition = new Vector3(-width / 2, 0f, 0f);
                    break;
                case "right":
                    width=_screenWidth/2f;
                    _rect.SetSizeDeltaWidth(width);
                    scaleFactor.x = width / OriWidth;
                    _mat.SetTextureScale("_MainTex", scaleFactor);
                    var xx = (1f - scaleFactor.x) / 2f;
                    _mat.SetTextureOffset("_MainTex", new Vector2(xx, 0f));
                    transform.localPosition = new Vector3(width / 2, 0f, 0f);
                    break;
                case "middle":
                    width = OriWidth;
                    _rect.SetSizeDeltaWidth(width);
                    scaleFactor.x = 1f;
                    _mat.SetTextureScale("_MainTex", scaleFactor);
                    _mat.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
                    transform.localPosition = new Vector3(0, 0f, 0f);
                    break;
            }
            // The sequence has auto-kill turned off, so later calls replay it with Restart instead
            // of building a new one.
            if (_seq != null)
            {
                
                _seq.Restart(true, -1f);
                return;
            }
            _seq = DOTween.Sequence();
            _seq.SetAutoKill(false);
            // Timeline: set the starting offset, wait 0.17 s, tween y to 0.3 over 0.17 s, wait
            // 0.45 s, then tween y to 0.9 over 0.25 s. The whole run takes about 1.04 s.
            _seq.AppendCallback(() =>
            {
                _mat.SetTextureOffset("_TextureSample0", offset);
            });
            _seq.AppendInterval(0.17f);
            _seq.Append(DOTween.To(() => offset.y, value =>
            {
                offset.y = value;
                _mat.SetTextureOffset("_TextureSample0", offset);
            }, 0.3f, 0.17f));
            _seq.AppendInterval(0.45f);
            _seq.Append(DOTween.To(() => offset.y, value =>
            {
                offset.y = value;
                _mat.SetTextureOffset("_TextureSample0", offset);
            }, 0.9f, 0.25f));
            _seq.AppendCallback(() => { QDebug.Log("anifinish");});
        }
        private void OnDestroy()
        {
            // Kills the sequence that auto-kill would otherwise keep alive after this component is
            // gone.
            _seq?.Kill();
            _seq = null;
        }
    }
}
