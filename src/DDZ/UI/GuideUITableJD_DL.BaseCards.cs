/*
 * Drives the card side of the guide table view: it marks and flashes bomb groups in the player's
 * hand, shows the target-task button and the seat rank badges, and animates the three base cards.
 * Base cards fly either into the local hand or onto an opponent's card-count node.
 * PlayDoubleLandlordSetCardAni builds the hand with SetCardList and then flies each base card to
 * its hand slot, using the child indexes in basecardIndexList. It then starts
 * OtherPlayerFlyBaseCard, which calls OtherPlayerBaseCardPlay once for each opponent who is
 * dizhuSeatId or doubleDizhuSeatId. Both paths take their source cards either from the
 * Poker1–Poker6 children of _kdpAniTrans or from the children of _downCardsTrans, depending on
 * whether _showBaseCardView is active. TestFly and ClearCard feed fixed or empty data through the
 * same path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniFramework.Event;
using UniFramework.Singleton;
using QFramework;

namespace DDZ.UI
{
    public partial class GuideUITableJD_DL : UITableBaseView
    {
        /// <summary>
        /// The two spacings differ only in x (166 against 158); both keep a y of 214.
        /// </summary>
        Vector2 wideSpace = new Vector2(166, 214); // 横向间距
        Vector2 narrowSpace = new Vector2(158, 214); // 横向间距

        /// <summary>
        /// 我方牌
        /// </summary>
        List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();
        /// <summary>
        /// 展示底牌的值
        /// </summary>
        public List<int> basecardShow = new List<int>();
        /// <summary>
        /// 是否需要底牌进入动画
        /// </summary>
        private bool isPlayAddBaseCardAni = true;

        /// <summary>
        /// 保存底牌的位置,点击需要恢复位置
        /// </summary>
        private List<int> basecardIndexList = new List<int>();
        /// <summary>
        /// 发牌动画
        /// </summary>
        public List<Sequence> fapaiSequences = new List<Sequence>();

        /// <summary>
        /// 记录新手引导牌的下标
        /// </summary>
        private int indes = 19;

        /// <summary>
        /// 记录新手引导牌的下标
        /// </summary>
        public List<GameObject> guideSelectCards= new List<GameObject>();

        /// <summary>
        /// 底牌
        /// </summary>
        private List<int> basecard = new List<int>();

        /// <summary>
        /// 展示下面牌必经之路
        /// </summary>
        private void ResetLianZhaCards(Transform ptrans)
        {
            // Nothing is recomputed or cleared unless one of the two bomb modes is on, so the old
            // markers stay as they are when both flags are false.
            if (!isBombGoGo && !isBombGoLaizi)
            {
                return;
            }
            // Each entry returned here is a list of card values, and only its first element is
            // used below to find the card that carries the marker.
            mycardZhaDict = DDZBoomGoCardHelper.CheckBomb(mycards);
            //移除炸弹脚标
            for (int k = 0; k < ptrans.childCount; k++)
            {
                // Only active children are reset, so a hidden card keeps whatever bomb marker or
                // gray state it had.
                if (ptrans.GetChild(k).gameObject.activeSelf)
                {
                    var cardComponent = ptrans.GetChild(k).GetComponent<JDCardEndgameClickable>();
                    cardComponent.SetLanZhaShow(false);
                    cardComponent.SetCardGray(false);
                }
            }

            // For each group, the first active child whose cardnum equals the group's first value
            // gets the marker, and the break stops later duplicates of that value from being
            // marked as well.
            foreach (var cardInfoList in mycardZhaDict)
            {
                for (int k = 0; k < ptrans.childCount; k++)
                {
                    var cardComponent = ptrans.GetChild(k).GetComponent<JDCardEndgameClickable>();
                    if (cardComponent.gameObject.activeSelf && cardInfoList[0] == cardComponent.cardnum)
                    {
                        cardComponent.SetLanZhaShow(true);
                        // The shown number is the group size divided by four and rounded down, so
                        // 8 cards show 2 and 7 cards show 1.
                        cardComponent.SetZhaText((int)Math.Floor((float)cardInfoList.Count / 4));
                        break;
                    }
                }
            }
        }

        void SetZhaSelectFrame(Transform cardsTran, Transform ptrans)
        {
            // 判断需要不需要展示牌的光荧外框
            var curTableInfo = MonoSingleton<DLJingdianManager>.Instance
                .tableInfo;

            // No frames are drawn while defenceInfo is set on the current table.
            if (curTableInfo.defenceInfo != null)
            {
                return;
            }

            // 是否需要出牌
            if (!isBombGoGo)
            {
                return;
            }

            // 移除之前的标记
            for (int k1 = 0; k1 < myBombSelectFrameTran.childCount; k1++)
            {
                // Clears frames left by an earlier call before new ones are added.
                GameObject.Destroy(myBombSelectFrameTran.GetChild(k1).gameObject);
            }

            // Despite the names, originalSpacing holds the grid cell size and originalSpace holds
            // the grid spacing.
            var gridLayoutGroup = cardsTran.GetComponent<GridLayoutGroup>();
            Vector2 originalSpacing = gridLayoutGroup.cellSize;
            Vector2 originalSpace = gridLayoutGroup.spacing;

            // 牌的宽度
            var originalSpaceV = originalSpacing.x;
            // 展示框的高度
            var currentHeight = originalSpacing.y + 30;
            // 选择组的间距
            var zhaSpace = originalSpaceV + originalSpace.x;

            // 处理现在的牌数量
            var currNum = 0;
            // The number of visible cards is used to tell whether a group ends on the last visible
            // card.
            for (int k1 = 0; k1 < cardsTran.childCount; k1++)
            {
                var cardComponent = cardsTran.GetChild(k1).GetComponent<JDCardEndgameClickable>();
                if (cardComponent.gameObject.activeSelf)
                {
                    currNum++;
                }
            }

            foreach (var zhaInfo in mycardZhaDict)
            {
                for (int k = 0; k < cardsTran.childCount; k++)
                {
                    var cardComponent = cardsTran.GetChild(k).GetComponent<JDCardEndgameClickable>();
                    if (cardComponent.gameObject.activeSelf && zhaInfo[0] == cardComponent.cardnum)
                    {
                        // This assumes the group's cards are contiguous children starting at k;
                        // for example, a 4-card group found at child 5 ends at child 8.
                        var endIndex = k + zhaInfo.Count - 1;
                        // This returns from the whole method, so any remaining groups get no frame
                        // either.
                        if (endIndex >= cardsTran.childCount)
                        {
                            return;
                        }

                        var lastCardObj = cardsTran.GetChild(endIndex);
                        var startTran = cardsTran.GetChild(k);

                        var startPosition = startTran.localPosition;
                        var endPosition = lastCardObj.localPosition;

                        // 生成新的预制件实例
                        var frameTran = UnityEngine.Object.Instantiate(mySelectFrameTran, ptrans);
                        // 计算组的宽度
                        float currentWidth = endPosition.x - startPosition.x + originalSpaceV;
                        // If the group ends on the last visible card, the width is the measured
                        // span plus one card width. Otherwise it is card width plus spacing for
                        // each card. For example, a cell width of 150 with spacing 10 and 4 cards
                        // gives 640, and 662 after the 22 added below.
                        if (endIndex != currNum - 1)
                        {
                            currentWidth = zhaSpace * zhaInfo.Count;
                        }

                        currentWidth = currentWidth + 22;

                        // 设置框的大小和位置
                        frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(currentWidth, currentHeight);
                        // The frame starts half a card width plus 5 units to the left of the first
                        // card's position, at the same height.
                        frameTran.localPosition = new Vector3(startPosition.x - originalSpaceV / 2 - 5, startPosition.y, startPosition.z);
                        frameTran.gameObject.SetActive(true);
                        // 初始透明
                        Image img = frameTran.GetComponent<Image>();
                        // The frame starts fully transparent and fades to opaque over 0.5s. Six
                        // yoyo loops give three fade-in/fade-out cycles (3 seconds), ending
                        // transparent, and then the frame is destroyed.
                        img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
                        // 执行动画
                        img.DOColor(new Color(img.color.r, img.color.g, img.color.b, 1), 0.5f)
                            .SetLoops(6, LoopType.Yoyo)
                            .OnComplete(() =>
                            {
                                GameObject.Destroy(frameTran.gameObject);
                            });
                        // 牌游戏炸弹一组选择
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 检查并展示目标任务按钮
        /// </summary>
        public void CheckShowTargetTask()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                // A child count of zero is taken to mean the button view has not been attached
                // yet. The first call adds the component, and later calls only refresh it.
                if (targetTaskNode.childCount < 1)
                {
                    targetTaskNode.gameObject.AddComponent<UITargetTaskBtnView>();
                }
                else
                {
                    targetTaskNode.gameObject.GetComponent<UITargetTaskBtnView>().RefrashUI();
                }
            }
            else
            {
                targetTaskNode.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 目标任务按钮初始化隐藏
        /// </summary>
        public void HideTargetTask()
        {
            targetTaskNode.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 更新系统房间排名
        /// </summary>
        public void UpdateSystemComRank()
        {
            // Without rank data nothing is updated, and both heads keep their current rank.
            if (MonoSingleton<DLJingdianManager>.Instance.videoRankData != null)
            {
                foreach (var tableRank in MonoSingleton<DLJingdianManager>.Instance.videoRankData.tableRanks)
                {
                    // Entries with rank 0 are skipped, so they never overwrite a head's rank.
                    if (tableRank.ranks == 0)
                    {
                        continue;
                    }

                    // 根据位置赋值
                    if (tableRank.userId ==
                        MonoSingleton<DLJingdianManager>.Instance.tableseatDict[
                            MonoSingleton<DLJingdianManager>.Instance.leftSeatId]
                            .uid)
                    {
                        leftPlayerHead.UpdateSystemComRank(tableRank.ranks);

                    }
                    else if (tableRank.userId ==
                             MonoSingleton<DLJingdianManager>
                                 .Instance.tableseatDict[
                                     MonoSingleton<DLJingdianManager>.Instance.rightSeatId]
                                 .uid)
                    {
                        rightPlayerHead.UpdateSystemComRank(tableRank.ranks);
                    }
                }
            }
        }

        /// <summary>
        /// 发送获取系统赛详情消息
        /// </summary>
        public void SendSystemComInfo()
        {
            // Sends the request with the matchId from the current videoRankData.
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(MonoSingleton<DLJingdianManager>.Instance
                .videoRankData.matchId);
        }

        /// <summary>
        /// 发牌动画
        /// </summary>
        /// <param name="cardInfoList">牌</param>
        /// <param name="ptrans">牌预设父级</param>
        /// <param name="savelist">保存牌的列表</param>
        /// <param name="initShow">最后是否展示牌状态</param>
        /// <returns></returns>
        public IEnumerator PlayDoubleLandlordSetCardAni(List<CardInfoGo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true,List<CardInfoGo> baseCardInfoList=null)
        {
            // Waits 1.4 seconds before the hand cards are created.
            yield return new WaitForSeconds(1.4f);
            // 动态新建牌
            SetCardList(cardInfoList, myCardsTran, mycardslist, false, baseCardInfoList);
            // Yields briefly so the newly built cards exist before their children are looked up
            // below.
            yield return new WaitForSeconds(0.01f);
            // 飞行动画时间
            float flytime = 0.8f;

            // When the base card view is shown, each fly card starts from a Poker child of
            // _kdpAniTrans; otherwise it starts from the matching child of _downCardsTrans.
            if (topCom._showBaseCardView.gameObject.activeSelf)
            {
                Transform _kdpAniTrans = topCom._tableBaseCardShow._kdpAniTrans;

                // The source container is hidden, but its children's positions are still read for
                // the clones below.
                _kdpAniTrans.gameObject.SetActiveEx(false);
                // 1. 发牌动画
                for (int j = 0; j < basecardIndexList.Count; j++)
                {
                    // i is the hand child index of the j-th base card, so basecardIndexList must
                    // hold valid child indexes of myCardsTran.
                    int i = basecardIndexList[j];
                    // 从可视的牌中获取（可能包含癞子）
                    var cardComponent = myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();

                    // 3. 创建飞牌（从对应开局牌位置飞出）
                    int kpIndex = 0;
                    // The local landlord takes Poker1–Poker3 and otherwise Poker4–Poker6; for
                    // example, j = 2 off the dizhu seat uses Poker6. OtherPlayerFlyBaseCard uses
                    // the same split.
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ==
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        kpIndex = j;
                    }
                    else
                    {
                        kpIndex = j + 3;
                    }

                    var fromCard = _kdpAniTrans.Find($"Poker{kpIndex + 1}");
                    // The clone is parented under the hand card. Its world position is copied and
                    // its local z is then zeroed so it sits in the card's plane.
                    var flyNode = UnityEngine.Object.Instantiate(fromCard, cardComponent.transform);
                    flyNode.position = fromCard.position;
                    flyNode.localPosition = new Vector3(flyNode.localPosition.x, flyNode.localPosition.y, 0);
                    flyNode.gameObject.SetActiveEx(true);
                    // 设置底牌大小
                    // 2. 牌的飞行动画（改为全序列）
                    flyNode.GetComponent<RectTransform>()
                        .DOSizeDelta(cardComponent.GetComponent<RectTransform>().sizeDelta, flytime).SetEase(Ease.OutQuad);
                    flyNode.DOScale(Vector3.one, flytime);
                    flyNode.DOLocalMove((Vector2.up * 20), flytime)
                        .SetEase(Ease.OutCubic)
                        .OnComplete(() =>
                        {
                            // 监听飞行牌的动画完成事件
                            cardComponent.SetBaseCardAniInitShow();
                            UnityEngine.Object.Destroy(flyNode.gameObject);

                            cardComponent.SetBaseCardDownAni();
                        });
                }
            }
            else
            {
                for (int j = 0; j < basecardIndexList.Count; j++)
                {
                    Transform _kdpAniTrans = topCom._tableBaseCardShow._kdpAniTrans;
                    int i = basecardIndexList[j];
                    // 从可视的牌中获取（可能包含癞子）
                    var cardComponent = myCardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();

                    // 3. 创建飞牌（从对应开局牌位置飞出）
                    Transform panelTrans = cardComponent.transform.Find("Panel");
                    int kpIndex = 0;
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ==
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        kpIndex = j;
                    }
                    else
                    {
                        kpIndex = j + 3;
                    }

                    var fromCard = _kdpAniTrans.Find($"Poker{kpIndex + 1}");
                    var flyNode = UnityEngine.Object.Instantiate(fromCard, cardComponent.transform);
                    // This branch starts the clone at the j-th face-down card at 0.265 scale and
                    // only tweens scale and position, not size.
                    flyNode.position = topCom._downCardsTrans.GetChild(j).position;
                    flyNode.localScale = Vector3.one * 0.265f;

                    flyNode.localPosition = new Vector3(flyNode.localPosition.x, flyNode.localPosition.y, 0);
                    flyNode.gameObject.SetActiveEx(true);
                    // 设置底牌大小
                    // 2. 牌的飞行动画（改为全序列）
                    flyNode.DOScale(Vector3.one, flytime);
                    flyNode.DOLocalMove((Vector2.up * 20), flytime)
                        .SetEase(Ease.OutCubic)
                        .OnComplete(() =>
                        {
                            // 监听飞行牌的动画完成事件
                            cardComponent.SetBaseCardAniInitShow();
                            UnityEngine.Object.Destroy(flyNode.gameObject);

                            // 准备上升的牌
                            panelTrans.DOLocalMove(
                                    Vector3.zero,
                                    0.2f
                                )
                                .OnComplete(() =>
                                {
                                    // 准备下降的牌
                                    cardComponent.SetSelected(false);
                                });
                        });
                }
            }

            // 显示其他玩家底牌
            StartCoroutine(OtherPlayerFlyBaseCard(0f));
        }

        /// <summary>
        /// 显示非我地主三张大底牌
        /// </summary>
        public IEnumerator OtherPlayerFlyBaseCard(float delay = 2f)
        {
            // The default delay is 2 seconds, but PlayDoubleLandlordSetCardAni passes 0.
            yield return new WaitForSeconds(delay);

            int startIndex = 0;
            int endIndex = 0;

            RectTransform flyEndNode = null;
            Action action = null;

            // 左家是地主
            if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ==
                MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
            {
                startIndex = 0;
                endIndex = 3;
                flyEndNode = leftoperaCom.paishuObj.GetComponent<RectTransform>();
                action = () =>
                {
                    // The count is set to a fixed 20 rather than added to. The callback runs once
                    // per card, so three runs leave the same value.
                    tipCom.leftSeatCard = 20;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                };
                OtherPlayerBaseCardPlay(startIndex, endIndex, flyEndNode, action);
            }

            // 左家是地主二,3张牌
            if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId ==
                MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
            {
                startIndex = 3;
                endIndex = 6;
                flyEndNode = leftoperaCom.paishuObj.GetComponent<RectTransform>();
                action = () =>
                {
                    tipCom.leftSeatCard = 20;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                };
                OtherPlayerBaseCardPlay(startIndex, endIndex, flyEndNode, action);
            }

            // 右家是地主
            if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ==
                MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
            {
                startIndex = 0;
                endIndex = 3;
                flyEndNode = rightoperaCom.paishuObj.GetComponent<RectTransform>();
                action = () =>
                {
                    tipCom.rightSeatCard = 20;
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                };
                OtherPlayerBaseCardPlay(startIndex, endIndex, flyEndNode, action);
            }

            // 右家是地主,2,3张牌
            if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId ==
                MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
            {
                startIndex = 3;
                endIndex = 6;
                flyEndNode = rightoperaCom.paishuObj.GetComponent<RectTransform>();
                action = () =>
                {
                    tipCom.rightSeatCard = 20;
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                };
                OtherPlayerBaseCardPlay(startIndex, endIndex, flyEndNode, action);
            }
        }

        /// <summary>
        /// 非我地合作主底牌特效
        /// </summary>
        /// <param name="startIndex">抓牌开始索引</param>
        /// <param name="endIndex">抓牌结束索引</param>
        /// <param name="flyEndNode">抓牌后变化牌数索引显示</param>
        /// <param name="action">回调</param>
        public void OtherPlayerBaseCardPlay(int startIndex, int endIndex, RectTransform flyEndNode, Action action)
        {
            // Both branches parent the clones under this node and move them to its local origin.
            RectTransform _flyEndNode = flyEndNode;
            float flytime = 0.8f;

            if (topCom._showBaseCardView.gameObject.activeSelf)
            {
                Transform kdpAniTrans = topCom._tableBaseCardShow._kdpAniTrans;
                kdpAniTrans.gameObject.SetActiveEx(false);
                // endIndex is exclusive, so 0 to 3 flies Poker1–Poker3 and 3 to 6 flies
                // Poker4–Poker6.
                for (int i = startIndex; i < endIndex; i++)
                {
                    var fromCard = kdpAniTrans.Find($"Poker{i + 1}");
                    var flyNode = UnityEngine.Object.Instantiate(fromCard, _flyEndNode.transform);
                    flyNode.position = fromCard.position;
                    flyNode.localPosition = new Vector3(flyNode.localPosition.x, flyNode.localPosition.y, 0);
                    flyNode.gameObject.SetActiveEx(true);
                    // 设置底牌大小
                    flyNode.DOScale(new Vector3(0.27f, 0.27f, 1), flytime);
                    flyNode.DOLocalMove(Vector3.zero, flytime)
                        .SetEase(Ease.OutCubic)
                        .OnComplete(() =>
                        {
                            // 监听飞行牌的动画完成事件
                            UnityEngine.Object.Destroy(flyNode.gameObject);
                            // The callback fires on each card's completion, so it runs three times
                            // for a three-card range.
                            if (action != null) action();
                        });
                }
            }
            else
            {
                // Without the shown base cards, face-down cards at the same indexes are cloned and
                // only moved, with no scale change.
                for (int i = startIndex; i < endIndex; i++)
                {
                    // 创建反面牌
                    var fromCard = topCom._downCardsTrans.GetChild(i);
                    var flyNode = UnityEngine.Object.Instantiate(fromCard, _flyEndNode.transform);
                    flyNode.position = fromCard.position;
                    flyNode.localPosition = new Vector3(flyNode.localPosition.x, flyNode.localPosition.y, 0);
                    flyNode.gameObject.SetActiveEx(true);
                    flyNode.DOLocalMove(Vector3.zero, flytime)
                        .SetEase(Ease.OutCubic)
                        .OnComplete(() =>
                        {
                            // 监听飞行牌的动画完成事件
                            UnityEngine.Object.Destroy(flyNode.gameObject);
                            if (action != null) action();
                        });
                }
            }
        }


        public void FanPai()
        {
        }

        #region 模拟方法

        /// <summary>
        /// 模拟底牌发牌
        /// </summary>
        public void TestFly()
        {
            // Builds a fixed three-card hand; the three base card values are appended below,
            // giving six cards.
            mycards = new List<int>
            {
                // 黑桃A
                48,
                // 方块4
                26,
                // 黑桃8
                30
            };
            basecard = new List<int>()
            {
                // 梅花3
                5,
                // 方块5
                12,
                //小鬼
                56
            };
            // 牌排列
            List<CardInfoGo> basecardtemp = new List<CardInfoGo>();
            for (int i = 0; i < basecard.Count; i++)
            {
                basecardtemp.Add(new CardInfoGo(basecard[i]));
            }

            // The sorted base cards are passed to SetCardList as the base card list.
            basecardtemp = CardCommonGo.GetCardListSorted(basecardtemp);

            List<CardInfoGo> listTemp = new List<CardInfoGo>();
            for (int i = 0; i < basecard.Count; i++)
            {
                mycards.Add(basecard[i]);
            }

            for (int i = 0; i < mycards.Count; i++)
            {
                listTemp.Add(new CardInfoGo(mycards[i]));
            }

            listTemp = CardCommonGo.GetCardListSorted(listTemp);

            // 找出炸弹
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            GameCommon.ColorDebug("第1处刷新", Color.yellow);

            // The seat setup makes the local seat 0 the dizhu and left seat 1 the doubleDizhu. As
            // a result kpIndex equals j, and only the left doubleDizhu flight (indexes 3–5) fires
            // afterwards.
            isPlayAddBaseCardAni = false;
            MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = 0;
            MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = 1;
            MonoSingleton<DLJingdianManager>.Instance.mySeatId = 0;
            MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 1;
            MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 2;
            
            // Hiding the base card view forces the branches that start from _downCardsTrans.
            topCom._showBaseCardView.gameObject.SetActiveEx(false);
            StartCoroutine(PlayDoubleLandlordSetCardAni(listTemp, myCardsTran, mycardslist, false,basecardtemp));
        }

        public void ClearCard()
        {
            // mycards is emptied first, so listTemp below stays empty and SetCardList receives an
            // empty list with true.
            mycards.Clear();
            mycardslist.Clear();
            // 移除
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                // Hand cards are deactivated rather than destroyed.
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }

            mycardslist.Clear();
            // 牌排列
            List<CardInfoGo> listTemp = new List<CardInfoGo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                listTemp.Add(new CardInfoGo(mycards[i]));
            }

            listTemp = CardCommonGo.GetCardListSorted(listTemp);

            // 找出炸弹
            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            GameCommon.ColorDebug("第2处刷新", Color.yellow);
            // 设置牌
            SetCardList(listTemp, myCardsTran, mycardslist, true, null);


            #region 重置选牌的位置

            // Every child of the child named "GameObject" is moved back to anchored position (0,
            // 0).
            Transform trans = this.transform.Find("GameObject");
            for (int i = 0; i < trans.childCount; i++)
            {
                trans.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            }

            #endregion
        }

        #endregion
    }
}
