/*
 * Drives the left seat's card visuals with DOTween. Awake runs the base Init with 3, and the
 * gender comes from XLManager. StartFly and InsertOneCard both reuse the shared flyObj: they reset
 * it at sendCardPosition, tween it onto a hand card's position while rotating it -90 degrees at
 * 45x61, and then turn on that card's panel. ChangeWinCardFilter packs the win-card grid more
 * tightly past 60 cards. InsertOneCard reuses an inactive hand card for the new number and clears
 * xlTable.isInsertOneCard when its flight ends.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace DDZ.UI
{
    public class XLLeftOperator : XLBaseOperator
    {
        /// <summary>
        /// Awake runs before this component's Start, so the base setup exists before any later call
        /// on the operator.
        /// </summary>
        private void Awake()
        {
            Init(3);
        }
        public override int GetMySex()
        {
            return XLManager.Instance.leftGender;
        }

        protected override void StartFly(XLBaseCardComponent cardCompnent, int currentTime)
        {
            // The transform is reset before the null check, so a null card still leaves flyObj
            // parked at sendCardPosition with no tween.
            Transform flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;
            if (cardCompnent == null)
            {
                return;
            }
            var targetPos = cardCompnent.transform.position;
            var pos = targetPos;
            // The target card is checked again when the tween ends, because a destroyed Unity
            // object compares equal to null by then.
            flyTrans.DOMove(pos, flyTime).OnComplete(() =>
            {
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.gameObject.SetActiveEx(true);
                    cardCompnent.SetPanelActive(true);//手牌开启
                    flyTrans.DOKill(false);
                }
            });
            RectTransform flyRect = flyTrans.GetComponent<RectTransform>();
            flyRect.SetSizeDeltaWidth(45);
            flyRect.SetSizeDeltaHeight(61);
            flyRect.DORotate(new Vector3(0, 0, -90), flyTime, RotateMode.Fast);
        }

        /// <summary>
        /// 改变赢牌墙的样式
        /// </summary>
        public override void ChangeWinCardFilter(int count = -1)
        {
            if (_winCardsTrans == null)
            {
                return;
            }
            // -1 means take the count from the wall's current children, for example 61 children
            // picks the second layout.
            if (count == -1)
            {
                count = _winCardsTrans.childCount;
            }
            // 60 cards or fewer give 6 columns with -12.1 horizontal spacing. From 61 up the grid
            // uses 7 columns at -15 so the wall keeps its width.
            if (count <= 60)
            {
                winCardsgrid.spacing = new Vector2(-12.1f, -19);
                winCardsgrid.constraintCount = 6;
            }
            else
            {
                winCardsgrid.spacing = new Vector2(-15, -19.5f);
                winCardsgrid.constraintCount = 7;
            }
        }

        public override IEnumerator InsertOneCard(int serverNum)
        {
            if (handCardComponents ==null || handCardComponents.Count <= 0)
            {
                GameCommon.ColorDebug("left handCardComponents data error");
                yield break;
            }
            // The slot index is worked out from serverNum before the list changes, and
            // GetRealIndex maps it again after the removal.
            int index = GetCardPosition(serverNum);
            //需要删除的索引
            int deleteindex = GetOneUnActiveCard();
            XLMyCardComponent myCardComponent = IsDeleteIndexValid(deleteindex) ? handCardComponents[deleteindex] : null;
            if (IsDeleteIndexValid(deleteindex))
            {
                handCardComponents.RemoveAt(deleteindex);
            }
            else
            {
                QDebug.LogError(string.Format("left:delete index error,the index is {0},the count is {1}", deleteindex, handCardComponents.Count));
            }
            if (myCardComponent == null)
            {
                yield break;
            }
            int realPosition = GetRealIndex(index);
            if (IsInsertIndexValid(realPosition))
            {
                handCardComponents.Insert(realPosition, myCardComponent);
            }
            else
            {
                QDebug.LogError(string.Format("left:insert index error,the index is {0},the count is {1}", realPosition, handCardComponents.Count));
            }
            myCardComponent.SetNumber(serverNum);
            myCardComponent.ShowBack(false);
            myCardComponent.SetPanelActive(false);
            // The sibling order follows the list position, so the grid draws the card in its
            // sorted slot.
            myCardComponent.transform.SetSiblingIndex(realPosition);
            myCardComponent.SetSelect(false);
            myCardComponent.gameObject.SetActiveEx(true);
            // Waits one frame so the newly active card has its layout position before the grid is
            // switched off and that position becomes the fly target.
            yield return null;
            handCardsgrid.enabled = false;

            var flyCompnent = flyObj.TryAddComponent<XLBaseCardComponent>();
            flyCompnent.SetNumber(serverNum);

            Transform flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;
            // worldPositionStays keeps the fly card at sendCardPosition while it moves into the
            // hand container at the target slot's sibling order.
            flyTrans.SetParent(_handCardsTrans, true);
            flyTrans.SetSiblingIndex(realPosition);
            Vector3 pos = myCardComponent != null ? myCardComponent.transform.position : Vector3.zero;
            flyTrans.localScale = flyCardScale;
            flyTrans.DOMove(pos, flyInsertTime).OnComplete(() =>
            {
                // Returning flyObj to sendCardTrans and moving it far off at 10000 hides it until
                // the next flight. Re-enabling the grid lets it lay out the hand again.
                flyTrans.SetParent(sendCardTrans, false);
                if (myCardComponent)
                    myCardComponent.SetPanelActive(true);//手牌开启
                flyTrans.DOKill(false);
                flyTrans.position = new Vector3(10000f, 10000f, 0f);
                handCardsgrid.enabled = true;
                xlTable.isInsertOneCard = false;
            });
            RectTransform flyRect = flyTrans.GetComponent<RectTransform>();
            flyRect.localScale = Vector3.one;
            flyRect.SetSizeDeltaWidth(45);
            flyRect.SetSizeDeltaHeight(61);
            flyRect.DORotate(new Vector3(0, 0, -90), flyInsertTime, RotateMode.Fast);
        }
    }
}
