/*
 * Plays the landlord-card reveal. A copy of a hidden card template fades in and flips to show the
 * card number from the server. It then pauses, shrinks and flies to a target transform, fires an
 * event and destroys itself. PlayDizhuCardFly stores the target and card number in fields, and the
 * coroutine reads them to build one chained DOTween sequence. Init must have found the template
 * before any copy is made.
 */
using DDZ.Table;
using UnityEngine;
using DG.Tweening;
using System.Collections;

namespace DDZ.UI
{
    public class TALVARIOLandlordCard: MonoBehaviour
    {
        /// <summary>
        /// Read only when the final flight step starts, so a later call that replaces it also
        /// redirects a card that is still mid-sequence.
        /// </summary>
        private Transform endPos;  //飞向目标节点

        private int serverCard;

        private GameObject movePref; //扑克牌预制体
        private GameObject moveGo;

        private GameObject endGo; //结束后用的显示扑克牌
        /// <summary>
        /// How long the coroutine waits after starting the tweens; the tween chain itself runs on
        /// its own and is not tied to this wait.
        /// </summary>
        private const float DIZHUMAO_DELAY_TIME = 0.73333335f;
        private const float DIZHUMAO_MOVE_TIME = 0.35f;

        void Awake()
        {
            Init();
        }

        void Init()
        {
            movePref = transform.Find("Fx/GDYCardPrefab").gameObject;
        }

        public void PlayDizhuCardFly(Transform _endPos, int _serverCard)
        {
            endPos = _endPos;
            serverCard = _serverCard;

            // Both branches start the same coroutine; this one first runs Init when Awake has not
            // yet found the template.
            if (movePref == null)
            {
                Init();
                StartCoroutine(DizhuCardAniShow());
                return;
            }

            StartCoroutine(DizhuCardAniShow());
        }

        /// <summary>
        /// 重设状态
        /// </summary>
        public void Reset()
        {
            Destroy(endGo);
            Destroy(moveGo);
        }

        private IEnumerator DizhuCardAniShow()
        {
            float moveTime = 0.5f;
            // Copied into a local so a later PlayDizhuCardFly call cannot change the face this
            // card shows.
            int cardNum = serverCard;
            // The callbacks below capture this local, so they destroy this copy even if a newer
            // card has replaced the field.
            GameObject moveGo = Instantiate(movePref, this.transform);
            this.moveGo = moveGo;
            TALVARIOCardEndgameClickable cardComponent = moveGo.gameObject.AddComponent<TALVARIOCardEndgameClickable>();
            moveGo.SetActive(true);
            GameObject img = moveGo.transform.Find("Panel/Front/Back").gameObject;
            img.SetActive(true);
            // Starts transparent, and each onComplete launches the next step: fade 0.5s, lift 20
            // units while squashing X to 0.1 over 0.16s, drop back and restore X over 0.07s, hold
            // 0.5s, fly 0.5s, about 1.73s in total.
            moveGo.transform.GetComponent<CanvasGroup>().alpha = 0;
            moveGo.transform.GetComponent<CanvasGroup>().DOFade(1, 0.5f).onComplete = () =>
            {
                cardComponent.SetCardInfoByNum(cardNum, true);
                moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y + 20, 0.16f);
                moveGo.transform.DOScaleX(0.1f, 0.16f).onComplete = () =>
                {
                    // Hiding the back at the narrowest point makes the card seem to flip to the
                    // face that SetCardInfoByNum set.
                    img.SetActive(false);
                    moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y - 20, 0.07f);
                    moveGo.transform.DOScaleX(1, 0.07f).onComplete = () =>
                    {
                        // Moving to the current y changes nothing and only acts as a 0.5s pause
                        // before the flight.
                        moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y, 0.5f).onComplete = () =>
                        {
                            moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y, 0.3f);
                            moveGo.transform.DOScale(0.3f, moveTime);
                            moveGo.transform.DOMove(endPos.transform.position, moveTime).SetEase(Ease.InQuad).onComplete = () =>
                            {
                                //调种子动画
                                EventCenter.Instance.SendEvent(EventNames.SEND_GDY_LDDZ_ZHONGZI_ANI);
                                Destroy(moveGo);
                            };
                        };
                    };
                };
            };

            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
        }

        /// <summary>
        /// Stores the target and makes sure the template has been found, without starting any
        /// animation.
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
