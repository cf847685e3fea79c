/*
 * Wraps a single JSON node, one top-level entry of a BaseConfig, and offers the same typed
 * getters. Paths are resolved relative to this node instead of the document root. A missing node
 * or an empty path gives false and a sentinel value.
 */
using DDZ.Bridge;
using LitJson;

namespace DDZ
{
    public class BaseConfigItem
    {
        /// <summary>
        /// The node given to the constructor; every path lookup starts here.
        /// </summary>
        private JsonData jObject;

        public BaseConfigItem(JsonData jt)
        {
            this.jObject = jt;
        }

        /// <summary>
        /// A single path element reads a direct member of this entry. When the result is false, -1
        /// is a sentinel, not data.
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

        /// <summary>
        /// On failure value is "", which is indistinguishable from a stored empty string, so the
        /// bool decides.
        /// </summary>
        public bool TryGetString(out string value,params string[] paths)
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
		/// Read as a double and narrowed to float.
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
        /// The node is serialized to text and mapped into T with JsonMapper, one round trip per
        /// call.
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
    }
}
