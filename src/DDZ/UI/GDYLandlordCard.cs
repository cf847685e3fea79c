/*
 * Plays a single card's flight: a copy of the Fx/GDYCardPrefab child fades in, flips from its back
 * to its face, holds, then shrinks while moving to a target transform, sends DIZHUMAO_MOVE_FINISH
 * and destroys itself. PlayDizhuCardFly stores the target and card value in fields and starts the
 * coroutine. The coroutine copies the card value at once but reads the target field only when the
 * final move begins, so a later call to PlayDizhuCardFly or SetDizhumaoShow changes where a flight
 * already under way ends. Reset destroys only the copy recorded last.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI {

    public class GDYLandlordCard : MonoBehaviour
    {

        private Transform endPos;
        private int serverCard;

        private GameObject movePref;// 预制体  
        private GameObject moveGo;
        private GameObject endGo;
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
        /// <summary>
        /// The card value is stored in a field and read once when each flight starts, so every
        /// chain keeps the face it was started with.
        /// </summary>
        public void PlayDizhuCardFly(Transform _endPos,int _serverCard)
        {
            endPos = _endPos;
            serverCard = _serverCard;

            // Init is repeated when Awake has not found the template yet; the flight starts in
            // both branches.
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

        public void Reset()
        {
            Destroy(endGo);
            Destroy(moveGo);
        }

        IEnumerator DizhuCardAniShow()
        {
            float moveTime = 0.5f;
            int cardNum = serverCard;
            // Every callback below uses this local copy; the field only remembers the latest one
            // for Reset, so with overlapping flights the earlier copies cannot be reached from it.
            GameObject moveGo = Instantiate(movePref, transform);
            this.moveGo = moveGo;

            GDYCardEndgameClickable cardComponent = moveGo.gameObject.AddComponent<GDYCardEndgameClickable>();

            moveGo.SetActive(true);
            GameObject img = moveGo.transform.Find("Panel/Front/Back").gameObject;
            img.SetActive(true);
            moveGo.transform.GetComponent<CanvasGroup>().alpha = 0;
            moveGo.transform.GetComponent<CanvasGroup>().DOFade(1, moveTime).onComplete = () =>
            {
                cardComponent.SetCardInfoByNum(cardNum);

                // Flip: in 0.16s the card rises 20 units and narrows to 0.1 width, and the back
                // image is hidden at that edge-on moment. Then in 0.07s it drops back and widens
                // to 1, showing the face that was set just before.
                moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y + 20, 0.16f);
                moveGo.transform.DOScaleX(0.1f, 0.16f).onComplete = () =>
                {
                    img.SetActive(false);
                    moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y - 20, 0.07f);
                    moveGo.transform.DOScaleX(1, 0.07f).onComplete = () =>
                    {
                        // Tweening to its own current height does not move the card, so this is a
                        // 0.5s hold before the flight; the whole sequence takes about 0.5 + 0.16 +
                        // 0.07 + 0.5 + 0.5 = 1.73s.
                        moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y, 0.5f).onComplete = () =>
                        {
                            moveGo.transform.DOLocalMoveY(moveGo.transform.localPosition.y, 0.3f);
                            moveGo.transform.DOScale(0.3f, moveTime);
                            moveGo.transform.DOMove(endPos.transform.position, moveTime).SetEase(Ease.InQuad).onComplete = () =>
                            {
                                EventCenter.Instance.SendEvent(GDYEvent.DIZHUMAO_MOVE_FINISH);

                                Destroy(moveGo);
                            };
                        };
                    };
                };
            };
            // This wait starts after all tweens are chained, so it does not delay any step of the
            // animation.
            yield return new WaitForSeconds(DIZHUMAO_DELAY_TIME);
        }        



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
