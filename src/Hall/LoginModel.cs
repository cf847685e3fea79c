/*
 * Logs a player in and keeps the TCP connection to the game server up. GuestLogin derives a stable
 * hashed device id, asks the hall SDK over HTTP for a guest token and passes it to LoginInByToken.
 * A successful token login stores the response in currentSDKInfo and broadcasts it, and ConnectTcp
 * then reads the server address from that stored response. OnTCPEvent turns connection events into
 * login, failure and logout events and schedules reconnects, with a cap on retries after failed
 * connects.
 */
using System.Security.Cryptography;
using System.Text;
using Core;
using CustomTimer;
using GamePlugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QFramework;
using UnityEngine;
using UnityEngine.Networking;

namespace Hall
{
    /// <summary>
    /// Json.NET fills this from the "result" object of a successful token login, matching field
    /// names to the JSON keys.
    /// </summary>
    public class SDKLoginResponse : ILoginResult
    {
        public string token;
        public string loginTips;
        public int code;
        public int userId;
        public int appId;
        public string purl;
        public string authorCode;
        public string userName;
        public string userEmail;
        public int isCreate;
        public int userType;
        public string userPwd;
        public string mobile;
        public int changePwdCound;
        public int log_report;
        public int exception_report;
        public int connectTimeOut;
        public int heartBeat;
        public TcpSrv tcpsrv;
        public string authInfo;
        public string jwttoken;
        public string role_user_type;
        public int real_name_expire_time;
        public string partition;
        public string[] userList;
    }

    /// <summary>
    /// Sent as an event when the token login result carries a non-zero code.
    /// </summary>
    public class SDKLoginFailed : ILoginResult
    {
        public int code;
        public string info;
    }

    public class TcpSrv
    {
        public string ip;
        public int port;
        public int wsport;
    }

    public class LoginModel : Singleton<LoginModel>
    {
        /// <summary>
        /// Holds a single channel entry, "guest".
        /// </summary>
        public LoginChannelConfig[] channelConfig = new[]
        {
            new LoginChannelConfig { channelName = "guest" },
        };

        public bool Connected { get; set; }

        /// <summary>
        /// Guards OnSingletonInit so the TCP event handler is registered only once.
        /// </summary>
        private bool initialed = false;
        public bool IsInLogin = false;
        public SDKLoginResponse currentSDKInfo;
        /// <summary>
        /// Counts reconnect attempts after failed connects; it is reset to 0 on connect and on
        /// disconnect.
        /// </summary>
        private int retryTimes = 0;
        private const int MAX_RETRY_TIMES = 3;

        private LoginModel()
        {
            Connected = false;
        }

        public override void OnSingletonInit()
        {
            if (initialed) return;
            initialed = true;
            TypeEventSystem.Global.Register<TCPConnectionEvent>(OnTCPEvent);
        }

        /// <summary>
        /// With MAX_RETRY_TIMES at 3, the first failure raises retryTimes to 1 and schedules
        /// ConnectTcp, and so on. The fourth consecutive failure finds retryTimes at 3 and only
        /// logs, so there are four attempts in all. A disconnect resets the count and schedules a
        /// reconnect without checking the cap.
        /// </summary>
        private void OnTCPEvent(TCPConnectionEvent e)
        {
            switch (e.type)
            {
                case TCPEvent.Connected:
                    TypeEventSystem.Global.Send<LoginGameEvent>();
                    retryTimes = 0;
                    break;
                case TCPEvent.ConnectFailed:
                    TypeEventSystem.Global.Send<LoginFailedEvent>();
                    if (retryTimes < MAX_RETRY_TIMES)
                    {
                        retryTimes++;
                        Timer.Register(1.0f, ConnectTcp);
                    }
                    else
                    {
                        DLog.LogError("服务器连接失败！已超过重试上限");
                    }

                    break;
                case TCPEvent.Disconnected:
                    TypeEventSystem.Global.Send<LogoutGameEvent>();
                    retryTimes = 0;
                    Timer.Register(1.0f, ConnectTcp);
                    break;
            }

            // Runs after every event, whatever its type, so any loading indicator shown by
            // ConnectTcp is hidden.
            CommonLoadingModel.HideLoading();
        }

