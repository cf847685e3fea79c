/*
 * Loads card prefabs and table effects, then runs the remaining-card counter, the wild card reveal
 * animation and a pool of pre-made effects for the card table view. LoadRes loads the two card
 * prefabs, sets the ready flags, adds an effect camera and a post-process object, and then starts
 * PreLoadAllEffect. That coroutine requests one effect per frame through PreLoadOneEffect.
 * _initEff turns each loaded prefab into a hidden copy under a pool parent, Set3DeffectLayer
 * re-sorts it, and bbEffectDict stores it under its path or alias. CloseEffect, SetBombStandBy and
 * SetBombBoom look copies up by those keys, show or hide them, and raise or lower
 * playingEffectCount to match.
 */
using DDZ;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    /// <summary>
    /// 干瞪眼游戏房界面类。
    /// </summary>
    public partial class GuideUITableGDY : UITableBaseView
    {
        #region 资源加载
        /// <summary>
        /// Each CoLoadAsync is awaited, so the prefab fields are filled in order, and the null
        /// yields spread the work over frames. isinitfinsh and canNext become true right after the
        /// two card prefabs load, before the effect camera and the effect pool are loaded.
        /// </summary>
        IEnumerator LoadRes()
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
            isinitfinsh = true;
            canNext = true;

            //大结算特效
            Transform cameraTrans = transform.Find("Camera");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                _effectCameraObj = GameObject.Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                // playingEffectCount is reset when the effect camera is created, so counting of
                // shown effects starts from zero for this view.
                playingEffectCount = 0;
                // Puts the effect camera at the UI camera's world position so both cameras view
                // from the same point.
                _effectCamera.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                GameObject.Instantiate(pref as GameObject, cameraTrans);
            });
            // Started as its own coroutine, so LoadRes finishes without waiting for the effect
            // pool to fill.
            StartCoroutine(PreLoadAllEffect());
        }
        #endregion

        #region 剩余牌数量
        /// <summary>
        /// Must run before ShowCardNum or CloseCardNum, which use cardNumObj and cardNumText
        /// without null checks; the pile starts hidden.
        /// </summary>
        void InitCardNum()
        {
            cardNumObj = transform.Find("CardPile").gameObject;
            cardNumText = cardNumObj.transform.Find("BlueBack/CardCount").GetComponent<Text>();
            cardNumObj.SetActive(false);
        }

        /// <summary>
        /// Shows the pile on first use and writes the count; a count of 0 still shows the pile with
        /// the text "0".
        /// </summary>
        public void ShowCardNum(int num)
        {
            if (!cardNumObj.activeSelf)
            {
                cardNumObj.SetActive(true);
            }
            cardNumText.text = num.ToString();
        }

        void CloseCardNum()
        {
            if (cardNumObj.activeSelf)
            {
                cardNumObj.SetActive(false);
            }
        }

        #endregion

        #region 夺宝UI相关

        /// <summary>
        /// Caches the reveal nodes used by ShowDuoBaoWindow and ShowTopLaizi; topLaizi stays hidden
        /// until a reveal ends.
        /// </summary>
        void InitDuoBao()
        {
            nodeDuobao = transform.Find("nodeDuobao");  // 夺宝节点
            topLaizi = transform.Find("topLaizi");  // 顶部赖子节点
            topLaiziPoint = topLaizi.Find("point").GetComponent<Image>();  // 顶部赖子点数
            topLaizi.gameObject.SetActiveEx(false);
            duobaoTitle = transform.Find("nodeDuobao/title");  // 夺宝标题
            duobaoBg = transform.Find("nodeDuobao/bg");  // 夺宝背景
            duobaoTipTxt = transform.Find("nodeDuobao/txtTip");  // 夺宝提示文本
        }

        /// <summary>
        /// 显示夺宝窗口
        /// 把手中的最后3张牌移动到topLaizi节点位置，并显示点数
        /// </summary>
        void ShowDuoBaoWindow()
        {
            // Runs only with exactly three reveal cards; null, empty or any other count leaves the
            // window closed.
            if (MonoSingleton<GDYManager>.Instance.duobaoCards == null || MonoSingleton<GDYManager>.Instance.duobaoCards.Count != 3)
            {
                return;
            }

            Transform transCards = nodeDuobao.Find("cards");
            // Every slot is reset first because an earlier reveal flew the cards to topLaizi and
            // shrank them to zero. With three children the x offsets are (i - 1) * 170, giving
            // -170, 0 and 170. Slots 0 and 2 are hidden, so only the middle card is seen.
            for (int i = 0; i < transCards.childCount; i++)
            {
                Transform card = transCards.GetChild(i);
                if (i == 0 || i == 2)
                {
                    card.gameObject.SetActive(false);
                }
                card.localPosition = new Vector3((i - 1) * 170, 0, 0);
                card.localScale = Vector3.one;
            }

            nodeDuobao.gameObject.SetActiveEx(true);
            nodeDuobao.localScale = Vector3.one;
            nodeDuobao.localPosition = Vector3.zero;
            duobaoTitle.gameObject.SetActiveEx(true);
            duobaoBg.gameObject.SetActiveEx(true);
            duobaoTipTxt.gameObject.SetActiveEx(true);

            // 渐现
            nodeDuobao.GetComponent<CanvasGroup>().alpha = 0;
            nodeDuobao.GetComponent<CanvasGroup>().DOFade(1, 0.1f);

            // 播放音效
            SoundMgr.Instance.PlayVoice("duobao_show");
            // Only the middle slot is flipped. For i = 1 the flip starts at 0.2 + 1 * 0.5 = 0.7 s.
            // It squeezes X to 0 while Y grows to 1.2 over 0.2 s, swaps back for front at the
            // edge-on moment, then returns to scale 1 over another 0.2 s, ending at 1.1 s.
            for (int i = 0; i < transCards.childCount; i++)
            {
                if (i == 0 || i == 2)
                {
                    continue;
                }
                Transform card = transCards.GetChild(i);
                Transform back = card.Find("Back");
                Transform front = card.Find("Front");

                Image cardNum = front.Find("CardNum").GetComponent<Image>();
                Image cardColor = front.Find("ColorS").GetComponent<Image>();
                back.gameObject.SetActiveEx(true);
                front.gameObject.SetActiveEx(false);

                // Every flipped card gets the same sprite, taken from the current wild card point.
                SetLaiziCardInfo(MonoSingleton<GDYManager>.Instance.wildCard, cardNum);

                Sequence scaleSequence = DOTween.Sequence();
                scaleSequence.AppendInterval(0.2f + i * 0.5f);
                scaleSequence.AppendCallback(() => { SoundMgr.Instance.PlayVoice("duobao_flip"); });
                scaleSequence.Append(card.DOScaleX(0, 0.2f));
                scaleSequence.Join(card.DOScaleY(1.2f, 0.2f));
                scaleSequence.AppendCallback(() =>
                {
                    back.gameObject.SetActiveEx(false);
                    front.gameObject.SetActiveEx(true);
                });
                scaleSequence.Append(card.DOScaleX(1, 0.2f));
                scaleSequence.Join(card.DOScaleY(1, 0.2f));
            }
            // This timeline runs alongside the flip. At 1.5 s it hides the title, background and
            // tip, then flies every slot, hidden ones included, to topLaizi's world position. Each
            // slot shrinks to zero over 0.5 s and starts 0.05 s after the one before. After a
            // further 0.5 s, at 2.0 s, the top wild card is shown and the hand is refreshed.
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1.5f);
            seq.AppendCallback(() =>
            {
                duobaoTitle.gameObject.SetActiveEx(false);
                duobaoBg.gameObject.SetActiveEx(false);
                duobaoTipTxt.gameObject.SetActiveEx(false);
                // 播放音效
                SoundMgr.Instance.PlayVoice("duobao_fly");
                for (int i = 0; i < transCards.childCount; i++)
                {
                    Transform card = transCards.GetChild(i);
                    Sequence mySequence = DOTween.Sequence();
                    mySequence.AppendInterval(i * 0.05f);
                    mySequence.Append(card.DOMove(topLaizi.position, 0.5f));
                    mySequence.Join(card.DOScale(new Vector3(0, 0, 0), 0.5f));
                }
            });
            seq.AppendInterval(0.5f);
            seq.AppendCallback(ShowTopLaizi);
            seq.AppendCallback(RefreshHandDuoBao);
        }

        /// <summary>
        /// Loads the point sprite for a wild card. The index is (wildPoint - 1) % 13, so 14 gives
        /// red_0 and 13 gives red_12. The sprite is set only if the Image still exists when the
        /// load ends.
        /// </summary>
        void SetLaiziCardInfo(int wildPoint, Image cardNum)
        {
            string path = "UI/Atlas/table_base/card/" + "red_{0}.png";

            int wildRank = (wildPoint - 1) % 13;

            string pathName = string.Format(path, wildRank.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(pathName, typeof(Sprite), (obj) =>
            {
                if (cardNum != null)
                    cardNum.sprite = obj as Sprite;
            }, false);
        }

        /// <summary>
        /// Runs at the end of the reveal. The top badge gets the same point sprite as the flipped
        /// card and becomes visible, and the reveal node is hidden.
        /// </summary>
        void ShowTopLaizi()
        {
            SetLaiziCardInfo(MonoSingleton<GDYManager>.Instance.wildCard, topLaiziPoint);
            topLaizi.gameObject.SetActiveEx(true);
            // 播放音效
            SoundMgr.Instance.PlayVoice("duobao_over");
            nodeDuobao.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Appended to the reveal timeline as a callback right after ShowTopLaizi, so the hand's
        /// wild tags are set once the top badge is showing.
        /// </summary>
        void RefreshHandDuoBao()
        {
            SetWildTagForMyCards();
        }

        /// <summary>
        /// Null-checked, so it can be called before InitDuoBao has cached topLaizi.
        /// </summary>
        void HideTopLaizi()
        {
            if (topLaizi != null)
            {
                topLaizi.gameObject.SetActiveEx(false);
            }
        }

        #endregion

        #region 特效池
        #region 特效载入
        /// <summary>
        /// Fills bbEffectDict once: if it already has entries the coroutine returns and a later
        /// call adds nothing. Each PreLoadOneEffect only starts an asynchronous load. The yield
        /// between calls spreads the requests over frames, and instances appear as their loads
        /// complete.
        /// </summary>
        public IEnumerator PreLoadAllEffect()
        {
            if (null == bbEffectDict)
            {
                bbEffectDict = new Dictionary<string, GameObject>();
            }
            if (bbEffectDict.Count > 0)
            {
                yield break;
            }

            // Standby effects without an alias go under BombParent, the side copies go under
            // BombParentLeft, BombParentRight and BombParentTop, and boom and result effects sit
            // directly under EffectPool.
            effectPoolTrans = transform.Find("EffectPool");
            effectPoolBombStandbyTrans = effectPoolTrans.Find("BombParent");

            effectPoolBombStandbyTransLeft = effectPoolTrans.Find("BombParentLeft");
            effectPoolBombStandbyTransTop = effectPoolTrans.Find("BombParentTop");
            effectPoolBombStandbyTransRight = effectPoolTrans.Find("BombParentRight");

            // The pool canvas is put on the "Effect" sorting layer, so pooled effects draw on that
            // layer.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

            // Standby effects of the first group are offset by bombLevel1StandbyLoc and the rest
            // by bombOthersStandbyLoc; SetBombStandBy applies the same split by name when it shows
            // them.
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTrans, bombLevel1StandbyLoc);//一级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTrans, bombLevel1StandbyLoc);//一级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTrans, bombLevel1StandbyLoc);//一级炸弹3
            yield return null;

            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);//二级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);//二级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);//二级炸弹3
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);//三级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);//三级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);//三级炸弹3
            yield return null;

            //左
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc, "GDYBombStandbyEffect01Left1");//一级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc, "GDYBombStandbyEffect01Left2");//一级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransLeft, bombOthersStandbyLoc, "GDYBombStandbyEffect01Left3");//一级炸弹3
            yield return null;
            //右
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc, "GDYBombStandbyEffect01Right1");//一级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc, "GDYBombStandbyEffect01Right2");//一级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransRight, bombOthersStandbyLoc, "GDYBombStandbyEffect01Right3");//一级炸弹3
            yield return null;
            //上
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc, "GDYBombStandbyEffect01Top1");//一级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc, "GDYBombStandbyEffect01Top2");//一级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab", effectPoolBombStandbyTransTop, bombOthersStandbyLoc, "GDYBombStandbyEffect01Top3");//一级炸弹3
            yield return null;

            // Boom effects get a zero offset here; SetBombBoom places them when they play.
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_boom.prefab", effectPoolTrans, default);//一级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_boom.prefab", effectPoolTrans, default);//一级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_boom.prefab", effectPoolTrans, default);//一级炸弹3
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlianzha_02_01_zhishengji.prefab", effectPoolTrans, default);//二级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_02_02_boom.prefab", effectPoolTrans, default);//二级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidie.prefab", effectPoolTrans, default);//二级炸弹3
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_boom.prefab", effectPoolTrans, default);//三级炸弹1
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_boom.prefab", effectPoolTrans, default);//三级炸弹2
            yield return null;
            PreLoadOneEffect("DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_boom.prefab", effectPoolTrans, default);//三级炸弹3
            yield return null;
            // These five are keyed by their constants; PreLoadOneEffect expands the GUAN_MEN and
            // QIAO_ZHUO_ZI prefabs into four seat instances each.
            PreLoadOneEffect(SHANG_LOU_PREFAB, effectPoolTrans, default);
            yield return null;
            PreLoadOneEffect(QIAO_ZHUO_ZI_PREFAB, effectPoolTrans, default);
            yield return null;
            PreLoadOneEffect(GUAN_MEN_PREFAB, effectPoolTrans, default);
            yield return null;
            PreLoadOneEffect(DENG_YAN_PREFAB, effectPoolTrans, default);
            yield return null;
            PreLoadOneEffect(JUE_SHA_PREFAB, effectPoolTrans, default);
            yield return null;
        }


        /// <summary>
        /// Creates one hidden copy of a loaded prefab under parentTrans, shifts it by offset when
        /// it has a RectTransform, re-sorts its renderers and registers it under path. path must be
        /// new to bbEffectDict, because Dictionary.Add throws on a duplicate key. Each call makes a
        /// new copy, so one prefab can back several keys.
        /// </summary>
        void _initEff(string path, GameObject prefabGo, Transform parentTrans, Vector3 offset = default(Vector3))
        {
            GameObject go = Instantiate(prefabGo, parentTrans);
            if (go == null)
            {
                return;
            }
            go.SetActiveEx(false);

            RectTransform rect = go.GetComponent<RectTransform>();
            if (rect)
            {
                rect.localPosition += offset;
            }

            Set3DeffectLayer(go.transform);
            if (bbEffectDict != null)
                bbEffectDict.Add(path, go);
        }

        /// <param name="alias">alias化名，比如path都是dengyan的，alias就可以是其他的名称</param>
        public void PreLoadOneEffect(string path, Transform parentTrans, Vector3 offset = default(Vector3), string alias = null)
        {
            // The load is asynchronous, so nothing is registered until the callback runs. The
            // callback drops the result when the prefab is null or effectPoolTrans is null.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go == null || effectPoolTrans == null)
                {
                    return;
                }

                // The alias replaces path both as the dictionary key and as the value the prefab
                // comparisons below test.
                if (alias != null)
                {
                    path = alias;
                }

                // One loaded prefab becomes four instances, one for each seat key (my, right,
                // opposite, left), so each seat key has its own copy.
                if (path == GUAN_MEN_PREFAB)
                {
                    List<string> keys = new List<string>();
                    keys.Add(GUAN_MEN_PREFAB_MY);
                    keys.Add(GUAN_MEN_PREFAB_RIGHT);
                    keys.Add(GUAN_MEN_PREFAB_OPPOSITE);
                    keys.Add(GUAN_MEN_PREFAB_LEFT);


                    keys.ForEach(key =>
                    {
                        _initEff(key, go, parentTrans, offset);
                    });
                }
                else if (path == QIAO_ZHUO_ZI_PREFAB)
                {
                    List<string> keys = new List<string>();
                    keys.Add(QIAO_ZHUO_ZI_PREFAB_MY);
                    keys.Add(QIAO_ZHUO_ZI_PREFAB_RIGHT);
                    keys.Add(QIAO_ZHUO_ZI_PREFAB_OPPOSITE);
                    keys.Add(QIAO_ZHUO_ZI_PREFAB_LEFT);


                    keys.ForEach(key =>
                    {
                        _initEff(key, go, parentTrans, offset);
                    });
                }
                else
                {
                    _initEff(path, go, parentTrans, offset);
                }
            }, false, false);
        }
        /// <summary>
        /// Rebases sorting orders inside one effect so its lowest order becomes 10. Pass one finds
        /// the lowest order, starting from 10000, among enabled particle renderers, canvases, mesh
        /// renderers and skinned mesh renderers. Pass two subtracts that minimum and pass three
        /// adds 10. For example, orders 5, 8 and 12 give a minimum of 5, then 0, 3 and 7, then 10,
        /// 13 and 17. If every order is above 10000, the base stays 10000.
        /// </summary>
        public void Set3DeffectLayer(Transform parent)
        {
            Transform[] trans = parent.GetComponentsInChildren<Transform>(true);

            int maxOrder = 10000;

            //使用最小的OrderInLayer的值+LayerMask，作为该特效组的基础OrderInLayer。
            foreach (var e in trans)
            {
                ParticleSystem particles = e.GetComponent<ParticleSystem>();
                if (particles != null)
                {
                    Renderer pr = particles.GetComponent<Renderer>();
                    // Disabled particle renderers are left out of the minimum and skip the layer
                    // change below.
                    if (pr.enabled == false)
                    {
                        continue;
                    }
                    int order = pr.sortingOrder;
                    if (order < maxOrder)
                    {
                        maxOrder = order;
                        continue;
                    }
                }
                Canvas c = e.GetComponent<Canvas>();
                if (c != null && c.enabled == true)
                {
                    int order = c.sortingOrder;
                    if (order < maxOrder)
                    {
                        maxOrder = order;
                        continue;
                    }
                }
                MeshRenderer mr = e.GetComponent<MeshRenderer>();
                if (mr != null && mr.enabled == true)
                {
                    int order = mr.sortingOrder;
                    if (order < maxOrder)
                    {
                        maxOrder = order;
                        continue;
                    }
                }

                SkinnedMeshRenderer smr = e.GetComponent<SkinnedMeshRenderer>();
                if (smr != null)
                {
                    int order = smr.sortingOrder;
                    if (order < maxOrder)
                    {
                        maxOrder = order;
                        continue;
                    }
                }

                // Reached only when no check above took a continue, that is, when the transform
                // did not lower the minimum and is not a disabled particle.
                e.gameObject.layer = LayerUI;
            }

            //将OrderInLayer的值都减去基础OrderInLayer的值，保证sortingOrder从0开始
            foreach (var e in trans)
            {
                // Only the first enabled component on a transform is shifted, checked in this
                // order: particle renderer, canvas, mesh renderer, skinned mesh renderer.
                ParticleSystem particles = e.GetComponent<ParticleSystem>();
                if (particles != null)
                {
                    Renderer pr = particles.GetComponent<Renderer>();
                    if (pr.enabled)
                    {
                        int order = pr.sortingOrder;
                        pr.sortingOrder = order - maxOrder;
                        continue;
                    }
                }
                Canvas c = e.GetComponent<Canvas>();
                if (c != null && c.enabled == true)
                {
                    int order = c.sortingOrder;
                    c.sortingOrder = order - maxOrder;
                    continue;
                }
                MeshRenderer mr = e.GetComponent<MeshRenderer>();
                if (mr != null && mr.enabled)
                {
                    int order = mr.sortingOrder;
                    mr.sortingOrder = order - maxOrder;
                    continue;
                }

                SkinnedMeshRenderer smr = e.GetComponent<SkinnedMeshRenderer>();
                if (smr != null && smr.enabled)
                {
                    int order = smr.sortingOrder;
                    smr.sortingOrder = order - maxOrder;
                    continue;
                }
            }


            //将所有组件的值都加10，为了增加层级关系,使得特效不会有重叠的情况。
            foreach (var e in trans)
            {
                // GetComponent<Renderer> matches particle, mesh and skinned mesh renderers alike.
                // A canvas gets +10 only when the transform's renderer is missing or disabled.
                Renderer pr = e.GetComponent<Renderer>();
                if (pr != null && pr.enabled)
                {
                    pr.sortingOrder = pr.sortingOrder + 10;
                    continue;
                }

                Canvas c = e.GetComponent<Canvas>();
                if (c != null && c.enabled == true)
                {
                    c.sortingOrder = c.sortingOrder + 10;
                    continue;
                }
            }
        }

        #endregion

        /// <summary>
        /// Hides a pooled effect by key. The count drops only if the effect was active, so repeated
        /// closes or unknown keys leave playingEffectCount unchanged.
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





        //炸弹停留动画
        public void SetBombStandBy(bool isShow, string fxName)
        {
            GameObject go;

            // Unknown names are ignored. Nothing changes when the instance already matches isShow,
            // so each show adds exactly one to playingEffectCount and each hide removes one.
            bool isFind = bbEffectDict.TryGetValue(fxName, out go);
            if (!isFind)
            {
                return;
            }

            if (go.activeSelf != isShow)
            {
                if (isShow)
                {
                    RectTransform rect = go.GetComponent<RectTransform>();
                    if (rect)
                    {
                        // On each show the position is reset to the same group offset used at
                        // preload, chosen by membership in BombLevel1StandbyNames.
                        if (BombLevel1StandbyNames.Contains(fxName))
                        {
                            rect.localPosition = bombLevel1StandbyLoc;
                        }
                        else
                        {
                            rect.localPosition = bombOthersStandbyLoc;
                        }

                    }
                    go.SetActive(isShow);
                    playingEffectCount++;
                }
                else
                {
                    go.SetActive(isShow);
                    playingEffectCount--;
                }
            }

        }
        /// <summary>
        /// 炸弹打出动画
        /// </summary>
        /// <param name="boomParent">目标节点的parent</param>
        /// <param name="boomLocalPos">本地坐标</param>
        public IEnumerator SetBombBoom(string fxNameUse, string fxNameBoom, Transform flyStartParent, Vector3 flyStartLocalPos, bool needFly, float flyTime,
            bool isMe, Transform boomParent, Vector3 boomLocalPos, float boomTime)
        {
            // The flight runs only when needFly is set and the use effect exists. An instance that
            // is already active was counted when SetBombStandBy showed it, so only the decrement
            // after the flight applies to it; an inactive one is counted here when switched on.
            if (needFly && bbEffectDict.TryGetValue(fxNameUse, out var objUse))
            {
                //播放动画

                Transform tran = objUse.transform;
                if (!objUse.activeSelf)
                {
                    playingEffectCount++;
                    objUse.SetActive(true);
                }
                // Plays the "use_end" state and moves the effect in world space to boomParent over
                // flyTime. After the wait it is hidden and put back at its saved world position,
                // so a later standby show starts from its pool spot.
                objUse.GetComponent<Animator>().Play("use_end");
                Vector3 oriPos = tran.position;
                tran.DOMove(boomParent.position, flyTime);//位移

                yield return new WaitForSeconds(flyTime);

                objUse.SetActive(false);
                tran.position = oriPos;
                playingEffectCount--;
            }
            // The ShatterCards coroutine and PlayFx_DengYan start whether or not the flight ran,
            // before the boom effect is shown.
            StartCoroutine(ShatterCards());//打牌动画
            PlayFx_DengYan();//玩家面前邓眼出现
            if (bbEffectDict.TryGetValue(fxNameBoom, out var objBoom))
            {
                // Parenting to boomParent first makes boomLocalPos a position in boomParent's
                // space. SetParent keeps world position by default, so moving the effect back
                // under effectPoolTrans leaves it at that spot while it stays in the pool. For
                // example, a zero boomLocalPos puts the boom exactly on boomParent.
                var boomEffectTran = objBoom.transform;
                boomEffectTran.SetParent(boomParent);
                boomEffectTran.localPosition = boomLocalPos;
                boomEffectTran.SetParent(effectPoolTrans);
                playingEffectCount++;
                objBoom.SetActive(true);

                // After boomTime the boom is hidden and uncounted; it keeps its last world
                // position until the next play sets a new one.
                yield return new WaitForSeconds(boomTime);

                objBoom.SetActive(false);
                playingEffectCount--;
            }
        }
        #endregion
    }
}
