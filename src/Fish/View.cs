/*
 * Tracks screen orientation. Static properties give the UI design size for the current
 * orientation, and SetOrientation chooses which rotations are allowed. Each View instance posts
 * DEVICE_ORIENTATION whenever the screen size changes, or one second after SetOrientation runs.
 * Awake forces landscape at start.
 */
using UnityEngine;

namespace Fish
{
    public class View : MonoBehaviour
    {
        /// <summary>
        /// This field is static, so a post scheduled by SetOrientation is picked up by any updating
        /// View. A value of 0 means no delayed post is pending.
        /// </summary>
        private static float _postEventTime = 0f;

        /// <summary>
        /// These start at 0, so the first Update always sees a change and posts once.
        /// </summary>
        private int _oldScreenWidth = 0;
        private int _oldScreenHeight = 0;
        private static bool enableLandscape;

        public static bool IsPortrait 
        {
            get
            {
                // Only plain Portrait counts as portrait; every other value, PortraitUpsideDown
                // included, reads as landscape.
                return Screen.orientation == ScreenOrientation.Portrait;
            }
        }

        public static int UIWidth
        {
            get
            {
                // Portrait gives 640 by 1136, and landscape gives 1136 by 640.
                return IsPortrait ? Const.DESIGN_HEIGHT : Const.DESIGN_WIDTH;
            }
        }

        public static int UIHeight
        {
            get
            {
                return IsPortrait ? Const.DESIGN_WIDTH : Const.DESIGN_HEIGHT;
            }
        }

        public static int UIWidthHD
        {
            get
            {
                return IsPortrait ? Const.DESIGN_WIDTH_PORTRAIT_HD : Const.DESIGN_HEIGHT_PORTRAIT_HD;
            }
        }

        public static int UIHeightHD
        {
            get
            {
                return IsPortrait ? Const.DESIGN_HEIGHT_PORTRAIT_HD : Const.DESIGN_WIDTH_PORTRAIT_HD;
            }
        }

        public static void SetOrientation(bool supportLandscape, bool supportPortrait)
        {
            Screen.autorotateToLandscapeLeft = supportLandscape;
            Screen.autorotateToLandscapeRight = supportLandscape;
            Screen.autorotateToPortrait = supportPortrait;
            Screen.autorotateToPortraitUpsideDown = false;
            // Awake sets enableLandscape to true, so this preference is written only if
            // SetOrientation runs before any View has woken.
            if (supportLandscape && !enableLandscape)
            {
                enableLandscape = true;
                PlayerPrefs.SetInt("enable_screen_landscape", 1);
            }
            if (supportLandscape && !supportPortrait)
            {
                // A portrait screen is first forced to LandscapeLeft. AutoRotation then lets it
                // turn between the two landscape sides allowed above.
                if (Screen.orientation == ScreenOrientation.Portrait)
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                }
                Screen.orientation = ScreenOrientation.AutoRotation;
            }
            else if (supportPortrait && !supportLandscape)
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
            else if(supportLandscape && supportPortrait)
            {
                Screen.orientation = ScreenOrientation.AutoRotation;
            }
            else
            {        
                // When neither orientation is supported, the screen falls back to a fixed
                // LandscapeLeft.
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }

            // Schedules a DEVICE_ORIENTATION post one second later. If Update sees a size change
            // first, it posts at once and cancels this one.
            _postEventTime = Time.time + 1;
        }

        void Update()
        {
            if (Screen.width != _oldScreenWidth || Screen.height != _oldScreenHeight)
            {
                _oldScreenWidth = Screen.width;
                _oldScreenHeight = Screen.height;
                EventCenter.Post("DEVICE_ORIENTATION");
                _postEventTime = 0;
            }
            if (_postEventTime > 0 && Time.time >= _postEventTime)
            {
                EventCenter.Post("DEVICE_ORIENTATION");
                _postEventTime = 0;
            }
        }

        void Awake()
        {
            // The flag is set to true just before the test, so the landscape branch is the one
            // taken.
            enableLandscape = true;
            if(enableLandscape)
            {
                //强制进入游戏横屏
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
            }
            else
            {
                Screen.orientation = ScreenOrientation.Portrait;
                Screen.autorotateToLandscapeLeft = false;
                Screen.autorotateToLandscapeRight = false;
                Screen.autorotateToPortrait = true;
                Screen.autorotateToPortraitUpsideDown = false;                
            }
        }
    }
}
