/*
 * Scroller cell for one start-time option. Index 0 reads "立即开启"; every other index shows its
 * timestamp as "yyyy/MM/dd HH:mm:ss". Selection is kept to a single cell through EventCenter: a
 * click sends DefendingAnchorSelectFalse, each enabled cell clears its mark, and the clicked cell
 * then sets its own.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.UI;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class DefendingAnchorSettingItem : EnhancedScrollerCellView
    {
        private Text time;
        private Button button;
        private GameObject select;
        private void Awake()
        {
            time = UITools.GetChild("time", this.transform).GetComponent<Text>();
            select = UITools.GetChild("select", this.transform).gameObject;
            button = UITools.GetChild("button", this.transform).GetComponent<Button>();
        }

        public void SetData(int index, long timeStamp, int selectedIndex)
        {
            if (index == 0)
            {
                time.text = "立即开启";
            }
            else
            {
                time.text = GameUtils.ConvertIntDatetime(timeStamp).ToString("yyyy/MM/dd HH:mm:ss");
            }
            // Marks the cell only when it is the chosen index; for example, index 2 with
            // selectedIndex 2 shows the mark.
            select.SetActive(index == selectedIndex);

            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                // The broadcast comes before SetSelectState(true) because this cell is itself
                // registered and clears its own mark too.
                EventCenter.Instance.SendEvent(EventID.DefendingAnchorSelectFalse, index);
                SetSelectState(true);
            });
        }

        public void SetSelectState(bool state)
        {
            select.SetActive(state);
        }

        /// <summary>
        /// The index argument is not read; every receiving cell clears its mark.
        /// </summary>
        public void SetSelectFalse(int index)
        {
            select.SetActive(false);
        }

        /// <summary>
        /// Registering on enable and unregistering on disable limits the event to active cells.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(EventID.DefendingAnchorSelectFalse, SetSelectFalse);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.DefendingAnchorSelectFalse, SetSelectFalse);
        }
    }
}
