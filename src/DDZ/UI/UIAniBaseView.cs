/*
 * Plays an entrance animation each time a popup view is enabled: its "ContentRoot" child gets a
 * quick scale bump while a black image under "BgRoot" fades in. Child lookups are cached across
 * enables. Disabling kills running tweens and clears the background, so the next enable starts
 * fresh.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    //弹窗动画基类
    public class UIAniBaseView : UIBaseView
    {
        protected Transform qwt;

        protected Transform bgroot;

        protected Image bgrootImage;
        /// <summary>
        /// Two 0.05s stages scale to 1.03 and then back to 1, so AniFinsh fires about 0.1s after
        /// enabling. The background fade to 0.9 alpha runs on its own for 0.2s.
        /// </summary>
        protected virtual void ViewAni()
        {
            qwt.DOScale(Vector3.one * 1.03f, 0.05f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                qwt.DOScale(Vector3.one, 0.05f).OnComplete(AniFinsh);
            });

            if(bgrootImage != null)
            {
                bgrootImage.color = new Color(0, 0, 0, 0);
                bgrootImage.DOColor(new Color(0, 0, 0, 0.9f), 0.2f);
            }

            MonoSingleton<GameMgr>.Instance.SmoothStartFun(0.1f);
        }
        protected virtual void AniFinsh()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            if (qwt == null)
            {
                qwt = transform.Find("ContentRoot");
            }

            // Without a ContentRoot the view is put back at its parent's origin and nothing
            // animates.
            if (qwt == null)
            {
                gameObject.transform.localPosition = new Vector3(0, 0, 0);
                return;
            }

            if (bgroot == null)
            {
                bgroot = this.transform.Find("BgRoot");
                if(bgroot != null && bgrootImage == null)
                {
                    bgrootImage = bgroot.GetComponentInChildren<Image>();
                }
            }

            ViewAni();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if(bgrootImage != null)
            {
                bgrootImage.color = new Color(0, 0, 0,0);
                bgrootImage.DOKill();
            }
            if(qwt != null)
            {
                qwt.DOKill();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
