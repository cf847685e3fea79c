/*
 * A MonoBehaviour panel that wires four child buttons under "Bg" to a UITableSuperGuanEgg table.
 * The hei and hong buttons step through the EggCardTongHuaShunGroup lists passed to UpdateData and
 * send each group to the table's HandleTongHuaSelect. The suo and jiesuo buttons start a coroutine
 * that calls the table's HandleSuoPai or HandleJiesuo and then refreshes its tip data. Init must
 * run first, because every other member uses the button references it resolves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZSuperGuanEggLiPai : MonoBehaviour
    {
        /// <summary>
        /// Resolved by Init from child paths, so they stay null until Init has run.
        /// </summary>
        private GameObject _heiBtn;
        private GameObject _hongBtn;
        private GameObject _suoPaiBtn;
        private GameObject _jieSuoBtn;
        /// <summary>
        /// Makes Init run once, so the first table passed in is kept and later calls are ignored.
        /// </summary>
        private bool _isInit;
        /// <summary>
        /// Holds the last value given to SetSuoPaiVisible and starts as true; the button itself is
        /// not read back.
        /// </summary>
        private bool _isSuoPaiBtnVisible = true;
        private UITableSuperGuanEgg _uiTable;

        public bool IsSuoPaiBtnVisible => _isSuoPaiBtnVisible;
        
        /// <summary>
        /// Set by UpdateData; the click handlers index these lists directly, with no empty or null
        /// check.
        /// </summary>
        private List<EggCardTongHuaShunGroup> _heiTongHuaShunGroups;
        private List<EggCardTongHuaShunGroup> _hongTongHuaShunGroups;
        /// <summary>
        /// Index of the next group to hand out. UpdateData resets it to 0, and each click advances
        /// it with wrap-around.
        /// </summary>
        private int _heiTongHuaShunTipIndex;
        private int _hongTongHuaShunTipIndex;
        
        public void Init(UITableSuperGuanEgg uiTable)
        {
            if (_isInit)
            {
                return;
            }

            _uiTable = uiTable;
            _heiBtn = transform.Find("Bg/hei_btn").gameObject;
            _hongBtn = transform.Find("Bg/hong_btn").gameObject;
            _suoPaiBtn = transform.Find("Bg/suo").gameObject;
            _jieSuoBtn = transform.Find("Bg/jiesuo").gameObject;
            
            var btnHei = _heiBtn.transform.GetComponent<UISoundButton>();
            btnHei.RemoveAllListeners();
            btnHei.AddListener(OnClickHei, true);
            
            var btnHong = _hongBtn.transform.GetComponent<UISoundButton>();
            btnHong.RemoveAllListeners();
            btnHong.AddListener(OnClickHong, true);
            
            var btnSuo = _suoPaiBtn.transform.GetComponent<UISoundButton>();
            btnSuo.RemoveAllListeners();
            btnSuo.AddListener(OnClickSuo, true);
            
            var btnJ = _jieSuoBtn.transform.GetComponent<UISoundButton>();
            btnJ.RemoveAllListeners();
            btnJ.AddListener(OnClickJiesuo, true);
            
            _isInit = true;
        }
        
        /// <summary>
        /// Color 2 fills the hong list and 3 fills the hei list; any other value is ignored. For
        /// example, UpdateData(3, two groups) stores the list, resets the hei index to 0 and shows
        /// the hei button, while an empty list hides it.
        /// </summary>
        public void UpdateData(int color, List<EggCardTongHuaShunGroup> data)
        {
            switch (color)
            {
                case 2:
                    _hongTongHuaShunGroups = data;
                    _hongTongHuaShunTipIndex = 0; 
                    SetBtnState(2, _hongTongHuaShunGroups.Count);
                    break;
                case 3:
                    _heiTongHuaShunGroups = data;
                    _heiTongHuaShunTipIndex = 0; 
                    SetBtnState(3, _heiTongHuaShunGroups.Count);
                    break;
            }
        }
        
        private void SetBtnState(int color, int count)
        {
            GetBtnByColor(color).SetActiveEx(count > 0);
        }
        
        /// <summary>
        /// Returns null for colors other than 2 and 3; SetBtnState is only reached with those two
        /// values.
        /// </summary>
        private GameObject GetBtnByColor(int color)
        {
            switch (color)
            {
                case 2: return _hongBtn;
                case 3: return _heiBtn;
            }
            return null; 
        }
        
        /// <summary>
        /// Passing true makes both lock buttons interactable and shows "icon"; passing false
        /// disables both and shows "icon_hui" in its place.
        /// </summary>
        public void SetSuoGray(bool isGray)
        {
            _suoPaiBtn.transform.GetComponent<UISoundButton>().interactable = isGray;
            _suoPaiBtn.transform.Find("icon_hui").gameObject.SetActiveEx(!isGray);
            _suoPaiBtn.transform.Find("icon").gameObject.SetActiveEx(isGray);
            _jieSuoBtn.transform.GetComponent<UISoundButton>().interactable = isGray;
        }
        /// <summary>
        /// Hides both color buttons; a later UpdateData with a non-empty list shows that color's
        /// button again.
        /// </summary>
        public void SetBtnColorGameWin()
        {
            _heiBtn.SetActiveEx(false);
            _hongBtn.SetActiveEx(false);
        }
        private void OnClickHei()
        {
            // Reads the current group before advancing. With three groups, successive clicks pick
            // 0, 1, 2, 0 and so on.
            var group = _heiTongHuaShunGroups[_heiTongHuaShunTipIndex];
            _heiTongHuaShunTipIndex++;
            _heiTongHuaShunTipIndex %= _heiTongHuaShunGroups.Count;
            
            _uiTable.HandleTongHuaSelect(group);
        }
        
        private void OnClickHong()
        {
            var group = _hongTongHuaShunGroups[_hongTongHuaShunTipIndex];
            _hongTongHuaShunTipIndex++;
            _hongTongHuaShunTipIndex %= _hongTongHuaShunGroups.Count;
            
            _uiTable.HandleTongHuaSelect(group);
        }

        public void SetSuoPaiVisible(bool isVisible)
        {
            // The suo and jiesuo buttons are shown in turn, never both.
            _isSuoPaiBtnVisible = isVisible;
            _suoPaiBtn.SetActiveEx(isVisible);
            _jieSuoBtn.SetActiveEx(!isVisible);
        }
      
        private void OnClickSuo()
        { 
            StartCoroutine(RefreshTipsData(true));
        }
        
        private IEnumerator RefreshTipsData(bool isSuo = false)
        {
            // Nothing happens while the manager's _isTuoGuan flag is set or the table reports
            // isSuoCanClick as false.
            if (DDZSuperGuanEggManager.Instance._isTuoGuan || !_uiTable.isSuoCanClick) yield break;
            if (isSuo)
            {
                _uiTable.HandleSuoPai();
            }
            else
            {
                _uiTable.HandleJiesuo(false);
            }
            
            // Tip data is rebuilt only after the lock or unlock step, and the table's tong hua tip
            // data is updated after that refresh has been yielded.
            yield return _uiTable.RefreshTipsData();
            _uiTable.UpdateTongHuaTipData();
           
        }
        
        private void OnClickJiesuo()
        {
            StartCoroutine(RefreshTipsData(false));
           
        }
    }
}
