/*
 * Collects analytics events and writes them to the debug log. track merges the caller's key/value
 * pairs with shared context: app and package versions, a currency and item snapshot, play count,
 * login flag, scene, and privilege level and experience. It then serializes the result to JSON
 * with LitJson and logs it. Update checks real time every frame and, once more than 60 seconds
 * have passed, OneMinuteCal sends a "oneMinuteLog" event saying whether the player is at a table
 * and in which play mode. Init starts that timer, and replays skip tracking entirely.
 */
using System;
using System.Collections.Generic;
using DDZ;
using UnityEngine;

namespace EvmeTia
{
	public class GAManager : DDZ.MonoSingleton<GAManager>
	{
		/// <summary>
		/// Category argument for track; the payload that track builds does not include it.
		/// </summary>
		public enum EventType
		{
			track,
			game,
			coin,
			login,
			pay,
			push,
			profile
		}

		/// <summary>
		/// Sent as "hasLogin" ("1" or "0") with every event unless the caller supplies its own
		/// hasLogin value.
		/// </summary>
		public bool hasLogined;

		/// <summary>
		/// Real-time timestamp of the last minute log; Init sets it and Update resets it each time
		/// the log fires.
		/// </summary>
		private float _logTimer;

		/// <summary>
		/// Starts the interval at singleton initialization, so the first minute log comes a little
		/// over 60 seconds later.
		/// </summary>
		protected override void Init()
		{
			_logTimer = Time.realtimeSinceStartup;
		}

		public void setUserId(string userid)
		{
		}

		/// <summary>
		/// Sends a game event with no extra values; any exception from building the event is
		/// swallowed so it never reaches the caller.
		/// </summary>
		public void track(string eventType)
		{
			try
			{
				track(EventType.game, eventType);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// values must alternate key, value, so ("card1", "true") becomes {"card1":"true"}; an odd
		/// count logs an error and drops the event, and a repeated key makes Dictionary.Add throw.
		/// </summary>
		public void track(EventType type, string eventType, params string[] values)
		{
			if (DDZ.MonoSingleton<DDZ.ReplayManager>.Instance.isReplay)
			{
				return;
			}
			if (values != null && values.Length % 2 != 0)
			{
				QDebug.LogError("上报参数不正确 ！eventid: " + eventType + " values:" + LitJson.JsonMapper.ToJson(values));
				return;
			}
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (values != null && values.Length != 0)
			{
				for (int i = 0; i < values.Length; i += 2)
				{
					dictionary.Add(values[i], values[i + 1]);
				}
			}
			// Each default field is added only when the caller has not supplied that key, so
			// caller values take precedence.
			if (!dictionary.ContainsKey("Version"))
			{
				dictionary.Add("Version", Application.version);
			}
			if (!dictionary.ContainsKey("sver"))
			{
				// Joins the in-package version and the AppInfoManager version with a hyphen, e.g.
				// "3-12".
				dictionary.Add("sver", string.Format("{0}-{1}", DDZ.Bridge.InPackageConst.InVersion, AppInfoManager.Version));
			}
			if (!dictionary.ContainsKey("prop"))
			{
				// Builds eight underscore-joined values in a fixed order: diamond, chip, item
				// counts 1490 and 1487, coupon, item counts 14186 and 14303, glory. For example, 5
				// diamonds, 100 chips and nothing else gives "5_100_0_0_0_0_0_0". An item kind
				// missing from the bag stays 0, and if a kind appears twice the last entry wins.
				string diamond = DDZ.UserData.Instance.diamond.ToString();
				string chip = DDZ.UserData.Instance.chip.ToString();
				int kind1490Count = 0;
				int kind1487Count = 0;
				int kind14186Count = 0;
				int kind14303Count = 0;
				if (DDZ.MonoSingleton<DDZ.BagMgr>.Instance.itemList != null)
				{
					foreach (DDZ.BagListTabItem item in DDZ.MonoSingleton<DDZ.BagMgr>.Instance.itemList)
					{
						switch (item.kindId)
						{
						case 1490:
							kind1490Count = (int)item.count;
							break;
						case 1487:
							kind1487Count = (int)item.count;
							break;
						case 14186:
							kind14186Count = (int)item.count;
							break;
						case 14303:
							kind14303Count = (int)item.count;
							break;
						}
					}
				}
				string kind1490Text = kind1490Count.ToString();
				string kind1487Text = kind1487Count.ToString();
				string coupon = DDZ.UserData.Instance.coupon.ToString();
				string kind14186Text = kind14186Count.ToString();
				string kind14303Text = kind14303Count.ToString();
				string glory = DDZ.UserData.Instance.glory.ToString();
				string prop = string.Concat(diamond, "_", chip, "_", kind1490Text, "_", kind1487Text, "_", coupon, "_", kind14186Text, "_", kind14303Text, "_", glory);
				dictionary.Add("prop", prop);
			}
			if (!dictionary.ContainsKey("round"))
			{
				// "round" is left out when the profile or its user_info has not been loaded yet.
				DDZ.PersonalInfo.UserProfileUserInfo userProfileUserInfoUser = DDZ.Singleton<DDZ.PersonalInfoMgr>.Instance.userProfileUserInfoUser;
				if (userProfileUserInfoUser != null && userProfileUserInfoUser.user_info != null)
				{
					dictionary.Add("round", userProfileUserInfoUser.user_info.total_play.ToString());
				}
			}
			if (!dictionary.ContainsKey("hasLogin"))
			{
				dictionary.Add("hasLogin", hasLogined ? "1" : "0");
			}
			if (!dictionary.ContainsKey("product"))
			{
				dictionary.Add("product", DDZ.MonoSingleton<DDZ.ScenesMgr>.Instance.curSceneForGA);
			}
			if (!dictionary.ContainsKey("privilegeLevel"))
			{
				dictionary.Add("privilegeLevel", DDZ.MonoSingleton<DDZ.RedPointMgr>.Instance.PrivilegeLevel.ToString());
			}
			if (!dictionary.ContainsKey("privilegeExp"))
			{
				dictionary.Add("privilegeExp", DDZ.MonoSingleton<DDZ.PrivilegeMgr>.Instance.CurExp);
			}
			string value = LitJson.JsonMapper.ToJson(dictionary);
			QDebug.Log("eventType :" + eventType + "  GAReport : " + value);
		}

		/// <summary>
		/// Always reports the hall scene.
		/// </summary>
		public string GetCurLogScene()
		{
			return "hall";
		}

		private void OneMinuteCal()
		{
			QDebug.Log("<color=blue>GALog oneMinuteCall</color>");
			bool inHall = !DDZ.MonoSingleton<DDZ.TableManager>.Instance.IsInTableGame();
			// param_0 is "1" at a table and "0" in the hall; coreplay is the table's current play
			// mode, or "hall" when not at a table.
			string[] values = new string[4] { "param_0", (!inHall) ? "1" : "0", "coreplay", (!inHall) ? DDZ.MonoSingleton<DDZ.TableManager>.Instance.CurPlayMode : "hall" };
			DDZ.MonoSingleton<GAManager>.Instance.track(EventType.game, "oneMinuteLog", values);
		}

		private void Update()
		{
			// realtimeSinceStartup ignores timeScale. Resetting the timer to the current time
			// means a late frame pushes the next log later instead of catching up.
			if (Time.realtimeSinceStartup - _logTimer > 60f)
			{
				_logTimer = Time.realtimeSinceStartup;
				OneMinuteCal();
			}
		}
	}
}
