/*
 * Singleton registry of JSON configuration tables. The constructor fixes the list of table names.
 * The Initialize coroutine then loads each table in turn from "Extend/Config/<name>.json" through
 * ResourceMgr, parses it into a BaseConfig and stores it under its name. A table that fails to
 * load is logged and left out. The getters forward to the named table and return false with a
 * sentinel when the table or the path is missing. Initialize must finish before lookups succeed.
 * After Destroy, configs is null, so any later getter or Initialize throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace DDZ
{
    public class ConfigFormMgr : Singleton<ConfigFormMgr>
    {

		#region Name
		/// <summary>
		/// Each constant is both the dictionary key and the file name under Extend/Config.
		/// </summary>
		public const string item = "item";
		public const string role = "role";
		public const string rule = "rule";
		public const string doushen = "doushen";
		public const string guidePic = "guidePic";
		public const string product = "product";
		public const string roomModel = "roomModel";
		public const string roomModelRes = "roomModelRes";
		public const string blindbox = "blindbox";
        #endregion

		/// <summary>
		/// 表格名称组
		/// </summary>
		private List<String> configNames;

		/// <summary>
		/// Filled only by the Initialize callbacks.
		/// </summary>
		private Dictionary<String, BaseConfig> configs;

		public ConfigFormMgr()
		{
			// List order is the load order used by Initialize.
			List<String> names = new List<String>();
            names.Add(ConfigFormMgr.item);
            names.Add(ConfigFormMgr.role);
            names.Add(ConfigFormMgr.rule);
            names.Add(ConfigFormMgr.doushen);
            names.Add(ConfigFormMgr.guidePic);
            names.Add(ConfigFormMgr.product);
            names.Add(ConfigFormMgr.roomModel);
            names.Add(ConfigFormMgr.roomModelRes);
            names.Add(ConfigFormMgr.blindbox);
            configNames = names;
			configs = new Dictionary<String, BaseConfig>();
		}

		protected override void Init()
		{
            base.Init();
		}

        public IEnumerator Initialize()
		{
			// Cleared first because Add throws on a duplicate key, which would happen if
			// Initialize ran a second time.
			configs.Clear();
			int len = configNames.Count;
			for (int i = 0; i < len; i++)
			{
				// Declared inside the loop, so each callback captures its own table name.
				var name = configNames[i];
				// yield return waits for each load to finish before the next one starts.
				yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("Extend/Config/" + name + ".json", typeof(TextAsset), (ob) =>
				{
					// ob is null when the load failed; the table is then absent, and later lookups
					// on it return false.
					if (ob != null)
					{
						TextAsset asset = ob as TextAsset;
						// TextAsset.ToString returns the file's text. A parse error in BaseConfig
						// escapes from this callback.
						string str = asset.ToString();
						BaseConfig bf = new BaseConfig(str);
						bf.configName = name;
						configs.Add(name, bf);
					}
					else
					{
						QDebug.LogError("表格 " + name + " 不存在");
					}
				}, true, false);
			}
		}

        /// <summary>
        /// Unlike the other getters, a missing table is logged here.
        /// </summary>
        public bool TryGetConfig(string configName, out BaseConfig config)
		{
            if (configs.TryGetValue(configName,out config))
            {
                return true;
            }
			QDebug.LogError("表格不存在:" + configName);
			return false;
		}

        /// <summary>
        /// itemId comes last. A missing table and a missing item both return false with a null item
        /// and no log.
        /// </summary>
        public bool TryGetConfigItem(string configName, out BaseConfigItem configItem, string itemId)
		{
            if (configs.TryGetValue(configName,out var config))
            {
                if (config.TryGetItem(itemId,out configItem))
                {
                    return true;
                }
            }
			configItem = null;
			return false;
		}

		/// <summary>
		/// For example, TryGetInt(ConfigFormMgr.role, out v) with no paths reaches BaseConfig,
		/// which rejects the empty path, so the result is false and v is -1.
		/// </summary>
		public bool TryGetInt(string configName,out int value, params string[] paths)
		{
            if (configs.TryGetValue(configName,out var config))
            {
                if (config.TryGetInt(out value, paths))
                {
                    return true;
                }
				value = -1;
				return false;
            }
            else
            {
                value = -1;
				return false;

            }
            
		}

		public bool TryGetString(string configName,out string value ,params string[] paths)
		{
            if (configs.TryGetValue(configName,out var config))
            {
                if (config.TryGetString(out value, paths))
                {
                    return true;
                }
				value = "";
				return false;
            }
            else
            {
                value = "";
				return false;
            }
            
		}

		public bool TryGetBool(string configName,out bool value, params string[] paths)
		{
			if (configs.TryGetValue(configName, out var config))
			{
                if (config.TryGetBool(out value, paths))
				{
					return true;
				}
                value = false;
				return false;
			}
			else
			{
                value = false;
                return false;
			}

		}

		/// <summary>
		/// -1 is converted to -1f here.
		/// </summary>
		public bool TryGetFloat(string configName, out float value, params string[] paths)
		{
            if (configs.TryGetValue(configName,out var config))
            {
                if (config.TryGetFloat(out value, paths))
                {
                    return true;
                }
				value = -1;
				return false;
            }
            else
            {
                value = -1;
				return false;	
            }
		}

		/// <summary>
		/// Mapping into T happens in BaseConfig through a JSON text round trip.
		/// </summary>
		public bool TryGetObject<T>(string configName,out T value, params string[] paths)
		{
            if (configs.TryGetValue(configName,out var config))
            {
                if (config.TryGetObject<T>(out value, paths))
                {
                    return true;
                }
				value = default(T);
				return false;
            }
            else
            {
                value = default(T);
                return false;

            }
		}

		/// <summary>
		/// configs is set to null here, not just emptied.
		/// </summary>
		public void Destroy()
		{
            configs.Clear();
            configs = null;
		}
	}


}
