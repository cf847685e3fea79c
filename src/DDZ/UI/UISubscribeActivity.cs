/*
 * Drives a subscription trial panel: it shows the trial period, up to two privilege icons, a row
 * of daily reward items and a receive button whose state follows the server's dailyState. Awake
 * binds components from UIRuntimeComponents, blanks the view and hooks every listed MButton to
 * OnButtonClick. While enabled, the IOSSubscribeActivity event feeds UpdateView and
 * SubscribeReceiveSucc greys out the receive button. UpdateView caches the result, then LoadItem
 * loads the item prefab asynchronously, and its callback calls AddRewardItems, which needs both
 * the prefab and the cached result.
 */
using System;
using DDZ;
using DDZ.UI;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISubscribeActivity : MonoBehaviour
    {
        public URLRawImage m_rewardLook_URLRawImage;
        public Text m_look_Text;
        public URLRawImage m_rewardRevive_URLRawImage;
        public Text m_revive_Text;
        public GameObject m_rewardDay_GameObject;
        public MButton m_btn_receive_MButton;
        public Text m_txt_time_Text;
        public Text m_txt_receive_Text;
        /// <summary>
        /// Values are matched against MButton.eventID, so they must agree with the ids set on the
        /// buttons in the prefab.
        /// </summary>
        private enum MButtonEventID
        {
            btn_receive = 1
            , btn_go = 2
        }

        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Resource path of the daily reward item prefab loaded by LoadItem.
        /// </summary>
        private const string itemPrefab2 = "UI/Prefabs/View/store/UISubscribeItem2.prefab";

        private GameObject subscribeItem2;

        /// <summary>
        /// Last result stored by UpdateView; AddRewardItems does nothing while it is null.
        /// </summary>
        private IOSSubInfoResult subscribeResult;

        /// <summary>
        /// Reset rewinds the component list and each CurrentObject call fills the next field, so
        /// the order of these lines must match the order of components in UIRuntimeComponents.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mRuntimeComponents.Reset();
            m_rewardLook_URLRawImage = mRuntimeComponents.CurrentObject() as URLRawImage;
            m_look_Text = mRuntimeComponents.CurrentObject() as Text;
            m_rewardRevive_URLRawImage = mRuntimeComponents.CurrentObject() as URLRawImage;
            m_revive_Text = mRuntimeComponents.CurrentObject() as Text;
            m_rewardDay_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
            m_btn_receive_MButton = mRuntimeComponents.CurrentObject() as MButton;
            m_txt_time_Text = mRuntimeComponents.CurrentObject() as Text;
            m_txt_receive_Text = mRuntimeComponents.CurrentObject() as Text;
        }


        /// <summary>
        /// Takes the button list from UIRuntimeComponents and wires each button to OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1;i >= 0;i--)
            {
                MButton o = ButtonList[i];
                AddButtonListener(o);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes the current entry, which a forward
        /// loop would follow by skipping the next one.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton o = ButtonList[i];
                RemoveButtonListener(o);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        /// <summary>
        /// Existing listeners are removed first, so calling this twice still leaves a single
        /// OnButtonClick handler.
        /// </summary>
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

        /// <summary>
        /// Clicks that HasBeenClicked reports are dropped before dispatching on eventID.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_receive://免费领奖
                {
                    GameCommon.ColorDebug("fenrovia say 免费领奖");
                    // The red point flag is cleared as soon as the request is sent, before any
                    // reply arrives.
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgIOSSubscribeReward();
                    Singleton<UIBulletinActivityMgr>.Instance.showIosSubscribeRedPoint = false;
                    break;
                }
                case (int)MButtonEventID.btn_go://去订阅
                {
                    GameCommon.ColorDebug("fenrovia say ios 订阅活动");
                    // Opens the store on its subscribe page, returning to the lobby.
                    StoreMgr.Instance.ShowStoreView("subscribe",StoreReturnView.Lobby);
                    break;
                }
            }
        }

        /// <summary>
        /// InitUi must run before InitView, which writes to the fields it binds.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UI_TYPE.IOSSubscribeActivity, UpdateView);
            EventCenter.Instance.Register(UI_TYPE.SubscribeReceiveSucc, HideReceiveBtn);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UI_TYPE.IOSSubscribeActivity, UpdateView);
            EventCenter.Instance.Unregister(UI_TYPE.SubscribeReceiveSucc, HideReceiveBtn);
        }

        /// <summary>
        /// Handlers are registered on each enable and removed on disable, so events sent while the
        /// panel is hidden are not received.
        /// </summary>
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

        /// <summary>
        /// Blanks the texts and hides the receive button until UpdateView supplies data.
        /// </summary>
        public void InitView()
        {
            m_look_Text.text = "";
            m_revive_Text.text = "";
            m_txt_time_Text.text = "";
            m_btn_receive_MButton.gameObject.SetActiveEx(false);
        }
        
        public void SetView()
        {
             
        }

        /// <summary>
        /// Runs in two passes: with no prefab it starts LoadItem and returns, and the load callback
        /// calls this method again.
        /// </summary>
        public void AddRewardItems()
        {
            if (subscribeItem2 == null)
            {
                LoadItem();
                return;
            }
            
            if (subscribeResult == null)
            {
                return;
            }
            
            m_rewardDay_GameObject.SetActiveEx(true);
            
            var dailyRewards = subscribeResult.dailyRewards;
            for (int i = 0; i < dailyRewards.Count; i++)
            {
                GameObject newOBJ = null;
                // Existing children are reused by index and items are instantiated only for extra
                // rewards: with 2 children and 3 rewards, children 0 and 1 are refilled and one
                // item is created. Children past the reward count are left as they were.
                if (m_rewardDay_GameObject.transform.childCount > i)
                {
                    newOBJ = m_rewardDay_GameObject.transform.GetChild(i)?.gameObject;
                }
                else
                {
                    newOBJ = GameObject.Instantiate(subscribeItem2, m_rewardDay_GameObject.transform);
                }

                UpdateItemData(newOBJ, dailyRewards[i]);
            }
        }
        
        /// <summary>
        /// Null rewards are skipped; otherwise the item's UIRuntimeComponents must list an icon and
        /// then a text, in that order.
        /// </summary>
        void UpdateItemData(GameObject obj, Reward data)
        {
            if (data == null)
            {
                return;
            }
            
            UIRuntimeComponents mRuntimeComponents = obj.GetComponent<UIRuntimeComponents>();
            mRuntimeComponents.Reset();
            URLRawImage m_iconURLRawImage = mRuntimeComponents.CurrentObject() as URLRawImage;
            Text m_nameText = mRuntimeComponents.CurrentObject() as Text;
            m_iconURLRawImage.ImgUrl = data.pic;
            m_nameText.text = GameCommon.ConvertLongNum2DisplayStrNew(data.count);
        }
        
        /// <summary>
        /// Each call starts a new asynchronous load on this component's coroutine, which Unity
        /// stops if the object is deactivated or destroyed.
        /// </summary>
        void LoadItem()
        {
            IEnumerator it = MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(itemPrefab2, typeof(GameObject), delegate (UnityEngine.Object pref)
            {
                subscribeItem2 = pref as GameObject;
                AddRewardItems();
            }, true);
            StartCoroutine(it);
        }

        private void UpdateView(object msgObj)
        {
            // Expects an ActivityIOSSubscribeResult; a null result clears the cached one and stops
            // here.
            var msg = msgObj as ActivityIOSSubscribeResult;

            subscribeResult = msg.result;
            if (subscribeResult == null)
            {
                return;
            }

            // Start and end times are strings whose characters 4-5 give the month and 6-7 the day,
            // so each needs at least 8 characters.
            var start = subscribeResult.startTime;
            var month1 = start.Substring(4,2);
            var day1 = start.Substring(6,2);
            var end = subscribeResult.endTime;
            var month2 = end.Substring(4,2);
            var day2 = end.Substring(6,2);

            m_txt_time_Text.text = "试用时间:" + month1+ "月" + day1 + "日"  + '-' + month2 + "月" + day2 + "日";
            
            var privileges = subscribeResult.privileges;

            // A privilege slot shows only when the list is long enough: one entry shows the first
            // slot, two or more show both.
            m_rewardLook_URLRawImage.gameObject.SetActiveEx(privileges.Count >= 1);
            m_rewardRevive_URLRawImage.gameObject.SetActiveEx(privileges.Count >= 2);

            // The old URL is cleared before the new one is set, and the image is sized with
            // NativeSizeScale.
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
            
            // dailyState 0 enables the button, 1 shows it disabled in grey, and any other value
            // hides it.
            if (subscribeResult.dailyState == 0)
            {
                //可以领取
                m_btn_receive_MButton.gameObject.SetActiveEx(true);
                m_btn_receive_MButton.interactable = true;
                m_txt_receive_Text.color = new Color(0.67f, 0.31f, 0.15f, 1f);
            }
            else if (subscribeResult.dailyState == 1)
            {
                //已经领取
                m_btn_receive_MButton.gameObject.SetActiveEx(true);
                m_btn_receive_MButton.interactable = false;
                m_txt_receive_Text.color = Color.gray;
            }
            else
            {
                //未订阅
                m_btn_receive_MButton.gameObject.SetActiveEx(false);
            }
            // Reward items are rebuilt after every update by way of the prefab load.
            LoadItem();
        }

        /// <summary>
        /// Puts the button into the same disabled, grey state as dailyState 1 rather than hiding
        /// it.
        /// </summary>
        private void HideReceiveBtn()
        {
            m_btn_receive_MButton.gameObject.SetActiveEx(true);
            m_btn_receive_MButton.interactable = false;
            m_txt_receive_Text.color = Color.gray;
        }
    }
}
