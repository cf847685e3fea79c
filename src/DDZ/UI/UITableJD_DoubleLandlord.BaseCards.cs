/*
 * Handles presentation on the double-landlord table: marking and framing bomb groups in the
 * player's hand, showing the target-task button and match ranks, and flying the bottom cards to
 * the landlord seats. PlayDoubleLandlordSetCardAni rebuilds the local hand through SetCardList and
 * flies a copy into each card listed in basecardIndexList. It then starts OtherPlayerFlyBaseCard,
 * which sends the left or right seat's share of bottom cards through OtherPlayerBaseCardPlay. Seat
 * roles come from the DLJingdianManager singleton. The bomb methods share mycardZhaDict, which
 * ResetLianZhaCards refills before SetZhaSelectFrame reads it. TestFly and ClearCard drive these
 * paths with fixed data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableJD_DoubleLandlord : UITableBaseView
    {

        private void ResetLianZhaCards(Transform ptrans)
        {
            // Runs only in one of the two bomb-chain modes; otherwise existing marks are left
            // untouched.
            if (!isBombGoGo && !isBombGoLaizi)
            {
                return;
            }
            // Groups are recomputed from mycards on each call and stored in mycardZhaDict, which
            // SetZhaSelectFrame also reads.
            mycardZhaDict = DDZBoomGoCardHelper.CheckBomb(mycards);
            // Marks and gray are cleared on every active card first, so a card that no longer
            // heads a bomb group loses its stale mark.
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (ptrans.GetChild(i).gameObject.activeSelf)
                {
                    JDCardEndgameClickable cardComponent = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    cardComponent.SetLanZhaShow(false);
                    cardComponent.SetCardGray(false);
                }
            }
            
            // Each group gets its mark on the first active card whose cardnum equals the group's
            // first value. The label is the group size divided by four, rounded down: 8 cards give
            // 2, 6 cards give 1.
            foreach (List<int> item in mycardZhaDict)
            {
                //找到选牌区中数值对应的牌
                for (int i = 0; i < ptrans.childCount; i++)
                {
                    JDCardEndgameClickable cardComponent = ptrans.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (cardComponent.gameObject.activeSelf && item[0] == cardComponent.cardnum)
                    {
                        cardComponent.SetLanZhaShow(true);
                        cardComponent.SetZhaText((int)Math.Floor(item.Count/4f));
                        break;
                    }
                }
            }
        }

        //比赛相关，点击日常炸弹背景的时候，选中一个炸弹
        private void SetZhaSelectFrame(Transform cardsTran,Transform ptrans)
        {
            //如果存在自己的防守牌,则直接退出来
            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
            {
                return;
            }
            //如果没有激活连炸，则退出来
            if (!isBombGoGo)
            {
                return;
            }
            
            //先把之前的销毁掉
            for (int i = 0; i < myBombSelectFrameTran.childCount; i++)
            {
                // Earlier frames are removed from myBombSelectFrameTran; the new frames below are
                // created under ptrans.
                GameObject.Destroy(myBombSelectFrameTran.GetChild(i).gameObject);
            }
            // Frame height is the grid cell height plus 30. The stride, cell width plus horizontal
            // spacing, sizes groups that do not end on the last active card.
            Vector2 cellSize = cardsTran.GetComponent<GridLayoutGroup>().cellSize;
            Vector2 spacing = cardsTran.GetComponent<GridLayoutGroup>().spacing;
            float cardWidth = cellSize.x;
            float m_frameHeight = cellSize.y + 30;//系数根据实际效果做出调整
            float m_multiPoint = cardWidth + spacing.x;

            // Counts the active children; the count tells below whether a group ends on the last
            // active card.
            int realCardNum = 0;
            for(int i = 0; i < cardsTran.childCount; ++i)
            {
                JDCardEndgameClickable cardComponent = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                if (cardComponent.gameObject.activeSelf)
                {
                    realCardNum++;
                }
            }
            
            foreach (List<int> item in mycardZhaDict)
            {
                //找到选牌区中数值对应的牌
                for (int i = 0; i < cardsTran.childCount; i++)
                {
                    JDCardEndgameClickable cardComponent = cardsTran.GetChild(i).GetComponent<JDCardEndgameClickable>();
                    if (cardComponent.gameObject.activeSelf && item[0] == cardComponent.cardnum)
                    {
                        // The group is taken to occupy consecutive children starting at the
                        // matched card. If it would run past the last child, the whole method
                        // returns, so later groups get no frame either.
                        int endIndex = i + item.Count-1;
                        if (endIndex>= cardsTran.childCount)
                        {
                            return;
                        }
                        Transform endTran = cardsTran.GetChild(endIndex);
                        
                        Vector3 v1 = cardsTran.GetChild(i).localPosition;
                        Vector3 v2 = endTran.localPosition;
                        Transform frameTran = GameObject.Instantiate(mySelectFrameTran, ptrans);
                        // A group ending at child index realCardNum - 1 spans the real distance
                        // between first and last card plus one card width. Any other group uses
                        // stride times group size. Example: cell width 100 and spacing -60 give a
                        // stride of 40, so a four-card group in the middle is 160 wide, then 182
                        // after the padding of 22.
                        float frameWidth = (v2.x - v1.x) + cardWidth;//系数根据实际效果做出调整
                        if (endIndex != realCardNum-1)
                        {
                            frameWidth = m_multiPoint * item.Count;
                        }
                        frameWidth += 22;//系数根据实际效果做出调整

                        frameTran.GetComponent<RectTransform>().sizeDelta = new Vector2(frameWidth, m_frameHeight);
                        // The left edge sits half a card width plus 5 to the left of the first
                        // card's centre, at the same height.
                        frameTran.localPosition = new Vector3(v1.x - cardWidth / 2f - 5, v1.y, v1.z);

                        frameTran.gameObject.SetActive(true);
                        
                        Image tempImage = frameTran.GetComponent<Image>();
                        // The frame starts transparent and tweens alpha to 1 over 0.5 s with six
                        // yoyo loops. That makes three fade-in/fade-out cycles lasting 3 s, after
                        // which the frame destroys itself.
                        tempImage.color = new Color(tempImage.color.r, tempImage.color.g, tempImage.color.b, 0);
                        tempImage.DOColor(new Color(tempImage.color.r, tempImage.color.g, tempImage.color.b, 1), 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete(() =>
                        {
                            GameObject.Destroy(frameTran.gameObject);
                        });
                        // Only the first matching card in each group gets a frame.
                        break;
                    }
                }
            }
        }
        //比赛相关
        public void CheckShowTargetTask()
        {
            if (Singleton<TargetTaskMgr>.Instance.CheckHaveTargetTask())
            {
                targetTaskNode.gameObject.SetActiveEx(true);
                // The node's child count, not whether the component is present, decides between
                // adding UITargetTaskBtnView and refreshing it.
                if (targetTaskNode.childCount< 1)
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
        //比赛相关
        public void HideTargetTask()
        {
            targetTaskNode.gameObject.SetActiveEx(false);
        }
 
        //系统赛的时候更新排名
        public void UpdateSystemComRank()
        {
            // Ranks of 0 are skipped. Other entries are matched by user id against the left and
            // right seats only, so this method never updates the local seat's head.
            if(MonoSingleton<DLJingdianManager>.Instance.videoRankData!=null)
            {
                foreach (VideoRank item in MonoSingleton<DLJingdianManager>.Instance.videoRankData.tableRanks)
                {
                    if (item.ranks != 0)
                    {
                        if (item.userId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                        {
                            leftPlayerHead.UpdateSystemComRank(item.ranks);
                        }
                        else if (item.userId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                        {
                            rightPlayerHead.UpdateSystemComRank(item.ranks);
                        }
                    }
                }
            }
        }
        //系统赛相关
        public void SendSystemComInfo()
        {
            // videoRankData must be set, because its matchId is read without a null check.
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(MonoSingleton<DLJingdianManager>.Instance.videoRankData.matchId);
        }

        //------------飞底牌----------
        public IEnumerator PlayDoubleLandlordSetCardAni(List<CardInfoGo> cardInfoList, Transform ptrans, List<JDCardEndgameClickable> savelist, bool initShow = true, List<CardInfoGo> baseCardInfoList = null)
        {
            // Waits 1.4 s, then rebuilds the hand from cardInfoList into myCardsTran and
            // mycardslist. A short yield follows before the children of myCardsTran are looked up
            // through basecardIndexList.
            yield return new WaitForSeconds(1.4f);
            SetCardList(cardInfoList, myCardsTran, mycardslist, false, baseCardInfoList);
            yield return new WaitForSeconds(0.01f);

            float moveTime = 0.8f;

            //如果放大显示了底牌
            if (topCom._showBaseCardView.gameObject.activeSelf)
            {
                
                // This branch runs when the enlarged bottom-card view is open. The copies start
                // from the enlarged cards, whose container is hidden so only the copies are seen
                // moving.
                Transform kdpFirstTran = topCom._tableBaseCardShow._kdpAniTrans;
                GameObjectEx.SetActiveEx(kdpFirstTran.gameObject, false);
                for (int i = 0; i < basecardIndexList.Count; i++)
                {
                    int cardIndex = basecardIndexList[i];
                    JDCardEndgameClickable cardComponent = myCardsTran.GetChild(cardIndex).GetComponent<JDCardEndgameClickable>();
                    Transform panelTrans = cardComponent.transform.Find("Panel");
                    // The local landlord takes Poker1 to Poker3 and the second landlord takes
                    // Poker4 to Poker6, matching the 0–3 and 3–6 ranges in OtherPlayerFlyBaseCard.
                    int nameIndex = 0;
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        nameIndex = i;
                    }
                    else
                    {
                        nameIndex = i + 3;
                    }
                    Transform ptoTran = kdpFirstTran.Find(string.Format("Poker{0}", nameIndex + 1));
                    // The copy is parented to the hand card but placed at the source card's world
                    // position, with local z set to 0. Over 0.8 s it tweens to the card's size,
                    // unit scale, and a point 20 units above the card's centre.
                    Transform flyNode = GameObject.Instantiate(ptoTran, cardComponent.transform);
                    
                    flyNode.position = ptoTran.position;
                    flyNode.localPosition = new Vector3(flyNode.localPosition.x, flyNode.localPosition.y, 0);
                    GameObjectEx.SetActiveEx(flyNode.gameObject, true);

                    //底牌和专属的底牌同时缩放和移动
                    flyNode.GetComponent<RectTransform>().DOSizeDelta(cardComponent.GetComponent<RectTransform>().sizeDelta, moveTime).SetEase(Ease.OutQuad);
                    flyNode.DOScale(Vector3.one, moveTime);
                    flyNode.DOLocalMove(new Vector2(0, 20), moveTime).SetEase(Ease.OutCubic).OnComplete(() => 
                    {
                        // On arrival the real card is shown, the copy is destroyed and the card
                        // plays its drop animation.
                        cardComponent.SetBaseCardAniInitShow();
                        GameObject.Destroy(flyNode.gameObject);
                        //在这里下落只是为了层级不受影响
                        cardComponent.SetBaseCardDownAni();
                    });
                }
            }
            else
            {
                // Without the enlarged view, copies still come from the same Poker slots but start
                // at the small bottom cards in _downCardsTrans, scaled to 0.265, and grow to full
                // size while they move.
                for (int i = 0; i < basecardIndexList.Count; i++)
                {
                    Transform kdpFirstTran = topCom._tableBaseCardShow._kdpAniTrans;
                    int cardIndex = basecardIndexList[i];
                    JDCardEndgameClickable cardComponent = myCardsTran.GetChild(cardIndex).GetComponent<JDCardEndgameClickable>();
                    Transform panelTrans = cardComponent.transform.Find("Panel");
                    int nameIndex = 0;
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        nameIndex = i;
                    }
                    else
                    {
                        nameIndex = i + 3;
                    }
                    Transform ptoTran = kdpFirstTran.Find(string.Format("Poker{0}", nameIndex + 1));
                    Transform flyNode = GameObject.Instantiate(ptoTran, cardComponent.transform); 
                    
                    flyNode.position = topCom._downCardsTrans.GetChild(i).position;  
                    flyNode.localScale = Vector3.one * 0.265f;
                    flyNode.localPosition = new Vector3(flyNode.localPosition.x, flyNode.localPosition.y, 0);
                    GameObjectEx.SetActiveEx(flyNode.gameObject, true);
                    flyNode.DOScale(Vector3.one, moveTime);
                    flyNode.DOLocalMove(new Vector2(0, 20), moveTime).SetEase(Ease.OutCubic).OnComplete(() =>
                    {
                        cardComponent.SetBaseCardAniInitShow();
                        GameObject.Destroy(flyNode.gameObject);
                        // After the copy is destroyed, the card's Panel slides back to its origin
                        // in 0.2 s and the card is then deselected.
                        panelTrans.DOLocalMove(Vector3.zero, 0.2f).onComplete += () => {
                            cardComponent.SetSelected(false, false);
                        };
                    });
                }

            }
            // Started at once rather than after the tweens, so the other seats' bottom cards fly
            // while the local hand is still animating.
            StartCoroutine(OtherPlayerFlyBaseCard(0f));
        }
        //===========飞底牌

        public IEnumerator OtherPlayerFlyBaseCard(float delay = 2f)
        {
            // Four independent checks: a left or right seat that is the landlord receives bottom
            // cards 0–2, and one that is the second landlord receives 3–5. The local seat is not
            // handled here.
            yield return new WaitForSeconds(delay);
            int startIndex = 0;
            int endIndex = 0;
            RectTransform endNode = null;
            Action action = null;
            if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
            {
                startIndex = 0;
                endIndex = 3;
                endNode = leftoperaCom.paishuObj.GetComponent<RectTransform>();
                // The callback runs once per flown card. Each run sets the seat's card count to 20
                // and refreshes its display, so repeating it gives the same result.
                action = () => {
                    tipCom.leftSeatCard = 20;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                };
                OtherPlayerBaseCardPlay(startIndex,endIndex,endNode,action);
            }
            if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
            {
                startIndex = 3;
                endIndex = 6;
                endNode = leftoperaCom.paishuObj.GetComponent<RectTransform>();
                action = () => {
                    tipCom.leftSeatCard = 20;
                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                };
                OtherPlayerBaseCardPlay(startIndex, endIndex, endNode, action);
            }
            if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
            {
                startIndex = 0;
                endIndex = 3;
                endNode = rightoperaCom.paishuObj.GetComponent<RectTransform>();
                action = () => {
                    tipCom.rightSeatCard = 20;
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                };
                OtherPlayerBaseCardPlay(startIndex, endIndex, endNode, action);
            }
            if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
            {
                startIndex = 3;
                endIndex = 6;
                endNode = rightoperaCom.paishuObj.GetComponent<RectTransform>();
                action = () => {
                    tipCom.rightSeatCard = 20;
                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                };
                OtherPlayerBaseCardPlay(startIndex, endIndex, endNode, action);
            }
        }

        public void OtherPlayerBaseCardPlay(int startIndex,int endIndex, RectTransform flyEndNode, Action action)
        {
            RectTransform endNode = flyEndNode;
            float moveTime = 0.8f;

            //如果放大显示了底牌
            if (topCom._showBaseCardView.gameObject.activeSelf)
            {

                // From the enlarged view, each copy of Poker{i+1} is parented to the seat's
                // card-count node. It shrinks to 0.27 and moves to the node's origin over 0.8 s,
                // then is destroyed and the callback runs.
                Transform kdpFirstTran = topCom._tableBaseCardShow._kdpAniTrans;
                GameObjectEx.SetActiveEx(kdpFirstTran.gameObject, false);
                for (int i = startIndex; i < endIndex; i++)
                {
                    Transform ptoTran = kdpFirstTran.Find(string.Format("Poker{0}", i + 1));
                    Transform flyNode = GameObject.Instantiate(ptoTran, endNode.transform);

                    flyNode.position = ptoTran.position;
                    flyNode.localPosition = new Vector3(flyNode.localPosition.x, flyNode.localPosition.y, 0);
                    GameObjectEx.SetActiveEx(flyNode.gameObject, true);

                    //底牌和专属的底牌同时缩放和移动
                    flyNode.DOScale(new Vector3(0.27f, 0.27f,1f), moveTime);
                    flyNode.DOLocalMove(Vector3.zero, moveTime).SetEase(Ease.OutCubic).OnComplete(() =>
                    {
                        GameObject.Destroy(flyNode.gameObject);
                        if (action!=null)
                        {
                            action();
                        }
                        
                    });
                }
            }
            else
            {
                for (int i = startIndex; i < endIndex; i++)
                {
                    // From the small display, _downCardsTrans child i is copied and only moved,
                    // not scaled. The 3–6 range needs at least six children there, because
                    // GetChild is called for each index.
                    Transform ptoTran = topCom._downCardsTrans.GetChild(i);
                    Transform flyNode = GameObject.Instantiate(ptoTran, endNode.transform);

                    flyNode.position = ptoTran.position;
                    flyNode.localPosition = new Vector3(flyNode.localPosition.x, flyNode.localPosition.y, 0);
                    GameObjectEx.SetActiveEx(flyNode.gameObject, true);
                    flyNode.DOLocalMove(Vector3.zero, moveTime).SetEase(Ease.OutCubic).OnComplete(() =>
                    {
                        GameObject.Destroy(flyNode.gameObject);
                        if (action != null)
                        {
                            action();
                        }
                    });
                }
            }
        }
        //===========飞底牌


        public void Update2()
        {
            // Debug key F6 sets isDoubleDizhu to 1 and shows a fixed set of bottom cards.
            if (Input.GetKeyDown(KeyCode.F6))
            {
                MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = 1;
                topCom.SetBaseCardShow(new List<int>() { 52, 11, 37 },"小王",3);
            }
        }

        public void FanPai()
        {
            
        }

        //飞底牌的位置
        private Vector2 wideSpace = new Vector2(166, 214);
        private Vector2 narrowSpace = new Vector2(158, 214);

        //飞底牌需要
        private List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();
        //归位的底牌（地主专属底牌）
        public List<int> basecardShow = new List<int>();
        private bool isPlayAddBaseCardAni = true;
        /// <summary>
        /// Holds the child indexes in myCardsTran of the cards that came from the bottom.
        /// PlayDoubleLandlordSetCardAni flies one copy into each, and each entry's position in the
        /// list picks its Poker slot.
        /// </summary>
        private List<int> basecardIndexList = new List<int>();
        private int indes = 19;
        private List<int> basecard = new List<int>();




        public void TestFly()
        {

            // Fixed test: three hand cards plus three bottom cards appended to mycards. Seat 0 is
            // both the local seat and the landlord, and left seat 1 is the second landlord. Hiding
            // the enlarged view sends the animation down its small-display branch, and
            // OtherPlayerFlyBaseCard then flies cards 3–5 to the left seat.
            mycards = new List<int>() { 48, 26, 30 };
            basecard = new List<int>() { 5, 12, 56 };

            List<CardInfoGo> baseCardInfo = new List<CardInfoGo>();
            for (int i = 0; i < basecard.Count; i++)
            {
                baseCardInfo.Add(new CardInfoGo(basecard[i]));
            }
            baseCardInfo = CardCommonGo.GetCardListSorted(baseCardInfo, false);

            List<CardInfoGo> myinfo = new List<CardInfoGo>();
            for (int i = 0; i < basecard.Count; i++)
            {
                mycards.Add(basecard[i]);
            }
            for (int i = 0; i < mycards.Count; i++)
            {
                myinfo.Add(new CardInfoGo(mycards[i]));
            }
            myinfo = CardCommonGo.GetCardListSorted(myinfo, false);

            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            GameCommon.ColorDebug("第1处刷新", Color.yellow);
            isPlayAddBaseCardAni = false;
            MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = 0;
            MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = 1;
            MonoSingleton<DLJingdianManager>.Instance.mySeatId = 0;
            MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 1;
            MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 2;
            GameObjectEx.SetActiveEx(topCom._showBaseCardView.gameObject, false);
            StartCoroutine(PlayDoubleLandlordSetCardAni(myinfo, myCardsTran, mycardslist, false, baseCardInfo));
        }

        public void ClearCard()
        {
            // Clearing mycards first means myinfo and mycardZhaList below are built from an empty
            // hand, so SetCardList receives an empty list with initShow set.
            mycards.Clear();
            mycardslist.Clear();
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
            mycardslist.Clear();
            List<CardInfoGo> myinfo = new List<CardInfoGo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                myinfo.Add(new CardInfoGo(mycards[i]));
            }
            myinfo = CardCommonGo.GetCardListSorted(myinfo, false);


            mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
            GameCommon.ColorDebug("第2处刷新", Color.yellow);
            SetCardList(myinfo, myCardsTran, mycardslist, true, null);

            // Children of the child named GameObject are moved back to anchored position zero.
            // Find returns null if that child is absent, and the loop would then throw.
            Transform gameobj = this.transform.Find("GameObject");
            for (int i = 0; i < gameobj.childCount; i++)
            {
                gameobj.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            }
        }
    }
}
