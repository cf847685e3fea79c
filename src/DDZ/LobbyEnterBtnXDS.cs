/*
 * Entry button that shows a size-graded tip. Its click override has an empty body, so clicking
 * runs neither base handling nor any navigation. InitUI caches the three tips that Show chooses
 * from.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnXDS : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;
        }
        
        protected override void OnClickBtn()
        {
        }
        
        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);

            // Uses the same thresholds: _index of 1 or less shows tip_l, 2 or 3 shows tip_m, and 4
            // or more shows tip_s, so _index 5 gives tip_s.
            if (_index <= 1)
            {
                _tipL.SetActive(true);
            }
            else if (_index <= 3)
            {
                _tipM.SetActive(true);
            }
            else
            {
                _tipS.SetActive(true);
            }
        }
    }
}
