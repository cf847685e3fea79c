/*
 * Handles the local player's play and hint buttons, sets up the table view when it is enabled, and
 * runs a pool of effect objects that are made once and then switched on and off. OnEnable starts
 * LoadRes, which loads the card prefabs, an effect camera and a post-process object under the
 * "Camera" child. It then starts PreLoadAllEffect without waiting for it, loads three templates
 * for effects made on demand, and finally sets isinitfinsh, after which Update begins calling
 * HandleMessage. Effects are stored in bbEffectDict by path or alias, and playingEffectCount goes
 * up whenever one is shown and down whenever one is hidden. LoadEffectFromPool reads that count to
 * decide when to close the blur, and Set3DeffectLayer shifts each effect's sorting orders so that
 * its lowest order becomes 10.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{

    public partial class UITableGDY_XL : UITableBaseView
    {
        //玩家具体操作

        /// <summary>
        /// 出牌
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Collects the card numbers of every card object that is both selected and active, so
            // cards already played and hidden are left out.
            List<int> CC = new List<int>();
            foreach (GDYCardEndgameClickable ga in mycardslist)
            {
                if (ga.IsSelected() && ga.gameObject.activeSelf)
                {
                    CC.Add(ga.cardnum);
                }
            }

            // Distinct collapses repeated card numbers, so two selected card objects with the same
            // cardnum are sent and analysed as a single card.
            CC = CC.Distinct().ToList();
            //发送出牌消息：出牌与否，牌型，
            List<int> lastCards = MonoSingleton<GDYManager_XL>.Instance.isNewRound ? new List<int>() : MonoSingleton<GDYManager_XL>.Instance.topcards;
            // On a new round there is nothing to beat, so the previous cards are an empty list and
            // the top point is -1; otherwise both come from the manager's record of the last play.
            int topCardPoint = lastCards.Count == 0 ? -1 : MonoSingleton<GDYManager_XL>.Instance.topCardPoint;
            // The pattern is worked out from the chosen numbers together with the manager's set of
            // wild cards, and both the streak check and IsGreater below use it.
            CardPattern patternOfPlayingCards = GDYCardAnalyser.GetPattern(CC, MonoSingleton<GDYManager_XL>.Instance.allWildSet);

            //赖子单顺特殊处理
            if (MonoSingleton<GDYManager_XL>.Instance.isNewRound && patternOfPlayingCards is StreakPattern streakPattern && streakPattern.MinPoint != streakPattern.MaxPoint)
            {
                // When a new round opens with a streak whose MinPoint and MaxPoint differ, the
                // player chooses the concrete group from the candidates and nothing is sent yet;
                // the stored pattern is kept for that later choice.
                _selectableStreakPattern = streakPattern;
                selectDiverseOutCard.SetAllCandidateGroups(streakPattern);
                return;
            }

            // IsGreater also receives the number of card objects in the hand (including hidden
            // ones), besides the previous cards, their point and the wild set.
            bool isGreaterAfterChange = GDYCardAnalyser.IsGreater(patternOfPlayingCards, CC, mycardslist.Count, lastCards, topCardPoint, MonoSingleton<GDYManager_XL>.Instance.allWildSet);
            //玩家的牌要大于之前的牌===前提是轮到我出牌了
            if (isGreaterAfterChange)
            {
                // The server message carries the deduplicated numbers plus the room, table and
                // seat ids and the manager's ccrc value.
                TableMsgSender.Instance.SendMsg_PlayCard(CC, MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId,
                    MonoSingleton<GDYManager_XL>.Instance.mySeatId,
                    MonoSingleton<GDYManager_XL>.Instance.ccrc);

                // The local play animation starts right after the send and does not wait for a
                // reply; it is skipped when no operation component exists.
                if (myoperaCom != null)
                {
                    myoperaCom.OutCardsFront(CC, patternOfPlayingCards, mycardslist, _cardPrefab_M);
                }
            }
            else
            {
                // On a rejected play, every card in the hand is deselected, so the player starts
                // the next choice from an empty selection.
                GameCommon.ShowTips("出牌的牌型不符合规则");
                foreach (GDYCardEndgameClickable ga in mycardslist)
                {
                    ga.SetSelected(false);
                }
            }
        }

        /// <summary>
        /// Steps through the hint groups in tipCard, one per call, clearing the whole selection
        /// first. With two groups, calls select group 0, then group 1, then nothing (the index
        /// wraps to 0), then group 0 again.
        /// </summary>
        private void TipCards()
        {

            foreach (GDYCardEndgameClickable ga in mycardslist)
            {
                ga.SetSelected(false);
            }
            //方法里面判断下牌是不是大于上 一玩家的牌,如果不大于返回最大牌
            if (tipCard.Count > 0 && tipIndex < tipCard.Count)
            {
                // Each number in the hint claims a different active card that is not yet selected,
                // so a hint holding the same number twice selects two separate card objects.
                foreach (int l in tipCard[tipIndex])
                {
                    for (int i = 0; i < mycardslist.Count; i++)
                    {
                        if (mycardslist[i].cardnum == l && mycardslist[i].gameObject.activeSelf && !mycardslist[i].IsSelected())
                        {
                            mycardslist[i].SetSelected(true);
                            break;
                        }
                    }
                }

                // tipIndex moves on only after a group has been selected, so it points at the next
                // hint to show.
                tipIndex++;
            }
            else if (tipCard.Count > 0 && tipIndex == tipCard.Count)
            {
                // This call only resets the index, and because the selection was already cleared
                // above, the player sees no cards selected until the next call.
                tipIndex = 0;
            }

        }

        #region 生命周期

        /// <summary>
        /// Runs every time the view is enabled. It sets layout, sound and tasks, and starts two
        /// resource loads that finish over later frames.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            gameObject.TryAddComponent<UIViewResize>();
            
            // The left offset of this view's rect is used as the x position, so the element stays
            // at the same inset when the view is resized; its y is fixed at 145.
            float x = transform.GetComponent<RectTransform>().offsetMin.x ;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 145);
            //BottomBg位置变化
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width,62);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();

            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
            // Both loading coroutines run side by side. Card prefabs and effects are therefore not
            // ready on the frame this method returns.
            StartCoroutine(LoadRes());
            // 预加载UI 可能会导致战局黑屏
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, null);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            MonoSingleton<TableManager>.Instance.CurPlayMode = "gandengyan";
            
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
           // The matching radar view opens only when a match result with a positive streamerId is
           // present.
           if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId>0)
           {
               MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
           }
           
           if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
           {
               MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
           }
           // The miss info is cleared after it has been checked, so the miss radar view does not
           // open again on a later enable unless new info is set.
           Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;

           if (targetTask != null) targetTask.SetActiveEx(false);
        }

        /// <summary>
        /// Loads in a fixed order with an empty frame before each card prefab, and ends by setting
        /// the flags that let Update start processing messages.
        /// </summary>
        private IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject),
                pref =>
                {
                    _cardPrefab = pref as GameObject;
                }, true);
            
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject),
                pref =>
                {
                    _cardPrefab_M = pref as GameObject;
                }, true);

            var cameraTrans = transform.Find("Camera");
            // The effect camera is placed under the "Camera" child and moved to the UI camera's
            // world position, so effects drawn by it line up with the UI.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab",
               typeof(GameObject), pref =>
               {
                   _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                   _effectCamera = _effectCameraObj.GetComponent<Camera>();
                   // The count of visible effects is reset here, when the effect camera is
                   // created.
                   playingEffectCount = 0;
                   _effectCamera.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
               }, true);

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab",
                typeof(GameObject), pref =>
                {
                    Instantiate(pref as GameObject, cameraTrans);
                }, true);

            // The effect pool fills in its own coroutine. Loading here does not wait for it, so
            // isinitfinsh can be set while pooled effects are still arriving.
            StartCoroutine(PreLoadAllEffect());

            // These three prefabs are kept only as templates; LoadEffectFromPool makes instances
            // from them the first time their names are asked for.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_PREFAB,
                typeof(GameObject), pref =>
                {
                    _touyouEffectPrefab = pref as GameObject;
                });
            
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                TOU_YOU_DABAICHUI_PREFAB, typeof(GameObject), pref =>
                {
                    _touyouDabaichuiEffectPrefab = pref as GameObject;
                }, false);
            
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(JIE_FENG_PREFAB,
                typeof(GameObject), pref =>
                {
                    _jiefengEffectPrefab = pref as GameObject;
                });

            // From here on, Update calls HandleMessage every frame.
            isinitfinsh = true;
            canNext = true;
            
        }

        /// <summary>
        /// Must run before ShowCardNum or CloseCardNum, since those use cardNumObj directly and it
        /// is assigned only here.
        /// </summary>
        private void InitCardNum()
        {
            cardNumObj = transform.Find("CardPile").gameObject;
            cardNumText = cardNumObj.transform.Find("BlueBack/CardCount").GetComponent<Text>();
            cardNumObj.SetActive(false);
        }

        /// <summary>
        /// Activates the pile display the first time it is needed and writes the count, e.g. 12
        /// shows as "12".
        /// </summary>
        public void ShowCardNum(int num)
        {
            if (!cardNumObj.activeSelf)
            {
                cardNumObj.SetActive(true);
            }

            cardNumText.text = num.ToString();
        }

        private void CloseCardNum()
        {
            if (cardNumObj.activeSelf)
            {
                cardNumObj.SetActive(false);
            }
        }
        #endregion
        
        #region 炸弹特效

        // Every effect instance made for the pool, by prefab name.
        private Dictionary<string, GameObject> mDic_effectCache = new Dictionary<string, GameObject>();

        /// <summary>
        /// Fills bbEffectDict with pooled instances, one prefab per frame. Each load finishes in
        /// its own callback, so entries show up some frames after their request.
        /// </summary>
        public IEnumerator PreLoadAllEffect()
        {
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }

            // Once any entry exists the pool counts as built and the method returns.
            if (bbEffectDict.Count > 0) yield break;

            effectPoolTrans = transform.Find("EffectPool");
            effectPoolBombStandbyTrans = effectPoolTrans.Find("BombParent");
            effectPoolBombStandbyTransLeft = effectPoolTrans.Find("BombParentLeft");
            effectPoolBombStandbyTransTop = effectPoolTrans.Find("BombParentTop");
            effectPoolBombStandbyTransRight = effectPoolTrans.Find("BombParentRight");
            // Putting the pool canvas on the "Effect" sorting layer keeps pooled effects in that
            // layer's draw order.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            // The first three standby effects are offset by bombLevel1StandbyLoc and the rest by
            // bombOthersStandbyLoc. SetBombStandBy later chooses between the same two positions.
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTrans, bombLevel1StandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTrans, bombLevel1StandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTrans, bombLevel1StandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;
            
            //左侧
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc,"GDYBombStandbyEffect01Left1");
            yield return null;
            // Each side loads the same three prefabs under separate aliases. Without an alias the
            // copy would get the same path key, and _initEff would not register it.
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc,"GDYBombStandbyEffect01Left2");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc,"GDYBombStandbyEffect01Left3");
            yield return null;
            //右侧
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc,"GDYBombStandbyEffect01Right1");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc,"GDYBombStandbyEffect01Right2");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc,"GDYBombStandbyEffect01Right3");
            yield return null;
            //上侧
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc,"GDYBombStandbyEffect01Top1");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc,"GDYBombStandbyEffect01Top2");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc,"GDYBombStandbyEffect01Top3");
            yield return null;

            // Explosion and result effects sit directly under the pool root with no offset.
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_boom.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_boom.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_boom.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlianzha_02_01_zhishengji.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_02_02_boom.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidie.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_boom.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_boom.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_boom.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_boom.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect(SHANG_LOU_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(QIAO_ZHUO_ZI_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(SHOU_CHU_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(GUAN_MEN_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(DENG_YAN_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(JUE_SHA_PREFAB, effectPoolTrans);
            yield return null;
        }
        
        /// <summary>
        /// Makes one inactive instance of the prefab under the parent, shifts it by the offset,
        /// fixes its sorting, and registers it under the key if no entry with that key exists yet.
        /// </summary>
        private void _initEff(string path, GameObject prefabGo, Transform parentTrans, Vector3 offset = default)
        {
            var effectGO = Instantiate(prefabGo, parentTrans);
            if (effectGO == null) return;
            effectGO.SetActiveEx(false);

            var rectTransform = effectGO.GetComponent<RectTransform>();
            if (rectTransform)
            {
                rectTransform.localPosition += offset; // 部分坐标存在偏差 唉
            }

            Set3DeffectLayer(effectGO.transform);
            // If the key is already present, the new instance stays in the scene but is not put in
            // the pool.
            if (bbEffectDict != null && !bbEffectDict.ContainsKey(path))
            {
                bbEffectDict.Add(path, effectGO);
            }
        }
        
        /// <summary>
        /// Loads the prefab through the effect loader and builds pool instances in the callback, so
        /// the entries appear after the load completes and not when this method returns.
        /// </summary>
        public void PreLoadOneEffect(string path, Transform parentTrans, Vector3 offset = default, string alias = null)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, go =>
            {
                if (go == null || effectPoolTrans == null) return;
                // An alias replaces the path as the pool key, so an aliased call never takes the
                // four-seat branches below.
                if(alias!=null)path = alias;
                // This effect and the one below each get four instances from the same prefab, one
                // per seat key, so every seat can play its own copy.
                if (path == GUAN_MEN_PREFAB)
                {
                    var myPrefabKeys = new List<string>()
                    {
                        GUAN_MEN_PREFAB_MY,
                        GUAN_MEN_PREFAB_RIGHT,
                        GUAN_MEN_PREFAB_OPPOSITE,
                        GUAN_MEN_PREFAB_LEFT
                    };

                    foreach (var prefabKey in myPrefabKeys)
                    {
                        _initEff(prefabKey, go, parentTrans, offset);
                    }
                }
                else if (path == QIAO_ZHUO_ZI_PREFAB)
                {
                    var myPrefabKeys = new List<string>()
                    {
                        QIAO_ZHUO_ZI_PREFAB_MY,
                        QIAO_ZHUO_ZI_PREFAB_RIGHT,
                        QIAO_ZHUO_ZI_PREFAB_OPPOSITE,
                        QIAO_ZHUO_ZI_PREFAB_LEFT
                    };

                    foreach (var prefabKey in myPrefabKeys)
                    {
                        _initEff(prefabKey, go, parentTrans, offset);
                    }
                }
                else
                {
                    _initEff(path, go, parentTrans, offset);
                }
                
            });
        }

        /// <summary>
        /// Rebases sorting orders under the transform in three passes. With orders 5, 8 and 12 the
        /// lowest is 5, they become 0, 3 and 7, and then 10, 13 and 17.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            var pcs = parent.GetComponentsInChildren<Transform>(true);
            // Starts high so that the first enabled order found lowers it; if no enabled renderer
            // or canvas is found, the later passes have nothing to shift.
            int min = 10000;
            foreach (Transform g in pcs)
            {
                // 获取粒子系统
                ParticleSystem ps = g.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    var pr = ps.GetComponent<Renderer>();
                    // Disabled particle renderers are skipped, and the transform moves on to the
                    // next child without checking its other components.
                    if (!pr.enabled) continue;
                    var so = pr.sortingOrder;
                    if (so < min)
                    {
                        min = so;
                        continue;
                    }
                }

                Canvas canvas = g.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    var so = canvas.sortingOrder;
                    if (so < min)
                    {
                        min = so;
                        continue;
                    }
                }

                MeshRenderer mr = g.GetComponent<MeshRenderer>();
                if (mr != null && mr.enabled)
                {
                    var so = mr.sortingOrder;
                    if (so < min)
                    {
                        min = so;
                        continue;
                    }
                }

                SkinnedMeshRenderer smr = g.GetComponent<SkinnedMeshRenderer>();
                if (smr != null)
                {
                    var so = smr.sortingOrder;
                    if (so < min)
                    {
                        min = so;
                        continue;
                    }
                }

                // Only transforms that get this far are moved to LayerUI; a transform whose
                // component has just lowered min continues past this line.
                g.gameObject.layer = LayerUI;
            }

            // Subtracts the minimum from each enabled particle renderer, canvas, mesh renderer or
            // skinned mesh renderer. Each transform is changed once, in that order of checks.
            foreach (Transform g in pcs)
            {
                ParticleSystem ps = g.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    var pr = ps.GetComponent<Renderer>();
                    if (pr.enabled)
                    {
                        pr.sortingOrder = pr.sortingOrder - min;
                        continue;
                    }
                }

                Canvas canvas = g.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    canvas.sortingOrder = canvas.sortingOrder - min;
                    continue;
                }

                MeshRenderer mr = g.GetComponent<MeshRenderer>();
                if (mr != null && mr.enabled)
                {
                    mr.sortingOrder = mr.sortingOrder - min;
                    continue;
                }

                SkinnedMeshRenderer smr = g.GetComponent<SkinnedMeshRenderer>();
                if (smr != null && smr.enabled)
                {
                    smr.sortingOrder = smr.sortingOrder - min;
                    continue;
                }
            }

            // Lifts everything by 10. A canvas is raised only when its transform has no enabled
            // Renderer, so nothing is raised twice.
            foreach (Transform g in pcs)
            {
                Renderer mr = g.GetComponent<Renderer>();
                if (mr != null && mr.enabled)
                {
                    mr.sortingOrder += 10;
                    continue;
                }

                Canvas ca = g.GetComponent<Canvas>();
                if (ca != null && ca.enabled)
                {
                    ca.sortingOrder += 10;
                    continue;
                }
            }
        }

        /// <summary>
        /// Hides a pooled effect by name; unknown names are ignored.
        /// </summary>
        public void CloseEffect(string name)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject res = bbEffectDict[name];
                // The count is reduced only when the effect was active, so closing an effect that
                // is already hidden does not push the count down twice.
                if (res.activeSelf)
                {
                    playingEffectCount--;
                    res.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows or hides a bomb standby effect. It does nothing when the name is not pooled or the
        /// effect is already in the requested state, so the count moves only on a real change.
        /// </summary>
        public void SetBombStandBy(bool isShow, string fxName)
        {
            GameObject res;
            if (bbEffectDict.TryGetValue(fxName, out res) && res.activeSelf != isShow)
            {
                if (isShow)
                {
                    var rectTransform = res.GetComponent<RectTransform>();
                    if (rectTransform)
                    {
                        // Setting the position on every show puts the effect back after
                        // SetBombBoom has tweened it toward the explosion point.
                        if (BombLevel1StandbyNames.Contains(fxName))
                        {
                            rectTransform.localPosition = bombLevel1StandbyLoc;
                        }
                        else
                        {
                            rectTransform.localPosition = bombOthersStandbyLoc;
                        }
                    }
                    
                    res.SetActive(isShow);
                    playingEffectCount++;
                }
                else
                {
                    res.SetActive(isShow);
                    playingEffectCount--;
                }
                    
            }
        }

        /// <summary>
        /// Coroutine that can first fly the standby effect to the explosion parent over flyTime and
        /// then plays the explosion for boomTime. The card shatter and the DengYan effect start
        /// between the two stages.
        /// </summary>
        public IEnumerator SetBombBoom(string fxNameUse,
            string fxNameBoom,
            Transform flyStartParent, Vector3 flyStartLocalPos, bool needFly,
            float flyTime, bool isMe,
            Transform boomParent, Vector3 boomLocalPos, float boomTime)
        {
            if (needFly)
            {
                if (bbEffectDict.TryGetValue(fxNameUse, out var res))
                {
                    Transform tran = res.transform;
                    if (!res.activeSelf)
                    {
                        playingEffectCount++;
                        res.SetActive(true);
                    }

                    // The animator jumps to "use_end"; effects whose name contains "zhadan_04"
                    // play it where they are instead of flying.
                    res.GetComponent<Animator>().Play("use_end");
                    if (!res.name.Contains("zhadan_04"))
                    {
                        tran.DOMove(boomParent.position, flyTime);
                    }

                    yield return new WaitForSeconds(flyTime);
                    res.SetActive(false);
                    var tranPos = tran.position;
                    tran.position = tranPos;
                    playingEffectCount--;
                }
            }

            // These start whether or not the fly stage ran or the explosion effect exists.
            StartCoroutine(ShatterCards());
            PlayFx_DengYan();

            if (bbEffectDict.TryGetValue(fxNameBoom, out var resBoom))
            {
                Transform tran = resBoom.transform;
                // Parenting to boomParent lets boomLocalPos be read in that parent's space. Moving
                // back to the pool keeps the resulting world position, because SetParent keeps it
                // by default.
                tran.SetParent(boomParent);
                tran.localPosition = boomLocalPos;
                tran.SetParent(effectPoolTrans);
                playingEffectCount++;
                resBoom.SetActive(true);
                yield return new WaitForSeconds(boomTime);
                resBoom.SetActive(false);
                playingEffectCount--;
            }
        }
        #endregion

        #region 我的出牌特效

        /// <summary>
        /// Plays a pooled effect after the delay and, when time is above 0, hides it again
        /// afterwards. The three template-backed names are made on first use and then played
        /// through a fresh coroutine.
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name, float time = 3, Transform parentTrans = null,
            float delay = 0, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
        {
            if (bbEffectDict.TryGetValue(name, out var res))
            {
                GameObject go = res;
                Transform effectTrans = go.transform;
                if (parentTrans != null) effectTrans.SetParent(parentTrans);
                else effectTrans.SetParent(effectPoolTrans);
                int oriLayer = effectTrans.gameObject.layer;
                effectTrans.localPosition = localPosition;
                // Parent and position are set before the delay, so the effect waits hidden at its
                // target place.
                yield return new WaitForSeconds(delay);
                go.SetActive(true);

                // With cardNum 6 the effect is shown 90 units lower than localPosition.
                if (cardNum == 6)
                {
                    Vector3 pos = res.transform.localPosition;
                    pos.y = pos.y - 90;
                    res.transform.localPosition = pos;
                }
                playingEffectCount++;
                // The object named "Directional Light" is found by name and switched off each time
                // a pooled effect is shown, if it exists.
                GameObject directionalLight = GameObject.Find("Directional Light");
                if (directionalLight != null)
                {
                    directionalLight.SetActive(false);
                }
                //这里时间为0说明一直显示 自己手动关
                if (time > 0)
                {
                    yield return new WaitForSeconds(time);
                    go.SetActive(false);
                    playingEffectCount--;
                    effectTrans.localPosition = Vector3.zero;
                    // The blur closes only when the caller marks this effect as last and no other
                    // counted effect is still visible.
                    if (isLast && playingEffectCount <= 0) MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
                    // Flipping both x and y scale turns the effect half a turn in its plane, and
                    // every such call flips it again. Set3DeffectLayer then leaves sorting
                    // unchanged: the lowest order 10 becomes 0 and then 10 again.
                    if (isfanzhuan)
                    {
                        effectTrans.localPosition = Vector3.zero;
                        effectTrans.localScale =new Vector3(res.transform.localScale.x*-1,res.transform.localScale.y*-1,res.transform.localScale.z) ;
                        effectTrans.SetParent(transform);
                        effectTrans.SetSiblingIndex(10);
                        Set3DeffectLayer(effectTrans);
                    }
                }
            }
            else
            {
                // Reached only when the name is not registered yet, for example before
                // PreLoadAllEffect's callback for it has run; names other than these three do
                // nothing.
                GameObject newEffectGO;
                switch (name)
                {
                    case DENG_YAN_PREFAB:
                        newEffectGO = Instantiate(_touyouDabaichuiEffectPrefab,
                            effectPoolTrans);
                        newEffectGO.name = DENG_YAN_PREFAB;
                        newEffectGO.SetActive(false);
                        if (!mDic_effectCache.ContainsKey(DENG_YAN_PREFAB))
                            mDic_effectCache.Add(DENG_YAN_PREFAB, newEffectGO);

                        bbEffectDict.Add(DENG_YAN_PREFAB, newEffectGO);
                        // The replay runs as a separate coroutine and this one ends at once, so a
                        // caller that yields on this call does not wait for the effect.
                        StartCoroutine(LoadEffectFromPool(name, time, parentTrans, delay, localPosition, isLast, isfanzhuan, cardNum));
                        break;
                    case TOU_YOU_PREFAB:
                        newEffectGO = Instantiate(_touyouEffectPrefab,
                            effectPoolTrans);
                        newEffectGO.name = TOU_YOU_PREFAB;
                        newEffectGO.SetActive(false);
                        if (!mDic_effectCache.ContainsKey(TOU_YOU_PREFAB))
                            mDic_effectCache.Add(TOU_YOU_PREFAB, newEffectGO);

                        bbEffectDict.Add(TOU_YOU_PREFAB, newEffectGO);
                        StartCoroutine(LoadEffectFromPool(name, time, parentTrans, delay, localPosition, isLast, isfanzhuan, cardNum));
                        break;
                    case JIE_FENG_PREFAB:
                        newEffectGO = Instantiate(_jiefengEffectPrefab,
                            effectPoolTrans);
                        newEffectGO.SetActive(false);
                        newEffectGO.name = JIE_FENG_PREFAB;
                        if (!mDic_effectCache.ContainsKey(JIE_FENG_PREFAB))
                            mDic_effectCache.Add(JIE_FENG_PREFAB, newEffectGO);

                        bbEffectDict.Add(JIE_FENG_PREFAB, newEffectGO);
                        StartCoroutine(LoadEffectFromPool(name, time, parentTrans, delay, localPosition, isLast, isfanzhuan, cardNum));
                        break;
                }
            }
        }

        // 某特效是否正在播放
        public bool CheckEffectPlaying(string name)
        {
            // An effect counts as playing when its pooled instance is active; a name that is not
            // in the pool returns false.
            return bbEffectDict.ContainsKey(name) && bbEffectDict[name].activeSelf;
        }

        #endregion

        /// <summary>
        /// Messages are not handled until LoadRes has finished, since HandleMessage is called only
        /// after isinitfinsh is set.
        /// </summary>
        private void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            
            }
        }
      
        
        
    }
}
