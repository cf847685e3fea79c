/*
 * Drives the card animations for the upper seat of the guide table: Awake binds it to
 * GuideXLBaseTable.Up, and GetMySex reads that seat's gender from GuideXLManager. StartFly flies
 * the shared flyObj from sendCardPosition to a dealt card while turning it 180 degrees, then shows
 * that card's front. InsertOneCard is a coroutine that moves a hidden hand card to the sorted
 * position of a newly received card, turns off the hand grid while the card flies in, and on
 * landing turns the grid back on and clears xlTable.isInsertOneCard. ChangeWinCardFilter and
 * SetBurstPos adjust the layout of the win-card and bomb-card areas.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
    public class GuideXLUpOperator : GuideXLBaseOperator
    {
        void Awake()
        {
            Init(GuideXLBaseTable.Up);
        }

        public override int GetMySex()
        {
            return MonoSingleton<GuideXLManager>.Instance.upGender;
        }

        protected override void StartFly(GuideXLBaseCardComponent cardCompnent, int currentTime)
        {
            //飞牌背面
            var flyTrans = flyObj.transform;
            // flyObj is shared by every flight, so its position, rotation and scale are reset at
            // the start of each one.
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;

            if (cardCompnent == null) return;
            //向自己发牌飞行的位置
            var worldPosition = cardCompnent.transform.position;
            flyTrans.DOMove(worldPosition, flyTime).OnComplete(() =>
            {
                if (cardCompnent != null && flyTrans != null)
                {
                    cardCompnent.gameObject.SetActiveEx(true);
                    //and show the front panel 显示牌的正面
                    cardCompnent.SetPanelActive(true);
                    // Stops any tween still running on the flying card once it has landed.
                    flyTrans.DOKill();
                }
            });

            var flyTransRect = flyTrans.GetComponent<RectTransform>();
            flyTransRect.localScale = Vector3.one;
            flyTransRect.SetSizeDeltaWidth(45f);
            flyTransRect.SetSizeDeltaHeight(61f);
            // The 180-degree turn takes flyTime, the same as the move, so it finishes as the card
            // lands.
            flyTransRect.DORotate(new Vector3(0f, 0f, 180f), flyTime);
        }

        /// <summary>
        /// -1 means use the current number of win cards; up to 60 cards use 15 columns, and more
        /// use 18 columns with tighter spacing, e.g. 70 cards → 18 columns.
        /// </summary>
        public override void ChangeWinCardFilter(int count = -1)
        {
            if (_winCardsTrans == null)
                return;

            if (count == -1)
                count = _winCardsTrans.childCount;

            if (count <= 60)
            {
                winCardsgrid.spacing = new Vector2(-12.1f, -19f);
                winCardsgrid.constraintCount = 15;
            }
            else if (count > 60 && count <= 80)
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

            //得到服务器发的牌在整个手牌中的位置
            var cardPosition = GetCardPosition(serverNum);
            //找到手牌盘中第一张隐藏的牌
            var deleteIndex = GetOneUnActiveCard();
            // Reuses a hidden card: it is removed from its slot and put back at the sorted index,
            // so the hand list keeps the same count.
            var myCardComponent = IsDeleteIndexValid(deleteIndex) ?
                handCardComponents[deleteIndex] : null;
            if (IsDeleteIndexValid(deleteIndex))
                handCardComponents.RemoveAt(deleteIndex);
            else
                QDebug.LogError($"up:delete index error,the index is {deleteIndex},the count is {handCardComponents.Count}");
            if (myCardComponent == null) yield break;

            // The insert index is computed after the removal, so it refers to the shortened list.
            var insertIndex = GetRealIndex(cardPosition);
            //插入到手牌数据列表
            if (IsInsertIndexValid(insertIndex))
                handCardComponents.Insert(insertIndex, myCardComponent);
            else
                QDebug.LogError($"up:insert index error,the index is {insertIndex},the count is {handCardComponents.Count}");

            //初始化为插入牌的数据白显示背面
            myCardComponent.SetNumber(serverNum);
            myCardComponent.ShowBack(false);
            myCardComponent.SetPanelActive(false);
            // The sibling index matches the list index so the grid orders the card objects the
            // same way as the data.
            myCardComponent.transform.SetSiblingIndex(insertIndex);
            myCardComponent.SetSelect(false);
            myCardComponent.gameObject.SetActive(true);

            // Waits one frame so the still-enabled grid can lay out the shown card, whose position
            // becomes the flight target.
            yield return null;

            // With the grid off, it cannot reposition the flying card after it is added to the
            // hand.
            handCardsgrid.enabled = false; //关闭自动排序,做动画

            var flyObjLogic = flyObj.TryAddComponent<GuideXLBaseCardComponent>();
            var flyTrans = flyObj.transform;
            flyTrans.position = sendCardPosition;
            flyTrans.localRotation = Quaternion.identity;
            flyTrans.localScale = Vector3.one;

            //将飞行的牌加入手牌区
            flyObjLogic.SetNumber(serverNum);
            // worldPositionStays keeps the card at the send position while it joins the hand at
            // the insert index.
            flyTrans.SetParent(_handCardsTrans, true);
            flyTrans.SetSiblingIndex(insertIndex);

            //向自己发牌飞行的位置
            var worldPosition = myCardComponent != null ? myCardComponent.transform.position : Vector3.zero;

            flyTrans.DOMove(worldPosition, flyInsertTime).OnComplete(() =>
           {
               //显示牌数据
               flyTrans.SetParent(sendCardTrans, false);
               if (myCardComponent) myCardComponent.SetPanelActive(true);
               flyTrans.DOKill();

               // After going back under sendCardTrans, the card is parked at 10000,10000, away
               // from the visible area.
               flyTrans.position = new Vector3(10000f, 10000f, 0f);

               handCardsgrid.enabled = true;  //开启自动排序,做动画

               xlTable.isInsertOneCard = false;
           });
            //飞行牌背面
            var flyTransRect = flyTrans.GetComponent<RectTransform>();
            flyTransRect.SetSizeDeltaWidth(45f);
            flyTransRect.SetSizeDeltaHeight(61f);
            flyTransRect.DORotate(new Vector3(0f, 0f, 180f), flyInsertTime);

        }

        public override void SetBurstPos()
        {
            // A bombed set moves the bomb area to x 232, otherwise to x 320; y and z are kept.
            var bombNum = bombCards.isBombed ? 232 : 320;
            _bombCardsTrans.localPosition = new Vector3(bombNum, _bombCardsTrans.localPosition.y, _bombCardsTrans.localPosition.z);
        }


    }
}
