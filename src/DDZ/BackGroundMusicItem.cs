/*
 * Animates one background cell image in step with the handler's ModeType. Each frame Update first
 * checks for a mode change, resets alpha, scale and rotation, and hands the item back to the
 * handler through PushInItemList. It then runs the animation for the current mode. The handler
 * marks an item busy by taking it out of its pool or by setting band, changeFlag or
 * initChangeAlpha, and the item returns itself to the pool when its fade or flip ends. Init must
 * run before the first Update, because Update reads _handler and img without checks.
 */
using System;
using UnityEngine;

using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ
{
    /// <summary>
    /// 动态背景音乐物体简单实现
    /// </summary>
    public class BackGroundMusicItem : MonoBehaviour
    {
        /// <summary>
        /// Index into the handler's _audioBandBuffer, used by mode 1. A value of -1 means no band
        /// is assigned, and it is set back to -1 when the fade ends.
        /// </summary>
        public int band = -1;
        //私有组件容器
        private Image img;
        public string _key = "";
        /// <summary>
        /// Target alpha written by the handler. Mode 2 shows max(minAlpha, this value), and mode 5
        /// fades down from it.
        /// </summary>
        public float initChangeAlpha = 0;
        //最小透明度
        float minAlpha;
        //是否开始变化
        public bool changeFlag = false;  // 模式3使用，光波纹效果使用
        /// <summary>
        /// Per-frame alpha step used by the fades in modes 1 and 5.
        /// </summary>
        private float changeAlpha = 0.03f; //模式3使用，光波纹效果使用
        /// <summary>
        /// Per-frame x-scale step for mode 3. Its sign flips after each full flip, so the next pass
        /// runs the other way.
        /// </summary>
        private float changeScale = -0.03f; //模式3使用，缩放改变
        private float endChangeScale = -1f; //模式3使用，缩放改变，终值
        private float changeRotate = 1f; // 模式4用，开始旋转焦点

        //最小色值 : 5/255
        float tempRotate = 0;
        /// <summary>
        /// Idle alpha for ripple items in mode 5. Case 5 treats curAlpha equal to this value as an
        /// idle item rather than a fading one.
        /// </summary>
        float tempMinAlpha = 5 / 255f;
        //起始颜色
        Color originColor = Color.black;
        float curAlpha = 0; // 当前物体透明度
        float changeTime = 0;
        private UIBackGroundMusicHandler _handler;
        public bool isRipple = false;
        public bool isPost = false;
        private int curType = 0;

        void Start()
        {
        }

        public void Init(UIBackGroundMusicHandler handler, string key)
        {
            _key = key;
            _handler = handler;
            img = GetComponent<Image>();
            // minAlpha is the alpha the image has at Init. Modes 1 and 2 end each frame at or
            // above it.
            minAlpha = img.color.a;
            curAlpha = img.color.a;
            originColor = img.color;
        }
        void Update()
        {
            // A mode change is applied only when the item has a key; an item with an empty key
            // keeps its old curType.
            if (curType != _handler.ModeType)
            {
                if (!string.IsNullOrEmpty(_key))
                {
                    changeFlag = false;
                    curType = _handler.ModeType;
                    curAlpha = minAlpha; // 当前物体透明度
                    // Ripple items in mode 5 start at tempMinAlpha, so case 5 picks up
                    // initChangeAlpha on its first frame.
                    if (_handler.ModeType == 5 && isRipple)
                    {
                        curAlpha = tempMinAlpha;
                    }
                    tempRotate = 0;
                    changeScale = -0.03f; //模式3使用，缩放改变
                    endChangeScale = -1f; //模式3使用，缩放改变，终值
                    img.color = new Color(1, 1, 1, curAlpha);
                    transform.localScale = Vector3.one;
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    // Puts the item back in the handler's pool; PushInItemList ignores keys that
                    // are already present.
                    _handler.PushInItemList(_key, this);
                }
            }

            switch (curType)
            {
                case 1:
                    // curAlpha equal to minAlpha marks an idle item, so the band value is read
                    // only once, at the start of a flash.
                    if (band >= 0 && curAlpha == minAlpha)
                    {
                        curAlpha = _handler._audioBandBuffer[band];
                        img.color = new Color(1, 1, 1, curAlpha);
                    }
                    changeTime += Time.deltaTime;
                    // Example: a band value of 0.5 with minAlpha 0.1 falls by 0.03 per frame and
                    // reaches 0.08 after 14 frames, where it snaps back to 0.1. The 0.8 s limit
                    // ends slower fades. An idle item with band -1 also drops below minAlpha here
                    // and is reset in the same frame, so it stays at minAlpha.
                    curAlpha -= changeAlpha;
                    if (changeTime > 0.8f || curAlpha <= minAlpha)
                    {
                        changeTime = 0; // 当前物体透明度
                        curAlpha = minAlpha;
                        band = -1;
                        _handler.PushInItemList(_key, this);
                    }
                    img.color = new Color(1, 1, 1, curAlpha);
                    break;
                case 2:
                    // Only items the handler marked isPost follow initChangeAlpha; the rest are
                    // held at minAlpha.
                    if (isPost)
                    {
                        curAlpha = Mathf.Max(minAlpha, initChangeAlpha);
                        img.color = new Color(1, 1, 1, curAlpha);
                    }
                    else
                    {
                        if (curAlpha != minAlpha)
                        {
                            curAlpha = minAlpha;
                            img.color = new Color(1, 1, 1, curAlpha);
                        }
                    }
                    break;
                case 3:
                    if (changeFlag)
                    {
                        float scale = 0;
                        scale = transform.localScale.x + changeScale;


                        // Starting from scale 1, the x scale steps 0.97, 0.94, and so on. It first
                        // reaches |scale| >= 1 at about -1.01 after 67 frames, where it is snapped
                        // to -1 and the item rejoins the pool.
                        if (Mathf.Abs(scale) >= 1)
                        {
                            changeFlag = false;
                            scale = endChangeScale;
                            _handler.PushInItemList(_key, this);

                            // Flipping both signs makes the next flip run from -1 back to +1.
                            changeScale = -changeScale;
                            endChangeScale = -endChangeScale;
                        }
                        transform.localScale = new Vector3(scale, 1, 1);
                    }
                    break;
                case 4:
                    // Rotation grows by 1 degree every frame with no upper bound; only a mode
                    // change resets it.
                    tempRotate = tempRotate + changeRotate;
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, tempRotate));
                    break;
                case 5:
                    if (isRipple)
                    {
                        // Example: with initChangeAlpha 0.4, alpha steps down 0.03 per frame and
                        // passes 5/255 after 13 frames, where it is clamped and the item rejoins
                        // the pool.
                        if (curAlpha == tempMinAlpha)
                        {
                            curAlpha = initChangeAlpha;
                            img.color = new Color(1, 1, 1, curAlpha);
                        }
                        curAlpha = curAlpha - changeAlpha;

                        if (curAlpha <= tempMinAlpha)
                        {
                            curAlpha = tempMinAlpha;
                            _handler.PushInItemList(_key, this);
                        }
                        img.color = new Color(1, 1, 1, curAlpha);
                    }
                    break;
            }
        }
    }
}
