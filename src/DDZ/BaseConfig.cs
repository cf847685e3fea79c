/*
 * Parses one JSON text and keeps both the root node and one BaseConfigItem for each top-level
 * member, keyed by that member's name. The typed getters resolve a key path from the root through
 * LitJsonEX.Get and convert the node found. An empty path, or a null result, returns false with a
 * sentinel value: -1, "", false, -1f or default(T).
 */
using System.Collections.Generic;
using DDZ.Bridge;
using LitJson;
using UnityEngine;

namespace DDZ
{
    public class BaseConfig
    {

        /// <summary>
        /// Not set by the constructor; the owner assigns it after construction.
        /// </summary>
        public string configName;
        
        private Dictionary<string, BaseConfigItem> items = new Dictionary<string, BaseConfigItem>();

        /// <summary>
        /// Root node kept so that getters can resolve paths from the top of the document.
        /// </summary>
        private JsonData jObject;

        public BaseConfig(string config)
        {
            items.Clear();
            // Malformed text makes the parser throw out of the constructor. The root is expected
            // to be a JSON object, whose member names become the item keys.
            jObject = JsonMapper.ToObject(config);
            foreach (string key in jObject.Keys)
            {
                BaseConfigItem nItem = new BaseConfigItem(jObject[key]);
                items.Add(key, nItem);
            }            
        }

        /// <summary>
        /// Only top-level members can be found; on a miss, baseConfigItem is null.
        /// </summary>
        public bool TryGetItem(string key,out BaseConfigItem baseConfigItem)
        {
            if (items.TryGetValue(key,out baseConfigItem))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// -1 is also returned for a missing value, so callers must check the bool rather than the
        /// value. For example, calling with no paths returns false and sets value to -1.
        /// </summary>
        public bool TryGetInt(out int value, params string[] paths)
        {
            if (paths.Length > 0)
            {
                var jD = LitJsonEX.Get(jObject, paths);
                if (jD == null)
                {
                    value = -1;
                    return false;
                }
                value = LitJsonEX.getInt(jD);
                return true;
            }
			value = -1;
			return false;
		}

        public bool TryGetString(out string value, params string[] paths)
        {
            if (paths.Length > 0)
            {
                
                var jD = LitJsonEX.Get(jObject, paths);
                if (jD == null)
                {
                    value = "";
                    return false;
                }
                value = LitJsonEX.getString(jD);
				return true;
			}
            value = "";
			return false;

        }

        public bool TryGetBool(out bool value, params string[] paths)
        {
            if (paths.Length > 0)
            {

                var jD = LitJsonEX.Get(jObject, paths);
                if (jD == null)
                {
                    value = false;
                    return false;
                }
                value = LitJsonEX.getBool(jD);
                return true;
            }
            value = false;
            return false;

        }

        /// <summary>
        /// The node is read as a double and narrowed to float, keeping about seven significant
        /// digits.
        /// </summary>
        public bool TryGetFloat(out float value, params string[] paths)
        {
            if (paths.Length > 0)
            {
                double next_itype;
                
                var jD = LitJsonEX.Get(jObject, paths);
                if (jD == null)
                {
                    value = -1f;
                    return false;
                }
                next_itype = LitJsonEX.getDouble(jD);
                value = (float)next_itype;
                return true;
            }
			value = -1f;
			return false;
        }

        /// <summary>
        /// The node is written back to JSON text and mapped into T, so T's members must match the
        /// JSON member names. Each call pays for one serialize and parse round trip.
        /// </summary>
        public bool TryGetObject<T>(out T value, params string[] paths)
        {
            if (paths.Length > 0)
            {

                
                var jD = LitJsonEX.Get(jObject, paths);
                if (jD == null)
                {
                    value = default(T);
                    return false;
                }
                string next_itype = jD.ToJson();
                value = JsonMapper.ToObject<T>(next_itype);
                return true;
            }
            value = default(T);
            return false;
        }
    }//end
}//namespace
