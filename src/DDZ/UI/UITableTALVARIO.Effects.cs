/*
 * Resets the table for a new match, checks and sends the local player's card play, cycles hint
 * selections, shows the card-pile counter and table score, and pools effect instances in a
 * dictionary keyed by prefab path. OnEnable starts LoadRes, which loads the two card prefabs
 * first, sets the readiness flags, then loads the effect camera and spine objects, and finally
 * starts PreLoadAllEffect. An effect can be used only after its load callback has registered it in
 * bbEffectDict through _initEff. SetBombStandBy, SetBombBoom and CloseEffect look effects up there
 * and raise or lower playingEffectCount whenever they change an effect's active state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableTALVARIO : UITableBaseView
    {
        /// <summary>
        /// Puts every seat back to its starting state for a new match: operation components, heads,
        /// flying pieces, tip/bottom/top panels and scores. It then hides the hand and clears data,
        /// and reopens the radar view when a supei result with a positive streamerId is still held.
        /// </summary>
        private void StartSupei(int enableBaseCardItem)
        {
            ClearWinds();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTALVARIO>();

            myoperaCom.UpdateState(10);
            leftoperaCom.UpdateState(10);
            rightoperaCom.UpdateState(10);
            oppositeoperaCom.UpdateState(10);

            leftPlayerHead.Reset();
            rightPlayerHead.Reset();
            oppositePlayerHead.Reset();
            myPlayerHead.MyHeadReset();

            dizhuMaoFlyCom.Reset();
            dizhuCardFlyCom.Reset();
            SniperEnd();

            tipCom.UpdateState(11);
            bottomCom.UpdateState(11);
            topCom.UpdateState(11);

            myPlayerHead.SetScore(0, false);
            leftPlayerHead.SetScore(0, false);
            oppositePlayerHead.SetScore(0, false);
            rightPlayerHead.SetScore(0, false);

            topCom.fakeTableBuyPanel.ShowPanel(false);

            // Hand card objects are only hidden here, not removed, so mycardslist keeps its
            // entries after the reset.
            for (int i = 0; i < mycardslist.Count; i++)
            {
                mycardslist[i].gameObject.SetActiveEx(false);
            }

            ShowRoomDesc();
            ClearDatas();

            // Same check as in OnEnable, so the radar view also opens when a new match starts
            // while a supei result is still pending.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null
                && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
        }

        /// <summary>
        /// Counts active cards and selected cards, builds a pattern from the selected card numbers
        /// and sends the play only if IsGreater accepts it against the current top cards. On
        /// rejection it shows a tip and deselects every card, so the player starts a new selection.
        /// </summary>
        private void SendCardsHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            int wildCardsSize = 0;
            int myCardsSize = 0;
            List<int> wildSelectCardsList = new List<int>();
            foreach (TALVARIOCardEndgameClickable card in mycardslist) {
                if (card.gameObject.activeSelf) {
                    myCardsSize++;
                    if (card.IsSelected()) {
                        wildSelectCardsList.Add(card.cardnum);
                        if (card.cardPoint == TALVARIOCardAnalyser.WILD_3_POINT) {
                            wildCardsSize++;
                        }
                    }
                }
            }
            // True only when every active card is selected and all of them are WILD_3_POINT.
            // Example: 2 active cards, both WILD_3_POINT and both selected gives 2==2 and 2==2, so
            // true. If one has another point, 2 are selected but only 1 is wild, so false.
            bool isRemainCardsCombine = wildSelectCardsList.Count == wildCardsSize && wildCardsSize == myCardsSize;
            // At the start of a new round there is nothing to beat, so an empty list is used and
            // topCardValue becomes -1 on the next line.
            List<int> topCardsList = MonoSingleton<TALVARIOManager>.Instance.isNewRound ? new List<int>() : MonoSingleton<TALVARIOManager>.Instance.topcards;
            int topCardValue = topCardsList.Count == 0 ? -1 : MonoSingleton<TALVARIOManager>.Instance.topCardPoint;
            var cardPattern = TALVARIOCardAnalyser.GetPattern(wildSelectCardsList, MonoSingleton<TALVARIOManager>.Instance.allWildSet, isRemainCardsCombine);
            if (TALVARIOCardAnalyser.IsGreater(cardPattern, wildSelectCardsList, mycardslist.Count, topCardsList, topCardValue,
                    MonoSingleton<TALVARIOManager>.Instance.allWildSet)) 
            {
                // The play message is sent before the local animation. If myoperaCom is null the
                // message is still sent, but the cards are not moved out.
                TableMsgSender.Instance.SendMsg_PlayCard(wildSelectCardsList, MonoSingleton<RoomMgr>.Instance.curRoomId,
                    MonoSingleton<TALVARIOManager>.Instance.tableInfo.tableId, MonoSingleton<TALVARIOManager>.Instance.mySeatId,
                    MonoSingleton<TALVARIOManager>.Instance.ccrc, 0, null);
                if (myoperaCom != null)
                {
                    myoperaCom.OutCardsFront(wildSelectCardsList, cardPattern, mycardslist, _cardPrefab_M);
                    return;
                } 
            } else 
            {
                // A dedicated tip is shown when the selected pattern and the top card are both
                // CARD_7_POINT; any other rejection gets the generic rule-violation tip.
                if (cardPattern != null && cardPattern.Point == TALVARIOCardAnalyser.CARD_7_POINT && topCardValue == TALVARIOCardAnalyser.CARD_7_POINT) {
                    GameCommon.ShowTips("友情提示：7不能贴牌");
                } else {
                    GameCommon.ShowTips("出牌的牌型不符合规则");
                }
                foreach (TALVARIOCardEndgameClickable card in mycardslist) {
                    card.SetSelected(false, true);
                }
            }
        }

        /// <summary>
        /// Each press clears the selection, hides the fire effect and selects the cards of hint
        /// tipIndex, then moves to the next hint. When tipIndex equals the hint count, that press
        /// only clears the selection and resets to 0. With 2 hints, presses show hint 0, hint 1,
        /// nothing, then hint 0 again.
        /// </summary>
        private void TipCards()
        {
            foreach (TALVARIOCardEndgameClickable card in mycardslist) {
                card.SetSelected(false, true);
            }
            MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();

            if (tipCard.Count > 0 && tipIndex < tipCard.Count)
            {
                // For each value in the hint, only the first active and not yet selected card with
                // that number is picked. A hint such as [5,5] therefore selects two different 5s
                // rather than the same card twice.
                foreach (int value in tipCard[tipIndex]) {
                    for (int i = 0; i < mycardslist.Count; i++) {
                        if (mycardslist[i].cardnum == value && mycardslist[i].gameObject.activeSelf && !mycardslist[i].IsSelected()) {
                            mycardslist[i].SetSelected(true, true);
                            break;
                        }
                    }
                }
                tipIndex++;
            } 
            else
            {
                if (tipCard.Count > 0 && tipIndex == tipCard.Count) {
                    tipIndex = 0;
                }
            }
        }

        /// <summary>
        /// Lays out the view for the current screen, starts both resource-loading coroutines, sets
        /// the play mode and opens the radar windows the SniperAnchorMgr state asks for.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            gameObject.TryAddComponent<UIViewResize>();
            var offsetXmin = this.transform.GetComponent<RectTransform>().offsetMin.x;
            // Aligns tiaofuObj horizontally with this view's left offset, at a fixed height of
            // 145.
            bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(offsetXmin, 145);
            var bottombg = this.transform.Find("BottomBg");
            // The bottom background spans the full screen width at a fixed height of 62.
            bottombg.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table");
            StartCoroutine(LoadRes());
            StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
            MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
            MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
            MonoSingleton<TableManager>.Instance.CurPlayMode = "qiwangwuersan";
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();

            //超決進來牌局，直接打開配圖
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null
                && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            // matchRadarMissInfo is cleared right after this check, so the miss view opens once
            // for a given info object and not again on later enables.
            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null &&
                Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
            }
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
            targetTask?.SetActiveEx(false);
        }

        /// <summary>
        /// Waits a frame before each card prefab load, then sets isinitfinsh and canNext only after
        /// both card loads have been yielded on. The effect camera, post-process object, spine
        /// objects and chu7 animation follow, and the effect pool preload starts last.
        /// </summary>
        private IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref =>
            {
                _cardPrefab = pref as GameObject;
            }));
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref =>
            {
                _cardPrefab_M = pref as GameObject;
            }));

            isinitfinsh = true;
            canNext = true;
            var cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref =>
            {
                // The effect camera is created under the "Camera" child and moved to the UI
                // camera's world position; playingEffectCount is reset to 0 at this point.
                _effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                playingEffectCount = 0;
                _effectCamera.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            }));

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref =>
            {
                Instantiate(pref as GameObject, cameraTrans);
            }));

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/table_talvario_spine/ddz_qiwangtie_dizhu_spine.prefab", typeof(GameObject), (pref =>
            {
                // Each spine prefab is instantiated under this view, and its "ske" child is kept
                // and hidden until it is played.
                var go = Instantiate(pref as GameObject, transform);
                tieDizhuSpine = go.transform.Find("ske").GetComponent<SkeletonGraphic>();
                tieDizhuSpine.gameObject.SetActiveEx(false);
            }));

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/table_talvario_spine/ddz_qiwangtie_konglong_spine.prefab", typeof(GameObject), (pref =>
            {
                var go = Instantiate(pref as GameObject, transform);
                tieKongLongSpine = go.transform.Find("ske").GetComponent<SkeletonGraphic>();
                tieKongLongSpine.gameObject.SetActiveEx(false);
            }));

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/DDZ_qiwangtie_chu7/DDZ_qiwangtie_chu7.prefab", typeof(GameObject), (pref =>
            {
                chu7_anim = Instantiate(pref as GameObject, transform);
                chu7_anim.SetActiveEx(false);
            }));

            StartCoroutine(PreLoadAllEffect());
        }

        /// <summary>
        /// Caches the CardPile text and score objects; it must run before ShowCardNum, CloseCardNum
        /// or SetTableScore, which dereference these fields. The pile and the fire and lightning
        /// tiers start hidden, while scoreEff and scoreLightningCollect are left as they are.
        /// </summary>
        private void InitCardNum()
        {
            cardNumObj = this.transform.Find("CardPile").gameObject;
            cardNumText = cardNumObj.transform.Find("BlueBack/CardCount").GetComponent<Text>();
            cardNumObj.SetActive(false);

            scoreText = cardNumObj.transform.Find("ScoreRoot/scoreTxt").GetComponent<Text>();
            highScore = cardNumObj.transform.Find("ScoreRoot/highScore").gameObject;
            scoreEff = cardNumObj.transform.Find("ScoreRoot/_collectEffect1_GameObject").gameObject;
            scoreHuoyan = cardNumObj.transform.Find("ScoreRoot/DDZ_XL_ShouPai_HuoYan").gameObject;
            scoreLightningLow = cardNumObj.transform.Find("ScoreRoot/TALVARIO_Lightning_Low").gameObject;
            scoreLightningHigh = cardNumObj.transform.Find("ScoreRoot/TALVARIO_Lightning_High").gameObject;
            scoreLightningCollect = cardNumObj.transform.Find("ScoreRoot/TALVARIO_Lightning_Collect").gameObject;
            scoreHuoyan.SetActiveEx(false);
            scoreLightningLow.SetActiveEx(false);
            scoreLightningHigh.SetActiveEx(false);
        }

        /// <summary>
        /// Activates the pile on first use and then only rewrites the count text.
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

        /// <summary>
        /// A positive addScore is added onto curTableScore and the score argument is ignored;
        /// otherwise curTableScore is replaced by score. Example: curTableScore 40 with addScore 20
        /// gives 60.
        /// </summary>
        public void SetTableScore(long score, bool showScoreEff = false, int addScore = 0)
        {
            if (addScore == -1) //-1说明是重载取不到加的数值，不刷新
            {
                return;
            }
            if (addScore > 0)
            {
                curTableScore += addScore;
                scoreText.text = GameCommon.ConvertLongNum2DisplayStr(curTableScore);
            }
            else
            {
                curTableScore = score;
                scoreText.text = GameCommon.ConvertLongNum2DisplayStr(score);
            }
            if (showScoreEff)
            {
                // Scales the text to 1.5 over 0.1s, then after a 0.1s interval scales it back to 1
                // over another 0.1s.
                scoreText.transform.DOScale(Vector3.one * 1.5f, 0.1f);
                var seq = DOTween.Sequence();
                seq.AppendInterval(0.1f);
                seq.AppendCallback(() =>
                {
                    scoreText.transform.DOScale(1.0f, 0.1f);
                });
            }
            //底分不为1时增强表现
            if (score != 1)
            {
                scoreLightningCollect.SetActiveEx(true);
                GameCommon.DelayExecute(1.5f, obj => { scoreLightningCollect.SetActiveEx(false); });
            }
            // The tiers are exclusive: 1000 and above shows fire, highScore and the frame effect;
            // 100 to 999 shows high lightning; 1 to 99 shows low lightning; 0 or below shows none
            // of them.
            scoreHuoyan.SetActiveEx(curTableScore >= 1000);
            highScore.SetActiveEx(curTableScore >= 1000);
            scoreLightningLow.SetActiveEx(curTableScore < 100 && curTableScore >= 1);
            scoreLightningHigh.SetActiveEx(curTableScore < 1000 && curTableScore >= 100);

            if (curTableScore >= 1000)
            {
                ShowFirebiankuangEffect();
            }
            else
            {
                CloseEffect(FIRE_BIANKUANG_EFFECT);
            }
        }

        /// <summary>
        /// Requests each effect prefab one frame apart. Each PreLoadOneEffect call only starts a
        /// load; the instance is registered later in its callback.
        /// </summary>
        public IEnumerator PreLoadAllEffect(Action callback = null)
        {
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }
            // Once any effect has been registered, the coroutine exits without reloading and
            // without invoking callback.
            if (bbEffectDict.Count > 0)
            {
                yield break;
            }

            effectPoolTrans = transform.Find("EffectPool");

            effectPoolBombStandbyTrans = effectPoolTrans.Find("BombParent");
            effectPoolBombStandbyTransLeft = effectPoolTrans.Find("BombParentLeft");
            effectPoolBombStandbyTransTop = effectPoolTrans.Find("BombParentTop");
            effectPoolBombStandbyTransRight = effectPoolTrans.Find("BombParentRight");
            // Effects under the pool render on the "Effect" sorting layer.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

            yield return null;
            //确保出完牌在播，所以要第一个加载完成
            PreLoadOneEffect("DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;

            PreLoadOneEffect("DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;

            PreLoadOneEffect("DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;

            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
            yield return null;

            // A zero offset leaves the instance at the prefab's own local position.
            PreLoadOneEffect("DDZ_cltx_3xingzha/DDZ_cltx_3xingzha.prefab", effectPoolTrans, new Vector3());
            yield return null;

            PreLoadOneEffect("DDZ_cltx_wangzha/DDZ_cltx_wangzha.prefab", effectPoolTrans, new Vector3());
            yield return null;

            PreLoadOneEffect("DDZ_cltx_4xingzha/DDZ_cltx_4xingzha.prefab", effectPoolTrans, new Vector3());
            yield return null;

            PreLoadOneEffect("DDZ_cltx_xingjian/DDZ_7wangtieitietie_Xingjian_boom_3D.prefab", effectPoolTrans, new Vector3());
            yield return null;

            // This path is expanded into four instances under alias keys inside PreLoadOneEffect.
            PreLoadOneEffect(QIAO_ZHUO_ZI_PREFAB, effectPoolTrans, new Vector3());
            yield return null;

            PreLoadOneEffect(SHOU_CHU_PREFAB, effectPoolTrans, new Vector3());
            yield return null;

            PreLoadOneEffect(JUE_SHA_PREFAB, effectPoolTrans, new Vector3());
            yield return null;

            PreLoadOneEffect(FIRE_BIANKUANG_EFFECT, effectPoolTrans, new Vector3());
            yield return null;

            PreLoadOneEffect(CITIE_EFFECT, effectPoolTrans, new Vector3());
            yield return null;
            callback?.Invoke();
        }

        /// <summary>
        /// Instantiates a hidden copy under parentTrans and adds offset to its local position if it
        /// has a RectTransform. It then normalises sort orders and registers the copy under path.
        /// Dictionary.Add throws on a duplicate key, so each path can be registered only once.
        /// </summary>
        private void _initEff(string path, GameObject prefabGo, Transform parentTrans,
            Vector3 offset = default)
        {
            var eff = GameObject.Instantiate(prefabGo, parentTrans);
            if (eff == null) { return; }
            eff.SetActiveEx(false);
            var rectTran = eff.GetComponent<RectTransform>();
            if (rectTran)
            {
                rectTran.localPosition += offset;
            }
            Set3DeffectLayer(eff.transform, path);
            bbEffectDict?.Add(path, eff);
        }

        public void PreLoadOneEffect(string path, Transform parentTrans, Vector3 offset = default, string alias = null)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                // A load that returns nothing, or that finishes after the effect pool transform is
                // gone, is dropped.
                if (go == null || effectPoolTrans == null) { return; }

                if (alias != null)
                {
                    path = alias;
                    return;
                }
                else
                {
                    // One loaded prefab is instantiated four times, once for each of the MY,
                    // RIGHT, OPPOSITE and LEFT keys; the base path itself is not registered.
                    if (path == QIAO_ZHUO_ZI_PREFAB)
                    {
                        List<string> aliasPathList = new List<string>();
                        aliasPathList.Add(QIAO_ZHUO_ZI_PREFAB_MY);
                        aliasPathList.Add(QIAO_ZHUO_ZI_PREFAB_RIGHT);
                        aliasPathList.Add(QIAO_ZHUO_ZI_PREFAB_OPPOSITE);
                        aliasPathList.Add(QIAO_ZHUO_ZI_PREFAB_LEFT);
                        foreach (var item in aliasPathList)
                        {
                            _initEff(item, go, parentTrans, offset);
                        }
                        return;
                    }
                }

                _initEff(path, go, parentTrans, offset);
            });
        }

        /// <summary>
        /// Works in three passes. The first finds the lowest sortingOrder among enabled particle
        /// renderers, canvases, mesh and skinned mesh renderers, starting from 10000, and moves
        /// visited transforms to LayerUI unless path is one of the four listed prefabs. The second
        /// subtracts that minimum, and the third adds 10.
        /// </summary>
        public void Set3DeffectLayer(Transform parent, string path)
        {
            Transform[] trans = parent.GetComponentsInChildren<Transform>(true);
            int sortOrder = 10000;

            foreach (var transform in trans)
            {
                ParticleSystem particle = transform.GetComponent<ParticleSystem>();

                if (particle != null)
                {
                    Renderer render = particle.GetComponent<Renderer>();
                    // A disabled particle renderer is skipped completely in this pass, including
                    // the layer change.
                    if (!render.enabled) continue;
                    int sort = render.sortingOrder;

                    if (sort < sortOrder)
                    {
                        sortOrder = sort;
                        continue;
                    }
                }

                Canvas canvas = transform.GetComponent<Canvas>();

                if (canvas != null && canvas.enabled)
                {
                    int sort = canvas.sortingOrder;

                    if (sort < sortOrder)
                    {
                        sortOrder = sort;
                        continue;
                    }
                }

                MeshRenderer mr = transform.GetComponent<MeshRenderer>();

                if (mr != null && mr.enabled)
                {
                    int sort = mr.sortingOrder;

                    if (sort < sortOrder)
                    {
                        sortOrder = sort;
                        continue;
                    }
                }
                SkinnedMeshRenderer renderer = transform.GetComponent<SkinnedMeshRenderer>();

                if (renderer != null)
                {
                    int sort = renderer.sortingOrder;

                    if (sort < sortOrder)
                    {
                        sortOrder = sort;
                        continue;
                    }
                }
                //把所有3D效果图层设置到UI图层
                if (path != "DDZ_cltx_3xingzha/DDZ_cltx_3xingzha.prefab"
                    && path != "DDZ_cltx_4xingzha/DDZ_cltx_4xingzha.prefab"
                    && path != "DDZ_cltx_wangzha/DDZ_cltx_wangzha.prefab"
                    && path != "DDZ_cltx_xingjian/DDZ_7wangtieitietie_Xingjian_boom_3D.prefab")
                {
                    transform.gameObject.layer = LayerUI;
                }


            }

            // Subtracting the minimum keeps the gaps between orders. Example: 5, 8 and 12 become
            // 0, 3 and 7. If no enabled component was found, the minimum stays 10000 and that is
            // what gets subtracted.
            foreach (var transform in trans)
            {
                ParticleSystem particle = transform.GetComponent<ParticleSystem>();

                if (particle != null)
                {
                    Renderer render = particle.GetComponent<Renderer>();
                    if (render.enabled)
                    {
                        int sort = render.sortingOrder;
                        render.sortingOrder = sort - sortOrder;
                        continue;
                    }
                }

                Canvas canvas = transform.GetComponent<Canvas>();

                if (canvas != null && canvas.enabled)
                {
                    int sort = canvas.sortingOrder;
                    canvas.sortingOrder = sort - sortOrder;
                    continue;
                }

                MeshRenderer mr = transform.GetComponent<MeshRenderer>();

                if (mr != null && mr.enabled)
                {
                    int sort = mr.sortingOrder;
                    mr.sortingOrder = sort - sortOrder;
                    continue;
                }
                SkinnedMeshRenderer renderer = transform.GetComponent<SkinnedMeshRenderer>();

                if (renderer != null && renderer.enabled)
                {
                    int sort = renderer.sortingOrder;
                    renderer.sortingOrder = sort - sortOrder;
                    continue;
                }

            }


            // Particle renderers are Renderers too, so this pass covers them. Continuing the
            // example, 0, 3 and 7 end as 10, 13 and 17.
            foreach (var transform in trans)
            {
                Renderer renderer = transform.GetComponent<Renderer>();

                if (renderer != null && renderer.enabled)
                {
                    renderer.sortingOrder += 10;
                    continue;
                }

                Canvas canvas = transform.GetComponent<Canvas>();

                if (canvas != null && canvas.enabled)
                {
                    canvas.sortingOrder += 10;
                    continue;
                }

            }
        }

        /// <summary>
        /// The counter is lowered only when the effect was active, so closing an already hidden
        /// effect does not drive playingEffectCount down twice.
        /// </summary>
        public void CloseEffect(string name)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject eff = bbEffectDict[name];
                if (eff.activeSelf)
                {
                    playingEffectCount--;
                    eff.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Acts only when the requested state differs from the current one, keeping
        /// playingEffectCount to one increment per show and one decrement per hide. Names in
        /// BombLevel1StandbyNames go to bombLevel1StandbyLoc and all other names to
        /// bombOthersStandbyLoc.
        /// </summary>
        public void SetBombStandBy(bool isShow, string fxName)
        {
            GameObject eff;
            if (bbEffectDict.TryGetValue(fxName, out eff))
            {
                if (eff.activeSelf != isShow)
                {
                    if (isShow)
                    {
                        RectTransform rectTran = eff.GetComponent<RectTransform>();
                        if (rectTran)
                        {
                            if (BombLevel1StandbyNames.Contains(fxName))
                            {
                                rectTran.localPosition = bombLevel1StandbyLoc;
                            }
                            else
                            {
                                rectTran.localPosition = bombOthersStandbyLoc;
                            }
                        }
                        eff.SetActive(isShow);
                        playingEffectCount++;
                    }
                    else
                    {
                        eff.SetActive(isShow);
                        playingEffectCount--;
                    }
                }
            }
        }

        /// <summary>
        /// If needFly is set and the use effect exists, the coroutine plays its end state, waits
        /// flyTime and hides it. It then starts ShatterCards, whether or not the fly phase ran, and
        /// shows the boom effect for boomTime.
        /// </summary>
        public IEnumerator SetBombBoom(string fxNameUse, string fxNameBoom, Transform flyStartParent, Vector3 flyStartLocalPos, bool needFly,
                float flyTime, bool isMe, Transform boomParent, Vector3 boomLocalPos   , float boomTime)
        {
            //飞出炸弹特效
            if (needFly && bbEffectDict.TryGetValue(fxNameUse, out var eff))
            {
                var tran = eff.transform;
                // The counter is raised only when the effect is activated here. If SetBombStandBy
                // already showed it, its increment is the one balanced by the decrement below.
                if (!eff.activeSelf)
                {
                    playingEffectCount++;
                    eff.SetActive(true);
                }

                var animator = eff.GetComponent<Animator>();
                animator.Play("DDZ_qiwangtie_konglong_yaokongqi_use_end");
                yield return new WaitForSeconds(flyTime);
                eff.SetActive(false);
                var temp = tran.position;
                tran.position = temp;
                playingEffectCount--;
            }
            StartCoroutine(ShatterCards());

            //爆炸特效
            if (bbEffectDict.TryGetValue(fxNameBoom, out var objBoom))
            {
                var tran = objBoom.transform;
                // SetParent keeps world position by default, so the local position is set in
                // boomParent's space. Moving the effect back to the pool keeps that world spot
                // while the pool stays its parent.
                tran.SetParent(boomParent);
                tran.localPosition = boomLocalPos;
                tran.SetParent(effectPoolTrans);
                playingEffectCount++;
                objBoom.SetActive(true);
                yield return new WaitForSeconds(boomTime);
                objBoom.SetActive(false);
                playingEffectCount--;
            }
        }


    }
}
