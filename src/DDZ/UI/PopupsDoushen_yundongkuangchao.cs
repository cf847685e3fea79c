/*
 * Draws one reward cell. SetData looks up the item's count, icon and name through GameCommon by
 * item id, then sets the lock or claim overlays and picks a background by reward type. It can also
 * attach press handlers that send ClickPopup_Doushen events carrying the cell's info. The event
 * registration methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class PopupsDoushen_yundongkuangchao : DDZMonoBehaviour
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

        /// <summary>
        /// Kept so the press handlers read the cell's current info at press time; a later SetData
        /// changes what they send.
        /// </summary>
        private DoushenPopupsInfo doushenPopupsInfo;
        public void initView()
        {
            InitUi();
        }
        /// <summary>
        /// The order of reads must match the object order stored in UIRuntimeComponents, or fields
        /// end up null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mComponents.Reset();
            m_iconImg_Image = mComponents.CurrentObject() as Image;
            m_numTxt_Text = mComponents.CurrentObject() as Text;
            m_descTxt_Text = mComponents.CurrentObject() as Text;
            m_iconBG1_GameObject = mComponents.CurrentObject() as GameObject;
            m_iconBG2_GameObject = mComponents.CurrentObject() as GameObject;
            m_iconBG3_GameObject = mComponents.CurrentObject() as GameObject;
            m_canGetImg_GameObject = mComponents.CurrentObject() as GameObject;
            m_hasGetImg_GameObject = mComponents.CurrentObject() as GameObject;
            m_state_GameObject = mComponents.CurrentObject() as GameObject;
            m_circleBGImg1_GameObject = mComponents.CurrentObject() as GameObject;
            m_circleBGImg2_GameObject = mComponents.CurrentObject() as GameObject;
            m_circleBGImg3_GameObject = mComponents.CurrentObject() as GameObject;
            m_lock_GameObject = mComponents.CurrentObject() as GameObject;
            m_clickBtn_MButton = mComponents.CurrentObject() as MButton;
        }

        protected void Awake()
        {
            RegisterEventHandler();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public void RegisterEventHandler()
        {

        }

        /// <summary>
        /// 取消事件
        /// </summary>
        public void UnRegisterEventHandler()
        {

        }

        /// <summary>
        /// With the default state of -1 the state overlay is hidden. By default the description is
        /// shown and no press handlers are attached.
        /// </summary>
        public void SetData(DoushenPopupsInfo info, int state = -1, bool isShowLock = false, bool isShowdesc = true, bool isCanClick = false)
        {
            doushenPopupsInfo = info;

            GameCommon.SetItemCountByItemId(m_numTxt_Text, doushenPopupsInfo.itemId, doushenPopupsInfo.count);
            GameCommon.LoadImageByItemId(m_iconImg_Image, "item", doushenPopupsInfo.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
            GameCommon.SetTextByItemId(m_descTxt_Text, "item", new string[] { doushenPopupsInfo.itemId, "name" });

            // Markers and circles are reset first so a reused cell drops its previous state.
            m_canGetImg_GameObject.SetActive(false);
            m_hasGetImg_GameObject.SetActive(false);
            m_lock_GameObject.SetActive(false);

            m_circleBGImg1_GameObject.SetActiveEx(false);
            m_circleBGImg2_GameObject.SetActiveEx(false);
            m_circleBGImg3_GameObject.SetActiveEx(false);
            if (state < 0)
            {
                m_state_GameObject.SetActive(false);
            }
            else
            {
                m_state_GameObject.SetActive(true);
                // A locked cell shows the lock and a circle background for types 1 to 3; the
                // can-get and has-got markers stay hidden.
                if (isShowLock)
                {
                    m_lock_GameObject.SetActive(true);
                    if (info.type == 1)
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
                else
                {
                    // Unlocked cells show the can-get marker for state 0 and the has-got marker
                    // for state 1; other states show neither.
                    if (state == 0)
                    {
                        m_canGetImg_GameObject.SetActive(true);
                    }
                    else if (state == 1)
                    {
                        m_hasGetImg_GameObject.SetActive(true);
                    }
                }
            }

            m_descTxt_Text.gameObject.SetActive(isShowdesc);

            m_iconBG1_GameObject.SetActive(false);
            m_iconBG2_GameObject.SetActive(false);
            m_iconBG3_GameObject.SetActive(false);
            // Type 0 uses the first background and returns early, so type 0 cells never get press
            // handlers even when isCanClick is true. Types outside 0 to 3 show no background but
            // still reach the handler setup.
            if (info.type == 0)
            {
                m_iconBG1_GameObject.SetActive(true);
                return;
            }
            else if (info.type == 1)
            {
                m_iconBG1_GameObject.SetActive(true);
            }
            else if (info.type == 2)
            {
                m_iconBG2_GameObject.SetActive(true);
            }
            else if (info.type == 3)
            {
                m_iconBG3_GameObject.SetActive(true);
            }

            if (isCanClick)
            {
                // Fires after a 0.2 second hold and stores the cell's world position in the info
                // before sending it.
                m_clickBtn_MButton.AddLongPressListener(mButton =>
                {
                    doushenPopupsInfo.pos = transform.position;
                    EventCenter.Instance.SendEvent(EventDefine.ClickPopup_Doushen, doushenPopupsInfo);
                }, 0.2f);
                // On release the same info is sent with itemId blanked, which sets it apart from
                // the long-press event. The id is restored after SendEvent returns, so listeners
                // that keep the object see the original id later.
                m_clickBtn_MButton.AddPointerUpListener(mButton =>
               {
                   string itemId = doushenPopupsInfo.itemId;
                   doushenPopupsInfo.itemId = "";
                   EventCenter.Instance.SendEvent(EventDefine.ClickPopup_Doushen, doushenPopupsInfo);
                   doushenPopupsInfo.itemId = itemId;
               });
            }
        }
    }
}
