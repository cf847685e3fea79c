/*
 * Extends the settlement card so the player can mark it, raise it as selected and grey it out.
 * Selection moves the front panel up by a fixed offset, either with a short tween or at once. The
 * grey overlay is driven by two independent flags: one set by marking, and one by the can't-afford
 * event broadcast through EventCenter. While enabled, the card also listens for the pass event,
 * which lowers it again.
 */
using DG.Tweening;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 残局牌，可标记，可点击
    /// </summary>
    public class CardEndgameClickable : CardEndGameOrdinary
    {
        /// <summary>
        /// A selected card is raised 20 units on y. The offset is applied to the front panel's
        /// RectTransform, so the root object does not move.
        /// </summary>
        private Vector3 SELECTED_POS = new Vector3(0, 20, 0);
        private bool _selecting;
        private bool _selected;
        private bool _isShowCommonGray;
        private bool _isShowCantAffordGray;

        //设置标记中状态
        public void SetSelecting(bool selecting)
        {
            this._selecting = selecting;
            SetCardGray(selecting);
        }

        //是否选中中
        public bool IsSelecting()
        {
            return this._selecting;
        }


        //设置选中状态
        public void SetSelected(bool selected, bool ani = true)
        {
            // needAni is true only when the state actually changes. Setting the same state again
            // just snaps to the matching position.
            bool needAni = !(this._selected == selected);
            this._selected = selected;

            if (ani && needAni)
            {
                // DOKill stops any unfinished move. Snapping to the start point first means every
                // tween covers the full 20 units in 0.15 s, even if it interrupts one halfway.
                this._rectTrans.DOKill();
                if (selected)
                {
                    this._rectTrans.localPosition = Vector3.zero;
                    this._rectTrans.DOLocalMove(SELECTED_POS, 0.15f);
                }
                else
                {
                    this._rectTrans.localPosition = SELECTED_POS;
                    this._rectTrans.DOLocalMove(Vector3.zero, 0.15f);

                }
            }
            else
            {
                this._rectTrans.localPosition = selected ? SELECTED_POS : Vector3.zero;
            }
        }

        //是否选中
        public bool IsSelected()
        {
            return this._selected;
        }

        //设置牌背（灰色）
        public void SetCardGray(bool gray)
        {
            _isShowCommonGray = gray;
            SetGray();
        }

        private void SetGray()
        {
            // The overlay shows if either flag is set. The marking flag wins with opaque white.
            // Only when it is clear does the can't-afford flag give the half-alpha colour.
            bool active = _isShowCommonGray || _isShowCantAffordGray;
            UnityExtension.SetTransActive(_gray, active);
            if (active)
            {
                if (_isShowCommonGray)
                {
                    _grayImage.color = Color.white;
                }
                else if (_isShowCantAffordGray)
                {
                    _grayImage.color = _cantAffordGrayColor;
                }
            }
        }

        #region MonoBehaviour

        void OnEnable()
        {
            // Awake (and so Init) runs before OnEnable, so _gray already exists here. OnDisable
            // clears the flags without redrawing, so this SetGray call is what hides a leftover
            // overlay when the card is enabled again.
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            SetGray();
            EventCenter.Instance.Register(EcmdType.EndGame_Click_Pass, OnClickPassBtn);
            EventCenter.Instance.Register(EcmdType.EndGame_CantAfford_Btn_Show_Chang, OnCantAffordBtnShowChange);
        }

        void OnDisable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            EventCenter.Instance.Unregister(EcmdType.EndGame_Click_Pass, OnClickPassBtn);
            EventCenter.Instance.Unregister(EcmdType.EndGame_CantAfford_Btn_Show_Chang, OnCantAffordBtnShowChange);
        }

        #endregion
        
        void OnClickPassBtn()
        {
            SetSelected(false);
        }

        void OnCantAffordBtnShowChange(int show)
        {
            // Only the value 1 turns the can't-afford grey on. Any other value clears it.
            _isShowCantAffordGray = show == 1;
            SetGray();
        }
    }
}
