/*
 * Runs the phone-binding form: a phone field, a code field, a get-code button and a bind button,
 * each found by child path. Init records the window name used in analytics, caches the components
 * once and hooks up the listeners. Input is checked locally by length before any request goes to
 * BindPhoneMgr, which also owns the resend countdown. OnEnable registers this node's tick and
 * finish callbacks with it and restores a countdown that is already running; OnDisable removes
 * them. Server-side errors arrive through OnBindPhoneTipError and are shown inline.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QFramework;
using DDZ;

namespace DDZ
{
	public class UIBindNode : MonoBehaviour
	{
		private Button _codeBtn;
        private Button _bindBtn;

        private UIInputField _phoneInput;
        private UIInputField _codeInput;

        private GameObject _tipErrorObj;
        private Text _tipErrorText;

        private GameObject _timeObj;
        private Text _timeText;

        private bool _canClickCode = true;

        private string _phone;
        private string _code;

        private string _curWin;

        private GameObject _grayBtn;
        private GameObject _bindGrayBtn;

		/// <summary>
		/// This flag lets InitComponent be called more than once safely, because OnEnable may call
		/// it before Init does.
		/// </summary>
		private bool _isInitComponent;

		/// <summary>
		/// curWin tags every analytics call made by this node.
		/// </summary>
		public void Init(string curWin)
        {
            _curWin = curWin;
            InitComponent();
            AddUIListener();
            MonoSingleton<GAHelper>.Instance.GABindPhoneShow(_curWin);
        }

		private void InitComponent()
		{
			if(_isInitComponent)
			{
				return;
			}
			Transform transform = this.transform;
            _codeBtn = transform.Find("input/code/submit").GetComponent<Button>();
            _bindBtn = transform.Find("bind_btn").GetComponent<Button>();

            _phoneInput = transform.Find("input/phone/InputField").GetComponent<UIInputField>();
            _codeInput = transform.Find("input/code/InputField").GetComponent<UIInputField>();
            // The code field is limited to 6 characters, the longest length CheckCode accepts.
            if(_codeInput.characterLimit != 6)
            {
                _codeInput.characterLimit = 6;
            }

            _tipErrorObj = transform.Find("tip/tip_code_error").gameObject;
            _tipErrorText = transform.Find("tip/tip_code_error/Text").GetComponent<Text>();

            _timeObj = transform.Find("input/code/time").gameObject; 
            _timeText = transform.Find("input/code/time/Text").GetComponent<Text>();
            _grayBtn = transform.Find("input/code/gray_btn").gameObject;

            _bindGrayBtn = transform.Find("bind_gray_btn").gameObject;

			_isInitComponent = true;
		}

        private void AddUIListener()
        {
            _codeBtn.onClick.AddListener(OnClickCodeBtn);
            _bindBtn.onClick.AddListener(OnClickBindBtn);

            _phoneInput.OnClickCall = ()=>{MonoSingleton<GAHelper>.Instance.GABindPhoneClick(_curWin, "phone_input");};
            _codeInput.OnClickCall = ()=>{MonoSingleton<GAHelper>.Instance.GABindPhoneClick(_curWin, "code_input");};

            _phoneInput.onValueChanged.AddListener(OnPhoneValueChange);
            _codeInput.onValueChanged.AddListener(OnCodeValueChange);
            
        }

        /// <summary>
        /// While a countdown runs, only a wait tip is shown. Otherwise an invalid phone shows a
        /// format tip and a valid one requests a code; the click is logged either way. The
        /// countdown starts only when BindPhoneMgr calls TimeUpdate.
        /// </summary>
        private void OnClickCodeBtn()
        {
            if (_canClickCode)
			{
				_phone = _phoneInput.text;
				if (!CheckPhone(_phone))
				{
					ShowTip("电话号格式不对");
				}
				else
				{
					MonoSingleton<BindPhoneMgr>.Instance.SendReqGetCode(_phone);
				}
				MonoSingleton<GAHelper>.Instance.GABindPhoneClick(_curWin, "code_btn");
				return;
			}
			ShowTip("验证码已发送，请稍候再请求。");
        }

		private void ShowTip(string des)
		{
			EventCenter.Instance.SendEvent(EventId.ShowTips, des);
		}

		/// <summary>
		/// This method and Timefinish swap between the countdown label and the code button, and set
		/// _canClickCode, which gates OnClickCodeBtn.
		/// </summary>
		private void StartCodeTimer()
		{
			_timeObj.SetActive(true);
			_codeBtn.gameObject.SetActive(false);
			_canClickCode = false;
		}
		private void Timefinish()
		{
			_timeObj.SetActive(false);
			_codeBtn.gameObject.SetActive(true);
			_canClickCode = true;
		}

        /// <summary>
        /// Tick callback from BindPhoneMgr. The first tick switches to countdown mode, and each
        /// tick writes the seconds left; for example, 59 shows "59秒".
        /// </summary>
        private void TimeUpdate(int second)
		{
			if(_canClickCode)
			{
				StartCodeTimer();
			}
			_timeText.text = second + "秒";
		}

        /// <summary>
        /// The code is checked before the phone, so when both are wrong only the code tip shows.
        /// The click is logged in every case.
        /// </summary>
        private void OnClickBindBtn()
        {
			_code = _codeInput.text;
            _phone = _phoneInput.text;

			if (!CheckCode(_code))
			{
				ShowTip("验证码格式错误"); 
			}
			else if (!CheckPhone(_phone))
			{
				ShowTip("手机号格式错误"); 
			}
			else
			{
				MonoSingleton<BindPhoneMgr>.Instance.SendReqBindPhone(_phone, _code);
			}

            MonoSingleton<GAHelper>.Instance.GABindPhoneClick(_curWin, "bind_btn");
        }

		private void ShowTipError(string msg)
		{
			if(!_tipErrorObj.activeSelf)
			{
				_tipErrorObj.SetActive(true); 
			}
			_tipErrorText.text = msg;
		}

		/// <summary>
		/// Only the length is checked: exactly 11 characters, whatever they are.
		/// </summary>
		private bool CheckPhone(string phone)
		{
			return !string.IsNullOrEmpty(phone) && phone.Length == 11;
		}

        private bool CheckCode(string code)
		{
			// Accepts 4 or 6 characters, such as "1234" or "123456", but not 5.
			return !string.IsNullOrEmpty(code) && (code.Length == 6 || code.Length == 4);
		}

		/// <summary>
		/// OnEnable runs before Init when the component is added. InitComponent may therefore be
		/// needed here to restore a countdown that BindPhoneMgr is already running.
		/// </summary>
		private void OnEnable()
		{
			MonoSingleton<BindPhoneMgr>.Instance.AddTimer(Timefinish, TimeUpdate);
			if(MonoSingleton<BindPhoneMgr>.Instance._isInTimer)
			{
				if(_timeText == null)
				{
					InitComponent();
				}
				_timeText.text = MonoSingleton<BindPhoneMgr>.Instance._curSecond + "秒";
				StartCodeTimer();
			}
			EventCenter.Instance.Register(EventId.OnBindPhoneTipError, ShowTipError);
		}
		private void OnDisable()
		{
			MonoSingleton<BindPhoneMgr>.Instance.ClearTimer(Timefinish, TimeUpdate);
			EventCenter.Instance.Unregister(EventId.OnBindPhoneTipError, ShowTipError);
		}

        /// <summary>
        /// At length 11 the working code button shows and its gray version hides; any other length
        /// reverses this.
        /// </summary>
        private void OnPhoneValueChange(string str)
        {
            _grayBtn.SetActive(str.Length != 11);
            _codeBtn.gameObject.SetActive(str.Length == 11);
        }

        /// <summary>
        /// The bind button works from 4 characters up, matching the shortest code CheckCode
        /// accepts.
        /// </summary>
        private void OnCodeValueChange(string str)
        {
            _bindGrayBtn.SetActive(str.Length < 4);
            _bindBtn.gameObject.SetActive(str.Length >= 4);
        }
	}
}
