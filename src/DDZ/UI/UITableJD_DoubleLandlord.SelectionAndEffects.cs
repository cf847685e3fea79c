/*
 * Handles the drag gesture that selects cards in the player's hand, the card-type checks that pick
 * which preview effects to show, and the loading and timed playback of table effect prefabs. While
 * the finger moves, setSelectStat marks the span between the drag's first card and current card as
 * selecting. When the gesture ends, setSelectEndStat toggles the selection of that span, or
 * replaces it with a streak, depending on the isBombGoGo and isBombGoLaizi mode flags, which also
 * route every card-type check to a different helper. Effect prefabs are instantiated under
 * EffectPool and stored by path in bbEffectDict. Until a load callback has added an entry,
 * LoadEffectFromPool, SetRocketStandBy and PlayAnimatorTheme find nothing for that path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableJD_DoubleLandlord : UITableBaseView
    {
        /// <summary>
        /// Ends a drag gesture by working on every card between the drag's first card (idnexCards)
        /// and last card (endindexCards), whichever way the drag went. Example: a start index of 5
        /// and an end index of 2 cover indices 2, 3, 4 and 5.
        /// </summary>
        private void setSelectEndStat()
        {
            // In lock or tuoguan state the gesture changes no selection.
            if (lockCards || tuoguan) return;
            //按到最后一个牌又按回去 第一个牌和上一个牌  手势结束
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            // SelectCardNumList holds the card numbers of unselected cards in the span and
            // tempList their indices; these are the cards to select. canceltempList holds the
            // indices of span cards that are already selected; these are the cards to deselect.
            List<int> SelectCardNumList = new List<int>();
            List<int> tempList = new List<int>();
            List<int> canceltempList = new List<int>();
            var idnexCardsNum = mycardslist.IndexOf(idnexCards);
            var endIndexCardsNum = mycardslist.IndexOf(endindexCards);

            // Both branches apply the same inclusive range test and differ only in which anchor is
            // the lower bound. Inactive cards inside the span are skipped.
            if (idnexCardsNum > endIndexCardsNum)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= idnexCardsNum && i >= endIndexCardsNum)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected())
                            {
                                SelectCardNumList.Add(mycardslist[i].cardnum);
                                tempList.Add(i);
                            }
                            else
                            {
                                canceltempList.Add(i);
                            }
                        }
                    }
                    // Every card's drag highlight is cleared, whether or not it lies in the span.
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= idnexCardsNum && i <= endIndexCardsNum)
                    {
                        if (mycardslist[i].gameObject.activeSelf)
                        {
                            if (!mycardslist[i].IsSelected())
                            {
                                SelectCardNumList.Add(mycardslist[i].cardnum);
                                tempList.Add(i);
                            }
                            else
                            {
                                canceltempList.Add(i);
                            }
                        }
                    }
                    mycardslist[i].SetSelecting(false);

                }
            }
            // With the anchors cleared, a repeated call stops at the null check above until a new
            // drag sets them.
            idnexCards = null;
            endindexCards = null;
            // In isBombGoLaizi mode the span is toggled as it stands, with no card-type or streak
            // handling.
            if (isBombGoLaizi)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (tempList.IndexOf(i) != -1)
                    {//选中添加的
                        mycardslist[i].SetSelected(true, true);
                    }

                    if (canceltempList.IndexOf(i) != -1)
                    {//取消添加的
                        mycardslist[i].SetSelected(false, true);
                    }
                }

                return;
            }
            

            // The streak is computed only from the newly selected card numbers, not from cards
            // that were already selected.
            List<int> steakList =  DDZJDCardHelper.GetStreakList(SelectCardNumList);
            int mycardvalue;
            int myfeijicount;

            // The value and feiji count outputs are not used here; only the type decides the
            // branch below.
            int cardtyp =  GetCardTypeByMode(SelectCardNumList, out mycardvalue, out myfeijicount);
            
            // In isBombGoGo mode, when exactly 20 new cards form type 13, only those cards are
            // selected. Already-selected cards in the span stay selected instead of being toggled
            // off. Any other isBombGoGo result falls through to the plain toggle.
            if (isBombGoGo && SelectCardNumList.Count == 20 && cardtyp == 13)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (tempList.IndexOf(i) != -1)
                    {//选中添加的
                        mycardslist[i].SetSelected(true, true);
                    }
                }
            }
            else if (!isBombGoGo && steakList != null && steakList.Count > 0)
            {
                // A streak replaces the whole hand's selection. A card stays selected only if its
                // number is in the streak list, so selected cards outside the dragged span are
                // deselected too.
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    mycardslist[i].SetSelected(!(steakList.IndexOf(mycardslist[i].cardnum) == -1), true);
                }
            }
            else
            {
                // Plain toggle: cards that were unselected in the span become selected, and cards
                // that were selected there become unselected.
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (tempList.IndexOf(i) != -1) //选中添加的
                    {
                        mycardslist[i].SetSelected(true, true);
                    }

                    if (canceltempList.IndexOf(i) != -1)//取消添加的
                    {
                        mycardslist[i].SetSelected(false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs while the finger moves and only sets the selecting highlight; actual selection
        /// changes happen at gesture end. Only tuoguan blocks it, and inactive cards in the span
        /// are highlighted as well.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan) return;
            //移动手势中
            if (idnexCards == null || endindexCards == null)
            {
                return;
            }
            var idnexCardsNum = mycardslist.IndexOf(idnexCards);
            var endIndexCardsNum = mycardslist.IndexOf(endindexCards);
            // The same inclusive span as at gesture end; cards outside it lose the highlight, so
            // shrinking the drag updates the marks.
            if (idnexCardsNum > endIndexCardsNum)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= idnexCardsNum && i >= endIndexCardsNum)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= idnexCardsNum && i <= endIndexCardsNum)
                    {
                        mycardslist[i].SetSelecting(true);
                    }
                    else
                    {
                        mycardslist[i].SetSelecting(false);
                    }
                }
            }

        }

        /// <summary>
        /// Coroutine for the zha objects. It hides all four, waits one second, prepares clips,
        /// shows one object for num 1 to 4 with its particles, then hides the parent. Example: num
        /// = 3 runs about 1 + 0.5 + 0.4 = 1.9 seconds. A num of 0 or below hides the parent at the
        /// start.
        /// </summary>
        private IEnumerator jizhaeff(int num)
        {
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            yield return new WaitForSeconds(1);
            if (num>0)
            {
                zhaparentObj.SetActive(true);
            }
            else
            {
                zhaparentObj.SetActive(false);
            }
            // Each object is first reset to the AnimBombC clip, looked up through zha1Obj's
            // Animation. A long clip set on an earlier call therefore does not carry over to an
            // object that is not chosen now.
            zha1Obj.GetComponent<Animation>().clip =
                zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip =
                zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip =
                zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip =
                zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            // Only the object matching num gets AnimBombCLong; a num outside 1 to 4 leaves every
            // object on the short clip with none activated.
            switch (num)
            {
                case 1:
                    zha1Obj.GetComponent<Animation>().clip =
                        zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    zha2Obj.GetComponent<Animation>().clip =
                        zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    zha3Obj.GetComponent<Animation>().clip =
                        zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    zha4Obj.GetComponent<Animation>().clip =
                        zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
            }

            if (num == 1)
            {
                zha1Obj.SetActive(true);
                // The two particle nodes are found by child path, so renaming them in the prefab
                // breaks these lookups.
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            if (num == 2)
            {
                zha2Obj.SetActive(true);
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            if (num == 3)
            {
                zha3Obj.SetActive(true);
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            if (num == 4)
            {
                zha4Obj.SetActive(true);
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f);
            }

            // 400 / 1000f is a 0.4 second wait before the parent is hidden again.
            yield return new WaitForSeconds(400 / 1000f);
            zhaparentObj.SetActive(false);
        }




        /// <summary>
        /// Entering or leaving tuoguan clears every card's selection and sets the grey state to
        /// match. While tuoguan is set, both drag handlers above do nothing.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            myoperaCom.TuoguanHandler(state);

            tuoguan = state;
            foreach (var cardGo in mycardslist)
            {
                cardGo.SetSelected(false, true);
                cardGo.SetCardGray(state);
            }
        }
        /// <summary>
        /// isShow is an int flag: 1 means true and any other value means false.
        /// </summary>
        void ChangeBaseHideCardShow(int isShow)
        {
            topCom.ChangeDownCardPos(isShow == 1);
        }

        void UpdateMyChipInfo()
        {
            // The head shows the sum of the table chip and the user's chip.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        void SelectedPlayCard(int selectedIndex)
        {
            // selectedIndex must be a valid index into _selectableAllCardGroup. The group's cards
            // are converted to server numbers and its group type to a server type before sending.
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommonGo.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList),
                RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId,
                DLJingdianManager.Instance.mySeatId, DLJingdianManager.Instance.ccrc,
                TableManager.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

        void SetBaseCardShow(object param)
        {
            // The cast comes first; the body only runs when param is non-null and basecardShow
            // holds at least one card.
            var data = (ShowBaseCardParam)param;
            if (param != null && basecardShow != null && basecardShow.Count > 0)
            {
                // Marks that the base card item was used, then shows the cards and refreshes the
                // multiplier with the configured base multiple and bcmulti.
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, data.bcdesc, data.bcmulti);
                bottomCom.multiCom.RefreshMultiWithGameReady(DLJingdianManager.Instance.tableInfo.config.basemulti,
                    data.bcmulti);
            }
        }

        void ShowScoreboardBtn()
        {
            bottomCom.ShowScoreboardBtn(true);
        }

        void UpdateDecoratin()
        {
            // Nothing is refreshed unless the manager reports that worn decorations changed.
            if (!DecorationMgr.Instance.all_wear_change)
                return;
            myPlayerHead.UpdateMyPlayerDecoratin();
            // 1001 is passed to SetDecoration as it stands.
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }

        /// <summary>
        /// Runs after the selection changes. Exactly two cards of type 14 show the rocketReady
        /// standby, and any other selection hides it. Below four cards, the fire and aircraft
        /// effects are hidden and nothing else plays. Otherwise showTypeAni plays at the first
        /// selected card's effect position, with the plane effect turned off in isBombGoLaizi mode.
        /// </summary>
        private void showSelectCardsTypeAni()
        {
            var selectCardCount = GetSelectCards().Count;
            var cardType = checkSelectCardType();

            //牌数为2张特效判断
            if (selectCardCount == 2 && cardType == 14)
            {
                SetRocketStandBy(true);
            }
            else
            {
                SetRocketStandBy(false);
            }

            if (selectCardCount < 4)
            {
                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                return;
            }

            var firepos = GetFirePosition();
            var isPlaneEffect = !isBombGoLaizi;
            MonoSingleton<DDZTableCardEff>.Instance.showTypeAni(cardType, firepos, selectCardCount,isPlaneEffect);
        }
        
        /// <summary>
        /// Picks the card-type helper by mode, and isBombGoGo wins if both flags are set. In
        /// isBombGoLaizi mode the largest valid group decides the type, which stays 0 when none is
        /// found, and both out values are forced to 0. The final argument 0 is passed to the
        /// helpers as it stands.
        /// </summary>
        private int GetCardTypeByMode(List<int> selectCards, out int mycardvalue, out int myfeijicount) {
            int cardType = 0;
            //炸弹跑
            if (isBombGoGo) 
            {
                cardType = DDZBoomGoCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount, 0);                
            }
            //自由模式
            else if(isBombGoLaizi) {
                CardGroupGo mmm = CardCommonGo.GetMaxValidCardGroupGo(selectCards, null);
                if (mmm != null)
                {
                    cardType = TableManager.Instance.GetServerTypeFromCardGroupType(mmm.GroupType);
                }                
                mycardvalue = 0;
                myfeijicount = 0;
            }
            //常规基础玩法
            else
            {
                cardType = DDZJDCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount, 0);
            }
            return cardType;
        }

        private int checkSelectCardType()
        {
            // In isBombGoLaizi mode the selection is matched against the cards on the table; other
            // modes classify it on its own.
            if (isBombGoLaizi)
            {
                return checkSelectCardTypeGoLaizi();
            }
            return checkSelectCardTypeNormal();
        }

        private int checkSelectCardTypeNormal()
        {
            var selectCardsNum = GetSelectCards();
            int mycardvalue;
            int myfeijicount;
            // Value and feiji count are discarded; callers only need the type.
            return GetCardTypeByMode(selectCardsNum, out mycardvalue, out myfeijicount);
        }


        // 自由模式牌型判断
        private int checkSelectCardTypeGoLaizi()
        {
            // At a new round the selection is matched against an empty top card list and type id
            // 0. Otherwise it is matched against the current topcards and topCardTypeId. The
            // result is 0 when no group matches.
            int cardType = 0;
            var selectCards = GetSelectCards();
            var topCards = DLJingdianManager.Instance.isNewRound
                ? new List<int>()
                : DLJingdianManager.Instance.topcards;
            var topCardTypeId = DLJingdianManager.Instance.isNewRound ? 0 : DLJingdianManager.Instance.topCardTypeId;
            CardGroupGo mmm = CardCommonGo.GetMatchValidCardGroupGo(selectCards, topCards, topCardTypeId);
            if (mmm != null)
            {
                cardType = TableManager.Instance.GetServerTypeFromCardGroupType(mmm.GroupType);
            }
            return cardType;
        }

        /// <summary>
        /// Returns the group with the highest GroupType, with GroupLv breaking ties. On a full tie
        /// the earlier group wins, because only strictly greater values replace it. Returns null
        /// unless the list holds at least two groups.
        /// </summary>
        public CardGroupGo GetMaxCardGroupGo()
        {
            if (_selectableAllCardGroup != null && _selectableAllCardGroup.Count > 1)
            {
                CardGroupGo maxGroupGo = _selectableAllCardGroup[0];
                for (int i = 1; i < _selectableAllCardGroup.Count; i++)
                {
                    CardGroupGo nextMaxGroupGo = _selectableAllCardGroup[i];
                    if (nextMaxGroupGo.GroupType > maxGroupGo.GroupType)
                    {
                        maxGroupGo = nextMaxGroupGo;
                        continue;
                    }

                    if (nextMaxGroupGo.GroupType == maxGroupGo.GroupType &&
                        nextMaxGroupGo.GroupLv > maxGroupGo.GroupLv)
                    {
                        maxGroupGo = nextMaxGroupGo;
                        continue;
                    }
                }

                return maxGroupGo;
            }

            return null;
        }
        
        /// <summary>
        /// 获得特效的位置缺省给（-1，-1，-1）
        /// </summary>
        /// <returns></returns>
        Vector3 GetFirePosition()
        {
            // (-1, -1, -1) is returned when nothing is selected or no matching card has an EffPos.
            var endPosition = new Vector3(-1, -1, -1);
            var tempCardNums = GetSelectCards();
            if (tempCardNums.Count > 0)
            {
                // GetSelectCards follows hand order, so index 0 is the first selected card in the
                // hand. The loop does not break, so if several cards share that number, the last
                // one with an EffPos sets the position.
                foreach (var temp in mycardslist)
                {
                    //寻找第一张牌位置特效
                    if (tempCardNums[0] == temp.cardnum)
                    {
                        if (temp.EffPos != null)
                        {
                            endPosition = temp.EffPos.position;
                        }
                    }
                }
            }

            return endPosition;
        }

        List<int> GetSelectCards()
        {
            // Only cards that are both selected and active count, so hidden cards never reach the
            // type checks.
            List<int> selectC = new List<int>();
            foreach (var temp in mycardslist)
            {
                if (temp.IsSelected() && temp.gameObject.activeSelf)
                {
                    selectC.Add(temp.cardnum);
                }
            }
            return selectC;
        }


        #region 预加载特效和播放特效的函数

        public void ReLoadAllEffect() {
            // Runs the preload as a coroutine on this view, so it stops if the view's GameObject
            // is disabled or destroyed.
            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// 预加载所有特效
        /// </summary>
        public IEnumerator PreLoadAllEffect()
        {
            // The dictionary is created lazily here; HideCurShowAni and the lookups below assume
            // it exists.
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }

            if (transform == null)
            {
                yield break;
            }
            // Effects already loaded are hidden but kept. Their paths stay in the dictionary, so
            // PreLoadOneEffect skips them on a reload.
            HideCurShowAni();
            // The yields spread the work over frames, two load requests per frame.
            yield return null;
            effectPoolTrans = transform.Find("EffectPool");
            // EffectPool must have a Canvas; its sorting layer is set to "Effect" so the pooled
            // instances draw on that layer.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("effect2", false));
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("effect3", false));
            yield return null;
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("effect4", false));
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("effect5", false));
            yield return null;
            // The rocketReady instance is shifted 100 units along x at load time.
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("rocketReady", false),new Vector3(100,0,0));// 火箭待命
            PreLoadOneEffect(ThemeMgr.Instance.GetPathByName("bombBlast", false));
            
        }
        
        /// <summary>
        /// 隐藏当前的动画显示
        /// </summary>
        public void HideCurShowAni()
        {
            foreach(var obj in bbEffectDict.Values)
            {
                if (obj != null)
                    obj.SetActiveEx(false);
            }
        }

        /// <summary>
        /// A path already in the dictionary is ignored, so each effect is instantiated at most
        /// once.
        /// </summary>
        public void PreLoadOneEffect(string path, Vector3 offset = default)
        {
            if (bbEffectDict.ContainsKey(path))
            {
                return;
            }

            ResourceMgr.Instance.LoadEff<GameObject>(path,
                (GameObject go) =>
                {
                    // The key is checked again inside the callback, so if the same path was
                    // requested twice before loading finished, only one instance is kept. The
                    // instance is also dropped if EffectPool is gone by then.
                    if (go != null && effectPoolTrans != null && !bbEffectDict.ContainsKey(path))
                    {
                        var obj = GameObject.Instantiate(go, effectPoolTrans);
                        if (obj != null)
                        {
                            // Instances start hidden; the play methods below switch them on.
                            obj.SetActiveEx(false);
                            var rect = obj.GetComponent<RectTransform>();
                            if (rect)
                                rect.localPosition += offset;
                            Set3DeffectLayer(obj.transform);
                            if (bbEffectDict != null)
                            {
                                bbEffectDict.Add(path, obj);
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// Rebases the sorting orders inside one effect in three passes. The first pass finds the
        /// lowest order among enabled particle renderers, canvases, mesh renderers and skinned mesh
        /// renderers, and sets the LayerUI layer. The second pass subtracts that minimum, and the
        /// third adds 10. Example: orders 5, 8 and 12 become 0, 3 and 7, then 10, 13 and 17.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            var childTrans = parent.GetComponentsInChildren<Transform>(true);

            // Start value for the minimum; if no component qualifies, it stays 10000 and the
            // second pass lowers every matching order by 10000.
            var minSortOrder = 10000;

            foreach (var child in childTrans)
            {
                var particleSystem = child.GetComponent<ParticleSystem>();
                if (particleSystem != null)
                {
                    var mr = particleSystem.GetComponent<Renderer>();
                    // Disabled particle renderers do not take part in finding the minimum.
                    if (!mr.enabled)
                    {
                        continue;
                    }

                    var order = mr.sortingOrder;
                    if (order < minSortOrder)
                    {
                        minSortOrder = order;
                        continue;
                    }
                }

                var canvasComp = child.GetComponent<Canvas>();
                if (canvasComp != null && canvasComp.enabled)
                {
                    var order = canvasComp.sortingOrder;
                    if (order < minSortOrder)
                    {
                        minSortOrder = order;
                        continue;
                    }
                }

                var meshComp = child.GetComponent<MeshRenderer>();
                if (meshComp != null && meshComp.enabled)
                {
                    var order = meshComp.sortingOrder;
                    if (order < minSortOrder)
                    {
                        minSortOrder = order;
                        continue;
                    }
                }

                var skeletonComp = child.GetComponent<SkinnedMeshRenderer>();
                if (skeletonComp != null)
                {
                    var order = skeletonComp.sortingOrder;
                    if (order < minSortOrder)
                    {
                        minSortOrder = order;
                        continue;
                    }
                }

                child.gameObject.layer = LayerUI;
            }

            foreach (var child in childTrans)
            {
                // An enabled particle renderer is adjusted and the child is skipped. A disabled
                // one falls through to the canvas, mesh and skinned mesh checks.
                var particleSystem = child.GetComponent<ParticleSystem>();
                if (particleSystem != null)
                {
                    var mr = particleSystem.GetComponent<Renderer>();
                    if (mr.enabled)
                    {
                        var order = mr.sortingOrder;
                        mr.sortingOrder = order - minSortOrder;
                        continue;
                    }
                }

                var canvasComp = child.GetComponent<Canvas>();
                if (canvasComp != null && canvasComp.enabled)
                {
                    var order = canvasComp.sortingOrder;
                    canvasComp.sortingOrder = order - minSortOrder;
                }
                else
                {
                    var meshComp = child.GetComponent<MeshRenderer>();
                    if (meshComp != null && meshComp.enabled)
                    {
                        var order = meshComp.sortingOrder;
                        meshComp.sortingOrder = order - minSortOrder;
                    }
                    else
                    {
                        var skeletonComp = child.GetComponent<SkinnedMeshRenderer>();
                        if (skeletonComp != null && skeletonComp.enabled)
                        {
                            var order = skeletonComp.sortingOrder;
                            skeletonComp.sortingOrder = order - minSortOrder;
                        }
                    }
                }
            }

            foreach (var child in childTrans)
            {
                // The base Renderer covers particle, mesh and skinned mesh renderers alike. A
                // canvas is raised only when the child has no enabled renderer.
                var renderComp = child.GetComponent<Renderer>();
                if (renderComp != null && renderComp.enabled)
                {
                    renderComp.sortingOrder += 10;
                }
                else
                {
                    var canvasComp = child.GetComponent<Canvas>();
                    if (canvasComp != null && canvasComp.enabled)
                    {
                        canvasComp.sortingOrder += 10;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the visibility actually changes. The bloom event is therefore sent with 1
        /// on each real show and -1 on each real hide, and the two stay paired however often this
        /// is called.
        /// </summary>
        public void SetRocketStandBy(bool isShow)
        {
            string path = ThemeMgr.Instance.GetPathByName("rocketReady", false);
            if (bbEffectDict.ContainsKey(path))
            {
                GameObject obj = bbEffectDict[path];
                if (obj != null && obj.activeSelf != isShow)
                {
                    obj.SetActive(isShow);
                    if (isShow)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                        // Themed resources use an Animator state plus a voice clip; otherwise the
                        // legacy Animation plays its DDZ_Rocket_3 clip.
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            Animator ani = obj.GetComponent<Animator>();
                            ani.Play("DDZ_RocketEffect_start", 0, 0);
                            SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha1", false), null);
                        }
                        else
                        {
                            Animation ani = obj.GetComponent<Animation>();
                            if (ani != null)
                            {
                                ani.clip = ani.GetClip("DDZ_Rocket_3");
                                ani.Play();
                            }
                        }
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Plays a pooled effect for a time in seconds, then hides it. If the effect is already
        /// active, the call only hides it and ends, so a second call toggles it off instead of
        /// restarting it.
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name, float time = 3, Transform parentTrans = null,
            float delay = 0, Vector3 localPosition = default, bool isLast = false,bool isfanzhuan = false, int cardNum = 0, int bombType = 0)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    yield break;
                }
                //修正各个炸弹事件的时间
                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
                    time = 2.7f;
                }
                else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
                {
                    time = 2.5f;
                }
                else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab"))
                {
                    time = 2.4f;
                }
                else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab"))
                {
                    time = 3f;
                }
                else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                {
                    time = 2.85f;
                }

                Transform particles = obj.transform;
                // Parenting to parentTrans lets localPosition be given in that transform's space.
                // SetParent keeps the world position by default, so the spot survives the move
                // back into the pool.
                if (parentTrans != null)
                {
                    particles.SetParent(parentTrans);
                    particles.localPosition = localPosition;
                    particles.SetParent(effectPoolTrans);
                }
                if (isLast)
                {
                    // Moving the effect to the end of the siblings draws it after the other pooled
                    // effects under the same canvas.
                    particles.SetAsLastSibling();
                }
                // The delay comes before any clip choice or activation, so the effect stays hidden
                // during the wait.
                yield return new WaitForSeconds(delay);
                // This is an exact comparison, unlike the Contains checks above. A cardNum of 0
                // picks zhadanBlast1, and any other value picks zhadanBlast.
                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    Animation ani = obj.GetComponent<Animation>();
                    if (cardNum == 0)
                    {
                        ani.clip = ani.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        ani.clip = ani.GetClip("zhadanBlast");
                    }
                }

                var aniName = CheckIsUnityAni(name);
                // Only the four names known to CheckIsUnityAni yield a state; every other name
                // returns an empty string and skips the Animator.
                if (aniName != "")
                {
                    var animator = obj.GetComponent<Animator>();
                    if (animator != null)
                    {
                        animator.Play(aniName);
                    }
                    else
                    {
                        Debug.LogError("no ani");
                    }
                }
                if (isfanzhuan)
                {
                    // Mirroring flips x only.
                    particles.localScale = new Vector3(-1, 1, 1);
                }

                // playingEffectCount counts effects between activation and the end of their time.
                playingEffectCount++;
                obj.SetActive(true);
                
                // Spine animations are restarted after activation, so each playback begins from
                // the start.
                DealSkeletonGraphicAndAnimation(obj);
                
                yield return new WaitForSeconds(time);

                playingEffectCount--;
                obj.SetActive(false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }
        
        public void PlayAnimatorTheme(string name, string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = default)
        {
            // A missing name or transform makes the call do nothing; tran is otherwise unused.
            if (string.IsNullOrEmpty(name)||tran == null)
            {
                return;
            }
            if (bbEffectDict.ContainsKey(name))
            {
                var obj = bbEffectDict[name];
                obj.SetActive(true);
                var animator = obj.GetComponent<Animator>();
                // The state plays from time 0 only if the controller has a clip with exactly that
                // name; otherwise the object is shown with whatever state it is in. The animator
                // and its controller must exist.
                foreach (var clip in animator.runtimeAnimatorController.animationClips)
                {
                    if (clip.name == aniName)
                    {
                        animator.Play(aniName, 0, 0f);
                        break;
                    }
                }
                var rect = obj.GetComponent<RectTransform>();
                // The offset is added to the current local position on every call, so repeated
                // calls move the object further.
                if (rect)
                    rect.localPosition += offset;
                if (isfanzhuan)
                {
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }

        /// <summary>
        /// Restarts every Spine skeleton on obj and its children, inactive ones included, once and
        /// without looping.
        /// </summary>
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
            var arrSkLis = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < arrSkLis.Length; i++)
            {
                DealSkeletonGraphic(arrSkLis[i]);
            }

            DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
            var arrAniLis = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < arrAniLis.Length; i++)
            {
                DealSkeletonAnimation(arrAniLis[i]);
            }
        }
        
        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
            {
                return;
            }
            // pad_ani or normal_ani is the label for the current screen, and each animation gets
            // the same label from its name.
            string Curlan = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                var anis = skeleton.SkeletonData.Animations.Items;
                // A skeleton with one animation plays it whatever its name. Otherwise only the
                // first two animations are checked, and the first whose name matches the screen
                // label plays. Example: animations normal and pad_a on a pad screen play pad_a. If
                // neither matches, nothing is started.
                if (anis.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, anis[0], false);
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        string str_ani = anis[i].Name.Contains("pad") ? "pad_ani" : "normal_ani";
                        if (str_ani.Equals(Curlan))
                        {
                            skeleton.AnimationState.SetAnimation(0, anis[i], false);
                            return;
                        }
                    }
                }
            }
        }

        private void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            if (skeAni == null)
            {
                return;
            }
            if (skeAni != null)
            {
                string Curlan = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                var anilist = skeAni.skeleton.Data.Animations;
                // A single animation is read out by iterating the collection and played whatever
                // its name.
                if (anilist.Count == 1)
                {
                    string ani_name = "";
                    foreach (var ani in anilist)
                    {
                        ani_name = ani.Name;
                    }
                    skeAni.AnimationState.SetAnimation(0, ani_name, false);
                }
                else
                {
                    // With several animations, all are scanned, unlike the graphic variant that
                    // checks only two, and the first matching the screen label plays.
                    foreach (var ani in anilist)
                    {
                        string str_ani = ani.Name.Contains("pad") ? "pad_ani" : "normal_ani";
                        if (str_ani.Equals(Curlan))
                        {
                            skeAni.AnimationState.SetAnimation(0, ani.Name, false);
                            return;
                        }
                    }
                }                
            }
        }

        public string CheckIsUnityAni(string name)
        {
            // Returns an Animator state name for the four xiyou lianzha prefab paths, with a pad
            // variant on pad screens, and an empty string for any other path.
            string aniName = "";
            if (name.Equals("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_2lianzha_ani_ipad" : "DDZ_xiyou_2lianzha_ani";
            }
            else if (name.Equals("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_3lianzha_ipad" : "DDZ_xiyou_3lianzha";
            }
            else if (name.Equals("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_4lianzha_ipad" : "DDZ_xiyou_4lianzha";
            }
            else if (name.Equals("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab", StringComparison.Ordinal))
            {
                aniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_5lianzha_ipad" : "DDZ_xiyou_5lianzha";
            }
            return aniName;
        }

        void ShowAtmosphere(GameObject ptrans, int bombType=0)
        {
            // A bombType of 0 does nothing, and only 4, 9, 15 and 18 map to an atmosphere state;
            // other values leave the name empty and also do nothing.
            if(bombType == 0)
            {
                return;
            }
            string aniName = "";
            if (bombType == 4)
            {
                aniName = "DDZ_bigbang_effect_fenwei_lang_Animation";
            }
            else if(bombType == 9)
            {
                aniName = "DDZ_bigbang_effect_fenwei_baihu_Animation";
            }
            else if (bombType == 15)
            {
                aniName = "DDZ_bigbang_effect_fenwei_fenghuang_Animation";
            }
            else if (bombType == 18)
            {
                aniName = "DDZ_bigbang_effect_fenwei_long_Animation";
            }
            if (!String.IsNullOrEmpty(aniName))
            {
                // The state plays only if the given object has an Animator.
                var animator = ptrans.GetComponent<Animator>();
                if(animator != null)
                {
                    animator.Play(aniName);
                }
            }
        }
        #endregion

    }


}
