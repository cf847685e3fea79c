/*
 * Shows a card deck whose visibility is set by its scale: 0 hides it, 1 shows it, and 2.5 with a
 * looping pulse enlarges it. Each show or hide first kills the pulse sequence and every tween on
 * the transform, so a new state never mixes with a running animation. Init zeroes the scale,
 * applies the card back and registers for the event that re-applies it; OnDestroy removes that
 * listener.
 */
namespace DDZ
{
    using DG.Tweening;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class DarkCardDeck : DDZMonoBehaviour
    {
        /// <summary>
        /// Holds the looping pulse built by ShowBigByAni; it is null when no pulse has been built.
        /// </summary>
        public Sequence deckSeq;

        private void OnAddListener()
        {
            EventCenter.Instance.Register(0x106e, new EventCenter.EventNoneHandler(this.UpdateMyDecoration));
        }

        private void OnDestroy()
        {
            this.OnRemoveListener();
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(0x106e, new EventCenter.EventNoneHandler(this.UpdateMyDecoration));
        }

        /// <summary>
        /// Expects a child named "back". When that child has no Image, the card back is left
        /// unchanged.
        /// </summary>
        private void UpdateCardBack()
        {
            Image component = base.transform.Find("back").GetComponent<Image>();
            if (component != null)
            {
                MonoSingleton<TableManager>.Instance.ChangeCardBg(component, true);
            }
        }

        private void UpdateMyDecoration()
        {
            this.UpdateCardBack();
        }

        /// <summary>
        /// Unlike the show methods, it leaves deckSeq set after killing it.
        /// </summary>
        public void Hide()
        {
            if (this.deckSeq != null)
            {
                this.deckSeq.Kill(false);
            }
            base.transform.DOKill(false);
            base.transform.localScale = Vector3.zero;
        }

        public void Init()
        {
            base.transform.localScale = Vector3.zero;
            this.UpdateCardBack();
            this.OnAddListener();
        }

        public void Show()
        {
            if (this.deckSeq != null)
            {
                this.deckSeq.Kill(false);
                this.deckSeq = null;
            }
            base.transform.DOKill(false);
            base.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Grows to 2.5 in 0.3 s, then runs callback. After a further 0.1 s it pulses between 2.75
        /// and 2.5 in 0.06 s steps, yoyoing until another show or hide kills it.
        /// </summary>
        public void ShowBigByAni(Action callback = null)
        {
            if (this.deckSeq != null)
            {
                this.deckSeq.Kill(false);
                this.deckSeq = null;
            }
            base.transform.DOKill(false);
            base.transform.DOScale(2.5f, 0.3f).SetEase<Tweener>(Ease.OutQuart).OnComplete<Tweener>(delegate {
                if (callback != null)
                {
                    callback();
                }
                GameCommon.DelayCallBack(0.1f, delegate {
                    // The delayed call targets the transform, so DOKill in Hide, Show or
                    // ShowNormalByAni cancels it within that 0.1 s.
                    if (this.deckSeq == null)
                    {
                        this.deckSeq = DOTween.Sequence();
                    }
                    this.deckSeq.Append(base.transform.DOScale(2.75f, 0.06f));
                    this.deckSeq.Append(base.transform.DOScale(2.5f, 0.06f));
                    this.deckSeq.SetLoops<Sequence>(-1, LoopType.Yoyo);
                }).SetTarget<Tween>(base.transform);
            });
        }

        /// <summary>
        /// Returns to scale 1 in 0.1 s. The callback runs only if the tween completes, not if it is
        /// killed first.
        /// </summary>
        public void ShowNormalByAni(Action callback = null)
        {
            if (this.deckSeq != null)
            {
                this.deckSeq.Kill(false);
                this.deckSeq = null;
            }
            base.transform.DOKill(false);
            base.transform.DOScale(1f, 0.1f).SetEase<Tweener>(Ease.InOutQuart).OnComplete<Tweener>(delegate {
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }
}
