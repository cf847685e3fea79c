/*
 * Android implementation of the SDK interface. It forwards purchases, login, URL opening,
 * notch-size queries and native commands to native plugin singletons. The constructor fills device
 * info with the device UUID for both uuid and mac, and empty strings for the other fields. Account
 * deletion builds an ordinal-sorted parameter map, turns it into a query string with
 * Utils.GetUrlParamsWithNicai under the key 'sign', and opens a fixed web page with that query
 * through the native layer.
 */
using System.Collections.Generic;
using System;
using GamePlugin;
using UnityEngine;

namespace Fish
{
	public class FishAndroidInterface : SDKInterface
	{
		public FishAndroidInterface()
		{

			deviceInfo = new DeviceInfo();
			deviceInfo.idfa = "";
			deviceInfo.uuid = Utils.GetDeviceUUID();
			deviceInfo.phoneType = "";
			deviceInfo.mac = Utils.GetDeviceUUID();
		}

		public override void payDiamond(string diamondId, string diamondCount, string diamondName, string diamondPrice, string appInfo, string prodOrderId, int typeExt, long userId)
		{

			Debug.Log("[SDKInterface]FishIOSInterface -> payDiamond");
			// typeExt and userId are not passed to the native purchase. The native call takes the
			// price first, then count, id, name and order id.
			PluginMonoSingleton<NativeInterface>.Instance.NativeBuy(diamondPrice, diamondCount, diamondId, diamondName, prodOrderId, null, appInfo);
		}
		public override void buyCoinDirect(string prodId, string prodName, string prodCount, string prodPrice, string appInfo, string prodOrderId, int typeExt, long userId)
		{

			Debug.Log("[SDKInterface]FishIOSInterface -> buyCoinDirect");
			PluginMonoSingleton<NativeInterface>.Instance.NativeBuy(prodPrice, prodCount, prodId, prodName, prodOrderId, null, appInfo);
			Debug.Log("[SDKInterface]FishIOSInterface -> buyCoinDirect prodId:" + prodId + " prodCount:" + prodCount + " prodName:" + prodName + " prodPrice:" + prodPrice + $" appInfo:{appInfo} prodOrderId:{prodOrderId} typeExt:{typeExt} userId:{userId}");
		}

		public override void loginByType(string typeName = "")
		{

			Debug.Log("FishAndroidInterface LoginByType:" + typeName);
			// The callback raises 'login_success_ret' with the response whatever isSuccess is, so
			// listeners must inspect the response themselves.
			PluginMonoSingleton<FishLoginExtern>.Instance.LoginBuyu((isSuccess, response) =>
			{
				Debug.Log("loginByType isSuccess = " + isSuccess + "Send MSG_LOGIN_SUCCESS:" + response);
				EventCenter.Trigger("login_success_ret", response);
			});
		}
		public override void ExitGame(string sdkName)
		{
			Manage.Instance.ExitPluginGame();
		}
		public override void sdkExit(string sdkName)
		{
			// Only the name 'plugin' has an effect, and it just sets a global flag. Leaving the
			// game goes through ExitGame.
			if (sdkName == "plugin")
			{
				Global.pluginExit = true;
			}
		}

		public override int GetScreenNotchSize()
		{
			int size = PluginMonoSingleton<NativeInterface>.Instance.GetNotchInfo();
			Debug.Log("[FishAndroidInterface]Get Notch Size:" + size);
			return size;
		}
		public override void openUrl(string url)
		{
			Debug.Log("[FishAndroidInterface] Open Url:" + url);
			PluginMonoSingleton<NativeInterface>.Instance.OpenUrl(url);
		}

		public override void CallNativeCommand(string param)
		{
			Debug.Log("[FishAndroidInterface] CallNativeCommand:" + param);
			PluginMonoSingleton<NativeInterface>.Instance.CallNativeCommand(param);
		}

		//获取账号注销参数
		public override string GetDeleteAccountParams()
		{
			string deleteParam = "sign";
			// Ordinal comparison keeps the keys in a fixed character-code order regardless of
			// culture, so the same values always produce the same parameter string.
			SortedDictionary<string, string> param = new SortedDictionary<string, string>(StringComparer.Ordinal);
			// Drops the last character of sdkUrl, such as a trailing slash. An empty sdkUrl makes
			// Substring throw.
			param.Add("sdkurl", Global.sdkUrl.Substring(0, Global.sdkUrl.Length - 1));
			param.Add("appid", Global.sdkGameID.ToString());
			param.Add("clientid", Global.clientId);
			param.Add("uid", RoleData.userId.ToString());
			param.Add("roleid", "0");
			param.Add("gameid", Global.fishGameId.ToString());
			param.Add("cloudid", Global.cloudId.ToString());
			param.Add("gamename", "捕鱼大作战");
			param.Add("certification", "1");
			// ischannel is "0" only when realNameSdk equals "talnotia" exactly; a null realNameSdk
			// throws here.
			param.Add("ischannel", Global.realNameSdk.Equals("talnotia") ? "0" : "1");
			param.Add("tysdktoken", Global.token);

			return Utils.GetUrlParamsWithNicai(deleteParam, param);
		}

		//账号注销
		public override void DeleteAccount()
		{
			String deleteParam = GetDeleteAccountParams();
			// The parameter string becomes the query of a fixed web page, which the native layer
			// opens.
			string deleteUrl = "https://csh.talnotia.com//template/appCancel/note.html?" + deleteParam;
			PluginMonoSingleton<NativeInterface>.Instance.OpenUrl(deleteUrl);
		}
	}
}
