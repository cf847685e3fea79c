/*
 * Drives the per-suit hint buttons and the lock, unlock and auto-sort buttons of a hand-sorting
 * panel, forwarding each click to the UITableGuanEgg passed to Init. Init must run first: it finds
 * the child buttons under "Bg" and binds their click handlers. UpdateData then stores one list of
 * EggCardTongHuaShunGroup per colour code 0 to 3 and shows that colour's button only when the list
 * has entries. Each click on a colour button hands the next group in its list to the table,
 * wrapping around to the start. The unlock and auto-sort clicks consult the DDZGuanEggManager
 * singleton's _isTuoGuan flag and do nothing while it is set.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using Cinemachine;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Holds references to the panel buttons plus one group list and one cursor per colour; all
    /// state is reached through Init, UpdateData and the click handlers.
    /// </summary>
    public class DDZGuanEggLiPai : MonoBehaviour
    {
        private GameObject _heiBtn;
        private GameObject _hongBtn;
        private GameObject _meiBtn;
        private GameObject _fangBtn;
        private GameObject _suoPaiBtn;
        private GameObject _jieSuoBtn;
        private GameObject _autoLiPaiBtn;
        private bool _isInit;
        private UITableGuanEgg _uiTable;

        /// <summary>
        /// One list per colour, replaced wholesale by UpdateData. Each click handler reads from the
        /// list of its own colour, so the lists stay independent.
        /// </summary>
        private List<EggCardTongHuaShunGroup> _heiTongHuaShunGroups;
        private List<EggCardTongHuaShunGroup> _hongTongHuaShunGroups;
        private List<EggCardTongHuaShunGroup> _meiTongHuaShunGroups;
        private List<EggCardTongHuaShunGroup> _fangTongHuaShunGroups;
        /// <summary>
        /// Each cursor is the position of the group the next click on that colour will hand out.
        /// UpdateData resets it to 0, and each click advances it modulo the list's count.
        /// </summary>
        private int _heiTongHuaShunTipIndex;
        private int _hongTongHuaShunTipIndex;
        private int _meiTongHuaShunTipIndex;
        private int _fangTongHuaShunTipIndex;
        /// <summary>
        /// Starts true, so the lock button is treated as shown until SetSuoPaiVisible says
        /// otherwise.
        /// </summary>
        private bool _isSuoPaiBtnVisible = true;

        public bool IsSuoPaiBtnVisible
        {
            get
            {
                return _isSuoPaiBtnVisible;
            }
            // Writes a debug log line before storing, so each change made through SetSuoPaiVisible
            // shows up in the log.
            set
            {
                GameCommon.ColorDebug($"tester say set IsSuoPaiBtnVisible: {value}");
                _isSuoPaiBtnVisible = value;
            }
        }

        /// <summary>
        /// Can run only once: later calls return at once and keep the table reference from the
        /// first call. The button paths are fixed children of "Bg", so renaming those objects
        /// breaks the lookups here.
        /// </summary>
        public void Init(UITableGuanEgg uiTable)
        {
            if (_isInit)
            {
                return;
            }
            
            _uiTable = uiTable;
            _heiBtn = transform.Find("Bg/hei_btn").gameObject;
            _hongBtn = transform.Find("Bg/hong_btn").gameObject;
            _meiBtn = transform.Find("Bg/mei_btn").gameObject;
            _fangBtn = transform.Find("Bg/fang_btn").gameObject;
            _suoPaiBtn = transform.Find("Bg/suo").gameObject;
            _jieSuoBtn = transform.Find("Bg/jiesuo").gameObject;
            _autoLiPaiBtn = transform.Find("Bg/autoLipai").gameObject;
            // Listeners are cleared before each handler is added, so a button never carries a
            // stale or doubled click handler from the prefab.
            UISoundButton btn = _heiBtn.transform.GetComponent<UISoundButton>();
            btn.RemoveAllListeners();
            btn.AddListener(OnClickHei);

            UISoundButton btn1 = _hongBtn.transform.GetComponent<UISoundButton>();
            btn1.RemoveAllListeners();
            btn1.AddListener(OnClickHong);

            UISoundButton btn2 = _meiBtn.transform.GetComponent<UISoundButton>();
            btn2.RemoveAllListeners();
            btn2.AddListener(OnClickMei);

            UISoundButton btn3 = _fangBtn.transform.GetComponent<UISoundButton>();
            btn3.RemoveAllListeners();
            btn3.AddListener(OnClickFang);

            UISoundButton btn4 = _suoPaiBtn.transform.GetComponent<UISoundButton>();
            btn4.RemoveAllListeners();
            btn4.AddListener(OnClickSuo);

            UISoundButton btn5 = _jieSuoBtn.transform.GetComponent<UISoundButton>();
            btn5.RemoveAllListeners();
            btn5.AddListener(OnClickJiesuo);

            UISoundButton btn6 = _autoLiPaiBtn.transform.GetComponent<UISoundButton>();
            btn6.RemoveAllListeners();
            btn6.AddListener(OnClickAutoLipai);
            _isInit = true;
        }

        /// <summary>
        /// The colour code picks which list, cursor and button are updated. For example,
        /// UpdateData(2, list of 3 groups) stores the list in _hongTongHuaShunGroups, resets its
        /// cursor to 0 and shows _hongBtn.
        /// </summary>
        public void UpdateData(int color, List<EggCardTongHuaShunGroup> data)
        {
            // A colour outside 0 to 3 matches no case, so it changes nothing, not even a button.
            switch (color)
            {
                case 0: // 方块
                {
                    _fangTongHuaShunGroups = data;
                    _fangTongHuaShunTipIndex = 0;
                    SetBtnState(color, _fangTongHuaShunGroups.Count);
                    break;
                }
                case 1: // 梅花
                {
                    _meiTongHuaShunGroups = data;
                    _meiTongHuaShunTipIndex = 0;
                    SetBtnState(color, _meiTongHuaShunGroups.Count);
                    break;
                }
                case 2: // 红桃
                {
                    _hongTongHuaShunGroups = data;
                    _hongTongHuaShunTipIndex = 0;
                    SetBtnState(color, _hongTongHuaShunGroups.Count);
                    break;
                }
                case 3: // 黑桃
                {
                    _heiTongHuaShunGroups = data;
                    _heiTongHuaShunTipIndex = 0;
                    SetBtnState(color, _heiTongHuaShunGroups.Count);
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the colour's button for a count of one or more and hides it for zero.
        /// </summary>
        private void SetBtnState(int color, int count)
        {
            GetBtnByColor(color).SetActiveEx(count > 0);
        }

        /// <summary>
        /// Uses the same 0 to 3 mapping as UpdateData; any other value yields null.
        /// </summary>
        private GameObject GetBtnByColor(int color)
        {
            switch (color)
            {
                case 0:
                {
                    return _fangBtn;
                }
                case 1:
                {
                    return _meiBtn;
                }
                case 2:
                {
                    return _hongBtn;
                }
                case 3:
                {
                    return _heiBtn;
                }
            }

            return null;
        }

        /// <summary>
        /// Hides all four colour buttons at once, while leaving the stored lists and cursors as
        /// they are.
        /// </summary>
        public void SetBtnColorGameWin()
        {
            _heiBtn.SetActiveEx(false);
            _hongBtn.SetActiveEx(false);
            _meiBtn.SetActiveEx(false);
            _fangBtn.SetActiveEx(false);
        }
        
        /// <summary>
        /// Reads the group at the cursor, then advances the cursor and wraps it. With 3 groups and
        /// a cursor of 2, the click sends group 2, and the cursor goes to 3 and then 3 % 3 = 0, so
        /// the next click starts over at group 0.
        /// </summary>
        private void OnClickHei()
        {
            EggCardTongHuaShunGroup group = _heiTongHuaShunGroups[_heiTongHuaShunTipIndex++];
            _heiTongHuaShunTipIndex %= _heiTongHuaShunGroups.Count;
            _uiTable.HandleTongHuaSelect(group);
        }

        /// <summary>
        /// Follows the same read, advance and wrap steps as OnClickHei, on the colour 2 list.
        /// </summary>
        private void OnClickHong()
        {
            EggCardTongHuaShunGroup group = _hongTongHuaShunGroups[_hongTongHuaShunTipIndex++];
            _hongTongHuaShunTipIndex %= _hongTongHuaShunGroups.Count;
            _uiTable.HandleTongHuaSelect(group);
        }

        /// <summary>
        /// Follows the same steps on the colour 1 list.
        /// </summary>
        private void OnClickMei()
        {
            EggCardTongHuaShunGroup group = _meiTongHuaShunGroups[_meiTongHuaShunTipIndex++];
            _meiTongHuaShunTipIndex %= _meiTongHuaShunGroups.Count;
            _uiTable.HandleTongHuaSelect(group);
        }

        /// <summary>
        /// Follows the same steps on the colour 0 list.
        /// </summary>
        private void OnClickFang()
        {
            EggCardTongHuaShunGroup group = _fangTongHuaShunGroups[_fangTongHuaShunTipIndex++];
            _fangTongHuaShunTipIndex %= _fangTongHuaShunGroups.Count;
            _uiTable.HandleTongHuaSelect(group);
        }

        /// <summary>
        /// The lock and unlock buttons are kept mutually exclusive: showing one hides the other.
        /// The property is set as well, so the visibility can be read back later.
        /// </summary>
        public void SetSuoPaiVisible(bool isVisible)
        {
            IsSuoPaiBtnVisible = isVisible;
            _suoPaiBtn.SetActiveEx(isVisible);
            _jieSuoBtn.SetActiveEx(!isVisible);
        }

        /// <summary>
        /// Unlike unlock and auto-sort, this click is forwarded even while _isTuoGuan is set.
        /// </summary>
        private void OnClickSuo()
        {
            _uiTable.HandleSuoPai();
        }
        
        /// <summary>
        /// Ignored while the manager's _isTuoGuan flag is true.
        /// </summary>
        private void OnClickJiesuo()
        {
            if (MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan)
            {
                return;
            }
            _uiTable.HandleJiesuo();
        }
        
        /// <summary>
        /// Ignored under the same _isTuoGuan condition as unlock.
        /// </summary>
        private void OnClickAutoLipai()
        {
            if (MonoSingleton<DDZGuanEggManager>.Instance._isTuoGuan)
            {
                return;
            }
            
            _uiTable.HandleAutoLipai();
        }
    }
}
