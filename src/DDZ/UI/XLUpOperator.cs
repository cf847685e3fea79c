/*
 * Hand operator for seat 2, built on XLBaseOperator. It animates the shared fly object from the
 * deal position onto hand cards, lays out the won-card grid by count, and places a newly dealt
 * card into the hand. InsertOneCard moves an unrevealed hand card into the sorted slot and flies
 * the fly object over it. Only when that flight lands does it re-enable the hand grid and clear
 * the table's insert flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniFramework.Event;
using Coffee.UIExtensions;



namespace DDZ.UI
{
    public class XLUpOperator : XLBaseOperator
    {
        void Awake()
        {
            Init(2);
        }

        public override int GetMySex()
        {
            return XLManager.Instance.upGender;
        }

        protected override void StartFly(XLBaseCardComponent cardCompnent, int currentTime)
        {

            // The fly object is reset to the deal position, with no rotation and unit scale,
            // before the null check, so it is reset even when there is nothing to fly to.
            Transform flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;
            if (cardCompnent == null) return;
            Vector3 targetPos = cardCompnent.transform.position;


            // The card is revealed only when the flight lands, and only if both objects still
            // exist.
            flyTrans.DOMove(targetPos, flyTime).OnComplete(() =>
            {

                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.gameObject.SetActiveEx(true);
                    cardCompnent.SetPanelActive(true);
                    flyTrans.DOKill();
                }
            });

            RectTransform flyRec = flyTrans.GetComponent<RectTransform>();
            flyRec.localScale = Vector3.one;
            flyRec.SetSizeDeltaWidth(45);
            flyRec.SetSizeDeltaHeight(61);
            // Runs alongside the move: the fly object is sized to 45 by 61 and turns half a circle
            // over the same flyTime.
            flyRec.DORotate(new Vector3(0, 0, 180), flyTime);
        }
        public override void ChangeWinCardFilter(int count = -1)
        {
            if (_winCardsTrans == null)
                return;
            // -1 means use the number of cards already placed in the won-cards container.
            if (count == -1)
            {
                count = _winCardsTrans.childCount;
            }

            // Up to 60 cards get tighter spacing and 15 per line; any larger count gets 18 per
            // line, so 70 cards give spacing (-15, -21) and 18.
            if (count <= 60)
            {
                winCardsgrid.spacing = new Vector2(-12.1f, -19f);
                winCardsgrid.constraintCount = 15;
            }
            else if (count <= 80)
            {
                winCardsgrid.spacing = new Vector2(-15f, -21f);
                winCardsgrid.constraintCount = 18;
            }
            else
            {
                winCardsgrid.spacing = new Vector2(-15f, -21f);
                winCardsgrid.constraintCount = 18;
            }
        }

        public override IEnumerator InsertOneCard(int serverNum)
        {
            if (handCardComponents == null || handCardComponents.Count <= 0)
            {
                GameCommon.ColorDebug("up handCardComponents data error");
                yield break;
            }

            int realIndex;
            //局部index
            int cardPosition;

            //找到发送牌的位置
            cardPosition = GetCardPosition(serverNum);

            //得到一张未挖开的牌
            int deleteIndex = GetOneUnActiveCard();
            // The unrevealed card is taken out of the list and, when the index is valid, put back
            // at the slot matching serverNum, so the list keeps its count.
            XLMyCardComponent unActiveCard = null;

            if (IsDeleteIndexValid(deleteIndex))
            {
                unActiveCard = handCardComponents[deleteIndex];
                handCardComponents.RemoveAt(deleteIndex);
            }
            else
            {
                QDebug.LogError(string.Format("up:delete index error,the index is {0},the count is {1}", deleteIndex, handCardComponents.Count));
            }
            //替换牌
            if (unActiveCard == null)
            {
                yield break;
            }

            realIndex = GetRealIndex(cardPosition);
            if (IsInsertIndexValid(realIndex))
            {
                handCardComponents.Insert(realIndex, unActiveCard);
            }
            else
            {
                QDebug.LogError(string.Format("up:insert index error,the index is {0},the count is {1}", realIndex, handCardComponents.Count));
            }

            // The face is shown but the panel hidden: the slot is held open and becomes visible
            // only when the fly object lands on it.
            unActiveCard.SetNumber(serverNum);
            unActiveCard.ShowBack(false);
            unActiveCard.SetPanelActive(false);
            unActiveCard.transform.SetSiblingIndex(realIndex);
            unActiveCard.SetSelect(false, false);
            unActiveCard.gameObject.SetActive(true);
            // Waiting one frame lets the layout grid move the card to its new slot before its
            // position is read as the flight target.
            yield return null;
            // The grid is off during the flight, so parenting the fly object into the hand does
            // not shift other cards; the completion callback turns it back on.
            handCardsgrid.enabled = false;
            XLBaseCardComponent flyCardComponent = flyObj.TryAddComponent<XLBaseCardComponent>();
            flyCardComponent.SetNumber(serverNum);
            Transform flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;

            flyTrans.SetParent(_handCardsTrans);
            flyTrans.SetSiblingIndex(realIndex);

            Vector3 targetPos = unActiveCard != null ? unActiveCard.transform.position : Vector3.zero;

            flyTrans.DOMove(targetPos, flyInsertTime).OnComplete(() =>
            {
                // The fly object is returned to the deal container and parked far off screen at
                // 10000, 10000 for reuse; clearing isInsertOneCard marks the insert as finished.
                flyTrans.SetParent(sendCardTrans, false);
                if (unActiveCard)
                {
                    unActiveCard.SetPanelActive(true);
                }
                flyTrans.DOKill();
                flyTrans.position = new Vector3(10000, 10000, 0);
                handCardsgrid.enabled = true;
                xlTable.isInsertOneCard = false;
            });
            RectTransform flyRec = flyTrans.GetComponent<RectTransform>();
            flyRec.SetSizeDeltaWidth(45f);
            flyRec.SetSizeDeltaHeight(61f);
            flyRec.DORotate(new Vector3(0, 0, 180), flyInsertTime);
        }

        public override void SetBurstPos()
        {
            // The bomb area sits at x 232 once bombed and at 320 otherwise; y and z are kept.
            int x = bombCards.isBombed ? 232 : 320;
            _bombCardsTrans.localPosition = new Vector3(x, _bombCardsTrans.localPosition.y, _bombCardsTrans.localPosition.z);
        }
    }

}
