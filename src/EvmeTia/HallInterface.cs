/*
 * Bridges the hall and the native platform layer in both directions. Outgoing calls (login, share,
 * pay, charge type) build string dictionaries, most keyed by an "action" name from Actions, and
 * serialize them with Json.NET. Incoming messages arrive at Hall37CallFunc as JSON.
 * Hall37CallFunc2 then dispatches on "action", sending login, pay, share, logout and notification
 * results to LORSANEXManager, charge info to UIChargeViewMgr and update results to GAManager.
 * LoginByType stores the chosen login type in PlayerPrefs, and LoginByToken reads it back.
 */
using System;
using System.Collections.Generic;
using DDZ;
using DDZ.Bridge;
using DDZ.PersonalInfo;
using DDZ.UI;
using GamePlugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace EvmeTia
{
	/// <summary>
	/// Takes JSON callbacks from the native side and turns them into "code#text" strings for
	/// LORSANEXManager.
	/// </summary>
	public class HallInterface : MonoBehaviour
	{
		/// <summary>
		/// Names go over the wire through ToString() ("LOGIN", "PAY", and so on) and are matched
		/// case-insensitively on the way back, so renaming a member changes the message format.
		/// </summary>
		private enum Actions
		{
			LOGIN,
			SHARE,
			PAY,
			LOGOUT,
			CHARGETYPE
		}

		/// <summary>
		/// LoginByType and LoginByToken write the same key as a literal string, so the two must be
		/// kept equal to this constant.
		/// </summary>
		public const string LOGIN_TYPE_KEY = "login_type_key";

		private static AndroidJavaClass javaClass;

		private void Start()
		{
		}

		/// <summary>
		/// Describes the callback target: GameObject "Launcher" and method "Hall37CallFunc", which
		/// is the name of this component's message entry point.
		/// </summary>
		public static void RegisterUnityCF()
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("unity_obj", "Launcher");
			dictionary.Add("unity_cf", "Hall37CallFunc");
			string value = JsonConvert.SerializeObject(dictionary);
		}

		public static void LeBianQueryUpdate()
		{
		}

		/// <summary>
		/// msg must be a JSON object; malformed text makes Json.NET throw before any dispatch
		/// happens.
		/// </summary>
		public void Hall37CallFunc(string msg)
		{
			QDebug.Log("HallInterface: Hall37CallFunc==>" + msg);
			JObject resp = JsonConvert.DeserializeObject<JObject>(msg);
			Hall37CallFunc2(resp);
		}

		/// <summary>
		/// Every message needs an "action" field; without it the indexer returns null and ToString
		/// throws. Actions match case-insensitively, and an unrecognized action is ignored.
		/// </summary>
		public static void Hall37CallFunc2(JObject resp)
		{
			string action = resp["action"].ToString();
			if (action.Equals(Actions.LOGIN.ToString(), StringComparison.InvariantCultureIgnoreCase))
			{
				string loginCode = resp["code"].ToString();
				string loginResponse = resp["response"].ToString();
				// For example, code "0" and response "abc" become "0#abc".
				string resp2 = loginCode + "#" + loginResponse;
				MonoSingleton<LORSANEXManager>.Instance.LoginResult(resp2);
			}
			else if (action.Equals(Actions.PAY.ToString(), StringComparison.InvariantCultureIgnoreCase))
			{
				string payCode = resp["code"].ToString();
				string payResponse = resp["response"].ToString();
				string resp3 = payCode + "#" + payResponse;
				// Code "1" is replaced with a fixed failure message and "-1" with a fixed cancel
				// message; any other code passes the native response through.
				if (payCode == "1")
				{
					resp3 = "1#支付失败";
				}
				else if (payCode == "-1")
				{
					resp3 = "-1#支付取消";
				}
				MonoSingleton<LORSANEXManager>.Instance.PayResult(resp3);
			}
			else if (action.Equals(Actions.SHARE.ToString(), StringComparison.InvariantCultureIgnoreCase))
			{
				string shareCode = resp["code"].ToString();
				string shareResponse = resp["response"].ToString();
				string resp4 = shareCode + "#" + shareResponse;
				// Any non-zero code keeps that code but replaces the text, so "2" becomes "2#"
				// followed by the fixed share-failure message.
				if (shareCode != "0")
				{
					resp4 = shareCode + "#分享失败";
				}
				MonoSingleton<LORSANEXManager>.Instance.ShareResult(resp4);
			}
			else if (action.Equals(Actions.LOGOUT.ToString(), StringComparison.InvariantCultureIgnoreCase))
			{
				// Only a successful logout (code "0") is forwarded, and the caller name is passed
				// as the reason.
				if (resp["code"].ToString() == "0")
				{
					MonoSingleton<LORSANEXManager>.Instance.LoginOutFun("Hall37CallFunc");
				}
			}
			else if (action.Equals(Actions.CHARGETYPE.ToString(), StringComparison.InvariantCultureIgnoreCase))
			{
				string chargeCode = resp["code"].ToString();
				string chargeResponse = resp["response"].ToString();
				// Charge info is applied only when the code is "0"; on any other code the response
				// is dropped.
				if (chargeCode == "0")
				{
					GameCommon.ColorDebug("dev say response:" + chargeResponse);
					MonoSingleton<UIChargeViewMgr>.Instance.UpdateChargeInfo(chargeResponse);
				}
			}
			else if ("LeBianAfterUpdate".Equals(action, StringComparison.InvariantCultureIgnoreCase))
			{
				string isUp = resp["isUp"].ToString();
				MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "versionUp", "card1", isUp);
			}
			else if ("NotificationState".Equals(action, StringComparison.InvariantCultureIgnoreCase))
			{
				// Lowercased so that "True" or "TRUE" arrives as "true".
				string resp5 = resp["isOpened"].ToString().ToLower();
				MonoSingleton<LORSANEXManager>.Instance.HandlerNotificationState(resp5);
			}
		}

		public static bool IsWXAppInstalled()
		{
			return false;
		}

		/// <summary>
		/// "channel" goes straight to channel login without being saved; any other type is stored
		/// first so that a later LoginByToken can report it as lastLoginType.
		/// </summary>
		public static void LoginByType(string type)
		{
			if (type == "channel")
			{
				LoginByChannel();
				return;
			}
			PlayerPrefs.SetString("login_type_key", type);
			LoginByThirdMode(type);
		}

		public static void LoginByThirdMode(string type)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.LOGIN.ToString());
			dictionary.Add("type", type);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		public static void LoginByChannel(string channel = null)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.LOGIN.ToString());
			if (!string.IsNullOrEmpty(channel))
			{
				dictionary.Add("channnel", channel);
			}
			string value = JsonConvert.SerializeObject(dictionary);
		}

		public static void LoginByToken(string token)
		{
			QDebug.Log("[HallInterface]Login By Token");
			QDebug.getStackTrace();
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.LOGIN.ToString());
			dictionary.Add("token", token);
			// Empty when no third-party login type has been saved yet.
			string @string = PlayerPrefs.GetString("login_type_key", "");
			dictionary.Add("lastLoginType", @string);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		public static void LoginByPwd(string account, string pwd)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.LOGIN.ToString());
			dictionary.Add("account", account);
			dictionary.Add("pwd", pwd);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		public static void Logout(bool isCleanSdk = true)
		{
		}

		public static void ExitGame()
		{
		}

		/// <summary>
		/// scene is sent as its decimal string, and picPath defaults to an empty string.
		/// </summary>
		public static void ShareUrl(int scene, string pageurl, string title, string des, string picPath = "", Action Sharecallback = null)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.SHARE.ToString());
			dictionary.Add("scene", scene.ToString());
			dictionary.Add("pageurl", pageurl);
			dictionary.Add("title", title);
			dictionary.Add("des", des);
			dictionary.Add("picPath", picPath);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		public static void ShareImage(int scene, string picPath, Action Sharecallback = null)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.SHARE.ToString());
			dictionary.Add("scene", scene.ToString());
			dictionary.Add("picPath", picPath);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		public static void ShareMiniProgram(string miniAppId, string minipath, string title, string des, string picPath)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.SHARE.ToString());
			dictionary.Add("miniAppId", miniAppId);
			dictionary.Add("minipath", minipath);
			dictionary.Add("title", title);
			dictionary.Add("des", des);
			dictionary.Add("picPath", picPath);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		/// <summary>
		/// Every field is sent as a string; gameId defaults to 9999 and goes out as "9999", and
		/// productCount defaults to "1".
		/// </summary>
		public static void Pay(string productId, string productName, string orderId, string productPrice, string productCount = "1", int gameId = 9999, string appInfo = "")
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.PAY.ToString());
			dictionary.Add("productId", productId);
			dictionary.Add("productName", productName);
			dictionary.Add("productCount", productCount);
			dictionary.Add("gameId", gameId.ToString());
			dictionary.Add("orderId", orderId);
			dictionary.Add("productPrice", productPrice);
			dictionary.Add("appInfo", appInfo);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		/// <summary>
		/// Carries the same product fields as Pay, but with no "action" key and no appInfo.
		/// </summary>
		public static void GetChargeType(string productId, string productName, string orderId, string productPrice, string productCount = "1", int gameId = 9999, string appInfo = "")
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("productId", productId);
			dictionary.Add("productName", productName);
			dictionary.Add("productCount", productCount);
			dictionary.Add("gameId", gameId.ToString());
			dictionary.Add("orderId", orderId);
			dictionary.Add("productPrice", productPrice);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		/// <summary>
		/// Same payload as Pay plus "payType"; the key parameters are logged first.
		/// </summary>
		public static void payNew(string payType, string productId, string productName, string orderId, string productPrice, string productCount = "1", int gameId = 9999, string appInfo = "")
		{
			GameCommon.ColorDebug("dev say payType:" + payType);
			GameCommon.ColorDebug("dev say productId:" + productId);
			GameCommon.ColorDebug("dev say orderId:" + orderId);
			GameCommon.ColorDebug("dev say productPrice:" + productPrice);
			GameCommon.ColorDebug("dev say appInfo:" + appInfo);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("action", Actions.PAY.ToString());
			dictionary.Add("payType", payType);
			dictionary.Add("productId", productId);
			dictionary.Add("productName", productName);
			dictionary.Add("productCount", productCount);
			dictionary.Add("gameId", gameId.ToString());
			dictionary.Add("orderId", orderId);
			dictionary.Add("productPrice", productPrice);
			dictionary.Add("appInfo", appInfo);
			string value = JsonConvert.SerializeObject(dictionary);
		}

		public static bool CheckPermission(string permission)
		{
			return false;
		}

		public static void RequestPermission(string permission)
		{
		}

		public static void UserAcceptedPrivacy()
		{
		}

		/// <summary>
		/// Delegates to GamePlugin's NativeInterface, not to EvmeTia.NativeInterface.
		/// </summary>
		public static void OpenURL(string url)
		{
			PluginMonoSingleton<GamePlugin.NativeInterface>.Instance.OpenUrl(url);
		}

		public static void SetDebugAddr()
		{
		}

		public static void HideSplashImage()
		{
		}
	}
}
