/*
 * Routes entry into the DDZ game. EnterDDZ checks server reachability and whether DDZ resources
 * are already downloaded. It either sends the enter event at once or opens a download tips window.
 * That window's pause, start and finish callbacks drive DDZLoadExten and the zip downloader, and
 * on finish the player confirms and the enter event is sent. The class also loads the shared scene
 * object prefab, forwards blur requests as events, and sends enter and leave messages for other
 * games to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.AssetBundles;
using UnityEngine;
using UnityEngine.EventSystems;
using DG;
using DG.Tweening;
using EvmeTia;

namespace DDZ
{
    public class ScenesMgr : MonoSingleton<ScenesMgr>
    {

        #region 变量
        private readonly string sceneobjsPrefabPath = "Models/table/scenesbaseobjs.prefab";
        private readonly string mjExitBtnPrefabPath = "UI/Prefabs/Common/mjexitbtn.prefab";

        public Dictionary<int, Transform> DicPlayerTableTrans = new Dictionary<int, Transform>();

        private bool isLoading = false;

        public string curSceneForGA = "battling";

        //正在访问的游戏ID
        public string fishEnterStyle = "";
        public string mjEnterStyle = "";
        /// <summary>
        /// Set by EnterDDZ to the style of the latest entry attempt. It is stored even when entry
        /// then waits for a download.
        /// </summary>
        public string ddzEnterStyle = "";

        public bool isOpenedMessage = true;
        public int fishId = 10110;
        //默认打立直麻将
        public int mjId = 20533;

        GameObject Player_table;
        GameObject scenesbase;
        AudioListener dzAudioListener = null;
        EventSystem ddzEventSystem = null;

        /// <summary>
        /// 隐藏menu界面的模型，降低cpu
        /// </summary>
        bool notPause = true;

        private string fishTempEnterStyle = "FishDeadLineView";
        private bool isFirstLogin = true;
        private bool isLoadingBuyuOnbg;
        private float bgBuyuprogress;

        #endregion


        #region 场景模型
        /// <summary>
        /// Id 103 additionally sends LOBBY_ENTER_MATCH. The callback runs for every id.
        /// </summary>
        public void LoadSceneByID(int id, Action finshBack = null)
        {
            if (id == 103)
            {
                EventCenter.Instance.SendEvent(UIEventType.LOBBY_ENTER_MATCH);
            }
            if (finshBack != null)
            {
                finshBack();
            }
        }

        /// <summary>
        /// 加载捕鱼，麻将公用的场景模型
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        public IEnumerator getAllGameObj(Transform trans = null)
        {
            // Coroutine: it waits for the asset bundle load and then builds the shared scene
            // objects.
            var loader = AssetBundleManager.Instance.LoadAssetAsync(sceneobjsPrefabPath, typeof(GameObject), false);
            yield return loader;

            GameObject prefab = loader.asset as GameObject;
            // The loader is disposed right after the prefab reference is taken, before the null
            // check.
            loader.Dispose();
            if (prefab == null)
            {
                Debug.Log("LoadAssetAsync sceneobjs err : " + sceneobjsPrefabPath);
                yield break;
            }
            scenesbase = GameObject.Instantiate(prefab);
            scenesbase.name = "scenesbaseobjs";
            dzAudioListener = trans.GetComponent<AudioListener>();
            // Kept across scene loads so the shared objects outlive scene switches.
            GameObject.DontDestroyOnLoad(scenesbase);

            // Found by its full hierarchy path, so that object has to exist there when this
            // coroutine finishes.
            ddzEventSystem = GameObject.Find("GameStart/DDZUIManager/EventSystem").GetComponent<EventSystem>();
        }
        /// <summary>
        /// Only deactivates the table object; it is not destroyed.
        /// </summary>
        public void OutTable()
        {
            if (null != Player_table)
            {
                Player_table.SetActive(false);
            }
        }
        public void EnterTable()
        {
        }

        #endregion


        #region 按钮事件

        /// <summary>
        /// Blur is applied by whichever listener handles UI_BLUR_ON; this class only raises the
        /// event.
        /// </summary>
        public void openBlur()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_BLUR_ON);
        }

        public void closeBlur(bool isHideEnvironment = false)
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_BLUR_OFF);
        }


        #endregion

        protected void OnEnable()
        {
        }

        protected void OnDisable()
        {
        }

        /// <summary>
        /// Builds a "user"/"enter_other_game" package and fills in the game id before sending.
        /// SendMsgExitPlugins mirrors it with "leave_other_game".
        /// </summary>
        public void SendMsgEnterPlugins(int Id)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DDZ.UI.SendEnterPluginsVo>("user", "enter_other_game");
            (package.@params as DDZ.UI.SendEnterPluginsVo).enterGameId = Id;
            QMsgService.Instance.SendMsg(package);
        }

        private void SendMsgExitPlugins(int Id)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<DDZ.UI.SendEnterPluginsVo>("user", "leave_other_game");
            (package.@params as DDZ.UI.SendEnterPluginsVo).enterGameId = Id;
            QMsgService.Instance.SendMsg(package);
        }

        #region 捕鱼的加载和进入

        bool isloadingbuyu = false;
        public void LoadBuyuOnBg()
        {

        }
        
        public bool BuyuPreparation()
        {
            return false;
        }

        public bool BuyuLoaded()
        {
            return true;
        }

        public bool BuyuLoading()
        {
            return false;
        }

        private void LoadFishFinshCal(string extraData)
        {
           
        }
        //捕鱼不取消加载
        private void PauseFishDown(string extraData = null)
        {
 
        }

        private void StartLoadFish(string extraData = null)
        {

        }
        //是否进入捕鱼
        public void BuyuIsopenEnterBuyu(string enterStyle, bool needSendReward = false, bool isNeedReportFromWhere = false)
        {

        }

        public void EnterBuyu(string enterStyle, bool needSendReward = false, bool isNeedReportFromWhere = false)
        {

        }

        public void ExitBuyu(Action complete = null)
        {

        }

        public void OnBuyuLoadFinish()
        {

        }

        #endregion

        #region 麻将的加载和进入

        public bool MJLoading()
        {
            return false;
        }

        public bool MJLoaded()
        {
            return true;
        }

        bool bootIsLoad = false;
        public void LoadMJOnBg()
        {
            
        }

        private void StopMjDown(string extraData = null)
        {

        }

        private void StartLoadMJ(string extraData = null)
        {

        }

        private void LoadMJFinshCal(string extraData = null)
        {

        }

        public void EnterMJ(string enterType, bool needSendReward = false, bool isNeedReportFromWhere = false)
        {

        }

        public IEnumerator StartEnterMJ(bool needSendReward = false, bool isNeedReportFromWhere = false)
        {
            yield return null;
        }

        public void ExitMJ(Action complete = null)
        {

        }

        public IEnumerator ClearMJRes()
        {
            DDZGameAsHelper.InStaticClassCal("ExitMjLuaClear");
            yield return null;
        }

        public void ShowMJExit()
        {

        }

        public void HideMJExit()
        {

        }

        #endregion

        #region 地主牌的加载和进入

        /// <summary>
        /// 退出地主
        /// </summary>
        public void ExistDDZ()
        {
        }

        /// <summary>
        /// 进入地主
        /// </summary>
        /// <param name="enterStyle"></param>
        public void EnterDDZ(string enterStyle, string gameName, string gameTheme)
        {
            if (UI.DisplayUtils.isServerReachable())
            {
                // Returns quietly while a DDZ download is still running, so a second tap cannot
                // start another.
                if (MonoSingleton<ScenesMgr>.Instance.DDZLoading())
                {
                    return;
                }
                ddzEnterStyle = enterStyle;
                // Game name and theme are kept in DDZLoadExten so that LoadDDZFinshCal can enter
                // the same game after the download ends.
                DDZLoadExten.gameName = gameName;
                // 地主主题不为空时， 传过去
                DDZLoadExten.gameTheme = gameTheme; 
                // Resources already present means immediate entry. Otherwise the download tips
                // flow starts.
                if (!MonoSingleton<ScenesMgr>.Instance.DDZLoaded())
                {
                    StartCoroutine(OpenDDZLoadTipUIIEnumerator());
                }
                else
                {
                    StartCoroutine(StartEnterDDZ(gameName));
                }

            }
            else
            {
                // An unreachable server is tracked as a failure, and the player gets a retry
                // prompt.
                GAManager.Instance.track(GAManager.EventType.game, "enterMahjong", new string[] { "state", "fail", "style", enterStyle, "error", "isServerReachable_False", "param01", "default" });
                UI.UINoticeTip.Instance.ShowTwoButtonTip("网络异常", "斗地主资源下载失败，请检查网络状态，在进行重试", "重试", "取消", () =>
                {
                    // Retry calls EnterDDZ again with the same arguments, so the reachability
                    // check runs again. Cancel does nothing.
                    EnterDDZ(enterStyle, gameName, gameTheme);
                }, () =>
                {

                }, () => { }, false);
            }

        }

        public bool DDZLoaded()
        {
            bool isLoadEnd = DDZLoadExten.CheckDDZIsDown();
            return isLoadEnd;
        }

        public bool DDZLoading()
        {
            // "Loading" means DDZLoadExten has not reported its loading as ended.
            return !DDZLoadExten.IsLoadingEnd();
        }

        #region 进入地主之前的提示轮与下载
        private IEnumerator OpenDDZLoadTipUIIEnumerator()
        {
            // Mahjong and fishing downloads reported as in progress are stopped or paused before
            // the DDZ download begins.
            if (MonoSingleton<ScenesMgr>.Instance.MJLoading())
            {
                StopMjDown();
            }

            if (MonoSingleton<ScenesMgr>.Instance.BuyuLoading())
            {
                PauseFishDown();
            }


            // Waits two frames before checking and opening the tips window.
            yield return null;
            yield return null;

            // If the tips window is already open, it is not opened again and no new download is
            // started.
            if (!UI.DDZUIMgr.Instance.GetWindowActive<UI.DDZUILoadTipsView>())
            {
                float progress = 0.001f;
                long size = DDZLoadExten.GetSize( out progress);
                EventCenter.Instance.SendEvent(UIEventType.UI_DDZ_PROSS, progress);
                // Sizes are raised to at least 1 MiB and then whole-divided to MB. For example,
                // 300 KB becomes 1, and 5,767,168 bytes becomes 5.
                size = size > 1024 * 1024 ? size : 1024 * 1024;    //给1M 的默认值
                long vsize = size / 1048576;
                UI.DDZUILoadTipsViewData data = new UI.DDZUILoadTipsViewData();
                data.finishAction = this.LoadDDZFinshCal;
                data.isLoading = true;
                data.progress = progress;
                data.size = vsize;
                data.progressEventInt = 20011200;
                data.progressExEventInt = 20011202;
                data.progressFinishEventInt = 20011201;
                data.pauseAction = this.StopDDZDown;
                data.startAction = this.StartLoadDDZ;
                data.title = "斗地主额外资源下载";

                // The download starts before the window opens, so the window shows a running
                // download.
                StartLoadDDZ();

                UI.DDZUIMgr.Instance.OpenWindow<UI.DDZUILoadTipsView>(null, data);
            }
        }

        private IEnumerator StartEnterDDZ(string gameName)
        {
            // Nothing is waited for here: the enter event is sent in the coroutine's first step.
            GameCommon.ColorDebug("nightowl say 主题下载完成， 进入地主", null);
            EventCenter.Instance.SendEvent(UIEventType.UI_DDZ_ENTER, gameName);
            yield return null;
        }

        /// <summary>
        /// Closes the tips window and waits for the player's confirmation before sending the enter
        /// event with the stored game name.
        /// </summary>
        private void LoadDDZFinshCal(string extraData = null)
        {
            UI.DDZUIMgr.Instance.CloseWindow<UI.DDZUILoadTipsView>(true);
            UI.UINoticeTip.Instance.ShowOneButtonTip("提示", "全新主题下载完成，立即前往!", "确认", () =>
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_DDZ_ENTER, DDZLoadExten.gameName);
            }, null, true);
        }
        //暂停地主下载
        private void StopDDZDown(string extraData = null)
        {
            // Stops both the plugin load and the zip download.
            DDZLoadExten.Stop();
            DDZDownloader.DDZDownZip.Stop();
        }

        private void StartLoadDDZ(string extraData = null)
        {
            // Only starts preloading when no DDZ load is running, so resuming from the tips view
            // cannot start a second one.
            if (!MonoSingleton<ScenesMgr>.Instance.DDZLoading())
            {
                DDZLoadExten.PreloadPlugin();
            }
        }

        #endregion
        #endregion
    }
}
