/*
 * Static helpers that keep small pieces of per-device state in Unity PlayerPrefs under fixed key
 * constants. Counters, flags and timestamps are stored as ints or strings. Lists, dictionaries and
 * red-point data objects are turned into JSON with LitJson's JsonMapper and stored as strings.
 * Each getter falls back to zero, false or a fresh empty instance when its key is absent or holds
 * an empty string, so callers never receive null for a key that was never written.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using QFramework;
using System;

namespace DDZ
{
	public class SaveLocalDataMgr
	{
		public const string EmailSaveReadDataKey = "EmailSaveReadDataKey";
		
		/// <summary>
		/// The key text differs from the constant's name; the value stored under it is the running
		/// count kept by AddPlayCount.
		/// </summary>
		public const string playCountKey = "playCountForSeasonCharge" ;

		public const string seasonChargePushed = "seasonChargePushed" ;
		
		public const string BagItemDataForRedPoint = "BagItemDataForRedPoint";
		
		public const string ActivityLocalDataForRedPoint = "ActivityLocalDataForRedPoint";

		public const string ActivityLocalDataForZFBRedPoint = "ActivityLocalDataForZFBRedPoint";

		public const string RewardIntegrateLocalDataForRedPoint = "RewardIntegrateLocalDataForRedPoint";
		
		public const string LastOpenPushPopWndKey = "LastOpenPushPopWndKey";

		/// <summary>
		/// Read, increment, write: on a fresh device the default 0 is read, so the first call
		/// stores 1, the next stores 2, and so on.
		/// </summary>
		public static void AddPlayCount()
		{
			var currentPlayCount = PlayerPrefs.GetInt(playCountKey, 0); 
			PlayerPrefs.SetInt(playCountKey,currentPlayCount+1);
		}
		
		public static int GetPlayCount()
		{
			return PlayerPrefs.GetInt(playCountKey, 0);
		}

		public static void SetLastOpenPushPopWnd()
		{
			// The time is kept as whole seconds since the Unix epoch in UTC. It is stored as a
			// string because PlayerPrefs has no setter for a long value.
			long unixTimestamp = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
			PlayerPrefs.SetString(LastOpenPushPopWndKey, unixTimestamp.ToString());
		}

		public static long GetLastOpenPushPopWnd()
		{
			string timeStr = PlayerPrefs.GetString(LastOpenPushPopWndKey);
			// GetString returns an empty string for a missing key, so TryParse fails and 0 is
			// returned. A window that was never opened therefore reads as the epoch itself.
			if (long.TryParse(timeStr, out long result)) {
				return result;
			}
			return 0;
		}
		
		public static void  SeasonChargeIsPushed()
		{
			PlayerPrefs.SetInt(seasonChargePushed,1);
		}

		public static bool HasSeasonChargeBeenPushed() 
		{
			// Any nonzero value counts as pushed. Only SeasonChargeIsPushed writes this key here,
			// and nothing in this class resets it.
			if (PlayerPrefs.GetInt(seasonChargePushed, 0) == 0) {
				return false;
			}
			return true;
		}

		public static void saveEmailReadList(List<int> datalist)
		{
			var data = JsonMapper.ToJson(datalist);
			PlayerPrefs.SetString(EmailSaveReadDataKey,data);
		}
		
		public static List<int> getEmailReadList()
		{
			var localData = PlayerPrefs.GetString(EmailSaveReadDataKey,"");
			// An empty string means the list was never saved or was removed by ClearEmailReadList.
			// Each such call gets a new list instance.
			if (localData=="")
			{
				return new List<int>();
			}
			var data = JsonMapper.ToObject<List<int>>(localData);
			return data;
		}

		public static void ClearEmailReadList()
		{
			PlayerPrefs.DeleteKey(EmailSaveReadDataKey);
		}
		
		
		/// <summary>
		/// The whole dictionary is serialized as one JSON object of string keys to arrays of longs,
		/// replacing any earlier value under the key.
		/// </summary>
		public static void  SaveBagItemDataForRedPoint(Dictionary<string,List<long>> dataDict)
		{
			var data = JsonMapper.ToJson(dataDict);
			PlayerPrefs.SetString(BagItemDataForRedPoint,data);
		}
		
		public static Dictionary<string,List<long>>  GetBagItemDataForRedPoint()
		{
			var localData = PlayerPrefs.GetString(BagItemDataForRedPoint,"");
			if (localData=="")
			{
				return new Dictionary<string, List<long>>();
			}
			var data = JsonMapper.ToObject<Dictionary<string,List<long>>>(localData);
			return data;
		}

		
		//活动红点
		public static void  SaveActivityLocalDataForRedPoint(ActivityRedPointLocalData activityLocalData)
		{
			var data = JsonMapper.ToJson(activityLocalData);
			PlayerPrefs.SetString(ActivityLocalDataForRedPoint,data);
		}

		// 兑换红点
		public static void SaveActivityLocalDataForZFBRedPoint(ActivityRedPointZFBLocalData activityZFBLocalData)
		{
			var data = JsonMapper.ToJson(activityZFBLocalData);
			PlayerPrefs.SetString(ActivityLocalDataForZFBRedPoint,data);
		}
		
		public static ActivityRedPointLocalData GetActivityLocalDataForRedPoint()
		{
			var localData = PlayerPrefs.GetString(ActivityLocalDataForRedPoint,"");
			// With nothing saved yet, a default-constructed object is returned instead of
			// deserializing.
			if(localData=="")
			{
				var temp = new ActivityRedPointLocalData();
				return temp;
			}
			var data = JsonMapper.ToObject<ActivityRedPointLocalData>(localData);
			return data;
		}
		public static ActivityRedPointZFBLocalData GetActivityLocalDataForZFBRedPoint()
		{
			var localData = PlayerPrefs.GetString(ActivityLocalDataForZFBRedPoint,"");
			if(localData=="")
			{
				var temp = new ActivityRedPointZFBLocalData();
				return temp;
			}
			var data = JsonMapper.ToObject<ActivityRedPointZFBLocalData>(localData);
			return data;
		}
		
		//奖励整合红点
		public static void  SaveRewardIntegrateLocalDataForRedPoint(RewardIntegrateRedPointLocalData rewardIntegrateLocalData)
		{
			var data = JsonMapper.ToJson(rewardIntegrateLocalData);
			PlayerPrefs.SetString(RewardIntegrateLocalDataForRedPoint,data);
		}
		
		public static RewardIntegrateRedPointLocalData GetRewardIntegrateLocalDataForRedPoint()
		{
			var localData = PlayerPrefs.GetString(RewardIntegrateLocalDataForRedPoint,"");
			if(localData=="")
			{
				var temp = new RewardIntegrateRedPointLocalData();
				return temp;
			}
			var data = JsonMapper.ToObject<RewardIntegrateRedPointLocalData>(localData);
			return data;
		}
		
		
		
		
		
	}
}
