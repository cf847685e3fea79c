/*
 * Shows a click effect where the mouse is pressed, except during a table game. Ten effect objects
 * are found under ContentRoot/Clicks in Awake. Each click reuses the first inactive one, gives it
 * a random sprite that differs from the last one, and places it at the pointer. This class only
 * activates the effects and never deactivates them.
 */
using QFramework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ScreenClick : MonoBehaviour
    {
        public Sprite[] clickSprites;
        private RectTransform[] effect = new RectTransform[10];
        private float desTime = 1f;
        private Image[] image1 = new Image[10];
        private Image[] image2 = new Image[10];
        private Canvas UICanvas;
        private Vector2 point;
        /// <summary>
        /// Index of the previous sprite, so that two clicks in a row never show the same one.
        /// </summary>
        private int lastNum = -1;
        private void Awake()
        {
            for (int i = 0; i <= 9; i++)
            {
                Transform tmp = transform.Find($"ContentRoot/Clicks/ClickUI{i}");
                effect[i] = tmp.gameObject.GetComponent<RectTransform>();
                image1[i] = tmp.Find("Node/Click").GetComponent<Image>();
                image2[i] = tmp.Find("Node/ClickADD").GetComponent<Image>();
            }
            UICanvas = this.transform.parent.GetComponent<Canvas>();
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0) && !TableManager.Instance.IsInTableGame())
            {
                // Converts the screen position into the local space of the parent Canvas using
                // that canvas's worldCamera.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(UICanvas.transform as RectTransform
                    , Input.mousePosition, UICanvas.worldCamera, out point);
                // The integer Range excludes its upper bound, so the result is 0 to 4, and
                // clickSprites needs at least five entries.
                int nowStreak = UnityEngine.Random.Range(0, 5);
                // On a repeat the index is nudged (2 becomes 3) or, at 4, rerolled over 0 to 3.
                // Either way it differs from the last one.
                if (lastNum == nowStreak)
                {
                    if (nowStreak == 4)
                        nowStreak = UnityEngine.Random.Range(0, 4);
                    else
                        nowStreak++;
                }
                    lastNum = nowStreak;

                int idx = GetCanShowEffectIdx();
                
                image1[idx].sprite = clickSprites[nowStreak];
                image2[idx].sprite = clickSprites[nowStreak];
                effect[idx].gameObject.SetActiveEx(true);
                effect[idx].anchoredPosition = point;
            }
        }

        /// <summary>
        /// Returns the first inactive slot. When all ten are active it returns 0, so slot 0 is
        /// moved to the new click.
        /// </summary>
        private int GetCanShowEffectIdx()
        {
            int ret = 0;
            for (int i = 0; i <= 9; i++)
            {
                if (!effect[i].gameObject.activeSelf)
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }
    }
}
