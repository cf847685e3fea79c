/*
 * Drives a hint panel on a card table: it finds four child buttons, wires each to a handler and
 * keeps one list of EggCardTongHuaShunGroup per suit (heart and spade). Each suit button is shown
 * only while its list is non-empty, and each click hands the next stored group to the table,
 * cycling through the list. The suo and jiesuo buttons start one shared coroutine that asks the
 * table to handle the action, waits for its tips refresh and then calls UpdateTongHuaTipData. Init
 * must run before any other member, because it fills every button field and the table reference.
 */
namespace DDZ
{
    using DDZ.UI;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuideDDZSuperGuanEggLiPai : MonoBehaviour
    {
        public bool IsSuoPaiBtnVisible => _isSuoPaiBtnVisible;

        private GameObject _heiBtn;
        private GameObject _hongBtn;
        private GameObject _suoPaiBtn;
        private GameObject _jieSuoBtn;
        private bool _isInit;
        private bool _isSuoPaiBtnVisible = true;
        private GuideUITableSuperGuanEgg _uiTable;
        private List<EggCardTongHuaShunGroup> _heiTongHuaShunGroups;
        private List<EggCardTongHuaShunGroup> _hongTongHuaShunGroups;
        private int _heiTongHuaShunTipIndex;
        private int _hongTongHuaShunTipIndex;

        public void Init(GuideUITableSuperGuanEgg uiTable)
        {
            // Repeat calls return here, so listeners are never added twice and the first table
            // reference is kept.
            if (_isInit) return;
            _uiTable = uiTable;
            _heiBtn = transform.Find("Bg/hei_btn").gameObject;
            _hongBtn = transform.Find("Bg/hong_btn").gameObject;
            _suoPaiBtn = transform.Find("Bg/suo").gameObject;
            _jieSuoBtn = transform.Find("Bg/jiesuo").gameObject;

            var heiBtn = _heiBtn.transform.GetComponent<UISoundButton>();
            // Clearing first leaves each button with only this class's handler, whatever was
            // attached before.
            heiBtn.RemoveAllListeners();
            heiBtn.AddListener(OnClickHei, true, true);

            var hongBtn = _hongBtn.transform.GetComponent<UISoundButton>();
            hongBtn.RemoveAllListeners();
            hongBtn.AddListener(OnClickHong, true, true);

            var suoBtn = _suoPaiBtn.transform.GetComponent<UISoundButton>();
            suoBtn.RemoveAllListeners();
            suoBtn.AddListener(OnClickSuo, true, true);

            var jiesuoBtn = _jieSuoBtn.transform.GetComponent<UISoundButton>();
            jiesuoBtn.RemoveAllListeners();
            jiesuoBtn.AddListener(OnClickJiesuo, true, true);

            _isInit = true;
        }

        /// <summary>
        /// Only UpdateData calls this, and only with heart or spade.
        /// </summary>
        private void SetBtnState(int color, int count)
        {
            var go = GetBtnByColor(color);
            go.SetActiveEx(count > 0);
        }

        /// <summary>
        /// Heart maps to _hongBtn and spade to _heiBtn; any other suit yields null.
        /// </summary>
        private GameObject GetBtnByColor(int color)
        {
            switch (color)
            {
                case (int)CardSuit.Suit_HEART:
                    return _hongBtn;
                case (int)CardSuit.Suit_SPADE:
                    return _heiBtn;
            }

            return null;
        }

        public void SetSuoGray(bool isGray)
        {
            // The suo and jiesuo buttons always share one interactable state.
            _suoPaiBtn.transform.GetComponent<UISoundButton>().interactable = !isGray;
            _jieSuoBtn.transform.GetComponent<UISoundButton>().interactable = !isGray;
        }

        /// <summary>
        /// Replacing a suit's list resets its tip index to 0, so the next click starts from the
        /// first group; data must not be null because its Count is read, and other suits are
        /// ignored.
        /// </summary>
        public void UpdateData(int color, List<EggCardTongHuaShunGroup> data)
        {
            switch (color)
            {
                case (int)CardSuit.Suit_HEART:
                {
                    _hongTongHuaShunGroups = data;
                    _hongTongHuaShunTipIndex = 0;
                    SetBtnState(color, _hongTongHuaShunGroups.Count);
                    break;
                }
                case (int)CardSuit.Suit_SPADE:
                {
                    _heiTongHuaShunGroups = data;
                    _heiTongHuaShunTipIndex = 0;
                    SetBtnState(color, _heiTongHuaShunGroups.Count);
                    break;
                }
            }
        }

        /// <summary>
        /// Hides both suit buttons whatever groups are stored.
        /// </summary>
        public void SetBtnColorGameWin()
        {
            GameObjectEx.SetActiveEx(_heiBtn, false);
            GameObjectEx.SetActiveEx(_hongBtn, false);
        }

        private void OnClickHei()
        {
            // The button shows only when the list is non-empty. The modulo wraps the index: with 3
            // groups, clicks pick 0, 1, 2, then 0 again.
            var data = _heiTongHuaShunGroups[_heiTongHuaShunTipIndex];
            _heiTongHuaShunTipIndex++;
            _heiTongHuaShunTipIndex %= _heiTongHuaShunGroups.Count;
            _uiTable.HandleTongHuaSelect(data);
        }

        private void OnClickHong()
        {
            var data = _hongTongHuaShunGroups[_hongTongHuaShunTipIndex];
            _hongTongHuaShunTipIndex++;
            _hongTongHuaShunTipIndex %= _hongTongHuaShunGroups.Count;
            _uiTable.HandleTongHuaSelect(data);
        }

        public void SetSuoPaiVisible(bool isVisible)
        {
            // Exactly one of suo and jiesuo is visible at a time, and IsSuoPaiBtnVisible reports
            // which.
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
            // Nothing happens while _isTuoGuan is set or the table reports isSuoCanClick false.
            if (MonoSingleton<DDZSuperGuanEggManager>.Instance._isTuoGuan || !_uiTable.isSuoCanClick)
            {
                yield break;
            }

            if (isSuo)
                _uiTable.HandleSuoPai();
            else
                _uiTable.HandleJiesuo(false);
            // UpdateTongHuaTipData runs only after the table's refresh coroutine has finished.
            yield return _uiTable.RefreshTipsData();
            _uiTable.UpdateTongHuaTipData();
        }

        private void OnClickJiesuo()
        {
            // The default isSuo of false takes the HandleJiesuo(false) branch.
            StartCoroutine(RefreshTipsData());
        }
    }
}
