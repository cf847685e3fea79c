/*
 * A lobby entry button that caches its balance and countdown labels in Awake and sends a tracking
 * event when clicked. RefreshUI and Update contain no statements, so nothing here writes to the
 * cached labels.
 */
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UILobbyNewbieCom : MonoBehaviour
    {
        /// <summary>
        /// 用户余额
        /// </summary>
        private Text _userChipTxt;

        /// <summary>
        /// 倒计时
        /// </summary>
        private Text _leftTimeTxt;
        
        /// <summary>
        /// 红包赛入口
        /// </summary>
        private Button _redTaskBtn;

        void Awake()
        {
            // Calling Init from Awake sets the fields before any other call can reach them.
            Init();
        }

        public void Init()
        {
            _userChipTxt = this.transform.Find("IconPopup/Popup/chipTxt").GetComponent<Text>();
            _leftTimeTxt = this.transform.Find("IconLv3/time").GetComponent<Text>();
            _redTaskBtn = this.transform.GetComponent<Button>();
            // Listeners are cleared first, so calling Init again does not add a second tracking
            // handler.
            _redTaskBtn.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(this._redTaskBtn, this.RedBagTaskBtnOnclickFunc, true);
        }
        
        private void RedBagTaskBtnOnclickFunc(Button btn)
        {
            // A click only records the analytics event; it opens nothing.
            MonoSingleton<GAManager>.Instance.track("ClickRedEnvelopeTaskIcon");
        }
        public void RefreshUI()
        {
            
            
        }
        
        void Update()
        {
            
        }
    }
}
