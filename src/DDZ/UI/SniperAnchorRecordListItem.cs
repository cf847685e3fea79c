/*
 * Fills one row of the sniping record scroller from a RecordItem: the result, the amount, the
 * time, the play mode and the snipers' names. Result codes 0 to 2 show the win icon and 3 to 5 the
 * fail icon. Within each group the second and third codes add a role label, 农民 or 地主, while the
 * first code hides it.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 狙击界面-记录滚动
    /// </summary>
    public class SniperAnchorRecordListItem : EnhancedScrollerCellView
    {
        /// <summary>
        /// 玩法
        /// </summary>
        Text playMode;
        Text time;
        Image fail;
        Image win;
        /// <summary>
        /// 玩家身份
        /// </summary>
        Text playerType;
        Text coin;
        /// <summary>
        /// 玩家名称
        /// </summary>
        Text playerName;

        private void Awake()
        {
            playMode = UITools.GetChild("playMode", transform).GetComponent<Text>();
            playerType = UITools.GetChild("layout/playerType", transform).GetComponent<Text>();
            time = UITools.GetChild("time", transform).GetComponent<Text>();
            coin = UITools.GetChild("coin", transform).GetComponent<Text>();
            fail = UITools.GetChild("layout/fail", transform).GetComponent<Image>();
            win = UITools.GetChild("layout/win", transform).GetComponent<Image>();
            playerName = UITools.GetChild("playerName", transform).GetComponent<Text>();
        }

        public void SetData(int dataIndex, RecordItem item)
        {
            // A code outside 0 to 5 matches no branch and leaves the icons and role label as the
            // previous SetData call set them.
            if (item.result == 0)
            {
                fail.gameObject.SetActive(false);
                win.gameObject.SetActive(true);
                playerType.gameObject.SetActive(false);
            }
            if (item.result == 1)
            {
                fail.gameObject.SetActive(false);
                win.gameObject.SetActive(true);
                playerType.text = "农民";
                playerType.gameObject.SetActive(true);
            }
            if (item.result == 2)
            {
                fail.gameObject.SetActive(false);
                win.gameObject.SetActive(true);
                playerType.text = "地主";
                playerType.gameObject.SetActive(true);
            }

            if (item.result == 3)
            {
                fail.gameObject.SetActive(true);
                win.gameObject.SetActive(false);
                playerType.gameObject.SetActive(false);
            }
            if (item.result == 4)
            {
                fail.gameObject.SetActive(true);
                win.gameObject.SetActive(false);
                playerType.text = "农民";
                playerType.gameObject.SetActive(true);
            }
            if (item.result == 5)
            {
                fail.gameObject.SetActive(true);
                win.gameObject.SetActive(false);
                playerType.text = "地主";
                playerType.gameObject.SetActive(true);
            }

            // For losses, a lostCoin of exactly 0 is shown as 破产 instead of a number; wins always
            // show the formatted amount, zero included.
            if (item.result == 3 || item.result == 4 || item.result == 5)
            {
                if (item.lostCoin == 0L)
                {
                    coin.text = "破产";
                }
                else
                {
                    coin.text = GameCommon.ConvertLongNum2DisplayStr(item.lostCoin);
                }
            }
            else
            {
                coin.text = GameCommon.ConvertLongNum2DisplayStr(item.lostCoin);
            }


            time.text = item.time;
            playMode.text = item.playmode;

            // Joins sniper names with commas and no trailing comma, so [A, B, C] becomes A,B,C; an
            // empty list gives an empty name.
            var name = "";
            for (int i = 0; i < item.sniper.Count; i++)
            {
                if (i == item.sniper.Count - 1)
                {
                    name = name + item.sniper[i];
                }
                else
                {
                    name = name + item.sniper[i] + ",";
                }
            }
            playerName.text = name;
        }
    }
}
