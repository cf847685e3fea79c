/*
 * Shows a reward popup. On each enable it copies the reward type, reward list and next-day gift
 * list from UIRewardPopupsMgr and hides every pooled reward cell. It then lays out the background,
 * the buttons, the reward cells and the optional tip. Reward cells live in a pool that starts with
 * the template cell and grows by cloning it; cells whose reward came from another item cross-fade
 * between the two forever, using DOTween sequences. Button clicks are ignored until the
 * cell-filling coroutine has waited one frame and calls showBtn. On disable the cells' images are
 * cleared, manager flags are reset, role rewards are queued and one is shown, and the shared
 * reward list is emptied before UI_REWARDPOPUPS_CLOSE is sent.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using DG.Tweening;
namespace DDZ.UI
{
	public class UIRewardPopupsView : UIAniBaseView
	{
        /// <summary>
        /// Cells per row. A count at or above this switches to the larger background and the lower
        /// button positions, and it is also the row size used to count pages in SetRewardList.
        /// </summary>
        private const int INT_MAX_COLUMN = 5;
        RewardPopupsType rewardPopupsType;
        /// <summary>
        /// Holds the same List instance as UIRewardPopupsMgr.rewardList, so the Clear in OnDisable
        /// also empties the manager's list.
        /// </summary>
        List<RewardItem> rewardList;
        /// <summary>
        /// Gifts for the next day. Index 0 is read as the coin amount and index 1 as the diamond
        /// amount.
        /// </summary>
        List<RewardItem> tomorrowGiftList;
        private string lastTitlePath = "";
        public override void initView()
        {
            base.initView();
            // initVars must run before OnEnable's work, because OnEnable and everything it calls
            // use the transforms and the cell pool that initVars builds.
            initVars();
        }

		protected override void OnEnable()
		{
			base.OnEnable();
            // Both the wear button and the button row start hidden, and clicks start blocked.
            // SetRewardItems and showBtn reveal them only after the cells are filled.
            btn_wear.gameObject.SetActive(false);
            canClick = false;
            GameObjectEx.SetActiveEx(trans_buttons.gameObject, false);
            RegisterEventHandler();
            // The manager's values are read before UpdateData, because every layout step below
            // reads these three fields.
            rewardPopupsType = UIRewardPopupsMgr.Instance.rewardPopupsType;
            rewardList = UIRewardPopupsMgr.Instance.rewardList;
            tomorrowGiftList = UIRewardPopupsMgr.Instance.tomorrowGiftList;
            // Hides every pooled cell, including clones left over from a larger earlier reward
            // list. SetRewardItems then reactivates only the first rewardList.Count cells.
            SetOriginalState();
            UpdateData();
            SoundMgr.Instance.PlayVoice("common_reward_interface");
            MonoSingleton<GameMgr>.Instance.SmoothStartFun(1.4f);
            btn_decoration.gameObject.SetActive(false);
        }

		protected override void OnDisable()
		{
			base.OnDisable();
            // Clears per-cell visuals before the pool is reused. This covers the sprites, the URL
            // image and the alpha of both the old and new faces, so a reopened popup cannot flash
            // the previous rewards' pictures before new ones load.
            UnRegisterEventHandler();
            UIRewardPopupsMgr.Instance.showNormalWinItemBg = true; //UIRewardPopuos界面关闭的时候重启本变量
            UIRewardPopupsMgr.Instance.resizeRewardImg = false; //UIRewardPopuos界面关闭的时候重启本变量

            for (int i = 0; i < rewardItemGoList.Count; i++)
            {
                Image img_reward = rewardItemGoList[i].transform.Find("RewardBG/RewardOld/img_reward").GetComponent<Image>();
                img_reward.color = new Color(1, 1, 1, 0f);
                img_reward.sprite = null;
                rewardItemGoList[i].transform.Find("RewardBG/RewardOld/rawimg_reward").GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
                rewardItemGoList[i].transform.Find("RewardBG/RewardOld/rawimg_reward").GetComponent<URLRawImage>().ClearImgUrl();
                Image img_reward_new = rewardItemGoList[i].transform.Find("RewardBG/RewardNew/img_reward").GetComponent<Image>();
                img_reward_new.color = new Color(1, 1, 1, 0f);
                img_reward_new.sprite = null;
            } 
            MonoSingleton<GameMgr>.Instance.ClearSmoothFun();
            GameObjectEx.SetActiveEx(DDZ_zhaocaishu_jiesuan_diaopai, false);
            // When shouldOpenRoleWindow is true, every role reward not marked removed (removed !=
            // 1) is queued. When it is false, the flag is set back to true here, so a false value
            // suppresses role windows for just this one close.
            if (UIRewardPopupsMgr.Instance.shouldOpenRoleWindow)
            {
                foreach (var roleItem in rewardList.Where(reward => Singleton<DecorationMgr>.Instance.IsRoleItem(reward.itemId) && reward.removed != 1))
                {
                    UIRewardPopupsMgr.Instance.roleQueue.Enqueue(roleItem.itemId);
                }
            }
            else
            {
                UIRewardPopupsMgr.Instance.shouldOpenRoleWindow = true;
            }

            // Only one queued role is shown per close, and the rest stay in roleQueue.
            if (UIRewardPopupsMgr.Instance.roleQueue.Count > 0)
            {
                GameCommon.ShowRole(UIRewardPopupsMgr.Instance.roleQueue.Dequeue());
            }
            
            // Clear runs before the field is nulled, so the manager's shared list is emptied as
            // well, not just this view's reference.
            rewardList.Clear();
            rewardList = null;
            tomorrowGiftList = null;
            GameObjectEx.SetActiveEx(transform.Find("ContentRoot/rewardTips").gameObject, false);
            // Sent last, after the reward list is cleared and any role window is requested, so
            // listeners see the popup fully torn down.
            EventCenter.Instance.SendEvent(UIEventType.UI_REWARDPOPUPS_CLOSE);
        }


        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

		//ui原件
		List<GameObject> rewardItemGoList;
		Transform originalRewardPanel;
		GameObject originalRewardItem;
		GameObject DDZ_zhaocaishu_jiesuan_diaopai;
		Button btn_ok;
		Button btn_another;
		Button btn_bg;
		Button btn_decoration;
		Button btn_wear;
		Button btn_open;
		Transform trans_background;
		Transform trans_bg0;
		Transform trans_bg1;
		Transform trans_bgFx;
		Transform trans_rewardsList;
		Transform trans_buttons;
		protected Image img_bgtitle1;
		protected Image img_bgtitle2;
        //变量
        bool canClick;

        /// <summary>
        /// Rebuilt in SetRewardItems from each reward with removed == 0. The wear button's handler
        /// captures this same instance and passes it to OneClickWear.
        /// </summary>
        List<DecorationItemInfo> oneClickWearInfoList = new List<DecorationItemInfo>();
        /// <summary>
        /// Scale used for the background layers when the rewards fill at least one row of
        /// INT_MAX_COLUMN.
        /// </summary>
        Vector3 bigBgScale = new Vector3(1.1f, 1.1f, 1.1f);
        /// <summary>
        /// Button row Y: index 0 for fewer than INT_MAX_COLUMN rewards, index 1 for a full row or
        /// more.
        /// </summary>
        int[] buttonsPos = new int[2] { -285, -323 };
        int[] rewardListPos = new int[2] { -20, -20 };
        /// <summary>
        /// Filled in initVars. Index 0 is the decoration button's authored Y, and index 1 is 30
        /// units lower for the larger layout.
        /// </summary>
        float[] btn_decorationPos = new float[2];
        /// <summary>
        /// One looping cross-fade per cell that has a source item. They are killed at the start of
        /// the next fill so old loops do not keep animating reused cells.
        /// </summary>
        List<Sequence> sequenceList = new List<Sequence>();

		void initVars()
		{
            Transform ContentRootTrans = transform.Find("ContentRoot");
            trans_background = ContentRootTrans.Find("Background");
            trans_bg0 = trans_background.Find("ConBG");
            trans_bg1 = trans_background.Find("ConBG1");
            trans_bgFx = trans_background.Find("CLFX01");
            trans_rewardsList = ContentRootTrans.Find("RewardScrollView");
            trans_buttons = ContentRootTrans.Find("Buttons");

            DDZ_zhaocaishu_jiesuan_diaopai = ContentRootTrans.Find("DDZ_zhaocaishu_jiesuan_diaopai").gameObject;
            img_bgtitle1 = trans_background.Find("ConText/ConText1").GetComponent<Image>();
            img_bgtitle2 = trans_background.Find("ConText/ConText1/ConText2").GetComponent<Image>();

            btn_ok = trans_buttons.Find("btn_ok").GetComponent<Button>();
            btn_another = trans_buttons.Find("btn_another").GetComponent<Button>();
            btn_bg = transform.Find("BgRoot/Image").GetComponent<Button>();
            btn_decoration = transform.Find("ContentRoot/btn_decoration").GetComponent<Button>();
            // Captured once from the prefab position. SetViewShow later moves the button, so
            // reading it there would compound the offset.
            btn_decorationPos[0] = btn_decoration.transform.localPosition.y;
            btn_decorationPos[1] = btn_decoration.transform.localPosition.y - 30;
            btn_wear = trans_buttons.Find("btn_wear").GetComponent<Button>();
            btn_open = trans_buttons.Find("btn_open").GetComponent<Button>();
            originalRewardPanel = transform.Find("ContentRoot/RewardScrollView/RewardList/rewardPanel");
            originalRewardItem = originalRewardPanel.Find("item").gameObject;
            rewardItemGoList = new List<GameObject>();
            // The template cell is itself the first pool entry, so one reward needs no cloning.
            rewardItemGoList.Add(originalRewardItem);
            GameObjectEx.SetActiveEx(trans_buttons.gameObject, false);
        }

        private void SetOriginalState()
        {
            for (int i = 0; i < rewardItemGoList.Count; i++)
            {
                rewardItemGoList[i].SetActive(false);
            }
        }

        private void UpdateData()
        {
            // Order matters: SetButton wires handlers before SetRewardList starts the coroutine
            // that enables clicks.
            SetViewShow();
            SetButton();
            SetRewardList();
            SetRewardTip();
            // Example: gifts {coin 500, diamond 0} hide the diamond and center the coin at x 0; a
            // non-zero diamond shows both, with the coin moved to x -46 beside it.
            if (tomorrowGiftList != null && tomorrowGiftList.Count > 0)
            {
                DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(tomorrowGiftList[0].count);
                if (tomorrowGiftList[1].count == 0)
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, false);
                    DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);
                }
                else
                {
                    GameObjectEx.SetActiveEx(DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject, true);
                    DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(tomorrowGiftList[1].count);
                    DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46, -16.4f);
                }
                GameObjectEx.SetActiveEx(DDZ_zhaocaishu_jiesuan_diaopai, true);
            }
        }

        private void SetViewShow()
        {
            // Example: with 4 rewards the background keeps scale 1 and the buttons sit at Y -285;
            // with 5 or more it scales to 1.1, the buttons go to -323 and the decoration button
            // drops 30 units.
            Vector3 bgScale = rewardList.Count >= INT_MAX_COLUMN ? bigBgScale : Vector3.one;
            trans_bg0.localScale = bgScale;
            trans_bg1.localScale = bgScale;
            trans_bgFx.localScale = bgScale;
            int buttonsPosY = rewardList.Count >= INT_MAX_COLUMN ? buttonsPos[1] : buttonsPos[0];
            trans_buttons.localPosition = new Vector2(0, buttonsPosY);
            btn_decoration.transform.localPosition = new Vector2(btn_decoration.transform.localPosition.x, rewardList.Count >= INT_MAX_COLUMN ? btn_decorationPos[1] : btn_decorationPos[0]);
            trans_background.gameObject.SetActive(true);
        }

        private void SetRewardList()
        {
            // Counts extra rows beyond the first. Example: 5 rewards give 1 - 1 = 0; 15 give 3 - 1
            // = 2; 16 give 3, which is rejected. Zero rewards give 0 - 1 = -1, which is also
            // rejected, so 1 to 15 rewards are accepted.
            var pageCount = rewardList.Count / INT_MAX_COLUMN;
            if (rewardList.Count % INT_MAX_COLUMN == 0)
            {
                pageCount--;
            }
            if (pageCount >= 3 || pageCount < 0)
            {
                // On rejection the window is closed and the coroutine never runs, so showBtn is
                // not called and canClick stays false.
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                QDebug.LogError("UIRewardPopupsView.SetRewardList too many rewards, rewardCount=" + rewardList.Count);
                return;
            }
            StartCoroutine(SetRewardItems());
        }


        void showBtn()
        {
            // Enables every click handler wired in SetButton; until this point they return
            // immediately.
            canClick = true;
            GameObjectEx.SetActiveEx(trans_buttons.gameObject, true);
        }

        IEnumerator SetRewardItems()
        {
            // Kill(true) completes each old tween before killing it, which leaves the canvas
            // groups at their end values. The loop below then resets the alpha values explicitly
            // anyway.
            int length = sequenceList.Count;
            for (int i = 0; i < length; i++)
            {
                sequenceList[i].Kill(true);
            }
            sequenceList.Clear();
            bool isRoleItem = false;
            oneClickWearInfoList.Clear();
            // Each reward fills one pooled cell by index. When the index reaches the pool size,
            // one clone is added, so the pool grows by one cell per extra reward.
            for (int i = 0; i < rewardList.Count; i++)
            {
                if (i >= rewardItemGoList.Count)
                {
                    GenNewRewardItem();
                }
                rewardItemGoList[i].SetActive(true);
                CanvasGroup oldCanvasGroup = rewardItemGoList[i].transform.Find("RewardBG/RewardOld").GetComponent<CanvasGroup>();
                CanvasGroup newCanvasGroup = rewardItemGoList[i].transform.Find("RewardBG/RewardNew").GetComponent<CanvasGroup>();
                // The old face, showing the reward, starts visible and the new face starts hidden.
                // This resets cells that a previous opening left mid-fade.
                oldCanvasGroup.alpha = 1;
                newCanvasGroup.alpha = 0;
                Transform rewardGO = rewardItemGoList[i].transform.Find("RewardBG/RewardOld");
                RewardItem item = rewardList[i];
                //加载图片
                LoadItemPicFromLocalOrWebForRewardpopups(rewardGO,item);
                //设置数量
                SetRewardCount(rewardGO, item);
                //设置描述
                SetRewardDesc(rewardGO, item);
                //控制是否显示奖品背景品质
                WhetherShowtemBg(rewardItemGoList[i].transform);
                // A reward with a source item also fills the RewardNew face with that item's
                // image, name and count. It then loops a fade that swaps the faces over 1s, holds
                // 0.5s, swaps back over 1s and holds 0.5s, a 3s cycle repeated forever
                // (SetLoops(-1)).
                if (item.fromItem != null && !string.IsNullOrEmpty(item.fromItem.itemId))
                {
                    Transform tempTran = rewardItemGoList[i].transform.transform.Find("RewardBG/RewardNew");
                    GameObjectEx.SetActiveEx(tempTran.gameObject, true);
                    GameCommon.LoadImageByItemId(tempTran.Find("img_reward").GetComponent<Image>(), "item", item.fromItem.itemId);
                    GameCommon.SetTextByItemId(tempTran.Find("txt_desc").GetComponent<Text>(), "item", item.fromItem.itemId, "name");
                    GameCommon.SetItemCountByItemId(tempTran.Find("txt_count").GetComponent<Text>(), item.fromItem.itemId, item.fromItem.count);
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(oldCanvasGroup.DOFade(0, 1f));
                    sequence.Join(newCanvasGroup.DOFade(1, 1f));
                    sequence.AppendInterval(0.5f);
                    sequence.Append(oldCanvasGroup.DOFade(1, 1f));
                    sequence.Join(newCanvasGroup.DOFade(0, 1f));
                    sequence.AppendInterval(0.5f);
                    sequence.SetLoops(-1);
                    sequence.Play();
                    sequenceList.Add(sequence);
                }
                //设置奖品品质
                GameCommon.LoadItemQualityBgByItemId(rewardItemGoList[i].transform.Find("RewardBG").GetComponent<Image>(), rewardList[i].itemId, rewardList[i].count);
                // Assigned on every pass, so after the loop it reflects only the last reward in
                // the list.
                isRoleItem = Singleton<DecorationMgr>.Instance.IsRoleItem(rewardList[i].itemId);
                if (rewardList[i].removed == 0)
                {
                    Singleton<DecorationMgr>.Instance.AddOneClickWearList(oneClickWearInfoList, rewardList[i].itemId);
                }
            }
            // The wear button stays hidden while the store decoration window is open or when the
            // last reward is a role item. Otherwise it appears only if at least one reward was
            // added to oneClickWearInfoList.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreDecoration>())
            {
                btn_wear.gameObject.SetActive(false);
            }
            else if (isRoleItem)
            {
                btn_wear.gameObject.SetActive(false);
            }
            else
            {
                if (oneClickWearInfoList.Count > 0)
                {
                    btn_wear.gameObject.SetActive(true);
                    // Listeners are removed first because the button is reused across openings;
                    // without this, each opening would add another OneClickWear call.
                    btn_wear.onClick.RemoveAllListeners();
                    btn_wear.onClick.AddListener(() =>
                    {
                        Singleton<DecorationMgr>.Instance.OneClickWear(oneClickWearInfoList);
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
                        UIRewardPopupsMgr.Instance.wearBtnCallback?.Invoke();
                    });
                }
            }
            trans_rewardsList.GetComponent<ScrollRect>().enabled = false;

            // The panel is moved far down with the ScrollRect briefly enabled, and the code waits
            // one frame before setting the final state. Scrolling stays on only for more than 10
            // rewards, and the buttons unlock after that frame.
            originalRewardPanel.position = new Vector3(originalRewardPanel.position.x, -100000, originalRewardPanel.position.z);
            trans_rewardsList.GetComponent<ScrollRect>().enabled = true;
            yield return null;
            trans_rewardsList.GetComponent<ScrollRect>().enabled = rewardList.Count > 10;
            showBtn();
        }

        private void WhetherShowtemBg(Transform go)
        {
            // Cell backgrounds follow the manager flag, which OnDisable sets back to true after
            // each showing.
            go.Find("RewardBG").gameObject.SetActive(UIRewardPopupsMgr.Instance.showNormalWinItemBg);
        }


        private void LoadItemPicFromLocalOrWebForRewardpopups(Transform rewardGO, RewardItem itemData)
        {
            if (rewardGO==null)
            {
                return;
            }
            //设置碎片数量
            Text txt_pieceNum = rewardGO.Find("txt_pieceNum").GetComponent<Text>();
            int pieceNum = -1;
            // Items with a pieceNum entry in the item config show that number in a badge. Others
            // clear and hide the badge, since the cell may have shown one before.
            if(Singleton<ConfigFormMgr>.Instance.TryGetInt("item", out pieceNum,itemData.itemId, "pieceNum"))
            {
                txt_pieceNum.text = string.Format("{0}",pieceNum);
                GameObjectEx.SetActiveEx(txt_pieceNum.gameObject, true);
            }
            else
            {
                txt_pieceNum.text = "";
                GameObjectEx.SetActiveEx(txt_pieceNum.gameObject, false);
            }

            GameObject rawimg_reward = rewardGO.Find("rawimg_reward").gameObject;
            rawimg_reward.GetComponent<URLRawImage>().ClearImgUrl();
            RawImage rawImage = rawimg_reward.GetComponent<RawImage>();
            // Size and scale are reset before loading because a pooled cell may still carry the
            // size set for a previous reward's image.
            rawImage.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            rawImage.transform.localScale = Vector3.one;
            //设置图片
            string imgPath = "";
            // Image sources are tried in order: the configured imagePath, then a local path from
            // PlayerConfigDataMgr keyed by id and count, then pic as a URL when it starts with
            // "http", and finally pic as a local path.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imgPath,itemData.itemId, "imagePath"))
            {
                GameCommon.LoadRawImage(rawImage, imgPath, ImageSizeType.NativeSizeScale);
            }
            else
            {
                imgPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
                if (imgPath != "")
                {
                    GameCommon.LoadRawImage(rawImage, imgPath, ImageSizeType.NativeSizeScale);
                }
                else if (!string.IsNullOrEmpty(itemData.pic) && itemData.pic.StartsWith("http"))
                {
                    // URL images go through URLRawImage, whose URL was cleared above so a stale
                    // URL is not kept.
                    rawimg_reward.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                }
                else
                {
                    GameCommon.LoadRawImage(rawImage, itemData.pic, ImageSizeType.NativeSizeScale);
                }
            }
        }

        private void ResizeImage(Image image, float relativeWidth)
        {
            RectTransform rectTrans = image.GetComponent<RectTransform>();
            float width0 = rectTrans.sizeDelta.x;
            float height0 = rectTrans.sizeDelta.y;
            // Keeps the aspect ratio for the requested width, then divides both sizes by the X
            // scale. Example: a 200x100 rect, relativeWidth 100 and scale 2 give height1 = 50, so
            // the size becomes 50x25 and shows 100 wide on screen.
            float height1 = relativeWidth / width0 * height0;

            float scaleX = rectTrans.localScale.x;
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, relativeWidth / scaleX);
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height1 / scaleX);
        }

        private void SetRewardCount(Transform rewardGO, RewardItem item)
        {
            // This reward id never shows a count. Every other reward turns the count text back on,
            // because the cell may be reused.
            if (item.itemId == "user:dizhuPrivilegeExp")
            {
                rewardGO.Find("txt_count").gameObject.SetActive(false);
                return;
            }
            rewardGO.Find("txt_count").gameObject.SetActive(true);
            GameCommon.SetItemCountByItemId(rewardGO.Find("txt_count").GetComponent<Text>(), item.itemId, item.count);
        }

        private void SetRewardDesc(Transform rewardGO, RewardItem item)
        {
            Text txt_desc = rewardGO.Find("txt_desc").GetComponent<Text>();
            string name = "";
            // The configured item name takes priority, and the reward's own desc is the fallback.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out name,item.itemId, "name"))
            {
                txt_desc.text = name;
            }
            else
            {
                txt_desc.text = item.desc;
            }
            // 额外赠送标记
            rewardGO.Find("extra_img").gameObject.SetActive(item.isExtra == 1);
        }

        private void SetRewardTip()
        {
            //奖品提示
            Transform rewardTips = transform.Find("ContentRoot/rewardTips");
            // The tip text is shown only for NORMAL_WITH_TIPS; every other type hides it.
            // OnDisable hides it again regardless.
            if (RewardPopupsType.NORMAL_WITH_TIPS == rewardPopupsType)
            {
                rewardTips.gameObject.SetActive(true);
                rewardTips.GetComponent<Text>().text = UIRewardPopupsMgr.Instance.rewardTips;
            }
            else
            {
                rewardTips.gameObject.SetActive(false);
            }
        }

        private void GenNewRewardItem()
        {
            // The clone is parented beside the template, so it joins the same layout under
            // rewardPanel.
            GameObject newRewardItem = GameObject.Instantiate(originalRewardItem, originalRewardItem.transform.parent);
            rewardItemGoList.Add(newRewardItem);
        }
        /// <summary>
        /// 设置奖励界面的按钮
        /// </summary>
        private void SetButton()
        {
            // Background tapping is re-enabled first, because SetanBtnImage may have disabled it
            // during a previous opening.
            btn_bg.enabled = true;
            bool showAnBtn = UIRewardPopupsMgr.Instance.showAnotherBtn;
            btn_another.gameObject.SetActive(showAnBtn);

            SetBtnTextWidth(btn_ok, UIRewardPopupsMgr.Instance.okBtnDesc);
            SetBtnLabel(btn_ok, UIRewardPopupsMgr.Instance.okBtnLabelPath);
            if (showAnBtn)
            {
                // With two buttons, OK moves to x 170 beside the second button; alone it is
                // centered.
                btn_ok.transform.localPosition = new Vector3(170, 0, 0);
                SetBtnTextWidth(btn_another, UIRewardPopupsMgr.Instance.anotherBtnDesc);
                SetBtnLabel(btn_another, UIRewardPopupsMgr.Instance.anBtnLabelPath);
                SetanBtnImage(btn_another, UIRewardPopupsMgr.Instance.anBtnStr);
            }
            else
            {
                btn_ok.transform.localPosition = new Vector3(0, 0, 0);
            }

            // All handlers are removed before adding, because SetButton runs on every enable of
            // the same view.
            btn_ok.onClick.RemoveAllListeners();
            btn_another.onClick.RemoveAllListeners();
            btn_bg.onClick.RemoveAllListeners();

            btn_ok.onClick.AddListener(() => {
                if (!canClick)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                var callback = UIRewardPopupsMgr.Instance.okBtnCallback;
                // Logs whether a custom OK callback exists; without one, OK simply closes the
                // popup.
                QDebug.Log("恭喜获得:btn_ok:" + (callback == null).ToString());
                if (callback == null)
                {
                    
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                }
                else
                {
                    callback();
                }
               
            });

            // A background tap acts exactly like OK, using the same callback or close.
            btn_bg.onClick.AddListener(() => {
                if (!canClick)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                var callback = UIRewardPopupsMgr.Instance.okBtnCallback;
                if (callback == null)
                {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                }
                else
                {
                    callback();
                }
            });

            if (showAnBtn)
            {
                btn_another.onClick.AddListener(() => {
                    if (!canClick)
                    {
                        return;
                    }
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    var callback = UIRewardPopupsMgr.Instance.anotherBtnCallback;
                    if (callback == null)
                    {
                        // The second button has no close fallback: with no callback it only logs
                        // an error and the popup stays open.
                        QDebug.LogError("UIRewardPopups.SetButton another button's callback should not be null");
                    }
                    else
                    {
                        callback();
                    }
                });
            }

            //装饰
            btn_decoration.onClick.RemoveAllListeners();
            // Opens the decoration store and records a click event; the popup itself is left open.
            btn_decoration.onClick.AddListener(() => {
                if (!canClick)
                {
                    return;
                }

                SoundMgr.Instance.PlayVoice("btn_click_positive");
                Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.infinitecoinmore);
            });
        }

        private void SetBtnLabel(Button button, string labelPath)
        {
            Transform img_label = button.transform.Find("img_label");
            // A null or empty path hides the label image, so a label from an earlier opening does
            // not linger.
            if (labelPath != null && "" != labelPath)
            {
                img_label.gameObject.SetActive(true);
                LoadLocalImage(labelPath, img_label.GetComponent<Image>());
            }
            else
            {
                img_label.gameObject.SetActive(false);
            }
        }

        private void SetanBtnImage(Button button, string anotherStr)
        {
            Transform img_label = button.transform.Find("txt_another");
            // A non-empty string swaps the button's description for this text and turns off
            // background tapping, so only the buttons can act. An empty string restores both.
            if (anotherStr != null && "" != anotherStr)
            {
                img_label.gameObject.SetActive(true);
                img_label.GetComponent<Text>().text = anotherStr;
                button.transform.Find("txt_desc").gameObject.SetActive(false);
                btn_bg.enabled = false;
            }
            else
            {
                img_label.gameObject.SetActive(false);
                button.transform.Find("txt_desc").gameObject.SetActive(true);
                btn_bg.enabled = true;
            }
        }

        private void SetBtnTextWidth(Button button, string desc)
        {
            Text btnDesc = button.transform.Find("txt_desc").GetComponent<Text>();
            btnDesc.text = desc;

            // The text rect is resized to the measured string width, so its width follows the
            // current description.
            float width = GetTextWidth(btnDesc);
            btnDesc.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        }

        private void LoadLocalImage(string imgPath, Image image)
        {
            // The sprite is applied in the callback, so the label may show its previous sprite
            // until loading finishes; SetNativeSize then sizes it to the new sprite.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), (UnityEngine.Object imgSp) => {
                image.sprite = ((Sprite)imgSp);
                image.SetNativeSize();
            });
        }

        private float GetTextWidth(Text text)
        {
            float totalLength = 0;
            Font myFont = text.font;
            // Glyphs are requested at this size and style first, so GetCharacterInfo finds them.
            // The width is the sum of the advances; for example, glyph advances of 10 and 12 give
            // 22.
            myFont.RequestCharactersInTexture(text.text, text.fontSize, text.fontStyle);
            CharacterInfo characterInfo;
            char[] arr = text.text.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
            {
                myFont.GetCharacterInfo(arr[i], out characterInfo, text.fontSize);
                totalLength += characterInfo.advance;
            }
            return totalLength;
        }

        private bool haveDecoration()
        {
            return false;
        }

    }
}