        /// <summary>
        /// Returns the MD5 of the UTF-8 bytes as 32 uppercase hex characters, two per byte ("X2").
        /// </summary>
        private string GetMd5(string source)
        {
            using var md5 = MD5.Create();
            var bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
            var sb = new StringBuilder();
            foreach (var b in bytes)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        public void GuestLogin()
        {
            // The saved id is reused as is; a new one is made and saved only when none is stored
            // yet.
            var uuid = PlayerPrefs.GetString("local_uuid");
            if (string.IsNullOrEmpty(uuid))
            {
                if (Global.Instance.uuid != "")
                {
                    uuid = Global.Instance.uuid;
                }
                else
                {
                    uuid = UnityEngine.SystemInfo.deviceUniqueIdentifier;
                }

                // Hashing the raw id gives a fixed-length hex token; URL escaping leaves hex
                // characters unchanged.
                uuid = UnityWebRequest.EscapeURL(GetMd5(uuid));
                PlayerPrefs.SetString("local_uuid", uuid);
                PlayerPrefs.Save();
                Debug.Log("已保存uuid：" + uuid);
            }

            var createGuestUrl = GamePluginInfo.HallSdkUrl + "open/v4/user/createGuest";
            HttpRequest.Instance.HttpGet(createGuestUrl, dict: new()
            {
                {"appId", "9999"},
                {"clientId", GamePluginInfo.ClientId},
                {"imei", "null"},
                {"uuid", uuid},
                {"code", ""},
            }, responseBlock: res =>
            {
                DLog.Log("GetGustLoginToken Response:", res.error);
                // Nothing happens on a request error, so no token login follows.
                if (!res.error)
                {
                    var jObject = JsonConvert.DeserializeObject<JObject>(res.content);
                    if (jObject != null)
                    {
                        // The null-conditional lookups give a null token when "result" or "token"
                        // is missing, and LoginInByToken is still called with it.
                        var token = jObject["result"]?["token"]?.ToString();
                        LoginInByToken(token);
                    }
                }
            });
        }

        public void LoginInByToken(string token)
        {
            var loginUrl = GamePluginInfo.HallSdkUrl + "open/v4/user/loginByToken";
            HttpRequest.Instance.HttpGet(loginUrl, dict: new()
            {
                {"appId", "9999"},
                {"clientId", GamePluginInfo.ClientId},
                {"imei", "null"},
                {"token", token},
                {"code", ""},
            }, responseBlock: res =>
            {
                DLog.Log("LoginInByToken Response:", res.error);
                if (!res.error)
                {
                    var result = JsonConvert.DeserializeObject<JObject>(res.content)["result"];

                    // A non-zero "code" in the result means the login failed; zero means success.
                    if (result["code"].ToObject<int>() != 0)
                    {
                        DLog.Log("Token登录失败，错误信息：", result["info"].ToString());
                        var loginFailed = new SDKLoginFailed()
                        {
                            code = result["code"].ToObject<int>(),
                            info = result["info"].ToString(),
                        };
                        TypeEventSystem.Global.Send(loginFailed);
                    }
                    else
                    {
                        DLog.Log("Token登录成功，用户：", result["userId"]?.ToString());
                        // The whole result object is mapped onto SDKLoginResponse. Storing it in
                        // currentSDKInfo is what later lets ConnectTcp and the command parameter
                        // classes read the user, author code and server.
                        var data = JsonConvert.DeserializeObject<SDKLoginResponse>(result.ToString());
                        currentSDKInfo = data;
                        TypeEventSystem.Global.Send(data);
                    }

                    // Hides loading only after a response without a request error.
                    CommonLoadingModel.HideLoading();
                }
            });
        }

        public void ConnectTcp()
        {
            // currentSDKInfo is set only by a successful LoginInByToken, so this call must come
            // after one.
            if (currentSDKInfo == null)
            {
                DLog.Log("SDK登录信息为空，无法连接服务器");
                return;
            }

            var tcp = currentSDKInfo.tcpsrv;
            // This one host name is swapped for the address that the HALL_GAME_SERVER setting gives; the port
            // is kept.
            if (tcp.ip == "game-server.example")
            {
                CommonLoadingModel.ShowLoading("正在连接服务器...", 0f, null);
                NetManager.Instance.Connect(System.Environment.GetEnvironmentVariable("HALL_GAME_SERVER"), tcp.port);
            }
            else
            {
                CommonLoadingModel.ShowLoading("正在连接服务器...", 0f, null);
                NetManager.Instance.Connect(tcp.ip, tcp.port);
            }
        }
    }

    /// <summary>
    /// Raised when the TCP connection is established.
    /// </summary>
    public class LoginGameEvent
    {
    }

    /// <summary>
    /// Raised on every failed TCP connect, including ones that will be retried.
    /// </summary>
    public class LoginFailedEvent
    {
    }

    /// <summary>
    /// Raised when the TCP connection drops, before a reconnect is scheduled.
    /// </summary>
    public class LogoutGameEvent
    {
    }
}
