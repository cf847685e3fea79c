/*
 * Wraps a Unity Toggle whose GameObject holds child objects named unselected and selected, each
 * with a Text child, plus a redpoint child. The constructor looks these up once. SetTabName then
 * writes the same label into both texts. Each change of the toggle's value runs OnValueChanged,
 * which calls the owner's onValueChanged callback, shows the matching child and plays a click
 * sound.
 */
using System;
using DDZ;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GameToggle
    {
        #region UI
        
        private GameObject obj;
        private Toggle toggle;
        private GameObject unselected;
        private Text unselectedTxt;
        private GameObject selected;
        private Text selectedTxt;
        private GameObject redpoint;
        
        #endregion

        public bool IsOn
        {
            get { return toggle.isOn; }
            set { toggle.isOn = value; }
        }

        public Action<bool> onValueChanged;
        
        public GameToggle(GameObject go)
        {
            obj = go;
            toggle = obj? obj.GetComponent<Toggle>(): null;
            toggle.onValueChanged.AddListener(OnValueChanged);
            unselected = obj? obj.transform.Find("unselected")?.gameObject: null;
            unselectedTxt = unselected? unselected.transform.Find("Text").GetComponent<Text>(): null;
            selected = obj? obj.transform.Find("selected")?.gameObject: null;
            selectedTxt = selected? selected.transform.Find("Text").GetComponent<Text>(): null;
            redpoint = obj? obj.transform.Find("redpoint")?.gameObject: null;
        }
        
        public void SetActive(bool active)
        {
            obj?.SetActiveEx(active);
        }

        public void SetTabName(string name)
        {
            if(unselectedTxt) unselectedTxt.text = name;
            if(selectedTxt) selectedTxt.text = name;
        }
        
        /// <summary>
        /// Runs from the Toggle's own event, so setting IsOn to a new value also lands here; the
        /// owner's callback fires before the selected and unselected children swap.
        /// </summary>
        private void OnValueChanged(bool isOn)
        {
            onValueChanged?.Invoke(isOn);
            unselected?.SetActiveEx(!isOn);
            selected?.SetActiveEx(isOn);
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }
    }
}
