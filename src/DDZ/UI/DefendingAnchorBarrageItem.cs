/*
 * Shows one barrage line. Awake caches the Text on the child named content, and InitItemInfo
 * writes the given string into it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DefendingAnchorBarrageItem : DDZMonoBehaviour
    {
        private Text content;

        private void Awake()
        {
            content = UITools.GetChild("content", transform).GetComponent<Text>();
        }

        private void OnDisable()
        {
        }

        public void InitItemInfo(string str)
        {
            content.text = str;
        }
    }
}
