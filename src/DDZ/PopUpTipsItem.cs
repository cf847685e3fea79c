using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// One hint of the prompt AI: its index in the hint list and its rating values.
    /// </summary>
    public class PopUpTipsItem
    {
        public string itemKey;
        public Dictionary<string, object> itemValue;

        public PopUpTipsItem(string itemKey, Dictionary<string, object> itemValue)
        {
            this.itemKey = itemKey;
            this.itemValue = itemValue;
        }
    }
}
