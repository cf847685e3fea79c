/*
 * Plays a timed shuffle overlay. initView binds a close button and loads a Spine shuffle animation
 * asynchronously from the current card background folder. Every OnEnable then starts a
 * three-second countdown that closes the window through DDZUIMgr, and fades in one of three
 * caption images picked at random (Random.Range(1, 4) gives 1, 2 or 3). The close button plays a
 * click sound and closes the window early.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System;

namespace DDZ.UI
{
    /// <summary>
    /// 洗牌遮罩动画
    /// </summary>
    public class UIShuffleCardsEffectView : UIAniBaseView
    {
        // 雷达transform
        private Transform radar;

        // 播放完毕默认时间
        private int TOTAL_TIME = 3;

        private Button btn_x;
        // 计时器句柄
        private Coroutine coroutime;



        private Image image;


        #region 生命周期

        public override void initView()
        {
            // 获取子物体
            Transform content_transform = transform.Find("ContentRoot");
            image = content_transform.Find("image").GetComponent<Image>();

            btn_x = content_transform.Find("btn_close").GetComponent<Button>();
            // Existing listeners are removed first, so repeated initView calls leave exactly one
            // close handler.
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIShuffleCardsEffectView>();
            });

            Transform cardSkeletonGraphicTransform = content_transform.Find("cardSkeletonGraphic");
            // The skeleton object stays hidden until its SkeletonDataAsset has loaded; the
            // callback then assigns the asset, initializes the graphic and shows it.
            cardSkeletonGraphicTransform.gameObject.SetActiveEx(false);
            var cardSkeletonGraphic = cardSkeletonGraphicTransform.GetComponent<SkeletonGraphic>();
            if (cardSkeletonGraphic != null)
            {
                string skeletonPath = MonoSingleton<TableManager>.Instance.GetCardBgDir() + "/xipai/xipai_SkeletonData.asset";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(skeletonPath, typeof(SkeletonDataAsset), (data) =>
                {
                    cardSkeletonGraphic.skeletonDataAsset = data as SkeletonDataAsset;
                    cardSkeletonGraphic.Initialize(true);
                    cardSkeletonGraphic.enabled = true;
                    cardSkeletonGraphicTransform.gameObject.SetActiveEx(true);
                });
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Init();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        #endregion


        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // 自动关闭
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));


            // 文案
            LoadLocalImage(string.Format("UI/Atlas/table_base/other/xipaiwenzi{0}.png",
                 UnityEngine.Random.Range(1, 4)), image);


            // Fade in over 0.5s, hold for 2s, fade out over 0.3s: 2.8s in total, which ends before
            // the 3s countdown closes the window.
            Sequence seq_appear = DOTween.Sequence();
            // 淡入
            seq_appear.Append(image.DOFade(1f, 0.5f));
            // 维持一段时间
            seq_appear.AppendInterval(2f);
            // 淡出
            seq_appear.Append(image.DOFade(0f, 0.3f));
            seq_appear.AppendCallback(() =>
            {
            });
        }

        /// <summary>
        ///  加载本地图片
        /// </summary>
        private void LoadLocalImage(string imgPath, Image image)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), (imgSp) =>
            {
                // The target image may be gone, or the load may return null, by the time the
                // callback runs, so both are checked before the sprite is set and sized.
                if (image == null || imgSp == null)
                    return;
                image.sprite = (Sprite)imgSp;
                image.SetNativeSize();
            });
        }

        /// <summary>
        /// 自动关闭计时器
        /// </summary>
        private IEnumerator TimeCountDown(int time)
        {
            // Counts whole seconds, e.g. time 3 waits one second three times and then calls Over;
            // a time of 0 calls Over on the coroutine's first step.
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
            }
            Over();
        }

        private void Over()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIShuffleCardsEffectView>();
        }
    }
}
