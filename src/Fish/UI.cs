/*
 * Tracks screen-notch insets and keeps them in static fields that other UI code can read. On
 * Start, and whenever Update sees Screen.orientation change, UpdateSafeArea asks the SDK for the
 * notch size and puts the inset on the left, right or top side according to the orientation. An
 * orientation change also raises DEVICE_ORIENTATION. Canvas-change events rerun Position.Init, and
 * Start calls that handler once as well.
 */
using UnityEngine;

namespace Fish
{
    public class UI : MonoBehaviour
    {
        /// <summary>
        /// Start overwrites this with the real orientation, so Update only reacts to later changes.
        /// </summary>
        ScreenOrientation _orientation = ScreenOrientation.PortraitUpsideDown;

        public static float leftSpace = 0;
        public static float rightSpace = 0;
        public static float topSpace = 0;
        public static float SpaceOffset = 55;
        public static float DynamicIslandOffset = 86;

        public static Transform canvas;
        public static Transform view;

        public static Camera perspectiveCamera;

        void OnEnable()
        {
            EventCenter.Listen(Events.EVT_CANVAS_CHANGE, OnEvtCanvasChange);
        }

        void OnDisable()
        {
            EventCenter.Ignore(Events.EVT_CANVAS_CHANGE, OnEvtCanvasChange);
        }

        void Start()
        {
            // The orientation is recorded before the insets are computed, so the first Update does
            // not treat it as a change.
            _orientation = Screen.orientation;
            UpdateSafeArea();
            // Runs Position.Init once at startup, as a canvas change would.
            OnEvtCanvasChange(null);
        }

        void Update()
        {
            if (_orientation != Screen.orientation)
            {
                _orientation = Screen.orientation;
                UpdateSafeArea();
                EventCenter.Trigger(Events.DEVICE_ORIENTATION);
            }
        }

        void OnEvtCanvasChange(object[] arr)
        {
            Position.Init();
        }

        void UpdateSafeArea()
        {
            var notchSize = Framework4Unity.Instance.sdkInterface.GetScreenNotchSize();
            // A zero notch size clears all three insets, whatever the orientation.
            if (notchSize == 0)
            {
                leftSpace = 0;
                rightSpace = 0;
                topSpace = 0;
            }
            else
            {
                float dynamicWidth = 0;
                // IsIPhoneDynamicIslandDevice as shown returns false, so the notch size clamped to
                // [0, SpaceOffset] is used: a notch of 80 gives 55, and a notch of 30 stays 30.
                if (IsIPhoneDynamicIslandDevice())
                {
                    //灵动岛机型
                    dynamicWidth = DynamicIslandOffset;
                }
                else
                {
                    dynamicWidth = notchSize;
                    dynamicWidth = UnityEngine.Mathf.Clamp(dynamicWidth, 0, SpaceOffset);
                }

                // Only the two landscape orientations use a side inset; every other orientation,
                // including portrait, puts the width into topSpace.
                if (Screen.orientation == ScreenOrientation.LandscapeLeft) //刘海在左边
                {
                    leftSpace = dynamicWidth;
                    rightSpace = 0f;
                    topSpace = 0f;
                }
                else if (Screen.orientation == ScreenOrientation.LandscapeRight) //刘海在右边
                {
                    leftSpace = 0f;
                    rightSpace = dynamicWidth;
                    topSpace = 0f;
                }
                else
                {
                    leftSpace = 0f;
                    rightSpace = 0f;
                    topSpace = dynamicWidth;
                }
            }

            // 打印UI日志,方便测试
            var deviceModel = SystemInfo.deviceModel;
            GameLogger.Info(
                $"UI Device model={deviceModel}, notchSize={notchSize}, Orientation={Screen.orientation}, safeArea={Screen.safeArea}, leftSpace={leftSpace}, rightSpace={rightSpace}");
        }

        /// <summary>
        /// 判断是否灵动岛机型
        /// </summary>
        /// <returns></returns>
        public static bool IsIPhoneDynamicIslandDevice()
        {
            return false;
        }
    }
}
