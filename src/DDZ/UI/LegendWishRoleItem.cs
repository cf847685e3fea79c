/*
 * Renders one row of the role list and reports clicks on it. LegendWishRole instantiates the row,
 * passes the role id, selection and ownership through InitParams, then calls RefreshUI. RefreshUI
 * reads the head image, name and quality frame for that id from the item config. Pressing use on a
 * role not marked as owned highlights the row and broadcasts UI_LEGENDWISH_SELECT_ROLE_ITEMID.
 * Every row listens to that event and clears its own highlight when the id is not its own, while
 * the parent window updates its portrait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DDZ.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace DDZ.UI
{
    public class LegendWishRoleItem : DDZMonoBehaviour
    {
        public URLRawImage m_head_URLRawImage;
        public Text m_txt_name_Text;
        public MButton m_btn_use_MButton;
        public GameObject m_using_GameObject;
        public GameObject m_img_bgS_GameObject;
        public GameObject m_ImageS_GameObject;
        public GameObject m_selectGObj_GameObject;
        private string _roleItemId;
        private bool _isSelected;
        private bool _haveCurRole;
        /// <summary>
        /// Reset starts reading UIRuntimeComponents from the beginning and each CurrentObject call
        /// supplies the next field, so this order must match the order stored on the object.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            m_head_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
            m_txt_name_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_btn_use_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_using_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_img_bgS_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_ImageS_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_selectGObj_GameObject = uIRuntimeComponents.CurrentObject() as GameObject; ;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents uIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                this.AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Runs backwards because RemoveButtonListener removes entries from ButtonList while the
        /// loop walks it.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                this.RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// A duplicate button is not added again, and its listeners are cleared before
        /// OnButtonClick is attached, so repeated calls leave one handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;

            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }

            mButton.RemoveAllListeners(); //为了保险起见，先都移除监听，再监听
            mButton.AddListener(this.OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;

            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        private List<MButton> ButtonList = new List<MButton>();

        enum MButtonEventID
        {
            btn_use = 1,
        }

        /// <summary>
        /// An owned role only shows a tip: it is neither highlighted nor broadcast, so the parent's
        /// curSelectRoleItem keeps its earlier value. Otherwise the row highlights itself before
        /// broadcasting. Its own RefreshSelectRole ignores a matching id and would not set the
        /// highlight.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_use:

                    if (_haveCurRole)
                    {
                        GameCommon.ShowTips("已拥有该角色");
                        return;
                    }

                    ChangeRoleSelected(true);

                    m_btn_use_MButton.HasBeenClicked();
                    m_btn_use_MButton.selectShow.SetActiveEx(true);
                    EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_SELECT_ROLE_ITEMID, _roleItemId);
                    break;
            }
        }

        /// <summary>
        /// InitUi has to run first, since RefreshUI and the click handler use the fields it binds.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        /// <summary>
        /// Stays subscribed until OnDestroy, so each live row receives every selection broadcast,
        /// including the one it sends itself.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_LEGENDWISH_SELECT_ROLE_ITEMID, RefreshSelectRole);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_LEGENDWISH_SELECT_ROLE_ITEMID, RefreshSelectRole);
        }

        protected void OnEnable()
        {
        }
        protected void OnDisable()
        {
        }

        protected void OnDestroy()
        {
            this.UnRegisterButton();
            this.UnRegisterEventHandler();
        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        public void InitView()
        {

        }

        public void SetView()
        {

        }

        /// <summary>
        /// Only stores the values; nothing is drawn until RefreshUI is called.
        /// </summary>
        public void InitParams(string roleItemId, bool isSelected, bool haveCurRole)
        {
            _roleItemId = roleItemId;
            _isSelected = isSelected;
            _haveCurRole = haveCurRole;
        }

        /// <summary>
        /// Clears the head image first so the row shows no image when the config has no
        /// paintingPath; likewise the name is blanked when there is no noUnitName. Selection comes
        /// only from _isSelected: a selected row shows both selection markers, and an unselected
        /// one also hides the button's selectShow.
        /// </summary>
        public void RefreshUI()
        {
            m_head_URLRawImage.ClearImgUrl();
            string paintingPath;
            if (ConfigFormMgr.Instance.TryGetString("item", out paintingPath, _roleItemId, "paintingPath"))
            {
                GameCommon.LoadRawImage(m_head_URLRawImage.GetComponent<RawImage>(), paintingPath);
                m_head_URLRawImage.gameObject.SetActiveEx(true);
            }

            string noUnitName;
            if (ConfigFormMgr.Instance.TryGetString("item", out noUnitName, _roleItemId, "noUnitName"))
            {
                m_txt_name_Text.text = noUnitName;
            }
            else
            {
                m_txt_name_Text.text = "";
            }

            InitLevel();

            m_using_GameObject.SetActiveEx(_isSelected);
            m_selectGObj_GameObject.SetActiveEx(_isSelected);
            if (_isSelected)
            {
                m_btn_use_MButton.HasBeenClicked();
            }
            else
            {
                m_btn_use_MButton.selectShow.SetActiveEx(false);
            }

        }

        /// <summary>
        /// Does nothing unless the item config has a levelType entry. S, A, B and C each pick their
        /// own background, title and name colour. An empty levelType uses the same assets and
        /// colour as C, and any other value leaves both paths empty with the default colour.
        /// Example: levelType A loads the bg2 and title2 sprites and colours the name (125, 0, 0).
        /// </summary>
        private void InitLevel()
        {
            string levelType;
            if (ConfigFormMgr.Instance.TryGetString("item", out levelType, _roleItemId, "levelType"))
            {
                string _bgPath = "";
                string _titlePath = "";
                Color32 _color = new Color32(0, 0x12, 0x9C, 0xFF);
                if (string.IsNullOrEmpty(levelType))
                {
                    _bgPath = "UI/Atlas/bag/NewBag_role_quality_bg0.png";
                    _titlePath = "UI/Atlas/bag/NewBag_role_quality_title0.png";
                    _color = new Color32(0, 0x12, 0x9C, 0xFF);
                }
                else if (levelType.Equals("S"))
                {
                    _bgPath = "UI/Atlas/bag/NewBag_role_quality_bg3.png";
                    _titlePath = "UI/Atlas/bag/NewBag_role_quality_title3.png";
                    _color = new Color32(0, 0x12, 0x9C, 0xFF);
                }
                else if (levelType.Equals("A"))
                {
                    _bgPath = "UI/Atlas/bag/NewBag_role_quality_bg2.png";
                    _titlePath = "UI/Atlas/bag/NewBag_role_quality_title2.png";
                    _color = new Color32(125, 0, 0, 0xFF);
                }
                else if (levelType.Equals("B"))
                {
                    _bgPath = "UI/Atlas/bag/NewBag_role_quality_bg1.png";
                    _titlePath = "UI/Atlas/bag/NewBag_role_quality_title1.png";
                    _color = new Color32(55, 0, 81, 0xFF);
                }
                else if (levelType.Equals("C"))
                {
                    _bgPath = "UI/Atlas/bag/NewBag_role_quality_bg0.png";
                    _titlePath = "UI/Atlas/bag/NewBag_role_quality_title0.png";
                    _color = new Color32(0, 0x12, 0x9C, 0xFF);
                }
                m_txt_name_Text.color = _color;
                GameCommon.LoadImage(m_img_bgS_GameObject.GetComponent<Image>(), _bgPath);
                GameCommon.LoadImage(m_ImageS_GameObject.GetComponent<Image>(), _titlePath);
            }
        }

        /// <summary>
        /// A matching id is left alone because the clicked row has already highlighted itself in
        /// OnButtonClick.
        /// </summary>
        private void RefreshSelectRole(string selectRoleItemId)
        {
            if (!_roleItemId.Equals(selectRoleItemId))
            {
                ChangeRoleSelected(false);
                m_btn_use_MButton.selectShow.SetActiveEx(false);
            }
        }


        /// <summary>
        /// Toggles only the two selection markers; the callers handle the button's selectShow.
        /// </summary>
        private void ChangeRoleSelected(bool show)
        {
            m_using_GameObject.SetActiveEx(show);
            m_selectGObj_GameObject.SetActiveEx(show);
        }
    }
}
