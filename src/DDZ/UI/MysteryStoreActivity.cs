/*
 * Shows a mystery-shop activity card with a bonus percentage, a countdown, and a background whose
 * art and text style depend on the isZhounian flag. Awake binds four components from
 * UIRuntimeComponents in order, builds one reusable one-second wait, and attaches every listed
 * MButton to OnButtonClick. SetView(object) starts a countdown coroutine from the result's
 * leftSeconds and fills in the bonus and styling. Clicking the background sends the shop request,
 * sets enterType to 1, logs an analytics event and closes the bulletin activity window. OnDestroy
 * removes the listeners and stops the stored countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Coffee.UIExtensions;
using EvmeTia;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class MysteryStoreActivity : DDZMonoBehaviour
    {
        public Text m_multiTxt_Text;
        public Text m_leftTime_Text;
        public Image bg;

        /// <summary>
        /// Colour channels are written as 0 to 255 values divided by 255 because Color takes 0 to
        /// 1; for example, 194/255 is about 0.76.
        /// </summary>
        private Color normalColor = new Color(194.0f/255.0f,34.0f/255.0f,8.0f/255.0f);
        private Color zhounianColor = new Color(114.0f/255.0f,4.0f/255.0f,238.0f/255.0f);
        public UIShadow m_leftTime_UIShadow;
        
        #region EventCodec
        
        private enum MButtonEventID
        {
            img_bg = 1,
        }
        
        #endregion
        
        #region UI Methods

        public void InitUi()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            // The four CurrentObject reads after Reset are assigned in sequence, so this order
            // must match the order the component stores them.
            components.Reset();
            m_multiTxt_Text = components.CurrentObject() as Text;
            m_leftTime_Text = components.CurrentObject() as Text;
            bg = components.CurrentObject() as Image;
            m_leftTime_UIShadow = components.CurrentObject() as UIShadow;
        }
        #region EventMethods
        
        private void RegisterButton()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener removes from this same list, which keeps
            // the remaining lower indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var button = ButtonList[i];
                RemoveButtonListener(button);
            }
            
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
            
                // Removing first stops a repeated registration from adding a second call to
                // OnButtonClick.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        
        private void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int) MButtonEventID.img_bg:
                    MonoSingleton<MysteryShopInfoMgr>.Instance.SendMsg();
                    MonoSingleton<MysteryShopInfoMgr>.Instance.enterType = 1;
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "shenmi_btn", "card1" , "qianwang");
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>();
                    break;
                default:
                    break;
            }
        }
        
        #endregion

        #endregion


        private List<MButton> ButtonList = new List<MButton>();

        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        protected void OnDestroy()
        {
            UnRegisterButton();
            if (_tCoroutine != null)
            {
                StopCoroutine(_tCoroutine);
            }
        }
        
        WaitForSeconds _forSeconds;
        private void InitView()
        {
            // Created once and reused at every step of CountDownFunction, rather than allocating a
            // new wait each second.
            _forSeconds = new WaitForSeconds(1f);
        }
        
        Coroutine _tCoroutine;
        public void SetView(object packageResult)
        {
            // The countdown starts before the type check; CountDownFunction repeats the cast and
            // ends at once for any other message type.
            _tCoroutine = StartCoroutine(CountDownFunction(packageResult));
            var result = packageResult as ActivityMysteryStoreResult;
            if (result != null)
            {
                // bonus is a fraction: 0.5 shows as 50%.
                m_multiTxt_Text.text = $"{result.result.bonus*100}%";
                // A value of 1 loads the alternate art, turns the shadow off and uses the purple
                // text colour; any other value loads the normal art, keeps the shadow and uses the
                // red colour.
                if (result.result.isZhounian == 1)
                {
                    GameCommon.LoadImage(bg,
                        "UI/Atlas/activity/MysteryShop/img_magicshop_activity_zhounian.png");
                    m_leftTime_UIShadow.enabled = false;
                    m_leftTime_Text.color = zhounianColor;
                }
                else
                {
                    GameCommon.LoadImage(bg,
                        "UI/Atlas/activity/MysteryShop/img_magicshop_activity.png");
                    m_leftTime_UIShadow.enabled = true;
                    m_leftTime_Text.color = normalColor;
                }
            }
        }
        IEnumerator CountDownFunction(object packageResult)
        {
            var result = packageResult as ActivityMysteryStoreResult;
            if (result != null)
            {
                int seconds = result.result.leftSeconds;
                // Ticks once per second, including a final display at zero, and ends when seconds
                // drops below 0.
                while (seconds >= 0)
                {
                    if (seconds < 86400)
                    {
                        // Under one day the time shows as h:mm:ss through TimeSpan. For example,
                        // 3725 gives hour 1, minute (3725-3600)/60 = 2 and second 125 % 60 = 5, so
                        // it shows 01:02:05.
                        int hour = seconds / (60 * 60);
                        int minute = (seconds - hour * 3600) / (60);
                        int second = (seconds - hour * 3600) % (60);
                        var ts = new System.TimeSpan(hour,minute,second);
                        m_leftTime_Text.text = $"剩余时间：{ts}";
                    }
                    else
                    {
                        // At a day or more it shows days and hours once and ends the coroutine, so
                        // the text is not refreshed again. For example, 90000 gives day 1 and hour
                        // (90000-86400)/3600 = 1, shown as 1天1时.
                        int day = seconds / 86400;
                        int hour = (seconds -day * 86400)/3600;
                        m_leftTime_Text.text = $"剩余时间：{day}天{hour}时";
                        yield break;
                    }
                    yield return _forSeconds;
                    seconds--;
                }
            }
        }
    }
}
