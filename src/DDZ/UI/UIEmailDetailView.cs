/*
 * Shows one email in a detail popup: its title and body, a row of attachment reward tiles, a
 * logistics tip and one action button. Each time the window is enabled it takes the selected email
 * from UIEmailDetailMgr and hides every pooled reward tile. UpdateData then rebinds the button,
 * fills the text, lays out the rewards and sets the final button label, in that order. The button
 * sends a task request, asks UIEmailMgr to claim the attachment, or sends a delete request.
 * UIEmailMgr handles the replies, and its claim and delete handlers close this window. Reward
 * tiles are kept in rewardItemList and reused between openings.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIEmailDetailView : UIAniBaseView
    {
        private const string STR_TITLE_TEXT_PATH = "ContentRoot/TitleText/txt_title";
        private const string STR_CONTENT_TEXT_PATH = "ContentRoot/ContentText/txt_content";
        private const string STR_GO_CONTENT_TEXT_PATH = "ContentRoot/ContentText";
        private const string STR_ITEM_PANEL_PATH = "ContentRoot/RewardList/View/itemPanel";
        private const string AN_DELETE = "delete";
        /// <summary>
        /// Height of the content area: 280 when the email has no reward list, and 140 when reward
        /// tiles share the space (see SetContentMaskHeight).
        /// </summary>
        private const int INT_CONTENT_TEXT_HEIGHT_1 = 280;
        private const int INT_CONTENT_TEXT_HEIGHT_2 = 140;
        private const int INT_REWARD_ITEM_WIDTH = 200;

        private EmailItem emailItem = null;

        private Transform itemPanelTf = null;
        private GameObject originalItem = null;
        /// <summary>
        /// Pool of reward tiles. Index 0 is the template tile from the prefab, and later entries
        /// are clones under the same parent that stay for the life of the view.
        /// </summary>
        private List<GameObject> rewardItemList = null;
        private float maxTextWidth = 0;

        private float itemHeight = 80;

        public Transform logisticsTip = null;

        Button btn_opreate = null;
        Button btn_close = null;

        public override void initView()
        {
            base.initView();
            InitVars();
            RegisterBtnClickEvent();
        }

        /// <summary>
        /// Looks up the buttons, the grid panel and the template tile once per view instance. The
        /// pool starts with the template so that GenNewRewardItem has something to clone.
        /// </summary>
        private void InitVars()
        {
            var root = transform.Find("ContentRoot");
            btn_opreate = root.Find("Buttons/btn_get").GetComponent<Button>();
            btn_close = root.Find("Buttons/btn_x").GetComponent<Button>();
            
            this.itemPanelTf = transform.Find(STR_ITEM_PANEL_PATH);
            originalItem = itemPanelTf.Find("item").gameObject;

            rewardItemList = new List<GameObject>();
            rewardItemList.Add(originalItem);

            maxTextWidth = originalItem.transform.Find("txt_reward").GetComponent<RectTransform>().sizeDelta.x;
            
            logisticsTip = root.Find("logisticsTip");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Tiles left over from the previous email are hidden first, so an email with fewer
            // rewards shows no stale tiles. SetRewardInfo turns back on only as many as it needs.
            InActivateRewardItem();
            emailItem = UIEmailDetailMgr.Instance.emailItem;
            // Without an email there is nothing to show, so the window closes itself at once.
            if(emailItem == null)
            {
                QDebug.LogError("UIEmailDetailView.OnEnable emailItem can't be null");
                UIEmailDetailMgr.Instance.CloseWindow();
                return;
            }

            UpdateData();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Scrolls the body back to its start, so the next email opens at the top.
            SetOriCotentTextPosition();
        }

        private void InActivateRewardItem()
        {
            for (int i = 0; i < rewardItemList.Count; i++)
            {
                rewardItemList[i].SetActive(false);
            }
        }

        private void RegisterBtnClickEvent()
        {
            btn_close.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                UIEmailDetailMgr.Instance.CloseWindow();
            });
        }

        private void SetOriCotentTextPosition()
        {
            QDebug.Log("SetOriPosition");
            Transform contontFTf = transform.Find(STR_GO_CONTENT_TEXT_PATH);
            // A normalizedPosition of (1,1) puts the ScrollRect at its top end on the vertical
            // axis.
            contontFTf.GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        /// <summary>
        /// Sets a first label and rebinds the click. UpdateData later calls SetLogisticsShow, which
        /// overwrites this label.
        /// </summary>
        private void SetGetBtnClickHandler(Button button)
        {

            if (emailItem.attachment != null && emailItem.received != 1)
            {
                button.transform.Find("text").GetComponent<Text>().text = "领 取";
            }
            else
            {
                button.transform.Find("text").GetComponent<Text>().text = "删 除";
            }

            // The view is reused for every email, so old listeners are dropped here. Without this,
            // one click would also run the handlers bound for earlier emails.
            button.onClick.RemoveAllListeners();

            button.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                // The branches are tried in order. A task attachment wins even if it is unclaimed;
                // otherwise an unclaimed attachment is claimed; anything else (no attachment, or
                // already claimed) is deleted.
                if (emailItem.attachment != null && emailItem.attachment.typeid == "todotask")
                {

                    // The task's action name and each of its params are copied into a "dizhu"
                    // request. UIEmailMgr.LogisticHandler listens on the same module for replies.
                    var package = QMessageTools.GetBaseSendPackage<Item5ExchangeActionVo>("dizhu", emailItem.attachment.todotask.action);

                    var p = package.@params as Item5ExchangeActionVo;
                    p.@params = new Dictionary<string, object>();
                    foreach (var kvp in emailItem.attachment.todotask.@params)
                    {
                        p.@params[kvp.Key] = kvp.Value;
                    }

                    QMsgService.Instance.SendMsg(package);
                }
                else if (emailItem.attachment != null && emailItem.received != 1)
                {
                    UIEmailMgr.Instance.GetEmailReward(emailItem, UIEmailDetailMgr.Instance.emailItemObj);
                }
                else
                {
                    // The list row is recorded in UIEmailMgr before the request goes out. The
                    // delete reply later removes the data entry and closes this window.
                    UIEmailMgr.Instance.AddRewardItemToDeletedList(UIEmailDetailMgr.Instance.emailItemObj);

                    DeleteEmail(emailItem.id);
                    EventCenter.Instance.SendEvent(UIEventType.UI_EMAIL_DELETED);

                }
            });
        }

        /// <summary>
        /// Gives the body 140 units of height when the email carries reward assets and 280
        /// otherwise. The background gets 40 more, so 180 or 320.
        /// </summary>
        private void SetContentMaskHeight()
        {
            float contentMaskHeight = 0;

            if (emailItem.attachment != null && emailItem.attachment.assets != null)
            {
                contentMaskHeight = INT_CONTENT_TEXT_HEIGHT_2;
            }
            else
            {
                contentMaskHeight = INT_CONTENT_TEXT_HEIGHT_1;
            }

            RectTransform contentMask = transform.Find(STR_GO_CONTENT_TEXT_PATH).GetComponent<RectTransform>();
            contentMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentMaskHeight);

            Transform emailContentTf = transform.Find("ContentRoot/img_content_bg");
            emailContentTf.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentMaskHeight + 40);
        }


        private void SetEmailContentText()
        {
            SetContentMaskHeight();
            transform.Find(STR_TITLE_TEXT_PATH).GetComponent<Text>().text = emailItem.title;
            transform.Find(STR_CONTENT_TEXT_PATH).GetComponent<Text>().text = emailItem.content;
            // Resets the text's offset so a long previous body does not leave the new one
            // scrolled.
            transform.Find(STR_CONTENT_TEXT_PATH).transform.localPosition = Vector3.zero;
        }

        private void GenNewRewardItem()
        {
            // Clones go under the template's parent, the grid panel, so that its GridLayoutGroup
            // places them.
            rewardItemList.Add(Instantiate(originalItem, originalItem.transform.parent));
        }

        // 获取文本宽度
        private float GetStringTextWidth(string message, Text text)
        {
            int totalLength = 0;

            Font myFont = text.font;
            myFont.RequestCharactersInTexture(message, text.fontSize, text.fontStyle);
            CharacterInfo characterInfo = new CharacterInfo();

            char[] arr = message.ToCharArray();

            foreach (char c in arr)
            {
                myFont.GetCharacterInfo(c, out characterInfo, text.fontSize);
                totalLength += characterInfo.advance;
            }
            return totalLength;
        }

        /// <summary>
        /// Fills one tile. When the itemId is found in the "item" config table, the name and image
        /// come from there; otherwise they come from the email asset itself. The count and the
        /// claimed marker are set in both cases.
        /// </summary>
        private void SetRewardImgAndTxt(GameObject reward, EmailAsset emailAsset)
        {
            reward.SetActive(true);

            BaseConfigItem item;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out item, emailAsset.itemId))
            {
                string name;
                if (item.TryGetString(out name, "name"))
                {
                    reward.transform.Find("txt_reward").GetComponent<Text>().text = name;
                }

                string imgpath;
                if (item.TryGetString(out imgpath, "imagePath"))
                {
                    GameCommon.LoadRawImage(reward.transform.Find("img_reward").GetComponent<RawImage>(), imgpath);
                }
                else
                {
                    // With no configured image path, the picture is loaded from a URL:
                    // itemPic_yuan is preferred, and itemPic is used when it is null or empty.
                    reward.transform.Find("img_reward").GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(emailAsset.itemPic_yuan) ? emailAsset.itemPic : emailAsset.itemPic_yuan;
                }
                GameCommon.LoadItemQualityBgByItemId(reward.transform.Find("bg").GetComponent<Image>(), emailAsset.itemId, emailAsset.count);
            }
            else
            {
                reward.transform.Find("txt_reward").GetComponent<Text>().text = emailAsset.itemName;

                reward.transform.Find("img_reward").GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(emailAsset.itemPic_yuan) ? emailAsset.itemPic : emailAsset.itemPic_yuan;
                GameCommon.LoadItemQualityBgByItemId(reward.transform.Find("bg").GetComponent<Image>(), emailAsset.itemId, emailAsset.count);
            }
            GameCommon.SetItemCountByItemId(reward.transform.Find("txt_count").GetComponent<Text>(), emailAsset.itemId, emailAsset.count);

            // The claimed marker follows the whole email, so every tile of a claimed email shows
            // it.
            GameObjectEx.SetActiveEx(reward.transform.Find("haveGet").gameObject, emailItem.received == 1);
        }

        private void GetRewardItemSpaceInfo(out float spacing, out float width)
        {
            spacing = itemPanelTf.GetComponent<GridLayoutGroup>().spacing.x;
            width = 200;
        }

        /// <summary>
        /// Sizes the panel to hold count tiles in one row: tile width times count, plus one spacing
        /// between each pair of neighbours. For example, 3 tiles with spacing 20 give 200·3 + 20·2
        /// = 640.
        /// </summary>
        private void SetPanelWidth(int count)
        {
            float spacing;
            float width;
            float padding = 0;
            GetRewardItemSpaceInfo(out spacing, out width);

            float panelWidth = width * count + spacing * (count -1) + padding;
            itemPanelTf.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, panelWidth);
        }

        private void SetRewardInfo()
        {
            // Emails without an attachment or asset list leave all tiles hidden and the panel
            // width unchanged.
            if (emailItem.attachment == null || emailItem.attachment.assets == null)
            {
                return;
            }
            var assets = emailItem.attachment.assets;

            for (int i = 0; i < assets.Count; i++)
            {
                // The pool grows one tile at a time, so after this loop it holds at least
                // assets.Count tiles.
                if (i >= rewardItemList.Count)
                {
                    GenNewRewardItem();
                }
                rewardItemList[i].SetActive(true);
                SetRewardImgAndTxt(rewardItemList[i], assets[i]);
            }

            SetPanelWidth(assets.Count);
        }

        private void UpdateData()
        {
            SetGetBtnClickHandler(btn_opreate);
            SetEmailContentText();
            SetRewardInfo();
            // Runs last and sets the final button label, including "查看" for task emails, a case
            // the earlier handler setup does not label.
            SetLogisticsShow();
        }


        /// <summary>
        /// Sends a "message"/"delete" request. The reply arrives in UIEmailMgr.handlerEmailList,
        /// which drops the email and closes this window.
        /// </summary>
        private void DeleteEmail(int msgid)
        {
            var package = QMessageTools.GetBaseSendPackage<EmailMsgidVo>("message", AN_DELETE);

            var p = package.@params as EmailMsgidVo;

            p.msgid = msgid;

            QMsgService.Instance.SendMsg(package);
        }


        public void SetLogisticsShow()
        {
            // The tip is hidden first, so only a task email shows it.
            GameObjectEx.SetActiveEx(logisticsTip.gameObject, false);
            if (emailItem.attachment != null && emailItem.attachment.typeid == "todotask")
            {
                GameObjectEx.SetActiveEx(logisticsTip.gameObject, true);

                btn_opreate.transform.Find("text").GetComponent<Text>().text = "查看";
            }
            else if (emailItem.attachment != null && emailItem.received != 1)
            {
                btn_opreate.transform.Find("text").GetComponent<Text>().text = "领 取";
            }
            else
            {
                btn_opreate.transform.Find("text").GetComponent<Text>().text = "删 除";
            }
        }
    }
}
