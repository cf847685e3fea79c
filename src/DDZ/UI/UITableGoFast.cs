/*
 * Drives the four-seat table screen of a card match mode: it takes queued server messages one at a
 * time, turns them into hand, played-card, HP and revive visuals, and sends the local player's
 * plays back. Update calls HandleMessage only after LoadRes has loaded the card prefabs and the
 * effect pool, and the canNext flag gates the queue so a handler's coroutine can finish its
 * animation before the next message is taken. Server seat ids are mapped into my, right, opposite
 * and left slots at table or match start, and every per-seat array is indexed with seatId - 1. The
 * hand lives in mycardslist, rebuilt from the card children of myCardsTran by SetCardList,
 * RefreshCardHandler and RefreshZha. Pooled effects sit in a static dictionary shared by every
 * instance, and a running effect counter switches the effect camera on and off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using QFramework;
using System;
using DDZ.Table;
using DG.Tweening;
using Cinemachine;
using Spine.Unity;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class UITableGoFast : UITableBaseView
    {
        /// <summary>
        /// Every Register here has a matching Unregister with the same key and handler in
        /// OnRemoveListener, so adding an event means adding it in both places.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni); //动态展示选中牌的卡牌类型
            EventCenter.Instance.Register(UIEventType.UI_TABLE_RUN_RESTART_GAME, RestartGame);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_RUN_IN_SUPEI, StartSupei);
            // The keys 1310 and 1100 are plain numbers rather than UIEventType members; the same
            // literal must be used when unregistering.
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, UpdateDecoratinRedPoint);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_RUN_JIESUAN_RETURN_TABLE, ReturnTable);
            EventCenter.Instance.Register(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(UIEventType.UI_GOFAST_UPDATE_SELECT_COIN, UpdateSelectCoin);
            
            EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Register(UIEventType.UI_GOFAST_MATCH_START, OnGoFastMatchStart);
            EventCenter.Instance.Register(UIEventType.UI_GOFAST_ROUND_END, OnGoFastRoundEnd);
            EventCenter.Instance.Register(UIEventType.UI_GOFAST_ROUND_START, MatchRoundStartHandler);
            EventCenter.Instance.Register(UIEventType.UI_GOFAST_MATCH_END, MatchEndHandler);
            EventCenter.Instance.Register(UIEventType.UI_GOFAST_IN_MATCH_QUEUE, OnInMatchQueue);
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
        }
        /// <summary>
        /// Mirrors OnAddListener and also drops the static effect dictionary, so the next
        /// PreLoadAllEffect starts from an empty pool instead of finding old entries and returning
        /// early.
        /// </summary>
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            // The dictionary is static, so this clears it for every instance of the view;
            // SetBombStandBy, SetBombBoom and LoadEffectFromPool should only run after
            // PreLoadAllEffect has created it again.
            bbEffectDict = null;
            EventCenter.Instance.Unregister(UIEventType.UI_SELECT_CARD_TYPE_EFF, showSelectCardsTypeAni); //动态展示选中牌的卡牌类型
            EventCenter.Instance.Unregister(UIEventType.UI_ShengChang_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_RUN_RESTART_GAME, RestartGame);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_RUN_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, UpdateDecoratinRedPoint);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_RUN_JIESUAN_RETURN_TABLE, ReturnTable);
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(UIEventType.UI_GOFAST_UPDATE_SELECT_COIN, UpdateSelectCoin);
            EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Unregister(UIEventType.UI_GOFAST_MATCH_START, OnGoFastMatchStart);
            EventCenter.Instance.Unregister(UIEventType.UI_GOFAST_ROUND_END, OnGoFastRoundEnd);
            EventCenter.Instance.Unregister(UIEventType.UI_GOFAST_ROUND_START, MatchRoundStartHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_GOFAST_MATCH_END, MatchEndHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_GOFAST_IN_MATCH_QUEUE, OnInMatchQueue);
            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
        }

        /// <summary>
        /// Refreshes the gold shown on the local head as tableChip + chip, e.g. 500 on the table
        /// and 1200 held shows 1700. Nothing changes during a replay. If the in-game store window
        /// is open, it also re-sends the enter-room request for the last entered room, with 1 as
        /// the second argument.
        /// </summary>
        void UpdateMyChipInfo()
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay) return;
            
            myoperaCom.playerinfo.UpdatePlayerNormalGold(UserData.Instance.tableChip+UserData.Instance.chip);
            //比分局选择房间
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                Singleton<GoFastContrlMgr>.Instance.SendEnterRoomReq(Singleton<GoFastContrlMgr>.Instance.goFastEnterRoomResult.roomId, 1);
            }

        }

        /// <summary>
        /// Shows the prompt message in the centre tip area while waiting in the match queue;
        /// MatchStartHandler hides it again.
        /// </summary>
        void OnInMatchQueue()
        {
            tipCom.UpdatePromptMsgState(true);
        }
        /// <summary>
        /// Cleanup when a match ends: restores the return button, hides the match-type label, ends
        /// the local auto-play state, clears the other seats' player info and hides bomb standby.
        /// It then lays out the cards each opponent still held, read from
        /// goFastGameEndResult.cards, with the out-card prefab loaded in LoadRes.
        /// </summary>
        void MatchEndHandler()
        {
            topCom.SetReturnBtnShow(true);
            topCom.SetTopLeftMatchTypeShow(false);
            myoperaCom.TuoguanHandler(false);
            leftoperaCom.SetPlayerInfo(null);
            rightoperaCom.SetPlayerInfo(null);
            oppositeoperaCom.SetPlayerInfo(null);
            _GoFastTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
            //展示其他玩家剩余牌
            if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.cards != null)
            {
                // Reached only when the server sent card lists; a seat whose list is null or empty
                // keeps its current out-card area.
                List<int> list = new List<int>();
                // Lists are indexed by seatId - 1, e.g. with rightSeatId 2 the right seat reads
                // cards[1].
                list = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.cards[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1];
                if (list != null && list.Count > 0)
                {
                    rightoperaCom.ClearOutCards();
                    // The left and right seats move their out-card area to the settlement position
                    // before showing the cards; the opposite seat keeps its normal area.
                    rightoperaCom.OutCardsTransChangePosOnJieSuan();
                    rightoperaCom.OutCardsHandler(list, _cardPrefab_M, true);
                }
                list = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.cards[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1];
                if (list != null && list.Count > 0)
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.OutCardsTransChangePosOnJieSuan();
                    leftoperaCom.OutCardsHandler(list, _cardPrefab_M, true);
                }
                list = Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.cards[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1];
                if (list != null && list.Count > 0)
                {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.OutCardsHandler(list, _cardPrefab_M, true);
                }
            }


        }

        #region preLoad_effect
        /// <summary>
        /// Fills the shared static bbEffectDict with hidden instances of every pooled effect,
        /// yielding one frame between requests so the work is spread over frames. It returns at
        /// once when the dictionary already has entries, so a later view reuses the existing pool.
        /// Entries are added in the load callbacks through _initEff, not by this coroutine
        /// directly.
        /// </summary>
        public System.Collections.IEnumerator PreLoadAllEffect()
        {
            // Needed because OnRemoveListener sets the static dictionary to null.
            if (bbEffectDict == null) bbEffectDict = new Dictionary<string, GameObject>();
            if (bbEffectDict.Count > 0) yield break;            
            // effectPoolTrans must be set before any load callback runs, because
            // PreLoadOneEffect's callback discards the asset while it is null.
            effectPoolTrans = transform.Find("EffectPool");
            effectPoolBombStandbyTrans = effectPoolTrans.Find("BombParent");
            // Puts the whole pool canvas on the "Effect" sorting layer so every pooled effect
            // sorts on that layer.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            yield return null;

            // These six standby effects are parented to the view root with a zero offset rather
            // than to the pool; SetBombStandBy later moves them over the selected cards.
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;

            // Blast effects played by SetBombBoom; Set3DeffectLayer leaves their GameObject layer
            // as the prefab set it, because these six paths are listed there.
            PreLoadOneEffect("DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_5X.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_6x.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_7X.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_8X.prefab", effectPoolTrans);

            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab", effectPoolTrans);
            yield return null;
            
            // Templates for LoadEffectFromPool, which shows clones of them rather than the pooled
            // object itself.
            PreLoadOneEffect(SHOU_CHU_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(GUAN_MEN_PREFAB, effectPoolTrans);
            yield return null;
        }

        /// <summary>
        /// Instantiates one loaded prefab under parentTrans, hides it, shifts it by offset when it
        /// has a RectTransform, normalizes its sorting orders and stores it under path. Each path
        /// can be stored once per dictionary, because Dictionary.Add throws on a repeated key; the
        /// ?. skips storing when OnRemoveListener has already nulled the dictionary.
        /// </summary>
        private void _initEff(string path, GameObject prefabGo, Transform parentTrans, Vector3 offset = default)
        {
            var go = Instantiate(prefabGo, parentTrans);
            if (go == null) return;

            go.SetActiveEx(false);
            var rect = go.GetComponent<RectTransform>();
            if (rect)
            {
                // The offset is added to the prefab's own local position, so a zero offset keeps
                // the prefab's layout.
                rect.localPosition += offset;
            }

            // Sorting is adjusted once on the pooled object, so clones made later by
            // LoadEffectFromPool start with the adjusted orders.
            Set3DeffectLayer(go.transform, path);

            bbEffectDict?.Add(path, go);
        }

        /// <summary>
        /// Requests an effect asset from ResourceMgr and passes it to _initEff from the load
        /// callback, together with the parent and offset given here.
        /// </summary>
        public void PreLoadOneEffect(string path, Transform parentTrans, Vector3 offset = default, string alias = null)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                // effectPoolTrans is null until PreLoadAllEffect has found it, so an asset
                // arriving before that, or a null asset, is dropped.
                if (go == null || effectPoolTrans == null) return;

                if (alias != null)
                {
                    path = alias;
                    return;
                }

                _initEff(path, go, parentTrans, offset);
            });
        }


        //传入实例化对象集合 一次增加范围 用来设置新加载的实力话出来的3d特效 和 原来的3d特效层级。
        public void Set3DeffectLayer(Transform parent, string path)
        {
            // Gathers every transform under the effect, inactive ones included, since pooled
            // effects are created hidden. Three passes follow: find the lowest enabled sorting
            // order, subtract it from each component so the lowest becomes 0, then add 10
            // everywhere. Example: particle orders 5 and 8 become 0 and 3, then 10 and 13, keeping
            // their relative order.
            var safetyTrans = parent.GetComponentsInChildren<Transform>(true);
            
            // Starting minimum; if no qualifying component lowers it, it stays 10000.
            int minCanvasOrterLayer = 10000;
            for (int i = 0; i < safetyTrans.Length; i++)
            {//获取最小的 layer order 作为基数
                 var transPar = safetyTrans[i];
                ParticleSystem particleSystem = transPar.GetComponent<ParticleSystem>();
                if (particleSystem != null)
                {
                    var rendpar = particleSystem.GetComponent<Renderer>();
                    if (!rendpar.enabled)
                    {
                        continue;
                    }
                    int newLayer = rendpar.sortingOrder;
                    if (newLayer < minCanvasOrterLayer)
                    {
                        minCanvasOrterLayer = newLayer;
                        continue;
                    }
                }
                var spine = transPar.GetComponent<Canvas>();
                if (spine != null && spine.enabled)
                {
                    int newLayer = spine.sortingOrder;
                    if (newLayer < minCanvasOrterLayer)
                    {
                        minCanvasOrterLayer = newLayer;
                        continue;
                    }
                }
                var meshRenderer = transPar.GetComponent<MeshRenderer>();
                if (meshRenderer != null && meshRenderer.enabled)
                {                   
                    int newLayer = meshRenderer.sortingOrder;
                    if (newLayer < minCanvasOrterLayer)
                    {
                        minCanvasOrterLayer = newLayer;
                        continue;
                    }
                }
                var skinMeshRenderer = transPar.GetComponent<SkinnedMeshRenderer>();
                if (skinMeshRenderer != null)
                {
                    int newLayer = skinMeshRenderer.sortingOrder;
                    if (newLayer < minCanvasOrterLayer)
                    {
                        minCanvasOrterLayer = newLayer;
                        continue;
                    }
                }
                // The six blast paths keep the GameObject layer their prefab set; for any other
                // path the transform is moved to the UI layer cached in initView.
                if(path != "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_5X.prefab" &&
                   path != "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_6x.prefab" &&
                   path != "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_7X.prefab" &&
                   path != "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_8X.prefab" &&
                   path != "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab" &&
                   path != "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab")
                {
                    transPar.gameObject.layer = LayerUI;
                }

            }            
            for (int i = 0; i < safetyTrans.Length; i++)
            {//首先设置layer order 为正式可以用的 ，全部计算基数差值
                var transPar = safetyTrans[i];
                ParticleSystem particleSystem = transPar.GetComponent<ParticleSystem>();
                if (particleSystem != null)
                {
                    var rendpar = particleSystem.GetComponent<Renderer>();
                    if (rendpar.enabled)
                    {
                        int oldLayer = rendpar.sortingOrder;
                        // Offset from the minimum, so the component that held the minimum ends at
                        // 0.
                        rendpar.sortingOrder = (oldLayer - minCanvasOrterLayer);
                        continue;
                    }
                }                
                var spine = transPar.GetComponent<Canvas>();
                if (spine != null && spine.enabled)
                {
                    int oldLayer = spine.sortingOrder;
                    spine.sortingOrder = (oldLayer - minCanvasOrterLayer);
                    continue;
                }
                var meshRenderer = transPar.GetComponent<MeshRenderer>();
                if (meshRenderer != null && meshRenderer.enabled)
                {
                    int oldLayer = meshRenderer.sortingOrder;
                    meshRenderer.sortingOrder = (oldLayer - minCanvasOrterLayer);
                    continue;
                }
                var skinMeshRenderer = transPar.GetComponent<SkinnedMeshRenderer>();
                if (skinMeshRenderer != null && skinMeshRenderer.enabled)
                {
                    int oldLayer = skinMeshRenderer.sortingOrder;
                    skinMeshRenderer.sortingOrder = (oldLayer - minCanvasOrterLayer);
                    continue;
                }
            }

            // Final pass lifts every enabled Renderer, or else an enabled Canvas, by 10, so the
            // lowest normalized order becomes 10.
            for (int i = 0; i < safetyTrans.Length; i++)
            {
                var transPar = safetyTrans[i];
                var rendpar = transPar.GetComponent<Renderer>();
                // Renderer covers particle, mesh and skinned mesh renderers alike, so one check
                // replaces the per-type branches of the earlier passes.
                if (rendpar != null && rendpar.enabled)
                {
                    rendpar.sortingOrder += 10;
                }
                else
                {
                    var spine = transPar.GetComponent<Canvas>();
                    if (spine != null && spine.enabled)
                    {
                        spine.sortingOrder += 10;
                    }
                }
            }
        }
        #endregion

        #region ==player head==
        /// <summary>
        /// Shows or hides one pooled bomb standby effect by key. Showing places it at the first
        /// selected card, stretches its bottom bar across the selection and copies the hand's
        /// scale. The effect counter changes only when the active state really flips, so repeated
        /// calls with the same flag keep it balanced.
        /// </summary>
        public void SetBombStandBy(bool isShow, string fxName)
        {
            // An unknown key does nothing; keys are the path strings PreLoadAllEffect stored.
            if (bbEffectDict.ContainsKey(fxName))
            {
                var go = bbEffectDict[fxName];
                if (go.activeSelf != isShow)
                {
                    if (isShow)
                    {
                        var gridLayoutGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                        // Showing needs at least one selected, visible card, because the first
                        // selected position is read directly.
                        List<int> selectCardsIndexes = GetSelectCardsIndexes();
                        go.transform.position = mycardslist[selectCardsIndexes[0]].GetBombEffectPos();
                        RectTransform rtst = go.transform.Find("root/BG/bottom").GetComponent<RectTransform>();
                        // Distance between the first and last selected positions, e.g. positions 3
                        // to 6 give 3.
                        int width = selectCardsIndexes[selectCardsIndexes.Count - 1] - selectCardsIndexes[0];
                        int wincSize = 166;
                        // Bar length is (width - 1) steps of card width plus spacing, plus one
                        // card width; positions 3 to 6 with spacing -114 give 2 * (166 - 114) +
                        // 166 = 270.
                        rtst.sizeDelta = new Vector2((width - 1) * (wincSize + gridLayoutGroup.spacing.x) + wincSize, rtst.sizeDelta.y);
                        // Copying the hand scale keeps the bar aligned with hands shrunk to 0.8 or
                        // 0.745.
                        go.transform.localScale = myCardsTran.localScale;
                        go.SetActive(isShow);
                        playingEffectCount += 1;
                    }
                    else
                    {
                        go.SetActive(isShow);
                        playingEffectCount -= 1;
                    }
                }
            }
        }
        
        /// <summary>
        /// Plays one pooled bomb blast at boomLocalPos measured in FxPai space, darkens the screen
        /// with bombMask for boomTime and then hides both. When fxNameBoom is not in the pool, the
        /// coroutine ends at once without doing anything.
        /// </summary>
        public IEnumerator SetBombBoom(string fxNameUse, string fxNameBoom, bool needFly, float flyTime, Vector3 boomLocalPos, float boomTime)
        {
            GameObject objBoom;
            var boomok = bbEffectDict.TryGetValue(fxNameBoom, out objBoom);
            if (boomok)
            {
                var trans = objBoom.transform;
                // Parenting to FxPai first lets boomLocalPos be given in FxPai space; moving back
                // to the pool keeps the resulting world position, since SetParent keeps world
                // position by default.
                trans.SetParent(FxPai);
                trans.localPosition = boomLocalPos;
                trans.SetParent(effectPoolTrans);
                // Counted before activation so the effect camera is enabled for the first frame of
                // the blast.
                playingEffectCount += 1;
                objBoom.SetActive(true);
                var anim = objBoom.GetComponent<Animator>();
                // Pad screens use separate animator states; the state is chosen by path, and any
                // path other than the 3W and 4W ones uses the 01 state.
                if (GameCommon.IsPadScreen())
                {
                    if (fxNameBoom == "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab")
                    {
                        anim.Play("DDZ_biaodekuai_hupai_02_saiche_Pad");
                    }
                    else if (fxNameBoom == "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab")
                    {
                        anim.Play("DDZ_biaodekuai_hupai_03_saiche_4W_Pad");
                    }
                    else
                    {
                        anim.Play("DDZ_biaodekuai_hupai_01_saiche_Pad");
                    }
                }
                else
                {
                    if (fxNameBoom == "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab")
                    {
                        anim.Play("DDZ_biaodekuai_hupai_02_saiche");
                    }
                    else if (fxNameBoom == "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab")
                    {
                        anim.Play("DDZ_biaodekuai_hupai_03_saiche_4W");
                    }
                    else
                    {
                        anim.Play("DDZ_biaodekuai_hupai_01_saiche");
                    }
                }

                bombMask.gameObject.SetActiveEx(true);
                // The mask reaches 0.8 alpha in 0.06 s and holds; the fade-out starts 0.1 s before
                // boomTime ends so the whole blast lasts boomTime. Example: boomTime 2 fades out
                // from 1.9 s and hides everything at 2.0 s.
                bombMask.DOFade(0.8f, 0.06f);
                yield return new WaitForSeconds(boomTime - 0.1f);
                bombMask.DOFade(0f, 0.1f);
                yield return new WaitForSeconds(0.1f);
                bombMask.gameObject.SetActiveEx(false);
                objBoom.SetActive(false);
                // Pairs with the increment above; the blast object stays in the pool for the next
                // use.
                playingEffectCount -= 1;
            }

        }


        /// <summary>
        /// Clones a pooled effect, optionally positions it relative to parentTrans, shows it after
        /// delay for time seconds and then destroys the clone. Working on a clone lets the same
        /// effect play several times at once while the pooled template stays hidden. A missing name
        /// only logs an error.
        /// </summary>
        public IEnumerator LoadEffectFromPool(string name, float time = 3, Transform parentTrans = null, float delay = 0, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                var obj = bbEffectDict[name];
                // The clone starts inactive because _initEff hid the template.
                Transform tran = GameObject.Instantiate(obj.transform, effectPoolTrans);
                if (parentTrans != null)
                {
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
					tran.SetParent(effectPoolTrans);
                }
                
                if (isLast)
                {
                    // Last sibling draws on top of the other pooled effects under the same canvas.
                    tran.SetAsLastSibling();
                }
                
                yield return new WaitForSeconds(delay);
                // Scale is reset because reparenting with world position kept may have changed the
                // local scale.
                tran.localScale = Vector3.one;
                playingEffectCount += 1;
                tran.gameObject.SetActiveEx(true);
                    
                // 关门动画
                var skeletonGraphic = tran.GetComponent<SkeletonGraphic>();
                // Only the door-closing effect restarts its Spine animation, on track 0 without
                // looping, so each clone plays it from the start.
                if (skeletonGraphic != null && name == GUAN_MEN_PREFAB)
                {
                    string ani = "guanmen";
                    skeletonGraphic.AnimationState.SetAnimation(0, ani, false);
                }
                
                yield return new WaitForSeconds(time);
                playingEffectCount -= 1;
                tran.gameObject.SetActiveEx(false);
                Destroy(tran.gameObject);
            }
            else
            {
                Debug.LogError("no effect!");
            }
        }

        /// <summary>
        /// Lets the UI_CHENGHAO_ADD_BLOOM event change the running effect count; any amount added
        /// here must be subtracted later, or the effect camera stays enabled.
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }
        #endregion

        /// <summary>
        /// Card prefab for the local hand, instantiated by SetCardList and RefreshCardHandler.
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/GoFast/GoFastCardPrefab.prefab";
        /// <summary>
        /// Prefab passed to every seat's out-card display.
        /// </summary>
        private const string CARD_PREFAB_M = "UI/Prefabs/Common/CardEndOutPrefab.prefab";

        CinemachineBrain cinemachineBrain;
        /// <summary>
        /// Pool keys for the first-play and door-closing effects; public so other code can hand
        /// them to LoadEffectFromPool.
        /// </summary>
        public const string SHOU_CHU_PREFAB = "DDZ_GDY/shouchu/ShouChuEffect.prefab";
        public const string GUAN_MEN_PREFAB = "DDZ_GDY/guanmen/TableGuanMenEffect.prefab";
        private const string HEART_BREAK_PREFAB = "EffPref/DDZ_biaodekuai_junei_heart/DDZ_biaodekuai_junei_heart.prefab";
        /// <summary>
        /// Cell size given to the hand's GridLayoutGroup whenever the layout is refitted;
        /// SetBombStandBy's card width of 166 matches its x.
        /// </summary>
        Vector2 wideSpace = new Vector2(166, 228);
        private Vector3 bombLevel1StandbyLoc = new Vector3(0f, 10f, 0f);
        /// <summary>
        /// Zero offset passed for the six bomb standby effects.
        /// </summary>
        private Vector3 bombOthersStandbyLoc = new Vector3(0f, 0f, 0f);

        public const string GUAN_MEN_PREFAB_MY = "GUAN_MEN_PREFAB_MY";
        public const string GUAN_MEN_PREFAB_RIGHT = "GUAN_MEN_PREFAB_RIGHT";
        public const string GUAN_MEN_PREFAB_OPPOSITE = "GUAN_MEN_PREFAB_OPPOSITE";
        public const string GUAN_MEN_PREFAB_LEFT = "GUAN_MEN_PREFAB_LEFT";

        private HashSet<string> GuanMenPrefabNames = new HashSet<string>()
        {
            GUAN_MEN_PREFAB_MY,
            GUAN_MEN_PREFAB_RIGHT,
            GUAN_MEN_PREFAB_OPPOSITE,
            GUAN_MEN_PREFAB_LEFT,
        };

        //各方向的炸弹数
        public GameObject zhaparentObj;
        /// <summary>
        /// The four badges under zhaparentObj that jizhaeff animates; which one shows depends on
        /// the count passed.
        /// </summary>
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;

        //桌子
        GameObject mytabelObj;
        GameObject myuiObj;
        /// <summary>
        /// The per-seat objects are destroyed in TableinfoHandler when that seat's avatar id
        /// changes, and all of them in OnDisable.
        /// </summary>
        GameObject rtabelObj;
        GameObject ltabelObj;
        GameObject otabelObj;

        /// <summary>
        /// Set by LoadRes; SetCardList and RefreshZha return early while _cardPrefab is null, so
        /// hand updates before loading change nothing.
        /// </summary>
        GameObject _cardPrefab;
        GameObject _cardPrefab_M;
        /// <summary>
        /// Number of effects currently playing. Every assignment re-evaluates the effect camera:
        /// below quality 2 it runs only while the count is non-zero, otherwise it stays off.
        /// Example: two overlapping blasts raise it to 2, and the camera turns off only when both
        /// have brought it back to 0.
        /// </summary>
        private int playingEffectCount
        {
            get => _playingEffectCount;
            set
            {
                _playingEffectCount = value;
                // Before LoadRes creates the camera, values are only stored; LoadRes assigns 0
                // afterwards so the rule applies immediately.
                if (_effectCamera)
                {
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                    else
                    {
                        _effectCamera.enabled = false;
                    }
                }
            }
        }
        private int _playingEffectCount;

        Transform myCardsTran;
        Transform myCardsFireTran;
        /// <summary>
        /// Bomb list recomputed from the hand in the card and reconnect paths.
        /// </summary>
        List<int> mycardZhaList = new List<int>();

        Transform roleparent;

        /// <summary>
        /// The visible hand in left-to-right order; positions in this list are what drag selection
        /// and GetSelectCardsIndexes work with. RefreshZha rebuilds it with visible cards only.
        /// </summary>
        List<GoFastCardEndgameClickable> mycardslist = new List<GoFastCardEndgameClickable>();

        GoFastTopComment topCom;
        //自己的信息评论
        GoFastBottomComment bottomCom;
        //牌桌中心的信息评论
        GoFastTipComment tipCom;

        GoFastMyPlayerComment myoperaCom;
        GoFastRightPlayerComment rightoperaCom;
        GoFastLeftPlayerComment leftoperaCom;
        GoFastOppositePlayerComment oppositeoperaCom;
        GoFastSelectChipComment selectChip;

        GameObject curShowBombEffect;
        /// <summary>
        /// Set at the end of LoadRes; until then Update leaves the message queue alone.
        /// </summary>
        bool isinitfinsh = false;
        /// <summary>
        /// Gate for the message queue: a handler that starts a coroutine clears it and the
        /// coroutine sets it back when its animation is done, so messages are applied one at a time
        /// and in order.
        /// </summary>
        bool canNext = false;
        /// <summary>
        /// Suggested plays from GoFastCardHelper.Tips; TipsCardsHandler steps through them with
        /// tipsindex.
        /// </summary>
        List<List<int>> tipCard = new List<List<int>>();
        int tipsindex = 0;

        /// <summary>
        /// Avatar ids last applied to the right, left and opposite seats, compared in
        /// TableinfoHandler to detect a change.
        /// </summary>
        int rroleid;
        int lroleid;
        int oroleid;

        /// <summary>
        /// While set, TipsCardsHandler greys cards again after resetting them; a successful play or
        /// a server card message clears it.
        /// </summary>
        bool lockCards = false;
        /// <summary>
        /// Mirrors the server's robot flag for the local seat; while true, drag selection is
        /// ignored and rebuilt cards are greyed.
        /// </summary>
        bool tuoguan = false;
        GameObject leftPlayerHead;
        GameObject rightPlayerHead;
        GameObject oppositePlayerHead;
        GameObject myPlayerHead;

        /// <summary>
        /// Numeric id of the "UI" layer, cached in initView for Set3DeffectLayer.
        /// </summary>
        int LayerUI;
        Transform FxPai;
        UIMagicFaceCom magicFaceCom;

        Transform card3;
        Animator DDZ_Biaodekuai_kaijudonghua;
        Text kaijudonghuaJuText;
        GameObject kaijudonghuaTip; //开场动画翻倍小图标提示
        Animator DDZ_Biaodekuai_hongtao3xianchu;
        Animation DDZ_Biaodekuai_shouchu;
        Animation DDZ_Biaodekuai_shouchu_idea;
        /// <summary>
        /// ccrc of the last play sent; SendCardsMsg refuses a second send with the same ccrc, and
        /// game_win resets it to -1.
        /// </summary>
        int curSendCardCCRC = -1;
        GameObject paocheEff;
        Transform bianchengqiu;

        /// <summary>
        /// Pool parent found by PreLoadAllEffect; load callbacks treat null here as not ready.
        /// </summary>
        Transform effectPoolTrans;
        Transform effectPoolBombStandbyTrans;
        /// <summary>
        /// Hidden template for the gold fly effect, built in LoadRes and cloned by
        /// ReviveSuccessFlyGold.
        /// </summary>
        Transform _fxFlyPrefab_jinbidui;
        private const string RESULT_GOLD_FLY_PREFAB_JINBIDUI = "EffPref/DDZ_jinbidui_fly_particle/DDZ_jinbidui_fly_particle.prefab";
        GameObject _fuhuoTipEff;
        Button btnMaskBg;
        Image bombMask;
        /// <summary>
        /// Last turn message, also read by the background click to decide whether a click passes.
        /// </summary>
        TableCallNext callNext;
        GoFastTableFxCtrl _GoFastTableFxCtrl;
        UIFakeTableBuyPanel _tableQuickBuyItemPanel;
        GameObject _effectCameraObj;
        /// <summary>
        /// Effect camera created in LoadRes; its enabled state is driven by playingEffectCount.
        /// </summary>
        Camera _effectCamera;
        /// <summary>
        /// DOTween sequences from the deal animation; seqId is the next string id to assign and
        /// lastClearId the first id not yet killed, so ClearSendCardAni kills exactly the ids
        /// issued since its last run.
        /// </summary>
        List<Sequence> sequences = new List<Sequence>();
        int seqId;
        int lastClearId;
        /// <summary>
        /// Auto-pass coroutine started by NextHandler, stopped when the local seat's play arrives.
        /// </summary>
        Coroutine _coroutine;
        /// <summary>
        /// Static, so all instances share one effect pool; OnRemoveListener nulls it and
        /// PreLoadAllEffect recreates it.
        /// </summary>
        private static Dictionary<string, GameObject> bbEffectDict = new Dictionary<string, GameObject>();
        /// <summary>
        /// Voice name formats; DaWanLeEffect fills the {0} slot with a gender suffix.
        /// </summary>
        readonly List<string> _dawanleVoiceList = new List<string>
        {
            "goFast_xianzouyibu{0}",
            "goFast_dawanla{0}",
            "goFast_paodiaola{0}"
        };
        /// <summary>
        /// Per-key counts filled by GoFastCardHelper.FindZhadanNum. RefreshZha reads a key's count
        /// at the first card of that key and then zeroes it, so it must be refilled for the current
        /// hand before every RefreshZha pass.
        /// </summary>
        Dictionary<int, int> cardDictionary = new Dictionary<int, int>();
        /// <summary>
        /// Builds the view: marks the table as entered, registers this mode's manager and
        /// unregisters the other modes' managers, finds child objects by path and attaches the
        /// per-area components at runtime. The Find paths must match the prefab hierarchy; a
        /// renamed child makes Find return null and the next call on it throw. It then applies the
        /// wide or normal screen layout and enters either the queue layout or the idle state.
        /// </summary>
        public override void initView()
        {
            MonoSingleton<GoFastManager>.Instance.inTable = true;
            LayerUI = LayerMask.NameToLayer("UI");
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            MonoSingleton<GoFastManager>.Instance.RegisterMsg();

            MonoSingleton<JingdianManager>.Instance.UNRegisterMsg();
            Singleton<FriendTableManager>.Instance.UNDYRegisterMsg();
            MonoSingleton<FriendJingdianManager>.Instance.UNRegisterMsg();
            MonoSingleton<TiandilaiziManager>.Instance.UNRegisterMsg();
            MonoSingleton<ErDouManager>.Instance.UNRegisterMsg();
            MonoSingleton<Normal4Manager>.Instance.UNRegisterMsg();
            MonoSingleton<DDZBigBangManager>.Instance.UNRegisterMsg();
            MonoSingleton<GDYManager>.Instance.UNRegisterMsg();
            MonoSingleton<TALVARIOManager>.Instance.UNRegisterMsg();
            MonoSingleton<DarkCardManager>.Instance.UNRegisterMsg();
            MonoSingleton<LWDManager>.Instance.UNRegisterMsg();
            zhaparentObj = transform.Find("jizha").gameObject;
            zha1Obj = transform.Find("jizha/BombCount_1").gameObject;
            zha2Obj = transform.Find("jizha/BombCount_2").gameObject;
            zha3Obj = transform.Find("jizha/BombCount_3").gameObject;
            zha4Obj = transform.Find("jizha/BombCount_4").gameObject;
            DDZ_Biaodekuai_kaijudonghua = transform.Find("DDZ_Biaodekuai_kaijudonghua").GetComponent<Animator>();
            kaijudonghuaJuText = DDZ_Biaodekuai_kaijudonghua.transform.Find("root/zi/duijukaishi/text_size/Text").GetComponent<Text>();
            kaijudonghuaTip = DDZ_Biaodekuai_kaijudonghua.transform.Find("root/tips").gameObject;
            DDZ_Biaodekuai_hongtao3xianchu = transform.Find("DDZ_Biaodekuai_hongtao3xianchu").GetComponent<Animator>();
            DDZ_Biaodekuai_shouchu = transform.Find("DDZ_Biaodekuai_shouchu").GetComponent<Animation>();
            DDZ_Biaodekuai_shouchu_idea = transform.Find("DDZ_Biaodekuai_shouchu_idea").GetComponent<Animation>();

            MonoSingleton<GoFastManager>.Instance.heartComp = transform.Find("HeartComp").gameObject;
            bianchengqiu = transform.Find("Bianchengqiu");
            bianchengqiu.gameObject.SetActiveEx(false);
            // These components exist only after this runs; OnEnable and the message handlers use
            // them.
            topCom = transform.Find("TopParent").gameObject.AddComponent<GoFastTopComment>();
            bottomCom = transform.Find("BottomParent").gameObject.AddComponent<GoFastBottomComment>();
            tipCom = transform.Find("TipParent").gameObject.AddComponent<GoFastTipComment>();
            _tableQuickBuyItemPanel = transform.Find("TopParent/TableQuickBuyItemPanel").gameObject.AddComponent<UIFakeTableBuyPanel>();
            _tableQuickBuyItemPanel.InitUI();

            // Stays 0 until game_ready sets it to 1.
            MonoSingleton<GoFastManager>.Instance.innerTable = 0;
            myCardsTran = transform.Find("MyHandCard");
            myCardsFireTran = transform.Find("MyHandCardFire/CardFire");

            roleparent = transform.Find("BottomParent/uirole");

            myoperaCom = transform.Find("Operatings/MyPlayer").gameObject.AddComponent<GoFastMyPlayerComment>();
            rightoperaCom = transform.Find("Operatings/RightPlayer").gameObject.AddComponent<GoFastRightPlayerComment>();
            leftoperaCom = transform.Find("Operatings/LeftPlayer").gameObject.AddComponent<GoFastLeftPlayerComment>();
            oppositeoperaCom = transform.Find("Operatings/OppositePlayer").gameObject.AddComponent<GoFastOppositePlayerComment>();
            leftPlayerHead = transform.Find("OtherHeadParent/LeftPlayer/TableHeadOtherPlayer").gameObject;
            rightPlayerHead = transform.Find("OtherHeadParent/RightPlayer/TableHeadOtherPlayer").gameObject;
            oppositePlayerHead = transform.Find("OtherHeadParent/OppositePlayer/TableHeadOtherPlayer").gameObject;
            myPlayerHead = transform.Find("BottomParent/MyPlayer").gameObject;


            // GetOrAddComponent reuses a player info component already on the head object.
            myoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableGoFastPlayerInfo>(myPlayerHead);
            myoperaCom.playerinfo.SetHPState(0);
            myoperaCom.playerinfo.UpdatePlayerNormalGold(UserData.Instance.tableChip+UserData.Instance.chip);
            myoperaCom.fxHeadUiPosTran = transform.Find("BottomParent/FxHeadUiPos");
            leftoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableGoFastPlayerInfo>(leftPlayerHead);
            rightoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableGoFastPlayerInfo>(rightPlayerHead);
            oppositeoperaCom.playerinfo = CommonTools.GetOrAddComponent<TableGoFastPlayerInfo>(oppositePlayerHead);
            myoperaCom.playerinfo.SetMyPlayerNormalInfo(false);

            selectChip = transform.Find("GoFastSelectChipObj").gameObject.AddComponent<GoFastSelectChipComment>();
            magicFaceCom = transform.Find("MagicExpressionCom").gameObject.AddComponent<UIMagicFaceCom>();
            // Send and receive anchors are passed in the order my, left, right, opposite.
            magicFaceCom.Init(myoperaCom.playerinfo.magicSendPos, leftoperaCom.playerinfo.magicSendPos, rightoperaCom.playerinfo.magicSendPos, oppositeoperaCom.playerinfo.magicSendPos, myoperaCom.playerinfo.magicGetPos, leftoperaCom.playerinfo.magicGetPos, rightoperaCom.playerinfo.magicGetPos, oppositeoperaCom.playerinfo.magicGetPos);

            // Both out-card buttons go to the same handler, which does the validation.
            myoperaCom.unactiveOutCardBtn.onClick.AddListener(() => sendCardsHandler());
            myoperaCom.activeOutCardBtn.onClick.AddListener(() => sendCardsHandler());

            myoperaCom.unactiveHintBtn.onClick.AddListener(() => TipsCardsHandler());
            FxPai = transform.Find("BottomParent/FxPai");
            bombMask = transform.Find("EffectPool/bombMask").GetComponent<Image>();
            bombMask.gameObject.SetActiveEx(false);
            card3 = transform.Find("Card3");
            
            btnMaskBg = transform.Find("BtnMaskBg").GetComponent<Button>();
            // Background click: when it is the local seat's turn, another seat holds the top play
            // and the server reports nothing that can beat it, the click counts as a pass and
            // sends an empty play. It then deselects the whole hand.
            GameCommon.RegisterButtonClickEvent(btnMaskBg, (btn) =>
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CLICK_TABLE_BG);

                if (callNext != null)
                {
                    // A new round means the top play came back to the seat now acting, or there is
                    // no top seat yet (0).
                    bool isnewround = (callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0);
                    if (callNext.seatId == MonoSingleton<GoFastManager>.Instance.mySeatId && !isnewround && callNext.canCatchCards == 0)
                    {
                        SendCardsMsg(new List<int>());
                    }
                }

                // An empty hand has nothing to deselect.
                if (mycardslist.Count <= 0)
                    return;
                foreach (var cardItem in mycardslist)
                {
                    cardItem.SetSelected(false, true);
                }
            });

            // Wide screens move the local head to its own anchor and shift the chat button 35
            // units left; other screens move the other seats' panels and heads to their
            // normal-screen anchors.
            if (GameCommon.IsWideScreen())
            {
                myPlayerHead.transform.SetParent(transform.Find("BottomParent/MyPlayerWideScreen"));

                var v3 = bottomCom.chatBtn.transform.localPosition;
                bottomCom.chatBtn.transform.localPosition = new Vector3(v3.x - 35, v3.y, v3.z);
            }
            else
            {
                myPlayerHead.transform.SetParent(transform.Find("BottomParent/MyPlayerNormalScreen"));
                Transform leftHeadPlayerNormalScreenTran = transform.Find("OtherHeadParent/LeftNormalScreen");
                Transform rightHeadPlayerNormalScreenTran = transform.Find("OtherHeadParent/RightNormalScreen");
                Transform opponentHeadPlayerNormalScreenTran = transform.Find("OtherHeadParent/OppositeNormalScreen");
                Transform leftPlayerNormalScreenTran = transform.Find("Operatings/LeftNormalScreen");
                Transform rightPlayerNormalScreenTran = transform.Find("Operatings/RightNormalScreen");
                Transform opponentPlayerNormalScreenTran = transform.Find("Operatings/OppositeNormalScreen");

                leftoperaCom.transform.parent = leftPlayerNormalScreenTran;
                rightoperaCom.transform.parent = rightPlayerNormalScreenTran;
                oppositeoperaCom.transform.parent = opponentPlayerNormalScreenTran;

                leftPlayerHead.transform.parent = leftHeadPlayerNormalScreenTran;
                rightPlayerHead.transform.parent = rightHeadPlayerNormalScreenTran;
                oppositePlayerHead.transform.parent = opponentHeadPlayerNormalScreenTran;
            }

            myoperaCom.playerinfo.ChangeAiHeadShow(false);
            leftoperaCom.playerinfo.ChangeAiHeadShow(false);
            rightoperaCom.playerinfo.ChangeAiHeadShow(false);
            oppositeoperaCom.playerinfo.ChangeAiHeadShow(false);

            // Already queued when the view is built: go straight to the queue layout; otherwise
            // the three modules start in state 10.
            if (MonoSingleton<GoFastManager>.Instance.inQuene)
            {
                StartSupei();
            }
            else
            {
                topCom.updateState(10);
                bottomCom.UpdateStat(10);
                tipCom.UpdateStat(10);
            }
        }

        /// <summary>
        /// _GoFastTableFxCtrl is assigned here, and the controller gets a back-reference to this
        /// view for its effects.
        /// </summary>
        void Start()
        {
            _GoFastTableFxCtrl = CommonTools.GetOrAddComponent<GoFastTableFxCtrl>(transform.gameObject);
            _GoFastTableFxCtrl._uiTableGoFast = this;
        }

        #region interface

        /// <summary>
        /// Clears every out-card area, the three opponent card counts and the refund state on all
        /// heads; only the local seat passes true to ClearOutCards.
        /// </summary>
        void RestartGame()
        {
            myoperaCom.ClearOutCards(true);
            leftoperaCom.ClearOutCards();
            rightoperaCom.ClearOutCards();
            oppositeoperaCom.ClearOutCards();
            tipCom.leftSeatCard = 0;
            tipCom.rightSeatCard = 0;
            tipCom.oppositeSeatCard = 0;
            myoperaCom.playerinfo.ResetRefund();
            leftoperaCom.playerinfo.ResetRefund();
            rightoperaCom.playerinfo.ResetRefund();
            oppositeoperaCom.playerinfo.ResetRefund();
        }


        /// <summary>
        /// Puts the table into the queue layout: closes pop-up windows, resets the four seat panels
        /// and out-card areas, and moves the top, bottom and tip modules to state 40. The int
        /// parameter is ignored.
        /// </summary>
        void StartSupei(int empty = 0)
        {
            ClearWinds();
            myoperaCom.UpdateState(0);
            leftoperaCom.UpdateState(0);
            rightoperaCom.UpdateState(0);
            oppositeoperaCom.UpdateState(0);
            myoperaCom.ClearOutCards(true);
            leftoperaCom.ClearOutCards();
            rightoperaCom.ClearOutCards();
            oppositeoperaCom.ClearOutCards();
            topCom.updateState(40);
            bottomCom.UpdateStat(40);
            tipCom.UpdateStat(40);
            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
        }

        /// <summary>
        /// Resets the designation animation flag; called when a match ends.
        /// </summary>
        void ClearDatas()
        {
            MonoSingleton<GoFastManager>.Instance.canShowDesignationAni = true;
        }

        #endregion

        #region CardsPressHandler

        /// <summary>
        /// Selects the next suggested play. Every card is first deselected and greyed again by
        /// lockCards, then for each number in the suggestion the first visible, unselected card
        /// with that number is selected, so a suggestion holding a number twice picks two different
        /// cards. tipsindex then advances; with 3 suggestions, presses go 0, 1, 2, 0.
        /// </summary>
        void TipsCardsHandler()
        {
            // With no suggestions the button does nothing.
            if (tipCard.Count < 1)
                return;

            // Wrapping also covers a list that became shorter since the index was set.
            if (tipsindex >= tipCard.Count || tipsindex < 0)
            {
                tipsindex = 0;
            }
            List<int> cardsnum = tipCard[tipsindex];
            //先退回所有的牌到原位
            foreach (var cards in mycardslist)
            {
                cards.SetSelected(false, true);
                cards.SetCardGray(lockCards);
            }
            //找到对应的牌
            foreach (int num in cardsnum)
            {
                foreach (var cards in mycardslist)
                {
                    if (cards.cardnum == num)
                    {
                        if (!cards.IsSelected() && cards.gameObject.activeSelf)
                        {
                            cards.SetCardGray(false);
                            cards.SetSelecting(false);
                            cards.SetSelected(true, true);
                            break;
                        }
                    }
                }
            }
            tipsindex++;
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Drops any drag in progress so a later pointer-up does not apply an old range.
            if (lockCards)
            {
                idnexCards = null;
                endindexCards = null;
            }
        }

        /// <summary>
        /// Plays the selected cards if GoFastCardHelper.CanSend accepts them against the current
        /// top play and the visible hand. On success it sends the play, shows it in the local
        /// out-card area and redraws the hand locally without waiting for the server's card
        /// message. Otherwise it shows an error tip worded for a free lead or for beating a play.
        /// </summary>
        void sendCardsHandler()
        {
            List<int> cards = GetSelectCards();
            List<int> myCards = new List<int>();
            foreach (var listCards in mycardslist)
            {
                if (listCards.gameObject.activeSelf)
                {
                    myCards.Add(listCards.cardnum);
                }
            }
            //检验出牌规则
            if (GoFastCardHelper.CanSend(cards, MonoSingleton<GoFastManager>.Instance.topcards, myCards))
            {
                //发牌协议
                SendCardsMsg(cards);
                myoperaCom.ClearOutCards(true);
                myoperaCom.TiChuPaiHide();
                //出牌表现
                int currentCardsNum = Math.Max(0, myCards.Count - cards.Count);
                // Remaining count, e.g. 10 in hand and 3 played gives 7; Math.Max keeps it from
                // going below 0.
                myoperaCom.playerinfo.SetCardCount(currentCardsNum);
                myoperaCom.OutCardsHandlerFront(cards, mycardslist, _cardPrefab_M, false, false);
                //重新排序自己手上的牌
                for (int i = myCards.Count - 1; i >= 0; i--)
                {
                    // The loop walks backwards so RemoveAt does not shift entries still to visit;
                    // every hand entry whose number is among the played cards is dropped.
                    bool iscontain = false;
                    for (int y = 0; y < cards.Count; y++)
                    {
                        if (myCards[i] == cards[y])
                        {
                            iscontain = true;
                            break;
                        }
                    }
                    if (iscontain)
                    {
                        myCards.RemoveAt(i);
                    }
                }
                //展示自己手上的牌
                FitHandCards(myCards);

                // Runs after FitHandCards, which refilled cardDictionary for the smaller hand that
                // RefreshZha consumes.
                UpdateMyHandCards(myCards);
                // A successful play ends any greying, so every card returns to normal colour.
                lockCards = false;
                foreach (var mycard in mycardslist)
                {
                    mycard.SetCardGray(false);
                }
            }
            else
            {
                // Null or empty topcards means a free lead, which selects the error text variant.
                if (MonoSingleton<GoFastManager>.Instance.topcards == null || MonoSingleton<GoFastManager>.Instance.topcards.Count == 0)
                {
                    GameCommon.ShowTips(GoFastCardHelper.ErrorCardsTipsMsg(cards, true));
                }
                else
                {
                    GameCommon.ShowTips(GoFastCardHelper.ErrorCardsTipsMsg(cards, false));
                }
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }
        #endregion

        #region request

        /// <summary>
        /// Sends at most one play per ccrc value, e.g. a background-click pass and the auto-pass
        /// timer on the same turn produce only the first message. ccrc is refreshed from later
        /// server messages, which allows sending again on the next turn.
        /// </summary>
        void SendCardsMsg(List<int> sendcards)
        {
            if (curSendCardCCRC == MonoSingleton<GoFastManager>.Instance.ccrc) return;
            TableMsgSender.Instance.SendMsg_PlayCard(sendcards, MonoSingleton<GoFastManager>.Instance.tableInfo.roomId, MonoSingleton<GoFastManager>.Instance.tableInfo.tableId, MonoSingleton<GoFastManager>.Instance.mySeatId, MonoSingleton<GoFastManager>.Instance.ccrc);
            curSendCardCCRC = MonoSingleton<GoFastManager>.Instance.ccrc;
        }
        #endregion

        /// <summary>
        /// Card numbers of selected, visible cards in hand order; hidden children left from earlier
        /// hands are skipped.
        /// </summary>
        List<int> GetSelectCards()
        {
            List<int> selectlist = new List<int>();
            foreach (var cards in mycardslist)
            {
                if (cards.IsSelected() && cards.gameObject.activeSelf)
                {
                    selectlist.Add(cards.cardnum);
                }
            }
            return selectlist;
        }

        /// <summary>
        /// Runs on each activation: fits the chip object and bottom background to the screen,
        /// starts the table music, starts LoadRes and the card effect loading, and chooses the chip
        /// selection state. It needs bottomCom, selectChip and myCardsTran already set by initView.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            gameObject.AddComponent<UIViewResize>();

            // The view's left offset becomes the chip object's x, so it follows the view's left
            // inset at height 145.
            float marginl = transform.GetComponent<RectTransform>().offsetMin.x;
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(marginl, 145);
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            // LoadRes ends by setting isinitfinsh and canNext, which lets Update start handling
            // messages.
            StartCoroutine(LoadRes());
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran, null);
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");

            MonoSingleton<TableManager>.Instance.CurPlayMode = "bdk";

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            // Reconnecting or watching a replay hides chip selection (state 0); a normal entry
            // shows it (state 1).
            if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect() || MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                selectChip.UpdateSelectChipState(0);
            }
            else
            {
                selectChip.UpdateSelectChipState(1);
            }

        }



        /// <summary>
        /// Loads the card prefabs, effect camera, post-process, car, heart, gold fly and revive tip
        /// prefabs one after another, then fills the effect pool. Only after the pool coroutine
        /// returns are isinitfinsh and canNext set, so no message is handled before this point.
        /// </summary>
        private IEnumerator LoadRes()//资源预加载
        {

            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
            {
                _cardPrefab = pref as GameObject;
            });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) =>
            {
                _cardPrefab_M = pref as GameObject;
            });
            var cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                // Assigning 0 runs the property setter, which now has a camera to apply the
                // quality rule to.
                playingEffectCount = 0;
                // Placed at the UI camera's position so both render from the same point.
                _effectCamera.transform.position = (MonoSingleton<DDZUIMgr>.Instance.uicamera).transform.position;
            });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                Instantiate(pref as GameObject, cameraTrans);
            });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/DDZ_Biaodekuai_paoche/DDZ_Biaodekuai_paoche.prefab", typeof(GameObject), (pref) =>
            {
                paocheEff = Instantiate(pref as GameObject, transform);
                paocheEff.SetActiveEx(false);
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(HEART_BREAK_PREFAB, typeof(GameObject), (pref) =>
            {
                _heartBreak = pref as GameObject;
            });
            // Captured for the callback so it can skip instantiation when the view is gone by the
            // time loading finishes.
            Transform preRoot = transform;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(RESULT_GOLD_FLY_PREFAB_JINBIDUI, typeof(GameObject), (pref) =>
            {
                if(pref == null || preRoot == null) return;
                var go = Instantiate(pref as GameObject);
                if(go == null) return;
                go.transform.SetParent(preRoot);
                _fxFlyPrefab_jinbidui = go.transform;
                _fxFlyPrefab_jinbidui.gameObject.AddComponent<TableGoldFly>().InitUi();
                // A Canvas with override sorting at order 2 lets the gold fly sort independently
                // of its parent canvas.
                var canvas = _fxFlyPrefab_jinbidui.gameObject.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                canvas.sortingOrder = 2;
                go.SetActiveEx(false);
            });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/DDZ_biaodekuai_fuhuo_Tips/DDZ_biaodekuai_fuhuo_Tips.prefab", typeof(GameObject), (pref) =>
            {
                // Kept hidden; ReviveSuccessFlyGold activates each clone explicitly.
                _fuhuoTipEff = pref as GameObject;
                _fuhuoTipEff.SetActiveEx(false);
            });           

            yield return PreLoadAllEffect();
            isinitfinsh = true;
            canNext = true;
        }

        /// <summary>
        /// At most one queued message per frame, and none until loading is done.
        /// </summary>
        void Update()
        {
            if (isinitfinsh)
            {
                HandleMessage();
            }
        }

        #region HandleMessage
        /// <summary>
        /// Takes one server message per call, only while canNext is true. table_info sets up seats,
        /// table_call drives a game (ready, start, turn, play, win, robot flags, bomb charges) and
        /// room drives the match around games (start, rounds, revive, end). Handlers that animate
        /// clear canNext and their coroutine reopens it; synchronous ones leave or set it true so
        /// the next message is taken on the next frame.
        /// </summary>
        public void HandleMessage()
        {
            if (MonoSingleton<GoFastManager>.Instance.actionList.Count > 0 && canNext)
            {
                TMsgBody netpackage = MonoSingleton<GoFastManager>.Instance.actionList.Dequeue();
                QDebug.Log("==netpackage.ActionName==" + netpackage.ActionName);
                // Seating message: rebuilds seat data, finds the local seat and fills every seat;
                // TableinfoHandler reopens the queue.
                if (netpackage.Name.Equals("table_info"))//入座信息
                {
                    canNext = false;
                    MonoSingleton<GoFastManager>.Instance.inQuene = false;
                    TableInfo _tableinfo = ((TableInfoPackage)netpackage.registerObj).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP, _tableinfo.tableKindId);

                    MonoSingleton<RoomMgr>.Instance.curRoomId = _tableinfo.roomId;
                    // A fresh dictionary per table_info, keyed by seat 1 to 4.
                    MonoSingleton<GoFastManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<GoFastManager>.Instance.tableInfo = _tableinfo;
                    MonoSingleton<GoFastManager>.Instance.tableseatDict.Add(1, MonoSingleton<GoFastManager>.Instance.tableInfo.seat1);
                    MonoSingleton<GoFastManager>.Instance.tableseatDict.Add(2, MonoSingleton<GoFastManager>.Instance.tableInfo.seat2);
                    MonoSingleton<GoFastManager>.Instance.tableseatDict.Add(3, MonoSingleton<GoFastManager>.Instance.tableInfo.seat3);
                    MonoSingleton<GoFastManager>.Instance.tableseatDict.Add(4, MonoSingleton<GoFastManager>.Instance.tableInfo.seat4);

                    // From the local seat s the others follow in increasing order with wrap past
                    // 4: right s+1, opposite s+2, left s+3. Example: local seat 3 gives right 4,
                    // opposite 1, left 2. If no uid matches, the previous seat ids stay.
                    if (_tableinfo.seat1.uid == GetRealMyUserId())
                    {
                        MonoSingleton<GoFastManager>.Instance.mySeatId = 1;
                        MonoSingleton<GoFastManager>.Instance.rightSeatId = 2;
                        MonoSingleton<GoFastManager>.Instance.oppositeSeatId = 3;
                        MonoSingleton<GoFastManager>.Instance.leftSeatId = 4;
                    }
                    else if (_tableinfo.seat2.uid == GetRealMyUserId())
                    {
                        MonoSingleton<GoFastManager>.Instance.mySeatId = 2;
                        MonoSingleton<GoFastManager>.Instance.rightSeatId = 3;
                        MonoSingleton<GoFastManager>.Instance.oppositeSeatId = 4;
                        MonoSingleton<GoFastManager>.Instance.leftSeatId = 1;
                    }
                    else if (_tableinfo.seat3.uid == GetRealMyUserId())
                    {
                        MonoSingleton<GoFastManager>.Instance.mySeatId = 3;
                        MonoSingleton<GoFastManager>.Instance.rightSeatId = 4;
                        MonoSingleton<GoFastManager>.Instance.oppositeSeatId = 1;
                        MonoSingleton<GoFastManager>.Instance.leftSeatId = 2;
                    }
                    else if (_tableinfo.seat4.uid == GetRealMyUserId())
                    {
                        MonoSingleton<GoFastManager>.Instance.mySeatId = 4;
                        MonoSingleton<GoFastManager>.Instance.rightSeatId = 1;
                        MonoSingleton<GoFastManager>.Instance.oppositeSeatId = 2;
                        MonoSingleton<GoFastManager>.Instance.leftSeatId = 3;
                    }

                    // TableManager slots 1001 to 1004 receive my, left, right and opposite seat
                    // data in that order, and each seat's clock reads the matching slot.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId]);
                    EventCenter.Instance.SendEvent(4206);
                    myoperaCom._tableClock.SetDecoration(1001);
                    leftoperaCom._tableClock.SetDecoration(1002);
                    rightoperaCom._tableClock.SetDecoration(1003);
                    oppositeoperaCom._tableClock.SetDecoration(1004);

                    MonoSingleton<GoFastManager>.Instance.myGender = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId].sex;
                    MonoSingleton<GoFastManager>.Instance.leftGender = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].sex;
                    MonoSingleton<GoFastManager>.Instance.rightGender = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].sex;
                    MonoSingleton<GoFastManager>.Instance.oppositeGender = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].sex;

                    topCom.SetTopLeftMatchTypeShow(true);
                    tipCom.UpdateRoomDesc();
                    myoperaCom.playerinfo.SetMySeatInfo();
                    myoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId].uid, MonoSingleton<GoFastManager>.Instance.mySeatId);
                    leftoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].uid, MonoSingleton<GoFastManager>.Instance.leftSeatId);
                    rightoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].uid, MonoSingleton<GoFastManager>.Instance.rightSeatId);
                    oppositeoperaCom.playerinfo.SetPlayerDataInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].uid, MonoSingleton<GoFastManager>.Instance.oppositeSeatId);
                    // ccrc is copied from every server message that carries one; SendCardsMsg
                    // compares against it.
                    MonoSingleton<GoFastManager>.Instance.ccrc = _tableinfo.stat.ccrc;
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
                    EventCenter.Instance.SendEvent(2100);
                    StartCoroutine(TableinfoHandler(_tableinfo));
                }
                else if (netpackage.Name.Equals("table_call"))//桌台响应
                {
                    switch (netpackage.ActionName)
                    {
                        // Game start: closes matching and pop-up windows, clears the reconnect
                        // flag, moves every module and seat panel to state 20 and hides chip
                        // selection, then hands the deal to GameReadyHandler, which reopens the
                        // queue after the deal and first-play animations.
                        case "game_ready":
                            {
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                                GameStartClearWinds();
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                MonoSingleton<GoFastManager>.Instance.inGame = true;
                                MonoSingleton<GoFastManager>.Instance.innerTable = 1;
                                topCom.updateState(20);
                                bottomCom.UpdateStat(20);
                                tipCom.UpdateStat(20);
                                selectChip.UpdateSelectChipState(0);
                                EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                                myoperaCom.UpdateState(20);
                                leftoperaCom.UpdateState(20);
                                rightoperaCom.UpdateState(20);
                                oppositeoperaCom.UpdateState(20);
                                canNext = false;
                                TableCallGameReady _gameready = ((TableCallGameReadyPackage)netpackage.registerObj).result;
                                MonoSingleton<GoFastManager>.Instance.gameReady = _gameready;
                                StartCoroutine(GameReadyHandler(_gameready));
                                lockCards = false;
                                MonoSingleton<TableManager>.Instance.CurPlayMode = "bdk";

                                MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                                Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                                break;
                            }
                        // Stores ccrc and canJiabei and moves the four seat panels to state 30;
                        // canNext is left open, so the queue keeps flowing.
                        case "game_start":
                            {
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                                TableCallGameStart _gamestart = ((TableCallGameStartPackage)netpackage.registerObj).result;
                                MonoSingleton<GoFastManager>.Instance.ccrc = _gamestart.stat.ccrc;
                                MonoSingleton<GoFastManager>.Instance.canJiabei = _gamestart.canJiabei;
                                MonoSingleton<GoFastManager>.Instance.canShowDesignationAni = false;
                                MonoSingleton<LobbyMgr>.Instance.isQuickStart = false;
                                myoperaCom.UpdateState(30);
                                leftoperaCom.UpdateState(30);
                                rightoperaCom.UpdateState(30);
                                oppositeoperaCom.UpdateState(30);

                                break;
                            }
                        // Starts timers on the three other seats and the local choice with the
                        // same optime, and hides the HeiSan marker on the other seats.
                        case "start_jiabei":
                            {
                                TableCallStartJiabei _startjiabei = ((TableCallStartJiabeiPackage)netpackage.registerObj).result;
                                leftoperaCom.NaozhongShow(_startjiabei.optime);
                                rightoperaCom.NaozhongShow(_startjiabei.optime);
                                oppositeoperaCom.NaozhongShow(_startjiabei.optime);
                                myoperaCom.JiabeiShow(_startjiabei.optime);
                                leftoperaCom.HeiSanHide();
                                rightoperaCom.HeiSanHide();
                                oppositeoperaCom.HeiSanHide();
                                break;
                            }
                        case "user_jiabei":
                            {
                                TableUserJiaBei _userjiabei = ((TableUserJiaBeiPackage)netpackage.registerObj).result;
                                break;
                            }
                        // Turn change: clears the top play, stops the charging and paying
                        // countdowns on the other seats and lets NextHandler lay out the turn;
                        // NextHandler reopens the queue.
                        case "next":
                            {
                                canNext = false;
                                // NextHandler sets topcards again only when the local seat must
                                // beat another seat's play, so an old top play never validates a
                                // lead.
                                MonoSingleton<GoFastManager>.Instance.topcards = null;
                                callNext = ((TableCallNextPackage)netpackage.registerObj).result;
                                leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                                leftoperaCom.playerinfo.zhifuZhongText.Stop();
                                rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                                rightoperaCom.playerinfo.zhifuZhongText.Stop();
                                oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                                oppositeoperaCom.playerinfo.zhifuZhongText.Stop();

                                StartCoroutine(NextHandler(callNext));

                                break;

                            }
                        // A seat played cards; handCards is that seat's remaining hand, so its
                        // count becomes the seat's card count.
                        case "card":
                            {
                                TableCallCard _card = ((TableCallCardPackage)netpackage.registerObj).result;
                                MonoSingleton<GoFastManager>.Instance.ccrc = _card.stat.ccrc;
                                lockCards = false;
                                int remainingCards = 0;
                                if (_card.seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
                                {
                                    // Stops NextHandler's five-second auto-pass so it cannot send
                                    // a pass after this play.
                                    if (_coroutine != null)
                                    {
                                        StopCoroutine(_coroutine);
                                    }
                                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                    List<int> myCards = _card.handCards;
                                    remainingCards = myCards.Count;
                                    mycardZhaList = GoFastCardHelper.FindZhadanList(myCards);
                                    myoperaCom.TiChuPaiHide();
                                    myoperaCom.playerinfo.SetCardCount(remainingCards);
                                    // The fourth argument is true when the hand is now empty; the
                                    // current tuoguan flag is passed as the last one.
                                    myoperaCom.OutCardsHandler(_card.cards, mycardslist, _cardPrefab_M, _card.handCards.Count == 0, tuoguan);
                                    tipCom.ShowNormalTip(false);
                                    myoperaCom.ShowLastCardsVoice(myCards.Count);
                                    _GoFastTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
                                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                                    // Emptied hand: the finish voice and effect play, delayed when
                                    // GetBombType returns above 2, by 1.83 s for types up to 5 and
                                    // 4.5 s above; other last plays trigger them at once.
                                    if (_card.handCards.Count == 0)
                                    {
                                        int bombCount = 0;
                                        int bombType = GoFastCardHelper.GetBombType(_card.cards, out bombCount);
                                        if (bombType > 2)
                                        {
                                            float delay = bombType <= 5 ? 1.83f : 4.5f;
                                            GameCommon.DelayExecute(delay, (object[] obj) =>
                                            {
                                                DaWanLeEffect(MonoSingleton<GoFastManager>.Instance.myGender);
                                                GoFastTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myoperaCom.playerinfo.fixPos, 2.0f, false);
                                            });

                                        }
                                        else
                                        {
                                            DaWanLeEffect(MonoSingleton<GoFastManager>.Instance.myGender);
                                            GoFastTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", myoperaCom.playerinfo.fixPos, 2.0f, false);
                                        }

                                        // With an empty list RefreshZha hides every card child, so
                                        // no FitHandCards is needed here.
                                        UpdateMyHandCards(myCards);
                                    }
                                    else
                                    {
                                        FitHandCards(myCards);
                                        UpdateMyHandCards(myCards);
                                    }
                                }
                                else if (_card.seatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
                                {

                                    leftoperaCom.ClearOutCards();
                                    leftoperaCom.NaozhongHide();
                                    tipCom.leftSeatCard = _card.handCards.Count;
                                    remainingCards = tipCom.leftSeatCard;
                                    leftoperaCom.OutCardsHandler(_card.cards, _cardPrefab_M, false);
                                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                    if (_card.handCards.Count == 0)
                                    {
                                        DaWanLeEffect(MonoSingleton<GoFastManager>.Instance.leftGender);
                                        GoFastTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", leftoperaCom.playerinfo.fixPos, 2.0f, false);
                                    }
                                }
                                else if (_card.seatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.ClearOutCards();
                                    rightoperaCom.NaozhongHide();
                                    tipCom.rightSeatCard = _card.handCards.Count;
                                    remainingCards = tipCom.rightSeatCard;
                                    rightoperaCom.OutCardsHandler(_card.cards, _cardPrefab_M, false);
                                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                    if (_card.handCards.Count == 0)
                                    {
                                        DaWanLeEffect(MonoSingleton<GoFastManager>.Instance.rightGender);
                                        GoFastTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", rightoperaCom.playerinfo.fixPos, 2.0f, false);
                                    }
                                }
                                else if (_card.seatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.ClearOutCards();
                                    oppositeoperaCom.NaozhongHide();
                                    tipCom.oppositeSeatCard = _card.handCards.Count;
                                    remainingCards = tipCom.oppositeSeatCard;
                                    oppositeoperaCom.OutCardsHandler(_card.cards, _cardPrefab_M, false);
                                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                                    if (_card.handCards.Count == 0)
                                    {
                                        DaWanLeEffect(MonoSingleton<GoFastManager>.Instance.oppositeGender);
                                        GoFastTableFxCtrl.Instance.PlayFx_HML("dawanla/dawanla.prefab", oppositeoperaCom.playerinfo.fixPos, 2.0f, false);
                                    }
                                }
                                // One or two cards left on the seat that just played switch the
                                // background music; an emptied hand does not.
                                if (remainingCards <= 2 && remainingCards > 0)
                                {
                                    SoundMgr.Instance.PlayBGAudio("bgm_table_left2");
                                }
                                canNext = true;
                                break;
                            }
                        // One game is over: resets send dedupe and reconnect flags, clears robot
                        // flags and auto-play on all seats, stops countdown texts, stores the
                        // result and plays the door-closing effect for every seat in closeDoor,
                        // with index 1 for mine, 2 right, 3 opposite and 4 left.
                        case "game_win":
                            {
                                curSendCardCCRC = -1;
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId].robot = 0;
                                MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].robot = 0;
                                MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].robot = 0;
                                MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].robot = 0;
                                myoperaCom.TuoguanHandler(false);
                                tuoguan = false;
                                myoperaCom.playerinfo.ChangeAiHeadShow(false);
                                leftoperaCom.playerinfo.ChangeAiHeadShow(false);
                                rightoperaCom.playerinfo.ChangeAiHeadShow(false);
                                oppositeoperaCom.playerinfo.ChangeAiHeadShow(false);

                                leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                                leftoperaCom.playerinfo.zhifuZhongText.Stop();
                                rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                                rightoperaCom.playerinfo.zhifuZhongText.Stop();
                                oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                                oppositeoperaCom.playerinfo.zhifuZhongText.Stop();

                                TableCallGameWin _gameover = ((TableCallGameWinPackage)netpackage.registerObj).result;
                                MonoSingleton<GoFastManager>.Instance.GoFastGameWin = _gameover;

                                List<int> closeDoorList = _gameover.closeDoor;
                                if (closeDoorList.Count > 0)
                                {
                                    foreach (int seatId in closeDoorList)
                                    {
                                        if (seatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
                                        {
                                            _GoFastTableFxCtrl.PlayFx_PlayGuanMen(leftoperaCom.fxUiPosTran, 4);
                                        }
                                        if (seatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                                        {
                                            _GoFastTableFxCtrl.PlayFx_PlayGuanMen(rightoperaCom.fxUiPosTran, 2);
                                        }
                                        if (seatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
                                        {
                                            _GoFastTableFxCtrl.PlayFx_PlayGuanMen(oppositeoperaCom.fxUiPosTran, 3);
                                        }
                                        if (seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
                                        {
                                            _GoFastTableFxCtrl.PlayFx_PlayGuanMen(myoperaCom.fxUiPosTran, 1);
                                        }
                                        // One voice per listed seat, so two listed seats play it
                                        // twice.
                                        SoundMgr.Instance.PlayVoice("guanmen1");
                                    }
                                }
                                canNext = true;
                                break;
                            }
                        // Robot flag update. Flags are read per seat at seatId - 1 and compared as
                        // lowercase text with "true", which accepts a bool or a string. Only when
                        // the message names the local seat are the hand's selections cleared and
                        // its grey state matched to the flag.
                        case "rb":
                            {
                                // Ignored before any table_info, since seat ids are not known yet.
                                if (MonoSingleton<GoFastManager>.Instance.tableInfo == null)
                                    break;
                                TableCallRbPackage rbPackage = (TableCallRbPackage)netpackage.registerObj;
                                TableCallRobot robots = rbPackage.result;
                                bool myIsRobot = robots.robots[MonoSingleton<GoFastManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                                myoperaCom.TuoguanHandler(myIsRobot);
                                myoperaCom.playerinfo.ChangeAiHeadShow(myIsRobot);
                                tuoguan = myIsRobot;
                                if (robots.seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
                                {
                                    foreach (var cards in mycardslist)
                                    {
                                        cards.SetSelected(false, true);
                                        cards.SetCardGray(myIsRobot);
                                    }
                                }
                                bool leftIsRobot = robots.robots[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                                leftoperaCom.playerinfo.ChangeAiHeadShow(leftIsRobot);
                                bool rightIsRobot = robots.robots[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                                rightoperaCom.playerinfo.ChangeAiHeadShow(rightIsRobot);
                                bool oppositeIsRobot = robots.robots[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1].ToString().ToLower() == "true";
                                oppositeoperaCom.playerinfo.ChangeAiHeadShow(oppositeIsRobot);
                                canNext = true;
                                break;

                            }
                        // 炸弹交互结果
                        case "bomb_charge_result":
                            // Bomb charge outcome for one seat: result 0 runs the give-up handling
                            // and moves that seat's panel to state 50, any other result back to
                            // state 30. For the local seat, 0 also closes the charge window. The
                            // seat's new score is stored by seat id and broadcast with that id.
                            TableRunBombChargeResultCmdResult chargeResultRec =
                                ((TableRunBombChargeResultPackage)netpackage.registerObj).result;
                            if (chargeResultRec.chargeSeatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
                            {
                                leftoperaCom.ChongzhiEndHandler();
                                if (chargeResultRec.result == 0)
                                {
                                    leftoperaCom.RenshuHandler();
                                    leftoperaCom.UpdateState(50);
                                }
                                else
                                {
                                    leftoperaCom.UpdateState(30);
                                }
                            }

                            if (chargeResultRec.chargeSeatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                            {
                                rightoperaCom.ChongzhiEndHandler();
                                if (chargeResultRec.result == 0)
                                {
                                    rightoperaCom.RenshuHandler();
                                    rightoperaCom.UpdateState(50);
                                }
                                else
                                {
                                    rightoperaCom.UpdateState(30);
                                }
                            }

                            if (chargeResultRec.chargeSeatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
                            {
                                oppositeoperaCom.ChongzhiEndHandler();
                                if (chargeResultRec.result == 0)
                                {
                                    oppositeoperaCom.RenshuHandler();
                                    oppositeoperaCom.UpdateState(50);
                                }
                                else
                                {
                                    oppositeoperaCom.UpdateState(30);
                                }

                            }

                            if (chargeResultRec.chargeSeatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
                            {
                                if (chargeResultRec.result == 0)
                                {
                                    myoperaCom.RenshuHandler();
                                    myoperaCom.UpdateState(50);
                                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBombChargeView>())
                                    {
                                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBombChargeView>();
                                    }
                                }
                                else
                                {                                   
                                    myoperaCom.UpdateState(30);
                                }
                            }

                            // Indexed by seat id; this message leaves canNext open.
                            MonoSingleton<GoFastManager>.Instance.BombChargeEndCoin[chargeResultRec.chargeSeatId] =
                                chargeResultRec.currScore;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_RUN_BOMB_CHONG_ZHI, chargeResultRec.chargeSeatId);
                            break;
                        // Call names not handled here are skipped and the queue stays open.
                        default:
                            canNext = true;
                            break;
                    }

                }
                else if (netpackage.Name.Equals("room"))//房间服务器主推恢复协议
                {
                    switch (netpackage.ActionName)
                    {
                        // Match over: endType 0 plays role effects and then opens the settlement
                        // window, endType 1 flies the remaining hearts and opens the result
                        // animation. Either way MatchEndHandler then reveals the opponents'
                        // remaining cards.
                        case "bdk_match_end":
                            {
                                ClearDatas();
                                MonoSingleton<GoFastManager>.Instance.inGame = false;
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);

                                Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult = ((GoFastGameEndPackage)netpackage.registerObj).result;

                                if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.endType == 0)
                                {
                                    StartCoroutine(GameWinHandler());
                                }
                                else if (Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.endType == 1)
                                {
                                    CollectHeart();
                                }
                                Singleton<GoFastContrlMgr>.Instance.isReconnectRevive = false;
                                // 比赛结束关闭发送魔法表情飘字界面
                                rightoperaCom.playerinfo.ShowShouChu(false);
                                leftoperaCom.playerinfo.ShowShouChu(false);
                                oppositeoperaCom.playerinfo.ShowShouChu(false);
                                myoperaCom.playerinfo.ShowShouChu(false);
                                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZSendMagicView>())
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
                                }
                                MatchEndHandler();
                                break;
                            }
                        // Stores the match start data, resets the round to 1 and records type,
                        // jackpot and players, then clears the table and runs the match intro.
                        case "bdk_match_start":
                            {
                                Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult = ((GoFastMatchStartPackage)netpackage.registerObj).result;
                                Singleton<GoFastContrlMgr>.Instance.curMatchType = Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult.matchType;
                                Singleton<GoFastContrlMgr>.Instance.curRound = 1;
                                Singleton<GoFastContrlMgr>.Instance.curJackpot = Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult.jackpot;
                                Singleton<GoFastContrlMgr>.Instance.PlayerInfos = Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult.playerInfos;
                                tipCom.SetRightBtnShow(false);
                                OnGoFastMatchStart();
                                break;
                            }
                        // Shows the reward wheel window for 5 s and then the reward fly animation.
                        case "bdk_match_spin_wheel":
                            {
                                Singleton<GoFastContrlMgr>.Instance.goFastMatchSpinWheelResult = ((GoFastMatchSpinWheelPackage)netpackage.registerObj).result;
                                StartCoroutine(RollStart());
                                break;
                            }
                        // Applies each player's pending hpDelta to hp before the round intro, e.g.
                        // hp 3 with hpDelta -1 becomes 2 and hpDelta returns to 0.
                        case "bdk_match_round_start":
                            {
                                Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult = ((GoFastMatchRoundStartPackage)netpackage.registerObj).result;
                                Singleton<GoFastContrlMgr>.Instance.curMatchType = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.matchType;
                                Singleton<GoFastContrlMgr>.Instance.curRound = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.currentRound;
                                for (int i = 0; i < Singleton<GoFastContrlMgr>.Instance.PlayerInfos.Count; i++)
                                {
                                    if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].hpDelta != 0)
                                    {
                                        Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].hp = Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].hp + Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].hpDelta;
                                        Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].hpDelta = 0;
                                    }
                                }
                                // A new round starts with a free lead.
                                MonoSingleton<GoFastManager>.Instance.topcards = null;
                                MatchRoundStartHandler();
                                break;
                            }
                        // Clears the entry effect, replaces player and revive info with the round
                        // result, hides pass markers and plays the HP animations through
                        // OnGoFastRoundEnd.
                        case "bdk_match_round_end":
                            {
                                MonoSingleton<TableManager>.Instance.enterTableEffectResult = null;
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult = ((GoFastMatchRoundEndPackage)netpackage.registerObj).result;
                                Singleton<GoFastContrlMgr>.Instance.PlayerInfos = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.playerInfos;
                                Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.reviveInfo;
                                leftoperaCom.HideBuchu();
                                rightoperaCom.HideBuchu();
                                oppositeoperaCom.HideBuchu();
                                OnGoFastRoundEnd();
                                break;
                            }
                        case "bdk_revive_charging":
                            {
                                Singleton<GoFastContrlMgr>.Instance.goFastReviveChargingResult = ((GoFastReviveChargingPackage)netpackage.registerObj).result;
                                SetPlayerZhifuzhong(Singleton<GoFastContrlMgr>.Instance.goFastReviveChargingResult.seatId, Singleton<GoFastContrlMgr>.Instance.goFastReviveChargingResult.countDown);
                                break;
                            }
                        case "bdk_revive_res":
                            {
                                GoFastReviveResResult _info = ((GoFastReviveResPackage)netpackage.registerObj).result;
                                ReviveHandler(_info);
                                break;
                            }
                        // Answers the server's online check for the current room straight away.
                        case "check_online":   //比分局检查在线
                            {
                                Singleton<GoFastContrlMgr>.Instance.SendGoFastCheckOnlineReq(MonoSingleton<GoFastManager>.Instance.tableInfo.roomId);
                                break;
                            }
                        // Match snapshot after reconnecting: restores type, round, jackpot, revive
                        // info, players and minimum chip. Seats and reward text are rebuilt only
                        // while isReconnectRevive is set, and if the local player is still
                        // reviving, the revive countdown starts again from countDown.
                        case "bdk_match_info":   //bdk_match_info
                            {
                                GoFastMatchInfoResult _info = ((GoFastMatchInfoPackage)netpackage.registerObj).result;
                                Singleton<GoFastContrlMgr>.Instance.curMatchType = _info.matchType;
                                Singleton<GoFastContrlMgr>.Instance.curRound = _info.currentRound;
                                Singleton<GoFastContrlMgr>.Instance.curJackpot = _info.jackpot;
                                Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo = _info.reviveInfo;
                                Singleton<GoFastContrlMgr>.Instance.PlayerInfos = _info.playerInfos;
                                Singleton<GoFastContrlMgr>.Instance.bloodModeMinChip = _info.minChip;
                                tipCom.SetRightBtnShow(false);
                                //要动梯度就是重连状态
                                if (Singleton<GoFastContrlMgr>.Instance.isReconnectRevive)
                                {
                                    SetSeatData(_info.seat1, _info.seat2, _info.seat3, _info.seat4);
                                    topCom.ShowRewardText();
                                    topCom.RefreshRewardText();

                                    if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.mySeatId - 1].reviving == 1)//回来就进入复活倒计时
                                    {
                                        // The end time uses realtimeSinceStartup, which keeps
                                        // running regardless of time scale.
                                        Singleton<GoFastContrlMgr>.Instance.GoFastResurgenceGiftEndTime = Time.realtimeSinceStartup + Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo.countDown;
                                        Singleton<GoFastContrlMgr>.Instance.GoFastEnterRevive();
                                    }

                                }

                                break;
                            }
                    }

                }

            }

        }



        #endregion

        #region 游戏状态处理
        /// <summary>
        /// Waits for the end-of-match role effects before opening the settlement window.
        /// </summary>
        IEnumerator GameWinHandler()
        {
            yield return PlayJiesuanEffect(Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.roleEffects);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanGoFast>();
        }
        /// <summary>
        /// Applies a revive outcome: success sets the jackpot, plays the HP gain and gold fly on
        /// that seat's head (scale 1.0 for the local seat, 0.8 for others) and stops its
        /// countdowns; failure marks the seat eliminated. PlayerInfos is then updated so later
        /// handlers see the same result.
        /// </summary>
        void ReviveHandler(GoFastReviveResResult info)
        {
            if (info.isRevived)
            {
                Singleton<GoFastContrlMgr>.Instance.curJackpot = info.myJackpot;
                if (info.seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)//如果是自己复活成功
                {
                    // The revive gift window belongs to the local player, so it is closed on
                    // either outcome for the local seat.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastResurgencesGiftView>();
                    ReviveSuccessAddHp(myoperaCom.playerinfo, info.reviveHp);
                    StartCoroutine(ReviveSuccessFlyGold(myoperaCom.playerinfo.heartPos, 1.0f));
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
                {
                    ReviveSuccessAddHp(leftoperaCom.playerinfo, info.reviveHp);
                    StartCoroutine(ReviveSuccessFlyGold(leftoperaCom.playerinfo.heartPos, 0.8f));
                    leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                    leftoperaCom.playerinfo.zhifuZhongText.Stop();
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                {
                    ReviveSuccessAddHp(rightoperaCom.playerinfo, info.reviveHp);
                    StartCoroutine(ReviveSuccessFlyGold(rightoperaCom.playerinfo.heartPos, 0.8f));
                    rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                    rightoperaCom.playerinfo.zhifuZhongText.Stop();
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
                {
                    ReviveSuccessAddHp(oppositeoperaCom.playerinfo, info.reviveHp);
                    StartCoroutine(ReviveSuccessFlyGold(oppositeoperaCom.playerinfo.heartPos, 0.8f));
                    oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                    oppositeoperaCom.playerinfo.zhifuZhongText.Stop();
                }
            }
            else
            {
                if (info.seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
                {
                    myoperaCom.playerinfo.SetPlayerEliminated(true);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastResurgencesGiftView>();
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
                {
                    leftoperaCom.playerinfo.SetPlayerEliminated(true);
                    leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                    leftoperaCom.playerinfo.zhifuZhongText.Stop();
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                {
                    rightoperaCom.playerinfo.SetPlayerEliminated(true);
                    rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                    rightoperaCom.playerinfo.zhifuZhongText.Stop();
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
                {
                    oppositeoperaCom.playerinfo.SetPlayerEliminated(true);
                    oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                    oppositeoperaCom.playerinfo.zhifuZhongText.Stop();
                }
            }

            // 更新数据
            for (int i = 0; i < Singleton<GoFastContrlMgr>.Instance.PlayerInfos.Count; i++)
            {
                if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].seatId == info.seatId)
                {
                    if (info.isRevived)
                    {
                        Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].eliminated = 0;
                        Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].hp = info.reviveHp;
                        Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].hpDelta = 0; //复活了就重置复活扣除的 回合结束动态表现已失效
                    }
                    else
                    {
                        Singleton<GoFastContrlMgr>.Instance.PlayerInfos[i].eliminated = 1;
                    }
                }
            }

        }

        /// <summary>
        /// Shows a "+n" heart on the seat after 1.8 s, then 1.5 s later shrinks it into the HP text
        /// over 0.3 s and destroys it. On completion the HP display is cleared if chip selection is
        /// showing, otherwise the revived amount is shown.
        /// </summary>
        void ReviveSuccessAddHp(TableGoFastPlayerInfo trans, int addHp)
        {
            GameObject effTip = null;
            var _sequence = DOTween.Sequence();
            float waitTime = 1.5f;
            float lastAniTime = 0.3f;
            _sequence.AppendInterval(waitTime + lastAniTime);
            _sequence.AppendCallback(() =>
            {
                SoundMgr.Instance.PlayVoice("gofast_hp_up");
                // effTip is shared by both callbacks; the sequence runs them in order, so it
                // exists before the second one uses it.
                effTip = Instantiate(_heartBreak, trans.heartPos);
                effTip.transform.Find("root/zi/GameObject").GetComponent<Text>().text = $"+{addHp}";
                var eff = effTip.GetComponent<Animator>();
                eff.Play("DDZ_biaodekuai_junei_heart_up");
            });

            _sequence.AppendInterval(waitTime);
            _sequence.AppendCallback(() =>
            {
                effTip.transform.DOScale(0, lastAniTime);
                effTip.transform.DOMove(trans._hpTxt.transform.position, lastAniTime).onComplete = () =>
                {
                    Destroy(effTip);
                    if (selectChip.gameObject.activeSelf)
                    {
                        trans.SetHPState(0);
                    }
                    else
                    {
                        trans.SetGoFastHpRevive(addHp);
                    }
                };
            });

        }


        /// <summary>
        /// Flies gold from the revived head to the reward area, refreshes the reward text after 1
        /// s, shows the revive tip on the head at the given scale for one more second, then removes
        /// it. Both templates come from LoadRes.
        /// </summary>
        IEnumerator ReviveSuccessFlyGold(Transform fromTrans, float scale)
        {
            Transform goldFly = Instantiate(_fxFlyPrefab_jinbidui, transform);
            goldFly.GetComponent<TableGoldFly>().StartGoldFly(fromTrans, topCom.GetRewardTransform(), 0, 0);
            yield return new WaitForSeconds(1.0f);
            topCom.RefreshRewardText();
            Transform effFuhuo = Instantiate(_fuhuoTipEff.transform, fromTrans);
            effFuhuo.localScale = Vector3.one * scale;
            effFuhuo.gameObject.SetActiveEx(true);
            yield return new WaitForSeconds(1.0f);
            topCom.HideRefreshEff();
            Destroy(effFuhuo.gameObject);
        }
        /// <summary>
        /// Plays a finish voice for a seat: UnityEngine.Random.Range(0, 3) picks index 0, 1 or 2,
        /// since the int maximum is exclusive, and sex 1 fills the name with "_female", 0 with
        /// "_male". The car effect shows for 1.5 s.
        /// </summary>
        private void DaWanLeEffect(int sex)
        {
            int voiceIndex = UnityEngine.Random.Range(0, 3);
            string voiceName = _dawanleVoiceList[voiceIndex];
            if (sex == 1) voiceName = string.Format(voiceName, "_female");
            if (sex == 0) voiceName = string.Format(voiceName, "_male");
            SoundMgr.Instance.PlayVoice("gofast_dawanle_car");
            SoundMgr.Instance.PlayVoice(voiceName);

            GameObjectEx.SetActiveEx(paocheEff, true);
            GameCommon.DelayExecute(1.5f, (object[] obj) =>
            {
                GameObjectEx.SetActiveEx(paocheEff, false);
            });
        }

        /// <summary>
        /// Shows the bomb count badge: all four badges are hidden, the parent shows only for num
        /// above 0, and for num 1 to 4 the matching badge shows and plays both particles for 0.5 s;
        /// after another 0.4 s the parent hides. Example: num 2 shows badge 2 for 0.9 s in total.
        /// </summary>
        IEnumerator jizhaeff(int num)
        {//炸弹动画
            zha1Obj.SetActive(false);
            zha2Obj.SetActive(false);
            zha3Obj.SetActive(false);
            zha4Obj.SetActive(false);
            if (num > 0)
            {
                zhaparentObj.SetActive(true);

            }
            else
            {
                zhaparentObj.SetActive(false);
            }
            zha1Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha2Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha3Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
            zha4Obj.GetComponent<Animation>().clip = zha1Obj.GetComponent<Animation>().GetClip("AnimBombC");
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
                default: break;
            }
            if (num == 1)
            {
                zha1Obj.SetActive(true);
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
            yield return new WaitForSeconds(0.4f);
            zhaparentObj.SetActive(false);
        }

        /// <summary>
        /// Fills every seat from table_info and, when joining a running game, rebuilds the local
        /// hand and turn state. Opponent seats with uid 0 or less are skipped. The table state then
        /// decides the rest: 10 resets refunds, 40 shows the queue layout, 18 and 20 restore a game
        /// in progress. The coroutine always ends by reopening the queue.
        /// </summary>
        IEnumerator TableinfoHandler(TableInfo _tableInfo)
        {
            myoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true, true);
            myoperaCom.playerinfo.SetGoFastHp(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.mySeatId - 1]);
            myoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.mySeatId - 1].eliminated == 1);
            if (MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].uid > 0)
            {
                int currAvatar = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].user_info.currAvatar;
                // Avatar ids below 10001 are replaced by 10001 for sex 0 and 10002 otherwise, so
                // the change check compares adjusted ids.
                if (currAvatar < 10001) currAvatar = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].user_info.sex == 0 ? 10001 : 10002;
                // A changed avatar destroys the old seat object and waits one frame before the
                // seat is filled.
                if (rroleid != currAvatar)
                {
                    if (rtabelObj != null)
                        Destroy(rtabelObj);

                    rroleid = currAvatar;
                    yield return null;
                }
                rightoperaCom.SetPlayerInfo(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1]);
                rightoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false, true);
                rightoperaCom.playerinfo.SetGoFastHp(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1]);
                rightoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1].eliminated == 1);
                rightoperaCom.SetPaishuState(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1].eliminated);
            }
            if (MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].uid > 0)
            {
                int currAvatar = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].user_info.currAvatar;
                if (currAvatar < 10001) currAvatar = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].user_info.sex == 0 ? 10001 : 10002;
                if (lroleid != currAvatar)
                {
                    if (ltabelObj != null)
                        Destroy(ltabelObj);
                    lroleid = currAvatar;
                    yield return null;
                }
                leftoperaCom.SetPlayerInfo(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1]);
                leftoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false, true);
                leftoperaCom.playerinfo.SetGoFastHp(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1]);
                leftoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1].eliminated == 1);
                leftoperaCom.SetPaishuState(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1].eliminated);
            }
            if (MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].uid > 0)
            {
                int currAvatar = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].user_info.currAvatar;
                if (currAvatar < 10001) currAvatar = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].user_info.sex == 0 ? 10001 : 10002;
                if (oroleid != currAvatar)
                {
                    if (otabelObj != null)
                        Destroy(otabelObj);
                    oroleid = currAvatar;
                    yield return null;
                }
                oppositeoperaCom.SetPlayerInfo(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1]);
                oppositeoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId], oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false, true);
                oppositeoperaCom.playerinfo.SetGoFastHp(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1]);
                oppositeoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1].eliminated == 1);
                oppositeoperaCom.SetPaishuState(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1].eliminated);
            }

            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            myoperaCom.playerinfo.SwitchHeadClick(true);

            tipCom.ShowNormalTip(false);
            tipCom.SetRightBtnShow(false);
            RoomInfo curInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;


            switch (MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state)
            {
                case 10:
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_0);
                    myoperaCom.playerinfo.ResetRefund();
                    leftoperaCom.playerinfo.ResetRefund();
                    rightoperaCom.playerinfo.ResetRefund();
                    oppositeoperaCom.playerinfo.ResetRefund();

                    break;
                case 40:
                    topCom.updateState(MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateStat(MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateStat(MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    break;
                case 18:
                case 20:
                    // Only state 20 turns off the card recorder auto show; 18 shares everything
                    // else.
                    if (MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state == 20)
                    {
                        Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow = false;
                    }
                    selectChip.UpdateSelectChipState(0);
                    MonoSingleton<GoFastManager>.Instance.inGame = true;
                    topCom.updateState(MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state);
                    bottomCom.UpdateStat(MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state);
                    tipCom.UpdateStat(MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state);
                    EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                    // Reconnecting forces the bottom module to state 20 even when the table
                    // reported 18.
                    if (MonoSingleton<TableLogicCtrl>.Instance.IsReconnect())
                    {
                        bottomCom.UpdateStat(20);
                    }
                    List<int> mycards = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId].card;
                    mycardZhaList = GoFastCardHelper.FindZhadanList(mycards);
                    List<CardInfo> mycardinfo = new List<CardInfo>();
                    for (int i = 0; i < mycards.Count; i++)
                    {
                        mycardinfo.Add(new CardInfo(mycards[i]));
                    }
                    mycardinfo = CardCommon.GetCardListSorted(mycardinfo);
                    HideAllMyCards();
                    GoFastCardHelper.FindZhadanNum(mycards, out cardDictionary);
                    // Size rule shared with GameReadyHandler, FitHandCards and NextHandler: 17 to
                    // 27 cards use scale 0.8 and spacing -114, 28 to 32 use 0.745 and -120, any
                    // other count 1 and -100. Example: 20 cards get 0.8 and -114.
                    float cardScaleForAniMove = 1;
                    float cardGaps = -100;
                    if (mycardinfo.Count >= 17 && mycardinfo.Count <= 27)
                    {
                        cardScaleForAniMove = 0.8f;
                        cardGaps = -114;
                    }

                    else if (mycardinfo.Count >= 28 && mycardinfo.Count <= 32)
                    {
                        cardScaleForAniMove = 0.745f;
                        cardGaps = -120;
                    }
                    GridLayoutGroup myCardsGridGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                    myCardsGridGroup.spacing = new Vector2(cardGaps, 0);
                    myCardsTran.localScale = Vector3.one * cardScaleForAniMove;
                    myCardsGridGroup.cellSize = wideSpace;
                    // Passing the full hand as both lists gives offset 0, and initShow false snaps
                    // each panel into place, so the hand appears without the deal animation.
                    SetCardList(mycardinfo, myCardsTran, mycardslist, mycardinfo, false);
                    
                    // cardDictionary was refilled just above, as RefreshZha requires.
                    UpdateMyHandCards(mycards);
                    myoperaCom.ShowOp(null);
                    yield return null;
                    // topCardTypeId above 0 means the table has a current play; it becomes
                    // topcards for validation.
                    if (MonoSingleton<GoFastManager>.Instance.tableInfo.stat.topCardTypeId > 0)
                    {
                        MonoSingleton<GoFastManager>.Instance.topcards = MonoSingleton<GoFastManager>.Instance.tableInfo.stat.topcard;
                    }
                    // Same new-round rule as NextHandler; it decides whether the local seat has to
                    // beat a play.
                    bool newround_ = (MonoSingleton<GoFastManager>.Instance.tableInfo.stat.topseat == MonoSingleton<GoFastManager>.Instance.tableInfo.stat.nowop || MonoSingleton<GoFastManager>.Instance.tableInfo.stat.topseat == 0);
                    myoperaCom.UpdateByTableSeat(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId], MonoSingleton<GoFastManager>.Instance.tableInfo.stat, newround_, _cardPrefab_M);
                    leftoperaCom.UpdateByTableSeat(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId], MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state, newround_, _cardPrefab_M);
                    rightoperaCom.UpdateByTableSeat(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId], MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state, newround_, _cardPrefab_M);
                    oppositeoperaCom.UpdateByTableSeat(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId], MonoSingleton<GoFastManager>.Instance.tableInfo.stat.state, newround_, _cardPrefab_M);
                    bool currTuoguanStat = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId].robot == 1;
                    myoperaCom.TuoguanHandler(currTuoguanStat);
                    tuoguan = currTuoguanStat;
                    foreach (var cards in mycardslist)
                    {
                        cards.SetSelected(false, true);
                        cards.SetCardGray(currTuoguanStat);
                    }
                    tipCom.leftSeatCard = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].card.Count;
                    tipCom.rightSeatCard = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].card.Count;
                    tipCom.oppositeSeatCard = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].card.Count;
                    if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1].eliminated == 0)
                    {
                        oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                    }
                    if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1].eliminated == 0)
                    {
                        leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                    }
                    if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1].eliminated == 0)
                    {
                        rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                    }

                    myoperaCom.playerinfo.SetHPState(1);
                    myoperaCom.playerinfo.SetCardCount(mycards.Count);
                    // Local turn against another seat's play: suggestions are computed now; local
                    // turn on a free lead clears topcards.
                    if (MonoSingleton<GoFastManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GoFastManager>.Instance.mySeatId && !newround_)
                    {
                        lockCards = false;
                        tipsindex = 0;
                        tipCard.Clear();
                        tipCard = GoFastCardHelper.Tips(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId].card, MonoSingleton<GoFastManager>.Instance.topcards);

                    }
                    else if (MonoSingleton<GoFastManager>.Instance.tableInfo.stat.nowop == MonoSingleton<GoFastManager>.Instance.mySeatId)
                    {
                        MonoSingleton<GoFastManager>.Instance.topcards = null;
                    }
                    break;
            }
            // Reached for every state, including those the switch does not handle.
            canNext = true;
        }


        /// <summary>
        /// Deals the local hand. The per-seat lists are picked by seat, e.g. seat 2 reads cards1
        /// and sendCards1; the sorted deal list flies into the hand while the full list sets the
        /// final layout. After 2.5 s it shows the bomb badge, redraws the hand, hides fire and
        /// standby effects and plays the first-play animation before reopening the queue.
        /// </summary>
        IEnumerator GameReadyHandler(TableCallGameReady gameReady)
        {
            List<int> mycards = null;
            List<int> sendcards = null;
            if (MonoSingleton<GoFastManager>.Instance.mySeatId == 1)
            {
                mycards = gameReady.cards0;
                sendcards = gameReady.sendCards0;
            }
            else if (MonoSingleton<GoFastManager>.Instance.mySeatId == 2)
            {
                mycards = gameReady.cards1;
                sendcards = gameReady.sendCards1;
            }
            else if (MonoSingleton<GoFastManager>.Instance.mySeatId == 3)
            {
                mycards = gameReady.cards2;
                sendcards = gameReady.sendCards2;
            }
            else if (MonoSingleton<GoFastManager>.Instance.mySeatId == 4)
            {
                mycards = gameReady.cards3;
                sendcards = gameReady.sendCards3;
            }
            List<int> newmycards = new List<int>(mycards);

            List<CardInfo> mycardinfo = new List<CardInfo>();
            for (int i = 0; i < mycards.Count; i++)
            {
                mycardinfo.Add(new CardInfo(mycards[i]));
            }
            mycardinfo = CardCommon.GetCardListSorted(mycardinfo);
            List<CardInfo> sendcardinfo = new List<CardInfo>();
            for (int i = 0; i < sendcards.Count; i++)
            {
                sendcardinfo.Add(new CardInfo(sendcards[i]));
            }
            sendcardinfo = CardCommon.GetCardListSorted(sendcardinfo);


            // Clears grey left over from the previous game before the deal.
            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].SetCardGray(false);

            }

            float cardScaleForAniMove = 1;
            float cardGaps = -100;
            if (mycardinfo.Count >= 17 && mycardinfo.Count <= 27)
            {
                cardScaleForAniMove = 0.8f;
                cardGaps = -114;
            }
            else if (mycardinfo.Count >= 28 && mycardinfo.Count <= 32)
            {
                cardScaleForAniMove = 0.745f;
                cardGaps = -120;
            }
            GridLayoutGroup gridLayoutGroup = myCardsTran.GetComponent<GridLayoutGroup>();
            gridLayoutGroup.spacing = new Vector2(cardGaps, 0);
            myCardsTran.localScale = Vector3.one * cardScaleForAniMove;
            gridLayoutGroup.cellSize = wideSpace;
            // Fills cardDictionary before UpdateMyHandCards consumes it.
            int zhadannum = GoFastCardHelper.FindZhadanNum(mycards, out cardDictionary);

            SetCardList(mycardinfo, myCardsTran, mycardslist, sendcardinfo);
            myoperaCom.playerinfo.SetCardCount(mycards.Count);
            SoundMgr.Instance.PlayVoice("mopai");
            SetCardsNum(gameReady);
            yield return new WaitForSeconds(2.5f);//等发牌动画加炸弹动画播完再显示
            StartCoroutine(jizhaeff(zhadannum));
            UpdateMyHandCards(mycards);

            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            _GoFastTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
            yield return PlayFirstCardAni(gameReady.firstSeat);
            canNext = true;
        }

        /// <summary>
        /// Sets the three opponents' card counts from the dealt lists: the list at index seatId - 1
        /// belongs to that seat and the local seat's list is skipped. Counts start at 0, so a seat
        /// matched by no list shows none.
        /// </summary>
        private void SetCardsNum(TableCallGameReady gameReady)
        {
            tipCom.leftSeatCard = 0;
            tipCom.rightSeatCard = 0;
            tipCom.oppositeSeatCard = 0;
            List<List<int>> cardslist = new List<List<int>>();
            cardslist.Add(gameReady.cards0);
            cardslist.Add(gameReady.cards1);
            cardslist.Add(gameReady.cards2);
            cardslist.Add(gameReady.cards3);
            for (int i = 0; i < cardslist.Count; i++)
            {

                if (i == (MonoSingleton<GoFastManager>.Instance.leftSeatId - 1))
                {
                    tipCom.leftSeatCard = cardslist[i].Count;
                }
                else if (i == (MonoSingleton<GoFastManager>.Instance.rightSeatId - 1))
                {
                    tipCom.rightSeatCard = cardslist[i].Count;
                }
                else if (i == (MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1))
                {
                    tipCom.oppositeSeatCard = cardslist[i].Count;
                }
            }
            leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
            rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
            oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
        }
        /// <summary>
        /// Kills deal tweens by string id from lastClearId up to seqId - 1 and moves lastClearId
        /// forward. Example: ids 0 to 26 issued and lastClearId 0 kills "0" to "26" and sets
        /// lastClearId to 27. complete is false, so interrupted cards stop where they are and
        /// SetCardList resets them.
        /// </summary>
        private void ClearSendCardAni()
        {
            if (seqId > 0)
            {
                for (int i = lastClearId; i < seqId; i++)
                {//会有很多没有结束的 确保结束全部。
                    DOTween.Kill(i.ToString(), false);
                }
                lastClearId = seqId;
                sequences.Clear();
            }
        }
        /// <summary>
        /// Binds card data to the hand's card children, reusing children from offset onward and
        /// instantiating more when needed. offset is the full hand count minus the dealt count,
        /// e.g. 27 held and 5 dealt gives 22, so children 22 to 26 take the dealt cards. With
        /// initShow each panel flies in along a short path, otherwise panels snap to rest. When
        /// only part of the hand was dealt, RefreshCardHandler later rebinds the whole hand.
        /// </summary>
        void SetCardList(List<CardInfo> cardInfoList, Transform ptrans, List<GoFastCardEndgameClickable> savelist, List<CardInfo> sendCardInfoList, bool initShow = true)
        {
            List<Transform> panels = new List<Transform>();
            // Nothing happens until LoadRes has set _cardPrefab.
            if (sendCardInfoList == null || _cardPrefab == null)
                return;
            // savelist is rebuilt to hold exactly the dealt cards, in order.
            savelist.Clear();
            ClearSendCardAni();
            GoFastCardEndgameClickable ccc;
            int offset = cardInfoList.Count - sendCardInfoList.Count;
            for (int i = 0; i < sendCardInfoList.Count; i++)
            {
                if (offset + i < ptrans.childCount)
                {
                    Transform obj = ptrans.GetChild(offset + i);
                    Transform currentPanelPre = obj.Find("Panel");
                    // Finishing any running tween before resetting stops an old animation from
                    // moving the panel afterwards.
                    currentPanelPre.DOComplete();
                    currentPanelPre.LocalNormalize();
                    ccc = obj.GetComponent<GoFastCardEndgameClickable>();
                }
                else
                {
                    Transform obj = Instantiate(_cardPrefab, ptrans).transform;
                    obj.LocalNormalize();
                    ccc = obj.gameObject.AddComponent<GoFastCardEndgameClickable>();
                    // New cards get their pointer handlers once; reused children already carry
                    // them.
                    if (!ccc.GetComponent<EventTriggerListener>())
                    {
                        EventTriggerListener.GetListener(ccc.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(ccc.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(ccc.gameObject).onPointerEnter += OnPointerEnter_Handler;

                    }
                }
                savelist.Add(ccc);
                ccc.SetCardInfoByNum(sendCardInfoList[i].ServerNum, initShow);
                ccc.gameObject.SetActive(true);
                ccc.ResetLocalPosition();
                ccc.SetCardGray(false);
                ccc.SetSelected(false, true);
                ccc.SetZhaShow(false);
                var current = ccc.transform.Find("Panel");
                panels.Add(current);
                current.SetTransActive(true);
            }
            if (initShow)
            {
                int count = panels.Count;
                GameCommon.ColorDebug(string.Format("本次数量为{0}", count), Color.yellow);
                for (int i = 0; i < count; i++)
                {
                    Transform currentPanel = panels[i];
                    Vector3 target = Vector3.zero;
                    currentPanel.DOKill();
                    currentPanel.localPosition = Vector3.zero;
                    currentPanel.localScale = Vector3.one;
                    currentPanel.rotation = new Quaternion(0, 0, 0, 0);
                    Sequence sequence1 = DOTween.Sequence();
                    sequences.Add(sequence1);
                    // Start delay grows faster than linearly with position: 0.01 * (i + 10) *
                    // i^1.5 / count. Example with count 27: i 0 waits 0, i 9 waits 0.01 * 19 * 27
                    // / 27 = 0.19 s.
                    sequence1.AppendInterval(0.01f * (i + 10) * Mathf.Pow(i, 1.5f) / count);
                    // Path from 300 units below, past a small overshoot at (20, 30), to rest;
                    // rotation goes from -40 degrees to 0 while scale pulses to 1.4 and back over
                    // 0.3 s.
                    Vector3[] pathToZero = {target - new Vector3(0, 300, 0), target + new Vector3(20, 30, 0), target};
                    sequence1.Append(currentPanel.DOLocalPath(pathToZero, 0.3f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.OutQuart));
                    sequence1.Join(currentPanel.DORotate(new Vector3(0, 0, 0), 0.3f));
                    sequence1.Join(currentPanel.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.15f).OnComplete(() => { currentPanel.DOScale(new Vector3(1, 1, 1), 0.15f); }));
                    // The id lets ClearSendCardAni kill this sequence later.
                    sequence1.SetId(seqId.ToString());
                    // The start pose is applied after the sequence is built and before its delay
                    // ends, so the card waits off position.
                    currentPanel.localPosition = pathToZero[0];
                    currentPanel.Rotate(0, 0, -40);
                    seqId++;
                }
            }
            else
            {
                int count = panels.Count;
                GameCommon.ColorDebug(string.Format("本次数量为{0}", count), Color.yellow);
                for (int i = 0; i < count; i++)
                {
                    panels[i].LocalNormalize();
                }
            }
            // Different counts mean only part of the hand was dealt, so the full hand is rebound
            // after the animation.
            if (cardInfoList.Count != sendCardInfoList.Count)
            {
                StartCoroutine(RefreshCardHandler(cardInfoList, ptrans));
            }
        }
        /// <summary>
        /// After 1.3 s squeezes the hand spacing to -163 over 0.15 s, rebinds every card child to
        /// the full sorted hand, then eases the spacing back to its earlier value with the curve
        /// from the "curve" child. Rebinding clears selection and greys cards by tuoguan.
        /// </summary>
        IEnumerator RefreshCardHandler(List<CardInfo> cardInfoList, Transform ptrans)
        {
            yield return new WaitForSeconds(1.3f);
            GridLayoutGroup cur = ptrans.GetComponent<GridLayoutGroup>();
            // The current spacing is kept so the hand returns to the layout chosen before.
            float targetWidth = cur.spacing.x;
            DOTween.To(value => { cur.spacing = new Vector2(value, 0); }, targetWidth, -163, 0.15f);
            yield return new WaitForSeconds(0.2f);
            mycardslist.Clear();
            GoFastCardEndgameClickable ccc;
            for (int i = 0; i < cardInfoList.Count; i++)
            {
                if (i < ptrans.childCount)
                {
                    Transform obj = ptrans.GetChild(i);
                    obj.Find("Panel").LocalNormalize();
                    ccc = obj.GetComponent<GoFastCardEndgameClickable>();
                }
                else
                {
                    Transform obj = Instantiate(_cardPrefab, ptrans).transform;
                    obj.LocalNormalize();
                    ccc = obj.gameObject.TryAddComponent<GoFastCardEndgameClickable>();
                    // Handlers are added only for cards in the local hand container.
                    if (ptrans == myCardsTran)
                    {
                        EventTriggerListener.GetListener(ccc.gameObject).onPointerDown += OnPointerDown_Handler;
                        EventTriggerListener.GetListener(ccc.gameObject).onPointerUp += OnPointerUp_Handler;
                        EventTriggerListener.GetListener(ccc.gameObject).onPointerEnter += OnPointerEnter_Handler;
                    }
                }
                mycardslist.Add(ccc);
                ccc.SetCardInfoByNum(cardInfoList[i].ServerNum, false);
                ccc.gameObject.SetActive(true);
                ccc.ResetLocalPosition();
                ccc.SetSelected(false, true);
                ccc.SetCardGray(tuoguan);
                ccc.SetZhaShow(false);
                ccc.transform.Find("Panel").SetTransActive(true);
            }
            AnimationCurve customCurve = transform.Find("curve").GetComponent<Curve>().curveZhuanPan;
            DOTween.To(value => { cur.spacing = new Vector2(value, 0); }, -163, targetWidth, 0.25f).SetEase(customCurve);
        }

        /// <summary>
        /// Sorts the given hand and redraws it through RefreshZha; cardDictionary must already hold
        /// the counts for this hand.
        /// </summary>
        private void UpdateMyHandCards(List<int> cards)
        {
            //自定义排牌
            List<CardInfo> sendCardInfoList = new List<CardInfo>();
            for (int i = 0; i < cards.Count; i++)
            {
                sendCardInfoList.Add(new CardInfo(cards[i]));
            }
            sendCardInfoList = CardCommon.GetCardListSorted(sendCardInfoList);

            RefreshZha(sendCardInfoList, myCardsTran);
        }

        /// <summary>
        /// Applies the hand-size layout rule and rebuilds the layout at once so positions are valid
        /// in this frame, then recounts cardDictionary for the new hand. Example: 28 cards get
        /// scale 0.745 and spacing -120.
        /// </summary>
        void FitHandCards(List<int> mycards)
        {
            float cardScaleForAniMove = 1;
            float cardGaps = -100;
            if (mycards.Count >= 17 && mycards.Count <= 27)
            {
                cardScaleForAniMove = 0.8f;
                cardGaps = -114;
            }

            else if (mycards.Count >= 28 && mycards.Count <= 32)
            {
                cardScaleForAniMove = 0.745f;
                cardGaps = -120;
            }
            GridLayoutGroup myCardsGridGroup = myCardsTran.GetComponent<GridLayoutGroup>();
            myCardsGridGroup.spacing = new Vector2(cardGaps, 0);
            myCardsTran.localScale = Vector3.one * cardScaleForAniMove;
            myCardsGridGroup.cellSize = wideSpace;
            LayoutRebuilder.ForceRebuildLayoutImmediate(myCardsTran.GetComponent<RectTransform>());
            cardDictionary.Clear();
            GoFastCardHelper.FindZhadanNum(mycards, out cardDictionary);
        }

        void PlayFirstCardAudio()
        {
            PlayersSoundConfigVo letVo = null;

            if (letVo == null) return;
            string resName = "audio_spade3first";

            var itemVo = letVo.getStringValueByKey(resName);

            if (!string.IsNullOrEmpty(itemVo))
            {
                SoundMgr.Instance.PlayVoice(itemVo);
            }
            else
            {
                QDebug.Log(CATEGORY.UI_AUDIO, " PlayVoice_PlayCard. voiceData does not contain res " + resName);
            }
        }
        /// <summary>
        /// First-play animation: in round 1 an opening animation shows for 0.8 s, then the
        /// first-play marker sits at the centre for 1 s, moves to the first seat in 0.5 s, hides,
        /// and that seat's head shows the marker.
        /// </summary>
        IEnumerator PlayFirstCardAni(int seat)
        {
            if (Singleton<GoFastContrlMgr>.Instance.curRound == 1)
            {
                DDZ_Biaodekuai_hongtao3xianchu.gameObject.SetActiveEx(true);
                yield return new WaitForSeconds(0.8f);
            }
            DDZ_Biaodekuai_hongtao3xianchu.gameObject.SetActiveEx(false);
            // Reset to the centre each time because the previous run left it at a seat.
            DDZ_Biaodekuai_shouchu.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            DDZ_Biaodekuai_shouchu.gameObject.SetActiveEx(true);
            yield return new WaitForSeconds(1.0f);
            Vector3 target = Vector3.zero;
            if (seat == MonoSingleton<GoFastManager>.Instance.rightSeatId)
            {
                target = rightoperaCom.playerinfo.GetShouChuPos();
            }
            else if (seat == MonoSingleton<GoFastManager>.Instance.leftSeatId)
            {
                target = leftoperaCom.playerinfo.GetShouChuPos();
            }
            else if (seat == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
            {
                target = oppositeoperaCom.playerinfo.GetShouChuPos();
            }
            else if (seat == MonoSingleton<GoFastManager>.Instance.mySeatId)
            {
                target = myoperaCom.playerinfo.GetShouChuPos();
            }
            DDZ_Biaodekuai_shouchu.transform.DOMove(target, 0.5f);
            yield return new WaitForSeconds(0.5f);
            DDZ_Biaodekuai_shouchu.gameObject.SetActiveEx(false);
            if (seat == MonoSingleton<GoFastManager>.Instance.rightSeatId)
            {
                rightoperaCom.playerinfo.ShowShouChu(true);
            }
            else if (seat == MonoSingleton<GoFastManager>.Instance.leftSeatId)
            {
                leftoperaCom.playerinfo.ShowShouChu(true);
            }
            else if (seat == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
            {
                oppositeoperaCom.playerinfo.ShowShouChu(true);
            }
            else if (seat == MonoSingleton<GoFastManager>.Instance.mySeatId)
            {
                myoperaCom.playerinfo.ShowShouChu(true);
            }

        }

        /// <summary>
        /// Lays out a new turn. On a new round (top play returned to the acting seat, or topseat 0)
        /// the card recorder is enabled and, after 0.5 s, all four out-card areas are cleared. For
        /// the local seat it refits the hand and either builds suggestions against another seat's
        /// play or offers a free lead; other seats clear their area and start their timer. ccrc is
        /// taken from the message and the queue reopened.
        /// </summary>
        IEnumerator NextHandler(TableCallNext callNext)
        {
            bool newround_ = (callNext.stat.topseat == callNext.stat.nowop || callNext.stat.topseat == 0);

            if (newround_)
            {
                Singleton<CardPlayerMgr>.Instance.cardRecorderCanShow = true;
                if (Singleton<CardPlayerMgr>.Instance.cardPlayerRecorderAutoShow)
                {
                    Singleton<CardPlayerMgr>.Instance.AutoShowCardRecorder();
                }
            }

            if (callNext.seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
            {
                float cardScaleForAniMove = 1;
                float cardGaps = -100;
                // mycardslist holds only visible cards after RefreshZha, so its count drives the
                // same size rule.
                if (mycardslist.Count >= 17 && mycardslist.Count <= 27)
                {
                    cardScaleForAniMove = 0.8f;
                    cardGaps = -114;
                }
                else if (mycardslist.Count >= 28 && mycardslist.Count <= 32)
                {
                    cardScaleForAniMove = 0.745f;
                    cardGaps = -120;
                }
                GridLayoutGroup myCardsGridGroup = myCardsTran.GetComponent<GridLayoutGroup>();
                myCardsGridGroup.spacing = new Vector2(cardGaps, 0);
                myCardsTran.localScale = Vector3.one * cardScaleForAniMove;
                myCardsGridGroup.cellSize = wideSpace;
                LayoutRebuilder.ForceRebuildLayoutImmediate(myCardsTran.GetComponent<RectTransform>());
                if (newround_)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards(true);
                    oppositeoperaCom.ClearOutCards();
                }
                myoperaCom.ClearOutCards(true);
                // Another seat holds the top play, so suggestions are built from the visible cards
                // against it.
                if (callNext.stat.topseat != 0 && callNext.stat.topseat != MonoSingleton<GoFastManager>.Instance.mySeatId)
                {
                    List<int> myCards = new List<int>();
                    foreach (var cards in mycardslist)
                    {
                        if (cards.gameObject.activeSelf)
                        {
                            myCards.Add(cards.cardnum);
                        }
                    }
                    tipsindex = 0;
                    tipCard.Clear();
                    tipCard = GoFastCardHelper.Tips(myCards, callNext.stat.topcard);
                    // canCatchCards 0: the buttons get a fixed 5 s with 0 as the last argument, a
                    // tip shows, the queue reopens at once and CanNotCatchCards sends a pass after
                    // 5 s unless a card message stops it. Otherwise topcards is set so
                    // sendCardsHandler validates against this play.
                    if (callNext.canCatchCards == 0)
                    {
                        myoperaCom.OpreateNextCard(newround_, 5, 0);
                        tipCom.ShowNormalTip(true);
                        canNext = true;
                        _coroutine = StartCoroutine(CanNotCatchCards());
                    }
                    else
                    {
                        MonoSingleton<GoFastManager>.Instance.topcards = callNext.stat.topcard;
                        myoperaCom.OpreateNextCard(newround_, callNext.opTime, 1);
                    }

                }
                else
                {
                    // Free lead for the local seat; topcards stays null from the turn message
                    // handling.
                    myoperaCom.OpreateNextCard(newround_, callNext.opTime, 1);

                }
            }
            else if (callNext.seatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
            {
                if (newround_)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards(true);
                    oppositeoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.NaozhongShow(callNext.opTime);
                }
                else
                {
                    rightoperaCom.ClearOutCards();
                    rightoperaCom.NaozhongShow(callNext.opTime);
                }
            }
            else if (callNext.seatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
            {
                if (newround_)
                {
                    yield return new WaitForSeconds(0.5f);
                    rightoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards(true);
                    oppositeoperaCom.ClearOutCards();
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.NaozhongShow(callNext.opTime);
                }
                else
                {
                    leftoperaCom.ClearOutCards();
                    leftoperaCom.NaozhongShow(callNext.opTime);
                }
            }
            else if (callNext.seatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
            {
                if (newround_)
                {
                    yield return new WaitForSeconds(0.5f);
                    leftoperaCom.ClearOutCards();
                    rightoperaCom.ClearOutCards();
                    myoperaCom.ClearOutCards(true);
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.NaozhongShow(callNext.opTime);
                }
                else
                {
                    oppositeoperaCom.ClearOutCards();
                    oppositeoperaCom.NaozhongShow(callNext.opTime);
                }
            }


            MonoSingleton<GoFastManager>.Instance.ccrc = callNext.stat.ccrc;
            canNext = true;
        }

        /// <summary>
        /// Automatic pass after 5 s; SendCardsMsg's ccrc check keeps it from repeating a pass
        /// already sent this turn.
        /// </summary>
        IEnumerator CanNotCatchCards()
        {
            yield return new WaitForSeconds(5f);
            SendCardsMsg(new List<int>());
        }

        /// <summary>
        /// Redraws the hand from a sorted list onto the existing card children: children past the
        /// list are hidden, the rest get the right card, badge and reset state, and mycardslist is
        /// rebuilt with exactly the visible ones. Each key's count is zeroed after its first card,
        /// so only the first card of a group shows the badge; e.g. four cards of one key with count
        /// 4 give badge 4 on the first card and none on the others.
        /// </summary>
        void RefreshZha(List<CardInfo> cardInfoList, Transform ptrans)
        {
            // Returns before LoadRes, leaving the list unchanged.
            if (cardInfoList == null || _cardPrefab == null)
                return;
            mycardslist.Clear();
            for (int i = 0; i < ptrans.childCount; i++)
            {
                if (i >= cardInfoList.Count)
                {
                    (ptrans.GetChild(i)).gameObject.SetActiveEx(false);
                }
                else
                {
                    Transform obj = ptrans.GetChild(i);
                    GoFastCardEndgameClickable ccc = obj.GetComponent<GoFastCardEndgameClickable>();
                    ccc.transform.LocalNormalize();
                    ccc.SetZhaShow(false);
                    if (ccc.cardnum != cardInfoList[i].ServerNum)
                    {
                        ccc.SetCardInfoByNum(cardInfoList[i].ServerNum, false);
                    }
                    // Numbers above 51 share one badge using keys 52 and 53: a combined count of
                    // 2, 3 or 4 shows text 1, 2 or 3. Both keys are zeroed afterwards, so only the
                    // first such card gets it.
                    if (cardInfoList[i].ServerNum > 51)
                    {
                        int zhadannum = 0, zhadannum2 = 0;
                        if (cardDictionary.ContainsKey(52))
                        {
                            zhadannum = cardDictionary[52];
                        }
                        if (cardDictionary.ContainsKey(53))
                        {
                            zhadannum2 = cardDictionary[53];
                        }
                        if (zhadannum + zhadannum2 == 2)
                        {
                            ccc.SetZhaShow(true);
                            ccc.SetZhaText(1);
                        }
                        if (zhadannum + zhadannum2 == 3)
                        {
                            ccc.SetZhaShow(true);
                            ccc.SetZhaText(2);
                        }
                        if (zhadannum + zhadannum2 == 4)
                        {
                            ccc.SetZhaShow(true);
                            ccc.SetZhaText(3);
                        }
                        cardDictionary[53] = 0;
                        cardDictionary[52] = 0;
                    }
                    else
                    {
                        // Key from the number: ServerNum % 13 + 1, with results below 3 raised by
                        // 13. Examples: 0 gives 14, 14 gives 15, 15 gives 3. cardDictionary must
                        // hold this key.
                        int cardKey = cardInfoList[i].ServerNum % 13 + 1;
                        if (cardKey < 3) cardKey += 13;
                        // A count of 4 or more shows the badge with the count as text.
                        if (cardDictionary[cardKey] >= 4)
                        {
                            ccc.SetZhaShow(true);
                            ccc.SetZhaText(cardDictionary[cardKey]);
                        }
                        cardDictionary[cardKey] = 0;
                    }

                    ccc.SetSelected(false, true);
                    ccc.ResetLocalPosition();
                    ccc.SetBackShow(false);//恢复背面
                    ccc.SetCardGray(tuoguan);//恢复拖管状态
                    ccc.gameObject.SetActiveEx(true);

                    mycardslist.Add(ccc);
                }
            }
            // Rebuilding at once keeps card positions correct for effects placed in the same
            // frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(ptrans.GetComponent<RectTransform>());
        }
        /// <summary>
        /// Deselects and hides every card child before a reconnect rebuild; SetCardList reactivates
        /// the ones it binds.
        /// </summary>
        void HideAllMyCards()
        {
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                myCardsTran.GetChild(i).GetComponent<GoFastCardEndgameClickable>().SetSelected(false, true);
                myCardsTran.GetChild(i).gameObject.SetActive(false);
            }
        }
        #endregion

        private GameObject _heartBreak;

        /// <summary>
        /// Leaves the table: unregisters the mode's messages, announces leaving unless moving table
        /// to table, switches music, destroys hand cards and seat objects and clears table flags.
        /// Prefab references are dropped, so SetCardList and RefreshZha do nothing until LoadRes
        /// runs again.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<GoFastManager>.Instance.UNRegisterMsg();
            if (!Singleton<SniperAnchorMgr>.Instance.isTableToTable)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LEAVE_SCENE);
            }
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            _cardPrefab = null;
            _cardPrefab_M = null;
            foreach (var card in mycardslist)
            {
                Destroy(card.gameObject);
            }
            mycardslist.Clear();
            if (ltabelObj != null)
                Destroy(ltabelObj);
            if (rtabelObj != null)
                Destroy(rtabelObj);
            if (otabelObj != null)
                Destroy(otabelObj);
            if (mytabelObj != null)
                Destroy(mytabelObj);
            if (myuiObj != null)
                Destroy(myuiObj);
            MonoSingleton<GoFastManager>.Instance.inQuene = false;
            MonoSingleton<GoFastManager>.Instance.inTable = false;
            QSequenceMgr.Instance.OnDestroy();
        }
        /// <summary>
        /// Drag state: idnexCards is the card pressed, endindexCards the last card entered; both
        /// null means no drag.
        /// </summary>
        GoFastCardEndgameClickable idnexCards;
        GoFastCardEndgameClickable endindexCards;

        /// <summary>
        /// Starts a drag at the pressed card and highlights it as a one-card range; ignored during
        /// auto play.
        /// </summary>
        public void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            if (tuoguan) return;
            idnexCards = go.GetComponent<GoFastCardEndgameClickable>();
            OnPointerEnter_Handler(go, eventData);
        }

        /// <summary>
        /// Commits the dragged range on release and plays the click sound.
        /// </summary>
        public void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (tuoguan) return;
            setSelectEndStat();
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        /// <summary>
        /// While a drag is active, extends the highlight to the card the pointer entered.
        /// </summary>
        private void OnPointerEnter_Handler(GameObject go, PointerEventData eventData)
        {
            if (idnexCards == null) return;

            endindexCards = go.GetComponent<GoFastCardEndgameClickable>();
            setSelectStat();
        }

        /// <summary>
        /// Commits a drag: cards in the inclusive range between the two list positions, either
        /// direction, are split into unselected ones to select and selected ones to deselect, and
        /// highlight is cleared everywhere. More than 10 new cards simply toggle. Otherwise
        /// GoFastCardHelper.GetStreakList may return a run from the new cards; if so, the hand
        /// selection becomes exactly that run, one card per number. With no run, the range toggles.
        /// </summary>
        private void setSelectEndStat()
        {
            if (tuoguan) return;
            if (idnexCards == null || endindexCards == null)
                return;
            List<int> selectCards = new List<int>();
            List<int> indexs = new List<int>();
            List<int> cancelIndex = new List<int>();

            int start = mycardslist.IndexOf(idnexCards);
            int end = mycardslist.IndexOf(endindexCards);
            if (start > end)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= start && i >= end && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            selectCards.Add(mycardslist[i].cardnum);
                            indexs.Add(i);
                        }
                        else
                        {
                            cancelIndex.Add(i);
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= start && i <= end && mycardslist[i].gameObject.activeSelf)
                    {
                        if (!mycardslist[i].IsSelected())
                        {
                            selectCards.Add(mycardslist[i].cardnum);
                            indexs.Add(i);
                        }
                        else
                        {
                            cancelIndex.Add(i);
                        }
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            List<int> streak = GoFastCardHelper.GetStreakList(selectCards);

            if (indexs.Count > 10)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (indexs.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true, true);
                    }
                    if (cancelIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false, true);
                    }
                }
            }
            else if (streak != null && streak.Count > 0)
            {
                // Numbers already selected are recorded so another card with the same number is
                // left as it was.
                List<int> handledCards = new List<int>();//控制重复点击取消选中
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (!handledCards.Contains(mycardslist[i].cardnum))
                    {
                        mycardslist[i].SetSelected((streak.IndexOf(mycardslist[i].cardnum) != -1), true);

                        if (streak.IndexOf(mycardslist[i].cardnum) != -1)
                        {
                            handledCards.Add(mycardslist[i].cardnum);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (indexs.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(true, true);
                    }
                    if (cancelIndex.IndexOf(i) != -1)
                    {
                        mycardslist[i].SetSelected(false, true);
                    }
                }
            }

            // Reset so the next press starts a new drag.
            idnexCards = null;
            endindexCards = null;
        }

        /// <summary>
        /// Highlights the inclusive range between the pressed and current card and clears highlight
        /// elsewhere; e.g. press at 8 and drag to 5 highlights 5 to 8.
        /// </summary>
        private void setSelectStat()
        {
            if (tuoguan) return;
            if (idnexCards == null || endindexCards == null) return;
            int start = mycardslist.IndexOf(idnexCards);
            int end = mycardslist.IndexOf(endindexCards);
            if (start > end)
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i <= start && i >= end)
                    {
                        mycardslist[i].SetSelecting(true);
                        continue;
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
            else
            {
                for (int i = 0; i < mycardslist.Count; i++)
                {
                    if (i >= start && i <= end)
                    {
                        mycardslist[i].SetSelecting(true);
                        continue;
                    }
                    mycardslist[i].SetSelecting(false);
                }
            }
        }

        /// <summary>
        /// After a selection change, checks the selected cards' type: type 13 starts the bomb
        /// standby and fire effects with the bomb type, the selected count, the fire position and
        /// the selected positions grouped into runs; any other type hides the standby effect.
        /// </summary>
        private void showSelectCardsTypeAni()
        {
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            int cardType = 0, winner = 0;
            // GetCardType fills cardType through out, then its return value replaces it.
            cardType = GoFastCardHelper.GetCardType(GetSelectCards(), out cardType, out winner);
            if (cardType == 13)
            {
                int bombCount = 0;
                int bombType = GoFastCardHelper.GetBombType(GetSelectCards(), out bombCount);
                int curCardCount = GetSelectCards().Count;
                Vector3 firePosition = GetFirePosition();
                List<List<int>> indexByGroup = GroupConsecutiveNumbers(GetSelectCardsIndexes());
                _GoFastTableFxCtrl.PlayGoFastBombStandbyFx(true, bombType);
                MonoSingleton<DDZTableCardEff>.Instance.ShowZhaDanFireGoFast(curCardCount, firePosition, indexByGroup, bombType);
            }
            else
            {
                _GoFastTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
            }
        }

        /// <summary>
        /// Effect position of the first selected card, matched by number; (-1, -1, -1) when nothing
        /// is selected or that card has no EffPos.
        /// </summary>
        private Vector3 GetFirePosition()
        {
            Vector3 firePosition = new Vector3(-1, -1, -1);
            List<int> SelectCardsIndexes = GetSelectCards();
            if (SelectCardsIndexes.Count > 0)
            {
                foreach (var card in mycardslist)
                {
                    if (SelectCardsIndexes[0] == card.cardnum && card.IsSelected() && card.gameObject.activeSelf)
                    {
                        if (card.EffPos != null)
                        {
                            firePosition = card.EffPos.position;
                            break;
                        }
                    }
                }
            }
            return firePosition;
        }

        /// <summary>
        /// Positions in mycardslist of selected, visible cards in ascending order, which
        /// SetBombStandBy and GroupConsecutiveNumbers rely on.
        /// </summary>
        private List<int> GetSelectCardsIndexes()
        {
            List<int> selectCardsIndexes = new List<int>();
            for (int i = 0; i < mycardslist.Count; i++)
            {
                var card = mycardslist[i];
                if (card.IsSelected() && card.gameObject.activeSelf)
                {
                    selectCardsIndexes.Add(i);
                }
            }
            return selectCardsIndexes;
        }

        /// <summary>
        /// Splits an ascending list into runs of consecutive integers, e.g. [2, 3, 4, 7, 8] becomes
        /// [[2, 3, 4], [7, 8]]; an empty list gives no groups, and a gap or repeated value starts a
        /// new group.
        /// </summary>
        private static List<List<int>> GroupConsecutiveNumbers(List<int> inputList)
        {
            List<List<int>> groupedList = new List<List<int>>();
            if (inputList.Count == 0)
            {
                return groupedList;
            }
            List<int> currentGroup = new List<int> { inputList[0] };
            for (int i = 1; i < inputList.Count; i++)
            {
                if (inputList[i] == inputList[i - 1] + 1)
                {
                    currentGroup.Add(inputList[i]);
                }
                else
                {
                    groupedList.Add(currentGroup);
                    currentGroup = new List<int> { inputList[i] };
                }
            }
            groupedList.Add(currentGroup);
            return groupedList;
        }

        /// <summary>
        /// Closes the windows that should not stay over a starting game.
        /// </summary>
        void GameStartClearWinds()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastResurgencesGiftView>();
        }

        /// <summary>
        /// Closes every pop-up that may be open when queueing starts.
        /// </summary>
        void ClearWinds()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBombChargeView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZSendMagicView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZMagicSmilesTipView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITargetTaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreViewInGame>();
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGoFastResurgencesGiftView>();
        }
        /// <summary>
        /// Ignored before any table_info; otherwise opens the lobby view.
        /// </summary>
        void Reconnect2Lobby_Handler()
        {
            if (MonoSingleton<GoFastManager>.Instance.tableInfo == null) return;
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// Only when the wear change flag is set: refreshes the local head decoration, the local
        /// clock in slot 1001 and the top red point.
        /// </summary>
        void UpdateDecoratin()
        {
            if (!Singleton<DecorationMgr>.Instance.all_wear_change) return;
            myoperaCom.playerinfo.UpdateMyPlayerDecoratin();
            myoperaCom._tableClock.SetDecoration(1001);
            topCom.Updateredpoint();
        }

        void UpdateDecoratinRedPoint()
        {
            topCom.Updateredpoint();
        }


        /// <summary>
        /// Returns to chip selection: drops every queued server message so nothing from the old
        /// match is applied, clears the table, resets all four seat panels, countdowns and
        /// auto-play, and shows chip selection (state 1).
        /// </summary>
        void UpdateSelectCoin()
        {
            MonoSingleton<GoFastManager>.Instance.actionList.Clear();
            ClearTable();
            myoperaCom.playerinfo.ChangeAiHeadShow(false);
            leftoperaCom.playerinfo.ChangeAiHeadShow(false);
            rightoperaCom.playerinfo.ChangeAiHeadShow(false);
            oppositeoperaCom.playerinfo.ChangeAiHeadShow(false);
            bottomCom.UpdateStat(10);
            oppositeoperaCom.SetPaishuState(0);
            rightoperaCom.SetPaishuState(0);
            leftoperaCom.SetPaishuState(0);
            leftoperaCom.SetJingDengState(0);
            rightoperaCom.SetJingDengState(0);
            oppositeoperaCom.SetJingDengState(0);

            leftoperaCom.playerinfo.chongZhiZhongText.Stop();
            leftoperaCom.playerinfo.zhifuZhongText.Stop();
            rightoperaCom.playerinfo.chongZhiZhongText.Stop();
            rightoperaCom.playerinfo.zhifuZhongText.Stop();
            oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
            oppositeoperaCom.playerinfo.zhifuZhongText.Stop();

            rightoperaCom.playerinfo.Reset();
            leftoperaCom.playerinfo.Reset();
            oppositeoperaCom.playerinfo.Reset();
            myoperaCom.playerinfo.Reset();
            myoperaCom.TuoguanHandler(false);
            myoperaCom.playerinfo.SetMyPlayerNormalInfo(false);
            tipCom.SetRightBtnShow(true);

            selectChip.UpdateSelectChipState(1);


        }

        /// <summary>
        /// Destroys every hand card child and clears out-card areas, elimination marks, fire and
        /// bomb standby effects. Destroy takes effect at the end of the frame, so childCount and
        /// GetChild stay valid through the loop; SetCardList creates new cards next time.
        /// </summary>
        void ClearTable()
        {
            for (int i = 0; i < myCardsTran.childCount; i++)
            {
                mycardslist.Clear();
                Destroy(myCardsTran.GetChild(i).gameObject);
            }

            rightoperaCom.ClearOutCards();
            leftoperaCom.ClearOutCards();
            myoperaCom.ClearOutCards(true);
            oppositeoperaCom.ClearOutCards();
            rightoperaCom.playerinfo.SetPlayerEliminated(false);
            leftoperaCom.playerinfo.SetPlayerEliminated(false);
            oppositeoperaCom.playerinfo.SetPlayerEliminated(false);
            myoperaCom.playerinfo.SetPlayerEliminated(false);

            tipCom.UpdateRoomDesc();
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
            GoFastTableFxCtrl.Instance.PlayGoFastBombStandbyFx(false, 0);
        }

        #region Gofast

        /// <summary>
        /// Clears the table before the match intro so no card of a previous match stays visible.
        /// </summary>
        void OnGoFastMatchStart()
        {
            ClearTable();

            StartCoroutine(MatchStartHandler());
        }

        /// <summary>
        /// Round end: for each player, animates its HP change on the matching head and updates its
        /// seat panel; opponents also refresh their eliminated look. A role effect plays when
        /// roleEffects lists "effects_defaultAll" (argument 1) or "effects_default" (argument 0),
        /// and first-play markers are hidden.
        /// </summary>
        void OnGoFastRoundEnd()
        {
            // Nothing to show before any match start or match info message.
            if (Singleton<GoFastContrlMgr>.Instance.PlayerInfos == null)
                return;
            DDZ_Biaodekuai_kaijudonghua.gameObject.SetActiveEx(false);
            foreach (GoFastPlayerInfo info in Singleton<GoFastContrlMgr>.Instance.PlayerInfos)
            {
                if (info.seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
                {
                    ShowReduceHeartAni(myoperaCom.playerinfo, info, true);
                    myoperaCom.SetPlayerInfo(info);
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
                {
                    ShowReduceHeartAni(leftoperaCom.playerinfo, info);
                    leftoperaCom.SetPlayerInfo(info);
                    leftoperaCom.SetPlayerEliminated();
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                {
                    ShowReduceHeartAni(rightoperaCom.playerinfo, info);
                    rightoperaCom.SetPlayerInfo(info);
                    rightoperaCom.SetPlayerEliminated();
                }
                else if (info.seatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
                {
                    ShowReduceHeartAni(oppositeoperaCom.playerinfo, info);
                    oppositeoperaCom.SetPlayerInfo(info);
                    oppositeoperaCom.SetPlayerEliminated();
                }
            }

            if (Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects != null)
            {
                if (!string.IsNullOrEmpty(Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.roleId))
                {
                    if (Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.effects.Contains("effects_defaultAll"))
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.roleId, "killAct", 1, 1, "role");
                    else if (Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.effects.Contains("effects_default"))
                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundEndResult.roleEffects.roleId, "killAct", 0, 1, "role");
                }
            }

            rightoperaCom.playerinfo.ShowShouChu(false);
            leftoperaCom.playerinfo.ShowShouChu(false);
            oppositeoperaCom.playerinfo.ShowShouChu(false);
            myoperaCom.playerinfo.ShowShouChu(false);
        }

        /// <summary>
        /// Match intro: hides the return button and queue prompt, builds entries from the non-null
        /// seats in order 1 to 4, waits for the match view to finish, then shows the reward text
        /// and maps the seats.
        /// </summary>
        IEnumerator MatchStartHandler()
        {
            topCom.SetReturnBtnShow(false);
            tipCom.UpdatePromptMsgState(false);

            GoFastMatchStartResult startInfo = Singleton<GoFastContrlMgr>.Instance.goFastMatchStartResult;

            List<XLSitInfo> sitInfos = new List<XLSitInfo>();
            if (startInfo.seat1 != null)
            {
                XLSitInfo seat = new XLSitInfo();
                seat.playerInfo = startInfo.seat1;
                sitInfos.Add(seat);
            }

            if (startInfo.seat2 != null)
            {
                XLSitInfo seat = new XLSitInfo();
                seat.playerInfo = startInfo.seat2;
                sitInfos.Add(seat);
            }

            if (startInfo.seat3 != null)
            {
                XLSitInfo seat = new XLSitInfo();
                seat.playerInfo = startInfo.seat3;
                sitInfos.Add(seat);
            }

            if (startInfo.seat4 != null)
            {
                XLSitInfo seat = new XLSitInfo();
                seat.playerInfo = startInfo.seat4;
                sitInfos.Add(seat);
            }

            yield return Singleton<UIMatchMgr>.Instance.ShowMatchView(sitInfos.ToArray());

            topCom.ShowRewardText();
            SetSeatData(startInfo.seat1, startInfo.seat2, startInfo.seat3, startInfo.seat4);
        }

        /// <summary>
        /// Reward wheel: keeps the wheel window open 5 s, then moves bianchengqiu from the centre
        /// to the reward text in 0.2 s and refreshes the text as it arrives.
        /// </summary>
        IEnumerator RollStart()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GoFastRollReward>();
            yield return new WaitForSeconds(5f);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GoFastRollReward>();


            bianchengqiu.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            bianchengqiu.gameObject.SetActiveEx(true);
            bianchengqiu.DOMove(topCom.GetRewardPos(), 0.2f);

            yield return new WaitForSeconds(0.2f);
            topCom.RefreshRewardText();
            bianchengqiu.gameObject.SetActiveEx(false);

        }


        /// <summary>
        /// Round intro: stops countdown texts, hides the reward refresh effect, writes the round
        /// number into the opening animation and shows its tip icon only when tips equals
        /// "doubleConsumeHp", then restarts the table music and hides bomb standby.
        /// </summary>
        void MatchRoundStartHandler()
        {
            leftoperaCom.playerinfo.chongZhiZhongText.Stop();
            leftoperaCom.playerinfo.zhifuZhongText.Stop();
            rightoperaCom.playerinfo.chongZhiZhongText.Stop();
            rightoperaCom.playerinfo.zhifuZhongText.Stop();
            oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
            oppositeoperaCom.playerinfo.zhifuZhongText.Stop();

            topCom.HideRefreshEff();

            kaijudonghuaJuText.text = Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.currentRound.ToString();
            kaijudonghuaTip.SetActiveEx(Singleton<GoFastContrlMgr>.Instance.goFastMatchRoundStartResult.tips.Equals("doubleConsumeHp"));
            DDZ_Biaodekuai_kaijudonghua.gameObject.SetActiveEx(true);
            SoundMgr.Instance.PlayVoice("gofast_round_start");

            topCom.SetTopLeftMatchTypeShow(true);
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            _GoFastTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
        }

        public void JinbibuzuClose()
        {
        }

        /// <summary>
        /// Clears refund state on all heads when returning from settlement.
        /// </summary>
        void ReturnTable()
        {
            myoperaCom.playerinfo.ResetRefund();
            leftoperaCom.playerinfo.ResetRefund();
            rightoperaCom.playerinfo.ResetRefund();
            oppositeoperaCom.playerinfo.ResetRefund();
        }

        /// <summary>
        /// Rebuilds the seat dictionary and seat mapping from four seats and refills every head, HP
        /// and eliminated state. Mapping matches table_info, e.g. local seat 4 gives right 1,
        /// opposite 2, left 3. All four seats must be non-null, since each uid is read.
        /// </summary>
        private void SetSeatData(TableSeat seat1, TableSeat seat2, TableSeat seat3, TableSeat seat4)
        {
            //重连进入后，重新定位下桌子信息
            MonoSingleton<GoFastManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
            MonoSingleton<GoFastManager>.Instance.tableseatDict.Add(1, seat1);
            MonoSingleton<GoFastManager>.Instance.tableseatDict.Add(2, seat2);
            MonoSingleton<GoFastManager>.Instance.tableseatDict.Add(3, seat3);
            MonoSingleton<GoFastManager>.Instance.tableseatDict.Add(4, seat4);

            if (seat1.uid == GetRealMyUserId())
            {
                MonoSingleton<GoFastManager>.Instance.mySeatId = 1;
                MonoSingleton<GoFastManager>.Instance.rightSeatId = 2;
                MonoSingleton<GoFastManager>.Instance.oppositeSeatId = 3;
                MonoSingleton<GoFastManager>.Instance.leftSeatId = 4;
            }
            else if (seat2.uid == GetRealMyUserId())
            {
                MonoSingleton<GoFastManager>.Instance.mySeatId = 2;
                MonoSingleton<GoFastManager>.Instance.rightSeatId = 3;
                MonoSingleton<GoFastManager>.Instance.oppositeSeatId = 4;
                MonoSingleton<GoFastManager>.Instance.leftSeatId = 1;
            }
            else if (seat3.uid == GetRealMyUserId())
            {
                MonoSingleton<GoFastManager>.Instance.mySeatId = 3;
                MonoSingleton<GoFastManager>.Instance.rightSeatId = 4;
                MonoSingleton<GoFastManager>.Instance.oppositeSeatId = 1;
                MonoSingleton<GoFastManager>.Instance.leftSeatId = 2;
            }
            else if (seat4.uid == GetRealMyUserId())
            {
                MonoSingleton<GoFastManager>.Instance.mySeatId = 4;
                MonoSingleton<GoFastManager>.Instance.rightSeatId = 1;
                MonoSingleton<GoFastManager>.Instance.oppositeSeatId = 2;
                MonoSingleton<GoFastManager>.Instance.leftSeatId = 3;
            }

            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId]);
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId]);
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId]);
            MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId]);
            myoperaCom._tableClock.SetDecoration(1001);
            leftoperaCom._tableClock.SetDecoration(1002);
            rightoperaCom._tableClock.SetDecoration(1003);
            oppositeoperaCom._tableClock.SetDecoration(1004);

            MonoSingleton<GoFastManager>.Instance.myGender = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId].sex;
            MonoSingleton<GoFastManager>.Instance.leftGender = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].sex;
            MonoSingleton<GoFastManager>.Instance.rightGender = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].sex;
            MonoSingleton<GoFastManager>.Instance.oppositeGender = MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].sex;

            myoperaCom.playerinfo.SetMySeatInfo();
            myoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.mySeatId], myPlayerHead.transform.parent, myPlayerHead.transform.localPosition, true, false);
            myoperaCom.playerinfo.SetGoFastHp(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.mySeatId - 1]);
            myoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.mySeatId - 1].eliminated == 1);
            if (MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId].uid > 0)
            {
                rightoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.rightSeatId], rightPlayerHead.transform.parent, rightPlayerHead.transform.localPosition, false, false);
                rightoperaCom.playerinfo.SetGoFastHp(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1]);
                rightoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.rightSeatId - 1].eliminated == 1);
            }
            if (MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId].uid > 0)
            {
                leftoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.leftSeatId], leftPlayerHead.transform.parent, leftPlayerHead.transform.localPosition, false, false);
                leftoperaCom.playerinfo.SetGoFastHp(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1]);
                leftoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.leftSeatId - 1].eliminated == 1);
            }
            if (MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId].uid > 0)
            {
                oppositeoperaCom.playerinfo.SetPlayerNormalInfo(MonoSingleton<GoFastManager>.Instance.tableseatDict[MonoSingleton<GoFastManager>.Instance.oppositeSeatId], oppositePlayerHead.transform.parent, oppositePlayerHead.transform.localPosition, false, false);
                oppositeoperaCom.playerinfo.SetGoFastHp(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1]);
                oppositeoperaCom.playerinfo.SetPlayerEliminated(Singleton<GoFastContrlMgr>.Instance.PlayerInfos[MonoSingleton<GoFastManager>.Instance.oppositeSeatId - 1].eliminated == 1);
            }
        }

        /// <summary>
        /// Animates a seat's HP change at round end. hpDelta above 0 shows "+n" rising after 1.8 s;
        /// 0 only applies the eliminated state at once; below 0 shows the number falling at once. A
        /// final callback moves the heart into the HP text, then applies HP and elimination and,
        /// for a reviving player, starts the local revive countdown or the other seat's countdown.
        /// </summary>
        private void ShowReduceHeartAni(TableGoFastPlayerInfo trans, GoFastPlayerInfo PlayerInfo, bool isSelf = false)
        {
            GameObject effTip = null;
            var _sequence = DOTween.Sequence();
            float waitTime = 1.5f;
            float lastAniTime = 0.3f;
            if (PlayerInfo.hpDelta > 0)
            {
                _sequence.AppendInterval(waitTime + lastAniTime);
                _sequence.AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice("gofast_hp_up");
                    effTip = Instantiate(_heartBreak, trans.heartPos);
                    effTip.transform.Find("root/zi/GameObject").GetComponent<Text>().text = $"+{PlayerInfo.hpDelta}";
                    var eff = effTip.GetComponent<Animator>();
                    eff.Play("DDZ_biaodekuai_junei_heart_up");

                });
            }
            else if (PlayerInfo.hpDelta == 0)
            {
                trans.SetPlayerEliminated(PlayerInfo.eliminated == 1);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("gofast_hp_low");
                effTip = Instantiate(_heartBreak, trans.heartPos);
                effTip.transform.Find("root/zi/GameObject").GetComponent<Text>().text = $"{PlayerInfo.hpDelta}";
                var eff = effTip.GetComponent<Animator>();
                eff.Play("DDZ_biaodekuai_junei_heart_down");
            }

            // Timing: a loss reaches this callback at 1.5 s, a gain at 3.3 s.
            _sequence.AppendInterval(waitTime);
            _sequence.AppendCallback(() =>
            {
                TweenCallback onDone = () =>
                {
                    Destroy(effTip);
                    if (selectChip.gameObject.activeSelf)
                    {
                        trans.SetHPState(0);
                    }
                    else
                    {
                        trans.SetGoFastHp(PlayerInfo);
                        // A reviving player keeps its current look until the revive result
                        // arrives.
                        if (PlayerInfo.reviving != 1)
                        {
                            trans.SetPlayerEliminated(PlayerInfo.eliminated == 1);
                        }

                    }
                    if (PlayerInfo.reviving == 1)
                    {
                        if (isSelf)
                        {
                            Singleton<GoFastContrlMgr>.Instance.GoFastResurgenceGiftEndTime = Time.realtimeSinceStartup + Singleton<GoFastContrlMgr>.Instance.GoFastMatchReviveInfo.countDown;
                            Singleton<GoFastContrlMgr>.Instance.GoFastEnterRevive();
                        }
                        else
                        {
                            OtherReviving(trans, PlayerInfo);
                        }
                    }
                };
                // With no heart, as when hpDelta is 0, completion runs straight away.
                if (effTip == null)
                {
                    onDone();
                    return;
                }
                effTip.transform.DOScale(0, lastAniTime);
                effTip.transform.DOMove(trans._hpTxt.transform.position, lastAniTime).onComplete = onDone;
            });
        }

        /// <summary>
        /// Another seat still reviving: runs its charging countdown with its timeout and stops the
        /// paying one.
        /// </summary>
        private void OtherReviving(TableGoFastPlayerInfo trans, GoFastPlayerInfo info)
        {
            trans.chongZhiZhongText.Play(info.timeout);
            trans.zhifuZhongText.Stop();
        }

        /// <summary>
        /// Switches a seat from the charging countdown to the paying countdown for time seconds;
        /// for the local seat it instead resets the revive end time and asks the revive window to
        /// refresh its countdown.
        /// </summary>
        private void SetPlayerZhifuzhong(int seatId, int time)
        {
            if (seatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
            {
                rightoperaCom.playerinfo.chongZhiZhongText.Stop();
                rightoperaCom.playerinfo.zhifuZhongText.Play(time);
            }
            else if (seatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
            {
                oppositeoperaCom.playerinfo.chongZhiZhongText.Stop();
                oppositeoperaCom.playerinfo.zhifuZhongText.Play(time);
            }
            else if (seatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
            {
                leftoperaCom.playerinfo.chongZhiZhongText.Stop();
                leftoperaCom.playerinfo.zhifuZhongText.Play(time);
            }
            else if (seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
            {
                //复活成功时候会把自己复活中关闭, 但收到支付返回实际补满时候需要重新回到支付中
                Singleton<GoFastContrlMgr>.Instance.GoFastResurgenceGiftEndTime = time + Time.realtimeSinceStartup;
                EventCenter.Instance.SendEvent(UIEventType.UI_GOFAST_REFRESH_CHARGE_COUNT_DOWN);
            }
        }

        /// <summary>
        /// Flies the remaining hearts of every player with hp above 0 from its head, then opens the
        /// result animation after 0.9 s; players at 0 send nothing.
        /// </summary>
        private void CollectHeart()   //所有玩家心值归零
        {
            foreach (GoFastPlayerInfo info in Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.playerInfos)
            {
                if (info.hp > 0)
                {
                    if (info.seatId == MonoSingleton<GoFastManager>.Instance.oppositeSeatId)
                    {
                        oppositeoperaCom.playerinfo.FlyHeart(info);
                    }
                    else if (info.seatId == MonoSingleton<GoFastManager>.Instance.leftSeatId)
                    {
                        leftoperaCom.playerinfo.FlyHeart(info);
                    }
                    else if (info.seatId == MonoSingleton<GoFastManager>.Instance.rightSeatId)
                    {
                        rightoperaCom.playerinfo.FlyHeart(info);
                    }
                    else if (info.seatId == MonoSingleton<GoFastManager>.Instance.mySeatId)
                    {
                        myoperaCom.playerinfo.FlyHeart(info);
                    }
                }
            }

            var _sequence = DOTween.Sequence();
            _sequence.AppendInterval(0.9f);
            _sequence.AppendCallback(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastResultAni>();
            });
        }

        /// <summary>
        /// In a replay the recorded user id is used, so the replayed player's seat becomes the
        /// local seat.
        /// </summary>
        private int GetRealMyUserId()
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return MonoSingleton<ReplayManager>.Instance.replayUserId;
            }
            return UserData.Instance.userId;
        }
        #endregion
    }
}
