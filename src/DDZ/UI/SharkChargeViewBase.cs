/*
 * Runs a shake-to-open gift window: enabling it registers three event listeners, shows the content
 * root with the looping idle animation, arms accelerometer polling and fills the remaining-count
 * text. A shake or a button tap starts a channel-specific shake animation and, 1.8 seconds later,
 * asks SharkChargeMgr for window info. When UI_SHARK_UI_MSG_BACK is raised, the opening animation
 * plays and the gift window opens 0.3 seconds later. _isInAni blocks a second trigger while the
 * shake animation runs, and _needCheckShark stops the sensor from firing again after the first
 * trigger. Closing picks the concrete window type to close from the channel and privilege flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace DDZ.UI {
    public class SharkChargeViewBase : UIAniBaseView {
        
        /// <summary>
        /// Per-axis threshold in g, as Input.acceleration reports it; only readings above +2 count,
        /// so x = -2.5 does not trigger.
        /// </summary>
        private const float Strength = 2f;
        
        SkeletonGraphic _ske;

        private Button _btnClose;
        private Button _btnShark;
        private Text _timesText;
        private RectTransform _rectText;
        /// <summary>
        /// 是否检测手机震动
        /// </summary>
        private bool _needCheckShark = false;

        /// <summary>
        /// Set while the shake animation is playing so that neither a tap nor the sensor starts it
        /// again; OnEnable and OnShowCirCle clear it.
        /// </summary>
        private bool _isInAni = false;

        /// <summary>
        /// Sends the scene-name change before base init, then caches children by fixed paths; if a
        /// path is missing, the GetComponent call on the null Find result throws. Listeners are
        /// added on each call.
        /// </summary>
        public override void initView() {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_yaoyiyao");
            base.initView();
            _btnClose = transform.Find("ContentRoot/btn_x").GetComponent<Button>();
            _ske = transform.Find("ContentRoot/spine").GetComponent<SkeletonGraphic>();
            _rectText = transform.Find("ContentRoot/spine/texts").GetComponent<RectTransform>();
            _btnShark = transform.Find("ContentRoot/spine/btn_click").GetComponent<Button>();
            _timesText = transform.Find("ContentRoot/spine/texts/count").GetComponent<Text>();
            _btnShark.onClick.AddListener(OnClickBtn);
            _btnClose.onClick.AddListener(OnClickCloseBtn);
        }

        /// <summary>
        /// Registers listeners before OnShowCirCle so the idle animation and the flags are reset on
        /// every show, and only then re-arms the sensor.
        /// </summary>
        private void OnEnable() {
            RegisterListener();
            OnShowCirCle();
            _needCheckShark = true;
            _isInAni = false;
            _timesText.text = MonoSingleton<SharkChargeMgr>.Instance.SharkCountString;
            // Rebuilds the layout around the count text now, so it fits the new string in this
            // frame rather than after the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_rectText);
            // Reads viewInfo.product for discount and price, so the manager's viewInfo must be
            // filled before the window is enabled.
            MonoSingleton<GAHelper>.Instance.GAShakeChargeWindowShow("shake_window", MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(), MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount, MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product.discount, MonoSingleton<SharkChargeMgr>.Instance.viewInfo.product.price);
        }

        /// <summary>
        /// Restores the scene name to "hall" and drops the listeners so that events raised while
        /// hidden do not reach this view.
        /// </summary>
        private void OnDisable() {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            UnregisterListener();
            _needCheckShark = false;
        }

        /// <summary>
        /// Must stay paired with UnregisterListener, event for event and handler for handler.
        /// </summary>
        private void RegisterListener() {
            EventCenter.Instance.Register(UIEventType.UI_SHARK_UI_MSG_BACK, OnSharkUIMsgBack);//摇一摇礼包 后台返回更新UI数据
            EventCenter.Instance.Register(UIEventType.UI_SHARK_CHARGE_HIDE_CIRCLE, OnHideCirCle);
            EventCenter.Instance.Register(UIEventType.UI_SHARK_CHARGE_SHOW_CIRCLE, OnShowCirCle);
        }

        private void UnregisterListener() {
            EventCenter.Instance.Unregister(UIEventType.UI_SHARK_UI_MSG_BACK, OnSharkUIMsgBack);//摇一摇礼包 后台返回更新UI数据
            EventCenter.Instance.Unregister(UIEventType.UI_SHARK_CHARGE_HIDE_CIRCLE, OnHideCirCle);
            EventCenter.Instance.Unregister(UIEventType.UI_SHARK_CHARGE_SHOW_CIRCLE, OnShowCirCle);
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        private void OnHideCirCle() {
            // Only the child root is deactivated; this component stays enabled, so Update keeps
            // running.
            transform.Find("ContentRoot").gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示
        /// </summary>
        private void OnShowCirCle() {
            // Logs and rethrows, so the exception still reaches whoever raised the show event.
            try {
                transform.Find("ContentRoot").gameObject.SetActive(true);
                // Looping idle animation on track 0 replaces any running shake animation;
                // _needCheckShark is not re-armed here, so after a shake only the button can
                // trigger again.
                _ske.AnimationState.SetAnimation(0, "daiji", true);
                _isInAni = false;
            } catch (System.Exception e) {
                QDebug.LogError(e.ToString());
                throw;
            }
        }

        private void OnSharkUIMsgBack() {
            // Non-looping open animation on track 0; the 0.3 s delay lets it play before the gift
            // window covers it.
            _ske.AnimationState.SetAnimation(0, "dakai", false);
            // 延时打开界面
            GameCommon.DelayExecute(0.3f, obj => {
                OpenGiftWindow();
            });
        }

        /// <summary>
        /// 摇一摇礼包 可以摇奖励时调用
        /// </summary>
        private void PlaySharkAni() {
            // Left true until OnShowCirCle or OnEnable clears it.
            _isInAni = true;
            // 达到的摇动次数之后 抖音渠道的动效和其他渠道不同
            string aniName = "douyidou";
            // The "DOUYINZB" channel keeps "douyidou"; every other channel uses "yaoyiyao".
            if (!Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel("DOUYINZB")) {
                aniName = "yaoyiyao";
            }
            _ske.AnimationState.SetAnimation(0, aniName, true);
            //播放音效
            SoundMgr.Instance.PlayVoice("shake_charge");
            // After 1.8 s the window info is requested; the UI moves on only when
            // UI_SHARK_UI_MSG_BACK is raised, which OnSharkUIMsgBack handles.
            GameCommon.DelayExecute(1.8f, (obj) => {
                MonoSingleton<SharkChargeMgr>.Instance.SendMsgForWindowInfo();
                SoundMgr.Instance.PlayVoice("common_reward_interface");
            });
        }

        /// 打开摇一摇礼包界面
        private void OpenGiftWindow() {
            MonoSingleton<SharkChargeMgr>.Instance.OpenGiftWindow();
        }

        private void OnClickBtn() {
            // Logged before the _isInAni guard, so taps during the animation are still counted.
            MonoSingleton<GAHelper>.Instance.GAShakeChargeBtnClick("shake", MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(),
                MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount);

            if (_isInAni) {
                return;
            }
            // Disarms the sensor so a shake after the tap cannot restart the sequence.
            _needCheckShark = false;
            QDebug.Log($"[dyd charge]摇一摇礼包 点击按钮！！！！");
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            PlaySharkAni();
        }

        private void OnClickCloseBtn() {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            // The window to close depends on channel and IsPrivilege; for example, a non-Douyin
            // channel with IsPrivilege false closes SharkChargeViewCommon.
            if (Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel("DOUYINZB")) {
                if (MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege) {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeDyVipView>(true);
                }
                else {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeViewDy>(true);
                }
            }
            else {
                if (MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege) {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeCommonVipView>(true);
                }
                else {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<SharkChargeViewCommon>(true);
                }
            }
            // The close analytics event is sent after the close call.
            MonoSingleton<GAHelper>.Instance.GAShakeChargeBtnClick("shake_close", MonoSingleton<SharkChargeMgr>.Instance.GetCurSceneStrForGA(),
                MonoSingleton<SharkChargeMgr>.Instance.LeftSharkCount);
        }

        /// <summary>
        /// 检测到用户摇一摇手机响应
        /// </summary>
        private void OnShark() {
            // Same guard as the button path, but plays no click sound.
            if (_isInAni) {
                return;
            }
            _needCheckShark = false;
            QDebug.Log($"[dyd charge]摇一摇礼包 检测到手机晃动！！！！");
            PlaySharkAni();
        }

        private void Update() {
            // Polled every frame while armed; one axis over the threshold is enough.
            if (_needCheckShark) {
                if (Input.acceleration.x > Strength || Input.acceleration.y > Strength || Input.acceleration.z > Strength) {
                    OnShark();
                }
            }
        }
    }
    /// <summary>
    /// Empty subclasses give DDZUIMgr distinct types to open and close the common and Douyin
    /// windows while sharing all behaviour.
    /// </summary>
    public class SharkChargeViewCommon : SharkChargeViewBase {

    }

    public class SharkChargeViewDy : SharkChargeViewBase {
        
    }
}
