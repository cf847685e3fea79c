/*
 * Shows one draw-history row: the time text plus one label per winner, found by name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
    /// <summary>
    /// LineItem 代码对应，一个Item代表了一行
    /// </summary>
    public class SniperAnchorHistoryItem : MonoBehaviour {

        private Text time;

        void Awake() {
            time = UITools.GetChild("time", transform).GetComponent<Text>();
        }

        void OnDisable() {

        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="item"></param>
        public void InitItemInfo(LuckDrawHistory item) {
            time.text = item.time;
            // Winner j goes to child "userName" + (j+1); for example, three winners fill userName1
            // to userName3, each activated before its text is set.
            for (int j = 0; j < item.winners.Count; j++) {
                Text winnerInfo = UITools.GetChild("userName" + (j + 1).ToString(), transform).GetComponent<Text>();
                winnerInfo.gameObject.SetActive(true);
                winnerInfo.text = item.winners[j];
            }
        }
    }
}
