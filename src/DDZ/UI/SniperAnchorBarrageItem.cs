/*
 * Shows one barrage line: Awake caches the Text child named "Text", and InitItemInfo copies the
 * entry's text into it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
    /// <summary>
    /// LineItem 代码对应，一个Item代表了一行
    /// </summary>
    public class SniperAnchorBarrageItem : MonoBehaviour {

        private Text content;
        
        void Awake() {
            content = UITools.GetChild("Text", transform).GetComponent<Text>();
        }

        void OnDisable() {

        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="barrage"></param>
        public void InitItemInfo(BarrageItem barrage) {
            // Unity's bool conversion skips the write if no Text was found or it was destroyed.
            if (content) {
                content.text = barrage.text;
            }
        }
    }
}
