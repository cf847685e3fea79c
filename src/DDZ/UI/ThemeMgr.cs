/*
 * Resolves resource paths for effects, audio and atlas images from a theme config that
 * StartLoadConfig loads asynchronously into themeData. Key and name lookups read the map at
 * themeData[play type][theme]. The prefix methods pick a folder from the current room's play mode
 * and table theme, checking the theme config through IsInThemeConfig. The full-path methods join
 * prefix and name, ask ResourceMgr whether the asset exists, and fall back to the "jingdian" entry
 * under "EffPref/" or "Audio/" when it does not. Until the config has loaded, lookups find nothing
 * and config-checked themed prefixes are not used.
 */
using UnityEngine;

namespace DDZ.UI
{
public class ThemeMgr : Singleton<ThemeMgr>
{
	public LitJson.JsonData themeData;

	public void StartLoadConfig()
	{
		// Loads the config asynchronously; themeData stays null until the callback runs, and every
		// lookup below treats null as not found.
		MonoSingleton<ResourceMgr>.Instance.LoadAsync("Config/themeConfig.json", typeof(TextAsset), (UnityEngine.Object txt) =>
		{
			// A TextAsset's ToString gives its text, which is parsed into a JsonData tree that
			// replaces any earlier config.
			themeData = LitJson.JsonMapper.ToObject(txt.ToString());
		}, true, false);
	}

	/// <summary>
	/// 根据资源key获取路径全称，如果资源不存在就获取默认资源
	/// </summary>
	public string GetFullPathByKey(string effectKey, bool isCardCollect = false, bool isQkdsEff = false)
	{
		string fullPath = "";
		// An empty key returns an empty string without touching the config or the asset check.
		if (string.IsNullOrEmpty(effectKey)) return fullPath;
		string effectName = GetPathByName(effectKey);
		// For example, a key mapped to "eff_a" outside the Qkds case gives "EffPref/eff_a"; an
		// unmapped key leaves just the prefix.
		fullPath = GetPathPrefix(effectName,isCardCollect,isQkdsEff) + effectName;
		// When the themed asset is missing, the same key is looked up in the "jingdian" map; if
		// that lookup is empty too, the missing path is still returned.
		if (!MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(fullPath))
		{
			string defaultPath = GetPathByName(effectKey,true);
			if (!string.IsNullOrEmpty(defaultPath)) fullPath = "EffPref/" + defaultPath;
		}
		return fullPath;
	}

    /// <summary>
    /// 根据资源name获取路径全称，如果资源不存在就获取默认资源
    /// </summary>
    public string GetFullPathByName(string effectName,bool isCardCollect = false, bool isQkdsEff = false)
    {
        string key = GetKeyByName(effectName);
        string fullPath = GetPathPrefix(effectName, isCardCollect, isQkdsEff) + effectName;
        // With no reverse match, the prefixed name is returned unchecked, since there is no key to
        // fall back with.
        if (string.IsNullOrEmpty(key)) return fullPath;
        if (!MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(fullPath))
        {
            string defaultPath = GetPathByName(key, true);
			if (!string.IsNullOrEmpty(defaultPath)) fullPath = "EffPref/" + defaultPath;
        }
        return fullPath;
    }

	public string GetKeyByName(string resName)
	{
		string effectName = "";
		if (themeData == null || string.IsNullOrEmpty(resName)) return effectName;

		string mKey = "jingdian";
		string mPlayType = "Lianzha";
		// Both branches end with "Lianzha" and "jingdian", so the map scanned is always
		// themeData["Lianzha"]["jingdian"].
		if (RoomMgr.Instance.selectedSession != null)
		{
			if (SecondaryHallMgr.Instance.CurrentPlayMode == "combo_bomb" || SecondaryHallMgr.Instance.CurrentPlayMode == "match" || SecondaryHallMgr.Instance.CurrentPlayMode == "combo_bomb_joker")//连炸|比赛场|
			{
				mPlayType = "Lianzha";
				mKey = "jingdian";
			}
		}

		LitJson.JsonData resTypeData = themeData[mPlayType][mKey];
		if (resTypeData == null) return effectName;
		// Linear scan over the values: the first key whose value string equals resName wins, so
		// duplicate values resolve by key order.
		foreach (string key in resTypeData.Keys)
		{
			if (resTypeData[key].ToString() == resName)
			{
				effectName = key;
				break;
			}
		}
		return effectName;
	}

	public string GetPathByName(string key, bool isUseDefault = false)
	{
		string effectName = "";
		if(themeData == null || string.IsNullOrEmpty(key)) return effectName;

		string mKey = "jingdian";
		string mPlayType = "Lianzha";
		if (RoomMgr.Instance.selectedSession != null)
		{
			if (SecondaryHallMgr.Instance.CurrentPlayMode == "combo_bomb" || SecondaryHallMgr.Instance.CurrentPlayMode == "match" || SecondaryHallMgr.Instance.CurrentPlayMode == "combo_bomb_joker")//连炸|比赛场|欢乐八王
			{
				mPlayType = "Lianzha";
				mKey = "jingdian";
			}
		}
		// Forcing "jingdian" is what the default fallback in the full-path methods relies on.
		if (isUseDefault) mKey = "jingdian";
		LitJson.JsonData resTypeData = themeData[mPlayType][mKey];
		// Unknown keys give an empty string, which callers read as having no default.
		if (resTypeData == null || !resTypeData.ContainsKey(key)) return effectName;
		effectName = resTypeData[key].ToString();
		return effectName;
	}

