/*
 * Scroller cell for one play-mode option, showing its name and limit text. Only one cell is
 * selected at a time: a click sends DefendingAnchorPlayModeSelectFalse, each enabled cell clears
 * its mark, and the clicked cell then marks itself.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.UI;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class DefendingAnchorSettingItem2 : EnhancedScrollerCellView
    {
        private Text playMode;
        private Text playModeLimite;
        private Button button;
        private GameObject select;
        private void Awake()
        {
            playMode = UITools.GetChild("playMode", this.transform).GetComponent<Text>();
            playModeLimite = UITools.GetChild("limite", this.transform).GetComponent<Text>();
            select = UITools.GetChild("select", this.transform).gameObject;
            button = UITools.GetChild("button", this.transform).GetComponent<Button>();
        }

        public void SetData(int index, string playModeStr, int selectedIndex, string playModeLimiteStr)
        {
            playMode.text = playModeStr;
            playModeLimite.text = playModeLimiteStr;
            // The mark starts on only when this cell's index equals selectedIndex.
            SetSelectState(index == selectedIndex);

            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                // The broadcast comes before SetSelectState(true) because this cell also receives
                // it and clears its own mark.
                EventCenter.Instance.SendEvent(EventID2.DefendingAnchorPlayModeSelectFalse, index);
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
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
            EventCenter.Instance.Register(EventID2.DefendingAnchorPlayModeSelectFalse, SetSelectFalse);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID2.DefendingAnchorPlayModeSelectFalse, SetSelectFalse);
        }
    }


}
