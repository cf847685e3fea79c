/*
 * Wraps one row of the heart window: a description text and a button that has common and gray
 * looks. Init finds the children by path. SetShow and RegisterButton both call it first, so either
 * one can run before the other.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuGetHeartNode : MonoBehaviour
    {
        private Text _desText;
        private Text _btnText;
        private Button _btn;
        private GameObject _btnCommon;
        private GameObject _btnGray;
        private bool _isInit = false;
        public void Init()
        {
            if (_isInit) { return; }
           
            _desText = transform.Find("word").GetComponent<Text>();
            _btnText = transform.Find("btn_start/Text").GetComponent<Text>();
            _btn = transform.Find("btn_start").GetComponent<Button>();
            _btnCommon = transform.Find("btn_start/common").gameObject; ;
            _btnGray = transform.Find("btn_start/gray").gameObject; 
        }

        public void SetShow(string des = "",string btnDes = "",bool isGray = false)
        {
            Init();
            // Empty arguments leave the current text unchanged, so callers can change only the
            // gray state.
            if (!string.IsNullOrEmpty(des))
            {
                _desText.text = des;
            }
            if (!string.IsNullOrEmpty(btnDes))
            {
                _btnText.text = btnDes;
            }
            // Gray only swaps the two visuals and the button stays clickable, so click handlers
            // must check availability themselves.
            _btnCommon.SetActive(!isGray);
            _btnGray.SetActive(isGray);
        }

        public void RegisterButton(UnityAction action)
        {
            Init();
            // Clearing first keeps a single action on the row when registration is repeated.
            _btn.onClick.RemoveAllListeners();
            _btn.onClick.AddListener(action);
        }
    }
}
