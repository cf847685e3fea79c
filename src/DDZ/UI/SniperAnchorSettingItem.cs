/*
 * Shows one selectable start time in the sniping setup list. Row 0 reads 五分钟后开启 instead of a date,
 * the other rows show the timestamp as yyyy/MM/dd HH:mm:ss, and the select marker is on only for
 * the row whose index equals selectedIndex.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    /// <summary>
    /// 狙击界面-设置滚动
    /// </summary>
    public class SniperAnchorSettingItem : EnhancedScrollerCellView
    {
        Text time;
        Button button;
        GameObject select;

        private void Awake()
        {
            time = UITools.GetChild("time", transform).GetComponent<Text>();
            select = UITools.GetChild("select", transform).gameObject;
            button = UITools.GetChild("button", transform).GetComponent<Button>();
        }

        public void SetData(int index, long timeStamp, int selectedIndex)
        {
            if (index == 0)
            {
                time.text = "五分钟后开启";
            }
            else
            {
                time.text = GameUtils.ConvertIntDatetime(timeStamp).ToString("yyyy/MM/dd HH:mm:ss");
            }
            select.SetActive(index == selectedIndex);
            // Rebound on each call so a reused cell fires once, sending NettyEventSnipingStart
            // with its own index.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                EventCenter.Instance.SendEvent(EventCenterEnum.NettyEventSnipingStart, index);
            });
        }
    }
}
