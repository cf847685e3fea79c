/*
 * Static entry points that hand requests on to game singletons. They cover leaving the game,
 * feedback, notice dialogs and the login result, and they read the client id, server address,
 * channel, device id, user id and message state. Three teardown methods release the game.
 * CleanNodeForPlugin leaves the scene and destroys the named root objects, CleanDataForPlugin
 * destroys the data singletons and unloads assets, and ExitDDZPlugin stops messaging, sound and
 * events; the shown code does not order them against each other. SetFishPluginParams and
 * SetMJPluginParams pass host JSON into the static fields of FishPluginsHelper and
 * MjPluginsHelper, which other code reads later.
 */
using System;
namespace DDZ
{
    public static class DDZStaticClass
    {
        public static void DDZLoginByBuyu(string typeStr)
        {
            
        }
        /// <summary>
        /// 消消乐换子游戏调用，退出斗地主插件，
        /// </summary>
        /// <param name="typeStr"></param>
        public static void DDZExitBuyu(string typeStr)
        {
            // typeStr is not used; ExitBuyu always receives null.
            MonoSingleton<ScenesMgr>.Instance.ExitBuyu(null);
        }
        /// <summary>
        /// aihelp 反馈类型，可能需要
        /// </summary>
        /// <param name="type"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        public static void AIhelpFuncEx(string type, string userId, string userName, string vip = "")
        {
            // vip defaults to an empty string when the caller leaves it out, and all four values
            // go to ShowAiHelpEx unchanged.
            MonoSingleton<EvmeTia.LORSANEXManager>.Instance.ShowAiHelpEx(type, userId, userName, vip);
        }
        public static void CleanNodeForPlugin()
        {
            // The scene exit runs first, then the asset bundle unload and the UI resource clear,
            // and only after that are the named root objects destroyed.
            MonoSingleton<ScenesMgr>.Instance.ExistDDZ();
            MonoSingleton<AssetBundles.AssetBundleManager>.Instance.UnloadAB();
            MonoSingleton<UI.DDZUIMgr>.Instance.ClearRes();
            // GameObject.Find returns only active objects with exactly this name. Object.Destroy
            // takes effect at the end of the current frame, so these objects still exist for the
            // rest of this frame.
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("DDZUIManager"));
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("Launcher"));
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("Boot"));
            UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("scenesbaseobjs"));
        }

        public static void CleanDataForPlugin()
        {
            // Destroys each data manager singleton in turn. A manager that is not listed here is
            // not destroyed by this method.
            Singleton<UI.VideoPlayLayerMgr>.Instance.DestroySelf();
            Singleton<UI.UIFriendRoomMgr>.Instance.DestroySelf();
            Singleton<UI.CanjuLiveMgr>.Instance.DestroySelf();
            Singleton<UI.JumpMgr>.Instance.DestroySelf();
            Singleton<EvmeTia.AppInfoManager>.Instance.DestroySelf();
            Singleton<VideoMgr>.Instance.DestroySelf();
            Singleton<SystemCompetitionMgr>.Instance.DestroySelf();
            Singleton<AnchorCompetitionMgr>.Instance.DestroySelf();
            Singleton<ReportMgr>.Instance.DestroySelf();
            Singleton<MianshuMgr>.Instance.DestroySelf();
            Singleton<DDZFiveStarMgr>.Instance.DestroySelf();
            Singleton<DiscountStoreMgr>.Instance.DestroySelf();
            Singleton<AdTimeMgr>.Instance.DestroySelf();
            Singleton<UIBalloonMgr>.Instance.DestroySelf();
            Singleton<RealNameVerifiedMgr>.Instance.DestroySelf();
            Singleton<EndGameMgr>.Instance.DestroySelf();
            Singleton<SniperAnchorMgr>.Instance.DestroySelf();
            Singleton<PersonalInfoMgr>.Instance.DestroySelf();
            Singleton<UserTitleMgr>.Instance.DestroySelf();
            Singleton<UpdateUserData>.Instance.DestroySelf();
            Singleton<DetailInfoMgr>.Instance.DestroySelf();
            Singleton<ExshopProductInfoMgr>.Instance.DestroySelf();
            Singleton<QuickExchangeAddrMgr>.Instance.DestroySelf();
            Singleton<ExchangeInfoMgr>.Instance.DestroySelf();
            Singleton<UI.UIEmailMgr>.Instance.DestroySelf();
            Singleton<DecorationMgr>.Instance.DestroySelf();
            Singleton<UI.UIRewardIntegrateMgr>.Instance.DestroySelf();
            Singleton<RoomBaseConfMgr>.Instance.DestroySelf();
            Singleton<UI.AchievementMgr>.Instance.DestroySelf();
            Singleton<FriendTableManager>.Instance.DestroySelf();
            Singleton<FanjiangMgr>.Instance.DestroySelf();
            Singleton<PochanMgr>.Instance.DestroySelf();
            Singleton<BaopeiMgr>.Instance.DestroySelf();
            Singleton<CardPlayerMgr>.Instance.DestroySelf();
            Singleton<MagicSmilesMgr>.Instance.DestroySelf();
            Singleton<SpecialJiesuanMgr>.Instance.DestroySelf();
            Singleton<BFGetBulletMgr>.Instance.DestroySelf();
            Singleton<FeedbackMgr>.Instance.DestroySelf();
            Singleton<PushWindowMgr>.Instance.DestroySelf();
            Singleton<UI.UIOneGiftMgr>.Instance.DestroySelf();
            Singleton<ChargeRebateMgr>.Instance.DestroySelf();
            Singleton<UI.UIWelcomNewPlayerMgr>.Instance.DestroySelf();
            Singleton<UI.UIBulletinActivityMgr>.Instance.DestroySelf();
            Singleton<UI.UITurnplateMgr>.Instance.DestroySelf();
            Singleton<UIShareCoinMgr>.Instance.DestroySelf();
            Singleton<UIFanbeiRewardMgr>.Instance.DestroySelf();
            Singleton<VillageOfAnchorMgr>.Instance.DestroySelf();
            Singleton<DoushenMgr>.Instance.DestroySelf();
            Singleton<Login>.Instance.DestroySelf();
            Singleton<UIWXJBGiftMgr>.Instance.DestroySelf();
            Singleton<UI.UGUIConfig>.Instance.DestroySelf();
            Singleton<DefendingAnchorMgr>.Instance.DestroySelf();
            // Runs after every singleton above has been destroyed, so assets that were only
            // referenced by them can count as unused. Unity carries out this unload
            // asynchronously.
            UnityEngine.Resources.UnloadUnusedAssets();
        }
        public static void ExitDDZPlugin()
        {
            // Message service first, then sound, then the event centre.
            QMsgService.Instance.Destroy();
            SoundMgr.Instance.PauseBgm();
            // Background music is paused before the sound resources are cleared.
            SoundMgr.Instance.ClearRes();
            EventCenter.Instance.Cleanup();
        }
        /// <summary>
        /// 获取clientId
        /// </summary>
        public static string GetDDZClientId()
        {
            return Singleton<EvmeTia.AppInfoManager>.Instance.GetClientId();
        }

        public static string GetDDZDeviceUUID()
        {
            return GameUtils.GetDeviceUUID();
        }

        /// <summary>
        /// 获取服务器地址
        /// </summary>
        public static string GetDDZServerAddr()
        {
            // GetServerAddr is read as a property, unlike the client id and channel getters, which
            // are method calls.
            return Singleton<EvmeTia.AppInfoManager>.Instance.GetServerAddr;
        }
        /// <summary>
        /// 获取渠道
        /// </summary>
        public static string GetDDZChannelName()
        {
            return Singleton<EvmeTia.AppInfoManager>.Instance.GetChannelName();
        }
        public static void DDZUINoticeTipOne(string title, string content, string btnText, Action cal)
        {
            // The same cal is passed as both the button callback and the close callback, so
            // pressing the button and closing the tip both call it.
            MonoSingleton<UI.UINoticeTip>.Instance.ShowOneButtonTip(title, content, btnText, cal, cal, true);
        }
        public static void DDZUINoticeTipTwo(string title, string content, string btnText1, string btnText2, Action cal1, Action cal2, Action close)
        {
            // cal1 and cal2 belong to the two buttons and close to closing the tip; the trailing
            // true matches the one-button form.
            MonoSingleton<UI.UINoticeTip>.Instance.ShowTwoButtonTip(title, content, btnText1, btnText2, cal1, cal2, close, true);
        }

        /// <summary>
        /// 斗地主登陆 处理返回
        /// </summary>
        public static void DDZMJLoginResultHandler(string json)
        {
            // Passes the JSON text on unchanged, with a fixed 0 as the first argument.
            Singleton<Login>.Instance.MJLoginResultHandler(0, json);
        }

        public static void DDZDDZMJLogin()
        {
        }

        public static void DDZMJPay(string proId, string proPrice, string proName, string proCount, string gameId, string orderId, string pt, string appInfo)
        {
        }
        /// <summary>
        ///player.userId
        /// </summary>
        /// <returns></returns>
        public static string DDZUserID()
        {
            // Reads the current user id from UserData and returns it as text through ToString.
            return UserData.Instance.userId.ToString();
        }
        public static void DDZFishPay(string diamondId, string diamondPrice, string diamondName, string diamondCount, string sdkGameID, string prodOrderId, string pt, string appInfo,int typeExt,long userId)
        {
        }

        //是否打开着消息
        public static bool IsOpenedMessage()
        {
            // Returns the flag's value at the moment of the call; nothing is cached here.
            return MonoSingleton<ScenesMgr>.Instance.isOpenedMessage;
        }
        public static void JumpToNotificationSetting()
        {
            EvmeTia.NativeInterface.jumpToNotificationSetting();
        }

        public static void SetSplashState(bool state)
        {
        }

        /// <summary>
        /// 初始化Fish 相关参数
        /// </summary>
        /// <param name="data"></param>
        public static void SetFishPluginParams(Newtonsoft.Json.Linq.JObject data)
        {
            // Keys missing from data leave the earlier Fish values in place, as SetFishParams only
            // assigns the keys it finds.
            FishPluginsHelper.SetFishParams(data);
        }

        public static void SetMJPluginParams(Newtonsoft.Json.Linq.JObject data)
        {
            // Same handling as the Fish parameters, applied to the MJ fields.
            DDZ.MjPluginsHelper.SetMjParams(data);
        }
    }
}
