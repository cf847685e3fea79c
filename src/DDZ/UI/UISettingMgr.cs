/*
 * Holds the player's settings as a singleton. Vibration and graphics quality are kept in
 * PlayerPrefs and restored in Init. Title, invisibility, 1v1-invitation and table-share switches
 * are fetched or changed over the "dizhu" message channel. The Send and Get methods build request
 * packages by action name, and every reply on that channel arrives in DealReqUserTitleShowStatus,
 * which switches on the action name to update the public fields or PlayerPrefs and raise
 * EventCenter events. Init registers that handler and Destroy removes it, and quality is chosen by
 * CheckQuality at start and by the Quality setter afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 设置界面
    /// </summary>
    public class UISettingMgr : MonoSingleton<UISettingMgr>
    {
        /// <summary>
        /// These action names also serve as case labels in DealReqUserTitleShowStatus, so a request
        /// and its reply are matched through the same constant.
        /// </summary>
        const string AN_USER_PROFILE_SETTING = "userProfile_settings";//个人资料头衔开关设置
        const string AN_USER_REOFILE_FRIENDINVISIBLE = "userProfile_friendInvisibleSwitch";//个人资料隐身模式设置
        const string AN_USER_PROFILE_INVITATION1 = "userProfile_invitationSwitch_1";//获取个人资料邀请设置
        const string USER_SETTING = "user_setting";

        public bool isOpenedPushMessage = true;

        //自己选的桌布-土豪石墨
        public string curTableThemeXL = "xiyou";

        public int _defaultTabIndex = 0;//设置初始默认标签 0 通用 1 音效 2 震动 3 画质 4 关于

        public bool showTexiaoBtn = false; //显示游戏桌设置
        public bool showReplayUI = true;    //显示回放UI
        public bool titleOn = true;//称号开关 off:看不到别人的，别人也看不到自己的， on：可以看到别人的，也允许别人看到自己的 默认开
        public int onlinestate = 0;//1:在线并且允许好友对你可见；2：离线并且允许好友看到你是离线状态 0：在线并且允许好友对你可见
        public bool friendInvitation1;//是否接受1v1邀请 true:否 false:是
        public UserInvitation1Res userInvitation1 = null;//1v1权限配置返回数据


        public int defaultTabIndex
        {
            get
            {
                return _defaultTabIndex;
            }
            set
            {
                // Only 0 to 4 are accepted; any other value is logged and the previous index is
                // kept, so setting 5 leaves it unchanged.
                if (value >= 0 && value <= 4)
                    _defaultTabIndex = value;
                else
                    GameCommon.ColorDebug("tester say defaultTabIndex error");
            }
        }

        private bool _IsVibrateOn = true;
        public bool IsVibrateOn
        {
            get { return _IsVibrateOn; }
            set
            {
                _IsVibrateOn = value;
                // Stored as 1 or 0 so that Init can restore it; the backing field alone is not
                // persisted.
                PlayerPrefs.SetInt(LOCAL_SAVE_VIBRATE_KEY, (value) ? 1 : 0);
            }
        }

        private const string LOCAL_SAVE_VIBRATE_KEY = "VIBRATEON";
        private const string LOCAL_SAVE_QUALITY_KEY = "QUALITYLV";
        private int _Quality = 0;
        public int Quality
        {
            get { return _Quality; }
            set
            {
                //画质等级有三类 0高，1中，2低
                if (value < 0)
                {
                    // Out-of-range values are clamped rather than rejected: -1 becomes 0 and 5
                    // becomes 2.
                    _Quality = 0;
                }
                else if (value > 2)
                {
                    _Quality = 2;
                }
                else
                {
                    _Quality = value;
                }
                // The level is applied, with expensive changes allowed, and saved before the event
                // is sent, so listeners see the new level already in effect.
                QualitySettings.SetQualityLevel(_Quality, true);
                PlayerPrefs.SetInt(LOCAL_SAVE_QUALITY_KEY, _Quality);

                EventCenter.Instance.SendEvent(EventId.PerformanceTest);//玩家设置画质后启动检测
            }
        }

        protected override void Init()
        {
            // Registers the network handler first, then restores vibration, defaulting to 1 (on)
            // when nothing is saved, and finally picks the quality level. The vibration restore
            // writes the backing field directly, so nothing is written back to PlayerPrefs.
            RegisterMsg();
            RegisterEvent();

            //恢复震动设置
            _IsVibrateOn = PlayerPrefs.GetInt(LOCAL_SAVE_VIBRATE_KEY, 1) == 1 ? true : false;

            //判断初始画质
            CheckQuality();
        }

        /// <summary>
        /// Picks a default from the hardware, and a saved choice overrides it, so the default
        /// applies only when no quality has been saved yet. It assigns _Quality directly, so unlike
        /// the Quality setter it neither saves the value nor sends the PerformanceTest event.
        /// </summary>
        public void CheckQuality()
        {
            int defaultQuality = 0; //高画质
            // Example: a device reporting 1024 MB of graphics memory, or shader level 35, gets 2
            // whatever its CPU or RAM.
            if (SystemInfo.graphicsMemorySize <= 1024 || SystemInfo.graphicsShaderLevel <= 35)//显存小于等于1g 或者gpu等级低于4.1（低配机）
            {
                defaultQuality = 2;
            }
            else if (SystemInfo.processorFrequency >= 2861 || SystemInfo.systemMemorySize >= 7411)//CPU主频和内存都比主流机型高，划会高端机，高端机便默认是高画质，否则为中画质
            {
                // Either condition of the else-if is enough here: a high processor frequency
                // alone, or a large system memory alone, yields 0.
                defaultQuality = 0;
            }
            else
            {
                // Reached only by devices that pass the low-end check but fall below both
                // thresholds.
                defaultQuality = 1;
            }
            _Quality = PlayerPrefs.GetInt(LOCAL_SAVE_QUALITY_KEY, defaultQuality);
            QualitySettings.SetQualityLevel(_Quality, true);
        }

        /// <summary>
        /// Mirrors Init by unregistering the same handler from the same channel.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        private void RegisterMsg()
        {
            // Every reply on the "dizhu" channel goes to this one handler, which dispatches on
            // ActionName.
            QMsgService.Instance.RegisterMsg("dizhu", DealReqUserTitleShowStatus);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", DealReqUserTitleShowStatus);
        }

        private void RegisterEvent()
        {
        }

        private void UnRegisterEvent()
        {
        }

        public void PlayVibrate()
        {
            if (_IsVibrateOn)
                Handheld.Vibrate();
        }

        public void PlayVibrate(GameObject baseObj, float delayTime = 0f)
        {
            // Nothing happens when vibration is off or baseObj is null, before any delay is
            // considered.
            if (!_IsVibrateOn || baseObj == null)
                return;
            // A zero or negative delay vibrates at once; a positive delay defers the vibration
            // through a coroutine running on this manager.
            if (delayTime <= 0f)
                Handheld.Vibrate();
            else
                StartCoroutine(IEDelayVibare(baseObj, delayTime));
        }

        IEnumerator IEDelayVibare(GameObject baseObj, float delayTime = 0f)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(delayTime);
            // Checked again after the wait, so the vibration is dropped if baseObj was destroyed
            // in the meantime, through Unity's overloaded null check.
            if (baseObj != null)
                Handheld.Vibrate();
        }

        /// <summary>
        /// 请求当前用户的头衔开关
        /// </summary>
        public void SendReqUserTitleShowStatus()
        {
            // The reply is handled under AN_USER_PROFILE_SETTING in DealReqUserTitleShowStatus.
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", AN_USER_PROFILE_SETTING));
        }

        /// <summary>
        /// 设置隐身模式
        /// </summary>
        public void SendUserInvisible(int state)
        {
            var netPackage = QMessageTools.GetBaseSendPackage<UserInvisibleVo>("dizhu", AN_USER_REOFILE_FRIENDINVISIBLE);
            ((netPackage.@params) as UserInvisibleVo).@switch = state;
            QMsgService.Instance.SendMsg(netPackage);
        }
        /// <summary>
        /// 设置1v1状态
        /// </summary>
        /// <param name="state"></param>
        public void SendUserInvitation1Vo(int state,int windowid)
        {
            var netPackage = QMessageTools.GetBaseSendPackage<UserProfileinvitationSwitch1Vo>("dizhu", AN_USER_PROFILE_INVITATION1);
            var vo= ((netPackage.@params) as UserProfileinvitationSwitch1Vo);
            vo.@switch = state;
            // windowid travels in the doubleCheck field next to the switch value; the reply fills
            // userInvitation1.
            vo.doubleCheck = windowid;
            QMsgService.Instance.SendMsg(netPackage);
        }

        #region 4235-3D开关
        public void Send3DTableSettingVo(int cardBao, int cardSize,int table)
        {
            // Its reply arrives under the same action name in DealReqUserTitleShowStatus.
            var netPackage = QMessageTools.GetBaseSendPackage<Table3DSettingVo>("dizhu","change_qixing_3d_setting");
            //如下填值
            var vo = ((netPackage.@params) as Table3DSettingVo);
            vo.cardBao = cardBao;
            vo.cardSize = cardSize;
            vo.table = table;

            QMsgService.Instance.SendMsg(netPackage);
        }
        #endregion

        /// <summary>
        /// 处理网络消息
        /// </summary>
        /// <param name="netpackage"></param>
        public void DealReqUserTitleShowStatus(TMsgBody netpackage)
        {

            string actionName = netpackage.ActionName;
            switch (actionName)
            {
                case AN_USER_PROFILE_SETTING:
                    {
                        var result = (netpackage.registerObj as UserSwitchPackage).result;
                        // Any nonzero title value turns titles on; 0 turns them off.
                        titleOn = result.user_switch.title == 0 ? false : true;

                        // Copied as received, so onlinestate follows the meanings listed on the
                        // field.
                        onlinestate = result.user_switch.friendInvisible;

                        // Inverted: 0 from the server sets friendInvitation1 to true and any other
                        // value sets it to false, matching the field's note that true means not
                        // accepting.
                        friendInvitation1 = result.user_switch.friendInvitation1 == 0 ? true : false;
                    }
                    break;
                case AN_USER_PROFILE_INVITATION1:
                    {
                        // The whole result is stored before the event is raised, so listeners can
                        // read userInvitation1.
                        userInvitation1 = (netpackage.registerObj as UserInvitation1Package).result;
                        EventCenter.Instance.SendEvent(NotificationId.UI_1V1_GuanzhuSucceed);
                    }
                    break;
                case USER_SETTING:

                    //处理获取桌布分享 = 7
                    TableSettingResult settingResult = (netpackage.registerObj as TableSettingPackage).result;

                    if (settingResult != null)
                    {
                        TableSettingData data = settingResult.data;
                        // Only the "tableShare" module is handled; a null result or any other
                        // module leaves everything unchanged.
                        if (settingResult.module == "tableShare")
                        {
                            //添加处理逻辑
                            PlayerPrefs.SetInt("ShareTableSetting", data.share);
                            // Both values are written to PlayerPrefs before
                            // ShareTableSettingUpdate fires, so code that reads these keys on the
                            // event sees the new values.
                            PlayerPrefs.SetInt("ReceiceShareTableSetting", data.accept);

                            //发送个人数据更新完成事件
                            EventCenter.Instance.SendEvent(EventId.ShareTableSettingUpdate);

                        }
                    }
                    break;
                case "change_qixing_3d_setting"://4235-3D牌桌开关
                    {
                        Table3DSettingRes result = (netpackage.registerObj as Table3DSettingPackage).result;
                    }
                    break;
            }
        }

        #region 画面质量设置相关
        public void SetAntiAlias()
        {
            // Maps the current level to a multisample count: level 2 gives 0, level 1 gives 2, and
            // level 0 or any other level gives 4. Each branch writes only when the value differs.
            int currLv = QualitySettings.GetQualityLevel();

            if (currLv == 2)//低画质
            {
                if (QualitySettings.antiAliasing != 0)
                    QualitySettings.antiAliasing = 0;
            }
            else if (currLv == 1)//中画质
            {
                if (QualitySettings.antiAliasing != 2)
                    QualitySettings.antiAliasing = 2;
            }
            else//高画质
            {
                if (QualitySettings.antiAliasing != 4)
                    QualitySettings.antiAliasing = 4;
            }
        }

        public void CancelAntiAlias()
        {
            // Turns multisampling off without changing the quality level, so SetAntiAlias can
            // later restore it from that level.
            if (QualitySettings.antiAliasing != 0)
                QualitySettings.antiAliasing = 0;
        }

        /// <summary>
        /// 根据游戏配置刷新桌布
        /// </summary>
        /// <param name="isSpecialType"></param>
        public void RefreshTableBg(bool isSpecialType = false)
        {
            // BgRefresh is sent only for a non-special call when DecorationMgr reports the default
            // scene; otherwise nothing happens.
            if (!isSpecialType && Singleton<DecorationMgr>.Instance.JudgeDefaultSence())
            {
                EventCenter.Instance.SendEvent(EventId.BgRefresh);
            }
        }
        #endregion

        /// <summary>
        /// 获取分享桌布开关（7）
        /// </summary>
        public void GetShareTableSettingVo()
        {
            // Sends method "get" for module "tableShare"; the reply is handled under USER_SETTING,
            // which saves it to PlayerPrefs.
            var netPackage = QMessageTools.GetBaseSendPackage<GetTableSettingVo>("dizhu", USER_SETTING);
            GetTableSettingVo req = ((netPackage.@params) as GetTableSettingVo);
            req.method = "get";
            req.module = "tableShare";
            QMsgService.Instance.SendMsg(netPackage);
        }

        /// <summary>
        /// 设置分享桌布开关（7）--分享/接收开关
        /// </summary>
        public void SetShareTableSettingVo(int share, int accept)
        {
            var netPackage = QMessageTools.GetBaseSendPackage<SetTableSettingVo>("dizhu", USER_SETTING);
            SetTableSettingVo req = ((netPackage.@params) as SetTableSettingVo);

            // The new values travel in a SettingData under req.data, and method "set" tells this
            // request apart from the get request that shares the same action name.
            SettingData vo = new SettingData();
            vo.accept = accept; vo.share = share;

            req.method = "set";
            req.module = "tableShare";
            req.data = vo;
            QMsgService.Instance.SendMsg(netPackage);
        }
    }
}
