/*
 * Plays the card-selection, bomb and rocket effects for this table view, and keeps a pool of
 * preloaded effect objects under effectPoolTrans. When the selection changes,
 * showSelectCardsTypeAni reads the selected cards, classifies them through the mode's card helper,
 * clears the previous highlights on DDZTableCardEff and starts the effect that fits the card type.
 * PreLoadAllEffect creates bbEffectDict and fills it over several frames through PreLoadOneEffect,
 * whose asynchronous load callbacks add one hidden, re-sorted instance per resource path.
 * LoadEffectFromPool and PlayAnimatorTheme then show those pooled instances by the same path keys.
 * bbEffectDict must exist before HideCurShowAni, PreLoadOneEffect, LoadEffectFromPool or
 * PlayAnimatorTheme runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

namespace DDZ.UI
{
    public partial class UITableLongWangDou : UITableBaseView
    {

        /// <summary>
        /// Coroutine for the bomb sequence: hide all four bombs, wait one second, then play bomb
        /// num (1 to 4) with its long clip and particles, and hide the parent 0.4 s later. For num
        /// = 3 it lasts about 1.0 + 0.5 + 0.4 = 1.9 s. If num is 0 or less, the parent stays
        /// hidden. If num is above 4, the parent shows with no bomb for 0.4 s.
        /// </summary>
        System.Collections.IEnumerator jizhaeff(int num)
        {
            // Hiding every bomb first means only the one picked below is visible once the parent
            // is turned on.
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            yield return new WaitForSeconds(1.0f);

            // The parent must be active before any child bomb can appear, because a child inside
            // an inactive parent stays invisible.
            if (num > 0)
            {
                zhaparentObj.SetActive(true);
            }
            else
            {
                zhaparentObj.SetActive(false);
            }




            // Each bomb gets the short "AnimBombC" clip as its default, read from zha1Obj's
            // Animation component, so the three bombs that are not chosen keep the short clip.
            zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");

            // Only the bomb whose number equals num switches to "AnimBombCLong", taken from its
            // own Animation component.
            switch (num)
            {
                case 1:
                    zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 2:
                    zha2Obj.GetComponent<Animation>().clip = zha2Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 3:
                    zha3Obj.GetComponent<Animation>().clip = zha3Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
                case 4:
                    zha4Obj.GetComponent<Animation>().clip = zha4Obj.GetComponent<Animation>().GetClip("AnimBombCLong");
                    break;
            }


            if (num == 1)
            {
                zha1Obj.SetActive(true);
                // Transform.Find returns null when a path is missing, so these two particle node
                // paths must exist in the prefab or GetComponent will throw here.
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


            // Last pause before the whole group is hidden; it applies whatever num was, so the
            // parent never stays visible once the coroutine ends.
            yield return new WaitForSeconds(0.4f);
            zhaparentObj.SetActive(false);

            yield break;
        }


        /// <summary>
        /// Switches auto-play on or off for the operation panel and the tuoguan flag. It also
        /// clears the selection on every hand card and grays them all while the state is on, so no
        /// card stays raised during auto-play.
        /// </summary>
        private void TuoguanStateSet(bool state)
        {
            myoperaCom.TuoguanHandler(state);
            tuoguan = state;
            foreach (LWDCardEndgameClickable _object in mycardslist)
            {
                _object.SetSelected(false, true);
                _object.SetCardGray(state);
            }
        }

        private void ChangeBaseHideCardShow(int isShow)
        {
            // Only the value 1 counts as shown; 0 or any other integer moves the hidden cards to
            // their "not shown" position.
            topCom.ChangeDownCardPos(isShow == 1 ? true : false);
        }

        private void UpdateMyChipInfo()
        {
            // The head shows the sum of the table chips and the user's chips, not either value
            // alone.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        private void SelectedPlayCard(int selectedIndex)
        {
            // Sends the cards of the chosen candidate group, converted to server numbers, with the
            // room, table, seat, ccrc and the server form of the group type. selectedIndex must be
            // a valid index into _selectableAllCardGroup.
            TableMsgSender.Instance.SendMsg_PlayCard(CardCommon.ConvertCardInfoList2SeverNumList(_selectableAllCardGroup[selectedIndex].CardList), MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<LWDManager>.Instance.tableInfo.tableId, MonoSingleton<LWDManager>.Instance.mySeatId, MonoSingleton<LWDManager>.Instance.ccrc, MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(_selectableAllCardGroup[selectedIndex].GroupType));
        }

        private void SetBaseCardShow(object param)
        {
            ShowBaseCardParam basecardShowParam = (ShowBaseCardParam)param;
            // Nothing is shown unless a parameter came in and basecardShow holds at least one
            // card. In that case _usedBaseCardItem records that the base-card display ran.
            if(param != null && basecardShow != null && basecardShow.Count > 0)
            {
                _usedBaseCardItem = true;
                topCom.SetBaseCardShow(basecardShow, basecardShowParam.bcdesc, basecardShowParam.bcmulti);
                // The multiplier panel is refreshed with both the table's base multiplier and the
                // multiplier carried by the base-card parameter.
                bottomCom.multiCom.RefreshMultiWithGameReady(MonoSingleton<LWDManager>.Instance.tableInfo.config.basemulti, basecardShowParam.bcmulti);
            }
        }

        private void ShowScoreboardBtn()
        {
            bottomCom.ShowScoreboardBtn(true);
            topCom.SwitchScoreboardBtnShow(true);
        }

        private void UpdateDecoratin()
        {
            // Skips all refresh work unless DecorationMgr reports that worn decorations have
            // changed.
            if (!Singleton<DecorationMgr>.Instance.all_wear_change)
                return;

            myPlayerHead.UpdateMyPlayerDecoratin();
            myoperaCom.tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }

        /// <summary>
        /// Called when the card selection changes. It first clears the fire, aircraft, feizha and
        /// both long-card effects, then picks a new effect. With no long count: type 14 starts the
        /// rocket standby and stops; with 4 or more cards, types 8 to 10 show the aircraft stay
        /// animation and types above 12 show bomb fire. With a long count of 1 or more: types above
        /// 12 show bomb fire plus the long-card effect, and types 1 to 12 show the feizha effect,
        /// with the aircraft added for 8 to 10.
        /// </summary>
        void showSelectCardsTypeAni()
        {
            List<int> mygoselectlist = GetSelectCards();
            int count = mygoselectlist.Count;

            int selectcardtype = checkSelectCardType();
            int cardslongcount = DDZ.DDZLongWangDouCardHelper.GetCardsLongCount(mygoselectlist);
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
            MonoSingleton<DDZTableCardEff>.Instance.HideFeiZhaEff();
            MonoSingleton<DDZTableCardEff>.Instance.HideTiPaiLongEff(TiPaiTeXiaoLongGObj);
            MonoSingleton<DDZTableCardEff>.Instance.HideTiPaiLongEff(TiPaiTeXiaoZhouBianGObj);

            // A long count of zero means ordinary card types. For example, 4 selected cards of
            // type 13 lead to ShowZhaDanFireCommom with count 4.
            if (cardslongcount < 1)
            {
                if (selectcardtype == 14)
                {
                    // The return keeps the rocket standby as the only effect. Every other branch
                    // turns the rocket off.
                    this.SetRocketStandBy(true);
                    return;
                }
                else this.SetRocketStandBy(false);

                if (count >= 4 )
                {
                    if (selectcardtype == 8 || selectcardtype == 9 || selectcardtype == 10)
                    {
                        MonoSingleton<DDZTableCardEff>.Instance.showAircraftStayAni();
                    }
                    else
                    {
                        if (selectcardtype > 12)
                        {
                            Vector3 MyfirePosition = GetFirePosition();
                            // The fire effect gets runs of adjacent visible indexes, so a split
                            // selection such as indexes 0,1 and 5 becomes two groups, [[0,1],[5]].
                            List<List<int>> indelslist = GroupConsecutiveNumbers(GetSelectCardsIndexes());
                            MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireCommom(count, MyfirePosition, indelslist, false);
                        }
                    }
                }

            }
            else
            {
                SetRocketStandBy(false);
                if (selectcardtype > 12)
                {
                  
                    Vector3 MyfirePosition = GetFirePosition();
                    List<List<int>> indelslist = GroupConsecutiveNumbers(GetSelectCardsIndexes());
                    MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireCommom(count, MyfirePosition, indelslist, false);
                    MonoSingleton<DDZTableCardEff>.Instance.TiPaiLongEff(mygoselectlist, TiPaiTeXiaoZhouBianGObj, TiPaiTeXiaoLongGObj, selectcardtype);// 提牌出长牌特效
                }
                else if (selectcardtype > 0)
                {
                    
                    if (selectcardtype == 8 || selectcardtype == 9 || selectcardtype == 10)
                    {
                        MonoSingleton<DDZTableCardEff>.Instance.showAircraftStayAni();
                    }
                    Vector3 MyfirePosition = GetFirePosition();
                    List<List<int>> indelslist = GroupConsecutiveNumbers(GetSelectCardsIndexes());
                    // Unlike the branch above, this one is not limited to 4 or more cards, and it
                    // passes the long count so the feizha effect can scale with it.
                    MonoSingleton<DDZTableCardEff>.Instance.ShowFeiZhaTeXiao(cardslongcount, count, MyfirePosition, indelslist, false);

                }

            }
        }

        /// <summary>
        /// Splits a list into runs where each value is exactly one more than the one before it. For
        /// example, [0,1,2,5,6] gives [[0,1,2],[5,6]]. An empty input gives an empty list. A
        /// repeated or falling value starts a new run, so [3,3] gives [[3],[3]].
        /// </summary>
        private static List<List<int>> GroupConsecutiveNumbers(List<int> inputList)
        {
            // 用于存储连续数字分组的列表
            List<List<int>> groups = new List<List<int>>();

            if (inputList.Count == 0)
            {
                return groups;
            }

            // 创建一个新的分组，并添加第一个数字
            List<int> currentGroup = new List<int> { inputList[0] };

            for (int i = 1; i < inputList.Count; i++)
            {
                // 检查当前数字是否与前一个数字连续
                if (inputList[i] == inputList[i - 1] + 1)
                {
                    // 添加到当前分组
                    currentGroup.Add(inputList[i]);
                }
                else
                {
                    // 不连续，开始一个新的分组
                    groups.Add(currentGroup);
                    currentGroup = new List<int> { inputList[i] };
                }
            }

            // 添加最后一个分组
            groups.Add(currentGroup);

            return groups;
        }


        /// <summary>
        /// Returns the positions of the selected cards, counted among active cards only, so hidden
        /// cards leave no gaps. For example: active selected, inactive, active selected gives
        /// [0,1], which GroupConsecutiveNumbers treats as one run.
        /// </summary>
        private List<int> GetSelectCardsIndexes()
        {
            List<int> cardIndexs = new List<int>();
  
            int flagIndex = 0;
            for (int i = 0; i < mycardslist.Count; i++)
            {
                LWDCardEndgameClickable temp = mycardslist[i];
                if (!temp.gameObject.activeSelf)
                    continue;

                if (temp.IsSelected())
                {
                    cardIndexs.Add(flagIndex);
                }
                // The counter moves forward for every active card, selected or not, so each index
                // matches the card's visible place in the hand.
                flagIndex++;

            }

            return cardIndexs;
        }

        /// <summary>
        /// Classifies the selected card numbers with the helper for the current mode: bomb-go or
        /// long-wang-dou. When isBombGoLaizi is set and isBombGoGo is not, no helper runs and the
        /// result and both out values stay 0.
        /// </summary>
        private int GetCardTypeByMode(List<int> selectCards, out int mycardvalue, out int myfeijicount)
        {
            mycardvalue = 0;
            myfeijicount = 0;
            int cardtype = 0;
            if (isBombGoGo)
            {
                cardtype = DDZ.DDZBoomGoCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount, 0);
            }
            else if (isBombGoLaizi)
            {

            }
            else
            {
                cardtype = DDZ.DDZLongWangDouCardHelper.GetCardType(selectCards, out mycardvalue, out myfeijicount, 0);
            }
            return cardtype;
        }

        private int checkSelectCardType()
        {
            return checkSelectCardTypeNormal();
        }

        /// <summary>
        /// Builds the selection from active selected cards and returns only the type, throwing away
        /// the card value and aircraft count.
        /// </summary>
        private int checkSelectCardTypeNormal()
        {
            List<int> tempselectcardlist = GetSelectCards();
            int mycardvalue, myfeijicount;
            int cardtype = GetCardTypeByMode(tempselectcardlist, out mycardvalue, out myfeijicount);
            return cardtype;
        }

        /// <summary>
        /// Returns the effect anchor position of the first card, in list order, that is selected,
        /// active and has an EffPos. Returns (-1,-1,-1) when no card matches.
        /// </summary>
        Vector3 GetFirePosition()
        {
            Vector3 fireposition = new Vector3(-1, -1, -1);
            for (int index = 0; index < mycardslist.Count; index++)
            {
                LWDCardEndgameClickable temp = mycardslist[index];
                if (temp.IsSelected() && temp.gameObject.activeSelf && temp.EffPos != null)
                {
                    fireposition = temp.EffPos.position;
                    break;
                }
            }
            return fireposition;
        }

        /// <summary>
        /// Card numbers of the active selected cards, in list order. This is the same order
        /// GetSelectCardsIndexes uses, so the two lists line up entry by entry.
        /// </summary>
        private List<int> GetSelectCards()
        {
            List<int> tempselectcardlist = new List<int>();

            foreach (LWDCardEndgameClickable temp in mycardslist)
            {
                if (!temp.gameObject.activeSelf)
                    continue;

                if (temp.IsSelected())
                {
                    tempselectcardlist.Add(temp.cardnum);
                }
            }
            return tempselectcardlist;
        }


        public void ReLoadAllEffect()
        {

        }


        #region 预加载特效
        /// <summary>
        /// Coroutine that creates the pool dictionary if needed, hides whatever is showing, sets
        /// the pool canvas to the "Effect" sorting layer, and then asks for the themed effects two
        /// at a time with a frame yield between pairs. The loads finish in their callbacks, so
        /// bbEffectDict may still be filling after this coroutine ends.
        /// </summary>
        public IEnumerator PreLoadAllEffect()
        {
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }

            // Unity's overloaded null check also catches a view that has already been destroyed,
            // so nothing is loaded for a dead view.
            if (transform == null)
            {
                yield break;
            }

            HideCurShowAni();
            yield return null;
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect2", false), Vector3.zero);
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect3", false), Vector3.zero);
            yield return null;

            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect4", false), Vector3.zero);
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effect5", false), Vector3.zero);
            yield return null;



            // The rocket standby effect is moved 100 units along x from its prefab position. The
            // other effects keep their prefab positions.
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false), new Vector3(100, 0, 0));
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast", false), Vector3.zero);
            yield return null;

            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effectNew2", false), Vector3.zero);
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effectNew3", false), Vector3.zero);
            yield return null;

            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effectNew4", false), Vector3.zero);
            PreLoadOneEffect(Singleton<ThemeMgr>.Instance.GetPathByName("effectNew5", false), Vector3.zero);
        }

        public void HideCurShowAni()
        {
            // The Unity bool check skips entries whose objects have been destroyed, so only live
            // pooled effects are hidden.
            foreach (var item in bbEffectDict.Values)
            {
                if (item)
                {
                    item.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// Loads the resource at path, if it is not already pooled, and places one hidden instance
        /// under effectPoolTrans, keyed by path. offset is added to the instance's local position.
        /// </summary>
        public void PreLoadOneEffect(string path, Vector3 offset = default)
        {
            if (bbEffectDict.ContainsKey(path))
            {
                return;
            }

            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, delegate (GameObject go)
            {
                // The key is checked again inside the callback because two requests for the same
                // path can both pass the first check before either load completes. Only the first
                // to finish is stored.
                if(go != null && effectPoolTrans != null && !bbEffectDict.ContainsKey(path))
                {
                    GameObject eff = Instantiate(go, effectPoolTrans);
                    if (eff != null)
                    {
                        eff.SetActiveEx(false);
                        RectTransform rt = eff.GetComponent<RectTransform>();
                        if (rt)
                        {
                            rt.localPosition += offset;
                        }

                        // Sorting orders are normalised before the instance is stored, so any
                        // later use draws it in the adjusted order.
                        Set3DeffectLayer(eff.transform);

                        if (bbEffectDict != null)
                        {
                            bbEffectDict.Add(path, eff);
                        }
                    }
                }
                return;
            }, false, false);
        }

        /// <summary>
        /// Makes the effect's sorting orders start at 10 in three passes. Pass one finds the lowest
        /// order among enabled particle renderers, enabled canvases, enabled mesh renderers and
        /// skinned mesh renderers, starting from 10000. It sets LayerUI on a child only when that
        /// child neither lowered the minimum nor has a disabled particle renderer. Pass two
        /// subtracts that minimum, and pass three adds 10. For example, orders 5, 8 and 12 become
        /// 0, 3, 7 and then 10, 13, 17.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            Transform[] children = parent.GetComponentsInChildren<Transform>(true);
            int minSortingOrder = 10000;
            foreach (Transform child in children)
            {
                ParticleSystem par = child.GetComponent<ParticleSystem>();
                if (par != null)
                {
                    Renderer render = par.GetComponent<Renderer>();
                    if (!render.enabled)
                        continue;
                    int sor = render.sortingOrder;
                    if (sor < minSortingOrder)
                    {
                        minSortingOrder = sor;
                        continue;
                    }
                }

                Canvas can = child.GetComponent<Canvas>();
                if (can != null && can.enabled)
                {
                    int sor = can.sortingOrder;
                    if (sor < minSortingOrder)
                    {
                        minSortingOrder = sor;
                        continue;
                    }
                }

                MeshRenderer mesh = child.GetComponent<MeshRenderer>();
                if (mesh != null && mesh.enabled)
                {
                    int sor = mesh.sortingOrder;
                    if (sor < minSortingOrder)
                    {
                        minSortingOrder = sor;
                        continue;
                    }
                }

                SkinnedMeshRenderer smesh = child.GetComponent<SkinnedMeshRenderer>();
                if (smesh != null)
                {
                    int sor = smesh.sortingOrder;
                    if (sor < minSortingOrder)
                    {
                        minSortingOrder = sor;
                        continue;
                    }
                }

                child.gameObject.layer = LayerUI;
            }

            // Each child changes only its first matching component, in the order particle, canvas,
            // mesh, skinned mesh, so no order is shifted twice in this pass.
            foreach (Transform child in children)
            {
                ParticleSystem par = child.GetComponent<ParticleSystem>();
                if (par != null)
                {
                    Renderer render = par.GetComponent<Renderer>();
                    if (render.enabled)
                    {
                        int sor = render.sortingOrder;
                        render.sortingOrder = sor - minSortingOrder;
                        continue;
                    }
                }

                Canvas can = child.GetComponent<Canvas>();
                if (can != null && can.enabled)
                {
                    int sor = can.sortingOrder;
                    can.sortingOrder = sor - minSortingOrder;
                    continue;
                }

                MeshRenderer mesh = child.GetComponent<MeshRenderer>();
                if (mesh != null && mesh.enabled)
                {
                    int sor = mesh.sortingOrder;
                    mesh.sortingOrder = sor - minSortingOrder;
                    continue;
                }

                SkinnedMeshRenderer smesh = child.GetComponent<SkinnedMeshRenderer>();
                if (smesh != null && smesh.enabled)
                {
                    int sor = smesh.sortingOrder;
                    smesh.sortingOrder = sor - minSortingOrder;
                    continue;
                }
            }

            // Renderer also covers particle, mesh and skinned mesh renderers, so one check here
            // lifts all of them. A canvas is lifted only when the child has no enabled renderer.
            foreach (Transform child in children)
            {
                // Renderer
                Renderer renderer = child.GetComponent<Renderer>();
                if (renderer != null && renderer.enabled)
                {
                    renderer.sortingOrder += 10;
                    continue;
                }

                // Canvas
                Canvas canvas = child.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    canvas.sortingOrder += 10;
                    continue;
                }
            }
        }

        /// <summary>
        /// Linear search of the pool children for one named exactly as the themed rocketReady path.
        /// Returns null when there is none.
        /// </summary>
        public GameObject GetRocketGObj()
        {
            GameObject RocketGObj = null;
            for (int i = 0; i < effectPoolTrans.childCount; i++ )
            {
                if (effectPoolTrans.GetChild(i).name.Equals(Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false)))
                {
                    RocketGObj = effectPoolTrans.GetChild(i).gameObject;
                    break;
                }
            }
            return RocketGObj;
        }

        /// <summary>
        /// Shows or hides the rocket standby effect. RocketStandByState is stored first so that a
        /// load still in flight uses the most recent request. Showing sends the bloom event with +1
        /// and restarts either the themed Animator state with its voice or the older "DDZ_Rocket_3"
        /// clip. Hiding sends -1 even when no rocket object exists yet.
        /// </summary>
        public void SetRocketStandBy(bool isShow)
        {
            RocketStandByState = isShow;
            string mypath = Singleton<ThemeMgr>.Instance.GetPathByName("rocketReady", false);
            GameObject RocketGObj = GetRocketGObj();
            if (isShow)
            {
                if (RocketGObj != null)
                {
                    RocketGObj.SetActiveEx(true);
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                    if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                    {
                        RocketGObj.GetComponent<Animator>().Play("DDZ_RocketEffect_start", 0, 0f);
                        SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha1", false), null);
                    }
                    else
                    {
                        Animation mAnim = RocketGObj.GetComponent<Animation>();
                        if (mAnim != null)
                        {
                            mAnim.clip = mAnim.GetClip("DDZ_Rocket_3");
                            mAnim.Play();
                        }
                    }
                    return;
                }
                else
                {
                    // The rocket is not pooled yet. It is loaded here and checked again in the
                    // callback so that overlapping calls create only one copy.
                    MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(mypath, delegate (GameObject go)
                    {
                        if (GetRocketGObj() == null)
                        {
                            RocketGObj = Instantiate(go, effectPoolTrans);
                            // Renaming the instance to its path is what lets GetRocketGObj find it
                            // on later calls.
                            RocketGObj.name = mypath;
                            if (RocketGObj != null)
                            {
                                // Uses the stored state rather than true, so a hide request made
                                // before the load finished leaves the new rocket hidden.
                                RocketGObj.SetActive(RocketStandByState);


                                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);

                                if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                                {
                                    RocketGObj.GetComponent<Animator>().Play("DDZ_RocketEffect_start", 0, 0f);
                                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha1", false), null);
                                }
                                else
                                {

                                    Animation mAnim = RocketGObj.GetComponent<Animation>();
                                    if (mAnim != null)
                                    {
                                        mAnim.clip = mAnim.GetClip("DDZ_Rocket_3");
                                        mAnim.Play();
                                    }
                                }
                            }
                        }
                    }, false, false);
                    return;
                }
            }
            else
            {
                if (RocketGObj != null)
                {
                    RocketGObj.SetActiveEx(false);
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                return;
            }
        }

        #endregion

        /// <summary>
        /// Coroutine that shows the pooled effect for name for a time, then hides it. A missing key
        /// logs an error and stops. If the effect is already active, it is hidden and the coroutine
        /// stops, so a second call during playback cancels the visible effect instead of restarting
        /// it. playingEffectCount goes up while the effect is visible and down when the wait ends.
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null, float delay = 0f, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0, int bombType = 0)
        {
            if (!bbEffectDict.ContainsKey(name))
            {
                Debug.LogError("no effect!");
                yield break;
            }

            GameObject obj = bbEffectDict[name];
            if (obj.activeSelf)
            {
                obj.SetActive(false);
                yield break;
            }

            // For these known prefab paths, a fixed length overrides the time argument, so the
            // caller's duration only applies to other effects.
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
            else if (name.Contains("DDZ_2024_lianzha_fanxing_xuanwu/DDZ_2024_lianzha_xuanwu.prefab"))
            {
                time = 3f;
            }
            else if (name.Contains("DDZ_2024_lianzha_fanxing_baihu/DDZ_2024_lianzha_01_baihu.prefab"))
            {
                time = 4.167f;
            }
            else if (name.Contains("DDZ_2024_lianzha_fanxing_fenghuang/DDZ_2024_lianzha_01_fenghuang.prefab"))
            {
                time = 6f;
            }
            else if (name.Contains("DDZ_2024_lianzha_fanxing_long/DDZ_2024_lianzha_01_long.prefab"))
            {
                time = 8.333f;
            }

            Transform tran = obj.transform;
            if (parentTrans != null)
            {
                // SetParent keeps the world position by default, so the position set in
                // parentTrans's local space stays in place when the effect moves back under
                // effectPoolTrans.
                tran.SetParent(parentTrans);
                tran.localPosition = localPosition;
                tran.SetParent(effectPoolTrans);
            }
            if (isLast)
            {
                // Moved to last among the pool's children so that it draws above the other pooled
                // effects.
                tran.SetAsLastSibling();
            }

            yield return new WaitForSeconds(delay);

            // Only the exact bomb-blast key gets a clip choice: "zhadanBlast1" when cardNum is 0,
            // otherwise "zhadanBlast".
            if (name == "ZhadanEff/BombBlast.prefab")
            {
                Animation blastAnim = obj.GetComponent<Animation>();
                if (cardNum == 0)
                {
                    blastAnim.clip = blastAnim.GetClip("zhadanBlast1");
                }
                else
                {
                    blastAnim.clip = blastAnim.GetClip("zhadanBlast");
                }
            }

            string aniName = CheckIsUnityAni(name);
            // An empty result from CheckIsUnityAni means the effect is not driven by a named
            // Animator state, so no state is played.
            if (aniName != "")
            {
                Animator animator = obj.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Play(aniName);
                }
                else
                {
                    Debug.LogError("no ani");
                }
            }

            // Pooled objects are reused, so a normal play forces x back to positive and undoes an
            // earlier flip. A flipped play sets the scale to (-1,1,1) and drops any other y or z
            // scale.
            if (isfanzhuan)
            {
                tran.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                tran.localScale = new Vector3(Mathf.Abs(tran.localScale.x), tran.localScale.y, tran.localScale.z);
            }

            playingEffectCount++;
            obj.SetActive(true);
            // Spine animations are restarted after activation so that each play starts from the
            // first frame.
            DealSkeletonGraphicAndAnimation(obj);
            yield return new WaitForSeconds(time);
            playingEffectCount--;
            obj.SetActive(false);
        }

        /// <summary>
        /// Local position of each theme effect, saved the first time it is played, keyed by effect
        /// name. Later offsets are applied to this saved base, so they never pile up.
        /// </summary>
        private Dictionary<string, Vector3> themeEffBasePos = new Dictionary<string, Vector3>();

        /// <summary>
        /// Activates the pooled theme effect and plays aniName from the start only when the
        /// effect's controller has a clip with that name. A null or empty name, a null transform or
        /// an unpooled name does nothing. With a saved base of (0,50,0) and an offset of (10,0,0),
        /// every call places the effect at (10,50,0). isfanzhuan only ever flips the effect; false
        /// leaves the current scale alone.
        /// </summary>
        public void PlayAnimatorTheme(string name, string aniName, Transform tran, bool isfanzhuan = false, Vector3 offset = default)
        {
            if (string.IsNullOrEmpty(name) || tran == null)
            {
                return;
            }

            if (!bbEffectDict.ContainsKey(name))
            {
                return;
            }

            GameObject eff = bbEffectDict[name];
            eff.SetActive(true);
            Animator animator = eff.GetComponent<Animator>();
            foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
            {
                if (clip.name == aniName)
                {
                    animator.Play(aniName, 0, 0f);
                    break;
                }
            }

            RectTransform rt = eff.GetComponent<RectTransform>();
            if (rt)
            {
                Vector3 basePos;
                if (!themeEffBasePos.TryGetValue(name, out basePos))
                {
                    basePos = rt.localPosition;
                    themeEffBasePos[name] = basePos;
                }
                rt.localPosition = basePos + offset;
            }
            if (isfanzhuan)
            {
                eff.transform.localScale = new Vector3(-1, 1, 1);
            }
        }

        /// <summary>
        /// Restarts Spine animations on the object and on all its descendants, inactive ones
        /// included, for both the UI SkeletonGraphic and the world SkeletonAnimation components.
        /// </summary>
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }

            DealSkeletonGraphic(obj.GetComponent<Spine.Unity.SkeletonGraphic>());
            Spine.Unity.SkeletonGraphic[] graphics = obj.GetComponentsInChildren<Spine.Unity.SkeletonGraphic>(true);
            for (int i = 0; i < graphics.Length; i++)
            {
                DealSkeletonGraphic(graphics[i]);
            }

            DealSkeletonAnimation(obj.GetComponent<Spine.Unity.SkeletonAnimation>());
            Spine.Unity.SkeletonAnimation[] skeAnis = obj.GetComponentsInChildren<Spine.Unity.SkeletonAnimation>(true);
            for (int i = 0; i < skeAnis.Length; i++)
            {
                DealSkeletonAnimation(skeAnis[i]);
            }
        }

        /// <summary>
        /// A skeleton with only one animation plays it once. Otherwise only the first two
        /// animations are checked: on a pad screen the first one whose name contains "pad" plays,
        /// and on other screens the first one whose name lacks "pad". For example, ["normal","pad"]
        /// on a pad plays index 1. The animation runs on track 0 without looping.
        /// </summary>
        private void DealSkeletonGraphic(Spine.Unity.SkeletonGraphic skeleton)
        {
            if (skeleton == null)
            {
                return;
            }

            string screenAni = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            Spine.Animation[] animations = skeleton.SkeletonData.Animations.Items;
            if (skeleton.SkeletonData.Animations.Count == 1)
            {
                skeleton.AnimationState.SetAnimation(0, animations[0], false);
                return;
            }

            for (int i = 0; i < 2; i++)
            {
                string aniType = animations[i].Name.Contains("pad") ? "pad_ani" : "normal_ani";
                if (aniType.Equals(screenAni))
                {
                    skeleton.AnimationState.SetAnimation(0, animations[i], false);
                    return;
                }
            }
        }

        /// <summary>
        /// Same screen rule as DealSkeletonGraphic, but it searches every animation, not just the
        /// first two, and plays by name. With one animation, the loop simply reads its only name.
        /// </summary>
        private void DealSkeletonAnimation(Spine.Unity.SkeletonAnimation skeAni)
        {
            if (skeAni == null)
            {
                return;
            }

            string screenAni = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
            Spine.ExposedList<Spine.Animation> animations = skeAni.skeleton.Data.Animations;
            if (animations.Count == 1)
            {
                string onlyName = "";
                foreach (Spine.Animation animation in animations)
                {
                    onlyName = animation.Name;
                }
                skeAni.AnimationState.SetAnimation(0, onlyName, false);
                return;
            }

            foreach (Spine.Animation animation in animations)
            {
                string aniType = animation.Name.Contains("pad") ? "pad_ani" : "normal_ani";
                if (aniType.Equals(screenAni))
                {
                    skeAni.AnimationState.SetAnimation(0, animation.Name, false);
                    return;
                }
            }
        }

        /// <summary>
        /// Maps four exact prefab paths, compared ordinally, to the Animator state name to play,
        /// choosing the iPad variant on pad screens. Any other name returns an empty string, which
        /// LoadEffectFromPool reads as "play no state".
        /// </summary>
        public string CheckIsUnityAni(string name)
        {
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
    }
}
