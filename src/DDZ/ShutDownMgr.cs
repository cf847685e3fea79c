/*
 * Detects a server shutdown and shows the shutdown view until the server reports it is open again.
 * A shutdown is signalled either by a "game"/"server_shutdown" push or by an HTTP status query
 * fired on EVENT_SERVER_SHUTDOWN_HTTP. A code-1 response sets isServerShutDown, hides the UI and
 * opens UIShutDownView outside a table game, which also logs out and starts polling. Update then
 * repeats the query every 15 seconds until any other code closes the view and stops polling. Init
 * registers the handlers and Destroy removes them.
 */
using LitJson;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class ShutDownMgr :MonoSingleton<ShutDownMgr>
    {
        /// <summary>
        /// Shutdown description and reopen time, filled from the info JSON of a code-1 response.
        /// </summary>
        public string shutDownDes = "";
        public long openTime = 0;
        /// <summary>
        /// Set when the shutdown view opens and cleared when it closes; Update polls only while it
        /// is true.
        /// </summary>
        private bool pollingToQueryServerState = false;
        /// <summary>
        /// Seconds accumulated since the last poll; reset to 0 at each query.
        /// </summary>
        private float countNumbr = 0;

        /// <summary>
        /// Stays true after a shutdown even when the view was deferred during a table game, so
        /// CheckAndShowShutDownView can open it later.
        /// </summary>
        public bool isServerShutDown { get; protected set; } = false;

        /// <summary>
        /// Rebuilt on each access from the current server address, so a changed address is picked
        /// up on the next query.
        /// </summary>
        private string serverUrl
        {
            get
            {
                return EvmeTia.AppInfoManager.Instance.GetServerAddr + "/open/v4/sdk/util/gameserver/status/query?appId=9999";
            }
        }
        protected override void Init()
        {
            base.Init();

            RegisterEvent();
            RegisterMsg();
            this.isServerShutDown = false;
            this.pollingToQueryServerState = false;
            this.countNumbr = 0;

        }


        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        /// <summary>
        /// 监听服务器消息
        /// </summary>
        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("game", ShutDownMgrGameHandler);
        }
        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("game", ShutDownMgrGameHandler);
        }


        public void RegisterEvent()
        {
            EventCenter.Instance.Register(EventID.EVENT_SERVER_SHUTDOWN_HTTP, SendShutDownQueryHttpPost);
        }

        public void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(EventID.EVENT_SERVER_SHUTDOWN_HTTP, SendShutDownQueryHttpPost);
        }


        /// <summary>
        /// Example: at 60 fps, deltaTime is about 0.0167, so about 900 frames reach 15 seconds,
        /// fire one query and reset the count; any overshoot is dropped.
        /// </summary>
        private void Update()
        {
            if (pollingToQueryServerState)
            {
                countNumbr += Time.deltaTime;
                if (countNumbr >= 15f)
                {
                    countNumbr = 0;
                    SendShutDownQueryHttpPost();
                    MonoSingleton<GAHelper>.Instance.GAShutDownAction("send http", "update");
                }
            }
        }

        /// <summary>
        /// When the view is already open, this only sets the flag. During a table game the UI is
        /// hidden but the view stays closed, so polling does not start until it opens.
        /// </summary>
        private void StartToDealServerShutDown()
        {
            isServerShutDown = true;

            if (!DDZUIMgr.Instance.GetWindowActive<UIShutDownView>())
            {
                EventCenter.Instance.SendEvent(EventID.EVENT_HIDE_UI);
                if (!TableManager.Instance.IsInTableGame())
                {
                    MonoSingleton < GAHelper>.Instance.GAShutDownAction("window open", "");
                    ToShowShutDownView();
                }
            }
        }

        private void StopTheDealOfServerShutDown()
        {
            isServerShutDown = false;
            ToCloseShutDownView();
        }


        public void CheckAndShowShutDownView()
        {
            if (isServerShutDown && !DDZUIMgr.Instance.GetWindowActive<UIShutDownView>())
            {
               ToShowShutDownView();
            }
        }

        /// <summary>
        /// Opening the view also logs out, closes every loading view and starts the 15-second
        /// polling.
        /// </summary>
        public void ToShowShutDownView()
        {
            DDZUIMgr.Instance.OpenWindow<UIShutDownView>(null);
            EvmeTia.LORSANEXManager.Instance.LoginOutFun("ToShowShutDownView");
            UILoadingView.Instance.CloseAllLoading();
            pollingToQueryServerState = true;
        }

        public void ToCloseShutDownView()
        {
            DDZUIMgr.Instance.CloseWindow<UIShutDownView>();
            //停止检测服务器是否已正常开启
            pollingToQueryServerState = false;
        }

        public void ToShowDataErrorView()
        {
            DDZUIMgr.Instance.OpenWindow<DDZDataErrorTipView>(null);
           
        }

        public void SendShutDownQueryHttpPost()
        {
           StartCoroutine(ShutDownHttpPost(serverUrl));
        }

        /// <summary>
        /// GET query for server status with no-cache headers, so each poll reaches the server. A
        /// request error or unparsable body opens the data error view, code 1 enters shutdown, and
        /// any other code leaves it.
        /// </summary>
        IEnumerator ShutDownHttpPost(string url)
        {
            QDebug.Log("ShutDownHttpPost: " + url);
            MonoSingleton < GAHelper>.Instance.GAShutDownAction("http post", url);
            UnityWebRequest request = UnityWebRequest.Get(url);
            request.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            request.SetRequestHeader("Pragma", "no-cache");

            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))
            {
                QDebug.Log("ShutDownHttpPost http request error!");
                MonoSingleton<GAHelper>.Instance.GAShutDownAction("request error", request.error);
                ToShowDataErrorView();
                yield break;
            }

            string content = request.downloadHandler.text;
            QDebug.Log("ShutDownHttpPost: Content=" + content);
            MonoSingleton < GAHelper>.Instance.GAShutDownAction("response content", content);
            ShutDownHttpData httpData = JsonMapper.ToObject<ShutDownHttpData>(content);
            if (httpData != null && httpData.result != null)
            {
                MonoSingleton<GAHelper>.Instance.GAShutDownAction("response code", httpData.result.code.ToString());
                if (httpData.result.code == 1)
                {
                    var infoStr =  httpData.result.info;
                    // The info field is itself a JSON string; when present it supplies openTime
                    // and shutDownDes, and EVENT_CLOSE_UI_SHUDOWN is raised.
                    if (!string.IsNullOrEmpty(infoStr))
                    {
                        ShutDownHttpResultInfo httpResultInfo = JsonMapper.ToObject<ShutDownHttpResultInfo>(infoStr);
                        if (httpResultInfo != null)
                        {
                            this.openTime = httpResultInfo.open_time;
                            this.shutDownDes = httpResultInfo.detail;
                            EventCenter.Instance.SendEvent(EventID.EVENT_CLOSE_UI_SHUDOWN);
                        }
                    }

                    // Runs for every code-1 response, including one with no info.
                    StartToDealServerShutDown();
                    MonoSingleton < GAHelper>.Instance.GAShutDownAction("ready show", infoStr);
                }
                else
                {
                    StopTheDealOfServerShutDown();
                    MonoSingleton < GAHelper>.Instance.GAShutDownAction("stop show", httpData.result.code.ToString());
                }
            }
            else
            {
                QDebug.Log("ShutDownHttpPost http request data error!");
                MonoSingleton < GAHelper>.Instance.GAShutDownAction("jsonData error", "");
                ToShowDataErrorView();
            }
            request.Dispose();
        }

        /// <summary>
        /// The "game" channel carries other actions too; only server_shutdown is handled here.
        /// </summary>
        private void ShutDownMgrGameHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "server_shutdown":
                    MonoSingleton < GAHelper>.Instance.GAShutDownAction("server shutdown", "");
                    Server_ShutdownHadnler(netpackage);
                    break;
            }
        }

        private void Server_ShutdownHadnler(TMsgBody netpackage)
        {
            //这条协议就是开启乐捕鱼停服倒计时显示
            StartToDealServerShutDown();
        }
    }

}
