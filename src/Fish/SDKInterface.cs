/*
 * Client-side gateway between the game and its account and payment web service. Each login,
 * verification-code, binding, reset and order method fills an ordinal-sorted parameter dictionary
 * with values from _deviceInfo and virtual getters, then sends it through Utils.HttpGet or
 * Utils.HttpPost with a 20000 timeout and turns the reply's result object into EventCenter events,
 * callbacks or message boxes. If the service answers with ERR_YIDUN_CAPTCHA_CODE or
 * ERR_YIDUN_LIVE_FACE, the method stores a retry closure through ShowYidunCaptcha or
 * ShowYidunFaceDetect. The handlers registered in the constructor later run that closure, which
 * calls the same method again with a YidunVerifyInfo that adds the verification keys. Most
 * platform hooks are virtual with empty or default bodies, so a platform subclass supplies native
 * behaviour, and deviceInfo must be assigned before any request that reads it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish{
    public class SDKInterface {
        /// <summary>
        /// Device identifiers copied into nearly every request. The same uuid is sent under both
        /// uuid and uuid_v4. A field left null is still accepted by SortedDictionary.Add, because
        /// that collection allows null values, so it reaches Utils.GetUrlParams as null instead of
        /// failing while the dictionary is built.
        /// </summary>
        public class DeviceInfo
        {
            public string idfa;
            public string uuid;
            public string phoneType;
            public string mac;
        }
        /// <summary>
        /// Extra verification data attached to a retried request. Each request method builds its
        /// full base dictionary first and calls UpdateParamDict last, so a retry carries everything
        /// the first attempt sent plus these keys. SortedDictionary.Add throws on a duplicate key,
        /// so an implementation may only add keys the base request does not already contain.
        /// </summary>
        public interface YidunVerifyInfo {
            void UpdateParamDict(SortedDictionary<string, string> paramDict);
        }

        /// <summary>
        /// Built only inside the captcha retry closures. The track id is captured from the
        /// service's first rejection, and the id and validate strings come from the native captcha
        /// result through OnYidunCaptchaReturn, so all three values tie the retried request to that
        /// one challenge.
        /// </summary>
        public class YidunCaptchaCodeInfo : YidunVerifyInfo {
            public string yidunCaptchaTrackId;
            public string yidunCaptchaId;
            public string yidunValidate;
            
            public YidunCaptchaCodeInfo(string yidunCaptchaTrackId, string yidunCaptchaId, string yidunValidate) {
                this.yidunCaptchaTrackId = yidunCaptchaTrackId;
                this.yidunCaptchaId = yidunCaptchaId;
                this.yidunValidate = yidunValidate;
            }

            /// <summary>
            /// Adds three keys that no base request in this class sets, so the Add calls cannot
            /// collide with what the caller already put in the dictionary.
            /// </summary>
            public void UpdateParamDict(SortedDictionary<string, string> paramDict) {
                paramDict.Add("yidunCaptchaTrackId", this.yidunCaptchaTrackId);
                paramDict.Add("yidunCaptchaId", this.yidunCaptchaId);
                paramDict.Add("yidunValidate", this.yidunValidate);
            }
        }

        /// <summary>
        /// Carries the face-check track id and the dun_token returned by the native liveness step
        /// into the retried request. It is built only in the face retry closures, which
        /// OnYidunGetLiveDetectInfoReturn runs after a code of 0.
        /// </summary>
        public class YidunLiveFaceInfo : YidunVerifyInfo {
            public string sdk_yidun_face_track_id;
            public string dun_token;
            
            public YidunLiveFaceInfo(string sdk_yidun_face_track_id, string dun_token) {
                this.sdk_yidun_face_track_id = sdk_yidun_face_track_id;
                this.dun_token = dun_token;
            }

            /// <summary>
            /// Adds two keys that the base requests never set, so the retried request differs from
            /// the first attempt only by these two values.
            /// </summary>
            public void UpdateParamDict(SortedDictionary<string, string> paramDict) {
                paramDict.Add("sdk_yidun_face_track_id", this.sdk_yidun_face_track_id);
                paramDict.Add("dun_token", this.dun_token);
            }
        }
        
        static uint _seed = 70924;

        /// <summary>
        /// Application id sent as appId by most requests here. CheckGuestAccount sends its own
        /// literal instead, and the deletion query uses Global.sdkGameID for its appid key.
        /// </summary>
        protected const string appId = "10010";
        protected DeviceInfo _deviceInfo;
        /// <summary>
        /// Must be assigned before any request method that reads _deviceInfo fields runs. Those
        /// methods read idfa, uuid, phoneType and mac directly, and CreateRole reads uuid.
        /// </summary>
        public DeviceInfo deviceInfo { get => _deviceInfo; set => _deviceInfo = value; }
        
        /// <summary>
        /// Service result codes meaning the request must pass a captcha (ERR_YIDUN_CAPTCHA_CODE) or
        /// a live-face check (ERR_YIDUN_LIVE_FACE) before it is accepted. Every request method with
        /// a retry path compares the reply's result.code against these two values before it falls
        /// back to its generic failure branch.
        /// </summary>
        public const int ERR_YIDUN_CAPTCHA_CODE = 11394;
        public const int ERR_YIDUN_LIVE_FACE = 11978;

        public string originalDeviceId = "";
        public string fingerPointId = "";

        /// <summary>
        /// Single pending retry slots. ShowYidunCaptcha and ShowYidunFaceDetect write the closure
        /// here, and the EventCenter handlers read it when the native result arrives. A newer
        /// challenge overwrites the slot, so only the most recent request can be retried.
        /// </summary>
        protected Action<string, string> yidunCaptchaAction;
        protected Action<string, string> yidunFaceDetectAction;

        /// <summary>
        /// Starts true, so HasDeviceAccount reports an account before any check has run.
        /// CheckGuestAccount sets it to false at once and back to true only when the probe returns
        /// code 0.
        /// </summary>
        protected bool hasDeviceAccount = true;

        /// <summary>
        /// Registers the six native-result handlers with EventCenter. The captcha and face-check
        /// retries depend on these registrations, because the handlers are what run the stored
        /// closures. Each constructed instance calls Listen again for all six names.
        /// </summary>
        public SDKInterface() {
            EventCenter.Listen("yidun_captcha_return", OnYidunCaptchaReturn);
            EventCenter.Listen("yidun_captcha_failed", OnYidunCaptchaFailed);
            EventCenter.Listen("yidun_live_detect_return", OnYidunLiveDetectReturn);
            EventCenter.Listen("yidun_live_detect_failed", OnYidunLiveDetectFailed);
            EventCenter.Listen("get_live_detect_info_ret", OnYidunGetLiveDetectInfoReturn);
            EventCenter.Listen("get_live_detect_info_err", OnYidunGetLiveDetectInfoError);
        }

        public virtual void AgreePrivacy(){}

        /// <summary>
        /// Copies the client id into Global.clientId only when it is neither null nor empty. In
        /// this base class GetClientId returns Global.clientId itself, so the assignment changes
        /// nothing unless a subclass overrides GetClientId.
        /// </summary>
        public virtual void InitSdk() {
            string cid = this.GetClientId();
            if (cid != null && cid.Length > 0)
                Global.clientId = cid;
        }

        /// <summary>
        /// Receives the native captcha result and reads yidunCaptchaId and yidunValidate from its
        /// first argument. A missing key becomes null through the JToken-to-string cast. The stored
        /// retry closure runs before EVT_YIDUN_CAPTCHA_RETURN fires, so the repeated request has
        /// already been issued when listeners of that event run. With no closure stored, only the
        /// event fires.
        /// </summary>
        public void OnYidunCaptchaReturn(object[] arr) {
            JObject captchaJson = (JObject)arr[0];
            string yidunCaptchaId = (string)captchaJson["yidunCaptchaId"];
            string yidunValidate = (string)captchaJson["yidunValidate"];
            yidunCaptchaAction?.Invoke(yidunCaptchaId, yidunValidate);
            EventCenter.Trigger("EVT_YIDUN_CAPTCHA_RETURN");
        }
        
        /// <summary>
        /// Only relays the failure to listeners. The stored captcha closure is left as it is, so no
        /// request is repeated until another captcha result arrives.
        /// </summary>
        public void OnYidunCaptchaFailed(object[] arr) {
            EventCenter.Trigger("EVT_YIDUN_CAPTCHA_FAILED");
        }

        /// <summary>
        /// Forwards only the token field of the liveness result to listeners. The face retry
        /// closure is not run here; OnYidunGetLiveDetectInfoReturn runs it after the follow-up info
        /// reply.
        /// </summary>
        public void OnYidunLiveDetectReturn(object[] arr) {
            var json = (JObject)arr[0];
            string token = (string)json["token"];
            EventCenter.Trigger("EVT_YIDUN_LIVE_DETECT_RETURN", token);
        }

        /// <summary>
        /// Second stage of the face check. Only a reply whose code is present and equals 0 runs the
        /// stored retry closure with the returned track id and dun_token, which re-sends the
        /// original request carrying a YidunLiveFaceInfo. Any other reply, including one without a
        /// code, ends the flow with login_failed_ret and no payload.
        /// </summary>
        public void OnYidunGetLiveDetectInfoReturn(object[] arr) {
            var json = (JObject)arr[0];
            if (json["code"] != null && (int)json["code"] == 0) {
                string sdk_yidun_face_track_id = (string)json["sdk_yidun_face_track_id"];
                string dun_token = (string)json["dun_token"];
                yidunFaceDetectAction?.Invoke(sdk_yidun_face_track_id, dun_token);
            }
            else {
                EventCenter.Trigger("login_failed_ret");
            }
        }

        /// <summary>
        /// Rewrites a native error into the same shape the web service replies with, so
        /// login_failed_ret listeners can read result.code and result.info either way. For example,
        /// code 7 and info "busy" become {"result":{"code":7,"info":"busy"}}. Absent fields fall
        /// back to 0 and an empty string, and an empty argument array fires nothing at all.
        /// </summary>
        public void OnYidunGetLiveDetectInfoError(object[] arr) {
            if (arr.Length > 0) {
                var json = (JObject)arr[0];
                int code = 0;
                string info = "";
                if (json["code"] != null) {
                    code = (int)json["code"];
                }

                if (json["info"] != null) {
                    info = (string)json["info"];
                }

                var ret = new JObject();
                ret.Add(new JProperty("code", code));
                ret.Add(new JProperty("info", info));
                
                var data = new JObject();
                data.Add(new JProperty("result", ret));
                EventCenter.Trigger("login_failed_ret", data);
            }
        }

        /// <summary>
        /// Relays the msg field of the native failure to listeners. A missing msg is passed on as
        /// null.
        /// </summary>
        public void OnYidunLiveDetectFailed(object[] arr) {
            var json = (JObject)arr[0];
            string msg = (string)json["msg"];
            EventCenter.Trigger("EVT_YIDUN_LIVE_DETECT_FAILED", msg);
        }
        
        /// <summary>
        /// Shows the text in the shared MessageBox. The request callbacks below use it for the
        /// fixed connection-failure texts and for the service's info message.
        /// </summary>
        protected void ShowError(string tips) {
            MessageBox.Inst.Show(tips);
        }

        /// <summary>
        /// No-op in this base class. ReportRegister and CombineVideo hand their JSON command
        /// strings to this hook, so those commands reach native code only where a subclass
        /// overrides it.
        /// </summary>
        public virtual void CallNativeCommand(string cmd) {}

        /// <summary>
        /// Default getters that read the shared Global values. InitSdk writes the GetClientId
        /// result back into Global.clientId.
        /// </summary>
        public virtual string GetClientId() { return Global.clientId; }
        public virtual string GetServerUrl() { return Global.sdkUrl; }
        public virtual string GetBasePackageVersion() { return ""; }
        public virtual string GetFishPackageVersion() { return ""; }
        /// <summary>
        /// Joins three globals, putting slashes only after the version and the platform. For
        /// example, cdnUrl1 "cdn/", cdnVer "12" and platform "ios" give "cdn/12/ios/". Because no
        /// separator is inserted after cdnUrl1, that value has to carry its own.
        /// </summary>
        public virtual string GetCdnUrl() { return string.Format("{0}{1}/{2}/", Global.cdnUrl1, Global.cdnVer, Global.platform); }
        /// <summary>
        /// Both memory getters return -1 in this base class, the value callers receive when no
        /// platform override supplies a real figure.
        /// </summary>
        public virtual double GetProcMemoryAvailable() { return -1; }
        public virtual double GetProcessMemoryUsage() { return -1; }
        /// <summary>
        /// Returns an empty string here and does not read the originalDeviceId field. Its value
        /// fills original_deviceid in most requests, alongside the two ad-trace getters that are
        /// also empty by default.
        /// </summary>
        public virtual string GetOriginalDeviceId() { return ""; }
        public virtual string GetOaid() { return ""; }
        public virtual string GetAdTraceNamespace() { return ""; }
        public virtual string GetAdTraceAid() { return ""; }

        public virtual void ExitGame(string sdkName) {
        }

        public virtual void sdkExit(String sdkName) {
        }

        /// <summary>
        /// Clears any saved token and records typeName as lastLoginType before dispatching. Only
        /// tyGuest starts a request. Here shanyan only fires shanyan_show_failed, and any other
        /// name is just recorded.
        /// </summary>
        public virtual void loginByType(string typeName) {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", typeName);
            if (typeName.Equals("tyGuest")) {
                loginByGuest();
            }
            else if (typeName.Equals("shanyan")) {
                EventCenter.Trigger("shanyan_show_failed");
            }
        }

        /// <summary>
        /// Entry point without verification data. The captcha and face retry closures call the
        /// overload that takes a YidunVerifyInfo.
        /// </summary>
        public virtual void loginByGuest() {
            loginByGuest(null);
        }

        /// <summary>
        /// Guest login. lastLoginType is fixed to tyGuest and the saved token is removed before
        /// sending, so these PlayerPrefs changes stay in place even if the request then fails.
        /// </summary>
        public virtual void loginByGuest(YidunVerifyInfo verifyInfo) {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyGuest");

            
            
            // The ordinal comparer enumerates keys in a fixed byte-wise order that does not depend
            // on insertion order or culture. The query string built from it therefore lists the
            // same parameters in the same order every time.
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("original_deviceid", this.GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());

            // These four values come from virtual getters. Here GetBIParams returns a JSON text
            // with empty fields and the other three return empty strings, unless a subclass
            // overrides them.
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            // Added after every base key, so a retry carries everything the first attempt sent
            // plus the verification keys.
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            // Callback contract used throughout this class: a transport code of 0 means a reply
            // arrived, and the body's result object holds the service code. Here a non-zero
            // transport code shows the connection-failure box and fires login_failed_ret with no
            // payload.
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/ios/creategt?" + Utils.GetUrlParams(paramDict), 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    this.ShowError("网络连接失败，请稍后重试");
                    EventCenter.Trigger("login_failed_ret");
                    return;
                }
                // The JObject indexer returns null for a missing key and the cast keeps that null,
                // so the next check catches a body without result and reports the raw text.
                JObject json = (JObject)JObject.Parse(response)["result"];
                if (json == null) {
                    EventCenter.Trigger("login_failed_ret", response);
                    return;
                }
                int jcode = (int)json["code"];
                // Success hands the token to loginByToken, which performs the actual sign-in, and
                // then passes the raw reply text to ReportRegister. The report goes out right
                // after loginByToken issues its own request and does not wait for that request's
                // result.
                if (jcode == 0) {
                    string token = (string)json["token"];
                    loginByToken(token);
                    ReportRegister(response);
                }
                else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                    string trackId = (string)json["yidunCaptchaTrackId"];
                    string ydc = "";
                    if (json["ydc"] != null) {
                        ydc = (string)json["ydc"];
                    }
                    this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                        this.loginByGuest(
                            new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                    });
                }
                else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                    string sdk_yidun_face_track_id = "";
                    if (json["sdk_yidun_face_track_id"] != null) {
                        sdk_yidun_face_track_id = (string)json["sdk_yidun_face_track_id"];
                    }

                    string authorize_msg = (string)json["authorize_msg"];
                    string authorize_msg2 = "";
                    if (json["authorize_msg2"] != null) {
                        authorize_msg2 = (string)json["authorize_msg2"];
                    }

                    this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                        (_sdk_yidun_face_track_id, _dun_token) => {
                            this.loginByGuest(
                                new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                        });
                }
                else {
                    // Any other service code fires login_failed_ret with the raw response text
                    // rather than the parsed object.
                    EventCenter.Trigger("login_failed_ret", response);
                }
            });
        }

        /// <summary>
        /// Entry point for the guest-account probe without verification data. Retries go through
        /// the overload below.
        /// </summary>
        public virtual void CheckGuestAccount() {
            CheckGuestAccount(null);
        }

        /// <summary>
        /// Probes whether this device already has a guest account, calling the same creategt
        /// endpoint as loginByGuest but with literal appId and clientId values instead of appId and
        /// Global.clientId. It writes nothing to PlayerPrefs and never calls loginByToken. Code 0
        /// only sets hasDeviceAccount and fires update_login_types.
        /// </summary>
        public virtual void CheckGuestAccount(YidunVerifyInfo verifyInfo) {
            // Cleared before sending. HasDeviceAccount therefore reports false while the request
            // is in flight, and it stays false after a transport failure, a reply without result,
            // or any code other than 0, until a later probe succeeds.
            this.hasDeviceAccount = false;

            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", "9999"); //9999
            paramDict.Add("clientId", "IOS_3.503_talnotia.appStore.0-hall7.appStore.kuaile");
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("original_deviceid", this.GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());

            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/ios/creategt?" + Utils.GetUrlParams(paramDict), 20000, delegate (int code, string response)
            {
                // Unlike the login paths, the probe reports no failure: there is no message box
                // and no login_failed_ret. Only the success and retry branches act.
                if (code == 0)
                {
                    JObject json = (JObject)JObject.Parse(response)["result"];
                    if (json != null) {
                        int jcode = (int)json["code"];
                        if (jcode == 0) {
                            this.hasDeviceAccount = true;
                            EventCenter.Trigger("update_login_types");
                        }
                        else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                            string trackId = (string)json["yidunCaptchaTrackId"];
                            string ydc = "";
                            if (json["ydc"] != null) {
                                ydc = (string)json["ydc"];
                            }
                            // Captcha and face retries re-run CheckGuestAccount itself, so
                            // hasDeviceAccount is cleared again at the start of each retried
                            // probe.
                            this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                                this.CheckGuestAccount(
                                    new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                            });
                        }
                        else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                            string sdk_yidun_face_track_id = "";
                            if (json["sdk_yidun_face_track_id"] != null) {
                                sdk_yidun_face_track_id = (string)json["sdk_yidun_face_track_id"];
                            }

                            string authorize_msg = (string)json["authorize_msg"];
                            string authorize_msg2 = "";
                            if (json["authorize_msg2"] != null) {
                                authorize_msg2 = (string)json["authorize_msg2"];
                            }

                            this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                                (_sdk_yidun_face_track_id, _dun_token) => {
                                    this.CheckGuestAccount(
                                        new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                                });
                        }
                    }
                }
            });
        }


        /// <summary>
        /// Wraps the raw reply text, not a parsed object, as the data field. A reply R becomes
        /// {"cmd":"reportRegister","data":"&lt;R as a JSON string&gt;"}, which goes to
        /// CallNativeCommand and is dropped in this base class.
        /// </summary>
        public virtual void ReportRegister(string data) {
            JObject json = new JObject();
            json.Add(new JProperty("cmd", "reportRegister"));
            json.Add(new JProperty("data", data));
            CallNativeCommand(json.ToString());
        }

        public virtual void appleLogin(bool bind=false) {}

        /// <summary>
        /// userId defaults to an empty string, and that empty value is still sent as the userId
        /// key.
        /// </summary>
        public virtual void sdkLoginWithPassword(string mobile, string password, string userId="") {
            sdkLoginWithPassword(mobile, password, userId, null);
        }

        /// <summary>
        /// Account login with mobile and password, recorded as tyAccount. Unlike the GET-based
        /// paths, it builds the same kind of sorted dictionary but sends it as a form POST to
        /// checkpd.
        /// </summary>
        public virtual void sdkLoginWithPassword(string mobile, string password, string userId,
            YidunVerifyInfo verifyInfo) {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyAccount");
            
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("mobile", mobile);
            paramDict.Add("password", password);
            paramDict.Add("userId", userId);
            paramDict.Add("original_deviceid", this.GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            // The password goes in the form body, which URL logs do not record.
            Utils.HttpPost(Global.sdkUrl + "open/v4/user/ios/checkpd", paramDict, 20000, delegate (int code, string response)
            {
                // A transport failure only shows the connection-failure box. No login_failed_ret
                // is fired on this path.
                if (code != 0)
                {
                    this.ShowError("网络连接失败，请重试");
                    return;
                }
                JObject json = JObject.Parse(response);
                JObject datajs = (JObject)json["result"];
                // A reply without result is ignored entirely. Nothing is shown and no event fires.
                if (datajs != null) {
                    int jcode = (int)datajs["code"];
                    // Same success chain as guest login: loginByToken with the returned token,
                    // then ReportRegister with the raw reply text.
                    if (jcode == 0) {
                        string token = (string)datajs["token"];
                        this.loginByToken(token);
                        ReportRegister(response);
                    }
                    else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                        string trackId = (string)datajs["yidunCaptchaTrackId"];
                        string ydc = "";
                        if (datajs["ydc"] != null) {
                            ydc = (string)datajs["ydc"];
                        }
                        // Retries pass mobile, password and userId unchanged, so the retried POST
                        // differs from the first one only by the verification keys.
                        this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                            this.sdkLoginWithPassword(mobile, password, userId,
                                new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                        });
                    }
                    else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                        string sdk_yidun_face_track_id = "";
                        if (datajs["sdk_yidun_face_track_id"] != null) {
                            sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                        }

                        string authorize_msg = (string)datajs["authorize_msg"];
                        string authorize_msg2 = "";
                        if (datajs["authorize_msg2"] != null) {
                            authorize_msg2 = (string)datajs["authorize_msg2"];
                        }

                        this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                            (_sdk_yidun_face_track_id, _dun_token) => {
                                this.sdkLoginWithPassword(mobile, password, userId,
                                    new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                            });
                    }
                    else {
                        // Other codes pass the whole parsed reply, not just its result object, to
                        // login_failed_ret.
                        EventCenter.Trigger("login_failed_ret", json);
                    }
                }
            });
        }

        /// <summary>
        /// Entry point for requesting an SMS code. action is what runs once the code has been sent.
        /// </summary>
        public virtual void getLoginVerifyCode(string mobile, Action action) {
            getLoginVerifyCode(mobile, action, null);
        }

        /// <summary>
        /// Requests an SMS code through the v4 sendSmsVerifyCode endpoint, with no PlayerPrefs
        /// changes. action runs only when the service answers code 0. The same action is carried
        /// into every retry closure, so it fires when a retried send succeeds.
        /// </summary>
        public virtual void getLoginVerifyCode(string mobile, Action action,
            YidunVerifyInfo verifyInfo) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("mobile", mobile);
            paramDict.Add("original_deviceid", this.GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            string urlParams = Utils.GetUrlParams(paramDict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/sendSmsVerifyCode?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    this.ShowError("网络连接失败，请重试");
                    return;
                }
                
                JObject datajs = (JObject)JObject.Parse(response)["result"];
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    action.Invoke();
                }
                else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                    string trackId = (string)datajs["yidunCaptchaTrackId"];
                    string ydc = "";
                    if (datajs["ydc"] != null) {
                        ydc = (string)datajs["ydc"];
                    }
                    this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                        this.getLoginVerifyCode(mobile, action,
                            new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                    });
                }
                else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                    string sdk_yidun_face_track_id = "";
                    if (datajs["sdk_yidun_face_track_id"] != null) {
                        sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                    }

                    string authorize_msg = (string)datajs["authorize_msg"];
                    string authorize_msg2 = "";
                    if (datajs["authorize_msg2"] != null) {
                        authorize_msg2 = (string)datajs["authorize_msg2"];
                    }

                    this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                        (_sdk_yidun_face_track_id, _dun_token) => {
                            this.getLoginVerifyCode(mobile, action,
                                new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                        });
                }
                else {
                    // Any other code shows the service's info text in the message box instead of
                    // firing an event.
                    ShowError((string)datajs["info"]);
                }
            });
        }

        /// <summary>
        /// Entry point for the v5 SMS-code request, mirroring getLoginVerifyCode.
        /// </summary>
        public virtual void getV5LoginVerifyCode(string mobile, Action action) {
            getV5LoginVerifyCode(mobile, action, null);
        }

        /// <summary>
        /// Same flow, parameters and reply handling as getLoginVerifyCode, sent to the v5 senscode
        /// path instead.
        /// </summary>
        public virtual void getV5LoginVerifyCode(string mobile, Action action,
            YidunVerifyInfo verifyInfo) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("mobile", mobile);
            paramDict.Add("original_deviceid", this.GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            string urlParams = Utils.GetUrlParams(paramDict);
            Utils.HttpGet(Global.sdkUrl + "open/v5/user/ios/senscode?" + urlParams, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    this.ShowError("网络连接失败，请重试");
                    return;
                }
                
                JObject datajs = (JObject)JObject.Parse(response)["result"];
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    action.Invoke();
                }
                else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                    string trackId = (string)datajs["yidunCaptchaTrackId"];
                    string ydc = "";
                    if (datajs["ydc"] != null) {
                        ydc = (string)datajs["ydc"];
                    }
                    this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                        this.getV5LoginVerifyCode(mobile, action,
                            new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                    });
                }
                else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                    string sdk_yidun_face_track_id = "";
                    if (datajs["sdk_yidun_face_track_id"] != null) {
                        sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                    }

                    string authorize_msg = (string)datajs["authorize_msg"];
                    string authorize_msg2 = "";
                    if (datajs["authorize_msg2"] != null) {
                        authorize_msg2 = (string)datajs["authorize_msg2"];
                    }

                    this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                        (_sdk_yidun_face_track_id, _dun_token) => {
                            this.getV5LoginVerifyCode(mobile, action,
                                new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                        });
                }
                else {
                    ShowError((string)datajs["info"]);
                }
            });
        }

        /// <summary>
        /// Entry point for SMS-code login without verification data.
        /// </summary>
        public virtual void sdkLoginWithCode(string mobile, string smscode) {
            sdkLoginWithCode(mobile, smscode, null);
        }
        
        /// <summary>
        /// Logs in with mobile and SMS code through checkSmsVerifyCode. It is the only method here
        /// that also sends oaid. Success follows the guest chain of loginByToken then
        /// ReportRegister, while other codes show the info text instead of firing login_failed_ret.
        /// </summary>
        public virtual void sdkLoginWithCode(string mobile, string smscode, YidunVerifyInfo verifyInfo) {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyAccount");
            
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("mobile", mobile);
            paramDict.Add("vcode", smscode);
            paramDict.Add("original_deviceid", this.GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            paramDict.Add("oaid", GetOaid());
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/checkSmsVerifyCode?" + Utils.GetUrlParams(paramDict), 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    this.ShowError("网络连接失败，请重试");
                    return;
                }
                
                JObject datajs = (JObject)JObject.Parse(response)["result"];
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    string token = (string)datajs["token"];
                    loginByToken(token);
                    ReportRegister(response);
                }
                else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                    string trackId = (string)datajs["yidunCaptchaTrackId"];
                    string ydc = "";
                    if (datajs["ydc"] != null) {
                        ydc = (string)datajs["ydc"];
                    }
                    this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                        this.sdkLoginWithCode(mobile, smscode,
                            new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                    });
                }
                else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                    string sdk_yidun_face_track_id = "";
                    if (datajs["sdk_yidun_face_track_id"] != null) {
                        sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                    }

                    string authorize_msg = (string)datajs["authorize_msg"];
                    string authorize_msg2 = "";
                    if (datajs["authorize_msg2"] != null) {
                        authorize_msg2 = (string)datajs["authorize_msg2"];
                    }

                    this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                        (_sdk_yidun_face_track_id, _dun_token) => {
                            this.sdkLoginWithCode(mobile, smscode,
                                new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                        });
                }
                else {
                    ShowError((string)datajs["info"]);
                }
            });
        }

        /// <summary>
        /// Entry point for a password reset without verification data.
        /// </summary>
        public virtual void sdkResetPassword(string mobile, string password, string smscode) {
            sdkResetPassword(mobile, password, smscode, null);
        }

        /// <summary>
        /// Changes the password with a form POST to changepd. Unlike the login paths, it sends no
        /// original_deviceid or ad-trace keys and leaves PlayerPrefs alone.
        /// </summary>
        public virtual void sdkResetPassword(string mobile, string password, string smscode,
            YidunVerifyInfo verifyInfo) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("mobile", mobile);
            paramDict.Add("password", password);
            paramDict.Add("vcode", smscode);
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            Utils.HttpPost(Global.sdkUrl + "open/v4/user/ios/changepd", paramDict, 20000, delegate (int code, string response)
            {
                if (code != 0)
                {
                    // Shows the box directly through MessageBox rather than ShowError, with the
                    // same effect.
                    MessageBox.Inst.Show("网络连接失败，请重试");
                    return;
                }
                
                JObject datajs = (JObject)JObject.Parse(response)["result"];
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    // After a successful reset the current scene decides what happens next. In the
                    // game scene, fisin_czmm_s hands the mobile and new password to listeners.
                    // Elsewhere the code logs straight in with the new password through the
                    // two-argument sdkLoginWithPassword, which sends an empty userId.
                    if (Global.currentScene == "game")
                        EventCenter.Trigger("fisin_czmm_s", mobile, password);
                    else
                        this.sdkLoginWithPassword(mobile, password);
                }
                else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                    string trackId = (string)datajs["yidunCaptchaTrackId"];
                    string ydc = "";
                    if (datajs["ydc"] != null) {
                        ydc = (string)datajs["ydc"];
                    }
                    this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                        this.sdkResetPassword(mobile, password, smscode,
                            new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                    });
                }
                else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                    string sdk_yidun_face_track_id = "";
                    if (datajs["sdk_yidun_face_track_id"] != null) {
                        sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                    }

                    string authorize_msg = (string)datajs["authorize_msg"];
                    string authorize_msg2 = "";
                    if (datajs["authorize_msg2"] != null) {
                        authorize_msg2 = (string)datajs["authorize_msg2"];
                    }
                    
                    this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                        (_sdk_yidun_face_track_id, _dun_token) => {
                            this.sdkResetPassword(mobile, password, smscode,
                                new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                        });
                }
                else {
                    // Failures go to fisin_czmm_f with the info text instead of the message box,
                    // so the listener decides how to show them.
                    EventCenter.Trigger("fisin_czmm_f", (string)datajs["info"]);
                }
            });
        }
        
        /// <summary>
        /// Entry point for binding a mobile number without verification data.
        /// </summary>
        public virtual void bindMobile(string mobile, string vcode, string userId, Action action) {
            bindMobile(mobile, vcode, userId, action, null);
        }

        /// <summary>
        /// Binds a mobile number through dobbsnid. snsId is "mobile:" followed by the number, so
        /// "123" becomes "mobile:123", and the password held in Global.userPwd is sent as passwd.
        /// Like the logins, it drops the saved token and records tyAccount before sending. Code 0
        /// runs action.
        /// </summary>
        public virtual void bindMobile(string mobile, string vcode, string userId, Action action,
            YidunVerifyInfo verifyInfo) {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyAccount");
            
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("snsId", "mobile:" + mobile);
            paramDict.Add("passwd", Global.userPwd);
            paramDict.Add("vcode", vcode);
            paramDict.Add("userId", userId);
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            Utils.HttpGet(Global.sdkUrl + "open/v6/user/ios/dobbsnid?" + Utils.GetUrlParams(paramDict), 20000, delegate (int code, string response) {
                if (code != 0)
                {
                    this.ShowError("网络连接失败，请重试");
                    return;
                }
                JObject datajs = (JObject)JObject.Parse(response)["result"];
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    action.Invoke();
                }
                else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                    string trackId = (string)datajs["yidunCaptchaTrackId"];
                    string ydc = "";
                    if (datajs["ydc"] != null) {
                        ydc = (string)datajs["ydc"];
                    }
                    this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                        this.bindMobile(mobile, vcode, userId, action,
                            new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                    });
                }
                else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                    string sdk_yidun_face_track_id = "";
                    if (datajs["sdk_yidun_face_track_id"] != null) {
                        sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                    }

                    string authorize_msg = (string)datajs["authorize_msg"];
                    string authorize_msg2 = "";
                    if (datajs["authorize_msg2"] != null) {
                        authorize_msg2 = (string)datajs["authorize_msg2"];
                    }

                    this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                        (_sdk_yidun_face_track_id, _dun_token) => {
                            this.bindMobile(mobile, vcode, userId, action,
                                new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                        });
                }
                else {
                    ShowError((string)datajs["info"]);
                }
            });
        }

        /// <summary>
        /// Entry point for the binding request without verification data.
        /// </summary>
        public virtual void binbSnid(string mobile, string vcode, string userId) {
            binbSnid(mobile, vcode, userId, null);
        }

        /// <summary>
        /// Sends the same dobbsnid request and parameters as bindMobile, but leaves PlayerPrefs
        /// untouched and reports success through the bind_sns_id_succ event instead of a callback.
        /// </summary>
        public virtual void binbSnid(string mobile, string vcode, string userId, YidunVerifyInfo verifyInfo) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("snsId", "mobile:" + mobile);
            paramDict.Add("vcode", vcode);
            paramDict.Add("passwd", Global.userPwd);
            paramDict.Add("userId", userId);
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            string urlParams = Utils.GetUrlParams(paramDict);
            Utils.HttpGet(Global.sdkUrl + "open/v6/user/ios/dobbsnid?" + urlParams, 20000, delegate (int code, string response) {
                if (code != 0)
                {
                    this.ShowError("网络连接失败，请重试");
                    return;
                }
                JObject datajs = (JObject)JObject.Parse(response)["result"];
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    EventCenter.Trigger("bind_sns_id_succ");
                }
                else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                    string trackId = (string)datajs["yidunCaptchaTrackId"];
                    string ydc = "";
                    if (datajs["ydc"] != null) {
                        ydc = (string)datajs["ydc"];
                    }
                    this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                        this.binbSnid(mobile, vcode, userId,
                            new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                    });
                }
                else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                    string sdk_yidun_face_track_id = "";
                    if (datajs["sdk_yidun_face_track_id"] != null) {
                        sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                    }

                    string authorize_msg = (string)datajs["authorize_msg"];
                    string authorize_msg2 = "";
                    if (datajs["authorize_msg2"] != null) {
                        authorize_msg2 = (string)datajs["authorize_msg2"];
                    }

                    this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                        (_sdk_yidun_face_track_id, _dun_token) => {
                            this.binbSnid(mobile, vcode, userId,
                                new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                        });
                }
                else {
                    ShowError((string)datajs["info"]);
                }
            });
        }

        /// <summary>
        /// Reachability probe against the game server rather than sdkUrl. It uses Utils.AdjustUrl
        /// on Global.srvUrl, HttpGet2, a 5000 timeout and GetUrlParamsWithCode. The body is
        /// ignored: action receives only the transport code, 0 when a reply arrived, and a null
        /// action is allowed.
        /// </summary>
        public void checkNetwork(Action<int> action){
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("userId", RoleData.userId.ToString());
            paramDict.Add("time", Utils.GetTimeStamp().ToString());
            paramDict.Add("token", Global.token);
            string urlParams = Utils.GetUrlParamsWithCode(paramDict);
            Utils.HttpGet2(Utils.AdjustUrl(Global.srvUrl) + "fish3d/sales/getUserInfo?" + urlParams, 5000, delegate (int code, string response)
            {
                if (action != null) {
                    action(code);
                }
            });
        }

        /// <summary>
        /// Entry point without verification data. loginByGuest, sdkLoginWithPassword,
        /// sdkLoginWithCode and wxlogin call it with the token from their replies.
        /// </summary>
        public virtual void loginByToken(string token) {
            loginByToken(token, null);
        }

        /// <summary>
        /// Final sign-in step that exchanges a token at lbtoken. Code 0 fires login_success_ret
        /// with the result object, the only place in this class that reports a completed login.
        /// </summary>
        public virtual void loginByToken(string token, YidunVerifyInfo verifyInfo)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "tyAccount");

            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid",this._deviceInfo.uuid);
            paramDict.Add("uuid_v4",this._deviceInfo.uuid);
            paramDict.Add("phoneType",this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("token", token);
            paramDict.Add("original_deviceid", GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }

            Utils.HttpGet(Global.sdkUrl + "open/v4/user/ios/lbtoken?" + Utils.GetUrlParams(paramDict), 20000, delegate(int code, string response){
                // Here a transport failure fires login_failed_ret with the response text and shows
                // no message box.
                if (code != 0) {
                    EventCenter.Trigger("login_failed_ret", response);
                    return;
                }
                JObject data = JObject.Parse(response);

                JObject datajs = (JObject)data["result"];
                if (datajs == null) {
                    EventCenter.Trigger("login_failed_ret", response);
                    return;
                }
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    EventCenter.Trigger("login_success_ret", datajs);
                }
                else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                    string trackId = (string)datajs["yidunCaptchaTrackId"];
                    string ydc = "";
                    if (datajs["ydc"] != null) {
                        ydc = (string)datajs["ydc"];
                    }
                    this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                        this.loginByToken(token,
                            new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                    });
                }
                else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                    string sdk_yidun_face_track_id = "";
                    if (datajs["sdk_yidun_face_track_id"] != null) {
                        sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                    }

                    string authorize_msg = (string)datajs["authorize_msg"];
                    string authorize_msg2 = "";
                    if (datajs["authorize_msg2"] != null) {
                        authorize_msg2 = (string)datajs["authorize_msg2"];
                    }

                    this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                        (_sdk_yidun_face_track_id, _dun_token) => {
                            this.loginByToken(token,
                                new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                        });
                }
                else {
                    // A rejected token clears both saved login keys, including lastLoginType,
                    // before the whole parsed reply goes to login_failed_ret.
                    PlayerPrefs.DeleteKey("lastLoginType");
                    PlayerPrefs.DeleteKey("lastLoginToken");
                    EventCenter.Trigger("login_failed_ret", data);
                }
            });
        }

        /// <summary>
        /// Entry point without verification data for the sns-id login.
        /// </summary>
        public virtual void wxlogin(string snsId, string snsToken, string snsRefreshToken) {
            wxlogin(snsId, snsToken, snsRefreshToken, null);
        }

        /// <summary>
        /// Signs in with an sns id and token through psid, then passes the returned token to
        /// loginByToken. Unlike the guest and password paths, success does not call ReportRegister.
        /// snsRefreshToken is not sent in the request; it is only passed along into the retry
        /// closures.
        /// </summary>
        public virtual void wxlogin(string snsId, string snsToken, string snsRefreshToken, YidunVerifyInfo verifyInfo)
        {
            PlayerPrefs.DeleteKey("lastLoginToken");
            PlayerPrefs.SetString("lastLoginType", "weixin");
            
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("idfa", _deviceInfo.idfa);
            paramDict.Add("uuid", this._deviceInfo.uuid);
            paramDict.Add("uuid_v4", this._deviceInfo.uuid);
            paramDict.Add("phoneType", this._deviceInfo.phoneType);
            paramDict.Add("mac", this._deviceInfo.mac);
            paramDict.Add("snsId", snsId);
            paramDict.Add("snsToken", snsToken);
            paramDict.Add("original_deviceid", GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            if (verifyInfo != null) {
                verifyInfo.UpdateParamDict(paramDict);
            }
            
            Utils.HttpGet(Global.sdkUrl + "open/v3/user/ios/psid?" + Utils.GetUrlParams(paramDict), 20000, delegate (int code, string response) {
                if (code != 0) {
                    EventCenter.Trigger("login_failed_ret", response);
                    return;
                }
                // Reached only with code 0 because of the early return above. From here a reply
                // without result fires login_failed_ret with the raw text, and other service codes
                // fire it with the parsed reply.
                if (code == 0) {
                    JObject json = JObject.Parse(response);
                    JObject datajs = (JObject)json["result"];
                    if (datajs != null) {
                        int jcode = (int)datajs["code"];
                        if (jcode == 0) {
                            string token = (string)datajs["token"];
                            this.loginByToken(token);
                        }
                        else if (jcode == SDKInterface.ERR_YIDUN_CAPTCHA_CODE) {
                            string trackId = (string)datajs["yidunCaptchaTrackId"];
                            string ydc = "";
                            if (datajs["ydc"] != null) {
                                ydc = (string)datajs["ydc"];
                            }
                            this.ShowYidunCaptcha(ydc, (_yidunCaptchaId, _yidunValidate) => {
                                this.wxlogin(snsId, snsToken, snsRefreshToken,
                                    new SDKInterface.YidunCaptchaCodeInfo(trackId, _yidunCaptchaId, _yidunValidate));
                            });
                        }
                        else if (jcode == SDKInterface.ERR_YIDUN_LIVE_FACE) {
                            string sdk_yidun_face_track_id = "";
                            if (datajs["sdk_yidun_face_track_id"] != null) {
                                sdk_yidun_face_track_id = (string)datajs["sdk_yidun_face_track_id"];
                            }

                            string authorize_msg = (string)datajs["authorize_msg"];
                            string authorize_msg2 = "";
                            if (datajs["authorize_msg2"] != null) {
                                authorize_msg2 = (string)datajs["authorize_msg2"];
                            }

                            this.ShowYidunFaceDetect(sdk_yidun_face_track_id, authorize_msg, authorize_msg2,
                                (_sdk_yidun_face_track_id, _dun_token) => {
                                    this.wxlogin(snsId, snsToken, snsRefreshToken,
                                        new SDKInterface.YidunLiveFaceInfo(_sdk_yidun_face_track_id, _dun_token));
                                });
                        }
                        else {
                            EventCenter.Trigger("login_failed_ret", json);
                        }
                    }
                    else {
                        EventCenter.Trigger("login_failed_ret", response);
                    }
                }
                else {
                    EventCenter.Trigger("login_failed_ret", response);
                }
            });
        }
        
        /// <summary>
        /// Platform hooks with empty or fixed default results in this base class. A platform
        /// subclass overrides them to supply native behaviour.
        /// </summary>
        public virtual string getLoginTypes() { return ""; }
        public virtual bool isWXAppInstalled() { return false; }
        public virtual void showLocalAccount(){}
        public virtual void fbShare(string shareUrl, string message){}
        public virtual void GoSA(){}

        /// <summary>
        /// Both purchase entry points forward only product id, name, price and order id to doOrder.
        /// doOrder then sends a prodCount of "1" regardless of the count passed here.
        /// </summary>
        public virtual void payDiamond(string diamondId, string diamondCount, string diamondName, string diamondPrice, string appInfo, string prodOrderId, int typeExt, long userId) {
            doOrder(diamondId, diamondName, diamondPrice, prodOrderId);
        }

        public virtual void buyCoinDirect(string prodId, string prodName, string prodCount, string prodPrice, string appInfo, string prodOrderId, int typeExt, long userId) {
            doOrder(prodId, prodName, prodPrice, prodOrderId);
        }

        /// <summary>
        /// Places an order at sk/ios/order with RoleData.userId and a literal packageName, whereas
        /// doCharge uses Global.packageName. The waiting tip is shown right after the request is
        /// issued, before handleOrder sees the reply.
        /// </summary>
        protected virtual void doOrder(string prodId, string prodName, string prodPrice, string prodOrderId) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            
            paramDict.Add("userId", RoleData.userId.ToString());
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("packageName", "ios.talnotia.fish3d.tyby");
            paramDict.Add("prodId", prodId);
            paramDict.Add("prodCount", "1");
            paramDict.Add("prodOrderId", prodOrderId);
            paramDict.Add("original_deviceid", GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            string urlParams = Utils.GetUrlParams(paramDict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/sk/ios/order?" + urlParams, 20000, handleOrder);
            MessageTip.Inst.Show("请稍候，充值请求处理中！", 2.0f);
        }

        /// <summary>
        /// Shared reply handler for doOrder. On code 0 it walks result.chargeInfo.chargeData and
        /// shows orderIosCode in a tip. A non-zero code shows the info text, and a transport
        /// failure shows a fixed failure text.
        /// </summary>
        protected void handleOrder(int code, string response) {
            if (code == 0) {
                JObject datajs = (JObject)JObject.Parse(response)["result"];
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    JObject chargeInfo = (JObject)datajs["chargeInfo"];
                    string platformOrderId = (string)chargeInfo["platformOrderId"];
                    JObject chargeData = (JObject)chargeInfo["chargeData"];
                    string orderCode = (string)chargeData["orderIosCode"];
                    
                    MessageTip.Inst.Show("购买" + orderCode, 2);
                } else {
                    ShowError((string)datajs["info"]);
                }
            } else {
                ShowError("充值失败，请稍后重试");
            }
        }


        /// <summary>
        /// Requests a charge at pay/charge, sending Global.packageName and the VIP level as
        /// fish_vip_level. Unlike doOrder it sends no order id, shows no waiting tip, and reports
        /// through events in handleCharge.
        /// </summary>
        public virtual void doCharge(string prodId, string prodName, string prodPrice, string prodOrderId, int vipLevel) {
            
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);

            paramDict.Add("userId", RoleData.userId.ToString());
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("packageName", Global.packageName);
            paramDict.Add("prodId", prodId);
            paramDict.Add("prodCount", "1");
            paramDict.Add("fish_vip_level", vipLevel.ToString());
            
            paramDict.Add("original_deviceid", GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            paramDict.Add("sdk_c_version", GetSdkClientVersion());
            paramDict.Add("sdk_seesion_id", GetSdkSessionId());
            
            string urlParams = Utils.GetUrlParams(paramDict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/pay/charge?" + urlParams, 20000, handleCharge);
        }

        /// <summary>
        /// Success passes the whole parsed reply, not only result, to fisin_charge_success. Service
        /// failures send the info text to fisin_charge_failed, and transport failures send a fixed
        /// text to the same event, so one listener handles both.
        /// </summary>
        protected void handleCharge(int code, string response) {
            if (code == 0) {
                JObject json = JObject.Parse(response);
                JObject datajs = (JObject)json["result"];
                int jcode = (int)datajs["code"];
                if (jcode == 0) {
                    EventCenter.Trigger("fisin_charge_success", json);
                } else {
                    EventCenter.Trigger("fisin_charge_failed", (string)datajs["info"]);
                }
            } else {
                EventCenter.Trigger("fisin_charge_failed", "充值失败，请稍后重试");
            }
        }

        public virtual void ChargeWithType(string chargeResult, string chargeType, string orderId) { }

        public virtual void upgradeAccount(){}
        public virtual void getSnsInfo(string typeName){}

        public virtual void shareUrl(int type, string title, string content, string url){}
        public virtual void sharePic(int type, string title, string content, string pic){}
        public virtual void shareVideo(int type, string title, string content, string videoUrl){}
        
        /// <summary>
        /// Returns null in this base class. A caller gets no bytes unless a subclass reads the
        /// asset.
        /// </summary>
        public virtual byte[] readAssetFile(string path){
            return null;
        }

        static uint tyrand(uint randseed)
        {
            return ((randseed * 1103515245 + 12345) / 65536) % 32768;
        }

        /// <summary>
        /// Leaves data unchanged here. The ref parameter lets an override replace the array itself.
        /// </summary>
        public virtual void DecodeBytes(ref Byte[] data){}
        public virtual void RatePraise(){}
        public virtual void submitPushToken(){}


        /// <summary>
        /// Opens the address through Unity's Application.OpenURL. DeleteAccount goes through this
        /// virtual method, so a subclass override changes how that page is opened too.
        /// </summary>
        public virtual void openUrl(string url) {
            Application.OpenURL(url);
        }
        
        public virtual void ShowAlert(string title, string content, string leftTxt, string rightTxt, string callBackEvent = "") {}
        
        /// <summary>
        /// Queries certification state. isRefreshData is sent as "1" or "0", and online_time is
        /// added only when positive, so a time of 0 or below leaves the key out.
        /// </summary>
        public virtual void CheckUserIdentify(string token, bool isRefreshData = false, int onlineTime = 0) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("userId", RoleData.userId.ToString());
            paramDict.Add("token", token);
            paramDict.Add("isRefreshData", isRefreshData ? "1":"0");
            if (onlineTime > 0) paramDict.Add("online_time", onlineTime.ToString());
            string urlParams = Utils.GetUrlParams(paramDict);
            Utils.HttpGet(Global.sdkUrl + "fish3d/user/getCertificationInfo?" + urlParams, 20000, delegate (int code, string response) {
                if (code != 0) {
                    ShowError("网络连接失败，请稍后重试");
                    return;
                }
                var json = JObject.Parse(response);
                JObject datajs = (JObject)json["result"];
                var jcode = (int)datajs["code"];
                // bxb falls back to 0 when absent. The certificationNew flag is set before the
                // code is checked, so even a non-zero code updates Certificate.certificationNew,
                // to false when the field is missing or 0.
                int bxb = 0;
                if (datajs["bxb"] != null) bxb = (int)datajs["bxb"];
                if (datajs["certificationNew"] != null && (int)datajs["certificationNew"] != 0) {
                    Certificate.certificationNew = true;
                } else {
                    Certificate.certificationNew = false;
                }
                // Only code 0 notifies listeners, passing the nested result object and bxb. Other
                // codes produce no event.
                if (jcode == 0) {
                    EventCenter.Trigger("check_useridentify_success", (JObject)datajs["result"], bxb);
                }
            });
        }

        /// <summary>
        /// Fetches an auth code. Unlike the other replies, this one is read at the top level:
        /// retcode decides the outcome, and auth_code or retmsg is taken directly. The interpolated
        /// string turns a missing auth_code into an empty string.
        /// </summary>
        public virtual void GetAuthCode() {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("userId", RoleData.userId.ToString());
            paramDict.Add("token", Global.token);
            string urlParams = Utils.GetUrlParamsWithoutNicai(paramDict);
            Utils.HttpGet(Global.sdkUrl + "fish3d/user/get_auth_code?" + urlParams, 20000, delegate (int code, string response) {
                if (code != 0) {
                    ShowError("网络连接失败，请重试");
                    return;   
                }
                var json = JObject.Parse(response);
                var retCode = (int)json["retcode"];
                if (retCode == 0) {
                    var v = json["auth_code"];
                    EventCenter.Trigger("get_auth_code_success", $"{v}");
                } else {
                    EventCenter.Trigger("get_auth_code_failed", json["retmsg"]);
                }
            });
        }
        
        public virtual void OneKeyCertificate() {}

        /// <summary>
        /// Submits the name and id number with both Global.token and Global.jwttoken. On success it
        /// first calls CheckUserIdentify again, asking for refreshed data only in the game scene,
        /// then fires do_useridentify_success. The refreshed status arrives later through
        /// check_useridentify_success.
        /// </summary>
        public virtual void DoUserIdentify(string name, string idcard) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("name", name);
            paramDict.Add("idcard", idcard);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("userId", RoleData.userId.ToString());
            paramDict.Add("token", Global.token);
            paramDict.Add("jwttoken", Global.jwttoken);
            string urlParams = Utils.GetUrlParamsWithoutNicai(paramDict);
            Utils.HttpGet(Global.sdkUrl + "fish3d/user/doCertification?" + urlParams, 20000, delegate (int code, string response) {
                if (code != 0) {
                    ShowError("网络连接失败，请重试");
                    return;
                }
                var json = JObject.Parse(response);
                JObject datajs = (JObject)json["result"];
                var jcode = (int)datajs["code"];
                if (jcode == 0) {
                    CheckUserIdentify(Global.token, Global.currentScene == "game");
                    EventCenter.Trigger("do_useridentify_success");
                }else {
                    EventCenter.Trigger("do_useridentify_failed", code);
                }
            });
        }

        public virtual bool CanAppleLogin() {
            return false;
        }

        /// <summary>
        /// Returns a zero vector in this base class when no override measures the display.
        /// </summary>
        public virtual Vector2 GetDisplayMetrics() {
            return new Vector2(0, 0);
        }

        public virtual void showSDKAuthView(string sdk) {}
        
        public virtual void UnInitSdk() {}

        public virtual void OpenUserProtocl() {}
        public virtual void OpenUserPirvacy() {}

        public virtual void ShowElva(string showConversationFlag, string userId, string userName, int vip) { }

        public virtual void ShowElva(string showConversationFlag, int vip = 0) {
            string lang = Utils.GetLang();
            switch (lang) {
                case "CN":
                case "TW":
                case "EN":
                case "JP":
                case "AR":
                    break;
                default:
                    lang = "en";
                    break;
            }
        }

        public virtual void SetRangerAppLog(int enable) { }

        /// <summary>
        /// Builds the query string for the account-deletion page. sdkurl drops the last character
        /// of Global.sdkUrl, so "host/api/" becomes "host/api". ischannel is "0" only when
        /// Global.realNameSdk equals the literal tested here and "1" otherwise. The key name "sign"
        /// goes to Utils.GetUrlParamsWithNicai together with the sorted parameters.
        /// </summary>
        public virtual string GetDeleteAccountParams() {
            var key = "sign";
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("sdkurl", Global.sdkUrl.Substring(0, Global.sdkUrl.Length - 1));
            paramDict.Add("appid", Global.sdkGameID.ToString());
            paramDict.Add("clientid", Global.clientId.ToString());
            paramDict.Add("uid", RoleData.userId.ToString());
            paramDict.Add("roleid", "0");
            paramDict.Add("gameid", Global.fishGameId.ToString());
            paramDict.Add("cloudid", Global.cloudId.ToString());
            paramDict.Add("gamename", "捕鱼大作战");
            paramDict.Add("certification", "1");
            paramDict.Add("ischannel", Global.realNameSdk.Equals("talnotia") ? "0": "1");
            paramDict.Add("tysdktoken", Global.token);
            
            string urlParams = Utils.GetUrlParamsWithNicai(key, paramDict);
            return urlParams;
        }

        /// <summary>
        /// Appends the parameters from GetDeleteAccountParams to the deletion page address and
        /// opens it through openUrl.
        /// </summary>
        public virtual void DeleteAccount() {
            var urlParams = GetDeleteAccountParams();
            string url = $"https://csh.service.example/template/appCancel/note.html?{urlParams}";
            openUrl(url);
        }
        
        public virtual void firebaseReport(string eventName, string userId, string revenue, string currency = "USD") {}

        public virtual void appsflyerReport(string eventName, string userId, string revenue, string currency = "USD") { }

        public virtual string getAppsFlyerDevId() {
            return "";
        }

        public virtual void setAppsFlyerCustomerUId() { }

        public virtual string ReadClipboard() { return ""; }

        public virtual void WriteClipboard(string text) { }

        public virtual void ResetGuest() { }

        public virtual void ReportUserInfo(int userId, string userName, int level) { }

        public virtual void ReportLogin() { }
        
        public virtual void ReportPay(string product, int price) { }
        
        public virtual void ReportBankrupt() { }
        
        public virtual void ReportGunUp(long multiple) { }
        
        public virtual void ReportCertificate() { }

        public virtual string GetAppsFlyerDevId(int userId) { return ""; }

        public virtual int IsAllowedNotification() { return 0; }
        
        public virtual void RequestNotificationPerm() { }
        
        /// <summary>
        /// Returns -1 in this base class, the value callers receive when no override can read the
        /// free space.
        /// </summary>
        public virtual long GetDeviceAvailableSpace() { return -1; }

        public virtual void RequestStoragePerm() { }


        // 通知栏功能
        public virtual void PushLocalNotification(int alarmId, long delay, string title, 
            string subText, string content, string param) { }
        
        public virtual void CancelLocalNotification(int alarmId) { }
        
        public virtual string GetNotificationParam() { return ""; }

        /// <summary>
        /// Fetches the roles related to the user. Only the transport code matters: on 0 the raw
        /// reply and createTime go to RoleData.inst.Parse and ROLE_LIST_UPDATE fires. Any failure
        /// produces no event and no message.
        /// </summary>
        public virtual void ListRole(long userId, string token, DateTime createTime) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("userId", userId.ToString());
            paramDict.Add("token", token);
            paramDict.Add("original_deviceid", this.GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            string urlParams = Utils.GetUrlParams(paramDict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/role/related_list/query?" + urlParams, 20000, delegate (int code, string response){
                if (code == 0) {
                    RoleData.inst.Parse(response, createTime);
                    EventCenter.Trigger("ROLE_LIST_UPDATE");
                }
            });
        }
        
        /// <summary>
        /// Creates a role, then on result code 0 calls ListRole with the same user, token and
        /// createTime so the role list refreshes. A missing or non-zero code shows a failure box,
        /// and a transport failure shows one that includes the transport code.
        /// </summary>
        public virtual void CreateRole(long userId, string token, DateTime createTime) {
            SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>(StringComparer.Ordinal);
            paramDict.Add("appId", appId);
            paramDict.Add("clientId", Global.clientId);
            paramDict.Add("userId", userId.ToString());
            paramDict.Add("token", token);
            paramDict.Add("uuid", _deviceInfo.uuid);
            paramDict.Add("original_deviceid", this.GetOriginalDeviceId());
            paramDict.Add("adTraceNamespace", GetAdTraceNamespace());
            paramDict.Add("adTraceAid", GetAdTraceAid());
            paramDict.Add("BIParams", GetBIParams());
            paramDict.Add("sdk_yidun_device_id", GetFingerPointId());
            string urlParams = Utils.GetUrlParams(paramDict);
            Utils.HttpGet(Global.sdkUrl + "open/v4/user/role/create?" + urlParams, 20000, delegate (int code, string response){
                if (code == 0) {
                    JObject datajs = (JObject)JObject.Parse(response)["result"];
                    if (datajs != null && datajs["code"] != null && (int)datajs["code"] == 0) {
                        this.ListRole(userId, token, createTime);
                    } else {
                        MessageBox.Inst.Show(string.Format("创建账号失败"));
                    }
                } else {
                    MessageBox.Inst.Show(string.Format("创建账号失败(code={0})", code));
                }
            });
        }
        
        /// <summary>
        /// Packs the paths and speeds into a combine_video command, for example
        /// {"cmd":"combine_video","audio":a,"outVideo":o,"videos":["v1","v2"],"speeds":[1.0,2.0]},
        /// and hands it to CallNativeCommand. The two arrays are copied in separate loops, so
        /// nothing here relates their lengths.
        /// </summary>
        public virtual void CombineVideo(string[] videos, double[] speeds, string audio, string outVideo)
        {
            JObject jb = new JObject();
            jb.Add(new JProperty("cmd", "combine_video"));
            jb.Add(new JProperty("audio", audio));
            jb.Add(new JProperty("outVideo", outVideo));
            JArray array = new JArray();
            int length = videos.Length;
            for (int i=0;i<length;++i) {
                array.Add(videos[i]);
            }
            jb.Add(new JProperty("videos", array));
      
            JArray array2 = new JArray();
            length = speeds.Length;
            for (int i=0;i<length;++i) {
                array2.Add(speeds[i]);
            }
            jb.Add(new JProperty("speeds", array2));
            CallNativeCommand(jb.ToString());
        }
        
        /// <summary>
        /// Empty in this base class. GetSdkClientVersion fills sdk_c_version and GetSdkSessionId
        /// fills sdk_seesion_id in the login, binding and order requests.
        /// </summary>
        public virtual string GetSdkClientVersion() { return ""; }

        public virtual string GetSdkSessionId() { return ""; }

        public virtual string GetInstallUUID() { return ""; }

        public virtual void OpenAPP(string app) {}

        /// <summary>
        /// Reports the flag kept by CheckGuestAccount. It is true until the first probe runs, false
        /// while a probe is pending, and true again only after a probe gets code 0.
        /// </summary>
        public virtual bool HasDeviceAccount() {
            return hasDeviceAccount;
        }

        public virtual bool IsEmulator() {
            return false;
        }
        
        public virtual void bindSns(string typeName, string userId) { }

        public virtual void killProcess(){}

        public virtual void CancelAllLocalNotifications(){ }
    
        public virtual void PushLocalNotifications(string key, string content, int hour, int minute){}

        public virtual void openPush(){}
        public virtual bool checkPushEnabled(){ return true; }

        public virtual void setFirebaseUserId(){}

        #region 验证码

        /// <summary>
        /// Overload without a challenge id. It passes an empty string, the same value the request
        /// methods use when the reply has no ydc.
        /// </summary>
        public virtual void ShowYidunCaptcha(Action<string, string> action) {
            ShowYidunCaptcha("", action);
        }

        /// <summary>
        /// In this base class the challenge id is not used; only the callback is kept in
        /// yidunCaptchaAction, for OnYidunCaptchaReturn to run. Because the method is virtual, a
        /// platform subclass override is where any challenge display would go.
        /// </summary>
        public virtual void ShowYidunCaptcha(string capthcaId, Action<string, string> action) {
            yidunCaptchaAction = action;
        }

        #endregion
        
        #region 活体人脸识别
        
        public virtual void ShowYidunLiveDetect() { }

        /// <summary>
        /// Only the callback is kept here, in yidunFaceDetectAction. OnYidunGetLiveDetectInfoReturn
        /// runs it when the face-info reply comes back with code 0.
        /// </summary>
        public virtual void ShowYidunFaceDetect(string sdk_yidun_face_track_id, string authorize_msg, string authorize_msg2, Action<string, string> action) {
            yidunFaceDetectAction = action;
        }
        #endregion

        /// <summary>
        /// Default BI payload: a JSON text whose seven device-id fields are all empty strings. It
        /// is sent verbatim as BIParams by the requests above, including the role requests.
        /// </summary>
        public virtual string GetBIParams() {
            return "{\"imei1\": \"\", \"imei2\": \"\", \"google_id\": \"\", \"oaid\": \"\", \"original_deviceid\": \"\", \"idfv\": \"\", \"idfa\": \"\"}";
        }

        /// <summary>
        /// Empty in this base class. Its value is sent as sdk_yidun_device_id in the login,
        /// binding, order and role requests.
        /// </summary>
        public virtual string GetFingerPointId() { return ""; }

        public virtual void InitKSTask() { }
        public virtual void ShowKSTask() { }
        public virtual string GetPackageSignature() { return ""; }
        public virtual void SetReceiptVerifyMode(int mode) { }
        public virtual int CheckIPhone15() { return 0; }
        public virtual int CheckHWSystem() { return 0; }
        public virtual string GetLangType() { return ""; }
        public virtual string GetLocalProducts() { return ""; }
        public virtual int GetScreenNotchSize() { return 0; }
        public virtual void InstallApk(string path) { }
        
        /// <summary>
        /// In this base class this only calls Application.Quit; nothing here starts the game again.
        /// </summary>
        public virtual void RestartGame() { Application.Quit(); }
        
        public virtual int GetScreenOrientation() { return 0; }

        public virtual void ShowCollectedThirdInfo() {}
    }
}
