/*
 * Shows a reward popup that splits the UIRewardPopupsMgr reward list into two horizontal lists, a
 * main one and an extended one, each filled from a pool of cloned item objects. OnEnable reads
 * rewards, button texts, callbacks and flags from that manager, hides every pooled object, then
 * starts the UpdateData coroutine. UpdateData sets the buttons and tip text at once and fills both
 * lists 0.2 seconds later. Items that carry a fromItem get a looping cross-fade between two
 * images; those tweens are kept so the next fill can kill them. OnDisable blanks the images on
 * every pooled object and resets two manager flags.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIRewardPopupsExtendView : UIAniBaseView
    {
        const int INT_MAX_COLUMN = 5;
        /// <summary>
        /// Rewards drawn in the list_reward panel; rebuilt on each OnEnable from the manager's
        /// list.
        /// </summary>
        private List<RewardItem> rewardList = new List<RewardItem>();
        /// <summary>
        /// Rewards drawn in the list_reward_extend panel; which items land here depends on
        /// isExistCareFreeCard.
        /// </summary>
        private List<RewardItem> rewardExtendList = new List<RewardItem>();
        private RewardPopupsType rewardPopupsType = RewardPopupsType.EXTEND_REWARD;
        /// <summary>
        /// Set from privilegeLevel while splitting rewards; the last matching item wins, and
        /// SetTips reads it only when no card item is present.
        /// </summary>
        private int vipLevel = 0;
        private List<RewardItem> tomorrowGiftList;

        /// <summary>
        /// Object pool for the main list; index 0 is the scene template, and clones are appended
        /// but never removed, so the count only grows.
        /// </summary>
        private List<GameObject> rewardItemGoList;
        private List<GameObject> rewardItemExtendGoList;
        /// <summary>
        /// Looping fade tweens from the last SetRewardItems run; they stay here across OnDisable
        /// until the next fill kills them.
        /// </summary>
        private List<Sequence> sequenceList = new List<Sequence>();

        //优惠再来局优惠信息
        private Transform originalPanel;
        private GameObject originalItem;
        /// <summary>
        /// Shown only when tomorrowGiftList has entries, hidden again in OnDisable.
        /// </summary>
        private GameObject DDZ_zhaocaishu_jiesuan_diaopai;

        //贵族额外赠送信息
        private Transform originalExtendPanel;
        private GameObject originalExtendItem;

        private Button btn_ok;
        private Button btn_another;
        private Button btn_bg;

        private Text txt_desc;
        private Transform trans_background;
        private Transform trans_bg0;
        private Transform trans_bg1;
        private Transform trans_bgFx;
        private Transform trans_buttons;
        private Image img_bgtitle1;//title 新版获得道具窗口title
        private Image img_bgtitle2;//title 新版获得道具窗口title

        /// <summary>
        /// Recomputed at the start of each OnEnable, before the reward split that depends on it.
        /// </summary>
        private bool isExistCareFreeCard;//是否是畅玩卡

        public override void initView()
        {
            base.initView();
            initVars();
        }


        protected override void OnEnable()
        {
            base.OnEnable();

            rewardPopupsType = UIRewardPopupsMgr.Instance.rewardPopupsType;
                        
            rewardList.Clear();
            rewardExtendList.Clear();
            // Must run before the split below, which branches on the flag it sets.
            CheckIsExistCareFreeCard();

            //获得道具分为额外赠送和普通赠送
            List<RewardItem> rewardsTemp = UIRewardPopupsMgr.Instance.rewardList;
            this.tomorrowGiftList = UIRewardPopupsMgr.Instance.tomorrowGiftList;

            // With a card item present the split is inverted: only items with the id "item:8888"
            // go to the main list and every other item goes to the extended list, whatever its
            // privilege fields.
            if (isExistCareFreeCard)
            {
                foreach (RewardItem rewardItem in rewardsTemp)
                {
                    if (rewardItem.itemId == "item:8888")
                    {
                        rewardList.Add(rewardItem);
                    }
                    else
                    {
                        rewardExtendList.Add(rewardItem);
                    }
                }
            }
            else
            {
                foreach (RewardItem rewardItem in rewardsTemp)
                {
                    // An item counts as privilege extra when its level is zero or more and its
                    // multiplier is positive; for example level 3 and multiplier 2 goes to the
                    // extended list and sets vipLevel to 3, while multiplier 0 keeps it in the
                    // main list.
                    if (rewardItem.privilegeLevel >= 0 && rewardItem.privilegeMulti > 0)
                    {
                        vipLevel = rewardItem.privilegeLevel;//获取vip等级
                        rewardExtendList.Add(rewardItem);
                    }
                    else
                    {
                        rewardList.Add(rewardItem);
                    }
                }
            }

            // Hides every pooled object, including clones left from a larger earlier reward list,
            // so only the entries reactivated by the fill coroutines are visible.
            SetOriginalState();
            StartCoroutine(UpdateData());

            SoundMgr.Instance.PlayVoice("common_reward_interface");
            MonoSingleton<GameMgr>.Instance.SmoothStartFun(1.4f);
        }


        protected override void OnDisable()
        {
            base.OnDisable();
            // Restores the manager defaults so that a caller who changed them affects only the
            // popup that was just shown.
            UIRewardPopupsMgr.Instance.showNormalWinItemBg = true;
            UIRewardPopupsMgr.Instance.resizeRewardImg = false;

            // Loops over the whole pool, not just the entries used this time, so inactive clones
            // are blanked as well.
            for (int i = 0; i < rewardItemGoList.Count; i++)
            {
                //老道具
                var rewardImg0 = rewardItemGoList[i].transform.Find("RewardBG/RewardOld/img_reward").GetComponent<Image>();
                rewardImg0.color = new Color(1, 1, 1, 0);
                rewardImg0.sprite = null;
                rewardItemGoList[i].transform.Find("RewardBG/RewardOld/rawimg_reward").GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
                // Clearing the URL keeps a web picture from the previous showing from appearing on
                // a reused object.
                rewardItemGoList[i].transform.Find("RewardBG/RewardOld/rawimg_reward").GetComponent<URLRawImage>().ClearImgUrl();

                //切换道具
                var rewardImg1 = rewardItemGoList[i].transform.Find("RewardBG/RewardNew/img_reward").GetComponent<Image>();
                rewardImg1.color = new Color(1, 1, 1, 0);
                rewardImg1.sprite = null;
            }

            for (int i = 0; i < rewardItemExtendGoList.Count; i++)
            {
                rewardItemExtendGoList[i].transform.Find("RewardBG/img_reward").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                rewardItemExtendGoList[i].transform.Find("RewardBG/rawimg_reward").GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
                rewardItemExtendGoList[i].transform.Find("RewardBG/rawimg_reward").GetComponent<URLRawImage>().ClearImgUrl();
            }
            DDZ_zhaocaishu_jiesuan_diaopai.SetActiveEx(false);
            // Drops the manager's list so a later showing without gifts does not reuse it.
            tomorrowGiftList = null;

            MonoSingleton<GameMgr>.Instance.ClearSmoothFun();
        }

        /// <summary>
        /// Caches child references by fixed hierarchy paths; if any path is missing, Find returns
        /// null and the GetComponent or gameObject access on it throws.
        /// </summary>
        private void initVars()
        {
            var contentRoot = transform.Find("ContentRoot");

            trans_background = contentRoot.Find("Background");
            trans_bg0 = trans_background.Find("ConBG");
            trans_bg1 = trans_background.Find("ConBG1");
            trans_bgFx = trans_background.Find("CLFX01");
            trans_buttons = contentRoot.Find("Buttons");

            DDZ_zhaocaishu_jiesuan_diaopai = contentRoot.Find("DDZ_zhaocaishu_jiesuan_diaopai").gameObject;

            img_bgtitle1 = trans_background.Find("ConText/ConText1").GetComponent<Image>();
            img_bgtitle2 = trans_background.Find("ConText/ConText1/ConText2").GetComponent<Image>();

            btn_ok = trans_buttons.Find("btn_ok").GetComponent<Button>();
            btn_another = trans_buttons.Find("btn_another").GetComponent<Button>();
            btn_bg = transform.Find("BgRoot/Image").GetComponent<Button>();

            txt_desc = contentRoot.Find("RewardInfo/RewardDesc/txt_desc").GetComponent<Text>();

            //优惠道具列表
            originalPanel = transform.Find("ContentRoot/list_reward");
            originalItem = originalPanel.Find("RewardList/rewardPanel/item").gameObject;
            rewardItemGoList = new List<GameObject>();
            // The template object is the first pool entry, so a list of one reward needs no
            // cloning.
            rewardItemGoList.Add(originalItem);

            //贵族额外赠送道具列表
            originalExtendPanel = transform.Find("ContentRoot/list_reward_extend");
            originalExtendItem = originalExtendPanel.Find("RewardList/rewardPanel/item").gameObject;
            rewardItemExtendGoList = new List<GameObject>();
            rewardItemExtendGoList.Add(originalExtendItem);
        }

        private void SetOriginalState()
        {
            // Deactivates both pools completely; the fill coroutines turn back on exactly as many
            // entries as each list holds.
            for (int i = 0; i < rewardItemGoList.Count; i++)
            {
                rewardItemGoList[i].SetActive(false);
            }

            for (int i = 0; i < rewardItemExtendGoList.Count; i++)
            {
                rewardItemExtendGoList[i].SetActive(false);
            }
        }

        private IEnumerator UpdateData()
        {
            // Buttons and tip text are set before the delay, so they are visible while the lists
            // are still empty.
            SetButton();
            SetTips();
            yield return new WaitForSeconds(0.2f);
            // Both fill coroutines start here and run side by side.
            SetScrollViewList();

            // Index 0 supplies the coin count and index 1 the diamond count, so a non-empty list
            // is expected to hold at least two entries.
            if (tomorrowGiftList != null && this.tomorrowGiftList.Count > 0)
            {
                DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text =
                    GameCommon.ConvertLongNum2DisplayStr(tomorrowGiftList[0].count);

                // With no diamonds the diamond node is hidden and the coin is moved to x = 0;
                // otherwise the coin moves to x = -46 so both fit side by side.
                if (tomorrowGiftList[1].count == 0)
                {
                    DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);

                    DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text =
                       GameCommon.ConvertLongNum2DisplayStr(tomorrowGiftList[1].count);
                    DDZ_zhaocaishu_jiesuan_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46f, -16.4f);
                }
                DDZ_zhaocaishu_jiesuan_diaopai.SetActiveEx(true);
            }
        }

        private void SetScrollViewList()
        {
            StartCoroutine(SetRewardItems());
            StartCoroutine(SetRewardExtendItems());
        }

        /// <summary>
        /// Kills the old fade tweens, waits one frame, then fills one pooled object per main reward
        /// and finally scrolls the list back to its start.
        /// </summary>
        private IEnumerator SetRewardItems()
        {
            int seqCount = sequenceList.Count;
            for (int i = 0; i < seqCount; ++i)
            {
                // Kill(true) completes each sequence before killing it, and the loop works on a
                // saved count before the list is cleared.
                sequenceList[i].Kill(true);
            }

            sequenceList.Clear();
            yield return null;
            for (int i = 0; i < rewardList.Count; i++)
            {
                // Grows the pool on demand; with 7 rewards and 5 pooled objects, indices 5 and 6
                // each clone one more item.
                if (i >= rewardItemGoList.Count)
                {
                    GenNewRewardItem();
                }

                rewardItemGoList[i].SetActive(true);

                //切换奖励初始化
                var oldImageCanvasGroup = rewardItemGoList[i].transform.Find("RewardBG/RewardOld").GetComponent<CanvasGroup>();
                var newImageCanvasGroup = rewardItemGoList[i].transform.Find("RewardBG/RewardNew").GetComponent<CanvasGroup>();
                // Resets the cross-fade to its starting state, old picture opaque and new one
                // hidden, because a reused object may have been mid-fade when disabled.
                oldImageCanvasGroup.alpha = 1;
                newImageCanvasGroup.alpha = 0;

                var rewardGO = rewardItemGoList[i].transform.Find("RewardBG/RewardOld");
                var itemData = rewardList[i];
                LoadItemPicFromLocalOrWebForRewardpopups(rewardGO, itemData);
                SetRewardCount(rewardGO, itemData);
                SetRewardDesc(rewardGO, itemData);
                WhetherShowtemBg(rewardItemGoList[i].transform);
                // Only items with a non-empty fromItem id get the second picture and the fade;
                // others keep the new image at alpha 0.
                if (itemData.fromItem != null && !string.IsNullOrEmpty(itemData.fromItem.itemId))
                {
                    //显示切换后的道具
                    var rewardToItemGO = rewardItemGoList[i].transform.transform.Find("RewardBG/RewardNew");
                    rewardToItemGO.gameObject.SetActiveEx(true);
                    GameCommon.LoadImageByItemId(rewardToItemGO.Find("img_reward").GetComponent<Image>(), "item", itemData.fromItem.itemId, "imagePath");
                    GameCommon.SetTextByItemId(rewardToItemGO.Find("txt_desc").GetComponent<Text>(), "item", itemData.fromItem.itemId, "name");
                    // The name and picture come from fromItem, but the count text uses the
                    // reward's own itemId and count.
                    GameCommon.SetItemCountByItemId(rewardToItemGO.Find("txt_count").GetComponent<Text>(), rewardList[i].itemId, rewardList[i].count);

                    //添加淡入淡出动画
                    var fadeSeq = DOTween.Sequence();
                    // One cycle takes 3 seconds: a 1 s cross-fade to the new picture, a 0.5 s
                    // hold, a 1 s fade back and another 0.5 s hold; SetLoops(-1) repeats it until
                    // killed.
                    fadeSeq.Append(oldImageCanvasGroup.DOFade(0, 1.0f))
                        .Join(newImageCanvasGroup.DOFade(1, 1.0f))
                        .AppendInterval(0.5f)
                        .Append(oldImageCanvasGroup.DOFade(1, 1.0f))
                        .Join(newImageCanvasGroup.DOFade(0, 1.0f))
                        .AppendInterval(0.5f)
                        .SetLoops(-1);
                    fadeSeq.Play();
                    sequenceList.Add(fadeSeq);
                }
                GameCommon.LoadItemQualityBgByItemId(rewardItemGoList[i].transform.Find("RewardBG").GetComponent<Image>(), rewardList[i].itemId, rewardList[i].count);
            }

            // Waits a frame so the newly activated entries are laid out before the scroll position
            // is reset to the left edge.
            yield return null;
            originalPanel.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
        }

        /// <summary>
        /// Fills the extended list like SetRewardItems but without the fade, after waiting one
        /// frame.
        /// </summary>
        private IEnumerator SetRewardExtendItems()
        {
            yield return null;
            for (int j = 0; j < rewardExtendList.Count; j++)
            {
                if (j >= rewardItemExtendGoList.Count)
                {
                    GenNewRewardItemExtend();
                }
                var rewardGO = rewardItemExtendGoList[j].transform.Find("RewardBG");
                rewardItemExtendGoList[j].SetActive(true);
                LoadItemPicFromLocalOrWebForRewardpopups(rewardGO, rewardExtendList[j]);
                SetRewardCount(rewardGO, rewardExtendList[j]);
                SetRewardDesc(rewardGO, rewardExtendList[j]);
                WhetherShowtemBg(rewardItemExtendGoList[j].transform);

                GameCommon.LoadItemQualityBgByItemId(rewardGO.GetComponent<Image>(), rewardExtendList[j].itemId, rewardExtendList[j].count);
            }

            yield return null;
            originalExtendPanel.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;

        }

        private void WhetherShowtemBg(Transform go)
        {
            // Toggles the RewardBG child according to the manager flag, which OnDisable resets to
            // true.
            go.Find("RewardBG").gameObject.SetActive(UIRewardPopupsMgr.Instance.showNormalWinItemBg);
        }

        /// <summary>
        /// 获得道具界面个独立加载，从本地或者web加载道具图片
        /// </summary>
        private void LoadItemPicFromLocalOrWebForRewardpopups(Transform rewardGO, RewardItem itemData)
        {
            string imgPath = "";
            Image itemImg = rewardGO.Find("img_reward").GetComponent<Image>();
            RawImage rawImg = rewardGO.Find("rawimg_reward").GetComponent<RawImage>();

            //先从配置上发放上
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imgPath, itemData.itemId, "imagePath"))
            {
                itemImg.gameObject.SetActive(true);
                rawImg.gameObject.SetActive(false);
                GameCommon.LoadImage(itemImg, imgPath, ImageSizeType.NativeSizeScale);
            }
            else //本地图片
            {
                imgPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
                // GetLocalPicPath signals "no local picture" with an empty string, which moves on
                // to the pic field.
                if (imgPath != "")
                {
                    itemImg.gameObject.SetActive(true);
                    rawImg.gameObject.SetActive(false);
                    GameCommon.LoadImage(itemImg, imgPath, ImageSizeType.NativeSizeScale);
                }
                else
                {
                    //web上的图片
                    if (!string.IsNullOrEmpty(itemData.pic) && itemData.pic.StartsWith("http"))
                    {
                        itemImg.gameObject.SetActive(false);
                        rawImg.gameObject.SetActive(true);
                        // Setting ImgUrl hands loading to the URLRawImage component; OnDisable
                        // clears it again through ClearImgUrl.
                        rawImg.GetComponent<URLRawImage>().ImgUrl = itemData.pic;

                    }
                    else//服务器上的图片
                    {
                        // In this last branch the RawImage is shown and the Image hidden, and the
                        // picture is loaded into the RawImage.
                        itemImg.gameObject.SetActive(false);
                        rawImg.gameObject.SetActive(true);
                        GameCommon.LoadRawImage(rawImg, itemData.pic, ImageSizeType.NativeSizeScale);
                    }
                }
            }
        }

        /// <summary>
        /// 改变每个道具所占的比例大小
        /// </summary>
        private void ResizeImage(Image image, float relativeWidth)
        {
            RectTransform rt = image.GetComponent<RectTransform>();
            float w = rt.sizeDelta.x;
            float h = rt.sizeDelta.y;
            // Keeps the aspect ratio; for a 100 x 50 rect and relativeWidth 80 the height becomes
            // 40.
            float relativeHeight = relativeWidth / w * h;

            float scale = rt.localScale.x;

            // Divides by the x scale so the on-screen size matches; with scale 0.5 the rect
            // becomes 160 x 80.
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, relativeWidth / scale);
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, relativeHeight / scale);
        }

        /// <summary>
        /// 设置道具数量
        /// </summary>
        private void SetRewardCount(Transform rewardGO, RewardItem item)
        {
            // Items with this id show no count text; every other id gets its count set through
            // SetItemCountByItemId.
            if (item.itemId == "user:dizhuPrivilegeExp")
            {
                rewardGO.Find("txt_count").gameObject.SetActive(false);
            }
            else
            {
                rewardGO.Find("txt_count").gameObject.SetActive(true);
                GameCommon.SetItemCountByItemId(rewardGO.Find("txt_count").GetComponent<Text>(), item.itemId, item.count);
            }
        }

        /// <summary>
        /// 设置道具描述
        /// </summary>
        private void SetRewardDesc(Transform rewardGO, RewardItem item)
        {
            Text desc = rewardGO.Find("txt_desc").GetComponent<Text>();
            string name;
            // The configured name wins; the item's own desc field is used only when the config has
            // no name for this id.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out name, item.itemId, "name"))
            {
                desc.text = name;
            }
            else
            {
                desc.text = item.desc;
            }
            // The extra marker is shown only when isExtra is exactly 1.
            rewardGO.Find("extra_img").gameObject.SetActive(item.isExtra == 1);
        }

        /// <summary>
        /// new优惠再来局赠送新道具的对象
        /// </summary>
        private void GenNewRewardItem()
        {
            // Clones under the template's parent so the new entry joins the same list.
            rewardItemGoList.Add(Instantiate(originalItem, originalItem.transform.parent));
        }

        /// <summary>
        /// new贵族额外赠送新道具的对象
        /// </summary>
        private void GenNewRewardItemExtend()
        {
            rewardItemExtendGoList.Add(Instantiate(originalExtendItem, originalExtendItem.transform.parent));
        }

        /// <summary>
        /// 设置提示
        /// </summary>
        private void SetTips()
        {
            // The card label takes precedence over any privilege level.
            if (isExistCareFreeCard)
            {
                txt_desc.text = "畅玩卡权益";
            }
            else
            {
                if (vipLevel > 0)
                {
                    // Formats the privilege level into the tip; a vipLevel of 0 leaves the tip
                    // empty.
                    txt_desc.text = string.Format("特权{0}加赠", vipLevel);
                }
                else
                {
                    txt_desc.text = "";
                }
            }
        }

        private void SetButton()
        {
            this.btn_bg.enabled = true;
            // The flag controls both the second button's visibility and the layout: two buttons
            // sit at x = -164 and x = 164, a single one is centred at x = 0.
            bool showAnotherBtn = UIRewardPopupsMgr.Instance.showAnotherBtn;
            btn_another.gameObject.SetActive(showAnotherBtn);
            SetBtnTextWidth(btn_ok, UIRewardPopupsMgr.Instance.okBtnDesc);
            if (showAnotherBtn)
            {
                btn_ok.transform.localPosition = new Vector3(-164, 40, 0);
                btn_another.transform.localPosition = new Vector3(164, 40, 0);
                SetBtnTextWidth(btn_another, UIRewardPopupsMgr.Instance.anotherBtnDesc);
            }
            else
            {
                btn_ok.transform.localPosition = new Vector3(0, 40, 0);
            }

            // Removing old listeners first keeps repeated OnEnable calls from stacking click
            // handlers.
            btn_ok.onClick.RemoveAllListeners();
            btn_another.onClick.RemoveAllListeners();
            btn_bg.onClick.RemoveAllListeners();

            btn_ok.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                // The callback is read from the manager at click time, not when the listener is
                // added, so a later change to okBtnCallback still takes effect.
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

            // A click on the background behaves exactly like the ok button.
            btn_bg.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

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

            if (showAnotherBtn)
            {
                btn_another.onClick.AddListener(delegate ()
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");

                    // Unlike the ok button there is no default close; a missing callback only logs
                    // an error and the popup stays open.
                    RewardPopupsCallback callback = UIRewardPopupsMgr.Instance.anotherBtnCallback;
                    if (callback == null)
                    {
                        QDebug.LogError("UIRewardPopups.SetButton another button's callback should not be null");
                        return;
                    }
                    else
                    {
                        callback();
                    }
                });
            }
        }

        /// <summary>
        /// Writes the label and sets the width of its desc RectTransform to the measured text
        /// width.
        /// </summary>
        private void SetBtnTextWidth(Button button, string desc)
        {
            //设置文字尺寸和按钮尺寸
            Text buttonDesc = button.transform.Find("desc").GetComponent<Text>();
            buttonDesc.text = desc;
            float textWidth = GetTextWidth(buttonDesc);
            buttonDesc.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, textWidth);
        }

        private void LoadLocalImage(string imgPath, Image image)
        {
            // Loads asynchronously; the sprite and its native size are applied only when the
            // callback runs.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), imgSp =>
            {
                image.sprite = (Sprite)imgSp;
                image.SetNativeSize();
            });
        }

        /// <summary>
        /// 获取文本所占长度
        /// </summary>
        private float GetTextWidth(Text text)
        {
            float width = 0;

            Font font = text.font;
            //txt.text 预设文字
            font.RequestCharactersInTexture(text.text, text.fontSize, text.fontStyle);

            CharacterInfo charInfo;
            var chars = text.text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                font.GetCharacterInfo(chars[i], out charInfo, text.fontSize );
                width += charInfo.advance;
            }

            return width;
        }

        private bool haveDecoration()
        {
            return false;
        }

        private void CheckIsExistCareFreeCard()
        {
            // Reads the manager's list directly; a null or empty list leaves the flag false.
            List<RewardItem> rewardsTemp = UIRewardPopupsMgr.Instance.rewardList;

            if (rewardsTemp != null && rewardsTemp.Count > 0)
            {
                for (int i = 0; i < rewardsTemp.Count; i++)
                {
                    // Stops at the first match, so one card item anywhere in the list is enough.
                    if (rewardsTemp[i].itemId == "item:8888")
                    {
                        isExistCareFreeCard = true;
                        return;
                    }
                }
            }
            isExistCareFreeCard = false;
        }
    }
}
