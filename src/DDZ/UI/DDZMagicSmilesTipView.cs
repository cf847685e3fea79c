/*
 * A confirmation dialog for buying a magic expression. SetShow writes the prompt and stores the
 * type, cost and times. Yes closes the dialog, saves any change to the "don't show again" toggle,
 * and sends the expression with the stored values. SetShow needs initView to have run, because
 * _tip is assigned there.
 */
using QFramework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZMagicSmilesTipView : UIAniBaseView
    {
        public override void initView()
        {
            _btnYes = transform.Find("ContentRoot/btn_yes").GetComponent<Button>();
            _btnClose = transform.Find("ContentRoot/UIWindowSmall/ContentRoot/btn_x").GetComponent<Button>();
            _tip = transform.Find("ContentRoot/UIWindowSmall/ContentRoot/NoticeInfo").GetComponent<Text>();
            _toggle=transform.Find("ContentRoot/Toggle").GetComponent<Toggle>();

            AddButtonsEventListener();
        }

        private Button _btnYes;
        private Button _btnClose;
        private Toggle _toggle;
        private Text _tip;

        private string _type;
        private int _cost;
        private int _times;

        public void SetShow(string type,int cost, int times, string showName)
        {
            _tip.text = $"是否花费<color=red>{cost}</color>星豆购买并使用<color=red>{showName}</color>？";
            _type = type;
            _cost = cost;
            _times = times;
        }

        private void AddButtonsEventListener()
        {
            _btnYes.onClick.AddListener(OnClickYesBtn);
            _btnClose.onClick.AddListener(OnClickCloseBtn);
        }
        private void OnClickCloseBtn()
        {
            DDZUIMgr.Instance.CloseWindow<DDZMagicSmilesTipView>();
        }
        private void OnClickYesBtn()
        {

            DDZUIMgr.Instance.CloseWindow<DDZMagicSmilesTipView>();

            var isCheck = _toggle.isOn;
            // ShowTipWindow is the inverse of the toggle, so equal values mean the choice changed.
            // For example, ShowTipWindow true with the toggle checked becomes false and saves 1.
            // An unchecked toggle with ShowTipWindow true writes nothing.
            if (MagicSmilesMgr.Instance.ShowTipWindow == isCheck)
            {
                MagicSmilesMgr.Instance.ShowTipWindow = !isCheck;

                PlayerPrefs.SetInt("SHOW_MAGIC_SMILES_TIP_WINDOW", isCheck ? 1 : 0);
                PlayerPrefs.Save();
            }

            

            // The stored fields remain readable after the window closes, so the send uses the
            // values from SetShow.
            PersonalInfoMgr.Instance.SendSmilies(_type, _cost, _times);
        }
    }

}
