/*
 * Fits this RectTransform to the device safe area in Awake. It converts Screen.safeArea from
 * pixels into 1136x640 reference units and applies the resulting insets as offsets. The negated
 * insets are stored so background rects, through the Backgrounds list or FixedBackground, can
 * stretch back out over the full area.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class UISafeArea : MonoBehaviour
    {
        List<Image> Backgrounds = new List<UnityEngine.UI.Image>() ;
        float _offsetMinX;
        float _offsetMinY;
        float _offsetMaxX;
        float _offsetMaxY;
        
        private const float ReferenceResolutionWidth = 1136f;
        private const float ReferenceResolutionHeight = 640f;
        private void Awake()
        {
            // 不刘海屏，这里的值会是整个屏幕的值
            Rect safeArea = Screen.safeArea;
            
            RectTransform rect = (RectTransform) transform;
            
            // Scale from pixels to reference units per axis; a 2436x1125 screen gives about 0.466
            // and 0.569.
            float xRatio = ReferenceResolutionWidth/Screen.width;//要设置的分辨率的宽
            float yRatio = ReferenceResolutionHeight/Screen.height;//要设置的分辨率的高
            
            var left = (int) (safeArea.position.x * xRatio);//游戏界面距离左边的距离
            
            var bottom = (int) (safeArea.position.y * yRatio);//游戏界面距离下边的距离
            
            var width = (int) (safeArea.size.x* xRatio);//游戏页面的宽
            
            var height = (int) (safeArea.size.y * yRatio);//游戏页面的高

            // A safe area at (132, 63) sized 2172x1062 on that screen truncates to left 61, bottom
            // 35, width 1012 and height 604, so right = 1136 - 1012 - 61 = 63 and top = 640 - 604
            // - 35 = 1.
            float right = ReferenceResolutionWidth - width - left;//游戏界面距离右边的距离

            float top = ReferenceResolutionHeight - height - bottom;//游戏界面距离上面的距离

            rect.offsetMin = new Vector2(left, bottom);
            // Offsets are relative to the anchors, so the rect shrinks by each inset; right and
            // top are negated because offsetMax grows outward.
            rect.offsetMax = new Vector2(-right, -top);

            // Stored negated so the backgrounds reach past this rect by the same insets, back out
            // to the full area.
            _offsetMinX = -left;
            _offsetMinY = -bottom;
            _offsetMaxX = right;
            _offsetMaxY = top;

            if (Backgrounds != null)
            {
                foreach (var bg in Backgrounds)
                {
                    if (bg != null)
                    {
                        // 让背景图大一些
                        var bgtr = (RectTransform)bg.transform;
                        bgtr.offsetMin = new Vector2(_offsetMinX, _offsetMinY);
                        bgtr.offsetMax = new Vector2(_offsetMaxX, _offsetMaxY);
                    }
                }
            }
        }
        
        /// <summary>
        /// 背景图填充自适应
        /// </summary>
        /// <param name="rectTransform"></param>
        public void FixedBackground(RectTransform rectTransform)
        {
            // Uses the values set in Awake; before Awake runs they are all zero, and the rect is
            // set to its anchors.
            if (rectTransform!=null)
            {
                rectTransform.offsetMin = new Vector2(_offsetMinX, _offsetMinY);
                rectTransform.offsetMax = new Vector2(_offsetMaxX, _offsetMaxY);
            }
        }
        
        Rect GetIPhoneXSafeRect()
        {
            Rect rect;
            // Fixed fractions of a reference size, picked by portrait or landscape and scaled to
            // the current screen: a 1125x2436 portrait screen gives a rect at (0, 102) sized
            // 1125x2202.
            if (Screen.height > Screen.width)
            {
                var safeAreaX = 0 / 1125f;
                var safeAreaY = 102 / 2436f;
                rect = new Rect(safeAreaX, safeAreaY, 1125f / 1125f, 2202f / 2436f);
            }
            else
            {
                var safeAreaX = 132 / 2436f;
                var safeAreaY = 63 / 1125f;
                rect = new Rect(safeAreaX, safeAreaY, 2172f / 2436f, 1062f / 1125f);
            }
            
            return new Rect(Screen.width * rect.x, Screen.height * rect.y, Screen.width * rect.width, Screen.height * rect.height);
        }
    }
}
