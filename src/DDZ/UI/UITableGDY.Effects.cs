/*
 * Runs the visual side of the gandengyan table view: on enable it lays out the view, starts the
 * music and loads the card prefabs, the effect camera and a pool of effect objects. Each pooled
 * effect is created inactive, re-sorted by Set3DeffectLayer and stored in bbEffectDict under its
 * path or an alias. SetBombStandBy, SetBombBoom, LoadEffectFromPool and CloseEffect then show and
 * hide these objects, raising playingEffectCount when one appears and lowering it when it is
 * hidden. The file also cycles hint selections in the hand, updates the card pile counter and
 * plays the duobao reveal, which ends by showing topLaizi and tagging hand cards. PreLoadAllEffect
 * must have run, and its asynchronous loads must have called back, before any effect name is found
 * in bbEffectDict.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

namespace DDZ.UI;

/// <summary>
///     圆桌对局
/// </summary>
public partial class UITableGDY : UITableBaseView
{

    /// <summary>
    /// Cycles through the hint combinations in tipCard, one per call. Every hand card is deselected
    /// first. Each number in tipCard[tipIndex] then selects the first active, not-yet-selected card
    /// with that cardnum, and tipIndex advances. When tipIndex equals the count, the call only
    /// clears the selection and rewinds to 0. With two hints, successive calls show hint 0, hint 1,
    /// nothing, then hint 0 again. With an empty tipCard the call only clears the selection.
    /// </summary>
    private void TipCards()
    {
        foreach (var node in mycardslist)
        {
            node.SetSelected(false, true);
        }
        if(tipCard.Count > 0 && tipIndex < tipCard.Count)
        {
            var cardOneTip = tipCard[tipIndex];
            
            foreach (var i in cardOneTip)
            {
                for (var j = 0; j < mycardslist.Count; j++)
                {
                    // Requiring an unselected card means a hint holding two equal numbers picks
                    // two different cards. A number with no free matching card is skipped
                    // silently.
                    if (mycardslist[j].cardnum == i && mycardslist[j].gameObject.activeSelf &&
                        !mycardslist[j].IsSelected())
                    {
                        mycardslist[j].SetSelected(true, true);
                        // Stopping after the first match means each hint entry selects at most one
                        // card.
                        break;
                    }
                }
            }
            // Advanced only after a hint was shown, so reaching tipCard.Count sends the next call
            // into the rewind branch.
            tipIndex++;
        }else if (tipCard.Count > 0 && tipIndex == tipCard.Count)
        {
            tipIndex = 0;
        }
    }
    /// <summary>
    /// Sets up the table every time the view becomes enabled: layout, background music, resource
    /// loads, the play mode and the sniper-anchor popups.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        transform.gameObject.TryAddComponent<UIViewResize>();
        // The left inset from offsetMin is used as padding, so tiaofuObj lines up with the view's
        // left edge at a fixed height of 145.
        var paddingW = ((RectTransform)transform).GetComponent<RectTransform>().offsetMin.x;
        bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(paddingW, 145);
        // BottomBg is stretched to the full screen width at a fixed height of 62, regardless of
        // the view's own size.
        transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta=new Vector2(Screen.width,62);
        Singleton<RealNameVerifiedMgr>.Instance.NewPlayerTimeLimitedTipInTable();
        SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
        // LoadRes and the card-effect resource load run as separate coroutines and are not awaited
        // here. isinitfinsh becomes true only after both card prefabs have loaded.
        StartCoroutine(LoadRes());
        StartCoroutine(MonoSingleton<DDZTableCardEff>.Instance.LoadRes());
        MonoSingleton<ScenesMgr>.Instance.closeBlur(false);
        MonoSingleton<DDZTableCardEff>.Instance.initData(myCardsTran, myCardsFireTran,null);
        MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        MonoSingleton<TableManager>.Instance.CurPlayMode = "gandengyan";
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
        // The property pattern matches only a non-null supeiResult whose streamerId is above zero.
        if (Singleton<SniperAnchorMgr>.Instance.supeiResult is { streamerId: > 0 })
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
        }

        if (Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo is { miss: true })
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorRadarView>();
        }

        // Cleared after being read, so the miss radar opens at most once for a given miss info.
        Singleton<SniperAnchorMgr>.Instance.matchRadarMissInfo = null;
        targetTask?.SetActiveEx(false);
    }

    /// <summary>
    /// Loads resources in a fixed order with a frame between the card prefabs: the two card
    /// prefabs, then the ready flags, then the effect camera and post-process prefab under the
    /// "Camera" child. PreLoadAllEffect starts only at the end.
    /// </summary>
    private IEnumerator LoadRes()
    {
        yield return null;
        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(UITableGDY.CARD_PREFAB, typeof(GameObject),
            delegate(Object pref) { _cardPrefab = pref as GameObject; });
        yield return null;
        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(UITableGDY.CARD_PREFAB_M, typeof(GameObject),
            delegate(Object pref) { _cardPrefab_M = pref as GameObject; });
        // These flags are set as soon as both card prefabs are in, before the effect camera and
        // the effect pool exist. They say nothing about effects being ready.
        isinitfinsh = true;
        canNext = true;
        Transform cameraTrans = transform.Find("Camera");
        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab",
            typeof(GameObject), delegate(Object pref)
            {
                _effectCameraObj = Instantiate((pref as GameObject)!, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                // playingEffectCount goes back to 0 whenever the effect camera is created, which
                // happens on each run of LoadRes.
                playingEffectCount = 0;
                // The effect camera takes the UI camera's world position so effects line up with
                // the UI.
                _effectCamera.transform.position =
                    MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            });
        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject),
            delegate(Object pref)
            {
                Instantiate(pref as GameObject, cameraTrans);
            });
        StartCoroutine(PreLoadAllEffect());
    }

    /// <summary>
    /// Caches the card pile node and its count text, then hides the pile. ShowCardNum and
    /// CloseCardNum rely on these fields being set first.
    /// </summary>
    private void InitCardNum()
    {
        cardNumObj = transform.Find("CardPile").gameObject;
        cardNumText = cardNumObj.transform.Find("BlueBack/CardCount").GetComponent<Text>();
        cardNumObj.SetActive(false);
    }

    /// <summary>
    /// Activates the pile only when it is hidden but always rewrites the count, so it can be called
    /// on every count change.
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
    /// Caches the nodeDuobao and topLaizi transforms that ShowDuoBaoWindow and ShowTopLaizi use,
    /// and hides topLaizi until a reveal finishes.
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
    /// Builds all DOTween sequences for the reveal at once, timed from the same start. The node
    /// fades in and the middle card flips. At 1.5s every card flies to topLaizi, and at 2.0s
    /// ShowTopLaizi and RefreshHandDuoBao run. Does nothing unless duobaoCards holds exactly three
    /// entries.
    /// </summary>
    private void ShowDuoBaoWindow()
    {
        if (MonoSingleton<GDYManager>.Instance.duobaoCards == null || MonoSingleton<GDYManager>.Instance.duobaoCards.Count != 3)
        {
            return;
        }

        Transform transCards = nodeDuobao.Find("cards");
        // Children are reset on every reveal because the previous one scaled them to zero and
        // moved them onto topLaizi. Children 0 and 2 are hidden, so only child 1 is seen.
        for (int i = 0; i < transCards.childCount; i++)
        {
            Transform oneCardTrans = transCards.GetChild(i);
            if (i == 0 || i == 2)
            {
                oneCardTrans.gameObject.SetActive(false);
            }
            // Centres the row with 170 spacing: child 0 at -170, child 1 at 0, child 2 at 170.
            oneCardTrans.localPosition = new Vector3((i - 1) * 170, 0, 0);
            oneCardTrans.localScale=Vector3.one;
        }
        nodeDuobao.gameObject.SetActiveEx(true);
        nodeDuobao.localScale=Vector3.one; 
        nodeDuobao.localPosition=Vector3.zero;
        duobaoTitle.gameObject.SetActiveEx(true);
        duobaoBg.gameObject.SetActiveEx(true);
        duobaoTipTxt.gameObject.SetActiveEx(true);

        // Alpha is forced to 0 first so the 0.1s DOFade always starts from fully transparent.
        nodeDuobao.GetComponent<CanvasGroup>().alpha = 0;
        nodeDuobao.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
        SoundMgr.Instance.PlayVoice("duobao_show", null);
        for (int i = 0; i < transCards.childCount; i++)
        {
            // Skips the hidden cards, so with three children only child 1 flips.
            if(i == 0 || i == 2){
                continue;
            }
            Transform oneCardTrans = transCards.GetChild(i);
            Transform back = oneCardTrans.Find("Back");
            Transform front = oneCardTrans.Find("Front");

            Image cardNum = front.Find("CardNum").GetComponent<Image>();
            Image cardSuit = front.Find("ColorS").GetComponent<Image>();
            
            back.gameObject.SetActiveEx(true);
            front.gameObject.SetActiveEx(false);
            // The shown face comes from GDYManager.wildCard, not from the duobaoCards entries.
            SetLaiziCardInfo(MonoSingleton<GDYManager>.Instance.wildCard, cardNum);
            // The delay grows with the index. For child 1 it is 0.2 + 0.5 = 0.7s, so the flip runs
            // from 0.7s to 1.1s, well before the 1.5s flight.
            float turnTime = 0.2f + i * 0.5f;
            Sequence turnCardSeq = DOTween.Sequence();
            turnCardSeq.AppendInterval(turnTime);
            turnCardSeq.AppendCallback(() =>
            {
                SoundMgr.Instance.PlayVoice("duobao_flip");
            });
            // The card is squashed to zero width while stretched to 1.2 height, the faces swap at
            // the midpoint, then it scales back to 1. The whole flip takes 0.4s.
            turnCardSeq.Append(oneCardTrans.DOScaleX(0, 0.2f));
            turnCardSeq.Join(oneCardTrans.DOScaleY(1.2f, 0.2f));
            turnCardSeq.AppendCallback(() =>
            {
                back.gameObject.SetActiveEx(false);
                front.gameObject.SetActiveEx(true);
            });
            turnCardSeq.Append(oneCardTrans.DOScaleX(1f, 0.2f));
            turnCardSeq.Join(oneCardTrans.DOScaleY(1, 0.2f));
        }
        
        //翻牌停留
        Sequence totalSeq = DOTween.Sequence();
        // totalSeq runs in parallel with the flip sequences and is timed from the same moment.
        totalSeq.AppendInterval(1.5f);
            
        totalSeq.AppendCallback(() =>
        {
            duobaoTitle.gameObject.SetActiveEx(false);
            duobaoBg.gameObject.SetActiveEx(false);
            duobaoTipTxt.gameObject.SetActiveEx(false);
            SoundMgr.Instance.PlayVoice("duobao_fly");
            // Every child flies, hidden ones included. Each starts 0.05s after the previous one
            // and shrinks to zero while moving to topLaizi's world position.
            for (int i = 0; i < transCards.childCount; i++)
            {
                Transform oneCardTrans = transCards.GetChild(i);
                Sequence flySeq = DOTween.Sequence();
                flySeq.AppendInterval(i * 0.05f);
                flySeq.Append(oneCardTrans.DOMove(topLaizi.position, 0.5f));
                flySeq.Join(oneCardTrans.DOScale(new Vector3(0, 0, 0), 0.5f));
            }
        });
        totalSeq.AppendInterval(0.5f);
        // Runs after the extra 0.5s interval, at 2.0s. ShowTopLaizi hides nodeDuobao, and the hand
        // cards are tagged right after.
        totalSeq.AppendCallback(ShowTopLaizi);
        totalSeq.AppendCallback(RefreshHandDuoBao);
    }
    /// <summary>
    /// Loads the point sprite asynchronously into the given Image. The callback skips the
    /// assignment if the Image is null or destroyed by then, since Unity's null check treats
    /// destroyed objects as null.
    /// </summary>
    private void SetLaiziCardInfo(int wildPoint, Image cardNum)
    {
        var colormapPath = "UI/Atlas/table_base/card/" + "red_{0}.png";
        // The sprite index is (wildPoint - 1) % 13. For example, wildPoint 15 gives index 1 and
        // "red_1.png", and 13 gives "red_12.png".
        int wildRank = (wildPoint - 1) % 13;
        // C#'s % keeps the sign of the left operand, so wildPoint 0 would format as "red_-1.png".
        string cardNumPath = string.Format(colormapPath, wildRank.ToString());
        MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardNumPath, typeof(Sprite), delegate(Object obj)
        {
            if (cardNum != null)
            {
                cardNum.sprite = obj as Sprite;
            }
        });
    }
    /// <summary>
    /// Shows topLaizi with the same point sprite used in the reveal, plays the end sound and hides
    /// nodeDuobao. It is the second-to-last step of the ShowDuoBaoWindow sequence.
    /// </summary>
    private void ShowTopLaizi()
    {
        //设置点数
        //牌值 - 除于13 换算出牌数字
        //点数万能牌
        SetLaiziCardInfo(MonoSingleton<GDYManager>.Instance.wildCard, topLaiziPoint);
        topLaizi.gameObject.SetActiveEx(true);
        SoundMgr.Instance.PlayVoice("duobao_over");
        nodeDuobao.gameObject.SetActiveEx(false);
    }

    private void RefreshHandDuoBao()
    {
        SetWildTagForMyCards();
    }
    private void HideTopLaizi()
    {
        // Lets this be called before InitDuoBao has cached topLaizi.
        if (topLaizi != null)
        {
            topLaizi.gameObject.SetActiveEx(false);
        }
    }

    /// <summary>
    /// Fills bbEffectDict by starting one asynchronous effect load per frame. Entries are added
    /// only in load callbacks, so the Count check stops a second run only once some earlier load
    /// has completed.
    /// </summary>
    public IEnumerator PreLoadAllEffect()
    {
        if (bbEffectDict == null)
        {
            bbEffectDict = new();
        }
        if (bbEffectDict.Count > 0)
        {
            yield break;
        }
        // effectPoolTrans must be set before any load finishes, because PreLoadOneEffect's
        // callback discards results while it is null.
        effectPoolTrans = transform.Find("EffectPool");
        effectPoolBombStandbyTrans = effectPoolTrans.Find("BombParent");
        effectPoolBombStandbyTransLeft = effectPoolTrans.Find("BombParentLeft");
        effectPoolBombStandbyTransTop = effectPoolTrans.Find("BombParentTop");
        effectPoolBombStandbyTransRight = effectPoolTrans.Find("BombParentRight");
        // Puts the pool's Canvas on the "Effect" sorting layer.
        effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
        // The first three own-seat standby effects are offset by bombLevel1StandbyLoc and the
        // others by bombOthersStandbyLoc. SetBombStandBy later assigns the position again by name.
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
        // The left, top and right seats reuse prefab paths already loaded for the own seat, so
        // each needs an alias. Without one, Dictionary.Add would throw on a path that is already a
        // key.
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
        // Explosion effects sit directly under the pool with no offset. SetBombBoom and
        // LoadEffectFromPool position them when played.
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
        // GUAN_MEN_PREFAB and QIAO_ZHUO_ZI_PREFAB are each expanded into four entries by
        // PreLoadOneEffect.
        PreLoadOneEffect(UITableGDY.SHANG_LOU_PREFAB, effectPoolTrans);
        yield return null;
        PreLoadOneEffect(UITableGDY.QIAO_ZHUO_ZI_PREFAB, effectPoolTrans);
        yield return null;
        PreLoadOneEffect(UITableGDY.SHOU_CHU_PREFAB, effectPoolTrans);
        yield return null;
        PreLoadOneEffect(UITableGDY.GUAN_MEN_PREFAB, effectPoolTrans);
        yield return null;
        PreLoadOneEffect(UITableGDY.DENG_YAN_PREFAB, effectPoolTrans);
        yield return null;
        PreLoadOneEffect(UITableGDY.JUE_SHA_PREFAB, effectPoolTrans);
        yield return null;
    }
    /// <summary>
    /// Creates one inactive copy of a loaded prefab under parentTrans and shifts it by offset if it
    /// has a RectTransform. It then re-sorts its parts and registers it under path. Add throws if
    /// path is already a key; if bbEffectDict is null, the copy is created but never registered.
    /// </summary>
    private void _initEff(string path, GameObject prefabGo, Transform parentTrans, Vector3 offset = default)
    {
        GameObject go = Instantiate(prefabGo, parentTrans);
        if (go == null)
        {
            return;
        }
        go.SetActiveEx(false);
        // 调整位置
        var rTran = go.GetComponent<RectTransform>();
        if(rTran)
        {
            rTran.localPosition += offset;
        }
        Set3DeffectLayer(go.transform);
        bbEffectDict?.Add(path, go);

    }
    /// <summary>
    /// Loads an effect prefab and hands it to _initEff from the load callback, so the entry appears
    /// in bbEffectDict only once the load finishes. When alias is given, it replaces path as the
    /// dictionary key.
    /// </summary>
    public void PreLoadOneEffect(string path, Transform parentTrans, Vector3 offset = default, string alias=null)
    {
        //从对象池里加载反而会引发DDOL出错!!!!!不知道是为什么
        MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (GameObject go) =>
        {
            // A failed load, or a pool transform that is already gone when the callback arrives,
            // registers nothing.
            if (go == null || effectPoolTrans == null)
            {
                return;
            }
            if (alias != null)
            {
                // The lambda captures path, so this reassignment changes the key used below and
                // the comparisons with GUAN_MEN_PREFAB and QIAO_ZHUO_ZI_PREFAB.
                path = alias;
            }
            if (path == GUAN_MEN_PREFAB)
            {
                //关门特效 传入了四个资源，都需要进行初始化
                List<string> effs = new List<string>() { GUAN_MEN_PREFAB_MY, GUAN_MEN_PREFAB_RIGHT, GUAN_MEN_PREFAB_OPPOSITE, GUAN_MEN_PREFAB_LEFT };
                foreach (var item in effs)
                {
                    // The one loaded prefab is instantiated four times, each copy under its own
                    // key, all with the same parent and offset.
                    _initEff(item, go,parentTrans,offset);
                }
                return;
            }
            if(path == QIAO_ZHUO_ZI_PREFAB)
            {
                //敲桌子特效 传入了四个资源，都需要进行初始化
                List<string> effs = new List<string>() { QIAO_ZHUO_ZI_PREFAB_MY, QIAO_ZHUO_ZI_PREFAB_RIGHT, QIAO_ZHUO_ZI_PREFAB_OPPOSITE, QIAO_ZHUO_ZI_PREFAB_LEFT };
                foreach (var item in effs)
                {
                    _initEff(item, go,parentTrans,offset);
                }
                return;
            }
            _initEff(path, go,parentTrans,offset);

        });
    }
    /// <summary>
    /// Rebases an effect's sort orders so its lowest order becomes 0 and then 10, keeping the gaps
    /// between parts, and moves children onto LayerUI. Example: enabled orders 5, 8 and 12 become
    /// 0, 3 and 7 after the second pass, then 10, 13 and 17 after the third.
    /// </summary>
    public void Set3DeffectLayer(Transform parent)
    {
        //找到所有的子节点中，带粒子，但sortingOrder最小的层级
        Transform[] allChild = parent.GetComponentsInChildren<Transform>(true);
        // Only orders below 10000 can become the minimum.
        int minOrder = 10000;
        foreach (var child in allChild)
        {
            var particle = child.GetComponent<ParticleSystem>();
            if (particle != null)
            {
                var childRenderer = particle.GetComponent<Renderer>();
                if (!childRenderer.enabled)
                {
                    // A disabled particle renderer ends the checks for that child, so it neither
                    // counts toward the minimum nor gets LayerUI.
                    continue;
                }
                int sorting = childRenderer.sortingOrder;
                if (sorting < minOrder)
                {
                    minOrder = sorting;
                    // Each continue also skips the layer assignment at the end of the loop. A
                    // child that lowers the running minimum keeps its layer, while every other
                    // child reaching the end gets LayerUI.
                    continue;
                }
            }
            Canvas childCanvas = child.GetComponent<Canvas>();
            if (childCanvas != null && childCanvas.enabled)
            {
                int sorting = childCanvas.sortingOrder;
                if (sorting < minOrder)
                {
                    minOrder = sorting;
                    continue;
                }
            }
            var childMeshRenderer = child.GetComponent<MeshRenderer>();
            if (childMeshRenderer != null && childMeshRenderer.enabled)
            {
                int sorting = childMeshRenderer.sortingOrder;
                if (sorting < minOrder)
                {
                    minOrder = sorting;
                    continue;
                }
            }
            var childSMeshRenderer = child.GetComponent<SkinnedMeshRenderer>();
            if (childSMeshRenderer != null)
            {
                int sorting = childSMeshRenderer.sortingOrder;
                if (sorting < minOrder)
                {
                    minOrder = sorting;
                    continue;
                }
            }
            //子节点层级设置为UI
            child.gameObject.layer = LayerUI;
        }
        //子节点全部层级 -= 最小sortingOrder / +=最小层级，保证实际层级从0开始，再加10层
        foreach (var child in allChild)
        {
            // Second pass: per child, the first enabled component found in this order is shifted
            // down by minOrder. A particle whose renderer is disabled falls through to the canvas
            // and mesh checks.
            var particle = child.GetComponent<ParticleSystem>();
            if (particle != null)
            {
                var childRenderer = particle.GetComponent<Renderer>();
                if (childRenderer.enabled)
                {
                    int sorting = childRenderer.sortingOrder;
                    childRenderer.sortingOrder = sorting - minOrder;
                    continue;
                }
            }
            Canvas childCanvas = child.GetComponent<Canvas>();
            if (childCanvas != null && childCanvas.enabled)
            {
                int sorting = childCanvas.sortingOrder;
                childCanvas.sortingOrder = sorting - minOrder;
                continue;
            }
            var childMeshRenderer = child.GetComponent<MeshRenderer>();
            if (childMeshRenderer != null && childMeshRenderer.enabled)
            {
                int sorting = childMeshRenderer.sortingOrder;
                childMeshRenderer.sortingOrder = sorting - minOrder;
                continue;
            }
            var childSMeshRenderer = child.GetComponent<SkinnedMeshRenderer>();
            if (childSMeshRenderer != null && childSMeshRenderer.enabled)
            {
                int sorting = childSMeshRenderer.sortingOrder;
                childSMeshRenderer.sortingOrder = sorting - minOrder;
                continue;
            }
        }
        // Third pass: adds 10 to any enabled Renderer, which covers particle, mesh and skinned
        // renderers, or otherwise to an enabled Canvas.
        foreach (var item in allChild)
        {
            Renderer childRenderer = item.GetComponent<Renderer>();
            if (childRenderer != null && childRenderer.enabled)
            {
                childRenderer.sortingOrder += 10;
                continue;
            }
            Canvas childCanvas = item.GetComponent<Canvas>();
            if(childCanvas != null && childCanvas.enabled)
            {
                childCanvas.sortingOrder += 10;
                continue;
            }
        }

    }
    /// <summary>
    /// Hides a registered effect and lowers playingEffectCount only when the effect is active, so
    /// repeat calls and unknown names change nothing. This is how effects left running by
    /// LoadEffectFromPool, such as LAIZI, are ended. Throws if bbEffectDict is null.
    /// </summary>
    public void CloseEffect(string name)
    {
        if (!bbEffectDict.ContainsKey(name))
        {
            return;
        }
        var effectGo = bbEffectDict[name];
        if (!effectGo.activeSelf)
        {
            return;
        }
        playingEffectCount--;
        effectGo.SetActive(false);
    }
    /// <summary>
    /// Returns early when the name is unknown or the effect is already in the requested state, so
    /// playingEffectCount moves only on a real show or hide.
    /// </summary>
    public void SetBombStandBy(bool isShow, string fxName)
    {
        if (!bbEffectDict.TryGetValue(fxName, out var effectGo) || effectGo.activeSelf == isShow)
        {
            return;
        }
        if (isShow)
        {
            var rTran = effectGo.GetComponent<RectTransform>();
            if (rTran)
            {
                // The position is assigned rather than added to, so it depends only on whether
                // fxName is in BombLevel1StandbyNames.
                if (BombLevel1StandbyNames.Contains(fxName))
                {
                    rTran.localPosition = bombLevel1StandbyLoc;
                }
                else
                {
                    rTran.localPosition = bombOthersStandbyLoc;
                }
            }
            effectGo.SetActive(true);
            playingEffectCount++;
            return;
        }
        effectGo.SetActive(isShow);
        playingEffectCount--;
    }

    //需要飞行时，特效需要全称播放 播放炸弹退后飞行
    public IEnumerator SetBombBoom(string fxNameUse, string fxNameBoom, Transform flyStartParent,
        Vector3 flyStartLocalPos, bool needFly, float flyTime, bool isMe, Transform boomParent, Vector3 boomLocalPos, float boomTime)
    {
        // With needFly, the standby effect plays its "use_end" state and tweens in world space to
        // boomParent over flyTime. It is then hidden and put back at its saved position. The
        // shatter, PlayFx_DengYan and the explosion effect follow, and the explosion shows for
        // boomTime.
        if (needFly)
        {
            if (bbEffectDict.TryGetValue(fxNameUse, out var useObj))
            {
                //注意是tran的移动而不是go的
                var tran = useObj.transform;
                // Counted only if it was hidden. If SetBombStandBy had shown it, that earlier
                // increment is the one the decrement below balances.
                if (!useObj.activeSelf)
                {
                    playingEffectCount++;
                    useObj.SetActive(true);
                }
                useObj.GetComponent<Animator>().Play("use_end");

                Vector3 oriPos = tran.position;
                tran.DOMove(boomParent.position, flyTime);
                yield return new WaitForSeconds(flyTime);
                useObj.SetActive(false);
                // Restoring the saved position lets the same pooled standby object be reused for
                // the next bomb.
                tran.position = oriPos;
                playingEffectCount--;
            }
        }
        StartCoroutine(ShatterCards());
        PlayFx_DengYan();
        if (bbEffectDict.TryGetValue(fxNameBoom, out var boomObj))
        {
            var tran = boomObj.transform;
            // SetParent keeps world position by default. Parenting to boomParent and setting
            // boomLocalPos fixes a world spot, and reparenting to the pool keeps that spot while
            // the effect stays under the pool.
            tran.SetParent(boomParent);
            tran.localPosition = boomLocalPos;

            tran.SetParent(effectPoolTrans);
            playingEffectCount++;
            boomObj.SetActive(true);
            yield return new WaitForSeconds(boomTime);
            boomObj.SetActive(false);
            playingEffectCount--;
        }
    }

    // Pooled effects that are moved for a show go back under the effect pool.
    private Transform GetEffectPoolTran(string name)
    {
        return effectPoolTrans;
    }

    /// <summary>
    /// Plays a pooled effect by name and, for most names, hides it again after time seconds,
    /// raising playingEffectCount while it shows. Names missing from bbEffectDict, or matching no
    /// case, do nothing. parentTrans defaults to the pool and matters only in cases that reparent
    /// the effect.
    /// </summary>
    public IEnumerator LoadEffectFromPool(string name,float time=3f, Transform parentTrans = null,float delay=0f, Vector3 localPosition = default,bool isLast=false, bool isfanzhuan = false, int cardNum = 0)
    {
        if (!bbEffectDict.ContainsKey(name))
        {
            yield break;
        }
        var effectGo = bbEffectDict[name];
        if (!parentTrans)
        {
            parentTrans = GetEffectPoolTran(name);
        }
        
        // Each timed case shows the effect before setting its local position and unit scale, waits
        // time seconds, then hides it and lowers the count.
        switch (name)
        {
            case FxName.BOMB_GANDENGYAN:
                playingEffectCount++;
                //这俩特效是自动播放动画 所以先显示，播放动效结束后再关闭
                effectGo.SetActive(true);
                effectGo.transform.localPosition = localPosition;
                effectGo.transform.localScale = Vector3.one;
                yield return new WaitForSeconds(time);
                effectGo.SetActive(false);
                playingEffectCount--;
                break;
            
            case FxName.BOMB_1AND4:
                playingEffectCount++;
                //这俩特效是自动播放动画 所以先显示，播放动效结束后再关闭
                effectGo.SetActive(true);
                effectGo.transform.localPosition = localPosition;
                effectGo.transform.localScale = Vector3.one;
                yield return new WaitForSeconds(time);
                effectGo.SetActive(false);
                playingEffectCount--;
                break;
            
            case FxName.PLANE1:
            case FxName.PLANE2:
            case FxName.PLANE3:
                // worldPositionStays false makes localPosition relative to parentTrans. The plane
                // goes back under effectPoolTrans once it is hidden.
                effectGo.transform.SetParent(parentTrans, false);
                playingEffectCount++;
                //这俩特效是自动播放动画 所以先显示，播放动效结束后再关闭
                effectGo.SetActive(true);
                effectGo.transform.localPosition = localPosition;
                effectGo.transform.localScale = Vector3.one;
                
                yield return new WaitForSeconds(time);
                effectGo.SetActive(false);
                playingEffectCount--;
                effectGo.SetActive(false);
                effectGo.transform.SetParent(effectPoolTrans, false);
                break;
            
            case FxName.SHANGLOU:
                playingEffectCount++;
                //这俩特效是自动播放动画 所以先显示，播放动效结束后再关闭
                effectGo.SetActive(true);
                effectGo.transform.localPosition = localPosition;
                effectGo.transform.localScale = Vector3.one;
                yield return new WaitForSeconds(time);
                effectGo.SetActive(false);
                playingEffectCount--;
                break;
            
            case FxName.QIAOZHUOZI:
                playingEffectCount++;
                //这俩特效是自动播放动画 所以先显示，播放动效结束后再关闭
                effectGo.SetActive(true);
                effectGo.transform.localPosition = localPosition;
                effectGo.transform.localScale = Vector3.one;
                yield return new WaitForSeconds(time);
                effectGo.SetActive(false);
                playingEffectCount--;
                break;
            
            case FxName.SHOU_CHU:
                playingEffectCount++;
                //这俩特效是自动播放动画 所以先显示，播放动效结束后再关闭
                effectGo.SetActive(true);
                effectGo.transform.localPosition = localPosition;
                effectGo.transform.localScale = Vector3.one;
                yield return new WaitForSeconds(time); 
                effectGo.SetActive(false);
                playingEffectCount--;
                break;
            
            case FxName.GUAN_MEN:
                playingEffectCount++;
                //这俩特效是自动播放动画 所以先显示，播放动效结束后再关闭
                effectGo.SetActive(true);
                Transform effTrans = effectGo.transform;
                effTrans.localPosition = localPosition;
                effTrans.localScale = Vector3.one;
                yield return new WaitForSeconds(time); 
                effectGo.SetActive(false);
                playingEffectCount--;
                break;
            case FxName.SIX__PAIR:
                effectGo.transform.SetParent(parentTrans, false);
                playingEffectCount++;
                //这俩特效是自动播放动画 
                effectGo.SetActive(true);
                effTrans = effectGo.transform;
                effTrans.localPosition = localPosition;
                effTrans.localScale = Vector3.one;
                // isLast overrides the position with anchoredPosition (60, 130); the cast requires
                // the effect's root to be a RectTransform.
                if (isLast)
                {
                    ((RectTransform)effTrans).anchoredPosition = new Vector2(60, 130);
                }
                yield return new WaitForSeconds(time); 
                effectGo.SetActive(false);
                playingEffectCount--;
                break;
            // LAIZI returns right after being shown and leaves playingEffectCount raised.
            // CloseEffect is what hides it and lowers the count.
            case FxName.LAIZI:
                //这几个特效需要动态调整层级，跟随宝牌飞行 不会主动结束，需要手动调用隐藏 最后一张牌需要调整位置，宝牌往左飞行
                playingEffectCount++;
                effectGo.SetActive(true);
                effTrans = effectGo.transform;
                effTrans.localPosition = localPosition;
                effTrans.localScale = Vector3.one;
                if (isLast)
                {
                    ((RectTransform)effTrans).anchoredPosition = new Vector2(60, 130);
                }
                yield break;
        }
    }
}
