/*
 * Handles the phone-binding flow for the "dizhu" message channel. Outgoing requests ask the server
 * for a verification code or submit a phone and code pair. The server's reply to a code request
 * starts a one-second countdown coroutine, and views subscribe to it through AddTimer and
 * ClearTimer. A successful bind reply notifies the activity system, shows the rewards and closes
 * the binding windows; a code 1 reply raises an error event. ParseActivityInfo is called from
 * outside with the activity settings, stores them, refreshes the red dot and sends the one-time GA
 * status report.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class BindPhoneMgr : MonoSingleton<BindPhoneMgr>
    {
        /// <summary>
        /// Stays "0" until ParseActivityInfo stores the server's bind_phone value; GetUserPhone
        /// returns it as is.
        /// </summary>
        private string _curPhone = "0";

        /// <summary>
        /// Once true, SendGaLogin does nothing, so the status report goes out only after the first
        /// activity-info parse.
        /// </summary>
        public bool _isSendLoginGa = false; //是否发送过绑定按钮曝光的GA

        #region 倒计时相关

        public delegate void TimeFinishCall();

        public delegate void TimeUpdateCall(int i);

        /// <summary>
        /// Multicast chains built by AddTimer; every subscribed view gets each tick and the finish
        /// call.
        /// </summary>
        private TimeFinishCall _timeFinishCall;
        private TimeUpdateCall _timeUpdateCall;

        /// <summary>
        /// Set when CodeTimer starts and cleared at the zero tick, just before the finish callbacks
        /// run.
        /// </summary>
        public bool _isInTimer; //是否在倒计时中
        /// <summary>
        /// Saved by SendReqBindPhone so ParseBindPhone can put the submitted number in the GA
        /// report; the reply itself is matched only by action name.
        /// </summary>
        private string _curSubmitPhone;

        /// <summary>
        /// Holds the latest countdown value so a view opened mid-countdown can show the remaining
        /// seconds before the next tick.
        /// </summary>
        public int _curSecond; //当前剩余时间
        //是否显示绑定活动（1显示）
        public int _switch;
        //是否入口绑定任务已完成
        public int _isBind;
        //跳转链接
        public string _bindRewardUrl;
        //绑定成功后用的图片地址
        public string _bindBgUrl;

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandler);
        }

        /// <summary>
        /// Only the two phone-binding actions are handled; every other action on the shared "dizhu"
        /// channel falls through the switch.
        /// </summary>
        private void MsgHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "phoneBind_sendCode": //手机号绑定发送验证码
                    BindPhoneResultVo resultCode = (netpackage.registerObj as BindPhoneSendCodePackage).result;
                    // The countdown length comes from the server reply, not from the client.
                    StartTimer(resultCode.countdown);
                    break;
                case "phoneBind_bind": //手机号绑定
                    BindPhoneVo rs = (netpackage.registerObj as BindPhonePackage).result;
                    ParseBindPhone(rs);
                    break;
            }
        }

        private void ParseBindPhone(BindPhoneVo result)
        {
            // Code 0 is success and code 1 is a failure with a message; any other code takes
            // neither branch but still reaches the GA report below.
            if (result.code == 0)
            {
                //向活动系统发消息
                string actType = "ddz.act.wx.phoneBind";
                var typeToId = Singleton<UIBulletinActivityMgr>.Instance.TypeIdToActId;
                // The activity message is sent only when the bulletin manager has mapped this
                // activity type to an id.
                if (typeToId != null && typeToId.ContainsKey(actType))
                {
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(typeToId[actType],
                        "phone_bind_info");
                }

                //打开奖励界面
                if (result.rewards != null)
                {
                    List<RewardItem> rewardItems = new List<RewardItem>();

                    for (int i = 0; i < result.rewards.Count; i++)
                    {
                        BindPhoneReward rewardInfo = result.rewards[i];
                        rewardItems.Add(new RewardItem(rewardInfo.itemId, rewardInfo.pic, rewardInfo.desc,
                            rewardInfo.count));
                    }

                    // Each server reward is turned into a RewardItem, and the whole list is shown
                    // in one popup.
                    UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems);
                    QDebug.Log("绑定手机号奖励 : " + LitJson.JsonMapper.ToJson(result.rewards));
                }

                // 成功则关界面
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBindPhoneView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBindPhoneView>();
                }

                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBulletinActivityView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
                }
            }
            else if (result.code == 1)
            {
                //弹出飘字提示
                EventCenter.Instance.SendEvent(UIEventType.UI_BIND_PHONE_ERROR, result.msg);
            }

            // Runs for every result code, and uses the phone saved by the last SendReqBindPhone
            // call.
            MonoSingleton<GAHelper>.Instance.GABindPhoneSubmit(result.code, _curSubmitPhone, result.msg);
        }

        //发送获取验证码的请求
        public void SendReqGetCode(string phone)
        {
            var package = QMessageTools.GetBaseSendPackage<DizhuSendCodeVo>("dizhu", "phoneBind_sendCode");
            (package.@params as DizhuSendCodeVo).mobile = phone;
            QMsgService.Instance.SendMsg(package);
        }

        //发起绑定请求
        public void SendReqBindPhone(string phone, string code)
        {
            _curSubmitPhone = phone;
            var package = QMessageTools.GetBaseSendPackage<DizhuBindVo>("dizhu", "phoneBind_bind");
            var bindParams = package.@params as DizhuBindVo;
            bindParams.mobile = phone;
            bindParams.code = code;
            QMsgService.Instance.SendMsg(package);
        }

        //返回本地用户绑定手机号
        public string GetUserPhone()
        {
            return _curPhone;
        }

        //活动是否开启
        public bool IsActivityOpen()
        {
            // Counts as open when the switch is 1 or the user is already bound, so bound users
            // still see the entry.
            return _switch == 1 || _isBind == 1;
        }

        //解析活动信息
        public void ParseActivityInfo(TMsgBody netpackage)
        {
            BindPhoneInfoVo rs = (netpackage.registerObj as BindPhoneInfoResultPackage).result.result;
            _curPhone = rs.bind_phone;
            _switch = rs.@switch;
            _isBind = rs.is_bind;
            _bindRewardUrl = rs.bind_reward_url;
            _bindBgUrl = rs.bind_bg_url;
            EventCenter.Instance.SendEvent(UIEventType.UI_BIND_PHONE_RED);
            // Runs after the fields are set, so the reported status reflects this response.
            SendGaLogin();
        }

        //状态上报 0活动未开启 1已绑定 2未绑定 - 只在首次拉取上来的时候上报
        private void SendGaLogin()
        {
            if (_isSendLoginGa == false)
            {
                _isSendLoginGa = true;
                //是否绑定
                int status;
                // Example: _switch=1 and _isBind=0 gives status 2; _switch=0 and _isBind=1 gives
                // status 1, because IsActivityOpen also accepts a completed bind.
                if (!IsActivityOpen())
                {
                    status = 0;
                }
                else if (_isBind == 1)
                {
                    status = 1;
                }
                else
                {
                    status = 2;
                }
           
                MonoSingleton<GAHelper>.Instance.GABindPhoneLogin(status.ToString(),_curPhone);
            }
        }

        //开始倒计时
        public void StartTimer(int seconds)
        {
            StartCoroutine(CodeTimer(seconds));
        }

        //清楚计时
        public void ClearTimer(TimeFinishCall finishCall, TimeUpdateCall secCall)
        {
            // Removes exactly the delegate instances passed in, so a caller must pass the same
            // delegates it gave to AddTimer.
            if (_timeUpdateCall != null)
                _timeUpdateCall -= secCall;
            if (_timeFinishCall != null)
                _timeFinishCall -= finishCall;
        }

        //添加计时
        public void AddTimer(TimeFinishCall finishCall, TimeUpdateCall secCall)
        {
            // Each call appends to the chain; a view added twice is called twice per tick until it
            // is removed twice.
            if (_timeFinishCall == null)
            {
                _timeFinishCall = finishCall;
            }
            else
                _timeFinishCall += finishCall;

            if (_timeUpdateCall == null)
            {
                _timeUpdateCall = secCall;
            }
            else
                _timeUpdateCall += secCall;
        }

        /// <summary>
        /// Counts down from seconds to 0 inclusive. For seconds=3 the update callbacks get 3, 2, 1
        /// and 0, and the finish callbacks run on the 0 tick, about three seconds after the start.
        /// </summary>
        IEnumerator CodeTimer(int seconds)
        {
            _isInTimer = true;
            // One WaitForSeconds instance is reused for every one-second pause.
            var wait = new WaitForSeconds(1.0f);

            for (int i = seconds; i >= 0; i--)
            {
                _curSecond = i;

                if (_timeUpdateCall != null)
                {
                    _timeUpdateCall(i);
                }

                if (i == 0)
                {
                    _isInTimer = false;
                    if (_timeFinishCall != null)
                    {
                        _timeFinishCall();
                    }
                }

                yield return wait;
            }
        }

        #endregion
    }
}
