/*
 * Displays one reward icon. SetData loads the icon, count and name from item config by itemId,
 * shows at most one status overlay (lock with a tier circle, claimable, or claimed) and picks a
 * background by reward type. When asked, it attaches a long-press listener that broadcasts the
 * reward info with the icon's world position and a pointer-up listener that broadcasts it with the
 * item id blanked. The info from the last SetData is kept, and both listeners read it when they
 * fire.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 斗神答题活动奖励弹框
    /// </summary>
    public class PopupsDoushen_haiyangdamaoxian : DDZMonoBehaviour
    {
        public Image m_iconImg_Image;

        public Text m_numTxt_Text;

        public Text m_descTxt_Text;

        public GameObject m_iconBG1_GameObject;

        public GameObject m_iconBG2_GameObject;

        public GameObject m_iconBG3_GameObject;

        public GameObject m_canGetImg_GameObject;

        public GameObject m_hasGetImg_GameObject;

        public GameObject m_state_GameObject;

        public GameObject m_circleBGImg1_GameObject;

        public GameObject m_circleBGImg2_GameObject;

        public GameObject m_circleBGImg3_GameObject;

        public GameObject m_lock_GameObject;

        public MButton m_clickBtn_MButton;
        private DoushenPopupsInfo doushenPopupsInfo;
        public void initView()
        {
            InitUi();
        }

        /// UI数据初始化
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            // Fields are bound in the order the components were stored; ItemRewardDoushen calls
            // initView right after adding this component and before SetData.
            this.m_iconImg_Image = uiRuntimeComponents.CurrentObject() as Image;
            this.m_numTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_descTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_iconBG1_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_iconBG2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_iconBG3_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_canGetImg_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_hasGetImg_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_state_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_circleBGImg1_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_circleBGImg2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_circleBGImg3_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_lock_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_clickBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
        }

        #region 事件处理函数
        // Use this for initialization
        protected void Awake()
        {
            RegisterEventHandler();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }
        #endregion
        /// <summary>
        /// With the defaults the icon shows no status, no lock, its description, and gets no click
        /// handling.
        /// </summary>
        public void SetData(DoushenPopupsInfo info, int state = -1, bool isShowLock = false, bool isShowdesc=true, bool isCanClick = false)
        {
            doushenPopupsInfo = info;
            GameCommon.SetItemCountByItemId(m_numTxt_Text, doushenPopupsInfo.itemId, doushenPopupsInfo.count);
            GameCommon.LoadImageByItemId(m_iconImg_Image, "item", doushenPopupsInfo.itemId, 
                "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.SetTextByItemId(m_descTxt_Text, "item", 
                new string[] { doushenPopupsInfo.itemId, "name" });
            // Overlays and circles are reset first because the same icon is redrawn repeatedly.
            this.m_canGetImg_GameObject.SetActive(false);
            this.m_hasGetImg_GameObject.SetActive(false);
            this.m_lock_GameObject.SetActive(false);
            m_circleBGImg1_GameObject.SetActiveEx(false);
            m_circleBGImg2_GameObject.SetActiveEx(false);
            m_circleBGImg3_GameObject.SetActiveEx(false);
            // A negative state hides the status container; otherwise isShowLock takes precedence
            // over state, so a locked icon never shows claimable or claimed, and types 1 to 3 add
            // their matching circle under the lock.
            if (state < 0)
            {
                this.m_state_GameObject.SetActive(false);
            }
            else
            {
                m_state_GameObject.SetActive(true);
                if (isShowLock)
                {
                    this.m_lock_GameObject.SetActive(true);
                    if(info.type == 1)
                    {
                        m_circleBGImg1_GameObject.SetActiveEx(true);
                    }
                    else if (info.type == 2)
                    {
                        m_circleBGImg2_GameObject.SetActiveEx(true);
                    }
                    else if (info.type == 3)
                    {
                        m_circleBGImg3_GameObject.SetActiveEx(true);
                    }
                }
                else if (state == 0)
                {
                    this.m_canGetImg_GameObject.SetActive(true);
                }
                else if (state == 1)
                {
                    this.m_hasGetImg_GameObject.SetActive(true);
                }
            }
            this.m_descTxt_Text.gameObject.SetActive(isShowdesc);
            this.m_iconBG1_GameObject.SetActive(false);
            this.m_iconBG2_GameObject.SetActive(false);
            this.m_iconBG3_GameObject.SetActive(false);
            // Types 0 and 1 share the first background, but type 0 returns here and so never gets
            // click listeners; a type outside 0-3 shows no background yet still reaches them.
            if (info.type == 0)
            {
                this.m_iconBG1_GameObject.SetActive(true);
                return;
            }
            else if (info.type == 1)
            {
                this.m_iconBG1_GameObject.SetActive(true);
            }
            else if (info.type == 2)
            {
                this.m_iconBG2_GameObject.SetActive(true);
            }
            else if (info.type == 3)
            {
                this.m_iconBG3_GameObject.SetActive(true);
            }

            if (isCanClick)
            {
                // The listeners read the doushenPopupsInfo field when they fire, so they use the
                // latest SetData info; a press held for the 0.2 passed here writes this icon's
                // world position into that info and sends it.
                m_clickBtn_MButton.AddLongPressListener((MButton mButton) =>
                {
                    doushenPopupsInfo.pos = this.transform.position;
                    EventCenter.Instance.SendEvent(UIEventType.UI_DOUSHEN_ONCLICKREWAED, (object)doushenPopupsInfo);

                }, 0.2f);
                m_clickBtn_MButton.AddPointerUpListener((MButton mButton) =>
                {
                    // On release the same object is sent with itemId cleared, then the id is
                    // restored so later presses and readers still see it.
                    string itemIdKeep = doushenPopupsInfo.itemId;
                    doushenPopupsInfo.itemId = "";
                    EventCenter.Instance.SendEvent(UIEventType.UI_DOUSHEN_ONCLICKREWAED, (object)doushenPopupsInfo);
                    doushenPopupsInfo.itemId = itemIdKeep;
                });
            }
        }
    }
}
