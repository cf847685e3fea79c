/*
 * Animates cards for the right-hand seat: the deal flight onto a hand card, inserting one drawn
 * card into the sorted hand, and the layout of won cards. One shared flyObj is reused for every
 * flight. Each animation resets it to sendCardPosition with identity rotation and unit scale, then
 * tweens it onto the target card while turning it 90 degrees about z and sizing it to 45 by 61.
 * When the flight lands, the card's panel is revealed. InsertOneCard keeps handCardComponents and
 * sibling order in step, keeps handCardsgrid disabled during the flight, and clears
 * xlTable.isInsertOneCard when the tween completes.
 */
using System.Collections;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class XLRightOperator : XLBaseOperator
    {
        private void Awake()
        {
            Init(1);
        }

        /// <summary>
        /// Reads the right seat's gender from the XLManager singleton on every call, so it reflects
        /// the current value rather than one cached at startup.
        /// </summary>
        public override int GetMySex()
        {
            return (MonoSingleton<XLManager>.Instance).rightGender;
        }

        /// <summary>
        /// The fly object is reset before the null check, so a call with no target card still
        /// leaves it at the deal origin with clean rotation and scale.
        /// </summary>
        protected override void StartFly(XLBaseCardComponent cardCompnent, int currentTime)
        {
            var flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;
            if (cardCompnent == null) return;
            var o = cardCompnent.transform.position;
            flyTrans.DOMove(o, flyTime).OnComplete(() =>
            {
                // Checked again because the card or the fly object can be destroyed before the
                // tween ends; the card is only activated here, once the flight lands.
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.gameObject.SetActiveEx(true);
                    cardCompnent.SetPanelActive(true);
                    flyTrans.DOKill();
                }
            });
            var rectTrans = flyTrans.GetComponent<RectTransform>();
            rectTrans.SetSizeDeltaWidth(45f);
            rectTrans.SetSizeDeltaHeight(61f);
            rectTrans.DORotate(new Vector3(0, 0, 90), flyTime);
        }

        /// <summary>
        /// Coroutine that moves one hidden hand card into the sorted slot for serverNum. It stops
        /// early if the hand list is empty or no valid hidden card index is found.
        /// </summary>
        public override IEnumerator InsertOneCard(int serverNum)
        {
            if (handCardComponents == null || handCardComponents.Count <= 0)
            {
                GameCommon.ColorDebug("right handCardComponents data error");
                yield break;
            }

            var pos = GetCardPosition(serverNum);
            var index = GetOneUnActiveCard();
            XLMyCardComponent myCardComponent = null;
            // The reused card is removed from the list before inserting, so the index from
            // GetRealIndex applies to the list without it. A bad index only logs, myCardComponent
            // stays null and the coroutine ends.
            if (IsDeleteIndexValid(index))
            {
                myCardComponent = handCardComponents[index];
                handCardComponents.RemoveAt(index);
            }
            else
            {
                QDebug.LogError($"right:delete index error,the index is {index},the count is {handCardComponents.Count}");
            }
            if (myCardComponent == null) yield break;

            var realPosition = GetRealIndex(pos);
            if (IsInsertIndexValid(realPosition))
            {
                handCardComponents.Insert(realPosition, myCardComponent);
            }
            else
            {
                // An insert failure only logs; the card still gets its number, sibling index and
                // activation below.
                QDebug.LogError($"right:insert index error,the index is {realPosition},the count is {handCardComponents.Count}");
            }
            myCardComponent.SetNumber(serverNum);
            myCardComponent.ShowBack(false);
            myCardComponent.SetPanelActive(false);
            // The sibling index matches the list slot so the layout order follows
            // handCardComponents.
            myCardComponent.transform.SetSiblingIndex(realPosition);
            myCardComponent.SetSelect(false, false);
            myCardComponent.gameObject.SetActiveEx(true);
            // Waits one frame so the grid can place the card at its new sibling index before the
            // grid is disabled and that position is read as the flight target.
            yield return null;
            // The grid stays off during the flight so it cannot move cards under the flying
            // object; the completion callback turns it back on.
            handCardsgrid.enabled = false;

            var insertObj = flyObj.TryAddComponent<XLBaseCardComponent>();
            insertObj.SetNumber(serverNum);
            var flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;
            flyTrans.SetParent(_handCardsTrans);
            flyTrans.SetSiblingIndex(realPosition);
            var target = (myCardComponent != null) ? myCardComponent.transform.position : Vector3.zero;
            flyTrans.localScale = flyCardScale;
            flyTrans.DOMove(target, flyInsertTime).OnComplete(()=>
            {
                flyTrans.SetParent(sendCardTrans, false);
                if (myCardComponent)
                    myCardComponent.SetPanelActive(true);
                flyTrans.DOKill();
                // Parked far off-screen instead of being deactivated, so the next flight can reuse
                // the same object.
                flyTrans.position = new Vector3(10000, 10000, 0);
                handCardsgrid.enabled = true;
                
                xlTable.isInsertOneCard = false;
            });
            var rectTrans = flyTrans.GetComponent<RectTransform>();
            rectTrans.localScale = Vector3.one;
            rectTrans.SetSizeDeltaWidth(45f);
            rectTrans.SetSizeDeltaHeight(61f);
            rectTrans.DORotate(new Vector3(0, 0, 90), flyInsertTime);
        }

        /// <summary>
        /// A count of -1 means the current number of won-card children. Up to 64 cards use 8 per
        /// row with spacing (-12.1, -19); more cards switch to 9 per row with tighter overlap, so
        /// 70 cards give 9 columns.
        /// </summary>
        public override void ChangeWinCardFilter(int count = -1)
        {
            if (_winCardsTrans == null)
                return;
            if (count == -1)
            {
                count = _winCardsTrans.childCount;
            }
            if (count <= 64)
            {
                winCardsgrid.spacing = new Vector2(-12.1f, -19f);
                winCardsgrid.constraintCount = 8;
            }
            else
            {
                winCardsgrid.spacing = new Vector2(-15f, -21f);
                winCardsgrid.constraintCount = 9;
            }
        }
    }
}