	public string GetPathPrefix(string key, bool isCardCollect = false, bool isQkdsEff = false)
	{
		string path = "EffPref/";
		if (RoomMgr.Instance.selectedSession != null)
		{
			// Only this play mode looks for a themed folder, and only when the resource name is
			// listed under the current table theme in the "Qixingpai" config; for theme "t1" the
			// prefix becomes "ThemeNative/Qixingpai/t1/".
			if (SecondaryHallMgr.Instance.CurrentPlayMode == "xueliubabao_duobao")//欢乐八王
			{
				string curTheme = UISettingMgr.Instance.curTableThemeXL;
				if (IsInThemeConfig("Qixingpai", key, curTheme))
				{
					path = "ThemeNative/Qixingpai/" + curTheme + "/";
				}

			}
		}

		//qkds特效统一提出来
		path = isQkdsEff ? "Extend/Qkds/" : path;
		return path;
	}

	/// <summary>
	/// 获取音频路径前缀
	/// </summary>
	public string GetAudioPathPrefix(string key, bool isCardCollect = false)
	{
		string path = "Audio/";
		if (RoomMgr.Instance.selectedSession != null)
		{
			if (SecondaryHallMgr.Instance.CurrentPlayMode == "xueliubabao_duobao")//欢乐八王
			{
				string curTheme = UISettingMgr.Instance.curTableThemeXL;
				if (IsInThemeConfig("Qixingpai", key, curTheme))
					path = "ThemeNative/Qixingpai/" + curTheme + "/Audio/";
			}
		}
		return path;
	}

	/// <summary>
	/// 获取音频路径全拼
	/// </summary>
	public string GetAudioFullPathByName(string audioName, bool isCardCollect = false)
	{
		// Audio names carry no extension, so ".mp3" is appended to both the themed path and the
		// fallback path.
		string fullPath = GetAudioPathPrefix(audioName,isCardCollect) + audioName + ".mp3";
		if (!MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(fullPath))
		{
			// If the name has no key, GetPathByName returns empty and the unresolved path is kept.
			string key = GetKeyByName(audioName);
			string defaultPath = GetPathByName(key,true);
			if (!string.IsNullOrEmpty(defaultPath)) fullPath = "Audio/" + defaultPath + ".mp3";
		}
		return fullPath;
	}

	public string GetImgPathForCardTypeCollect(string name, string prefix = "")
	{
		string path = "UI/Atlas/" + prefix + name + ".png";
		if (RoomMgr.Instance.selectedSession != null)
		{
			if (SecondaryHallMgr.Instance.CurrentPlayMode == "combo_bomb" || SecondaryHallMgr.Instance.CurrentPlayMode == "match" || SecondaryHallMgr.Instance.CurrentPlayMode == "combo_bomb_joker")//比赛场|欢乐八王|
			{
				string curTheme = UICardTypeCollectMgr.Instance.currentTheme;
				// Themed atlas paths drop the prefix argument; the "jingdian" theme keeps the
				// default atlas path.
				if (curTheme != "jingdian")
					path = "ThemeNative/Lianzha/" + curTheme + "/Atlas/" + name + ".png";
			}
		}
		// A missing path is reset to the default atlas path, which is returned without a further
		// check.
		if (!MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(path)) path = "UI/Atlas/" + prefix + name + ".png";
		return path;
	}

    public string GetImgPathForUI(string name, string prefix = "")
    {
        string path = "UI/Atlas/" + prefix + name + ".png";
        if (RoomMgr.Instance.selectedSession != null)
        {
            // Unlike GetPathPrefix, both play modes switch to the themed atlas without consulting
            // the config, relying on the existence check below.
            if (SecondaryHallMgr.Instance.CurrentPlayMode == "xueliubabao_duobao" || SecondaryHallMgr.Instance.CurrentPlayMode == "xueliubabao_zhulu")
            {
                path = "ThemeNative/Qixingpai/" + UISettingMgr.Instance.curTableThemeXL + "/Atlas/" + name + ".png";
            }
        }
        if (!MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(path)) path = "UI/Atlas/" + prefix + name + ".png";
        return path;
    }

	public bool IsInThemeConfig(string playMode, string resName, string useTheme)
	{
		if (themeData == null || string.IsNullOrEmpty(playMode) || string.IsNullOrEmpty(resName)) return false;

		LitJson.JsonData modeTypeData = themeData[playMode];
		if (modeTypeData == null) return false;
		LitJson.JsonData resTypeData = modeTypeData[useTheme];
		// True when any value in the theme's map equals resName; the keys themselves are not
		// compared.
		foreach (string key in resTypeData.Keys)
		{
			if (resTypeData[key].ToString().Equals(resName))
			{
				return true;
			}
		}
		return false;
	}

    public bool IsThemeTypeRes()
    {

        return false;
    }
}
}
