/*
 * Shows a reward result popup whose layout switches when there are more than eight rewards,
 * rebuilt on every enable from UIRewardPopupsMgr's type, reward list and tomorrow gift list.
 * OnEnable hides the buttons and pooled items. UpdateData then sizes the background, wires the
 * clicks, starts the item layout coroutine, sets the tip, and fills the
 * DDZ_zhaocaishu_jiesuan_diaopai panel when tomorrow gifts exist. Clicks are ignored until the
 * coroutine, one frame after placing items, sets canClick through showBtn. OK and background
 * clicks both run the manager's okBtnCallback, or CloseWindowNormal when none is set. OnDisable
 * hides item pictures, resets the manager's display flags and drops the list references.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
public class UIRewardPopupsLuckyHuntView : UIAniBaseView
{

    /// <summary>
    /// Above eight rewards, the view uses the larger background, the lower button position and an
    /// enabled scroll view. With the three-row limit, at most 24 rewards fit.
    /// </summary>
    const int INT_MAX_COLUMN = 8;

    RewardPopupsType rewardPopupsType;
    List<RewardItem> rewardList;
    List<RewardItem> tomorrowGiftList;
    /// <summary>
    /// Every sequence here is completed and killed, then the list is emptied, at the start of each
    /// SetRewardItems run.
    /// </summary>
    List<DG.Tweening.Sequence> sequenceList = new List<DG.Tweening.Sequence>();
    /// <summary>
    /// Pool of item objects: slot 0 is the template from initVars, and clones are added on demand
    /// and kept for later openings.
    /// </summary>
    List<GameObject> rewardItemGoList;



    string lastTitlePath = "";
    Transform originalRewardPanel;
    GameObject originalRewardItem;

    GameObject DDZ_zhaocaishu_jiesuan_diaopai;

    Transform trans_background;
    Transform trans_bg0;
    Transform trans_bg1;
    Transform trans_bgFx;
    Transform trans_rewardsList;
    Transform trans_buttons;

    Button btn_ok, btn_bg;

    /// <summary>
    /// Scale for all three background layers when there are more than eight rewards.
    /// </summary>
    Vector3 bigBgScale = new Vector3(1.1f, 1.1f, 1.1f);
    /// <summary>
    /// Buttons y position: index 0 for up to eight rewards, index 1 for more.
    /// </summary>
    int[] buttonsPos = new int[] { -285, -323 };
    float[] btn_decorationPos = new float[2];

    /// <summary>
    /// Cleared at the start of each SetRewardItems run and passed to
    /// DecorationMgr.AddOneClickWearList once per reward.
    /// </summary>
    List<DecorationItemInfo> oneClickWearInfoList = new List<DecorationItemInfo>();//一键佩戴的道具文字信息

    /// <summary>
    /// Gate checked by both click handlers; it is false from OnEnable until showBtn runs after the
    /// item layout.
    /// </summary>
    bool canClick;





    //在UIManager里面CreatewindowArgs之后马上调用一次   类似于Init，
    public override void initView()
    {
        base.initView();

        initVars();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Buttons and clicks stay off until SetRewardItems calls showBtn, at least one frame
        // later.
        canClick = false;
        trans_buttons.gameObject.SetActiveEx(false);

        RegisterEventHandler();

        // These three values are read from the manager on each opening; the lists are shared
        // references, not copies.
        rewardPopupsType = UIRewardPopupsMgr.Instance.rewardPopupsType;
        rewardList = UIRewardPopupsMgr.Instance.rewardList;
        tomorrowGiftList = UIRewardPopupsMgr.Instance.tomorrowGiftList;

        SetOriginalState();
        UpdateData();
        SoundMgr.Instance.PlayVoice("common_reward_interface");
        // Started on each opening and cleared with ClearSmoothFun in OnDisable.
        MonoSingleton<GameMgr>.Instance.SmoothStartFun(1.4f);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegisterEventHandler();

        UIRewardPopupsMgr.Instance.showNormalWinItemBg = true;
        UIRewardPopupsMgr.Instance.resizeRewardImg = false;

        // Hides both pictures of every pooled item and clears the raw image URL, so a reopened
        // window starts without the previous item's image.
        for (int i = 0; i < rewardItemGoList.Count; i++)
        {
            Image img = rewardItemGoList[i].transform.Find("RewardBG/RewardOld/img_reward").GetComponent<Image>();
            img.color = new Color(1, 1, 1, 0);
            RawImage rawImg = rewardItemGoList[i].transform.Find("RewardBG/RewardOld/rawimg_reward").GetComponent<RawImage>();
            rawImg.color = new Color(1, 1, 1, 0);
            rewardItemGoList[i].transform.Find("RewardBG/RewardOld/rawimg_reward").GetComponent<URLRawImage>().ClearImgUrl();
        }

        MonoSingleton<GameMgr>.Instance.ClearSmoothFun();
        DDZ_zhaocaishu_jiesuan_diaopai.SetActiveEx(false);
        rewardList = null;//隐藏的时候清除掉之前的数据，避免在打开时去判断隐藏前的
        tomorrowGiftList = null;
        
        
        transform.Find("ContentRoot/rewardTips").gameObject.SetActiveEx(false);//提示默认关闭，有时出问题

    }

    public void RegisterEventHandler()
    {

    }

    public void UnRegisterEventHandler()
    {

    }

    void initVars()
    {
        Transform contentRoot = transform.Find("ContentRoot");
        trans_background = contentRoot.Find("Background");
        trans_bg0 = trans_background.Find("ConBG");
        trans_bg1 = trans_background.Find("ConBG1");
        trans_bgFx = trans_background.Find("CLFX01");
        trans_rewardsList = contentRoot.Find("RewardScrollView");
        trans_buttons = contentRoot.Find("Buttons");
        DDZ_zhaocaishu_jiesuan_diaopai = contentRoot.Find("DDZ_zhaocaishu_jiesuan_diaopai").gameObject;

        btn_ok = trans_buttons.Find("btn_ok").GetComponent<Button>();

        //⚠️⚠️⚠️Bg通用动画 占用Animator，要用当前脚本相处
        btn_bg = transform.Find("BgRoot/Image").GetComponent<Button>();

        originalRewardPanel = transform.Find("ContentRoot/RewardScrollView/RewardList/rewardPanel");
        originalRewardItem = originalRewardPanel.Find("item").gameObject;
        rewardItemGoList = new List<GameObject>();
        rewardItemGoList.Add(originalRewardItem);

        // The buttons stay hidden until showBtn.
        trans_buttons.gameObject.SetActiveEx(false);
    }

    void SetOriginalState()
    {
        for (int i = 0; i < rewardItemGoList.Count; i++)
        {
            rewardItemGoList[i].SetActive(false);
        }
    }
    /// <summary>
    /// SetViewShow and SetRewardList both read rewardList.Count. The clicks wired by SetButton stay
    /// gated by canClick, and the item layout finishes in a coroutine after this method returns.
    /// </summary>
    void UpdateData()
    {
        SetViewShow();
        SetButton();
        SetRewardList();
        SetRewardTip();
        // The panel is filled only for a non-empty tomorrowGiftList. Index 0 is read as the coin
        // count and index 1 as the diamond count, so the list needs at least two entries.
        if (tomorrowGiftList != null && tomorrowGiftList.Count > 0)
        {
            DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(tomorrowGiftList[0].count);
            // Zero diamonds hides the diamond and moves the coin to x 0; otherwise the coin sits
            // at x -46 beside the diamond.
            if (tomorrowGiftList[1].count == 0)
            {
                DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);//恢复并水平居中
            }
            else
            {
                DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(tomorrowGiftList[1].count);
                DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46f, -16.4f);//默认状态
            }
            DDZ_zhaocaishu_jiesuan_diaopai.SetActiveEx(true);
        }

    }

    void SetViewShow()
    {
        // For example, 9 rewards give scale 1.1 on all three layers and buttons at y -323, while 8
        // or fewer give scale 1 and y -285.
        Vector3 bgScale = rewardList.Count > INT_MAX_COLUMN ? bigBgScale : Vector3.one;
        trans_bg0.localScale = bgScale;
        trans_bg1.localScale = bgScale;
        trans_bgFx.localScale = bgScale;

        float btnPosY = rewardList.Count > INT_MAX_COLUMN ? buttonsPos[1] : buttonsPos[0];
        trans_buttons.localPosition = new Vector2(0, btnPosY);

        trans_background.gameObject.SetActive(true);
    }


    void SetRewardList()
    {
        // Row index on the eight-column grid: 8 rewards give 8/8 = 1, minus 1 = 0, 9 give 1, and
        // 24 give 2. Twenty-five rewards (index 3) or an empty list (index -1) close the window
        // and log an error, and the layout coroutine is not started.
        int line = rewardList.Count / INT_MAX_COLUMN;
        if (rewardList.Count % INT_MAX_COLUMN == 0)
            line -= 1;
        if (line >= 3 || line < 0)
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            QDebug.LogError("UIRewardPopupsView.SetRewardList too many rewards, rewardCount=" + rewardList.Count);
            return;
        }

        StartCoroutine(SetRewardItems());
    }
    void showBtn()
    {
        canClick = true;
        trans_buttons.gameObject.SetActiveEx(true);
    }
    IEnumerator SetRewardItems()
    {
        int kk = sequenceList.Count;
        for (int i = 0; i < kk; i++)
        {
            sequenceList[i].Kill(true);
        }

        sequenceList.Clear();
        oneClickWearInfoList.Clear();
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (i >= rewardItemGoList.Count)
                GenNewRewardItem();

            rewardItemGoList[i].SetActive(true);
            CanvasGroup canvasGroup = rewardItemGoList[i].transform.Find("RewardBG/RewardOld").GetComponent<CanvasGroup>();
            CanvasGroup canvasGroupNew = rewardItemGoList[i].transform.Find("RewardBG/RewardNew").GetComponent<CanvasGroup>();
            // Each item starts with the RewardOld group visible and RewardNew transparent.
            canvasGroup.alpha = 1;
            canvasGroupNew.alpha = 0;

            LoadItemPicFromLocalOrWebForRewardpopups(rewardItemGoList[i], rewardList[i]);
            SetRewardCount(i, rewardList[i].count, rewardList[i].itemId);
            SetRewardDesc(i, rewardList[i]);
            WhetherShowtemBg(i);
            SetRewardOpt(i, rewardList[i].isOpt, rewardList[i].isAdd);

            Singleton<DecorationMgr>.Instance.IsRoleItem(rewardList[i].itemId);
            Singleton<DecorationMgr>.Instance.AddOneClickWearList(oneClickWearInfoList, rewardList[i].itemId);

            GameCommon.LoadItemQualityBgByItemId(rewardItemGoList[i].transform.Find("RewardBG").GetComponent<Image>(), rewardList[i].itemId, rewardList[i].count);
        }
        // With ScrollRect disabled, the panel's world y is set to -100000, and then ScrollRect is
        // re-enabled.
        trans_rewardsList.GetComponent<ScrollRect>().enabled = false;
        originalRewardPanel.position = new Vector3(originalRewardPanel.position.x, -100000, originalRewardPanel.position.z);
        trans_rewardsList.GetComponent<ScrollRect>().enabled = true;
        // After one frame, the scroll view stays enabled only for more than eight rewards, and
        // only then do the buttons and clicks become available.
        yield return null;
        trans_rewardsList.GetComponent<ScrollRect>().enabled = rewardList.Count > INT_MAX_COLUMN;
        showBtn();
    }

    void WhetherShowtemBg(int index)
    {
        rewardItemGoList[index].transform.Find("RewardBG").gameObject.SetActive(
            UIRewardPopupsMgr.Instance.showNormalWinItemBg);
    }


    void LoadItemPicFromLocalOrWebForRewardpopups(GameObject rewardGO, RewardItem itemData)
    {
        // The piece number comes from the item config field pieceNum. When the lookup leaves value
        // at -1, the text is cleared and hidden.
        Text pieceNum = rewardGO.transform.Find("RewardBG/RewardOld/txt_pieceNum").GetComponent<Text>();
        int value = -1;
        Singleton<ConfigFormMgr>.Instance.TryGetInt("item", out value, itemData.itemId, "pieceNum");
        if (value == -1)
        {
            pieceNum.text = "";
            pieceNum.gameObject.SetActiveEx(false);
        }
        else
        {
            pieceNum.text = $"{value}";
            pieceNum.gameObject.SetActiveEx(true);
        }

        GameObject imgGO = rewardGO.transform.Find("RewardBG/RewardOld/rawimg_reward").gameObject;
        // Clears any previous URL and resets the size to 100x100 and scale 1, so sizing from an
        // item shown earlier does not carry over into the new load.
        imgGO.GetComponent<URLRawImage>().ClearImgUrl();
        RawImage img = imgGO.GetComponent<RawImage>();
        img.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        img.transform.localScale = Vector3.one;
        var itemId = itemData.itemId;
        var imagePath = "";
        // Image sources are tried in order: the config imagePath, then the local picture path,
        // then pic through URLRawImage when it starts with "http". Otherwise pic is loaded as a
        // path through GameCommon.LoadRawImage.
        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath,
        itemId,
        "imagePath"))//优先找配置
        {
            GameCommon.LoadRawImage(img,
            imagePath,
            ImageSizeType.NativeSizeScale);
        }
        else
        {
            string LocalPicPath = MonoSingleton<PlayerConfigDataMgr>
           .Instance
           .GetLocalPicPath(itemData.itemId, itemData.count);
            if (LocalPicPath != "") //其次是数据驱动形象
            {
                GameCommon.LoadRawImage(img,
                LocalPicPath,
                ImageSizeType.NativeSizeScale);
            }
            else
                                if (!string.IsNullOrEmpty(itemData.pic) && itemData.pic.StartsWith("http"))  //最后是服务器下发图片
            {
                imgGO.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                return;
            }
            else
            {
                GameCommon.LoadRawImage(img,
                itemData.pic,
                ImageSizeType.NativeSizeScale);
            }
        }
    }



    void SetRewardCount(int index, long count, string itemId)
    {
        // This id hides the count text; every other id shows "x" plus the formatted count.
        if (itemId == "user:dizhuPrivilegeExp") //新版会员经验值
        {
            rewardItemGoList[index].transform.Find("RewardBG/RewardOld/txt_count").gameObject.SetActive(false);
        }
        else
        {
            rewardItemGoList[index].transform.Find("RewardBG/RewardOld/txt_count").gameObject.SetActive(true);
            rewardItemGoList[index].transform.Find("RewardBG/RewardOld/txt_count").GetComponent<Text>().text = "x" + GameCommon.ConvertLongNum2DisplayStrStore(count);
        }
    }

    void SetRewardOpt(int index, bool isOpt, bool isAdd)
    {
        GameObject optGO = rewardItemGoList[index].transform.Find("RewardBG/RewardOld/optTip").gameObject;
        GameObject addGO = rewardItemGoList[index].transform.Find("RewardBG/RewardOld/addTip").gameObject;
        // optTip and addTip are shown independently, following the reward's isOpt and isAdd flags.
        GameObjectEx.SetActiveEx(optGO, isOpt);
        GameObjectEx.SetActiveEx(addGO, isAdd);
    }

    void SetRewardDesc(int index, RewardItem item)
    {
        Text desc = rewardItemGoList[index].transform.Find("RewardBG/RewardOld/txt_desc").GetComponent<Text>();
        // An empty desc falls back to the item's name from the "item" config. extra_img shows only
        // when isExtra is 1.
        if (string.IsNullOrEmpty(item.desc))
        {
            GameCommon.SetTextByItemId(desc, "item", item.itemId, "name");
        }
        else
        {
            desc.text = item.desc;
        }
        rewardItemGoList[index].transform.Find("RewardBG/RewardOld/extra_img").gameObject.SetActive(item.isExtra == 1);
    }

    void SetRewardTip()
    {
        Transform tipTs = transform.Find("ContentRoot/rewardTips");
        // The tip shows only for the LUCKYHUNT popup type, using the manager's rewardTips; other
        // types hide it.
        if (RewardPopupsType.LUCKYHUNT == rewardPopupsType)
        {
            tipTs.gameObject.SetActive(true);
            tipTs.GetComponent<Text>().text = UIRewardPopupsMgr.Instance.rewardTips;
        }
        else
        {
            tipTs.gameObject.SetActive(false);
        }
    }

    void GenNewRewardItem()
    {
        // Clones are parented beside the template, so they join the same layout under rewardPanel.
        rewardItemGoList.Add(Instantiate(originalRewardItem, originalRewardItem.transform.parent));
    }

    void SetButton()
    {
        // Re-enables the background button and recenters btn_ok on every opening.
        btn_bg.enabled = true;
        btn_ok.transform.localPosition = new Vector3(0, 0, 0);
        // Listeners are cleared first so each opening keeps one handler per button.
        btn_ok.onClick.RemoveAllListeners();
        btn_bg.onClick.RemoveAllListeners();

        btn_ok.onClick.AddListener(() =>
        {
            if (!canClick) return;

            SoundMgr.Instance.PlayVoice("btn_click_positive");

            // The callback is read from the manager at click time, so one set after opening still
            // applies.
            RewardPopupsCallback okBtnCallback = UIRewardPopupsMgr.Instance.okBtnCallback;
            QDebug.Log("恭喜获得:btn_ok:" + (okBtnCallback == null));
            if (okBtnCallback == null)
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
            else
                okBtnCallback();
        });

        // Background clicks act like OK, without the log line.
        btn_bg.onClick.AddListener(() =>
        {
            if (!canClick) return;
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            RewardPopupsCallback okBtnCallback = UIRewardPopupsMgr.Instance.okBtnCallback;
            if (okBtnCallback == null)
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
            else
                okBtnCallback();
        });
    }
}
}
