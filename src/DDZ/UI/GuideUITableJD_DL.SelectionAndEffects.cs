/*
 * Handles drag selection of the player's hand cards on this guided table, works out the card type
 * of the selection for the active game mode, and plays cached visual effects. A drag stores the
 * two end cards in idnexCards and endindexCards. setSelectStat highlights the span while the drag
 * goes on, and setSelectEndStat commits it: it toggles or replaces the selection, then sends the
 * count of selected cards. showSelectCardsTypeAni reads the selection through GetSelectCards and
 * checkSelectCardType to drive the rocket standby and card-type animations. Effects are loaded
 * once into bbEffectDict under effectPoolTrans by PreLoadAllEffect, and LoadEffectFromPool,
 * SetRocketStandBy and PlayAnimatorTheme find nothing until that has happened.
 */
namespace DDZ.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using DDZ;
    using Spine.Unity;
    using UnityEngine;
    using UnityEngine.UI;
    public partial class GuideUITableJD_DL : UITableBaseView
    {
        /// <summary>
        /// Commits a finished drag. Each active card between the two end indices, inclusive and in
        /// either order, is toggled: an unselected card is recorded in addIndex and selectList, and
        /// a selected one in removeIndex. The flags isBombGoLaizi and isBombGoGo and the streak
        /// list then decide how the selection is applied. The method finishes by broadcasting the
        /// number of selected cards.
        /// </summary>
        private void setSelectEndStat()
        {
            // Returns before the drag ends are cleared, so idnexCards, endindexCards and any drag
            // highlight stay as they are while cards are locked or tuoguan is set.
            if (lockCards || tuoguan)
                return;
            if (idnexCards == null || endindexCards == null)
                return;
            List<int> selectList = new List<int>();
            List<int> addIndex = new List<int>();
            List<int> removeIndex = new List<int>();
            // IndexOf gives -1 for a card not in mycardslist. For example, tempIndex1 = -1 with
            // tempIndex2 = 3 takes the else branch and covers indices 0 to 3.
            int tempIndex1 = mycardslist.IndexOf(idnexCards);
            int tempIndex2 = mycardslist.IndexOf(endindexCards);
            // Dragging from index 5 back to index 2 gives tempIndex1 = 5 and tempIndex2 = 2, so
            // this branch covers indices 2 through 5. A forward drag covers the same span in the
            // else branch.
            if (tempIndex1 > tempIndex2)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    // Inactive cards inside the span are neither toggled nor counted, but they
                    // still lose their highlight on the line below.
                    if (i <= tempIndex1 && i >= tempIndex2 && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            selectList.Add(mycardslist[i].cardnum);
                            addIndex.Add(i);
                        }
                        else
                            removeIndex.Add(i);
                    }
                    // Runs for every card, in or out of the span, so the drag highlight set by
                    // setSelectStat is always cleared once the drag is committed.
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= tempIndex1 && i <= tempIndex2 && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            selectList.Add(mycardslist[i].cardnum);
                            addIndex.Add(i);
                        }
                        else
                            removeIndex.Add(i);
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            // Clearing both ends makes later calls to setSelectStat and setSelectEndStat return
            // early until a new drag sets them again.
            idnexCards = null;
            endindexCards = null;
            // In laizi mode the span is simply toggled, with no type or streak check. The return
            // below also skips the selected-count event at the end.
            if (isBombGoLaizi)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (addIndex.IndexOf(i) != -1)
                        mycardslist[i].SetSelected(true, true);
                    if (removeIndex.IndexOf(i) != -1)
                        mycardslist[i].SetSelected(false, true);
                }
                return;
            }
            // Worked out for every mode but used only when isBombGoGo is false. A non-empty result
            // overrides the plain toggle.
            List<int> tempStreakList = DDZJDCardHelper.GetStreakList(selectList);
            int tempCardType = GetCardTypeByMode(selectList, out int mycardvalue, out int myfeijicount);
            // Only for exactly 20 newly picked cards whose type is 13. In that case cards that
            // were already selected inside the span stay selected instead of being toggled off.
            // Any other isBombGoGo selection falls through to the plain toggle in the final
            // branch.
            if (isBombGoGo && selectList.Count == 20 && tempCardType == 13)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (addIndex.IndexOf(i) != -1)
                        mycardslist[i].SetSelected(true, true);
                }
            }
            else if (!isBombGoGo && tempStreakList != null && tempStreakList.Count > 0)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    // Replaces the selection of the whole hand. Every card whose cardnum is in the
                    // streak list is selected and every other card is deselected, including cards
                    // outside the dragged span.
                    mycardslist[i].SetSelected(tempStreakList.IndexOf(mycardslist[i].cardnum) != -1, true);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (addIndex.IndexOf(i) != -1)
                        mycardslist[i].SetSelected(true, true);
                    if (removeIndex.IndexOf(i) != -1)
                        mycardslist[i].SetSelected(false, true);
                }
            }
            // Counts only cards that are selected and isActiveAndEnabled. This is stricter than
            // the activeSelf test used when toggling.
            int selectCards = 0;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                if (mycardslist[i].IsSelected() && mycardslist[i].isActiveAndEnabled)
                {
                    selectCards++;
                }
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_SELECTCARD_END, selectCards);
        }
        /// <summary>
        /// Refreshes the live highlight while a drag is in progress: cards inside the inclusive
        /// span of the two end indices are marked as selecting and all others are unmarked. Unlike
        /// setSelectEndStat, it does not check lockCards, and it highlights inactive cards as well.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan)
                return;
            if (idnexCards == null || endindexCards == null)
                return;
            // As in setSelectEndStat, an end card that is missing from the list gives -1, which
            // stretches the span to start at index 0.
            int tempIndex1 = mycardslist.IndexOf(idnexCards);
            int tempIndex2 = mycardslist.IndexOf(endindexCards);
            if (tempIndex1 > tempIndex2)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= tempIndex1 && i >= tempIndex2)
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
                    if (i >= tempIndex1 && i <= tempIndex2)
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
        /// Coroutine for the bomb display at settlement. It hides all four bomb slots, waits one
        /// second, and shows the parent only when num is positive. For num from 1 to 4 it gives the
        /// matching slot the long clip, activates that slot, plays its two particle nodes and waits
        /// 0.5 s, then waits 0.4 s more and hides the parent. For example, num = 2 takes 1 + 0.5 +
        /// 0.4 = 1.9 s, while num = 0 keeps the parent hidden throughout and takes 1.4 s.
        /// </summary>
        private IEnumerator jizhaeff(int num) // 结算炸弹特效
        {
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            yield return new WaitForSeconds(1); //等发牌动画        
            if (num > 0)
            {
                zhaparentObj.SetActive(true);
            }
            else
            {
                zhaparentObj.SetActive(false);
            }
            // Every slot first gets the short "AnimBombC" clip, read from zha1Obj's Animation. The
            // switch below then swaps in "AnimBombCLong" only for the slot numbered num.
            zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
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

            // Only the slot equal to num is activated; lower-numbered slots stay hidden.
            // Transform.Find returns null for a missing path, so each slot needs both particle
            // nodes at these exact paths.
            if (num == 1)
            {
                zha1Obj.SetActive(true);
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha1Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f); //等赢牌动画
            }

            if (num == 2)
            {
                zha2Obj.SetActive(true);
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha2Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f); //等赢牌动画
            }

            if (num == 3)
            {
                zha3Obj.SetActive(true);
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha3Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f); //等赢牌动画
            }

            if (num == 4)
            {
                zha4Obj.SetActive(true);
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D circle").GetComponent<Particle2DUGUI>().Play();
                zha4Obj.transform.Find("Node/ParticleNode/Particle2D Star").GetComponent<Particle2DUGUI>().Play();
                yield return new WaitForSeconds(0.5f); //等赢牌动画
            }

            // The final wait runs for every num, so the parent is always hidden again at the end
            // of the coroutine.
            yield return new WaitForSeconds(0.4f);
            zhaparentObj.SetActive(false);
        }


        /// <summary>
        /// Forwards the hosting state to myoperaCom and stores it in tuoguan, which makes both
        /// drag-selection methods return early. Every card is deselected, turned grey when state is
        /// true and back to normal when state is false.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (JDCardEndgameClickable card in mycardslist)
            {
                card.SetSelected(false, true);
                card.SetCardGray(state);
            }
        }
        private void ChangeBaseHideCardShow(int isShow)
        {
            // Only the value 1 counts as showing; any other value passes false.
            topCom.ChangeDownCardPos(isShow == 1);
        }
        private void UpdateMyChipInfo()
        {
            // The balance shown is the sum of the chips on the table and the user's chips.
            this.myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }
        private void SelectedPlayCard(int selectedIndex)
        {
            // Only tells the guide flow to continue by sending the continue event.
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
        }
        private void SetBaseCardShow(object param)
        {
            // Acts only when a parameter is supplied and basecardShow holds at least one card. It
            // marks _usedBaseCardItem, shows the base cards with their description and multiplier,
            // and refreshes the multiplier display from the table's basemulti and p.bcmulti.
            ShowBaseCardParam p = (ShowBaseCardParam)param;
            if (param != null && this.basecardShow != null && this.basecardShow.Count > 0)
            {

                this._usedBaseCardItem = true;
                topCom.SetBaseCardShow(this.basecardShow, p.bcdesc, p.bcmulti);

                bottomCom.multiCom.RefreshMultiWithGameReady(DLJingdianManager.Instance.tableInfo.config.basemulti, p.bcmulti);
            }
        }
        private void ShowScoreboardBtn()
        {
            bottomCom.ShowScoreboardBtn(true);
        }
        private void UpdateDecoratin()
        {

            // Does nothing unless the decoration manager reports that worn items changed.
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
            {
                return;
            }
            myPlayerHead.UpdateMyPlayerDecoratin();
            //把解锁桌布的处理调用放到清空后，防止清空时把解锁红点清掉
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();

        }

        /// <summary>
        /// 展示选牌区域牌型提示气泡
        /// 在选牌区域右上角展示提示气泡
        /// </summary>
        private void showSelectCardsTypeAni()
        {
            // Drives the effects for the current selection. The rocket standby shows only for
            // exactly two selected cards of type 14. Under four cards the fire and aircraft
            // effects are hidden and the method stops; otherwise the type animation is placed at
            // the first selected card.
            List<int> selectCards = GetSelectCards();
            int cardType = checkSelectCardType();

            if(selectCards.Count == 2 && cardType == 14)
            {
                SetRocketStandBy(true);
            }
            else
            {
                SetRocketStandBy(false);
            }

            // For example, a three-card selection hides both effects and never reaches
            // showTypeAni.
            if (selectCards.Count < 4)
            {
                //强制隐藏特效，防止出现万一残留情况
                DDZTableCardEff.Instance.HideFireEff();
                DDZTableCardEff.Instance.HideAircraftAni();
                return;
            }

            Vector3 firePosition = GetFirePosition();
            // The flag passed on is true in both isBombGoGo mode and normal mode; it is false only
            // in laizi mode.
            bool isBombGo = !isBombGoLaizi;
            // firePosition can be the (-1, -1, -1) value from GetFirePosition when no selected
            // card has an EffPos.
            DDZTableCardEff.Instance.showTypeAni(cardType, firePosition, selectCards.Count, isBombGo);
        }

        /// <summary>
        /// Chooses the card helper by mode. isBombGoGo is checked first, so it wins if both flags
        /// are set. Laizi mode converts the largest valid group to a server type, or leaves the
        /// type at 0 when there is none, and always sets both out values to 0.
        /// </summary>
        private int GetCardTypeByMode(List<int> selectCards, out int mycardvalue, out int myfeijicount)
        {
            int cardtype = 0;
            if (isBombGoGo)
            {
                cardtype = DDZBoomGoCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount);
            }
            else if (isBombGoLaizi)
            {
                // A null group leaves cardtype at 0, so callers see 0 for a selection that forms
                // no valid group.
                CardGroupGo cardGroupGo = CardCommonGo.GetMaxValidCardGroupGo(selectCards, null);
                if (cardGroupGo != null)
                    cardtype = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(cardGroupGo.GroupType);
                mycardvalue = 0;
                myfeijicount = 0;
            }
            else
            {
                cardtype = DDZJDCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount);
            }
            return cardtype;
        }
        /// <summary>
        /// Laizi mode checks the selection against the cards currently on the table; every other
        /// mode judges the selection alone through GetCardTypeByMode.
        /// </summary>
        private int checkSelectCardType()
        {
            if (isBombGoLaizi)
                return checkSelectCardTypeGoLaizi();
            return checkSelectCardTypeNormal();
        }
        private int checkSelectCardTypeNormal()
        {
            List<int> selectCards = GetSelectCards();
            int cardtype = GetCardTypeByMode(selectCards, out int mycardvalue, out int myfeijicount);
            return cardtype;
        }
        private int checkSelectCardTypeGoLaizi()
        {
            int myType = 0;
            List<int> selectCards = GetSelectCards();

            // At the start of a new round there are no top cards to beat, so an empty list and
            // type 0 are passed. Otherwise the selection must match DLJingdianManager's topcards
            // and topCardTypeId.
            List<int> topCards = DLJingdianManager.Instance.isNewRound ? new List<int>() : DLJingdianManager.Instance.topcards;
            int topCardTypeId = DLJingdianManager.Instance.isNewRound ? 0 : DLJingdianManager.Instance.topCardTypeId;
            CardGroupGo bestMatchCardGoup = CardCommonGo.GetMatchValidCardGroupGo(selectCards, topCards, topCardTypeId);
            // If no matching group is found, myType stays 0.
            if (bestMatchCardGoup != null)
                myType = MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(bestMatchCardGoup.GroupType);
            return myType;
        }
        /// <summary>
        /// 获取当前最大牌型 调用时刻为 牌发出摆好 你还没有点任何牌
        /// </summary>
        /// <returns></returns>
        public CardGroupGo GetMaxCardGroupGo()
        {
            // Returns null unless the list holds at least two groups, so a single group also gives
            // null. The winner has the highest GroupType, with ties broken by the higher GroupLv.
            // A group equal on both keeps the earlier one. For example, types [3, 5, 5] with
            // levels [9, 1, 2] return the third group.
            if (_selectableAllCardGroup != null && _selectableAllCardGroup.Count > 1)
            {
                CardGroupGo maxGroup = _selectableAllCardGroup[0];
                for (int i = 1; i < _selectableAllCardGroup.Count; i++)
                {
                    CardGroupGo next = _selectableAllCardGroup[i];
                    if (next.GroupType > maxGroup.GroupType)
                        maxGroup = next;
                    else if (next.GroupType == maxGroup.GroupType)
                    {
                        if (next.GroupLv > maxGroup.GroupLv)
                            maxGroup = next;
                    }
                }
                return maxGroup;
            }
            return null;
        }
        /// <summary>
        /// 获取火箭特效预制点
        /// </summary>
        /// <returns></returns>
        private Vector3 GetFirePosition()
        {
            // The value (-1, -1, -1) means no position was found. It is returned when nothing is
            // selected or no matching card has an EffPos.
            Vector3 position = new Vector3(-1, -1, -1);
            List<int> selectCardList = GetSelectCards();
            if (selectCardList.Count > 0)
            {
                foreach (JDCardEndgameClickable item in mycardslist)
                {
                    // The loop does not stop at a match, so if several cards share the first
                    // selected cardnum, the last one with an EffPos sets the position.
                    if (selectCardList[0] == item.cardnum && item.EffPos != null)
                        position = item.EffPos.position;
                }
            }
            return position;
        }
        /// <summary>
        /// 获取选中的牌
        /// </summary>
        /// <returns></returns>
        private List<int> GetSelectCards()
        {
            // Card numbers come back in mycardslist order. Hidden cards are left out even when
            // they are still marked selected.
            List<int> selectCardList = new List<int>();
            foreach (JDCardEndgameClickable item in mycardslist)
            {
                if (item.IsSelected() && item.gameObject.activeSelf)
                    selectCardList.Add(item.cardnum);
            }
            return selectCardList;
        }

        /// <summary>
        /// 重刷特效缓存池资源，增加各种底层 检查
        /// </summary>
        public void ReLoadAllEffect()
        {
            // Runs the preload as a coroutine on this component, so it stops if the component's
            // GameObject is disabled or destroyed.
            StartCoroutine(PreLoadAllEffect());
        }

        // 预缓存部分常用特效
        public IEnumerator PreLoadAllEffect()
        {
            // Created here if absent. HideCurShowAni and PreLoadOneEffect both use bbEffectDict
            // and need it to exist.
            if (bbEffectDict == null)
                bbEffectDict = new Dictionary<string, GameObject>();


            // 刷特效之时可能需要结算结束，情况旧的面板
            if (transform == null)
                yield break;
            // 检查是否有旧的于缓存中激活的特效，存在则强制关闭它，防止数值错乱
            HideCurShowAni();
            // The yields spread the work over frames: first hiding, then two loads per frame. Each
            // path is resolved through ThemeMgr, so the cache keys depend on the current theme.
            yield return null;
            // 刷新缓存池父对象引用
            effectPoolTrans = transform.Find("EffectPool");
            // Needs a child named "EffectPool" with a Canvas. Pooled effects are instantiated
            // under it and sorted on the "Effect" layer.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect2", false));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3", false));
            yield return null;
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4", false));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5", false));
            yield return null;
            // The rocket standby instance is shifted 100 units along x from its prefab position
            // when it is cached.
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false), new Vector3(100, 0, 0));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast", false));
        }

        /// <summary>
        /// 检查是否有旧的于缓存中激活的特效，存在则强制关闭它，防止数值错乱
        /// </summary>
        public void HideCurShowAni()
        {
            // Unity's null check skips destroyed objects, so entries whose GameObject is gone are
            // passed over instead of throwing.
            foreach (GameObject effObj in bbEffectDict.Values)
            {
                if (effObj)
                {
                    GameObjectEx.SetActiveEx(effObj, false);
                }
            }
        }

        /// <summary>
        /// 预缓存 一个特效
        /// </summary>
        /// <param name="path"></param>
        /// <param name="offset">默认坐标偏移为 零</param>
        public void PreLoadOneEffect(string path, Vector3 offset = default(Vector3))
        {
            // Skips paths that are already cached. The check is repeated inside the callback
            // because two loads of one path can both start before either finishes, and
            // Dictionary.Add would throw on the second.
            if (bbEffectDict.ContainsKey(path))
                return;
            ResourceMgr.Instance.LoadEff<GameObject>(path, (go) =>
            {
                // The callback also gives up if the pool parent is gone by the time loading
                // finishes.
                if (go == null || effectPoolTrans == null || bbEffectDict.ContainsKey(path))
                    return;
                // The instance is hidden at once, shifted by offset, given normalized layers and
                // sort orders, and then stored under its path, which is the key LoadEffectFromPool
                // and SetRocketStandBy look up.
                GameObject effObj = Instantiate(go, effectPoolTrans);
                if (effObj != null)
                {
                    GameObjectEx.SetActiveEx(effObj, false);
                    RectTransform rt = effObj.GetComponent<RectTransform>();
                    if (rt)
                    {
                        rt.localPosition += offset;
                    }
                    Set3DeffectLayer(effObj.transform);
                    if (bbEffectDict != null)
                        bbEffectDict.Add(path, effObj);
                }
            });
        }

        /// <summary>
        /// Normalizes the sort orders of an effect hierarchy, inactive children included, in three
        /// passes. The first finds the lowest order among enabled particle renderers, canvases and
        /// mesh renderers, starting from 10000, and moves nodes to LayerUI. The second subtracts
        /// that minimum, and the third adds 10. For example, orders -5, 3 and 20 become 0, 8 and
        /// 25, then 10, 18 and 35.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            Transform[] transArr = parent.GetComponentsInChildren<Transform>(true);
            // The starting value caps the minimum. If every order is at least 10000, the minimum
            // stays 10000, and an order of 10005 ends as 5 + 10 = 15.
            int maxSortOrder = 10000;
            //先找出特效的renderer最小负值
            foreach (var item in transArr)
            {
                ParticleSystem particle = item.GetComponent<ParticleSystem>();
                if (particle != null)
                {
                    Renderer ptr = particle.GetComponent<Renderer>();
                    // A particle node whose renderer is disabled skips the rest of this pass, so
                    // its layer is not changed.
                    if (!ptr.enabled) continue;
                    int sortValue = ptr.sortingOrder;
                    if (sortValue < maxSortOrder)
                    {
                        maxSortOrder = sortValue;
                        item.gameObject.layer = LayerUI;
                        continue;
                    }
                }
                Canvas c = item.GetComponent<Canvas>();
                if (c != null && c.enabled)
                {
                    int sortValue = c.sortingOrder;
                    if (sortValue < maxSortOrder)
                    {
                        maxSortOrder = sortValue;
                        item.gameObject.layer = LayerUI;
                        continue;
                    }
                }
                MeshRenderer m = item.GetComponent<MeshRenderer>();
                if (m != null && m.enabled)
                {
                    int sortValue = m.sortingOrder;
                    if (sortValue < maxSortOrder)
                    {
                        maxSortOrder = sortValue;
                        item.gameObject.layer = LayerUI;
                        continue;
                    }
                }
                SkinnedMeshRenderer s = item.GetComponent<SkinnedMeshRenderer>();
                if (s != null)
                {
                    int sortValue = s.sortingOrder;
                    if (sortValue < maxSortOrder)
                    {
                        maxSortOrder = sortValue;
                        item.gameObject.layer = LayerUI;
                        continue;
                    }
                }
                // Reached when no component lowered the minimum. The node is still moved to
                // LayerUI.
                item.gameObject.layer = LayerUI; // 所有特效节点层级均统一
            }
            //再矫正齐所有特效的renderer值 使之不小于零
            foreach (var item in transArr)
            {
                // The second pass uses the same component priority. Particle renderers come first,
                // and a node with a disabled particle renderer falls through to the Canvas and
                // mesh checks.
                ParticleSystem particle = item.GetComponent<ParticleSystem>();
                if (particle != null)
                {
                    Renderer ptr = particle.GetComponent<Renderer>();
                    if (ptr.enabled)
                    {
                        int p = ptr.sortingOrder;
                        ptr.sortingOrder -= maxSortOrder;
                        continue;
                    }
                }
                Canvas c = item.GetComponent<Canvas>();
                if (c != null && c.enabled)
                {
                    int p = c.sortingOrder;
                    c.sortingOrder -= maxSortOrder;
                }
                else
                {
                    MeshRenderer m = item.GetComponent<MeshRenderer>();
                    if (m != null && m.enabled)
                    {
                        int p = m.sortingOrder;
                        m.sortingOrder -= maxSortOrder;
                    }
                    else
                    {
                        SkinnedMeshRenderer s = item.GetComponent<SkinnedMeshRenderer>();
                        if (s != null && s.enabled)
                        {
                            int p = s.sortingOrder;
                            s.sortingOrder -= maxSortOrder;
                        }
                    }
                }
            }
            //最后再矫正齐所有的renderer的值 使之都大于零
            foreach (var item in transArr)
            {
                // The third pass covers any enabled Renderer, including particle, mesh and skinned
                // mesh renderers, and reaches a Canvas only when there is no enabled renderer, so
                // each node is raised once.
                Renderer ptr = item.GetComponent<Renderer>();
                if (ptr != null && ptr.enabled)
                {
                    ptr.sortingOrder += 10;
                }
                else
                {
                    Canvas c = item.GetComponent<Canvas>();
                    if (c != null && c.enabled)
                    {
                        c.sortingOrder += 10;
                    }
                }
            }
        }
        /// <summary>
        /// 显示火箭待机特效
        /// </summary>
        /// <param name="isShow"></param>
        public void SetRocketStandBy(bool isShow)
        {
            // Does nothing until the rocketReady effect is cached, and acts only when the
            // requested state differs from the current one. This keeps the +1 and -1 bloom events
            // paired.
            string path = Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false);
            if (bbEffectDict.ContainsKey(path))
            {
                GameObject rocketReadyObj = bbEffectDict[path];
                // Showing sends +1 to the bloom counter and hiding sends -1. Themed resources play
                // the Animator state from frame 0 along with a voice, while other resources play
                // the "DDZ_Rocket_3" clip through the Animation component.
                if (rocketReadyObj != null && rocketReadyObj.activeSelf != isShow)
                {
                    rocketReadyObj.SetActive(isShow);
                    if (isShow)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                        if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                        {
                            // 解决ui常态下的动画状态机问题，非播first帧动画
                            rocketReadyObj.GetComponent<Animator>().Play("DDZ_RocketEffect_start", 0, 0);
                            // The voice plays only in the themed branch and only when the effect
                            // turns on.
                            string voicePath = Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha1", false);
                            SoundMgr.Instance.PlayVoice(voicePath, null);
                        }
                        else
                        {
                            //一律原地播放的
                            Animation anim = rocketReadyObj.GetComponent<Animation>();
                            if (anim != null)
                            {
                                // The clip is assigned before Play, so the standby always starts
                                // from this clip whatever clip was set before.
                                anim.clip = anim.GetClip("DDZ_Rocket_3");
                                anim.Play();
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
        /// 从特效缓存池中取出并播放特效
        /// </summary>
        /// <param name="name"></param>
        /// <param name="time">特效存活时间</param>
        /// <param name="parentTrans">要被设置为它子节点的父物体对象</param>
        /// <param name="localPosition">localPosition相对父节点的采样数据</param>
        /// <param name="isLast">置于本父节点最后方</param>
        /// <param name="isfanzhuan">镜像翻转x坐标</param>
        /// <param name="cardNum">用在炸弹爆开特效</param>
        /// <returns></returns>
        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null, float delay = 0.0f, Vector3 localPosition = default(Vector3),
            bool isLast = false, bool isfanzhuan = false, int cardNum = 0, int bombType = 0 )
        {
            // Plays a cached effect: it positions it, optionally waits delay seconds, picks its
            // clip or Animator state, shows it for time seconds and hides it. Names missing from
            // the cache only log an error.
            if (bbEffectDict.ContainsKey(name))
            {
                // If the effect is already showing, this call hides it and ends without playing.
                // Any earlier coroutine still waiting will later decrement playingEffectCount and
                // hide it again.
                GameObject obj = bbEffectDict[name];
                //如果已经是 active:true 了就退出
                if (obj.activeSelf)
                {
                    //先强制隐藏掉 上一次可能还未及时清理掉的粒子效果，
                    obj.SetActive(false);
                    yield break;
                }

                //额外赋值时间
                if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
                {
                    // For these named prefabs the duration is fixed here, so the time argument
                    // passed in is ignored.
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
                    time = 3;
                }
                else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
                {
                    time = 2.85f;
                }
                Transform tran = obj.transform;
                if (parentTrans != null)
                {
                    // SetParent keeps the world position by default. The effect is placed at
                    // localPosition in parentTrans's space and then returned to the pool parent at
                    // that same world spot.
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }
                if (isLast)
                {
                    tran.SetAsLastSibling();
                }
                // The delay comes after positioning but before the clip choice and activation, so
                // the effect stays hidden during the delay.
                yield return new WaitForSeconds(delay);
                // An exact match on the bomb blast prefab path: cardNum 0 chooses "zhadanBlast1",
                // and any other value chooses "zhadanBlast".
                if (name == "ZhadanEff/BombBlast.prefab")
                {
                    var anim = obj.GetComponent<Animation>();
                    if (cardNum == 0)
                    {
                        anim.clip = anim.GetClip("zhadanBlast1");
                    }
                    else
                    {
                        anim.clip = anim.GetClip("zhadanBlast");
                    }
                }
                // An empty name from CheckIsUnityAni means the effect has no Animator state to
                // start.
                string aniName = CheckIsUnityAni(name);
                if (aniName != "")
                {
                    var aniCom = obj.GetComponent<Animator>();
                    if (aniCom != null)
                    {
                        aniCom.Play(aniName);
                    }
                    else
                    {
                        Debug.LogError("no ani");
                    }
                }
                if (isfanzhuan)
                {
                    // A mirrored flip sets the scale; a later unmirrored play undoes it.
                    tran.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    // Makes x positive again and keeps y and z, so (-1, 1, 1) left by a flipped
                    // play becomes (1, 1, 1).
                    tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
                }
                // The counter rises just before the effect appears and falls after the wait, so it
                // counts plays still in their visible window.
                playingEffectCount++;
                obj.SetActive(true);

                // Runs after activation so that Spine components on the shown effect start the
                // animation for the current screen type.
                DealSkeletonGraphicAndAnimation(obj);

                // The effect is hidden after time seconds, counted from activation; the earlier
                // delay is not included.
                yield return new WaitForSeconds(time);
                playingEffectCount--;

                obj.SetActive(false);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }

        /// <summary>
        /// Shows a cached effect and plays aniName from frame 0, but only if the controller has a
        /// clip with that name. The offset is added to the current local position, so it
        /// accumulates across calls. Scale is set only when isfanzhuan is true.
        /// </summary>
        public void PlayAnimatorTheme(string name, string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = default(Vector3))
        {
            if (string.IsNullOrEmpty(name) || tran == null)
                return;
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject obj = bbEffectDict[name];
                obj.SetActive(true);
                Animator animCom = obj.GetComponent<Animator>();
                AnimationClip[] clipArr = animCom.runtimeAnimatorController.animationClips;
                foreach (var item in clipArr)
                {
                    if (item.name == aniName)
                    {
                        animCom.Play(aniName, 0, 0);
                        break;
                    }
                }
                RectTransform rt = obj.GetComponent<RectTransform>();
                if (rt)
                {
                    rt.localPosition += offset;
                }
                if (isfanzhuan)
                {
                    obj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }



        /// <summary>
        /// Applies the screen-type animation choice to the Spine graphics and animations on the
        /// object and on all of its children, inactive ones included.
        /// </summary>
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if (obj == null)
                return;
            DealSkeletonGraphic(obj.GetComponent<SkeletonGraphic>());
            var skeletonGraphicArr = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < skeletonGraphicArr.Length; i++)
            {
                DealSkeletonGraphic(skeletonGraphicArr[i]);
            }
            DealSkeletonAnimation(obj.GetComponent<SkeletonAnimation>());
            var skeletonAniArr = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < skeletonAniArr.Length; i++)
            {
                DealSkeletonAnimation(skeletonAniArr[i]);
            }
        }
        /// <summary>
        /// 特效普通分辨率与ipad分辨率处理
        /// </summary>
        /// <param name="skeleton"></param>
        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
                return;
            // Pad screens look for an animation whose name contains "pad"; other screens take one
            // without it.
            string curAniName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            if (skeleton != null)
            {
                Spine.Animation[] aniArr = skeleton.SkeletonData.Animations.Items;
                // A single animation is played whatever its name. Otherwise only the first two
                // animations are examined, and the first that fits the screen type is set on track
                // 0 without looping. If neither fits, the track is left unchanged.
                if (aniArr.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, aniArr[0], false);
                    return;
                }
                for (int i = 0; i < 2; i++)
                {
                    string aniName;
                    if (aniArr[i].Name.Contains("pad"))
                    {
                        aniName = "pad_ani";
                    }
                    else
                    {
                        aniName = "normal_ani";
                    }
                    if (aniName.Equals(curAniName))
                    {
                        skeleton.AnimationState.SetAnimation(0, aniArr[i], false);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 特效普通分辨率与ipad分辨率处理
        /// </summary>
        /// <param name="skeAni"></param>
        private void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            if (skeAni == null)
                return;
            if (skeAni != null)
            {
                string curAniName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
                Spine.ExposedList<Spine.Animation> aniArr = skeAni.skeleton.Data.Animations;
                // With one animation it is played by name whatever that name is. Otherwise all
                // animations are scanned, unlike the two-entry check in DealSkeletonGraphic, and
                // the first whose pad/normal kind fits the screen is set on track 0 without
                // looping.
                if (aniArr.Count == 1)
                {
                    string name = "";
                    foreach (var item in aniArr)
                    {
                        name = item.Name;
                    }
                    skeAni.AnimationState.SetAnimation(0, name, false);
                    return;
                }
                foreach (var item in aniArr)
                {
                    string aniName;
                    if (item.Name.Contains("pad"))
                    {
                        aniName = "pad_ani";
                    }
                    else
                    {
                        aniName = "normal_ani";
                    }
                    if (aniName.Equals(curAniName))
                    {
                        skeAni.AnimationState.SetAnimation(0, item.Name, false);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 获取特效动画名称
        /// </summary>
        /// <param name="name"></param>
        public string CheckIsUnityAni(string name)
        {
            string curAniName = "";
            // Ordinal exact matches against four prefab paths. Each chooses its iPad-suffixed
            // state name on pad screens and the plain name otherwise. Any other path returns an
            // empty string, which LoadEffectFromPool takes to mean there is no Animator state.
            if (name.Equals("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab", StringComparison.Ordinal))
            {
                curAniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_2lianzha_ani_ipad" : "DDZ_xiyou_2lianzha_ani";
            }
            else if (name.Equals("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab", StringComparison.Ordinal))
            {
                curAniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_3lianzha_ipad" : "DDZ_xiyou_3lianzha";
            }
            else if (name.Equals("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab", StringComparison.Ordinal))
            {
                curAniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_4lianzha_ipad" : "DDZ_xiyou_4lianzha";
            }
            else if (name.Equals("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab", StringComparison.Ordinal))
            {
                curAniName = GameCommon.IsPadScreen() ? "DDZ_xiyou_5lianzha_ipad" : "DDZ_xiyou_5lianzha";
            }
            return curAniName;
        }
        /// <summary>
        /// 播放大招四灵背景
        /// </summary>
        /// <param name="ptrans"></param>
        private void ShowAtmosphere(GameObject ptrans, int bombType = 0 )
        {
            // bombType 0 returns at once. Only 4, 9, 15 and 18 map to an Animator state on ptrans;
            // any other value leaves aniName empty and nothing plays.
            if (bombType == 0)
            {
                return;
            }
            string aniName = "";
            if (bombType == 4)
            {
                aniName = "DDZ_bigbang_effect_fenwei_lang_Animation";
            }
            else if (bombType == 9)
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
            if (!string.IsNullOrEmpty(aniName))
            {
                var ani = ptrans.GetComponent<Animator>();
                if (ani != null)
                {
                    ani.Play(aniName);
                }
            }

        }
    }
}
