/*
 * Shows one day of a returning-player sign-in and requests its reward. InitView takes the day's
 * reward record, its zero-based index and a tip flag. From them it sets the day number, icon and
 * description, and the special, get and tip markers. Awake binds the widgets from the
 * UIRuntimeComponents on the same object and routes each listed button to OnButtonClick, which
 * sends the sign-in reward request for this day. OnDestroy detaches the buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UserBackSignInItemNew : DDZMonoBehaviour
    {
        private enum MButtonEventID
        {
            btn_get = 1, //按钮
        }

        public GameObject m_bg_special_GameObject;
        public GameObject m_bg_get_GameObject;
        public Text m_day_normal_Text;
        public GameObject m_day_get_GameObject;
        public GameObject m_tip_GameObject;
        public Text m_desc_Text;
        public MButton m_btn_get_MButton;
        public GameObject m_get_GameObject;
        public URLRawImage m_icon_URLRawImage;

        private List<MButton> ButtonList = new List<MButton>();

        private UserBackNewLoginReward selfInfo;//赋值给自己
        /// <summary>
        /// Zero-based position set by InitView; the displayed day and the reward request both use
        /// it plus one, and it stays 0 until InitView runs.
        /// </summary>
        public int selfIndex;

        public void InitUi()
        {
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();

            // After Reset, CurrentObject is read once per field, so this assignment order pairs
            // each field with a stored object by position.
            components.Reset();
            m_bg_special_GameObject = components.CurrentObject() as GameObject;
            m_bg_get_GameObject = components.CurrentObject() as GameObject;
            m_day_normal_Text = components.CurrentObject() as Text;
            m_day_get_GameObject = components.CurrentObject() as GameObject;
            m_tip_GameObject = components.CurrentObject() as GameObject;
            m_desc_Text = components.CurrentObject() as Text;
            m_btn_get_MButton = components.CurrentObject() as MButton;
            m_get_GameObject = components.CurrentObject() as GameObject;
            m_icon_URLRawImage = components.CurrentObject() as URLRawImage;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents component = this.gameObject.GetComponent<UIRuntimeComponents>();

            ButtonList = component.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];

                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterating from the end keeps the remaining indices valid while RemoveButtonListener
            // removes buttons from ButtonList.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];

                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        ///     添加按键监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        ///     移除按键监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        ///     按钮事件
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            //判断1秒内不重复收到点击事件
            if (mButton.HasBeenClicked())
            {
                return;
            }

            int eventID = mButton.eventID;

            if (eventID == (int)MButtonEventID.btn_get)
            {
                // Sends the one-based day: the cell at index 0 requests day 1 and index 6 requests
                // day 7, the same number InitView displays.
                UIUserBackNewActivityMgr.Instance.SendMsgUserBackSignInGetReward(selfIndex+1);
            }
        }

        #region monobehaviour callback

        /// <summary>
        /// Awake only binds widgets and buttons; the cell's content comes from a later InitView
        /// call.
        /// </summary>
        protected void Awake()
        {
            //组件初始化
            InitUi();

            //按键监听
            RegisterButton();
        }

        /// <summary>
        /// 注册事件监听
        /// </summary>
        public void RegisterEventHandler()
        {
        }

        /// <summary>
        /// 解除注册监听
        /// </summary>
        public void UnRegisterEventHandler()
        {
        }

        protected void OnEnable()
        {
        }

        protected void OnDisable()
        {
        }

        protected void OnDestroy()
        {
            // Listeners are removed only when the cell is destroyed.
            UnRegisterButton();
        }

        /// <summary>
        /// 监听事件注册
        /// </summary>
        public void OnAddListener()
        {
        }

        /// <summary>
        /// 监听事件移除
        /// </summary>
        public void OnRemoveListener()
        {
        }

        public void InitView(UserBackNewLoginReward info,int index,int isShowTip)
        {
            selfInfo = info;
            selfIndex = index;
            string content = "";
            // The index is zero-based, so index 0 displays "1".
            int day = index+1;
            // Below, isSpecial 1 shows the special background; status 1 shows the get background
            // and the get day badge, whose object must also carry the Text that receives the day
            // number; status 2 shows the get mark; isShowTip 1 shows the tip.
            content = day.ToString();
            //sp_bg_special
            m_bg_special_GameObject.SetActiveEx(info.isSpecial == 1);
            //sp_bg_get
            m_bg_get_GameObject.SetActiveEx(info.status == 1);
            //text_day
            m_day_normal_Text.text = content;
            //img_day_get
            m_day_get_GameObject.SetActiveEx(info.status == 1);
            //text_day_get
            m_day_get_GameObject.GetComponent<Text>().text = content;
            //img_icon
            m_icon_URLRawImage.ImgUrl = info.pic;
            //img_tip
            m_tip_GameObject.SetActiveEx(isShowTip == 1);
            //text_desc
            m_desc_Text.text = info.desc;
            //img_get
            m_get_GameObject.SetActiveEx(info.status == 2);
            string url;
            // Only the cell at index 6, the seventh day, can have its icon replaced: when the item
            // config table has an imagePath for the reward's itemId, that image is loaded into the
            // icon's RawImage after the URL from info.pic was assigned; otherwise the URL icon
            // stays.
            if (index == 6 && Singleton<ConfigFormMgr>.Instance.TryGetString("item", out url, info.itemId, "imagePath"))
            {
                GameCommon.LoadRawImage(m_icon_URLRawImage.GetComponent<UnityEngine.UI.RawImage>(), url);
            }
        }

        /// <summary>
        /// 各种事件触发后的界面逻辑显示
        /// </summary>
        public void SetView()
        {
        }
        #endregion monobehaviour callback
    }
}
