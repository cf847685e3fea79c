/*
 * A confirmation dialog that repeats a fans-match setup before it is created. InitViewByData keeps
 * the FansMatchSettingInfo310 it is given and fills each label from it. Mode names come from
 * FansMatchManager310 dictionaries, and numbers are turned into display strings. Confirm sends the
 * create request with that same object and closes both this dialog and UIFansMatchSettingView310.
 * Cancel and close shut only this dialog, so the settings can still be edited.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace DDZ.UI
{
    public class UIFansMatchSettingConfirmView310 : UIBaseView
    {
        // - define
        public Text matchName;
        public Text password;
        public Text matchMode;
        public Text playMode;
        public Text matchTime;
        public Text poolChips;
        public Text signinTime;
        public Text anchorGame;
        public UISoundButton btnConfirm;
        public UISoundButton btnCancel;
        public UISoundButton btnClose;
        /// <summary>
        /// Kept from InitViewByData so that OnbtnConfirmClicked sends exactly what was displayed.
        /// </summary>
        private FansMatchSettingInfo310 settingInfo;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            var uiRuntime = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntime.Reset();
            this.matchName = uiRuntime.CurrentObject() as Text;
            this.password = uiRuntime.CurrentObject() as Text;
            this.matchMode = uiRuntime.CurrentObject() as Text;
            this.playMode = uiRuntime.CurrentObject() as Text;
            this.matchTime = uiRuntime.CurrentObject() as Text;
            this.poolChips = uiRuntime.CurrentObject() as Text;
            this.signinTime = uiRuntime.CurrentObject() as Text;
            this.anchorGame = uiRuntime.CurrentObject() as Text;
            this.btnConfirm = uiRuntime.CurrentObject() as UISoundButton;
            this.btnCancel = uiRuntime.CurrentObject() as UISoundButton;
            this.btnClose = uiRuntime.CurrentObject() as UISoundButton;
        }

        protected override void Awake()
        {
            base.Awake();
            btnConfirm.AddListener(OnbtnConfirmClicked, true, true);
            btnCancel.AddListener(OnbtnCancelClicked, true, true);
            btnClose.AddListener(OnbtnCancelClicked, true, false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);

            var data = viewData as ViewData;
            this.settingInfo = data.settingInfo;
            SetView();
        }

        //绑定事件监听
        public override void OnAddListener()
        {

        }

        //移除事件监听
        public override void OnRemoveListener()
        {

        }


        private void SetView()
        {
            matchName.text = settingInfo.title;
            password.text = settingInfo.secret;
            // The dictionary indexer throws KeyNotFoundException if matchMode or playMode has no
            // entry.
            matchMode.text = MonoSingleton<FansMatchManager310>.Instance.matchModeDic[settingInfo.matchMode];
            playMode.text = MonoSingleton<FansMatchManager310>.Instance.playModeDic[settingInfo.playMode];
            matchTime.text = string.Format("{0}分钟", settingInfo.matchMinute);
            // A pool of 0 shows the fixed text "无". Other values are formatted by
            // GameCommon.ConvertLongNum2DisplayStr.
            poolChips.text = settingInfo.poolChip == 0 ? "无" : GameCommon.ConvertLongNum2DisplayStr(settingInfo.poolChip);
            // startMode 1 is a delay in minutes, and 2 is a clock time. Any other value leaves
            // signinTime with whatever text it already had.
            if (settingInfo.startMode == 1)
            {
                signinTime.text = string.Format("{0}分钟后", settingInfo.startMinute);
            }
            else if(settingInfo.startMode == 2)
            {
                signinTime.text = IsTomorrowTime(settingInfo.startTime) ? "明日" + settingInfo.startTime : settingInfo.startTime;
            }
            // Only 0 counts as no. Any other value shows "是".
            anchorGame.text = settingInfo.anchorGame == 0 ? "否" : "是";
        }

        private void OnbtnConfirmClicked()
        {
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchCreate(settingInfo);

            // The create request is sent before both windows close. This view is closed first, and
            // then the settings view beneath it.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchSettingConfirmView310>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchSettingView310>();
        }

        private void OnbtnCancelClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchSettingConfirmView310>();
        }

        /// <summary>
        /// Expects time in the form "hour:minute". A missing colon throws IndexOutOfRangeException,
        /// and non-numeric parts make int.Parse throw. It compares against the device's local time.
        /// </summary>
        private bool IsTomorrowTime(string time)
        {
            string[] split = time.Split(':');
            int hour = int.Parse(split[0]);
            int minute = int.Parse(split[1]);
            DateTime now = System.DateTime.Now;
            // Returns true when the current time is at or after the given hour and minute.
            // Example: at 14:30, both "14:30" and "09:00" count as tomorrow, while "20:00" does
            // not.
            if (now.Hour > hour || (now.Hour == hour && now.Minute >= minute))
            {
                return true;
            }
            return false;
        }

        //----------------------------------------------------ViewData Part----------------------------------------------------//
        public class ViewData : UIBaseViewData
        {
            /// <summary>
            /// Passed in by the code that opens this dialog. It is the object later sent by
            /// SendMsgFansMatchCreate.
            /// </summary>
            public FansMatchSettingInfo310 settingInfo;
            public override void ClearData()
            {

            }
        }
    }
}
