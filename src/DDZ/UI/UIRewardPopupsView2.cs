/*
 * Shows a reward popup whose data is read from UIRewardPopupsMgr each time the view is enabled.
 * initView caches child references and seeds a pool with the template reward item. OnEnable hides
 * the pooled items, sizes and titles the panel, fills the info texts and wires the buttons, then
 * waits 0.2 seconds in a coroutine before filling up to five reward slots, cloning the template
 * when more are needed. Title and item images get full alpha on enable and zero alpha on disable.
 * Both the OK button and the background run the manager's okBtnCallback, or close the window when
 * there is none.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIRewardPopupsView2 : UIAniBaseView
    {
        /// <summary>
        /// Used both for layout and for capacity: five or more rewards select the larger background
        /// and the lower button row, and more than five rewards stop the list from being filled at
        /// all.
        /// </summary>
        private const int INT_MAX_COLUMN = 5;

        RewardPopupsType rewardPopupsType;
        PopupsInfo popupsInfo;
        List<RewardItem> rewardList;
        /// <summary>
        /// Reward item pool: index 0 is the template already in the scene and later entries are
        /// clones. The pool only grows, so entries beyond the current reward count stay hidden
        /// after SetOriginalState.
        /// </summary>
        List<GameObject> rewardItemGoList;

        private GameObject originalRewardItem = null;
        private Button btn_ok;
        private Button btn_bg;
        private Transform trans_background;
        private Transform trans_bg0;
        private Transform trans_bg1;
        private Transform trans_bgFx;
        private Transform trans_rewardsList;
        private Transform trans_buttons;
        private Transform trans_titlebg;
        private Transform trans_ranktxt;
        private Image img_bgtitle1;
        private Image img_bgtitle2;
        private Image img_titletxt;
        private Text txt_rewardTip;
        private Text txt_rewardDesc;

        /// <summary>
        /// In each array, index 0 is used for fewer than five rewards and index 1 for five or more.
        /// Both rewardListPos entries are -30, so the list's y is the same either way.
        /// </summary>
        Vector3 bigBgScale = new Vector3(1.1f, 1.1f, 1.1f);
        int[] buttonsPos = { -285, -323 };
        int[] rewardListPos = { -30, -30 };

        /// <summary>
        /// OnEnable and OnDisable dereference the references cached here, so initView has to run
        /// before the view is first enabled.
        /// </summary>
        public override void initView()
        {            
            base.initView();
            initVars();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // These values are copied from the manager on every enable, so the manager must be
            // filled before the window is activated.
            rewardPopupsType = UIRewardPopupsMgr.Instance.rewardPopupsType;
            popupsInfo = UIRewardPopupsMgr.Instance.popupsInfo;
            rewardList = UIRewardPopupsMgr.Instance.rewardList;

            // Hiding every pooled item first keeps items from an earlier, larger reward set off
            // screen. StartCoroutine runs UpdateData synchronously up to its yield, so layout,
            // title, info and buttons are set in this frame, and the reward items appear 0.2
            // seconds later.
            SetOriginalState();
            StartCoroutine(UpdateData());

            ShowDatas();

            SoundMgr.Instance.PlayVoice("common_reward_interface");
            // Paired with ClearSmoothFun in OnDisable.
            MonoSingleton<GameMgr>.Instance.SmoothStartFun(1.4f);
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // Alpha is zeroed on every pooled item, including hidden ones; ShowDatas sets it back
            // to 1 on the next enable.
            for (int i = 0; i < rewardItemGoList.Count; i++)
            {
                rewardItemGoList[i].transform.Find("RewardBG/img_reward").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                rewardItemGoList[i].transform.Find("RewardBG/rawimg_reward").GetComponent<RawImage>().color = new Color(1f, 1f, 1f, 0f);
            }

            img_bgtitle1.color = new Color(1f, 1f, 1f, 0f);
            img_bgtitle2.color = new Color(1f, 1f, 1f, 0f);
            trans_titlebg.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            trans_titlebg.transform.Find("img_title_txt").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);            
            MonoSingleton<GameMgr>.Instance.ClearSmoothFun();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        void initVars()
        {
            // All lookups use fixed hierarchy paths; if a child is renamed or moved, Find returns
            // null and the following member access throws.
            Transform contentRoot = transform.Find("ContentRoot");
            trans_background = contentRoot.Find("Background");
            trans_bg0 = trans_background.Find("ConBG");
            trans_bg1 = trans_background.Find("ConBG1");
            trans_bgFx = trans_background.Find("CLFX01");
            trans_rewardsList = contentRoot.Find("RewardList");
            trans_buttons = contentRoot.Find("Buttons");            
            trans_titlebg = contentRoot.Find("RewardInfo/topDesc/desc/img_title_bg");
            trans_ranktxt = contentRoot.Find("RewardInfo/topDesc/desc/txt_rank");
            img_bgtitle1 = trans_background.Find("ConText/ConText1").GetComponent<Image>();
            img_bgtitle2 = trans_background.Find("ConText/ConText1/ConText2").GetComponent<Image>();
            img_titletxt = trans_titlebg.transform.Find("img_title_txt").GetComponent<Image>();
            btn_ok = trans_buttons.Find("btn_ok").GetComponent<Button>();
            btn_bg = transform.Find("BgRoot/Image").GetComponent<Button>();            
            txt_rewardTip = contentRoot.Find("RewardInfo/topDesc/txt_rewardTip").GetComponent<Text>();
            txt_rewardDesc = contentRoot.Find("RewardInfo/RewardDesc/txt_desc").GetComponent<Text>();

            // Clones made by GenNewRewardItem are parented under the same node as this template.
            originalRewardItem = transform.Find("ContentRoot/RewardList/rewardPanel/item").gameObject;
            rewardItemGoList = new List<GameObject>();
            rewardItemGoList.Add(originalRewardItem);
        }

        void ShowDatas()
        {
            for (int i = 0; i < rewardItemGoList.Count; i++)
            {
                rewardItemGoList[i].transform.Find("RewardBG/img_reward").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                rewardItemGoList[i].transform.Find("RewardBG/rawimg_reward").GetComponent<RawImage>().color = new Color(1f, 1f, 1f, 1f);
            }

            img_bgtitle1.color = new Color(1f, 1f, 1f, 1f);
            img_bgtitle2.color = new Color(1f, 1f, 1f, 1f);
            trans_titlebg.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            trans_titlebg.transform.Find("img_title_txt").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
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
            SetViewShow();
            SetTitle();
            SetPopupsInfo();
            SetButton();
            
            yield return new WaitForSeconds(0.2f);

            SetRewardList();
        }

        void SetViewShow()
        {
            // Example: 3 rewards keep scale 1 and put the buttons at y -285, while 5 rewards scale
            // the background pieces to 1.1 and move the buttons to y -323.
            Vector3 bgScale = rewardList.Count >= INT_MAX_COLUMN ? bigBgScale : Vector3.one;
            trans_bg0.localScale = bgScale;
            trans_bg1.localScale = bgScale;
            trans_bgFx.localScale = bgScale;

            float rewardPosY = rewardList.Count >= INT_MAX_COLUMN ? rewardListPos[1] : rewardListPos[0];            
            trans_rewardsList.localPosition = new Vector2(0, rewardPosY);

            float buttonsPosY = rewardList.Count >= INT_MAX_COLUMN ? buttonsPos[1] : buttonsPos[0];
            trans_buttons.localPosition = new Vector2(0, buttonsPosY);
        }

        void SetTitle()
        {
            // A type outside the three cases leaves the path empty. Because lastTitlePath also
            // starts empty, such a type on the first showing loads no title image.
            string tilte = "";
            switch (rewardPopupsType)
            {
                case RewardPopupsType.ACHIEVEMENT:
                    tilte = "UI/Atlas/rewardPopWindow/title_achievement.png";
                    break;
                case RewardPopupsType.MATCH:
                    tilte = "UI/Atlas/rewardPopWindow/title_match.png";
                    break;
                case RewardPopupsType.TITLE:
                    tilte = "UI/Atlas/rewardPopWindow/title_title.png";
                    break;
            }           

            SetTitleImg(tilte, rewardList.Count);
        }

        /// <summary>
        /// Holds the last title path loaded, so reopening with the same popup type keeps the
        /// current sprites instead of reloading them.
        /// </summary>
        string lastTitlePath = "";
        void SetTitleImg(string titlePath, int rewardCount)
        {
            img_bgtitle1.gameObject.SetActive(true);
            img_bgtitle2.gameObject.SetActive(true);

            // Skipping LoadLocalImage when the path is unchanged matters because that method first
            // shrinks the image to zero size.
            if (titlePath != lastTitlePath)
            {
                LoadLocalImage(titlePath, img_bgtitle1);
                LoadLocalImage(titlePath, img_bgtitle2);
            }
            lastTitlePath = titlePath;
        }

        void SetPopupsInfo()
        {
            // ACHIEVEMENT and TITLE show the title graphics and MATCH shows the rank text. Any
            // other type shows neither.
            bool showTitle = false;
            bool showRank = false;
            switch (rewardPopupsType)
            {
                case RewardPopupsType.ACHIEVEMENT:
                    showTitle = true;
                    break;
                case RewardPopupsType.MATCH:
                    showRank = true;
                    break;
                case RewardPopupsType.TITLE:
                    showTitle = true;
                    break;
            }
            
            //Text
            txt_rewardTip.text = popupsInfo.rewardTip;

            //title
            trans_titlebg.gameObject.SetActive(showTitle);
            if (showTitle)
            {
                LoadLocalImage(popupsInfo.titleBgPath, trans_titlebg.GetComponent<Image>());
                LoadLocalImage(popupsInfo.titleTextPath, img_titletxt);
            }

            //rank
            trans_ranktxt.gameObject.SetActive(showRank);
            if (showRank)
            {
                // The rank number is wrapped in a size-60 rich-text tag inside the surrounding
                // label.
                trans_ranktxt.GetComponent<Text>().text = string.Format("第<size=60>  {0}  </size>名", popupsInfo.rank);
            }

            //Desc        
            txt_rewardDesc.text = popupsInfo.rewardDesc;
            // Width is the sum of the glyph advances plus 40 units of padding. For example, 10
            // glyphs with an advance of 24 give 280.
            float fixedWidth = GetTextWidth(txt_rewardDesc) + 40;                                 
            txt_rewardDesc.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fixedWidth);
        }
     
        void SetRewardList()
        {
            // Ceiling division by INT_MAX_COLUMN. With 5 rewards, 4/5+1 = 1 column, so the items
            // are filled. With 6 rewards, 5/5+1 = 2, so an error is logged and no item is shown.
            // With 0 rewards, integer division truncates -1/5 to 0, giving 1, and the loop below
            // simply does nothing.
            int rewardColumnCount = (rewardList.Count - 1) / INT_MAX_COLUMN + 1;
            if (rewardColumnCount > 1)
            {
                QDebug.LogError("UIRewardPopupsView2.SetRewardList too many rewards, rewardCount=" + rewardList.Count);
                return;
            }
            SetRewardItems();         
        }

        void SetRewardItems()
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                // i grows by one and each shortfall adds exactly one clone, so rewardItemGoList[i]
                // exists after this check.
                if (i >= rewardItemGoList.Count)
                {
                    GenNewRewardItem();
                }

                rewardItemGoList[i].SetActive(true);
                LoadItemPicFromLocalOrWebForRewardpopups2(rewardItemGoList[i], rewardList[i]);
                SetRewardCount(i, rewardList[i].count);
                SetRewardDesc(i, rewardList[i].desc);
                GameCommon.LoadItemQualityBgByItemId(rewardItemGoList[i].transform.Find("RewardBG").GetComponent<Image>(), rewardList[i].itemId, rewardList[i].count);
            }
        }

        /// <summary>
        /// Picks a picture source in priority order: the item config's imagePath, then a local path
        /// keyed by item id and count, then an http URL handed to URLRawImage, and finally
        /// LoadRawImage with the raw pic string. The first two sources show the Image child and the
        /// last two show the RawImage child.
        /// </summary>
        void LoadItemPicFromLocalOrWebForRewardpopups2(GameObject rewardGO, RewardItem itemData)
        {            
            string imgPath = "";
            Image itemImg = rewardGO.transform.Find("RewardBG/img_reward").GetComponent<Image>();
            RawImage itemRawImg = rewardGO.transform.Find("RewardBG/rawimg_reward").GetComponent<RawImage>();

            // Reads the "imagePath" field of the "item" config row for this item id.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imgPath, itemData.itemId, "imagePath"))
            {
                itemImg.gameObject.SetActiveEx(true);
                itemRawImg.gameObject.SetActiveEx(false);
                GameCommon.LoadImage(itemImg, imgPath);
                return;
            }

            imgPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
            // An empty string from GetLocalPicPath means there is no local picture, so the lookup
            // falls through to the pic field.
            if (imgPath != "")
            {
                itemImg.gameObject.SetActiveEx(true);
                itemRawImg.gameObject.SetActiveEx(false);
                GameCommon.LoadImage(itemImg, imgPath);
                return;
            }
            
            // The "http" prefix test also matches https URLs.
            if (!string.IsNullOrEmpty(itemData.pic) && itemData.pic.StartsWith("http"))
            {
                itemImg.gameObject.SetActiveEx(false);
                itemRawImg.gameObject.SetActiveEx(true);                
                itemRawImg.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                return;
            }

            // On this last path the Image is hidden and the raw image object is shown, so the
            // loaded raw picture is visible.
            itemImg.gameObject.SetActiveEx(false);
            itemRawImg.gameObject.SetActiveEx(true);
            GameCommon.LoadRawImage(itemRawImg, itemData.pic, ImageSizeType.NativeSizeScale);
        }

        void SetRewardCount(int index, long count)
        {
            // The long count goes through GameCommon's display formatter rather than a plain
            // ToString.
            rewardItemGoList[index].transform.Find("RewardBG/txt_count").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrStore(count);
        }

        void SetRewardDesc(int index, string desc)
        {
            rewardItemGoList[index].transform.Find("RewardBG/txt_desc").GetComponent<Text>().text = desc;
        }

        void GenNewRewardItem()
        {
            // Instantiate with a parent adds the clone as that parent's last child, so the new
            // slot follows the existing ones.
            rewardItemGoList.Add(Instantiate(originalRewardItem, originalRewardItem.transform.parent));
        }

        void SetButton()
        {
            // SetButton runs on every enable. Without RemoveAllListeners, each reopening would add
            // another handler, and a single click would fire the callback several times.
            btn_ok.onClick.RemoveAllListeners();
            btn_ok.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                RewardPopupsCallback callBack = UIRewardPopupsMgr.Instance.okBtnCallback;
                // With no callback, the popup closes itself through CloseWindow2. When a callback
                // is set, only the callback runs, and this handler does not close the window.
                if (callBack == null)
                {
                    UIRewardPopupsMgr.Instance.CloseWindow2();
                    return;
                }
                callBack();
            });

            btn_bg.onClick.RemoveAllListeners();
            // The background click mirrors the OK button exactly.
            btn_bg.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                RewardPopupsCallback callBack = UIRewardPopupsMgr.Instance.okBtnCallback;
                if (callBack == null)
                {
                    UIRewardPopupsMgr.Instance.CloseWindow2();
                    return;
                }
                callBack();
            });
        }

        void LoadLocalImage(string imgPath, Image image)
        {            
            // Shrinking to zero size hides the previous sprite until the async load completes.
            // SetNativeSize then restores the size. If the load returns null or the Image is
            // destroyed, it stays at zero size.
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
            image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), (UnityEngine.Object imgSp) =>
            {
                if (image == null || imgSp == null)
                {
                    return;
                }                
                image.sprite = imgSp as Sprite;
                image.SetNativeSize();
                image.color = new Color(1f, 1f, 1f, 1f);
            });
        }

        float GetTextWidth(Text text)
        {
            float w = 0f;
            Font font = text.font;
            // Requesting the characters first puts their glyphs into the font texture at this size
            // and style, so GetCharacterInfo can report their advances.
            font.RequestCharactersInTexture(text.text, text.fontSize, text.fontStyle);
            CharacterInfo info = new CharacterInfo();
            char[] chs = text.text.ToCharArray();
            for (int i = 0, n = chs.Length; i < n; i++)
            {
                font.GetCharacterInfo(chs[i], out info, text.fontSize);
                w += info.advance;
            }

            return w;
        }
    }
}
