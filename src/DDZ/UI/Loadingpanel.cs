/*
 * Loading-screen panel that, on each enable, picks a background, shows a random tip and starts a
 * looping dots animation. The background choice reads the PlayerPrefs key InLoadingSpecial: an
 * empty or missing value shows Bg, and any other value shows Bg_special. The tip is replaced by a
 * repeating timer event keyed by UI_LOGINGTIPS_TEST. OnDisable removes that event and kills the
 * dots tween, so enable and disable must stay paired.
 */
using DDZ.UI;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class Loadingpanel : MonoBehaviour
    {
        private Text loadingTest;
        private GameObject bg;
        private Text text1;

        protected void OnEnable()
        {
            var bg1 = transform.Find("Image/Bg").gameObject;
            var bg2 = transform.Find("Image/Bg_special").gameObject;
            var tempBg = PlayerPrefs.GetString("InLoadingSpecial");

            bg1.SetActiveEx(string.IsNullOrEmpty(tempBg));
            bg2.SetActiveEx(!string.IsNullOrEmpty(tempBg));

            showRandomStr();
            animationStr();
        }

        protected void OnDisable()
        {
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_LOGINGTIPS_TEST);
            // Stops the looping dots tween started in animationStr; OnEnable starts a new one.
            text1.DOKill();
        }

        protected void showRandomStr()
        {
            loadingTest = transform.Find("LoginTips/test").GetComponent<Text>();
            bg = transform.Find("LoginTips/bg").gameObject;
            string[] test = {"星乐斗地主，分分钟百万金币！", "巅峰场二缺一，等你来战！", "嘘！听说反馈建议给客服有神秘礼包！", "没什么事情是一把斗地主解决不了的！", "参加活动免费拿头像框气泡等装扮哦~" , "出烂牌，给他十连冲天锤！"};
            System.Random rand = new System.Random();
            int n = rand.Next(0, test.Length);
            var pre = n;
            loadingTest.text = test[n];
            // The tip bubble keeps its current height and is widened to the text's preferred width
            // plus 100; for example, a 380-unit-wide tip gives a 480-unit background.
            float bg_height = bg.GetComponent<RectTransform>().rect.height;
            bg.GetComponent<RectTransform>().sizeDelta = new Vector2(loadingTest.preferredWidth + 100, bg_height);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_LOGINGTIPS_TEST, () =>
            {
                // Redraws until the index differs from the last one shown, so the same tip never
                // appears twice in a row; with six tips, each draw has a one-in-six chance of
                // matching.
                while (n == pre)
                {
                    n = rand.Next(0, test.Length);
                }
                loadingTest.text = test[n];
                bg.GetComponent<RectTransform>().sizeDelta = new Vector2(loadingTest.preferredWidth + 100, bg_height);
                pre = n;
            }, 3, -1);
        }

        protected void animationStr()
        {
            text1 = transform.Find("LoginTips/Text/Text1").GetComponent<Text>();
            Tweener t = text1.DOText(".<size=10> </size>.<size=10> </size>.<size=10> </size>", 1.5f).SetLoops(-1);
        }

    }
}
