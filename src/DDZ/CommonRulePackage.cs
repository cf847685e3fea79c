/*
 * Holds an empty rule reply package and view data with a title and content string.
 */
using DDZ.UI;
using Newtonsoft.Json;
using UnityEngine;

namespace DDZ
{
    public class CommonRulePackage : BaseNetReadPackage
    {
        
    }

    public class CommonRuleViewData : UIBaseViewData
    {
        public string title;
        public string content;
        
        /// <summary>
        /// Resets both strings to empty rather than null.
        /// </summary>
        public override void ClearData()
        {
            title = "";
            content = "";
        }
    }
    
}
