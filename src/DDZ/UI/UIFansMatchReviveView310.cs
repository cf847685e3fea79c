/*
 * A prompt offered when a fans-match player is about to be eliminated, letting them pay to revive.
 * Each time it is enabled, SetView reads FansMatchManager310.reviveStartResult for the price, the
 * revive counts and the time left. It starts a visible countdown plus a coroutine that cancels
 * when the time runs out. Confirm either sends a revive request or, if the balance is too low,
 * starts a store payment query. A later UI_STORE_PAY_SUCCESS event then completes the revive. The
 * close button and the cancel button both send a cancel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

namespace DDZ.UI
{
    public class UIFansMatchReviveView310 : UIAniBaseView
    {
        // - define
        public UISoundButton btnClose; //X按钮
        public UISoundButton btnCancel;
        public UISoundButton btnConfirm;
        public Text txtPrice;
        public Text txtTip;
        public QUICountdown leftTime;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            var uiRuntime = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntime.Reset();
            this.btnClose = uiRuntime.CurrentObject() as UISoundButton;
            this.btnCancel = uiRuntime.CurrentObject() as UISoundButton;
            this.btnConfirm = uiRuntime.CurrentObject() as UISoundButton;
            this.txtPrice = uiRuntime.CurrentObject() as Text;
            this.txtTip = uiRuntime.CurrentObject() as Text;
            // Components are read in the sequence UIRuntimeComponents gives after Reset, so the
            // order of these lines must match that sequence.
            this.leftTime = uiRuntime.CurrentObject() as QUICountdown;
        }

        protected override void Awake()
        {
            base.Awake();
            btnClose.AddListener(OnbtnCancelClicked, true, true);
            btnCancel.AddListener(OnbtnCancelClicked, true, true);
            btnConfirm.AddListener(OnbtnConfirmClicked, true, true);

            leftTime.InitUI("", "", 3);
            leftTime.SetLeftAndRightStr("倒计时：", "S", "0");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        //绑定事件监听
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_STORE_PAY_SUCCESS, OnPaySuccess);
        }
        //移除事件监听
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_PAY_SUCCESS, OnPaySuccess);
        }


        private void SetView()
        {
            var reviveStart = MonoSingleton<FansMatchManager310>.Instance.reviveStartResult;
            // Only the first fee entry is used as the price, here and in OnbtnConfirmClicked.
            txtPrice.text = reviveStart.fee[0].count.ToString();

            // A negative totalReviveCount is treated as unlimited revives, so the text shows no
            // used/total counter.
            if(reviveStart.totalReviveCount < 0)
            {
                txtTip.text = "您的玉币不足即将被淘汰\n是否复活？（主播可以无限复活）";
            }
            else
            {
                txtTip.text = string.Format("您的玉币不足即将被淘汰\n是否复活？（当前复活次数：{0}/{1}）", reviveStart.reviveCount, reviveStart.totalReviveCount);
            }
            // Recalculates the layout under btnConfirm right away instead of at the end of the
            // frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(btnConfirm.transform as RectTransform);

            leftTime.Play(reviveStart.leftSeconds, CountdownFormat.SS, -1, null, null, null, null, true);
            // The coroutine waits the same number of seconds the countdown shows. Example:
            // leftSeconds 10 means that after 10 seconds the view cancels itself as if the player
            // had pressed cancel.
            StartCoroutine(IECountdown(reviveStart.leftSeconds));
        }

        private IEnumerator IECountdown(int leftSeconds)
        {
            yield return new WaitForSeconds(leftSeconds);
            OnbtnCancelClicked();
        }

        private void OnbtnCancelClicked()
        {
            // The window is closed first, and then the room and anchor ids are read from
            // reviveStartResult for the cancel message.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchReviveView310>();
            var reviveStart = MonoSingleton<FansMatchManager310>.Instance.reviveStartResult;
            MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchReviveCancel(reviveStart.roomId, reviveStart.anchorId);
        }

        private void OnbtnConfirmClicked()
        {
            var mill = UserData.Instance.diamond;

            var reviveStart = MonoSingleton<FansMatchManager310>.Instance.reviveStartResult;
            var price = reviveStart.fee[0].count;
            // Example: with price 30 and a diamond balance of 20, the store payment flow starts
            // and this view stays open. With a balance of 30, the check fails, so the revive is
            // sent at once.
            if (mill < price)
            {
                var excheProduct = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(null, null, null, price.ToString(), "", "", "1", "");
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(price, mill, UserData.Instance.isFullPay, "shop", excheProduct);
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchReviveView310>();

                var reviveStartData = MonoSingleton<FansMatchManager310>.Instance.reviveStartResult;
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchRevive(reviveStartData.roomId, reviveStartData.anchorId);
            }
        }

        private void OnPaySuccess()
        {
            // While UIStoreViewInGame is active, the payment is treated as belonging to that
            // store, and this view does nothing.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFansMatchReviveView310>();
                var reviveStart = MonoSingleton<FansMatchManager310>.Instance.reviveStartResult;
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchRevive(reviveStart.roomId, reviveStart.anchorId);
            } 
        }
    }
}
