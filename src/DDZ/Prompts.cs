/*
 * Shared helper, created on first use, that passes tip text to GameCommon.ShowTips.
 */
using UnityEngine;

namespace DDZ
{
    public class Prompts
    {
        /// <summary>
        /// Built on first read of Instance, then reused.
        /// </summary>
        private static Prompts _instance;
        public static Prompts Instance {
            get { return _instance ?? (_instance = new Prompts()); }
        }
        public void ShowWordWithBoxTip(string content)
        {
            GameCommon.ShowTips(content);
        }

        public void ShowReconnectingWindow()
        {

        }
    }
}
