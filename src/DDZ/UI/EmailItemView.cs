/*
 * Shows one mail entry in a scrolling list and refreshes it from the mail manager's data.
 * RefreshCellView takes the entry at dataIndex from UIEmailMgr.emailDataList, and SetData fills
 * the row: a title and content cut to fit with "...", a click handler, the envelope sprite and red
 * point from the read state, a relative receive time, and the gift or claimed markers. Awake has
 * to run before any of this, because it resolves the child widgets that every setter writes to. A
 * click, or a call to SelectEmail, marks the mail read in the manager, redraws the read state,
 * announces the unread change, reorders the list and opens the detail window.
 */
namespace DDZ.UI
{
    using System;
    using System.Globalization;
    using DDZ.EnhancedUI.EnhancedScroller;
    using UnityEngine;
    using UnityEngine.UI;
    using Object = UnityEngine.Object;

    public class EmailItemView : EnhancedScrollerCellView
    {
        private const string STR_EAMIL_ATLAS_PATH = "UI/Atlas/email/{0}";

        /// <summary>
        /// Awake replaces this default with the width of the content text's RectTransform.
        /// </summary>
        private int maxContentTextWidth = 275;

        private string title;

        private string content;

        private string envelopPath;

        private string bgPath;

        private string contentBgPath;

        private string receiveBgPath;

        private string receiveTime;

        private string giftPath;

        private Text titleTxt;

        private Text contentTxt;

        private Image envelopImg;

        private Image bgImg;

        private Text receTimeTxt;

        private GameObject giftGo;
        
        private GameObject haveGet;

        private GameObject redPoint;

        private void Awake()
        {
            // The children are found by fixed relative paths, so renaming one in the prefab makes
            // Find return null and the chained call throw.
            titleTxt = transform.Find("txt_title").GetComponent<Text>();
            contentTxt = transform.Find("txt_content").GetComponent<Text>();
            envelopImg = transform.Find("img_envelope").GetComponent<Image>();
            bgImg = transform.Find("img_bg").GetComponent<Image>();
            receTimeTxt = transform.Find("receiveTime/txt_receive_time").GetComponent<Text>();
            giftGo = transform.Find("img_gift").gameObject;
            haveGet = transform.Find("haveGet").gameObject;
            maxContentTextWidth = (int)contentTxt.GetComponent<RectTransform>().sizeDelta.x;
            redPoint = transform.Find("redPoint").gameObject;
        }

        /// <summary>
        /// The width kept free for the "..." suffix is three times the advance of '.' at fontSize;
        /// the incoming characterInfo value is overwritten before it is read.
        /// </summary>
        private int GetEllipsisWidth(Font myFont, int fontSize, CharacterInfo characterInfo)
        {
            myFont.GetCharacterInfo('.', out characterInfo, fontSize);
            return characterInfo.advance * 3;
        }

        /// <summary>
        /// The loop adds up glyph advances and returns the index of the first character whose
        /// running width goes past 275 minus the ellipsis width, or -1 if the whole string fits.
        /// For example, with 10-unit glyphs and a 12-unit ellipsis the limit is 263, the width
        /// reaches 270 at index 26, and the method returns 26.
        /// </summary>
        private int GetTextReachBorderIndex(string message, Text text)
        {
            int width = 0;

            Font myFont = text.font;
            // The glyphs have to be in the font texture at this size and style before
            // GetCharacterInfo can report their advances.
            myFont.RequestCharactersInTexture(message, text.fontSize, text.fontStyle);
            CharacterInfo characterInfo = new CharacterInfo();

            char[] arr = message.ToCharArray();
            int ellipsisWidth = GetEllipsisWidth(myFont, text.fontSize, characterInfo);
            for (int i = 0; i < arr.Length; i++)
            {
                myFont.GetCharacterInfo(arr[i], out characterInfo, text.fontSize);
                width += characterInfo.advance;
                if (width > 275 - ellipsisWidth)
                {
                    return i;
                }
            }
            return -1;
        }

        private void SetText(EmailItem ei)
        {
            QDebug.Log("UIEmailView.text=" + ei.text);

            int reachBorderPosTitle = GetTextReachBorderIndex(ei.title, titleTxt);
            int reachBorderPosContent = GetTextReachBorderIndex(ei.content, contentTxt);

            // Substring(0, index - 1) keeps the characters before the one ahead of the overflow.
            // With index 26, the first 25 characters are shown, followed by "...".
            if (reachBorderPosTitle != -1)
            {
                titleTxt.text = ei.title.Substring(0, reachBorderPosTitle - 1) + "...";
            }
            else
            {
                titleTxt.text = ei.title;
            }

            if (reachBorderPosContent != -1)
            {
                contentTxt.text = ei.content.Substring(0, reachBorderPosContent - 1) + "...";
            }
            else
            {
                contentTxt.text = ei.content;
            }
        }

