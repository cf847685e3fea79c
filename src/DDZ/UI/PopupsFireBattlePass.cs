/*
 * Displays one reward item with its icon, amount text, name and a state overlay that marks it as
 * locked, claimable or claimed. SetData stores the item info and whether it belongs to the paid
 * track, hides every overlay, then shows the ones the state and flags select and applies free or
 * paid colours. The item's button is shown only in the locked and claimed states. A click either
 * opens a preview window for previewable items, or hands the item and its world position to
 * FireBattlePassMgr and raises a refresh event whose argument tells listeners which case occurred.
 * Awake binds the fields and buttons itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
namespace DDZ.UI
{

    public class PopupsFireBattlePass : DDZMonoBehaviour
    {
        public Image m_iconImg_Image;
        public GameObject m_lockImg_GameObject;
        public Text m_numTxt_Text;
        public Text m_descTxt_Text;
        public GameObject m_iconBG1_GameObject;
        public GameObject m_canGetImg_GameObject;
        public GameObject m_hasGetImg_GameObject;
        public GameObject m_state_GameObject;
        public Image m_circleBGImg_Image;
        public GameObject m_iconBG2_GameObject;
        public GameObject m_circleBGImg_GameObject;
        public MButton m_btn_MButton;

        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Info from the latest SetData, read by the click handler; while it is null, clicks do
        /// nothing.
        /// </summary>
        private FireBattlePassPopupsInfo _firePopupsInfo;

        /// <summary>
        /// True for paid-track items; it is stored even when the info passed in is null.
        /// </summary>
        private bool _isCostReward;

        public void InitUi()
        {
            var uigo = gameObject.GetComponent<UIRuntimeComponents>();
            uigo.Reset();
            // Same sequential binding as in the row class: the field order must match the
            // component's stored order.
            this.m_iconImg_Image = uigo.CurrentObject() as Image;
            this.m_lockImg_GameObject = uigo.CurrentObject() as GameObject;
            this.m_numTxt_Text = uigo.CurrentObject() as Text;
            this.m_descTxt_Text = uigo.CurrentObject() as Text;
            this.m_iconBG1_GameObject = uigo.CurrentObject() as GameObject;
            this.m_canGetImg_GameObject = uigo.CurrentObject() as GameObject;
            this.m_hasGetImg_GameObject = uigo.CurrentObject() as GameObject;
            this.m_state_GameObject = uigo.CurrentObject() as GameObject;
            this.m_circleBGImg_Image = uigo.CurrentObject() as Image;
            this.m_iconBG2_GameObject = uigo.CurrentObject() as GameObject;
            this.m_circleBGImg_GameObject = uigo.CurrentObject() as GameObject;
            this.m_btn_MButton = uigo.CurrentObject() as MButton;
        }
        //数据注册绑定
        private void RegisterButton()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList becomes the component's own list, so the Clear in UnRegisterButton
            // empties that list as well.
            ButtonList = uiComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// 注销按钮
        /// </summary>
        private void UnRegisterButton()
        {
            // Backwards, because RemoveButtonListener removes from this same list while it is
            // being walked.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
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
        private enum MButtonEventID
        {
            /// <summary>
            /// Only eventID 1 is handled; any other id falls to the default case and does nothing.
            /// </summary>
            btn = 1
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            //防止重复点击
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn:
                    if(_firePopupsInfo != null)
                    {
                        // Previewable items open the preview window, and the refresh event with 0
                        // is sent from the open callback after SetView has run.
                        if(_firePopupsInfo.canShow)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPreviewTableShowView>((view) =>
                            {
                                (view as UIPreviewTableShowView).SetView(_firePopupsInfo.itemId, _firePopupsInfo.emojiName);
                                EventCenter.Instance.SendEvent(EventID.RefreshLeftFireBattlePassBtnState, 0);
                            });
                        }
                        else
                        {
                            // A paid-track item while the pass is locked raises the event with 2
                            // and skips the tip; break leaves the switch.
                            if(_isCostReward && !MonoSingleton<FireBattlePassMgr>.Instance.GetUnlockState())
                            {
                                EventCenter.Instance.SendEvent(EventID.RefreshLeftFireBattlePassBtnState, 2);
                                break;
                            }
                            // Position and info are stored on the shared manager before the event
                            // with 1 is sent, so a listener that reads them sees this item.
                            MonoSingleton<FireBattlePassMgr>.Instance.tipsPos = transform.position;
                            MonoSingleton<FireBattlePassMgr>.Instance.TipsItemIdInfo = _firePopupsInfo;
                            EventCenter.Instance.SendEvent(EventID.RefreshLeftFireBattlePassBtnState, 1);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        //注销Awake
        protected void Awake()
        {
            // Unlike the row class, this Awake binds the fields itself; ItemRewardFirePass still
            // calls InitUi after AddComponent so the fields exist before Awake has run.
            InitUi();
            InitView();
            //数据注册绑定
            RegisterButton();
        }
        //注销Destroy
        protected void OnDestroy()
        {
            //注销按钮
            UnRegisterButton();
        }

        public void InitView()
        {

        }

        /// <summary>
        /// Defaults: state -1 hides the state overlay, isShowdesc shows the name, and the other
        /// flags are off, which gives an unlocked free-track look.
        /// </summary>
        public void SetData(FireBattlePassPopupsInfo info, int state = -1, bool isShowLock = false, bool isShowdesc = true, bool isLowerThanLevel = false, bool isCostReward = false)
        {
            _firePopupsInfo = info;
            _isCostReward = isCostReward;
            // Null info returns before any view change, leaving whatever a previous call drew.
            if (_firePopupsInfo == null)
            {
                return;
            }
            // The button and every overlay are turned off first, so each call rebuilds the look
            // from scratch whatever the previous state was.
            m_btn_MButton.gameObject.SetActiveEx(false);
            // When forever is 1 a fixed label replaces the count; otherwise the text is "x"
            // followed by the count formatted by ConvertLongNum2DisplayStrNew.
            m_numTxt_Text.text = info.forever == 1 ? "永久" : "x" + GameCommon.ConvertLongNum2DisplayStrNew(_firePopupsInfo.count);
            GameCommon.LoadImageByItemId(m_iconImg_Image, "item", _firePopupsInfo.itemId, "imagePath");
            GameCommon.SetTextByItemId(m_descTxt_Text, "item", new[] { _firePopupsInfo.itemId, "name" });
            m_lockImg_GameObject.SetActive(false);
            m_canGetImg_GameObject.SetActive(false);
            m_hasGetImg_GameObject.SetActive(false);
            m_circleBGImg_GameObject.SetActive(false);
            if (state < 0)
            {
                m_state_GameObject.SetActive(false);
            }
            else
            {
                m_state_GameObject.SetActive(true);
                // The lock flag takes precedence over state: a locked item shows the button, the
                // circle backdrop and either the claimable mark (level reached and state 0) or the
                // lock image.
                if (isShowLock)
                {
                    m_circleBGImg_GameObject.SetActive(true);
                    m_btn_MButton.gameObject.SetActiveEx(true);
                    if (isLowerThanLevel && state == 0)
                    {
                        m_canGetImg_GameObject.SetActive(true);
                    }
                    else
                    {
                        m_lockImg_GameObject.SetActive(true);
                    }
                }
                else if (state == 0)
                {
                    // Unlocked items: state 0 shows the claimable mark with no button, state 1
                    // shows the button and the claimed mark, and any other value shows the overlay
                    // node with no mark.
                    m_canGetImg_GameObject.SetActive(true);
                }
                else if (state == 1)
                {
                    m_btn_MButton.gameObject.SetActiveEx(true);
                    m_hasGetImg_GameObject.SetActive(true);
                }
            }
            m_descTxt_Text.gameObject.SetActive(isShowdesc);
            m_iconBG1_GameObject.SetActive(false);
            m_iconBG2_GameObject.SetActive(false);
            // Colours are 0–255 channel values divided by 255 for Unity's 0–1 range; free items
            // use background 1 and paid items use background 2.
            if (!isCostReward)
            {
                m_descTxt_Text.color = new Color(37f / 255f, 57f / 255f, 116f / 255f);
                m_circleBGImg_Image.color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 0.6f);
                m_iconBG1_GameObject.SetActive(true);
            }
            else
            {
                m_descTxt_Text.color = new Color(130f / 255f, 71f / 255f, 15f / 255f);
                m_circleBGImg_Image.color = new Color(171f / 255f, 100f / 255f, 32f / 255f, 0.6f);
                m_iconBG2_GameObject.SetActive(true);
            }
        }
    }
}
