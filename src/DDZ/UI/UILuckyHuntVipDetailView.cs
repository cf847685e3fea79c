/*
 * Shows the lucky hunt VIP bonus table, one row per VIP level with its icon and bonus percentage.
 * Rows are built once in Awake from UILuckyHuntMgr.luckyHuntInfo by cloning a row template under
 * the content, in numeric level order; SetView is empty, so later info changes leave the rows as
 * they are. Buttons use the same shared-list wiring as the main view, and the close button is the
 * only click handled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UILuckyHuntVipDetailView : UIAniBaseView
    {
        public UnityEngine.UI.Text m_Text_Text;
        public RectTransform m_content_RectTransform;
        public GameObject m_levelItem_GameObject;

        /// <summary>
        /// RegisterButton replaces this with the UIRuntimeComponents list, so UnRegisterButton's
        /// Clear empties that list too.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents _c = gameObject.GetComponent<UIRuntimeComponents>();
            _c.Reset();

            // Assignments follow the component list order, as the CurrentObject cursor hands out
            // entries one by one after Reset.
            m_Text_Text = _c.CurrentObject() as UnityEngine.UI.Text;
            m_content_RectTransform = _c.CurrentObject() as RectTransform;
            m_levelItem_GameObject = _c.CurrentObject() as GameObject;
        }

        private enum MButtonEventID
        {
            /// <summary>
            /// The only id with a branch in OnButtonClick.
            /// </summary>
            _closeBtn=1,
        }

        private void RegisterButton()
        {
            UIRuntimeComponents _c = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = _c.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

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

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // The rows are built here only; OnEnable runs an empty SetView, so reopening this
            // instance shows the rows from Awake.
            InitView();
            RegisterButton();
        }
        
        public void RegisterEventHandler()
        {
            
        }

        public void UnRegisterEventHandler()
        { 
            
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }
        
        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {


        }

        public void InitView()
        {
            InitContent();
        }

        public void SetView()
        {
            
        }

        //按钮点击事件回调
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            
            // Repeat clicks reported by HasBeenClicked are ignored.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            if (mButton.eventID == (int) MButtonEventID._closeBtn)
            {
                CloseView();
                return;
            }
        }

        public void CloseView()
        {
            // Closes only while this window is active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILuckyHuntVipDetailView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyHuntVipDetailView>();
            }
        }

        public void InitContent()
        {
            LuckyHuntInfo _info = MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntInfo;
            
            // With no info yet, the list stays empty and nothing rebuilds it later.
            if (_info == null)
            {
                return;
            }
            
            // Keys are level numbers stored as strings, and values are whole percentages.
            Dictionary<string, int> _vipDic = _info.vipAdditionalPointInfo;

            List<int> vipKey = new List<int>();
            
            foreach (var key in _vipDic.Keys)
            {
                // int.Parse throws on a key that is not a number, which ends the build before any
                // row is created.
                vipKey.Add(int.Parse(key));
            }
            
            // The numeric sort puts "10" after "9", where a string sort would put it after "1".
            vipKey.Sort();
            
            // Rows follow the sorted keys, so each row shows the level stored under its own key.
            for (int i = 0; i < vipKey.Count; i++)
            {
                int pro = _vipDic[vipKey[i].ToString()];
                
                // The template is cloned and the clone activated, so the template itself is left
                // unchanged.
                GameObject _obj = GameObject.Instantiate(m_levelItem_GameObject, m_content_RectTransform);
                _obj.SetActiveEx(true);
                UIRuntimeComponents _c = _obj.GetComponent<UIRuntimeComponents>();
                _c.Reset();
                Image _vipIcon_Image = _c.CurrentObject() as Image;
                Text _text_Text = _c.CurrentObject() as Text;
                
                // The icon index is the same level used for the lookup, e.g. the row for key "1"
                // shows vip_icon_1 and the value stored under "1".
                GameCommon.LoadImage(_vipIcon_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", vipKey[i]));
                // Example: a stored value of 15 shows as 15%.
                _text_Text.text = string.Format("{0}%", pro);
            }
        }
    }
}
