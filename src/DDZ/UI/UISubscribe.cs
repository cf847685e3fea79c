/*
 * A subscription panel that shows prices, subscription state, privileges and reward rows from
 * StoreMgr.Instance.storeIOSSubInfo, and routes each button click by its eventID. Awake binds the
 * fields, fills the static parts with InitView and hooks the buttons. OnEnable registers for the
 * diamond and protocol events and calls SetView, which loads the two row prefabs on first use and
 * otherwise rebuilds the rows. The month button buys the first product only when the agreement
 * check mark is on; otherwise it opens UISubscribeProtocol, whose agree button sends
 * EVT_UPDATE_PROTOCOL, which turns that check mark on here. Event registrations follow enable and
 * disable, while button listeners are removed only in OnDestroy.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using GamePlugin;

namespace DDZ.UI
{
    public class UISubscribe : MonoBehaviour
    {
        /// <summary>
        /// OnButtonClick casts each button's eventID to this enum, so these numbers must equal the
        /// ids set on the buttons. An id with no matching case is ignored.
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>按钮连续包月</summary>
            btn_month = 1,
            /// <summary>按钮连续包年</summary>
            btn_year = 2,
            /// <summary>按钮领奖</summary>
            btn_receive = 3,
            /// <summary>调到帮助界面</summary>
            btn_help = 4,
            /// <summary>选择协议</summary>
            btn_confirm = 5,
            /// <summary> 会员协议 </summary>
            btn_vip_protocol = 6,
            /// <summary> 自动续费协议 </summary>
            btn_cost_protocol = 7,
        }

        // 用于绑定UI显示控件
        public MButton m_btn_month_MButton;
        public Text m_priceMonth_Text;
        public MButton m_btn_year_MButton;
        public Text m_priceOri_Text;
        public Text m_priceYear_Text;
        public Text m_txt_subscribe_Text;
        public MButton m_btn_receive_MButton;
        public MButton m_btn_help_MButton;
        public Text m_txt_receive_Text;
        public URLRawImage m_rewardLook_URLRawImage;
        public URLRawImage m_rewardRevive_URLRawImage;
        public GameObject m_reward_GameObject;
        public GameObject m_rewardDay_GameObject;
        public Text m_look_Text;
        public Text m_revive_Text;
        public GameObject m_obj_subscribe_GameObject;
        public Text m_txt_tip_Text;
        public GameObject m_privacyRoot_GameObject;
        public GameObject m_img_checkMark_GameObject;

        private const string appleUrl = "https://agreements.example/agreement/app/automaticRenewal.html";
        private const string protocolUrl = "https://agreements.example/agreement/app/member.html";
        /// <summary>
        /// The first prefab is the template for subscription-reward rows under m_reward, and the
        /// second is the template for daily-reward rows under m_rewardDay. The loaded assets are
        /// kept in subscribeItem1 and subscribeItem2.
        /// </summary>
        private const string itemPrefab1 = "UI/Prefabs/View/store/UISubscribeItem1.prefab";
        private const string itemPrefab2 = "UI/Prefabs/View/store/UISubscribeItem2.prefab";
        private GameObject subscribeItem1;
        private GameObject subscribeItem2;

        #region 代码工具生成

        /// <summary>
        /// Each field takes the next CurrentObject after Reset, so this order must match the
        /// component order kept on UIRuntimeComponents.
        /// </summary>
        public void InitUi ()
        {
            UIRuntimeComponents UIRC = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRC.Reset ();
            m_btn_month_MButton = UIRC.CurrentObject() as MButton;
            m_priceMonth_Text = UIRC.CurrentObject() as Text;
            m_btn_year_MButton = UIRC.CurrentObject() as MButton;
            m_priceOri_Text = UIRC.CurrentObject() as Text;
            m_priceYear_Text = UIRC.CurrentObject() as Text;
            m_txt_subscribe_Text = UIRC.CurrentObject() as Text;
            m_btn_receive_MButton = UIRC.CurrentObject() as MButton;
            m_btn_help_MButton = UIRC.CurrentObject() as MButton;
            m_txt_receive_Text = UIRC.CurrentObject() as Text;
            m_rewardLook_URLRawImage = UIRC.CurrentObject() as URLRawImage;
            m_rewardRevive_URLRawImage = UIRC.CurrentObject() as URLRawImage;
            m_reward_GameObject = UIRC.CurrentObject() as GameObject;
            m_rewardDay_GameObject = UIRC.CurrentObject() as GameObject;
            m_look_Text = UIRC.CurrentObject() as Text;
            m_revive_Text = UIRC.CurrentObject() as Text;
            m_obj_subscribe_GameObject = UIRC.CurrentObject() as GameObject;
            m_txt_tip_Text = UIRC.CurrentObject() as Text;
            m_privacyRoot_GameObject = UIRC.CurrentObject() as GameObject;
            m_img_checkMark_GameObject = UIRC.CurrentObject() as GameObject;
        }

        #endregion

        #region 事件绑定和解绑

        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// ButtonList becomes the component's own list, not a copy. AddButtonListener's Contains
        /// check therefore finds every button already present and only replaces its listeners.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents UIRC = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = UIRC.ButtonList;
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton MBtn = ButtonList[index];
                AddButtonListener(MBtn);
            }
        }

        /// <summary>
        /// RemoveButtonListener removes each button from the list being walked, and walking from
        /// the end keeps the remaining lower indices valid. Because the list is shared, Clear also
        /// empties UIRuntimeComponents.ButtonList. With the field then null, AddButtonListener and
        /// RemoveButtonListener must not run after this.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton MBtn = ButtonList[index];
                RemoveButtonListener(MBtn);
            }
            ButtonList.Clear ();
            ButtonList.TrimExcess ();
            ButtonList = null;
        }

        /// <summary>
        /// Clearing first leaves OnButtonClick as the button's only handler, however often this
        /// runs.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (ButtonList.Contains (mButton) == false)
                {
                    ButtonList.Add (mButton);
                }
                mButton.RemoveAllListeners ();
                mButton.AddListener (OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners ();
                ButtonList.Remove (mButton);
            }
        }

        /// <summary>
        /// 按钮响应函数
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            // A null button, or one whose HasBeenClicked returns true, is dropped before dispatch.
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked ())
            {
                return;
            }

            int eventID = mButton.eventID;
            switch ((MButtonEventID)eventID)
            {
                //连续包月
                case MButtonEventID.btn_month:
                    {
                        GameCommon.ColorDebug("dev say 月卡", null);
                        // The check mark doubles as agreement state. When it is on, products[0],
                        // the product whose price InitView shows on the month label, is bought at
                        // once as an XYSub purchase. When it is off, the protocol dialog opens
                        // first.
                        if (m_img_checkMark_GameObject.activeSelf)
                        {
                            var subInfo = StoreMgr.Instance.storeIOSSubInfo;
                            if (subInfo != null && subInfo.products != null)
                            {
                                var product = subInfo.products[0];
                                StoreMgr.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1", "", SKProductType.XYSub);
                            }
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UISubscribeProtocol>();
                        }
                    }
                    break;
                //连续包年
                case MButtonEventID.btn_year:
                    {
                        // This only logs; InitView always hides the year button.
                        GameCommon.ColorDebug("dev say 年卡", null);
                    }
                    break;
                //帮助
                case MButtonEventID.btn_help:
                    {
                        GameCommon.ColorDebug("dev say 帮助", null);
                        DDZUIMgr.Instance.OpenWindow<UISubscribeHelp>();
                    }
                    break;
                //领奖
                case MButtonEventID.btn_receive:
                    {
                        GameCommon.ColorDebug("dev say 领奖", null);
                        StoreMgr.Instance.SendIOSSubscribeRewards();
                    }
                    break;
                case MButtonEventID.btn_confirm:
                    {
                        // The checkbox toggles freely here, and InitView resets it to off on every
                        // refresh.
                        m_img_checkMark_GameObject.SetActiveEx(!m_img_checkMark_GameObject.activeSelf);
                    }
                    break;
                //会员服务协议
                case MButtonEventID.btn_vip_protocol:
                    {
                        GameCommon.ColorDebug("dev say 会员服务协议", null);
                        NativeInterface.Instance.OpenUrl(protocolUrl);
                    }
                    break;
                //自动付费协议
                case MButtonEventID.btn_cost_protocol:
                    {
                        GameCommon.ColorDebug("dev say 自动付费协议", null);
                        NativeInterface.Instance.OpenUrl(appleUrl);
                    }
                    break;
            }
        }

        #endregion

        #region UI事件响应函数

        /// <summary>
        /// InitUi must run first because InitView writes to the bound fields. If storeIOSSubInfo is
        /// still null, InitView leaves the prefab's state until an EVT_UPDATE_DIAMOND event calls
        /// UpdateView.
        /// </summary>
        protected void Awake ()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
            // EVT_UPDATE_DIAMOND triggers a full refresh, while EVT_UPDATE_PROTOCOL only ticks the
            // agreement check mark.
            EventCenter.Instance.Register(Singleton.EventID.EVT_UPDATE_DIAMOND, UpdateView);
            EventCenter.Instance.Register(Singleton.EventID.EVT_UPDATE_PROTOCOL, UpdateProtocolSelect);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(Singleton.EventID.EVT_UPDATE_DIAMOND, UpdateView);
            EventCenter.Instance.Unregister(Singleton.EventID.EVT_UPDATE_PROTOCOL, UpdateProtocolSelect);
        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        #endregion

        #region 事件响应处理函数

        /// <summary>
        /// Same as SetView, but InitView runs first so the static parts reflect the new store data.
        /// </summary>
        private void UpdateView()
        {
            InitView();
            if (subscribeItem2 == null)
            {
                LoadItem();
            }
            else
            {
                AddRewardItems();
            }
        }

        /// <summary>
        /// subType 1 or 2 counts as subscribed. In that state the month button and the agreement
        /// row are hidden, while the status text and the receive button are shown. subType 1 shows
        /// the renewal date plus the tip, with the label raised 14 units. subType 2 shows the
        /// expiry date, centered. The products list is expected to hold at least two entries, and
        /// privileges is expected to be non-null.
        /// </summary>
        public void InitView()
        {
            var subInfo = StoreMgr.Instance.storeIOSSubInfo;
            if (subInfo == null)
            {
                return;
            }
            bool isSubscribe = subInfo.subType == 1 || subInfo.subType == 2;
            m_btn_month_MButton.gameObject.SetActiveEx(!isSubscribe);
            m_btn_year_MButton.gameObject.SetActiveEx(false);
            m_privacyRoot_GameObject.SetActiveEx(!isSubscribe);
            m_img_checkMark_GameObject.SetActiveEx(false);
            // If list[1].clientParams is null, the original-price label stays empty, because it
            // was cleared just above.
            var list = subInfo.products;
            if (list[0] != null)
            {
                m_priceMonth_Text.text = list[0].price + "元";
            }
            if (list[1] != null)
            {
                m_priceOri_Text.text = "";
                m_priceYear_Text.text = list[1].price + "元";
                if (list[1].clientParams != null)
                {
                    m_priceOri_Text.text = list[1].clientParams.originPrice + "元";
                } 
            }
            m_obj_subscribe_GameObject.SetActiveEx(isSubscribe);
            if (isSubscribe)
            {
                // Only the first 10 characters of expireTime are shown, so expireTime must be at
                // least that long.
                var expire = subInfo.expireTime.Substring(0, 10);
                m_txt_tip_Text.gameObject.SetActiveEx(subInfo.subType == 1);
                if (subInfo.subType == 1)
                {
                    m_txt_subscribe_Text.text = "已订阅<size=20>" + "(" + expire + "续费)" + "</size>";
                    m_txt_subscribe_Text.transform.localPosition = new Vector3(0, 14, 0);
                }
                else if (subInfo.subType == 2)
                {
                    m_txt_subscribe_Text.text = "已订阅<size=20>" + "(" + expire + "到期)" + "</size>";
                    m_txt_subscribe_Text.transform.localPosition = Vector3.zero;
                }
            }
            if (isSubscribe)
            {
                //0：未领取 1：已领取
                if (subInfo.dailyState == 0)
                {
                    m_btn_receive_MButton.gameObject.SetActiveEx(true);
                    m_btn_receive_MButton.interactable = true;
                    m_txt_receive_Text.color = new Color(0.67f, 0.31f, 0.15f, 1f);
                }
                else if (subInfo.dailyState == 1)
                {
                    m_btn_receive_MButton.gameObject.SetActiveEx(true);
                    m_btn_receive_MButton.interactable = false;
                    m_txt_receive_Text.color = Color.gray;
                }
            }
            else
            {
                m_btn_receive_MButton.gameObject.SetActiveEx(false);
            }
            m_btn_help_MButton.gameObject.SetActiveEx(true);
            var privileges = subInfo.privileges;
            // Each image shows only if enough privileges exist. For example, with Count 1 the
            // second image is hidden and m_revive_Text keeps its old text.
            m_rewardLook_URLRawImage.gameObject.SetActiveEx(privileges.Count >= 1);
            m_rewardRevive_URLRawImage.gameObject.SetActiveEx(privileges.Count >= 2);
            if (privileges.Count >= 1 && privileges[0] != null)
            {
                m_rewardLook_URLRawImage.ClearImgUrl();
                m_rewardLook_URLRawImage.ImgUrl = privileges[0].pic;
                m_rewardLook_URLRawImage.imgSizeType = ImageSizeType.NativeSizeScale;
                m_look_Text.text = privileges[0].desc;
            }
            if (privileges.Count >= 2 && privileges[1] != null)
            {
                m_rewardRevive_URLRawImage.ClearImgUrl();
                m_rewardRevive_URLRawImage.ImgUrl = privileges[1].pic;
                m_rewardRevive_URLRawImage.imgSizeType = ImageSizeType.NativeSizeScale;
                m_revive_Text.text = privileges[1].desc;
            }
        }

        /// <summary>
        /// Rows are reused by child index, and new ones are instantiated only when a parent has
        /// fewer children than rewards. Leftover rows are not hidden; for example, 3 existing rows
        /// and 2 rewards update rows 0 and 1 and leave row 2 as it was. Only subscribeItem2 is
        /// checked before loading, so building new subscription rows also relies on subscribeItem1
        /// having loaded.
        /// </summary>
        public void AddRewardItems()
        {
            if (subscribeItem2 == null)
            {
                LoadItem();
                return;
            }
            var subInfo = StoreMgr.Instance.storeIOSSubInfo;
            if (subInfo == null)
            {
                return;
            }
            m_reward_GameObject.SetActiveEx(true);
            m_rewardDay_GameObject.SetActiveEx(true);
            var subRewards = subInfo.subRewards;
            for (int i = 0; i < subRewards.Count; i++)
            {
                GameObject item = null;
                if (m_reward_GameObject.transform.childCount > i)
                {
                    item = m_reward_GameObject.transform.GetChild(i)?.gameObject;
                }
                else
                {
                    item = Instantiate(subscribeItem1, m_reward_GameObject.transform);
                }
                UpdateItemData(item, subRewards[i]);
            }
            var dailyRewards = subInfo.dailyRewards;
            for (int i = 0; i < dailyRewards.Count; i++)
            {
                GameObject item = null;
                if (m_rewardDay_GameObject.transform.childCount > i)
                {
                    item = m_rewardDay_GameObject.transform.GetChild(i)?.gameObject;
                }
                else
                {
                    item = Instantiate(subscribeItem2, m_rewardDay_GameObject.transform);
                }
                UpdateItemData(item, dailyRewards[i]);
            }
        }
        
        /// <summary>
        /// The row's UIRuntimeComponents must hold the image and then the text, in that order. A
        /// null reward leaves the row untouched.
        /// </summary>
        private void UpdateItemData(GameObject obj, Reward data)
        {
            if (data == null)
            {
                return;
            }
            UIRuntimeComponents UIRC = obj.GetComponent<UIRuntimeComponents>();
            UIRC.Reset();
            var rawImage = UIRC.CurrentObject() as URLRawImage;
            var txt = UIRC.CurrentObject() as Text;
            rawImage.ImgUrl = data.pic;
            txt.text = GameCommon.ConvertLongNum2DisplayStrNew(data.count);
        }
        
        /// <summary>
        /// Both prefabs load in parallel; whichever callback finishes last builds the rows.
        /// </summary>
        private void LoadItem()
        {
            // The coroutines run on this component, so deactivating the panel stops any unfinished
            // load. The next SetView then sees subscribeItem2 still null and starts both loads
            // again.
            var load = ResourceMgr.Instance.CoLoadAsync(itemPrefab1, typeof(GameObject), (z) => {
                subscribeItem1 = z as GameObject;
                if (subscribeItem2 != null)
                {
                    AddRewardItems();
                }
            }, true);
            var load2 = ResourceMgr.Instance.CoLoadAsync(itemPrefab2, typeof(GameObject), (z) => {
                subscribeItem2 = z as GameObject;
                if (subscribeItem1 != null)
                {
                    AddRewardItems();
                }
            }, true);
            StartCoroutine(load);
            StartCoroutine(load2);
        }

        

        /// <summary>
        /// The choice between loading and rebuilding depends on subscribeItem2 alone.
        /// </summary>
        public void SetView()
        {
            if (subscribeItem2 == null)
            {
                LoadItem();
            }
            else
            {
                AddRewardItems();
            }
        }

        /// <summary>
        /// This runs through EVT_UPDATE_PROTOCOL, only while this panel is enabled.
        /// </summary>
        public void UpdateProtocolSelect()
        {
            m_img_checkMark_GameObject.SetActiveEx(true);
        }

        #endregion
    }
}
