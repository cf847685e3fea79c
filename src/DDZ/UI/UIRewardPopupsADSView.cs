/*
 * Shows a list of rewards prepared in UIRewardPopupsMgr. Each OnEnable copies the popup type and
 * the reward list from the manager, hides every pooled item object and starts UpdateData. That
 * coroutine scales the background, places the list and buttons by reward count and wires the
 * buttons. After a 0.2 s wait it fills one item per reward, cloning the template when the pool is
 * short, and then shows or hides the tip text. Item pictures come from a local sprite when one
 * loads and from a URL through URLRawImage otherwise. OnDisable resets two manager flags and makes
 * every item picture transparent, so a picture stays invisible until its loader sets alpha to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIRewardPopupsADSView : UIAniBaseView
    {
        /// <summary>
        /// Reward count from which the larger layout is used. It is also the row size behind
        /// SetRewardList's limit.
        /// </summary>
        private const int INT_MAX_COLUMN = 5;

        /// <summary>
        /// Holds a reference to the manager's list, taken again on each enable.
        /// </summary>
        private List<RewardItem> rewardList;
        /// <summary>
        /// Pool of item objects. Index 0 is the prefab's template, later entries are its clones,
        /// and the pool is reused by index across showings.
        /// </summary>
        private List<GameObject> rewardItemGoList;
        private Transform originalRewardPanel;
        private GameObject originalRewardItem;
        private Button btn_ok;
        private Button btn_another;
        private Button btn_single;

        private Transform trans_background;

        private Transform trans_bg0;
        private Transform trans_bg1;
        private Transform trans_bgFx;

        private Transform trans_rewardsList;
		private Transform trans_buttons;

        private RewardPopupsType rewardPopupsType = RewardPopupsType.NORMALAD;

        private Vector3 bigBgScale = new Vector3(1.1f, 1.1f, 1.1f);        // 背景放大尺寸
        /// <summary>
        /// Index 0 is used for fewer than 5 rewards and index 1 for 5 or more, the same split as
        /// the background scale.
        /// </summary>
        private int[] buttonsPos = { -285, -323 };                          // 按钮y位置
        private int[] rewardListPos = { 20, -5 };                           // 奖励列表y位置

        public override void initView()
        {
            base.initView();

            initVars();
        }

		protected override void OnEnable()
		{
			base.OnEnable();

            rewardPopupsType = UIRewardPopupsMgr.Instance.rewardPopupsType;
            rewardList = UIRewardPopupsMgr.Instance.rewardList;
            QDebug.LogError((rewardList.Count > 0).ToString());

            SetOriginalState();
            StartCoroutine(UpdateData());

            SoundMgr.Instance.PlayVoice("common_reward_interface", null);

            // Paired with ClearSmoothFun in OnDisable.
            MonoSingleton<GameMgr>.Instance.SmoothStartFun(1.5f);
        }

        protected override void OnDisable()
        {
            // After the base call, the two manager flags return to their defaults (item background
            // shown, no resizing). Every pooled item's picture then becomes transparent, including
            // items unused this time.
            base.OnDisable();

            // reset status
            UIRewardPopupsMgr.Instance.showNormalWinItemBg = true;
            UIRewardPopupsMgr.Instance.resizeRewardImg = false;

            // reset the texture alpha to 0
            for (int i = 0; i < rewardItemGoList.Count; i++) {
                // Both the sprite and the raw image are cleared, because either one may have been
                // used for that slot.
                rewardItemGoList[i].transform.Find("RewardBG/img_reward").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                rewardItemGoList[i].transform.Find("RewardBG/rawimg_reward").GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
            }
            MonoSingleton<GameMgr>.Instance.ClearSmoothFun();
        }

        #region private methods

        private void initVars() {
            Transform contentRoot = transform.Find("ContentRoot");

            #region background and reward list

            trans_background = contentRoot.Find("Background");

            trans_bg0 = trans_background.Find("ConBG");
            trans_bg1 = trans_background.Find("ConBG1");
            trans_bgFx = trans_background.Find("CLFX01");

            trans_rewardsList = contentRoot.Find("RewardList");

            #endregion

            #region buttons

            trans_buttons = contentRoot.Find("Buttons");
            btn_ok = trans_buttons.Find("btn_ok").GetComponent<Button>();
            btn_another = trans_buttons.Find("btn_another").GetComponent<Button>();
            btn_single = trans_buttons.Find("btn_single").GetComponent<Button>();

            #endregion

            #region reward panel

            // The template sits inside the list root, and clones are created under the same
            // parent.
            originalRewardPanel = transform.Find("ContentRoot/RewardList/rewardPanel");
            originalRewardItem = originalRewardPanel.Find("item").gameObject;

            rewardItemGoList = new List<GameObject>();
            // The template itself is the first slot, so it is shown and filled like any clone.
            rewardItemGoList.Add(originalRewardItem);

            #endregion
        }

        private void SetOriginalState() {
            for (int i = 0; i < rewardItemGoList.Count; i++) {
                rewardItemGoList[i].SetActive(false);
            }
        }

        private IEnumerator UpdateData() {

            SetViewShow();

            SetButton();

            // Layout and buttons are already visible during this wait; the items appear only after
            // it.
            yield return new WaitForSeconds(0.2f);
            SetRewardList();

            SetRewardTip();
        }

        private void SetViewShow() {
            // when reward count reaches 5 or more, zoom the bg first
            Vector3 scale = rewardList.Count >= INT_MAX_COLUMN ? bigBgScale : Vector3.one;

            trans_bg0.localScale = scale;
            trans_bg1.localScale = scale;
            trans_bgFx.localScale = scale;

            // Five or more rewards give list y -5 and buttons y -323. Fewer rewards give y 20 and
            // y -285.
            float rewardListY = rewardList.Count >= INT_MAX_COLUMN ? rewardListPos[1] : rewardListPos[0];
            trans_rewardsList.localPosition = new Vector2(0, rewardListY);

            float buttonsY = rewardList.Count >= INT_MAX_COLUMN ? buttonsPos[1] : buttonsPos[0];
            trans_buttons.localPosition = new Vector2(0, buttonsY);

            trans_background.gameObject.SetActive(true);

        }

        private void SetRewardList() {
            // This gives the number of rows of 5 beyond the first. For example, 5 gives 0, 10
            // gives 1 and 15 gives 2, while 16 gives 3 and 0 gives -1, and both of those are
            // refused. Only 1 to 15 rewards are shown; a refused list closes the window before any
            // item is filled.
            int rewardsSplit = rewardList.Count / INT_MAX_COLUMN;
            if (rewardList.Count % INT_MAX_COLUMN == 0) {
                rewardsSplit -= 1;
            }

            if (rewardsSplit >= 3 || rewardsSplit < 0) {
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                QDebug.LogError("UIRewardPopupsView.SetRewardList too many rewards, rewardCount=" + rewardList.Count);
                return;
            }

            SetRewardItems();
        }

        private void SetRewardItems() {
            for (int i = 0; i < rewardList.Count; i++) {
                // Clones are made only when the pool is short. Pool slots beyond the current count
                // stay hidden, as SetOriginalState left them.
                if (i >= rewardItemGoList.Count) {
                    GenNewRewardItem();
                }
                rewardItemGoList[i].SetActive(true);
                
                LoadItemPicFromLocalOrWebForRewardpopups(rewardItemGoList[i], rewardList[i]);
                
                SetRewardDesc(i, rewardList[i].desc, rewardList[i].isExtra);
				WhetherShowtemBg (i);
                GameCommon.SetItemCountByItemId(rewardItemGoList[i].transform.Find("RewardBG/txt_count").GetComponent<Text>(), rewardList[i].itemId, rewardList[i].count);
                GameCommon.LoadItemQualityBgByItemId(rewardItemGoList[i].transform.Find("RewardBG").GetComponent<Image>(), rewardList[i].itemId, rewardList[i].count);
            }
        }

        // (2020年星球活动): 调取物品是否展示背景，若不展示需要在调用这个方法
		private void WhetherShowtemBg(int index){
			// Shows or hides the whole RewardBG subtree, which also holds the picture, count and
			// description, according to a manager flag that OnDisable resets to true.
			rewardItemGoList[index].transform.Find("RewardBG").gameObject.SetActive(UIRewardPopupsMgr.Instance.showNormalWinItemBg);
		}

        /// <summary>
        /// 根据传入的 rewardID 进行资源加载
        /// </summary>
        /// <param name="rewardGO"></param>
        /// <param name="itemData"></param>
        private void LoadItemPicFromLocalOrWebForRewardpopups(GameObject rewardGO, RewardItem itemData)
        {
            // An empty path means no local picture is known and goes straight to the URL. A
            // non-empty path whose load returns null falls back to the URL inside the callback.
            string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);

            if (path != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite),
                delegate (Object imgSp)
                {
                    // The callback may run after the slot was destroyed, so the slot is checked
                    // first.
                    if (rewardGO != null)
                    {
                        if (imgSp != null)
                        {
                            // 如果有本地化资源，则使用本地化的资源
                            Image image = rewardGO.transform.Find("RewardBG/img_reward").GetComponent<Image>();
                            image.sprite = (Sprite)imgSp;
                            // With resizing on, ResizeImage scales the sprite to the manager's
                            // resizeToWidth. It starts from the item's current rect size, not the
                            // sprite's own size.
                            if (UIRewardPopupsMgr.Instance.resizeRewardImg)
                            {
                                ResizeImage(image, UIRewardPopupsMgr.Instance.resizeToWidth);
                            }
                            // Alpha 1 reveals the picture that OnDisable left transparent.
                            image.color = new Color(1, 1, 1, 1);
                        }
                        else
                        {
                            // When there is no localRes, get from web
                            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
                            GameObject rawImageGO = rewardGO.transform.Find("RewardBG/rawimg_reward").gameObject;
                            rawImageGO.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                            if (UIRewardPopupsMgr.Instance.resizeRewardImg)
                            {
                                // resizeRewardImg selects the scaled native size mode; otherwise
                                // plain native size is used. URLRawImage applies either mode.
                                rawImageGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
                            }
                            else
                            {
                                rawImageGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                            }
                            rawImageGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
                        }
                    }
                }, true, false);
            }
            else
            {
                // When there is no localRes, get from web，因为是动态下载，所以存在的情况同样是未加载完毕
                Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
                GameObject rawImageGO = rewardGO.transform.Find("RewardBG/rawimg_reward").gameObject;
                rawImageGO.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                if (UIRewardPopupsMgr.Instance.resizeRewardImg)
                {
                    rawImageGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
                }
                else
                {
                    rawImageGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                }
                rawImageGO.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
            }
        }

        // 根据宽度比例缩放图片，为了有的图片必须设置宽度而且最好不超过某宽度也会变形
        private void ResizeImage(Image image, float relativeWidth) {
            RectTransform rectTransform = image.GetComponent<RectTransform>();
            float originalWidth = rectTransform.sizeDelta.x;
            float originalHeight = rectTransform.sizeDelta.y;
            // The height keeps the current aspect ratio, so a 100 by 50 rect resized to 80 gets a
            // height of 40.
            float relativeHeight = (relativeWidth / originalWidth) * originalHeight;

            // Only the x scale is read, and it divides both axes. With scale 2, the example above
            // becomes a 40 by 20 rect.
            float scale = rectTransform.localScale.x;
            // 因为图片的尺寸会根据scale而改变，所以这里要先调整尺寸然后再用实际的scale反过来调整
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, relativeWidth / scale);
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, relativeHeight / scale);
        }

        private void SetRewardDesc(int index, string desc, int extra = 0) {
            rewardItemGoList[index].transform.Find("RewardBG/txt_desc").GetComponent<Text>().text = desc;

            // Only an extra value of 1 shows the marker; 0 and any other value hide it.
            rewardItemGoList[index].transform.Find("RewardBG/extra_img").gameObject.SetActive(extra == 1);
        }

        private void SetRewardTip() {
            // The tip is shown only for NORMAL_WITH_TIPS, using the manager's text. Every other
            // type hides it, so a tip from an earlier showing does not remain.
            Transform rewardTipsTran = transform.Find("ContentRoot/rewardTips");
            if (RewardPopupsType.NORMAL_WITH_TIPS == rewardPopupsType) {
                rewardTipsTran.gameObject.SetActive(true);
                rewardTipsTran.GetComponent<Text>().text = UIRewardPopupsMgr.Instance.rewardTips;
            } else {
                rewardTipsTran.gameObject.SetActive(false);
            }
        }

        private void GenNewRewardItem() {
            // Each clone goes under the template's parent and joins the pool for later reuse.
            rewardItemGoList.Add(Object.Instantiate(originalRewardItem, originalRewardItem.transform.parent));
        }

        private void SetButton() {
            bool showAnotherBtn = UIRewardPopupsMgr.Instance.showAnotherBtn;
            // Set first from the manager flag, then overridden below when adclosed is true.
            btn_another.gameObject.SetActive(showAnotherBtn);

            if (showAnotherBtn) {
                SetBtnTextWidth(btn_another, UIRewardPopupsMgr.Instance.anotherBtnDesc);
            }

            // When adclosed is true, only btn_single is shown, whatever showAnotherBtn says.
            // Otherwise btn_ok is shown and btn_another keeps the state set above.
            if (MonoSingleton<LobbyMgr>.Instance.adclosed)
            {
                btn_single.gameObject.SetActive(true);
                btn_ok.gameObject.SetActive(false);
                btn_another.gameObject.SetActive(false);
            } else
            {
                btn_single.gameObject.SetActive(false);
                btn_ok.gameObject.SetActive(true);
            }

            
            // remove all listeners
            btn_ok.onClick.RemoveAllListeners();
            // All three buttons are cleared because SetButton runs on every enable. Without this,
            // each showing would add another handler and one tap would run the callback several
            // times.
            btn_another.onClick.RemoveAllListeners();
            btn_single.onClick.RemoveAllListeners();

            // add listener
            btn_ok.onClick.AddListener(delegate() {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                // A null okBtnCallback means a plain close. A set callback replaces the close, so
                // the window stays open unless the callback closes it.
                RewardPopupsCallback callback = UIRewardPopupsMgr.Instance.okBtnCallback;
                if (callback == null) {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                } else {
                    callback();
                }
            });

            if (showAnotherBtn) {
                btn_another.onClick.AddListener(delegate () {
                    SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                    RewardPopupsCallback callback = UIRewardPopupsMgr.Instance.anotherBtnCallback;
                    if (callback == null) {
                        // This button has no default action, so a null callback only logs an error
                        // and the window stays open.
                        QDebug.LogError("UIRewardPopups.SetButton another button's callback should not be null");
                    } else {
                        callback();
                    }
                });
            }

            // add listener
            btn_single.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                // Behaves exactly like btn_ok, which it replaces when adclosed is true.
                RewardPopupsCallback callback = UIRewardPopupsMgr.Instance.okBtnCallback;
                if (callback == null)
                {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                }
                else
                {
                    callback();
                }
            });
        }

        private void SetBtnTextWidth(Button button, string desc) {
            Text btnText = button.transform.Find("txt_desc").GetComponent<Text>();
            btnText.text = desc;
            // The label's rect is resized to the measured width of the new text.
            float width = GetTextWidth(btnText);
            btnText.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        }

        private float GetTextWidth(Text text) {
            float width = 0.0f;
            Font font = text.font;
            // Requesting the glyphs first puts them into the font texture, so GetCharacterInfo
            // below has data for this size and style.
            font.RequestCharactersInTexture(text.text, text.fontSize, text.fontStyle);
            CharacterInfo characterInfo;
            char[] arrayText = text.text.ToCharArray();
            for (int i = 0; i < arrayText.Length; i++) {
                font.GetCharacterInfo(arrayText[i], out characterInfo, text.fontSize);
                // The width is the sum of the glyph advances at the text's font size.
                width += characterInfo.advance;
            }
            return width;
        }

        #endregion
    }
}
