/*
 * Drives the guide table view's visible effects: hint-button card selection, the remaining-pile
 * counter, the wild-card reveal animation, and a pool of bomb and skill effects. OnEnable starts
 * LoadRes, which loads the card prefabs and the effect camera, launches PreLoadAllEffect, and sets
 * isinitfinsh and canNext only at its end. PreLoadAllEffect requests one effect per frame. Each
 * loaded prefab is instantiated hidden under the EffectPool node, has its sorting orders rebased
 * by Set3DeffectLayer, and is stored in bbEffectDict under its path or alias if that key is free.
 * CloseEffect and SetBombStandBy toggle those pooled objects by key and keep playingEffectCount in
 * step with how many they have shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using UniFramework.Event;
using TMPro;
using System;
using DG.Tweening;

namespace DDZ.UI
{
    public partial class GuideUITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// Steps through the hint combinations in tipCard, one per call, selecting the matching
        /// hand cards. With two hints the calls go: hint 0 (tipIndex becomes 1), hint 1 (becomes
        /// 2), then a call that only clears the selection and rewinds tipIndex to 0, then hint 0
        /// again. With an empty tipCard a call just clears the selection.
        /// </summary>
        private void TipCards()
        {
            // Every call starts from an unselected hand, so cards picked by an earlier hint never
            // carry over.
            foreach (var item in mycardslist)
            {
                item.SetSelected(false, true);
            }

            if (tipCard.Count > 0 && tipIndex < tipCard.Count)
            {
                foreach (var card in tipCard[tipIndex])
                {
                    // Each value in the hint claims the first matching card that is visible and
                    // not yet selected. The break stops after one card, so a hint holding the same
                    // value twice, such as two 5s, selects two different cards.
                    for (int i = 0; i < mycardslist.Count; i++)
                    {
                        //有些时候牌组是全0的情况，这种情况牌组上的数据不可信，需要验证一下activeSelf
                        if (mycardslist[i].cardnum == card && mycardslist[i].gameObject.activeSelf && !mycardslist[i].IsSelected())
                        {
                            mycardslist[i].SetSelected(true, true);
                            break;
                        }
                    }
                }

                // Advances only after a hint has been shown, so tipIndex == tipCard.Count means
                // the last hint was just used.
                tipIndex++;
            }
            else if (tipCard.Count > 0 && tipIndex == tipCard.Count)
            {
                // Wraps without selecting anything; the next call shows the first hint.
                tipIndex = 0;
            }
        }

        /// <summary>
        /// Runs each time the table view becomes active. It sets up table-level state, starts asset
        /// loading and opens any pending anchor-matching windows.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            // The component is added only when it is missing, so repeated enables don't stack
            // extra resize handlers.
            if (gameObject.GetComponent<UIViewResize>() == null)
                gameObject.AddComponent<UIViewResize>();

            var BottomRes = transform.GetComponent<RectTransform>().offsetMin;
            // Stretches the bottom bar to the full screen width at a fixed height of 62.
            transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62f);
            bottomCom.tiaofuObj.SetActiveEx(false);
            Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
            SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);

            // Both loaders run as separate coroutines and are not awaited here. LoadRes is what
            // eventually sets isinitfinsh and canNext.
            StartCoroutine(LoadRes());
            StartCoroutine(DDZTableCardEff.Instance.LoadRes());
            ScenesMgr.Instance.closeBlur(false);

            // Hands the hand and fire-effect transforms to the shared card-effect singleton; the
            // third argument is passed as null.
            DDZTableCardEff.Instance.initData(myCardsTran, myCardsFireTran, null);

            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

            TableManager.Instance.CurPlayMode = "gandengyan";

            // Closes the anchor popup before deciding which radar window to open.
            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UISniperAnchorPopView>();
            // The matching radar opens only when a match result with a positive streamerId is
            // present.
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null && Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId > 0)
            {
                DDZUIMgr.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
            }
            if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo != null && Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo.miss)
            {
                DDZUIMgr.Instance.OpenWindow<DDZ.UI.UISniperAnchorRadarView>();
            }
            // Cleared after being read, so the miss radar does not reopen on a later enable unless
            // the manager records a new miss.
            Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
            targetTask?.SetActiveEx(false);
        }

        /// <summary>
        /// Loads the table's assets in sequence. Each yield on CoLoadAsync waits for that load to
        /// finish before the next one starts.
        /// </summary>
        IEnumerator LoadRes()
        {
            yield return null;                          // 添加了时间控制，避免OnEnable和LoadRes在同一帧执行

            // 异步加载UITable资源(预制件）
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject),
                (pref) => _cardPrefab = pref as GameObject);
            // Waits one more frame between the two card prefab loads.
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject),
                (pref) => _cardPrefab_M = pref as GameObject);

            // The effect camera and the post-process object are both parented under the view's
            // Camera child.
            Transform CameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                _effectCameraObj = Instantiate(pref as GameObject, CameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                // A newly created effect camera starts with no effects counted as playing.
                playingEffectCount = 0;
                // Places the effect camera at the UI camera's position so effects render from the
                // same point as the UI.
                _effectCamera.transform.position = DDZUIMgr.Instance.uicamera.transform.position;
            });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                var ss = Instantiate(pref as GameObject, CameraTrans);
            });

            // Started without waiting, so effect preloading overlaps the remaining prefab loads
            // and may still be running after the flags below are set.
            StartCoroutine(PreLoadAllEffect());

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_PREFAB, typeof(GameObject),
              (pref) => _touyouEffectPrefab = pref as GameObject, false);

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(TOU_YOU_DABAICHUI_PREFAB, typeof(GameObject),
             (pref) => _touyouDabaichuiEffectPrefab = pref as GameObject, false);

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(JIE_FENG_PREFAB, typeof(GameObject),
              (pref) => _jiefengEffectPrefab = pref as GameObject, false);

            // Set only after the last prefab load has completed, so code that checks these flags
            // can rely on every load above having returned.
            isinitfinsh = true;
            canNext = true;
        }

        /// <summary>
        /// Caches the card-pile counter and hides it. It must run before ShowCardNum or
        /// CloseCardNum, because both use the cached objects without null checks.
        /// </summary>
        private void InitCardNum()
        {

            cardNumObj = transform.Find("CardPile").gameObject;
            cardNumText = cardNumObj.transform.Find("BlueBack/CardCount").GetComponent<Text>();

            cardNumObj.SetActive(false);
        }

        /// <summary>
        /// Shows the pile counter on first use and writes num as plain text, so a count of 0
        /// appears as "0" rather than hiding the pile.
        /// </summary>
        public void ShowCardNum(int num)
        {
            if (!cardNumObj.activeSelf) cardNumObj.SetActive(true);

            cardNumText.text = num.ToString();
        }

        private void CloseCardNum()
        {
            if (cardNumObj.activeSelf)
                cardNumObj.SetActive(false);
        }

        #region 夺宝相关内容
        /// <summary>
        /// Caches the wild-card reveal nodes. topLaizi stays hidden until ShowTopLaizi runs at the
        /// end of the reveal.
        /// </summary>
        private void InitDuoBao()
        {
            nodeDuobao = transform.Find("nodeDuobao");
            topLaizi = transform.Find("topLaizi");
            topLaiziPoint = topLaizi.Find("point").GetComponent<Image>();

            topLaizi.gameObject.SetActiveEx(false);
            duobaoTitle = transform.Find("nodeDuobao/title");
            duobaoBg = transform.Find("nodeDuobao/bg");
            duobaoTipTxt = transform.Find("nodeDuobao/txtTip");
        }

        /// <summary>
        /// 展示夺宝UI
        /// </summary>
        private void ShowDuoBaoWindow()
        {
            // The reveal runs only when the manager holds exactly three cards; null or any other
            // count leaves the UI untouched.
            if (MonoSingleton<GDYManager_XL>.Instance.duobaoCards == null || MonoSingleton<GDYManager_XL>.Instance.duobaoCards.Count != 3)
            {
                return;
            }
            Transform transCards = nodeDuobao.Find("cards");
            // Every child is reset first, because a previous reveal left them moved onto topLaizi
            // and scaled to zero. Positions are (i - 1) * 170, so three children sit at -170, 0
            // and 170.
            for (int i = 0; i < transCards.childCount; i++)
            {
                Transform item = transCards.GetChild(i);
                // Only the middle card stays visible; the two outer cards are hidden.
                if (i == 0 || i == 2)
                {
                    item.gameObject.SetActive(false);
                }
                item.localPosition = new Vector3((i - 1) * 170f, 0, 0);
                item.localScale = Vector3.one;
            }

            nodeDuobao.gameObject.SetActiveEx(true);
            nodeDuobao.localScale = Vector3.one;
            nodeDuobao.localPosition = Vector3.zero;
            duobaoTitle.gameObject.SetActiveEx(true);
            duobaoBg.gameObject.SetActiveEx(true);
            duobaoTipTxt.gameObject.SetActiveEx(true);
            // Fades the whole node in from fully transparent over 0.1 seconds.
            nodeDuobao.GetComponent<CanvasGroup>().alpha = 0;
            nodeDuobao.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_show");

            for (int i = 0; i < transCards.childCount; i++)
            {
                // Only the middle card flips. It starts face down, with its back shown and its
                // front hidden.
                if (i == 0 || i == 2)
                {
                    continue;
                }
                Transform item = transCards.GetChild(i);
                Transform back = item.Find("Back");
                Transform front = item.Find("Front");
                Image cardNum = front.Find("CardNum").GetComponent<Image>();
                Image cardColor = front.Find("ColorS").GetComponent<Image>();
                back.gameObject.SetActiveEx(true);
                front.gameObject.SetActiveEx(false);

                // The sprite loads asynchronously, so it may arrive before or during the flip.
                SetLaiziCardInfo(MonoSingleton<GDYManager_XL>.Instance.wildCard, cardNum);
                Sequence sequence = DOTween.Sequence();
                // For the middle card i is 1, so the flip waits 0.2 + 1 * 0.5 = 0.7 seconds.
                sequence.AppendInterval(0.2f + i * 0.5f);
                sequence.AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice("duobao_flip");
                });
                // First half of the flip: over 0.2 seconds the card narrows to zero width while
                // its height grows to 1.2.
                sequence.Append(item.DOScaleX(0, 0.2f));
                sequence.Join(item.DOScaleY(1.2f, 0.2f));
                sequence.AppendCallback(() =>
                {
                    // The face is swapped while the card has zero width, so the change can't be
                    // seen. The second half then restores the scale, ending at about 1.1 seconds.
                    back.gameObject.SetActiveEx(false);
                    front.gameObject.SetActiveEx(true);
                });
                sequence.Append(item.DOScaleX(1, 0.2f));
                sequence.Join(item.DOScaleY(1, 0.2f));
            }
            // A separate timeline that starts at the same moment. At 1.5 seconds, after the flip
            // has finished, the banner parts hide and the cards fly to the top indicator.
            Sequence finishSequence = DOTween.Sequence();
            finishSequence.AppendInterval(1.5f);
            finishSequence.AppendCallback(() =>
            {
                duobaoTitle.gameObject.SetActiveEx(false);
                duobaoBg.gameObject.SetActiveEx(false);
                duobaoTipTxt.gameObject.SetActiveEx(false);
                SoundMgr.Instance.PlayVoice("duobao_fly");
                // All children move, including the two hidden ones. Each starts i * 0.05 seconds
                // later and shrinks to zero over 0.5 seconds while it travels to topLaizi.
                for (int i = 0; i < transCards.childCount; i++)
                {
                    Transform item = transCards.GetChild(i);

                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(i * 0.05f);
                    sequence.Append(item.DOMove(topLaizi.position, 0.5f, false));
                    sequence.Join(item.DOScale(new Vector3(0, 0, 0), 0.5f));
                }
            });
            // Waits for the fly-out to end, about 2.0 seconds after the start, before showing the
            // top indicator and refreshing the hand.
            finishSequence.AppendInterval(0.5f);
            finishSequence.AppendCallback(ShowTopLaizi);
            finishSequence.AppendCallback(RefreshHandDuoBao);

        }

        /// <summary>
        /// 设置赖子的牌显示
        /// </summary>
        /// <param name="wildPoint"></param>
        /// <param name="cardNum"></param>
        private void SetLaiziCardInfo(int wildPoint, Image cardNum)
        {
            // Sprite path template; {0} is filled with the index computed below.
            string strBaseRed = "UI/Atlas/table_base/card/" + "red_{0}.png";
            // Maps the point to a sprite index with (point + 12) % 13. Example: 15 gives (15 + 12) % 13
            // = 1, which loads red_1. A multiple of 13 gives 12.
            int pointInt = (wildPoint + 12) % 13;
            string overPointStr = string.Format(strBaseRed, pointInt);

            // The sprite is applied in a callback, and the null check covers an image that no
            // longer exists when the sprite arrives.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(overPointStr, typeof(Sprite), (obj) =>
            {
                if (cardNum != null)
                {
                    cardNum.sprite = obj as Sprite;
                }
            });
        }

        /// <summary>
        /// Last visible step of the reveal: sets and shows the top indicator, then hides the reveal
        /// node whose cards have already flown out.
        /// </summary>
        private void ShowTopLaizi()
        {
            SetLaiziCardInfo(MonoSingleton<GDYManager_XL>.Instance.wildCard, topLaiziPoint);
            topLaizi.gameObject.SetActiveEx(true);
            SoundMgr.Instance.PlayVoice("duobao_over");

            nodeDuobao.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Called from the reveal timeline straight after ShowTopLaizi.
        /// </summary>
        private void RefreshHandDuoBao()
        {
            SetWildTagForMyCards();
        }

        private void HideTopLaizi()
        {
            // Guards against a call made before InitDuoBao has cached topLaizi.
            if (topLaizi != null)
            {
                topLaizi.gameObject.SetActiveEx(false);
            }
        }
        #endregion

        #region 所有特效

        /// <summary>
        /// 预加载所有炸弹和角色技能特效
        /// </summary>
        /// <returns></returns>
        public IEnumerator PreLoadAllEffect()
        {
            // Creates the pool on first use. A pool that already has entries means the effects
            // were preloaded earlier, and the coroutine stops.
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }
            // Entries are only added in load callbacks, so a second run started before any
            // callback has fired would not stop here.
            if (bbEffectDict.Count > 0) yield break;

            effectPoolTrans = transform.Find("EffectPool");
            effectPoolBombStandbyTrans = effectPoolTrans.Find("BombParent");
            effectPoolBombStandbyTransLeft = effectPoolTrans.Find("BombParentLeft");
            effectPoolBombStandbyTransTop = effectPoolTrans.Find("BombParentTop");
            effectPoolBombStandbyTransRight = effectPoolTrans.Find("BombParentRight");
            // Puts the pool's canvas on the Effect sorting layer.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

            // Each request is followed by a one-frame yield, so the load requests are spread
            // across frames.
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

            // The same three standby prefabs are requested again for the left, right and top
            // seats. The alias gives each copy its own key, because a key that is already in
            // bbEffectDict is not added a second time.
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc, "GDYBombStandbyEffect01Left1");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc, "GDYBombStandbyEffect01Left2");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc, "GDYBombStandbyEffect01Left3");
            yield return null;

            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc, "GDYBombStandbyEffect01Right1");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc, "GDYBombStandbyEffect01Right2");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc, "GDYBombStandbyEffect01Right3");
            yield return null;

            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc, "GDYBombStandbyEffect01Top1");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc, "GDYBombStandbyEffect01Top2");
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc, "GDYBombStandbyEffect01Top3");
            yield return null;

            // Explosion and skill effects are parented directly to the pool with no offset and are
            // keyed by their paths.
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
            // GUAN_MEN_PREFAB and QIAO_ZHUO_ZI_PREFAB are each expanded into four seat copies in
            // PreLoadOneEffect's callback.
            PreLoadOneEffect(GUAN_MEN_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(DENG_YAN_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(JUE_SHA_PREFAB, effectPoolTrans);
            yield return null;
        }

        /// <summary>
        /// Instantiates one hidden copy of a loaded prefab under parentTrans, shifts it by offset,
        /// rebases its sorting orders and registers it under path.
        /// </summary>
        private void _initEff(string path, GameObject prefabGo, Transform parentTrans, Vector3 offset = default(Vector3))
        {
            GameObject go = Instantiate(prefabGo, parentTrans);
            if (go == null)
            {
                return;
            }
            go.SetActiveEx(false);
            RectTransform trans = go.GetComponent<RectTransform>();
            if (trans)
            {
                // offset is added to the prefab's own local position rather than replacing it; the
                // default zero vector leaves the position as authored.
                trans.localPosition = trans.localPosition + offset;
            }
            Set3DeffectLayer(go.transform);

            // Only the first instance for a key is registered, so lookups by that key always
            // return the same object.
            if (bbEffectDict != null && !bbEffectDict.ContainsKey(path))
                bbEffectDict.Add(path, go);
        }
        /// <summary>
        /// Requests one effect prefab and pools it once the load completes. When alias is given it
        /// becomes the dictionary key in place of path.
        /// </summary>
        public void PreLoadOneEffect(string path, Transform parentTrans, Vector3 offset = default(Vector3), string alias = null)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, delegate (GameObject go)
            {
                // Drops the result if the load produced nothing or if the pool transform has not
                // been found yet.
                if (go == null || effectPoolTrans == null) return;
                if (alias != null) path = alias;
                // The comparison happens after the alias swap, so an aliased request is never
                // expanded, even when it loads one of these prefabs.
                if (path == GUAN_MEN_PREFAB)
                {
                    // The prefab is instantiated four times, once per seat, and each copy is keyed
                    // by its seat constant instead of by GUAN_MEN_PREFAB.
                    List<string> guanmensList = new List<string>();
                    guanmensList.Add(GUAN_MEN_PREFAB_MY);
                    guanmensList.Add(GUAN_MEN_PREFAB_RIGHT);
                    guanmensList.Add(GUAN_MEN_PREFAB_OPPOSITE);
                    guanmensList.Add(GUAN_MEN_PREFAB_LEFT);
                    foreach (string guanmenPath in guanmensList)
                    {
                        _initEff(guanmenPath, go, parentTrans, offset);
                    }
                }
                else if (path == QIAO_ZHUO_ZI_PREFAB)
                {
                    List<string> qiaozhuoList = new List<string>();
                    qiaozhuoList.Add(QIAO_ZHUO_ZI_PREFAB_MY);
                    qiaozhuoList.Add(QIAO_ZHUO_ZI_PREFAB_RIGHT);
                    qiaozhuoList.Add(QIAO_ZHUO_ZI_PREFAB_OPPOSITE);
                    qiaozhuoList.Add(QIAO_ZHUO_ZI_PREFAB_LEFT);
                    foreach (string guanmenPath in qiaozhuoList)
                    {
                        _initEff(guanmenPath, go, parentTrans, offset);
                    }
                }
                else
                {
                    _initEff(path, go, parentTrans, offset);
                }

            }, false);
        }

        /// <summary>
        ///特效上特效层
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            // Rebases the sorting orders under parent, including inactive children. The lowest
            // order among enabled particle renderers, enabled canvases, enabled mesh renderers and
            // any skinned mesh renderer becomes 0, and enabled ones are then lifted by 10. With
            // orders 5, 7 and 12 the result is 10, 12 and 17.
            Transform[] allChildrenAndSelf = parent.GetComponentsInChildren<Transform>(true);
            // Starting value for the minimum. If no sortable component is found it stays at 10000,
            // and the second pass then changes nothing.
            int minOrder = 10000;
            foreach (Transform child in allChildrenAndSelf)
            {
                if (child.GetComponent<ParticleSystem>() != null)
                {
                    var myRenderer = child.GetComponent<ParticleSystem>().GetComponent<Renderer>();

                    if (myRenderer.enabled == false) continue;
                    int thisOrder = myRenderer.sortingOrder;
                    if (thisOrder < minOrder)
                    {
                        minOrder = thisOrder;
                        continue;
                    }
                }

                if (child.GetComponent<Canvas>() != null && child.GetComponent<Canvas>().enabled == true)
                {
                    var myRenderer = child.GetComponent<Canvas>();
                    int thisOrder = myRenderer.sortingOrder;
                    if (thisOrder < minOrder)
                    {
                        minOrder = thisOrder;
                        continue;
                    }
                }

                if (child.GetComponent<MeshRenderer>() != null && child.GetComponent<MeshRenderer>().enabled == true)
                {
                    var myRenderer = child.GetComponent<MeshRenderer>();
                    int thisOrder = myRenderer.sortingOrder;
                    if (thisOrder < minOrder)
                    {
                        minOrder = thisOrder;
                        continue;
                    }
                }

                if (child.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    var myRenderer = child.GetComponent<SkinnedMeshRenderer>();
                    int thisOrder = myRenderer.sortingOrder;
                    if (thisOrder < minOrder)
                    {
                        minOrder = thisOrder;
                        continue;
                    }
                }
                // Reached only when none of the checks above recorded a new minimum for this
                // child.
                child.gameObject.layer = LayerUI;
            }

            // Second pass: subtracts the minimum so the lowest order becomes 0 while relative
            // order is kept. A particle system whose renderer is disabled falls through to the
            // canvas and mesh checks.
            foreach (Transform child in allChildrenAndSelf)
            {
                if (child.GetComponent<ParticleSystem>() != null)
                {
                    var myRenderer = child.GetComponent<ParticleSystem>().GetComponent<Renderer>();
                    if (myRenderer.enabled == true)
                    {
                        int thisOrder = myRenderer.sortingOrder;
                        myRenderer.sortingOrder = thisOrder - minOrder;
                        continue;
                    }
                }

                if (child.GetComponent<Canvas>() != null && child.GetComponent<Canvas>().enabled == true)
                {
                    var myRenderer = child.GetComponent<Canvas>();
                    int thisOrder = myRenderer.sortingOrder;
                    myRenderer.sortingOrder = thisOrder - minOrder;
                }
                else if (child.GetComponent<MeshRenderer>() != null && child.GetComponent<MeshRenderer>().enabled == true)
                {
                    var myRenderer = child.GetComponent<MeshRenderer>();
                    int thisOrder = myRenderer.sortingOrder;
                    myRenderer.sortingOrder = thisOrder - minOrder;
                }
                else if (child.GetComponent<SkinnedMeshRenderer>() != null && child.GetComponent<SkinnedMeshRenderer>().enabled == true)
                {
                    var myRenderer = child.GetComponent<SkinnedMeshRenderer>();
                    int thisOrder = myRenderer.sortingOrder;
                    myRenderer.sortingOrder = thisOrder - minOrder;
                }
            }

            // Third pass: lifts each enabled renderer, or failing that an enabled canvas, by 10.
            // Renderer here also matches particle and mesh renderers, so each child is lifted at
            // most once.
            foreach (Transform child in allChildrenAndSelf)
            {
                Renderer renderer = child.GetComponent<Renderer>();
                if (renderer != null && renderer.enabled == true)
                {
                    renderer.sortingOrder += 10;
                }
                else
                {
                    Canvas canvas = child.GetComponent<Canvas>();
                    if (canvas != null && canvas.enabled == true)
                    {
                        canvas.sortingOrder += 10;
                    }
                }
            }
        }

        /// <summary>
        /// Hides a pooled effect by key. The count drops only when the object was active, so
        /// closing the same effect twice, or closing an unknown key, leaves playingEffectCount
        /// unchanged.
        /// </summary>
        public void CloseEffect(string name)
        {
            if (bbEffectDict.ContainsKey(name))
            {
                var go = bbEffectDict[name];
                if (go.activeSelf)
                {
                    playingEffectCount--;
                    go.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows or hides a bomb standby effect by key. It acts only when the object's active state
        /// differs from isShow, so repeated calls never skew playingEffectCount.
        /// </summary>
        public void SetBombStandBy(bool isShow,string fxName)
        {
            GameObject obj;
            if (bbEffectDict.TryGetValue(fxName, out obj) && obj.activeSelf != isShow)
            {
                if (isShow)
                {
                    RectTransform trans = obj.GetComponent<RectTransform>();
                    if (trans)
                    {
                        // The position is reapplied on every show. Names listed in
                        // BombLevel1StandbyNames use the level-one standby spot, and all other
                        // names use the shared spot.
                        if (BombLevel1StandbyNames.Contains(fxName))
                        {
                            trans.localPosition = bombLevel1StandbyLoc ;
                        }
                        else
                        {
                            trans.localPosition = bombOthersStandbyLoc ;
                        }
                    }
                    obj.SetActive(isShow);
                    playingEffectCount++;
                }
                else
                {
                    obj.SetActive(isShow);
                    playingEffectCount--;
                }
            }
        }
        #endregion
    }
}
