/*
 * Plays the big-bang landlord card reveal. A copy of a hidden child prefab fades in face down,
 * flips to show its card number, pauses, then shrinks and flies to a target transform, where it
 * raises the identity-show event and destroys itself. PlayDizhuCardFly stores the target and
 * number in fields, then starts a coroutine that builds the whole tween chain at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UniFramework.Event;
using DG.Tweening;


namespace DDZ.UI
{
    /// <summary>
    /// 大爆炸地主牌类，控制大爆炸地主牌的动画播放
    /// </summary>
    public class DDZBigBangLandlordCard : MonoBehaviour
    {

        /// <summary>
        /// Used only as the coroutine's final wait; the tween chain is not tied to the coroutine
        /// and keeps running after it ends.
        /// </summary>
        const float DIZHUMAO_DELAY_TIME = 0.73333335f;    //整体动画中平均间隔移动时间
        const float DIZHUMAO_MOVE_TIME = 0.35f;         //每个秒牌移动的时间

        private Transform endPos;         //结束于微技能图标的位置
        private int serverCard;   //后台发牌
        private GameObject movePref;       //做地主移动动画的预置
        private GameObject moveGo;
        private GameObject endGo;

        void Awake()
        {
            Init();
        }

        void Init()
        {
            movePref = transform.Find("Fx/BigBangCardPrefab").gameObject;
        }

        /// <summary>
        /// Init runs again when the prefab lookup is missing, for example when this is called
        /// before Awake; both branches then start the same coroutine.
        /// </summary>
        public void PlayDizhuCardFly(Transform _endPos, int _serverCard)
        {
            endPos = _endPos;
            serverCard = _serverCard;
            if (movePref == null)
            {
                Init();
                StartCoroutine(DizhuCardAniShow());
            }
            else
            {
                StartCoroutine(DizhuCardAniShow());
            }
        }


        /// <summary>
        /// Destroys only the copy most recently stored in moveGo.
        /// </summary>
        public void Reset()
        {
            GameObject.Destroy(endGo);
            GameObject.Destroy(moveGo);
        }

        IEnumerator DizhuCardAniShow()
        {

            float moveTime = 0.5f;
            GameObject moveGo = Instantiate(movePref, transform);
            this.moveGo = moveGo;
            // The tween callback captures this local copy, so a later call that overwrites the
            // field does not change the number this card shows.
            int serverCard = this.serverCard;
            DDZBigBangCardEndgameClickable cardComponent = moveGo.gameObject.AddComponent<DDZBigBangCardEndgameClickable>();
            //先让他们渐现
            moveGo.SetActive(true);

            var img = moveGo.transform.Find("Panel/Front/Back").gameObject;

            img.SetActive(true);
            // Alpha starts at 0, so the 0.5 s fade-in is the first visible step; the face is set
            // only once the fade completes.
            moveGo.transform.GetComponent<CanvasGroup>().alpha = 0;
            moveGo.transform.GetComponent<CanvasGroup>().DOFade(1, 0.5f).onComplete += () =>
            {
                cardComponent.SetCardInfoByNum(serverCard,true);
                moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y + 20, 0.16f);
                // Flip: X shrinks to 0.1 over 0.16 s while the card rises 20 units, and the back
                // image is hidden at that midpoint; X then returns to 1 over 0.07 s while the card
                // drops back.
                moveGo.transform.DOScaleX(0.1f, 0.16f).onComplete += () =>
                {
                    //过了一半时间就翻面
                    img.SetActive(false);

                    moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y - 20, 0.07f);
                    moveGo.transform.DOScaleX(1f, 0.07f).onComplete += () =>
                    {
                        // Tweens to the current Y, so it only holds the card still for moveTime
                        // (0.5 s) before the flight.
                        moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y, moveTime).onComplete += () =>
                        {
                            moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y, 0.3f);
                            moveGo.transform.DOScale(0.3f, moveTime);
                            // Flies to the target's world position while scaling to 0.3, both over
                            // 0.5 s; the event is sent before the copy is destroyed.
                            moveGo.transform.DOMove(endPos.transform.position, moveTime).SetEase(Ease.InQuad).onComplete += () =>
                            {
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_BRIGHT_IDENTITY_SHOW);

                                Destroy(moveGo);
                            };
                        };
                    };
                };
            };


            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);

        }

        /// <summary>
        /// Only records the target and makes sure the prefab is found; it starts no animation.
        /// </summary>
        public void SetDizhumaoShow(Transform _endPos)
        {
            endPos = _endPos;
            if (movePref == null)
            {
                Init();
            }
        }
    }
}
