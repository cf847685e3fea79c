/*
 * Shows a reward popup filled from the shared UIRewardPopupsMgr state: the reward list, popup
 * type, button texts, labels and callbacks. initView caches the child transforms and seeds a pool
 * of item objects with the template item; OnEnable and OnDisable use that pool, so initView must
 * have run first. Each time the popup is enabled, every pooled item is hidden and the UpdateData
 * coroutine lays out the background and buttons at once. After a short wait it fills one pooled
 * item per reward and the tip text. The pool only grows, cloning the template, and it is reused on
 * later openings. OnDisable resets two manager flags and makes every pooled item picture
 * transparent.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIRewardPopupsYearMonsterView : UIAniBaseView
    {
        #region private fields

        // 每行最多显示8个奖励道具
        private const int INT_MAX_COLUMN = 8;
        // 当前礼包应该掉落的奖励
        private List<RewardItem> rewardList;
        // 当前已经生成的某个礼包的所有物品
        private List<GameObject> rewardItemGoList;

        /// <summary>
        /// Template panel and item; the item is cloned into the same parent whenever more rewards
        /// arrive than pooled objects exist.
        /// </summary>
        private Transform originalRewardPanel;
        private GameObject originalRewardItem;

        private Button btn_ok; // 确定按钮
        private Button btn_another; // 其他按钮
        private Button btn_bg; // 背景按钮

        private Button btn_decoration; //装修按钮

        private Transform trans_background; // 背景
        private Transform trans_bg0;
        private Transform trans_bg1;
        private Transform trans_bgFx;
        private Transform trans_rewardsList; // 奖励中心
        private Transform trans_buttons; // 底部按钮

        private Image img_bgtitle1;
        private Image img_bgtitle2;

        /// <summary>
        /// Overwritten from the manager on every OnEnable; only the NORMAL_WITH_TIPS value changes
        /// behaviour, in SetRewardTip.
        /// </summary>
        private RewardPopupsType rewardPopupsType = RewardPopupsType.YEARMONSTER;

        #endregion

        public override void initView()
        {
            base.initView();
            initVars();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Everything below reads manager state at enable time, so the manager must be filled
            // before this view is activated.
            rewardPopupsType = UIRewardPopupsMgr.Instance.rewardPopupsType;
            rewardList = UIRewardPopupsMgr.Instance.rewardList;
            // Pooled items left over from a longer earlier list stay hidden; SetRewardItems
            // re-activates only as many as the new list needs.
            SetOriginalState();
            // 动态内容
            StartCoroutine(UpdateData());

            SoundMgr.Instance.PlayVoice("common_reward_interface");
            // Paired with ClearSmoothFun in OnDisable.
            MonoSingleton<GameMgr>.Instance.SmoothStartFun(1.4f);
            // StartCoroutine above has already run UpdateData up to its first yield, so
            // SetViewShow and SetButton are done by this point; the decoration button stays hidden
            // even though SetButton wires its click handler.
            btn_decoration.gameObject.SetActive(false);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // 设置普通领取奖励弹窗的Item是否显示背景
            UIRewardPopupsMgr.Instance.showNormalWinItemBg = true;
            // resizeRewardImg is read by the picture loader, so a resize request holds for one
            // opening only.
            UIRewardPopupsMgr.Instance.resizeRewardImg = false;
            // Covers hidden pool entries too; alpha is set back to 1 only when a picture load
            // completes, so the next opening shows no stale picture before then.
            for (int i = 0; i < rewardItemGoList.Count; i++)
            {
                //POP出现顶出屏幕之外的图片
                rewardItemGoList[i].transform.Find("RewardBG/img_reward").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                rewardItemGoList[i].transform.Find("RewardBG/rawimg_reward").GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
            }

            MonoSingleton<GameMgr>.Instance.ClearSmoothFun();
        }

        #region init view

        // 初始化必要变量
        private void initVars()
        {
            Transform contentRoot = transform.Find("ContentRoot");
            trans_background = contentRoot.Find("Background");
            trans_bg0 = trans_background.Find("ConBG");
            trans_bg1 = trans_background.Find("ConBG1");
            trans_bgFx = trans_background.Find("CLFX01");
            trans_rewardsList = contentRoot.Find("RewardScrollView");
            trans_buttons = contentRoot.Find("Buttons");
            img_bgtitle1 = trans_background.Find("ConText/ConText1").GetComponent<Image>();
            img_bgtitle2 = trans_background.Find("ConText/ConText1/ConText2").GetComponent<Image>();

            btn_ok = trans_buttons.Find("btn_ok").GetComponent<Button>();
            btn_another = trans_buttons.Find("btn_another").GetComponent<Button>();
            btn_bg = transform.Find("BgRoot/Image").GetComponent<Button>();
            btn_decoration = transform.Find("ContentRoot/btn_decoration").GetComponent<Button>();
            // Slot 0 keeps the authored y and slot 1 sits 30 units lower; SetViewShow picks the
            // lower one for lists of 8 or more rewards.
            this.btn_decorationPos[0] = this.btn_decoration.transform.localPosition.y;
            this.btn_decorationPos[1] = this.btn_decoration.transform.localPosition.y - 30f;
            originalRewardPanel = transform.Find("ContentRoot/RewardScrollView/RewardList/rewardPanel");
            originalRewardItem = originalRewardPanel.Find("item").gameObject;

            rewardItemGoList = new List<GameObject>();
            // The template itself is pool entry 0, so the first reward reuses it instead of a
            // clone.
            rewardItemGoList.Add(originalRewardItem);
        }

        // 隐藏所有奖励物品
        private void SetOriginalState()
        {
            for (int i = 0; i < rewardItemGoList.Count; i++)
            {
                rewardItemGoList[i].SetActive(false);
            }
        }

        // 延迟运行，以便获得所有控件实际位置和尺寸  
        private IEnumerator UpdateData()
        {
            SetViewShow();
            SetButton();

            yield return new WaitForSeconds(0.2f);
            SetRewardList();
            SetRewardTip();
        }

        /// <summary>
        /// 设置界面根据不同的奖励数量调整界面的显示。<para/>
        /// 1,背景,按钮根据显示Item数量显示不同<para/>
        /// </summary>
        private void SetViewShow()
        {
            // Layout has two modes split at 8 rewards, for example 7 rewards keep scale 1 and
            // buttons at y -285, while 8 rewards scale the background to 1.1 and move buttons to y
            // -323. Every array used here is indexed 0 for the small mode and 1 for the large one.
            Vector3 bgScale = (rewardList.Count >= INT_MAX_COLUMN) ? bigBgScale : Vector3.one;
            trans_bg0.localScale = bgScale;
            trans_bg1.localScale = bgScale;
            trans_bgFx.localScale = bgScale;

            float fRewardListY = (rewardList.Count >= INT_MAX_COLUMN) ? rewardListPos[1] : rewardListPos[0];
            trans_rewardsList.localPosition = new Vector2(0, fRewardListY);
            float fbtnsListY = (rewardList.Count >= INT_MAX_COLUMN) ? buttonsPos[1] : buttonsPos[0];
            trans_buttons.localPosition = new Vector2(0, fbtnsListY);
            btn_decoration.transform.localPosition = new Vector2(btn_decoration.transform.localPosition.x, (rewardList.Count >= INT_MAX_COLUMN) ? btn_decorationPos[1] : btn_decorationPos[0]);

            // Shown only after scales and positions are set.
            trans_background.gameObject.SetActive(true);
        }

        // 设置奖励列表
        private void SetRewardList()
        {
            // The value is the number of full rows of 8, less one when the count is an exact
            // multiple. 16 gives 1, 17 gives 2, 24 gives 2, 25 gives 3 and is rejected, and 0
            // gives -1 and is rejected. Only 1 to 24 rewards get displayed.
            int realColumnCount = rewardList.Count / INT_MAX_COLUMN; // 16个放两行
            if ((rewardList.Count % INT_MAX_COLUMN) == 0) // 改为8的整数倍时要减1
            {
                realColumnCount--;
            }
            if ((realColumnCount >= 3) || (realColumnCount < 0))
            {
                // The popup closes without filling any items.
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                QDebug.LogError("UIRewardPopupsView.SetRewardList too many rewards, rewardCount=" + rewardList.Count);
                return;
            }

            StartCoroutine(SetRewardItems());
        }

        // 根据情况设置奖励内容
        private IEnumerator SetRewardItems()
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                // Indices are filled in order, so one clone per step is enough to keep the pool at
                // least as long as the list.
                if (i >= rewardItemGoList.Count) { GenNewRewardItem(); }
                rewardItemGoList[i].SetActive(true);
                // The picture may be applied later by an async callback, after the count and
                // description below are already set.
                LoadItemPicFromLocalOrWebForRewardpopups(rewardItemGoList[i], rewardList[i]);
                SetRewardCount(i, rewardList[i].count, rewardList[i].itemId, rewardList[i]);
                SetRewardDesc(i, rewardList[i].desc, rewardList[i].isExtra);
                WhetherShowtemBg(i);
                GameCommon.LoadItemQualityBgByItemId(rewardItemGoList[i].transform.Find("RewardBG").GetComponent<Image>(), rewardList[i].itemId, rewardList[i].count);
            }

            trans_rewardsList.GetComponent<ScrollRect>().enabled = false; // 解决高物品列表初始化时，列表飘移的问题
            // Sets the panel's world y to -100000 while the ScrollRect is briefly disabled, then
            // re-enables it for one frame before deciding its final state.
            originalRewardPanel.position = new Vector3(originalRewardPanel.position.x, -100000, originalRewardPanel.position.z);
            trans_rewardsList.GetComponent<ScrollRect>().enabled = true;
            yield return null;
            // Scrolling stays on only for 17 to 24 rewards, the three-row case; lists of 16 or
            // fewer remain fixed.
            trans_rewardsList.GetComponent<ScrollRect>().enabled = rewardList.Count > 2 * INT_MAX_COLUMN;
        }

        /// <summary>
        /// 设置普通类
        /// </summary>
        /// <param name="index"></param>
        private void WhetherShowtemBg(int index)
        {
            // Reads the manager flag at fill time; OnDisable sets it back to true, so hiding item
            // backgrounds has to be requested again for each opening.
            rewardItemGoList[index].transform.Find("RewardBG").gameObject.SetActive(UIRewardPopupsMgr.Instance.showNormalWinItemBg);
        }

        // 根据情况设置奖励图片 - 纯静态
        private void LoadItemPicFromLocalOrWebForRewardpopups(GameObject rewardGO, RewardItem itemData)
        {
            // An empty path skips the local load and goes straight to the URL picture in the else
            // branch.
            string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);

            if (path != "")
            {
                // Each item holds two overlapping pictures, a local sprite and a URL raw image,
                // and only one is made visible through alpha. The callback can run after the item
                // is destroyed, which is why it checks rewardGO first. A null asset falls back to
                // the URL, like an empty path.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate (UnityEngine.Object imgSp)
                {
                    if (rewardGO != null)
                    {
                        if (imgSp != null)
                        {
                            GameObject img_rawreward = rewardGO.transform.Find("RewardBG/rawimg_reward").gameObject;
                            Image img_reward = rewardGO.transform.Find("RewardBG/img_reward").GetComponent<Image>();
                            img_reward.sprite = (Sprite)imgSp;
                            // Resizing happens before the sprite is made visible, so the picture
                            // appears at its final size.
                            if (UIRewardPopupsMgr.Instance.resizeRewardImg)
                                ResizeImage(img_reward, UIRewardPopupsMgr.Instance.resizeToWidth);
                            img_reward.color = new Color(1, 1, 1, 1);
                            img_rawreward.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
                        }
                        else
                        {
                            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
                            GameObject rawimg_reward = rewardGO.transform.Find("RewardBG/rawimg_reward").gameObject;
                            rawimg_reward.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                            rewardGO.transform.Find("RewardBG/img_reward").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                            rawimg_reward.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
                        }
                    }
                }, true, false);
            }
            else
            {
                Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
                GameObject rawimg_reward = rewardGO.transform.Find("RewardBG/rawimg_reward").gameObject;
                rawimg_reward.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                rewardGO.transform.Find("RewardBG/img_reward").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                rawimg_reward.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
            }
        }

        /// <summary>
        /// Fits the image to a target width while keeping its aspect ratio, dividing by the x scale
        /// so the visible width equals relativeWidth. Example: size 100x50, target 80, scale 2
        /// gives rHeight 40, then width 40 and height 20. Width and x scale are expected to be
        /// non-zero.
        /// </summary>
        private void ResizeImage(Image image, float relativeWidth)
        {
            RectTransform rt = image.GetComponent<RectTransform>();
            float width = rt.sizeDelta.x;
            float height = rt.sizeDelta.y;
            float rHeight = relativeWidth / width * height;
            float scale = rt.localScale.x;
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, relativeWidth / scale);
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rHeight / scale);
        }

        // 设置道具数量
        private void SetRewardCount(int index, long count, string itemId, RewardItem info)
        {
            // This one item id shows no count text; every other id gets its count formatted by
            // GameCommon.
            if (itemId == "user:dizhuPrivilegeExp")
            {
                rewardItemGoList[index].transform.Find("RewardBG/txt_count").gameObject.SetActive(false);
                return;
            }
            else
            {
                rewardItemGoList[index].transform.Find("RewardBG/txt_count").gameObject.SetActive(true);
            }
            GameCommon.SetItemCountByItemId(rewardItemGoList[index].transform.Find("RewardBG/txt_count").GetComponent<Text>(), info.itemId, count);
        }

        //设置道具描述文字
        private void SetRewardDesc(int index, string desc, int extra = 0)
        {
            // The description is shortened by GameCommon with a limit of 10; the extra marker
            // appears only when extra is exactly 1.
            rewardItemGoList[index].transform.Find("RewardBG/txt_desc").GetComponent<Text>().text = GameCommon.LongNameToShort(desc, 10);
            rewardItemGoList[index].transform.Find("RewardBG/extra_img").gameObject.SetActive(extra == 1);
        }

        // 设置奖励说明 - 纯静态
        private void SetRewardTip()
        {
            Transform rewardTipTrans = transform.Find("ContentRoot/rewardTips");
            // The tip text is shown only for NORMAL_WITH_TIPS; every other type hides the tip
            // object.
            if (RewardPopupsType.NORMAL_WITH_TIPS == rewardPopupsType)
            {
                rewardTipTrans.gameObject.SetActive(true);
                rewardTipTrans.GetComponent<Text>().text = UIRewardPopupsMgr.Instance.rewardTips;
            }
            else
            {
                rewardTipTrans.gameObject.SetActive(false);
            }
        }

        private void GenNewRewardItem()
        {
            // The clone copies the template's current state, including whatever picture and alpha
            // it holds; the fill steps overwrite these afterwards.
            GameObject newRewardItem = Object.Instantiate(originalRewardItem, originalRewardItem.transform.parent);
            this.rewardItemGoList.Add(newRewardItem);
        }

        #endregion

        #region button

        // 设置按钮
        private void SetButton()
        {
            // Reset first because SetanBtnImage can turn the background tap off for the two-button
            // layout with replacement text.
            btn_bg.enabled = true;
            // 是否显示anotherBtn
            bool hasAnotherBtn = UIRewardPopupsMgr.Instance.showAnotherBtn;

            btn_another.gameObject.SetActive(hasAnotherBtn);
            SetBtnTextWidth(btn_ok, UIRewardPopupsMgr.Instance.okBtnDesc);
            SetBtnLabel(btn_ok, UIRewardPopupsMgr.Instance.okBtnLabelPath);

            if (hasAnotherBtn) //双按钮样式
            {
                // In the two-button layout the OK button moves to x 170; with one button it is
                // centred at 0.
                btn_ok.transform.localPosition = new Vector3(170, 0, 0);
                SetBtnTextWidth(btn_another, UIRewardPopupsMgr.Instance.anotherBtnDesc);
                // 设置另外按钮标签
                SetBtnLabel(btn_another, UIRewardPopupsMgr.Instance.anBtnLabelPath);
                // 设置另外按钮文本
                SetanBtnImage(btn_another, UIRewardPopupsMgr.Instance.anBtnStr);
            }
            else  // 单按钮样式,"继续游戏"
            {
                btn_ok.transform.localPosition = new Vector3(0, 0, 0);
            }

            // SetButton runs on every enable, so old listeners are removed first; without this
            // each opening would add one more handler per click.
            btn_ok.onClick.RemoveAllListeners();
            btn_another.onClick.RemoveAllListeners();
            btn_bg.onClick.RemoveAllListeners();

            btn_ok.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Callbacks are read from the manager at click time, not when the listener is
                // added, so a callback set after opening is still used. A null callback falls back
                // to closing the window.
                var okBtnCallback = UIRewardPopupsMgr.Instance.okBtnCallback;
                QDebug.Log("恭喜获得:btn_ok:" + (okBtnCallback == null));
                if (okBtnCallback == null) UIRewardPopupsMgr.Instance.CloseWindowNormal();
                else okBtnCallback();
            });

            // A tap on the background does the same thing as OK.
            btn_bg.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                var okBtnCallback = UIRewardPopupsMgr.Instance.okBtnCallback;
                if (okBtnCallback == null) UIRewardPopupsMgr.Instance.CloseWindowNormal();
                else okBtnCallback();
            });

            if (hasAnotherBtn)
            {
                // The listener is added only when the button is shown; a missing callback logs an
                // error and leaves the popup open.
                btn_another.onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    var anotherBtnCallback = UIRewardPopupsMgr.Instance.anotherBtnCallback;
                    if (anotherBtnCallback == null)
                    {
                        QDebug.LogError("UIRewardPopups.SetButton another button's callback should not be null");
                        return;
                    }
                    anotherBtnCallback();
                });
            }

            btn_decoration.onClick.RemoveAllListeners();
            btn_decoration.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                //显示商店装修页面
                Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
                //埋点点击
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.infinitecoinmore);
            });
        }

        /// <summary>
        /// A null or empty path hides the label, otherwise the label sprite loads asynchronously at
        /// its native size.
        /// </summary>
        private void SetBtnLabel(Button button, string labelPath)
        {
            Transform imgLabelTrans = button.transform.Find("img_label");
            if (labelPath != null && "" != labelPath)
            {
                imgLabelTrans.gameObject.SetActive(true);
                LoadLocalImage(labelPath, imgLabelTrans.GetComponent<Image>());
            }
            else
            {
                imgLabelTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// With replacement text the button's description is hidden and background taps are turned
        /// off; with none the description shows and background taps are turned back on.
        /// </summary>
        private void SetanBtnImage(Button button, string anotherStr)
        {
            Transform imgTxtAn = button.transform.Find("txt_another");
            if (anotherStr != null && "" != anotherStr)
            {
                imgTxtAn.gameObject.SetActive(true);
                imgTxtAn.GetComponent<Text>().text = anotherStr;
                button.transform.Find("txt_desc").gameObject.SetActive(false);
                this.btn_bg.enabled = false;
            }
            else
            {
                imgTxtAn.gameObject.SetActive(false);
                button.transform.Find("txt_desc").gameObject.SetActive(true);
                this.btn_bg.enabled = true;
            }
        }

        // 设置按钮描述文字
        private void SetBtnTextWidth(Button button, string desc)
        {
            // The text rect is set to the summed glyph advances, so the description box matches
            // its content before layout.
            Text txtDesc = button.transform.Find("txt_desc").GetComponent<Text>();
            txtDesc.text = desc;
            float width = GetTextWidth(txtDesc);
            txtDesc.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        }

        // 加载按钮图片
        private void LoadLocalImage(string imgPath, Image image)
        {
            // The callback does not check for a null sprite or a destroyed image.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), delegate (UnityEngine.Object imgSp)
            {
                image.sprite = (Sprite)imgSp;
                image.SetNativeSize();
            }, true, false);
        }

        // 计算文字长度
        private float GetTextWidth(Text text)
        {
            // Characters must be requested into the font texture before GetCharacterInfo can
            // report them, hence that call comes before the loop. The result is the sum of
            // advances, for example two glyphs with advances 12 and 10 give 22.
            float sumWidth = 0;
            // 获取Unity字体系统对象
            Font font = text.font;

            // 将要显示的字符存入缓存
            font.RequestCharactersInTexture(text.text, text.fontSize, text.fontStyle);
            //用于保存每个字符信息的结构体
            CharacterInfo characterInfo;
            char[] _chars = text.text.ToCharArray();
            for (int i = 0; i < _chars.Length; i++)
            {
                // 获取每个字符结构体信息
                font.GetCharacterInfo(_chars[i], out characterInfo, text.fontSize);
                // 累加字符宽度
                sumWidth += characterInfo.advance;
            }
            return sumWidth;
        }

        private bool haveDecoration()
        {
            return false;
        }
        #endregion

        #region 礼包弹窗标题背景

        /// <summary>
        /// Scale used for the background, the background effect and both background layers when
        /// there are 8 or more rewards.
        /// </summary>
        private Vector3 bigBgScale = new Vector3(1.1f, 1.1f, 1.1f);
        /// <summary>
        /// Button row y positions: index 0 for fewer than 8 rewards, index 1 for 8 or more.
        /// </summary>
        private int[] buttonsPos = new int[] { -285, -323 };
        private int[] rewardListPos = new int[] { -20, -20 };

        private string lastTitlePath = "";

        private float[] btn_decorationPos = new float[2]; //特殊问题礼包装修按钮y坐标

        #endregion
    }
}