        private void SetGetBtnState(EmailItem emailItem)
        {
            Transform trans1 = bgImg.GetComponent<Transform>();
            Button eventBtn = trans1.GetComponent<Button>();
            // SetData runs on every refresh, so the old listeners are cleared first; otherwise
            // each refresh would add another one and a single click would run the handler several
            // times.
            eventBtn.onClick.RemoveAllListeners();
            eventBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                ItemBtnClickHandler(emailItem);
            });
        }

        private void SetSprite(Image image, string resName)
        {
            string path = string.Format(STR_EAMIL_ATLAS_PATH, resName);
            // The sprite arrives later through the callback, and the null checks cover a destroyed
            // view or a failed load. The envelope is shown again only after the new sprite is set,
            // because SetReadState hides it first so the previous sprite is never seen.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (Object resObj) =>
            {
                if (image != null && resObj != null)
                {
                    image.sprite = resObj as Sprite;
                    envelopImg.gameObject.SetActiveEx(true);
                }
            });
        }

        public void SelectEmail(EmailItem emailItem)
        {
            ItemBtnClickHandler(emailItem);
        }

        private void ItemBtnClickHandler(EmailItem emailItem)
        {
            // The mail is marked read before SetReadState runs, so EmailIsRead is already true and
            // the envelope switches to the opened sprite.
            Singleton<UIEmailMgr>.Instance.readEmail(emailItem.id);
            SetReadState(emailItem);
            EventCenter.Instance.SendEvent(UIEventType.UI_EMAIL_UNREAD_UPDATE);
            Singleton<UIEmailMgr>.Instance.SetEmailListDisplayOrder();
            UIEmailDetailMgr.Instance.OpenWindow(emailItem, gameObject);
        }

        private void SetReadState(EmailItem emailItem)
        {
            envelopImg.gameObject.SetActiveEx(false);
            string resName = "";
            resName = Singleton<UIEmailMgr>.Instance.EmailIsRead(emailItem.id)
                ? "img_envelope_opened.png"
                : "img_envelope_closed.png";
            redPoint.SetActive(
                !Singleton<UIEmailMgr>.Instance.EmailIsRead(emailItem.id) ||
                (emailItem.attachment != null && emailItem.received != 1 && emailItem.attachment.typeid != "todotask"));
            SetSprite(envelopImg, resName);
        }
        
        private string GetTimeData(string timestr)
        {
            // ParseExact throws FormatException for any other layout. The difference is taken
            // against local time, and the largest nonzero unit is used: 1 day 5 hours gives the
            // days label "1", while 0 days 0 hours 7 minutes gives the minutes label "7".
            var emailTime = DateTime.ParseExact(timestr, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            //现在
            var nowtime = new TimeSpan(DateTime.Now.Ticks);
            //时间差
            var diffTime = new TimeSpan(nowtime.Ticks - emailTime.Ticks);
            if (diffTime.Days > 0)
            {
                return diffTime.Days.ToString() + "天前";
            }
            else if (diffTime.Days == 0 && diffTime.Hours > 0)
            {
                return diffTime.Hours.ToString() + "小时前";
            }
            else if (diffTime.Hours == 0 && diffTime.Minutes > 0)
            {
                return diffTime.Minutes.ToString() + "分钟前";
            }
            return "1分钟内";
        }
        
        private void SetTime(EmailItem emailItem)
        {
            receTimeTxt.text = GetTimeData(emailItem.time);
        }

        private void SetGiftVisiable(EmailItem emailItem)
        {
            // received == 1 means claimed. The gift icon needs an attachment that is not yet
            // claimed, while the claimed marker follows received alone.
            var isHaveGet = emailItem.received == 1 ? true : false;
            giftGo.SetActive(emailItem.attachment != null && !isHaveGet);
            haveGet.SetActiveEx(isHaveGet);
        }
        public void SetData(int dataIndex, EmailItem emailItem)
        {
            SetText(emailItem);
            SetGetBtnState(emailItem);
            SetReadState(emailItem);
            SetTime(emailItem);
            SetGiftVisiable(emailItem);
        }

        public override void RefreshCellView()
        {
            // dataIndex is set by the scroller base class and has to lie within emailDataList.
            SetData(dataIndex, Singleton<UIEmailMgr>.Instance.emailDataList[dataIndex]);
        }
    }
}
