/*
 * Runs the guide's left-seat player on top of GuideXLBaseOperator, using seat 3 and the guide's
 * left gender. It animates a dealt card as a flying copy that moves from the send position to the
 * target card while resizing and turning 90 degrees. It also repacks the win-card grid and reuses
 * an inactive hand card when a card is inserted. The insert animation turns off the hand grid
 * while the flying copy sits in the hand, and the tween's completion turns the grid back on and
 * clears the table's isInsertOneCard flag.
 */
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// 血流「引导」循环起来的临时左边玩家
    /// </summary>
    public class GuideXLLeftOperator : GuideXLBaseOperator
    {
        /// <summary>
        /// Gives the base operator this seat's index before any other use.
        /// </summary>
        private void Awake()
        {
            Init(3);
        }

        public override int GetMySex()
        {
            return MonoSingleton<GuideXLManager>.Instance.leftGender;
        }

        /// <summary>
        /// The fly object is reset to the send position, identity rotation and unit scale even when
        /// no target card is given.
        /// </summary>
        protected override void StartFly(GuideXLBaseCardComponent cardCompnent, int currentTime)
        {
            var flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;

            if (cardCompnent == null)
                return;

            var targetPos = cardCompnent.transform.position;
            flyTrans.DOMove(targetPos, flyTime).OnComplete(() =>
            {
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.gameObject.SetActiveEx(true);
                    cardCompnent.SetPanelActive(true);
                    flyTrans.DOKill();
                }
            });

            var _flyTrans = flyTrans.GetComponent<RectTransform>();
            _flyTrans.SetSizeDeltaWidth(45);
            _flyTrans.SetSizeDeltaHeight(61);
            // Runs alongside the move with the same duration, so the copy arrives already turned
            // -90 degrees on z.
            _flyTrans.DORotate(new Vector3(0, 0, -90), flyTime);
        }

        /// <summary>
        /// A count of -1 means the current number of win cards is used. Above 60 cards, the grid
        /// uses a constraint count of 7 and tighter spacing so the cards still fit.
        /// </summary>
        public override void ChangeWinCardFilter(int count = -1)
        {
            if (_winCardsTrans == null)
            {
                return;
            }

            if (count == -1)
            {
                count = _winCardsTrans.childCount;
            }

            if (count <= 60)
            {
                winCardsgrid.spacing = new Vector2(-12.1f, -19f);
                winCardsgrid.constraintCount = 6;
            }
            else
            {
                winCardsgrid.spacing = new Vector2(-15f, -19.5f);
                winCardsgrid.constraintCount = 7;
            }
        }

        /// <summary>
        /// Reuses one inactive hand card: it is removed from its old list index and inserted at the
        /// sorted index for serverNum, and the fly object then animates into that slot.
        /// </summary>
        public override System.Collections.IEnumerator InsertOneCard(int serverNum)
        {
            if (handCardComponents == null || handCardComponents.Count <= 0)
            {
                GameCommon.ColorDebug("left handCardComponents data error");
                yield break;
            }

            var cardPosition = GetCardPosition(serverNum);
            // The index is checked before both removal and insertion. An invalid index is logged,
            // and a missing card ends the coroutine without any animation.
            var removeIndex = GetOneUnActiveCard();
            GuideXLMyCardComponent myCardComponent = null;
            if (IsDeleteIndexValid(removeIndex))
                myCardComponent = handCardComponents[removeIndex];
            else
                QDebug.LogError($"left:delete index error,the index is {removeIndex},the count is {handCardComponents.Count}");
            if (IsDeleteIndexValid(removeIndex))
                handCardComponents.RemoveAt(removeIndex);
            if (myCardComponent == null)
            {
                yield break;
            }

            var realPosition = GetRealIndex(cardPosition);
            if (IsInsertIndexValid(realPosition))
                handCardComponents.Insert(realPosition, myCardComponent);
            else
                QDebug.LogError($"left:insert index error,the index is {realPosition},the count is {handCardComponents.Count}");
            myCardComponent.SetNumber(serverNum);
            myCardComponent.ShowBack(false);
            myCardComponent.SetPanelActive(false);
            myCardComponent.transform.SetSiblingIndex(realPosition);
            myCardComponent.SetSelect(false, false);
            myCardComponent.gameObject.SetActiveEx(true);
            // Waits one frame so the still-enabled grid can lay out the activated card. The grid
            // is then turned off so the fly object, which is parented into the hand, does not
            // disturb the layout during the move.
            yield return null;
            (handCardsgrid).enabled = false;
            var compontent = flyObj.TryAddComponent<GuideXLBaseCardComponent>();
            compontent.SetNumber(serverNum);
            var flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;
            // The parent is changed with world position kept, so the copy starts from the send
            // position while sitting at the card's sibling index.
            flyTrans.SetParent(_handCardsTrans, true);
            flyTrans.SetSiblingIndex(realPosition);


            var targetPos = myCardComponent == null ? Vector3.zero : myCardComponent.transform.position;
            flyTrans.localScale = flyCardScale;
             // On completion, the copy goes back under sendCardTrans and the real card's panel is
             // shown.
             flyTrans.DOMove(targetPos, flyInsertTime).OnComplete(() =>
             {
                 flyTrans.SetParent(sendCardTrans, false);
                 if (myCardComponent)
                 {
                     myCardComponent.SetPanelActive(true);
                 }

                 flyTrans.DOKill();
                 // Moves the copy far off screen instead of hiding it, so the next fly reuses the
                 // same object.
                 flyTrans.position = new Vector3(10000, 10000, 0);
                 (handCardsgrid).enabled = true;
                 // The grid and the table flag are restored only when the tween completes. If the
                 // tween is killed first, both stay as they are.
                 xlTable.isInsertOneCard = false;
             });
            var _flyTrans = flyTrans.GetComponent<RectTransform>();
            _flyTrans.localScale = Vector3.one;
            _flyTrans.SetSizeDeltaWidth(45);
            _flyTrans.SetSizeDeltaHeight(61);
            _flyTrans.DORotate(new Vector3(0, 0, -90), flyInsertTime);
        }
    }
}
