/*
 * Shows a reward popup that offers a video for rewards, rebuilt from UIRewardPopupsMgr's reward
 * list on every enable. OnEnable hides the pooled item objects and wires the buttons at once, lays
 * the items out 0.2 seconds later, and reveals the close button after 1.5 seconds. A watch-video
 * result for this window's ad type either sends the popwnd_ad_reward request on the "dizhu"
 * channel or closes the window. The matching reply is turned into RewardItems, this window closes,
 * and a normal reward window opens with them. initView must run before the first enable, because
 * OnEnable and OnDisable use the item pool it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace DDZ.UI
{
public class UIRewardPopupsLeadToADSView : UIAniBaseView
{
    /// <summary>
    /// Ad-type tag compared with the second '#'-separated field of watch-video results; results
    /// carrying any other tag are ignored by this window.
    /// </summary>
    const string AD_TYPE_VIDEO_OBTAIN = "AD_TYPE_REWARD_LEAD_TO_AD";
    /// <summary>
    /// Items per row in SetRewardList; with its three-row limit, at most 15 rewards fit.
    /// </summary>
    const int INT_MAX_COLUMN = 5;

    /// <summary>
    /// Server action name that is sent in the reward request and is also used to pick the matching
    /// reply on the "dizhu" channel.
    /// </summary>
    const string ACTION_REWARD_AFtER_VIDEO = "popwnd_ad_reward";
    const float DelayShowCloseTime = 1.5f;
    List<RewardItem> rewardList;
    /// <summary>
    /// Pool of item objects: slot 0 is the template found in initVars, and later slots are clones
    /// added on demand. Clones are kept and reused on later openings.
    /// </summary>
    List<GameObject> rewardItemGoList;

    GameObject rewardListGo;
    Transform originalRewardPanel;
    GameObject originalRewardItem;
    Button btnWatchVideo, btnCloseWindow;
    GameObject objClose;
    Sequence seq;
    
    //在UIManager里面CreatewindowArgs之后马上调用一次   类似于Init，
    public override void initView()
    {
        base.initView();

        this.initVars();
        // Reports an ad-box show with source Adbox once per initView call, not once per opening.
        MonoSingleton<GAHelper>.Instance.TrackAdboxShow("pushcoin",(int)GAHelper.AdSource.Adbox);


    }
    protected override void OnEnable()
    {
        QDebug.Log("UIRewardPopupsLeadToADSView OnEnable begin.");
        base.OnEnable();
        RegisterEventHandler();

        // The list object is shared with UIRewardPopupsMgr, so SetRewardItems later reads whatever
        // the manager holds in it.
        rewardList = UIRewardPopupsMgr.Instance.rewardList;

        // Hides every pooled item, so slots left over from a longer previous list stay hidden when
        // the new list is shorter.
        SetOriginalState();
        // StartCoroutine runs UpdateData up to its first yield immediately, so SetButton has
        // already assigned objClose when the next line hides it.
        StartCoroutine(UpdateData());
        objClose.SetActive(false);
        
        seq = DOTween.Sequence();
        seq.AppendInterval(DelayShowCloseTime);
        seq.AppendCallback(() =>
        {
            objClose.SetActive(true);
        });

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegisterEventHandler();

        // Restores the manager's display flags, so the next popup starts with item backgrounds
        // shown and no resizing.
        UIRewardPopupsMgr.Instance.showNormalWinItemBg = true;
        UIRewardPopupsMgr.Instance.resizeRewardImg = false;

        // Sets both picture components of every pooled item to alpha 0; only a successful load
        // sets alpha back to 1, so a stale picture stays hidden until then.
        for (int i = 0; i < rewardItemGoList.Count; i++)
        {
            Image img = rewardItemGoList[i].transform.Find("RewardBG/img_reward").GetComponent<Image>();
            img.color = new Color(1, 1, 1, 0);
            RawImage rawImg = rewardItemGoList[i].transform.Find("RewardBG/rawimg_reward").GetComponent<RawImage>();
            rawImg.color = new Color(1, 1, 1, 0);
        }
    }

    void RegisterEventHandler()
    {
        // Paired with UnRegisterEventHandler in OnDisable, so the handlers are live only while the
        // window is enabled and are not added twice across openings.
        EventCenter.Instance.Register(EGameEvent.Event_Watch_Video_Result, WatchVedioHandler);
        QMsgService.Instance.RegisterMsg("dizhu", onRewardsAfterWatchVideo);
    }

    void UnRegisterEventHandler()
    {
        EventCenter.Instance.Unregister(EGameEvent.Event_Watch_Video_Result, WatchVedioHandler);
        QMsgService.Instance.UnregisterMsg("dizhu", onRewardsAfterWatchVideo);
    }

    void initVars()
    {
        originalRewardPanel = transform.Find("ContentRoot/RewardList/rewardPanel");

        originalRewardItem = originalRewardPanel.Find("item").gameObject;
        rewardItemGoList = new List<GameObject>();
        // The scene's own item becomes pool slot 0, so the first reward reuses it instead of a
        // clone.
        rewardItemGoList.Add(originalRewardItem);

        rewardListGo = transform.Find("ContentRoot/RewardList").gameObject;
    }

    void SetOriginalState()
    {
        for (int i = 0; i < rewardItemGoList.Count; i++)
        {
            rewardItemGoList[i].SetActive(false);
        }
    }

    IEnumerator UpdateData()
    {

        SetButton();

        // Until this delay ends, every pooled item stays hidden.
        yield return new WaitForSeconds(0.2f);

        SetRewardList();
    }

    /// <summary>
    /// Vertical offsets of the reward list, indexed by the row index 0, 1 or 2 computed in
    /// SetRewardList.
    /// </summary>
    int[] rewardListPos = new int[] { 20, -5, -5 };
    /// <summary>
    /// Computes the number of filled rows minus one and uses it to pick the list's vertical offset.
    /// For example, 5 rewards gives 5/5 = 1, an exact multiple, so 0 and offset 20. Six rewards
    /// gives 1 and offset -5, and 15 gives 2. Sixteen rewards gives 3 and an empty list gives -1;
    /// both close the window and log an error instead.
    /// </summary>
    void SetRewardList()
    {
        int line = rewardList.Count / INT_MAX_COLUMN;
        if (rewardList.Count % INT_MAX_COLUMN == 0)
            line -= 1;
        if (line >= 3 || line < 0)
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            QDebug.LogError("UIRewardPopupsView.SetRewardList too many rewards, rewardCount=" + rewardList.Count);
            return;
        }

        rewardListGo.transform.localPosition = new Vector2(0, rewardListPos[line]);
        SetRewardItems();

    }

    void SetRewardItems()
    {
        // Grows the pool one clone at a time when this list is longer than any earlier one.
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (i >= rewardItemGoList.Count)
                GenNewRewardItem();

            rewardItemGoList[i].SetActive(true);

            LoadItemPicFromLocalOrWebForRewardpopups(rewardItemGoList[i], rewardList[i]);
            SetRewardCount(i, rewardList[i].count);
            SetRewardDesc(i, rewardList[i].desc, rewardList[i].isExtra);
            WhetherShowtemBg(i);
            GameCommon.LoadItemQualityBgByItemId(rewardItemGoList[i].transform.Find("RewardBG").GetComponent<Image>(), rewardList[i].itemId, rewardList[i].count);
        }
    }

    void WhetherShowtemBg(int index)
    {
        // Background visibility follows the manager's showNormalWinItemBg, which OnDisable resets
        // to true.
        rewardItemGoList[index].transform.Find("RewardBG").gameObject.SetActive(
            UIRewardPopupsMgr.Instance.showNormalWinItemBg);
    }


    void LoadItemPicFromLocalOrWebForRewardpopups(GameObject rewardGO, RewardItem itemData)
    {
        // An empty path means there is no local picture; the item's pic URL is then loaded through
        // URLRawImage on the raw image slot instead of the Image slot.
        string LocalPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
        if (LocalPicPath != "") //使用本地图片
        {
            // The load finishes later, so the callback re-checks rewardGO. A null sprite falls
            // back to the same URL path as the else branch.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LocalPicPath, typeof(Sprite), delegate (UnityEngine.Object imgSp)
            {
                if (rewardGO != null)
                {
                    if (imgSp != null)
                    {
                        Image img = rewardGO.transform.Find("RewardBG/img_reward").GetComponent<Image>();
                        img.sprite = (Sprite)imgSp;
                        if (UIRewardPopupsMgr.Instance.resizeRewardImg)
                            ResizeImage(img, UIRewardPopupsMgr.Instance.resizeToWidth);
                        img.color = new Color(1, 1, 1, 1);
                    }
                    else
                    {
                        Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + LocalPicPath);
                        GameObject imgGO = rewardGO.transform.Find("RewardBG/rawimg_reward").gameObject;
                        imgGO.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                        // The manager's resize flag picks NativeSizeScale over NativeSize for the
                        // URL image.
                        if (UIRewardPopupsMgr.Instance.resizeRewardImg)
                            imgGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
                        else
                            imgGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                        imgGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
                    }
                }
            }, true);
        }
        else
        {
            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + LocalPicPath);
            GameObject imgGO = rewardGO.transform.Find("RewardBG/rawimg_reward").gameObject;
            imgGO.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
            if (UIRewardPopupsMgr.Instance.resizeRewardImg)
                imgGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
            else
                imgGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            imgGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Expects param as "status#adType" with an integer status. For example,
    /// "1#AD_TYPE_REWARD_LEAD_TO_AD" requests the rewards, and any other status with this ad type
    /// closes the window. Fewer than two fields, or another ad type, does nothing.
    /// </summary>
    void WatchVedioHandler(string param)
    {
        string[] paramArr = param.Split('#');
        if (paramArr.Length < 2) return;


        if (int.Parse(paramArr[0])==1)
        {
            if (AD_TYPE_VIDEO_OBTAIN == paramArr[1])
            {
                //  点击获得 向服务器请求
                RequestRewardsAfterWatchVideo();
            }
        }
        else
        {
            //广告失败直接关闭
            if (AD_TYPE_VIDEO_OBTAIN == paramArr[1])
                CloseSelf();
        }
        
    }

    void RequestRewardsAfterWatchVideo()
    {
        QDebug.LogError("RequestRewardsAfterWatchVideo begin.");
        // The rewards come back asynchronously to onRewardsAfterWatchVideo.
        QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", ACTION_REWARD_AFtER_VIDEO));
    }

    void onRewardsAfterWatchVideo(TMsgBody netpackage)
    {
        string action = netpackage.ActionName;
        if (ACTION_REWARD_AFtER_VIDEO == action)
        {
            // Reads the reply body as RewardLeadToWatchVideoPackage and copies each reward's id,
            // pic, desc and count into a new RewardItem.
            var result = (netpackage.registerObj as RewardLeadToWatchVideoPackage).result;
            List<RewardItem> listReward = new List<RewardItem>();
            for (int i = 0; i < result.rewards.Count; i++)
            {
                listReward.Add(new RewardItem(result.rewards[i].itemId, result.rewards[i].pic, result.rewards[i].desc, result.rewards[i].count));
            }

            // This window is closed before the normal reward window opens with the received
            // rewards.
            CloseSelf();
            UIRewardPopupsMgr.Instance.OpenWindowNormal(listReward);

        }
    }

    //点击观看视频
    void onClickWatchVideo()
    {

        MonoSingleton<GAHelper>.Instance.TrackAdboxClick((int)VideoAdType.pushcoin, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);

        SoundMgr.Instance.PlayVoice("btn_click_positive");
    }

    void onClickClose()
    {
        QDebug.Log("onClickClose begin.");
        SoundMgr.Instance.PlayVoice("effect_btn_close");
        CloseSelf();
    }

    void CloseSelf()
    {
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsLeadToADSView>();
        // Event_PopwndCloseOne is sent only when "popwnd.ad" is in the push-window list.
        if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.ad"))
            EventCenter.Instance.SendEvent(EGameEvent.Event_PopwndCloseOne);
    }
    //更改比例
    void ResizeImage(Image image, float relativeWidth)
    {
        // Sets the width to relativeWidth and derives a height that keeps the current aspect
        // ratio, dividing both by the x scale. For example, sizeDelta 200x100, relativeWidth 120
        // and scale 2 give newHeight 60 and a set size of 60x30, drawn as 120x60.
        RectTransform rectTransform = image.GetComponent<RectTransform>();

        // 获取图片的原始宽高
        float originalWidth = rectTransform.sizeDelta.x;
        float originalHeight = rectTransform.sizeDelta.y;

        // 计算新的高度以保持比例
        float newHeight = (relativeWidth / originalWidth) * originalHeight;
        float scale = rectTransform.localScale.x;
        // 设置图片的大小
        image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, relativeWidth / scale);
        image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newHeight / scale);
    }

    void SetRewardCount(int index, long count)
    {
        rewardItemGoList[index].transform.Find("RewardBG/txt_count").GetComponent<Text>().text = "x" + GameCommon.ConvertLongNum2DisplayStrStore(count);
    }

    void SetRewardDesc(int index,string desc,int extra = 0)
    {
        Text txtDesc = rewardItemGoList[index].transform.Find("RewardBG/txt_desc").GetComponent<Text>();
        txtDesc.text = desc;
        // The extra marker shows only when extra equals 1; the default of 0 hides it.
        rewardItemGoList[index].transform.Find("RewardBG/extra_img").gameObject.SetActive(extra == 1);
    }

    void GenNewRewardItem()
    {
        rewardItemGoList.Add(Instantiate(originalRewardItem, originalRewardItem.transform.parent));
    }

    void SetButton()
    {
        btnWatchVideo = transform.Find("ContentRoot/Buttons/BtnWatchVideo").GetComponent<Button>();
        btnCloseWindow = transform.Find("ContentRoot/Buttons/BtnClose").GetComponent<Button>();
        // Refers to the same object as btnCloseWindow; OnEnable hides it and the delay sequence
        // shows it again.
        objClose =  transform.Find("ContentRoot/Buttons/BtnClose").gameObject;

        // Listeners are cleared first so each button keeps one handler, since SetButton runs on
        // every opening.
        btnWatchVideo.onClick.RemoveAllListeners();
        btnCloseWindow.onClick.RemoveAllListeners();
        btnWatchVideo.onClick.AddListener(onClickWatchVideo);
        btnCloseWindow.onClick.AddListener(onClickClose);

    }


}
}
