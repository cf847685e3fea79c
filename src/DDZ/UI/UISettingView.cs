/*
 * Runs the settings window. initView looks up every control by a fixed child path under this
 * transform and sets each one from PlayerPrefs, SoundMgr, UISettingMgr and AppInfoManager channel
 * checks. BtnOnclick and the inline lambdas then wire the click handlers. Four tabs switch four
 * right-hand views through showView. For each two-way choice, the current option is the button
 * made non-interactable, with its text recolored by txtColorChange. OnEnable and OnDisable add and
 * remove the EventCenter handlers in pairs, and closeView writes the share choices back to
 * UISettingMgr before the window closes.
 */
using DDZ.Bridge;
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using YooAsset;

namespace DDZ.UI
{
    /// <summary>
    /// The settings window on top of UIAniBaseView. initView must run before any handler here,
    /// because every control field below is filled there and the handlers read those fields
    /// directly.
    /// </summary>
    public class UISettingView : UIAniBaseView
    {
        /// <summary>
        /// Tab and view paths pair up by index: tabN selects viewN in showView. Both sets must keep
        /// the same count and order, or a tab will show the wrong view.
        /// </summary>
        private const string tab0_path = "ContentRoot/LeftTab/tab0";
        private const string tab1_path = "ContentRoot/LeftTab/tab1";
        private const string tab2_path = "ContentRoot/LeftTab/tab2";
        private const string tab3_path = "ContentRoot/LeftTab/tab3";
        private const string view0_path = "ContentRoot/RightView/view0";
        private const string view1_path = "ContentRoot/RightView/view1";
        private const string view2_path = "ContentRoot/RightView/view2";
        private const string view3_path = "ContentRoot/RightView/view3";

        /// <summary>
        /// The quality buttons sit in view0's scroll content. initView stores them by HuaZhiPz
        /// value rather than in path order, so each button's array slot equals the quality number
        /// kept in UISettingMgr.Quality.
        /// </summary>
        private const string Btn_QTL_path = "ContentRoot/RightView/view0/ScrollView/Viewport/Content/quality/Button_l";
        private const string Btn_QTM_path = "ContentRoot/RightView/view0/ScrollView/Viewport/Content/quality/Button_m";
        private const string Btn_QTH_path = "ContentRoot/RightView/view0/ScrollView/Viewport/Content/quality/Button_h";

        /// <summary>
        /// The music and effect switches in view1. Their on and off images are driven by
        /// SetSwitchBtnImg from SoundMgr's mute state, not from the button itself.
        /// </summary>
        private const string Btn_soundSwitch_path = "ContentRoot/RightView/view1/sound/Button_soundSwitch";
        private const string Btn_soundEffectSwitch_path = "ContentRoot/RightView/view1/soundeffect/Button_soundEffectSwitch";

        /// <summary>
        /// The layout row in view0. Button_renzheng holds the on and off images that
        /// showrenzhengInfo toggles from the verification state.
        /// </summary>
        private const string Btn_kefu_path = "ContentRoot/RightView/view0/layout/Button_kefu";
        private const string Btn_banben_path = "ContentRoot/RightView/view0/layout/Button_version";
        private const string Btn_renzheng_path = "ContentRoot/RightView/view0/layout/Button_renzheng";
        private const string Img_renzheng_on_path = "ContentRoot/RightView/view0/layout/Button_renzheng/img_on";
        private const string Img_renzheng_off_path = "ContentRoot/RightView/view0/layout/Button_renzheng/img_off";
        private const string Btn_logout_path = "ContentRoot/RightView/view0/layout/Button_logout";

        /// <summary>
        /// The two online-state buttons act as one choice. Whichever is non-interactable is the
        /// current state, matching UISettingMgr.onlinestate.
        /// </summary>
        private const string Btn_state_zaixian_path = "ContentRoot/RightView/view0/ScrollView/Viewport/Content/state/Button_zaixian";
        private const string Btn_state_yinshen_path = "ContentRoot/RightView/view0/ScrollView/Viewport/Content/state/Button_yinshen";

        /// <summary>
        /// The bottom bar. The visibility of Button_child_policy and Button_delete_user depends on
        /// the app channel and is set once in initView.
        /// </summary>
        private const string Btn_policy_path = "ContentRoot/Bottom/Button_policy";
        private const string Btn_rule_path = "ContentRoot/Bottom/Button_rule";
        private const string Btn_child_policy_path = "ContentRoot/Bottom/Button_child_policy";
        private const string Btn_delete_user_path = "ContentRoot/Bottom/Button_delete_user";
        private const string Btn_close_path = "ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close";

        /// <summary>
        /// Volume sliders in view1. Their starting values come from SoundMgr, and moving them
        /// writes straight back to SoundMgr.
        /// </summary>
        private const string Slider_soundSlider_path = "ContentRoot/RightView/view1/soundSlider";
        private const string Slider_soundeffectSlider_path = "ContentRoot/RightView/view1/soundeffectSlider";

        /// <summary>
        /// Three quality buttons indexed by (int)HuaZhiPz. InitChangeQState and ChangeQualityFun
        /// treat the index itself as the quality value, so the array length must match the number
        /// of quality levels.
        /// </summary>
        UnityEngine.UI.Button[] BtnQTs;
        /// <summary>
        /// Parallel to ViewList: entry i of each list is the tab and the view that showView turns
        /// on together.
        /// </summary>
        List<UnityEngine.UI.Button> BtnTabs = new List<UnityEngine.UI.Button>();
        List<GameObject> ViewList = new List<GameObject>();

        UnityEngine.UI.Button Button_soundSwitch;
        UnityEngine.UI.Button Button_soundEffectSwitch;

        UnityEngine.UI.Button Button_kefu;
        UnityEngine.UI.Button Button_version;
        UnityEngine.UI.Button Button_renzheng;
        UnityEngine.UI.Button Button_logout;
        GameObject Img_renzheng_on;
        GameObject Img_renzheng_off;
        UnityEngine.UI.Button Button_zaixian;
        UnityEngine.UI.Button Button_yinshen;
        UnityEngine.UI.Button Button_policy;
        UnityEngine.UI.Button Button_rule;
        UnityEngine.UI.Button Button_child_policy;
        UnityEngine.UI.Button Button_delete_user;

        UnityEngine.UI.Button Button_x;
        /// <summary>
        /// Clicking the background mask runs closeView, just like Button_x, so both routes save the
        /// share settings and reset the default tab.
        /// </summary>
        UnityEngine.UI.Button Button_mask;// 遮罩层

        bool invitation1;

        Slider soundeffectSlider;
        Slider soundeSlider;

        /// <summary>
        /// view2 buttons that open the same level selection window, one with
        /// CanjuLiveMgr.IsEditorMode set to true and one with it set to false.
        /// </summary>
        private Button _canjuEditorBtn;
        private Button _canjuEnterBtn;

        //绑定手机
        private Button _bindBtn;
        /// <summary>
        /// Phone-binding controls. RefreshBindPhone fills them from BindPhoneMgr both at setup and
        /// whenever BindPhoneRedPointRefresh fires while the window is enabled.
        /// </summary>
        private Text _phoneText;
        private GameObject _bindPhoneRedObj;
        private GameObject _bindPhoneObj;
        private GameObject _bindPhoneBgObj;

        //个性化
        Transform individualization;
        GameObject adParent;
        Button recommendBtn;
        Button adBtn;
        Button barrageBtn;
        /// <summary>
        /// PlayerPrefs keys for the recommendation and ad toggles. They store 1 for on and 0 for
        /// off, and read 0 when unset, so a fresh install starts with both off.
        /// </summary>
        const string recommendRecordState = "recommendRecordState";
        const string adRecordState = "adRecordState";
        Transform texiao;
        Button texiaoBtn;

        //记牌器展示
        private Transform jipaiqi_zb;
        /// <summary>
        /// The jipaiqi_zb toggle, shown only on one channel. It stores its state under
        /// ZB_JIPAIQI_STATUS and defaults to on (1) when unset.
        /// </summary>
        private Button jipaiqiBtn;

        //缓存可清理 播放语音
        UISoundButton voiceOpenBtn;
        /// <summary>
        /// Voice on/off pair. The selected option is the non-interactable one, and the choice
        /// persists under the VoiceSetting key.
        /// </summary>
        UISoundButton voiceCloseBtn;
        //主播播报语音
        GameObject spokesmanVoiceRoot;

        /// <summary>
        /// Two choice pairs for table sharing: whether to share, and whether to accept shared
        /// invitations. Each pair persists one PlayerPrefs key that closeView later sends to
        /// UISettingMgr.
        /// </summary>
        UISoundButton shareTableBtn;
        UISoundButton notShareTableBtn;
        UISoundButton receiveShareBtn;
        UISoundButton refuseShareBtn;

        //清理
        RectTransform clearUnUseRectTrans;
        /// <summary>
        /// The cache-clearing button. Its RectTransform is kept so initView can shift it sideways
        /// when the jipaiqi_zb block takes the left slot.
        /// </summary>
        UISoundButton clearUnUseBtn;

        //备案
        UISoundButton filingLinkBtn;
        UnityEngine.UI.Text filingTxt;

        /// <summary>
        /// Set once ClearUnUse starts the clearing coroutine. While it is true, further clicks on
        /// the clear button return at once.
        /// </summary>
        bool isClearing;

        public override void initView()
        {
            base.initView();
            //tab 按钮
            BtnTabs.Add(transform.Find(tab0_path).GetComponent<UnityEngine.UI.Button>());
            BtnTabs.Add(transform.Find(tab1_path).GetComponent<UnityEngine.UI.Button>());
            BtnTabs.Add(transform.Find(tab2_path).GetComponent<UnityEngine.UI.Button>());
            BtnTabs.Add(transform.Find(tab3_path).GetComponent<UnityEngine.UI.Button>());
            //view
            ViewList.Add(transform.Find(view0_path).gameObject);
            ViewList.Add(transform.Find(view1_path).gameObject);
            ViewList.Add(transform.Find(view2_path).gameObject);
            ViewList.Add(transform.Find(view3_path).gameObject);

            //画质
            BtnQTs = new UnityEngine.UI.Button[3];
            // Slots are filled by enum value rather than path order, so BtnQTs[i] is always the
            // button whose selection means UISettingMgr.Quality == i.
            BtnQTs[(int)HuaZhiPz.Gao] = transform.Find(Btn_QTH_path).GetComponent<Button>();
            BtnQTs[(int)HuaZhiPz.Zhong] = transform.Find(Btn_QTM_path).GetComponent<Button>();
            BtnQTs[(int)HuaZhiPz.Di] = transform.Find(Btn_QTL_path).GetComponent<Button>();

            //音乐
            Button_soundSwitch = transform.Find(Btn_soundSwitch_path).GetComponent<UnityEngine.UI.Button>();
            Button_soundEffectSwitch = transform.Find(Btn_soundEffectSwitch_path).GetComponent<UnityEngine.UI.Button>();

            Button_kefu = transform.Find(Btn_kefu_path).GetComponent<UnityEngine.UI.Button>();
            Button_version = transform.Find(Btn_banben_path).GetComponent<UnityEngine.UI.Button>();
            Button_renzheng = transform.Find(Btn_renzheng_path).GetComponent<UnityEngine.UI.Button>();
            Button_logout = transform.Find(Btn_logout_path).GetComponent<UnityEngine.UI.Button>();
            Img_renzheng_on = transform.Find(Img_renzheng_on_path).gameObject;
            Img_renzheng_off = transform.Find(Img_renzheng_off_path).gameObject;
            // Button_logout is hidden at setup. BtnOnclick still wires OnClickLogoutBtn to it.
            Button_logout.gameObject.SetActiveEx(false);
            Button_zaixian = transform.Find(Btn_state_zaixian_path).GetComponent<UnityEngine.UI.Button>();
            Button_yinshen = transform.Find(Btn_state_yinshen_path).GetComponent<UnityEngine.UI.Button>();
            Button_policy = transform.Find(Btn_policy_path).GetComponent<UnityEngine.UI.Button>();
            Button_rule = transform.Find(Btn_rule_path).GetComponent<UnityEngine.UI.Button>();
            Button_child_policy = transform.Find(Btn_child_policy_path).GetComponent<UnityEngine.UI.Button>();
            Button_delete_user = transform.Find(Btn_delete_user_path).GetComponent<UnityEngine.UI.Button>();
            // Exactly one of three cases sets the bottom buttons. The first channel shows account
            // deletion without the child policy, the second shows both, and any other channel
            // shows only the child policy.
            if(AppInfoManager.Instance.isNeededChannel("GOOGLEPLAY"))
            {
                Button_delete_user.gameObject.SetActiveEx(true);
                Button_child_policy.gameObject.SetActiveEx(false);
            }
            else if (AppInfoManager.Instance.isNeededChannel("TOUTIAOXINGTU"))
            {
                Button_delete_user.gameObject.SetActiveEx(true);
                Button_child_policy.gameObject.SetActiveEx(true);
            }
            else
            {
                Button_delete_user.gameObject.SetActiveEx(false);
                Button_child_policy.gameObject.SetActiveEx(true);
            }

            Button_x = transform.Find(Btn_close_path).GetComponent<UnityEngine.UI.Button>();
            // The mask lives under BgRoot, outside ContentRoot, so it covers the area around the
            // window's content.
            Button_mask = transform.Find("BgRoot/mask").GetComponent<UnityEngine.UI.Button>();

            soundeSlider = transform.Find(Slider_soundSlider_path).GetComponent<Slider>();
            soundeffectSlider = transform.Find(Slider_soundeffectSlider_path).GetComponent<Slider>();
            // Slider values are assigned before the listeners are attached, so these starting
            // values do not call back into UpdateSoundVolume or UpdateSoundEffVolume.
            soundeSlider.value = SoundMgr.Instance.GetSoundVolume();
            soundeffectSlider.value = SoundMgr.Instance.GetSoundEffVolume();

            soundeSlider.onValueChanged.AddListener(updateSoundeSlider);
            soundeffectSlider.onValueChanged.AddListener(updateSoundeffectSlider);


            _canjuEditorBtn = transform.Find("ContentRoot/RightView/view2/canjuBtns/btn_editor")
                .GetComponent<Button>();
            _canjuEnterBtn = transform.Find("ContentRoot/RightView/view2/canjuBtns/btn_canju")
                .GetComponent<Button>();

            _bindBtn = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/bind_phone/btn_bind")
                .GetComponent<Button>();
            _phoneText = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/bind_phone/phone")
                .GetComponent<Text>();
            // The bind-phone red dot is a child of tab0, so an unbound phone stays visible on the
            // tab while another view is open.
            _bindPhoneRedObj = transform.Find("ContentRoot/LeftTab/tab0/bindPhoneRed").gameObject;
            _bindPhoneObj = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/bind_phone")
                .gameObject;
            _bindPhoneBgObj = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/bind_phone/bg3")
                .gameObject;

            //个性化
            individualization = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/individualization");
            adParent = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/individualization/adParent").gameObject;
            // The ad and recommendation block is shown on every channel except two. The toggles
            // below are still wired either way.
            bool isAdParentOpen = !AppInfoManager.Instance.isNeededChannel("HUAWEI") && !AppInfoManager.Instance.isNeededChannel("TOUTIAOXINGTU");
            adParent.SetActiveEx(isAdParentOpen);
            recommendBtn = individualization.Find("adParent/recommendBtn").GetComponent<Button>();
            adBtn = individualization.Find("adParent/adBtn").GetComponent<Button>();
            var recommendImgOn = recommendBtn.transform.Find("img_on").gameObject;
            var recommendImgOff = recommendBtn.transform.Find("img_off").gameObject;
            var adImgOn = adBtn.transform.Find("img_on").gameObject;
            var adImgOff = adBtn.transform.Find("img_off").gameObject;
            // Example: with no stored value, both reads return 0, so img_off is shown for
            // recommendation and for ads.
            var recommendState = PlayerPrefs.GetInt(recommendRecordState, 0);
            var adState = PlayerPrefs.GetInt(adRecordState, 0);
            recommendImgOn.gameObject.SetActiveEx(recommendState == 1);
            recommendImgOff.gameObject.SetActiveEx(recommendState == 0);
            adImgOn.gameObject.SetActiveEx(adState == 1);
            adImgOff.gameObject.SetActiveEx(adState == 0);
            // RemoveAllListeners before AddListener keeps a repeated initView from stacking a
            // second handler. Two stacked handlers would flip the toggle twice per click and leave
            // it unchanged.
            recommendBtn.onClick.RemoveAllListeners();
            recommendBtn.onClick.AddListener(()=> 
            {
                
                // The visible image is the source of truth. An active img_on means the toggle is
                // on, so a click stores the opposite value and swaps the two images.
                if (recommendImgOn.activeSelf)
                {
                    PlayerPrefs.SetInt(recommendRecordState, 0);
                    recommendImgOn.SetActive(false);
                    recommendImgOff.SetActive(true);
                }
                else
                {
                    PlayerPrefs.SetInt(recommendRecordState, 1);
                    recommendImgOn.SetActive(true);
                    recommendImgOff.SetActive(false);
                }
            });
            adBtn.onClick.RemoveAllListeners();
            adBtn.onClick.AddListener(() =>
            {

                // Same rule as the recommendation toggle: adImgOn being active decides which value
                // is written to adRecordState.
                if (adImgOn.activeSelf)
                {
                    PlayerPrefs.SetInt(adRecordState, 0);
                    adImgOn.SetActive(false);
                    adImgOff.SetActive(true);
                }
                else
                {
                    PlayerPrefs.SetInt(adRecordState, 1);
                    adImgOn.SetActive(true);
                    adImgOff.SetActive(false);
                }
            });

            barrageBtn = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/individualization/barrageParent/barrageBtn").GetComponent<Button>();
            var barrageImgOn = barrageBtn.transform.Find("img_on").gameObject;
            var barrageImgOff = barrageBtn.transform.Find("img_off").gameObject;
            // GetInt without a default returns 0 for an unset key. The toggle shows on only for
            // the stored values OpenSelfandOthers or Default, and off for anything else.
            int sniperAnchorBarrageSwitch = PlayerPrefs.GetInt("sniperAnchorBarrageSwitch");
            bool isOpen = sniperAnchorBarrageSwitch == (int)SettingBarrageType.OpenSelfandOthers || sniperAnchorBarrageSwitch == (int)SettingBarrageType.Default;
            if (isOpen)
            {
                barrageImgOn.SetActive(true);
                barrageImgOff.SetActive(false);
            }
            else
            {
                barrageImgOn.SetActive(false);
                barrageImgOff.SetActive(true);
            }

            barrageBtn.onClick.RemoveAllListeners();
            barrageBtn.onClick.AddListener(() =>
            {
                // Turning off stores CloseOthers and closes both barrage windows at once. Turning
                // on stores OpenSelfandOthers and opens both, so the change is visible without
                // leaving the settings window.
                if (barrageImgOn.activeSelf)
                {
                    barrageImgOn.SetActive(false);
                    barrageImgOff.SetActive(true);
                    PlayerPrefs.SetInt("sniperAnchorBarrageSwitch", (int)SettingBarrageType.CloseOthers);
                    //移除两个弹幕框
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                else
                {
                    barrageImgOn.SetActive(true);
                    barrageImgOff.SetActive(false);
                    PlayerPrefs.SetInt("sniperAnchorBarrageSwitch", (int)SettingBarrageType.OpenSelfandOthers);
                    //加载两个弹幕框
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>();
                }

            });

            //记牌器
            jipaiqi_zb = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/common/jipaiqi_zb");
            jipaiqiBtn = jipaiqi_zb.Find("jipaiqiBtn").GetComponent<Button>();
            // isZBManager is read again below to place the clear-cache button, so the toggle's
            // visibility and that layout always change together.
            bool isZBManager = AppInfoManager.Instance.isNeededChannel("TUYOOZB");
            if (isZBManager)
            {
                jipaiqi_zb.gameObject.SetActiveEx(true);
                // An unset ZB_JIPAIQI_STATUS reads as 1, so the toggle starts on. Only a stored 0
                // shows img_off.
                var jipaiqiOpen = PlayerPrefs.GetInt("ZB_JIPAIQI_STATUS", 1);
                var jipaiqiImgOn = jipaiqiBtn.transform.Find("img_on").gameObject;
                var jipaiqiImgOff = jipaiqiBtn.transform.Find("img_off").gameObject;
                jipaiqiImgOn.gameObject.SetActiveEx(jipaiqiOpen == 1);
                jipaiqiImgOff.gameObject.SetActiveEx(jipaiqiOpen == 0);
                jipaiqiBtn.onClick.RemoveAllListeners();
                jipaiqiBtn.onClick.AddListener(()=> 
                {
                    // As with the other toggles, jipaiqiImgOn.activeSelf is the current state, and
                    // each click writes its inverse to ZB_JIPAIQI_STATUS.
                    if(jipaiqiImgOn.activeSelf)
                    {
                        jipaiqiImgOn.gameObject.SetActiveEx(false);
                        jipaiqiImgOff.gameObject.SetActiveEx(true);
                        PlayerPrefs.SetInt("ZB_JIPAIQI_STATUS", 0);
                    }
                    else
                    {
                        jipaiqiImgOn.gameObject.SetActiveEx(true);
                        jipaiqiImgOff.gameObject.SetActiveEx(false);
                        PlayerPrefs.SetInt("ZB_JIPAIQI_STATUS", 1);
                    }
                });
            }
            else
            {
                jipaiqi_zb.gameObject.SetActiveEx(false);
            }

            //可清理缓存布局修改
            clearUnUseRectTrans = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/common/clear_unuse").GetComponent<RectTransform>();
            // Example: when jipaiqi_zb is shown, clear_unuse moves to x = 418, beside it;
            // otherwise it sits at x = 30. The y position is always 0.
            float posX = isZBManager == true ? 418 : 30f;
            clearUnUseRectTrans.anchoredPosition = new Vector3(posX, 0, 0);


            clearUnUseBtn = clearUnUseRectTrans.Find("btn_clear").GetComponent<UISoundButton>();
            clearUnUseBtn.onClick.RemoveAllListeners();
            // The handler goes through ClearUnUse, whose isClearing flag keeps repeated clicks
            // from starting another clear.
            clearUnUseBtn.AddListener(ClearUnUse, true, true);


            filingTxt = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/filing/txt").GetComponent<Text>();
            filingLinkBtn = transform.Find("ContentRoot/RightView/view0/ScrollView/Viewport/Content/filing/btn_link").GetComponent<UISoundButton>();
            // The filing text always comes from InPackageConst.Txt_filing. Only the link button
            // beside it depends on the channel.
            filingTxt.text = InPackageConst.Txt_filing;
            if (!AppInfoManager.Instance.isNeededChannel("HUAWEI"))
            {
                filingLinkBtn.gameObject.SetActiveEx(true);
                filingLinkBtn.onClick.RemoveAllListeners();
                filingLinkBtn.AddListener(() =>
                {
                    // Opens the external filing page in the system browser through
                    // Application.OpenURL.
                    Application.OpenURL("https://beian.miit.gov.cn/");
                }, true, true);
            }
            else
            {
                filingLinkBtn.gameObject.SetActiveEx(false);
            }



            // The texiao block is hidden right after lookup. The in-table check below hides it
            // again, so it starts hidden in both cases.
            texiao = transform.Find("ContentRoot/texiao");
            texiaoBtn = texiao.Find("texiaoBtn").GetComponent<Button>();

            //特效
            texiao.gameObject.SetActiveEx(false);

            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                texiao.gameObject.SetActiveEx(false);
            }

            // A hidden input field. On end of edit its text is parsed with Convert.ToSingle and
            // written to Time.timeScale; entering 2, for example, makes game time run twice as
            // fast.
            var m_inputField = transform.Find("ContentRoot/InputField").GetComponent<InputField>();
            m_inputField.gameObject.SetActiveEx(false);
            m_inputField.onValueChanged.AddListener((string tex) =>
            {
                m_inputField.text = tex;
            });

            m_inputField.onEndEdit.AddListener((string tex) =>
            {
                m_inputField.text = tex;
                Time.timeScale = Convert.ToSingle(tex);
            });

            //web
            var webviewBtn = transform.Find("ContentRoot/webViewBtn").GetComponent<Button>();
            webviewBtn.gameObject.SetActiveEx(false);
            webviewBtn.onClick.AddListener(() =>
            {
                MonoSingleton<LiveStreamingMgr>.Instance.webviewUrl = "https://v.douyin.com/example/";
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWebviewLiveStreaming>();

            });


            var imgOnTexiao = texiaoBtn.transform.Find("img_on").gameObject;
            var imgOffTexiao = texiaoBtn.transform.Find("img_off").gameObject;
            // This toggle keeps its state in UISettingMgr.showTexiaoBtn rather than in
            // PlayerPrefs, so the images start from whatever that manager currently holds.
            imgOnTexiao.SetActiveEx(MonoSingleton<UISettingMgr>.Instance.showTexiaoBtn);
            imgOffTexiao.SetActiveEx(!MonoSingleton<UISettingMgr>.Instance.showTexiaoBtn);
            texiaoBtn.onClick.RemoveAllListeners();
            texiaoBtn.onClick.AddListener(() =>
            {
                if (imgOnTexiao.activeSelf)
                {
                    imgOnTexiao.SetActive(false);
                    imgOffTexiao.SetActive(true);
                    MonoSingleton<UISettingMgr>.Instance.showTexiaoBtn = false;
                }
                else
                {
                    imgOnTexiao.SetActive(true);
                    imgOffTexiao.SetActive(false);
                    MonoSingleton<UISettingMgr>.Instance.showTexiaoBtn = true;
                }
            });

            //缓存可清理 语音播放
            voiceOpenBtn = transform.Find("ContentRoot/RightView/view1/VoiceState/open").GetComponent<UISoundButton>();
            voiceCloseBtn = transform.Find("ContentRoot/RightView/view1/VoiceState/close").GetComponent<UISoundButton>();
            // Choosing open makes voiceOpenBtn non-interactable (selected) and voiceCloseBtn
            // interactable, stores VoiceSetting = 1 and recolors both. The close handler below
            // does the reverse and stores 0.
            voiceOpenBtn.AddListener(() =>
            {
                voiceOpenBtn.interactable = false;
                voiceCloseBtn.interactable = true;
                PlayerPrefs.SetInt("VoiceSetting", 1);
                txtColorChange(voiceOpenBtn, voiceOpenBtn.interactable);
                txtColorChange(voiceCloseBtn, voiceCloseBtn.interactable);
            });
            voiceCloseBtn.AddListener(() =>
            {
                voiceOpenBtn.interactable = true;
                voiceCloseBtn.interactable = false;
                PlayerPrefs.SetInt("VoiceSetting", 0);
                txtColorChange(voiceOpenBtn, voiceOpenBtn.interactable);
                txtColorChange(voiceCloseBtn, voiceCloseBtn.interactable);
            });

            //制作牌桌分享设置
            shareTableBtn = transform.Find("ContentRoot/RightView/view3/ScrollView/Viewport/Content/share_table/Button_share").GetComponent<UISoundButton>();
            notShareTableBtn = transform.Find("ContentRoot/RightView/view3/ScrollView/Viewport/Content/share_table/Button_not_share").GetComponent<UISoundButton>();
            // Choosing to share stores ShareTableSetting = 1 and marks shareTableBtn as the
            // selected, non-interactable option. closeView later sends this value to UISettingMgr.
            shareTableBtn.AddListener(() =>
            {
                shareTableBtn.interactable = false;
                notShareTableBtn.interactable = true;
                PlayerPrefs.SetInt("ShareTableSetting", 1);
                txtColorChange(shareTableBtn, shareTableBtn.interactable);
                txtColorChange(notShareTableBtn, notShareTableBtn.interactable);
            });
            notShareTableBtn.AddListener(() =>
            {
                shareTableBtn.interactable = true;
                notShareTableBtn.interactable = false;
                PlayerPrefs.SetInt("ShareTableSetting", 0);
                txtColorChange(shareTableBtn, shareTableBtn.interactable);
                txtColorChange(notShareTableBtn, notShareTableBtn.interactable);
            });

            //接收分享的牌桌邀请
            receiveShareBtn = transform.Find("ContentRoot/RightView/view3/ScrollView/Viewport/Content/receive_share_table/Button_receive_share").GetComponent<UISoundButton>();
            refuseShareBtn = transform.Find("ContentRoot/RightView/view3/ScrollView/Viewport/Content/receive_share_table/Button_refuse_share").GetComponent<UISoundButton>();
            // The key is spelled ReceiceShareTableSetting. InitShareSetting and closeView read the
            // same spelling, so all three must stay identical for the choice to persist.
            receiveShareBtn.AddListener(() =>
            {
                receiveShareBtn.interactable = false;
                refuseShareBtn.interactable = true;
                PlayerPrefs.SetInt("ReceiceShareTableSetting", 1);
                txtColorChange(receiveShareBtn, receiveShareBtn.interactable);
                txtColorChange(refuseShareBtn, refuseShareBtn.interactable);
            });
            refuseShareBtn.AddListener(() =>
            {
                receiveShareBtn.interactable = true;
                refuseShareBtn.interactable = false;
                PlayerPrefs.SetInt("ReceiceShareTableSetting", 0);
                txtColorChange(receiveShareBtn, receiveShareBtn.interactable);
                txtColorChange(refuseShareBtn, refuseShareBtn.interactable);
            });

            //主播播报语音
            spokesmanVoiceRoot = transform.Find("ContentRoot/RightView/view1/spokesmanVoiceState").gameObject;

            // These run only after every lookup above, because they read the fields just filled.
            // Each one sets the current state of one group of controls.
            SetSwitchInitStatus();
            InitChangeQState();
            showrenzhengInfo();
            InitVoiceSetting();
            InitShareSetting();

            // The verification button is hidden on one channel. Elsewhere its visibility follows
            // RealNameVerifiedMgr.isOpen.
            if(!AppInfoManager.Instance.isNeededChannel("HUAWEI"))
            {
                Button_renzheng.gameObject.SetActive( RealNameVerifiedMgr.Instance.isOpen);//按钮显示状态
            }
            else
            {
                Button_renzheng.gameObject.SetActive(false);
            }
            // onlinestate 0 disables Button_zaixian and 1 disables Button_yinshen. Any other value
            // leaves both buttons interactable.
            Button_zaixian.interactable = MonoSingleton<UISettingMgr>.Instance.onlinestate == 0 ? false : true; // 如果在线

            Button_yinshen.interactable = MonoSingleton<UISettingMgr>.Instance.onlinestate == 1 ? false : true; // 如果隐身

            txtColorChange(Button_zaixian, Button_zaixian.interactable);
            txtColorChange(Button_yinshen, Button_yinshen.interactable);

            RefreshBindPhone();

            // defaultTabIndex chooses the starting tab, and closeView resets it to 0. A value
            // outside 0 to 3 matches no index in showView, so every view would be hidden.
            showView(MonoSingleton<UISettingMgr>.Instance.defaultTabIndex);
            BtnOnclick();

            // Asks UISettingMgr for the share settings last, after the locally stored choices are
            // already on screen.
            MonoSingleton<UISettingMgr>.Instance.GetShareTableSettingVo();
        }

        /// <summary>
        /// Example: an unset VoiceSetting reads as 1, so voiceOpenBtn becomes non-interactable
        /// (shown as selected) and voiceCloseBtn interactable. A stored 0 gives the reverse.
        /// </summary>
        private void InitVoiceSetting()
        {
            voiceOpenBtn.interactable = PlayerPrefs.GetInt("VoiceSetting", 1) == 0;
            voiceCloseBtn.interactable = PlayerPrefs.GetInt("VoiceSetting", 1) == 1;

            txtColorChange(voiceOpenBtn, voiceOpenBtn.interactable);
            txtColorChange(voiceCloseBtn, voiceCloseBtn.interactable);
            spokesmanVoiceRoot.SetActiveEx(false);
        }

        /// <summary>
        /// Also registered for refreshShareSetting while enabled, so it re-reads both PlayerPrefs
        /// keys each time that event fires. Unset keys read as 1, which selects share and receive.
        /// </summary>
        private void InitShareSetting()
        {
            shareTableBtn.interactable = PlayerPrefs.GetInt("ShareTableSetting", 1) == 0;
            notShareTableBtn.interactable = PlayerPrefs.GetInt("ShareTableSetting", 1) == 1;

            receiveShareBtn.interactable = PlayerPrefs.GetInt("ReceiceShareTableSetting", 1) == 0;
            refuseShareBtn.interactable = PlayerPrefs.GetInt("ReceiceShareTableSetting", 1) == 1;

            txtColorChange(shareTableBtn, shareTableBtn.interactable);
            txtColorChange(notShareTableBtn, notShareTableBtn.interactable);

            txtColorChange(receiveShareBtn, receiveShareBtn.interactable);
            txtColorChange(refuseShareBtn, refuseShareBtn.interactable);
        }

        /// <summary>
        /// Called on every slider change, with no debounce, so SoundMgr sees each intermediate
        /// value while dragging.
        /// </summary>
        void updateSoundeSlider(float p)
        {
            SoundMgr.Instance.UpdateSoundVolume(p, false);

        }
        void updateSoundeffectSlider(float p)
        {

            SoundMgr.Instance.UpdateSoundEffVolume(p);

        }
        /// <summary>
        /// Event handlers live only while the window is enabled. OnDisable removes exactly what
        /// RegisterEvent adds.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEvent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
        }

        /// <summary>
        /// Each Register here has a matching Unregister with the same delegate. A new event must be
        /// added to both methods, or its handler keeps firing after the window is disabled.
        /// </summary>
        void RegisterEvent()
        {
            EventCenter.Instance.Register(EventConst.ShowTablePushType, showDoubleChickView);
            EventCenter.Instance.Register(EventConst.UpdateZuduiState, updateZuduiState);

            EventCenter.Instance.Register(EventConst.BindPhoneRedPointRefresh, RefreshBindPhone);
            EventCenter.Instance.Register(EventConst.refreshShareSetting, InitShareSetting);
        }

        void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventConst.ShowTablePushType, showDoubleChickView);
            EventCenter.Instance.Unregister(EventConst.UpdateZuduiState, updateZuduiState);
            EventCenter.Instance.Unregister(EventConst.BindPhoneRedPointRefresh, RefreshBindPhone);
            
            EventCenter.Instance.Unregister(EventConst.refreshShareSetting, InitShareSetting);
        }

        void BtnOnclick()
        {
            // Each tab plays the click sound first. It then switches only when its unselect child
            // is active, meaning it is not the current tab, so clicking the current tab plays the
            // sound only.
            BtnTabs[0].onClick.RemoveAllListeners();
            BtnTabs[0].onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (BtnTabs[0].gameObject.transform.Find("unselect").gameObject.activeSelf)
                {
                    showView(0);
                }


            });

            BtnTabs[1].onClick.RemoveAllListeners();
            BtnTabs[1].onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (BtnTabs[1].gameObject.transform.Find("unselect").gameObject.activeSelf)
                {
                    showView(1);
                }

            });

            BtnTabs[2].onClick.RemoveAllListeners();
            BtnTabs[2].onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (BtnTabs[2].gameObject.transform.Find("unselect").gameObject.activeSelf)
                {
                    showView(2);
                }

            });

            BtnTabs[3].onClick.RemoveAllListeners();
            BtnTabs[3].onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (BtnTabs[3].gameObject.transform.Find("unselect").gameObject.activeSelf)
                {
                    showView(3);
                }
            });

            // Each quality button passes itself to ChangeQualityFun, which finds its index by
            // comparing references against BtnQTs.
            BtnQTs[0].onClick.RemoveAllListeners();
            BtnQTs[0].onClick.AddListener(() =>
            {
                ChangeQualityFun(BtnQTs[0]);
            });

            BtnQTs[1].onClick.RemoveAllListeners();
            BtnQTs[1].onClick.AddListener(() =>
            {
                ChangeQualityFun(BtnQTs[1]);
            });

            BtnQTs[2].onClick.RemoveAllListeners();
            BtnQTs[2].onClick.AddListener(() =>
            {
                ChangeQualityFun(BtnQTs[2]);
            });

            // Both audio switches toggle SoundMgr mute state and then redraw both switch images
            // from SoundMgr.
            Button_soundSwitch.onClick.RemoveAllListeners();
            Button_soundSwitch.onClick.AddListener(() =>
            {
                SwitchBgAudioFun();
            });

            Button_soundEffectSwitch.onClick.RemoveAllListeners();
            Button_soundEffectSwitch.onClick.AddListener(() =>
            {
                SwitchEffectAudioFun();
            });

            Button_kefu.onClick.RemoveAllListeners();
            Button_kefu.onClick.AddListener(() =>
            {
                kefuFun();
            });
            // The Button_kefu visibility is set while wiring, from LobbyMgr.fankuiopen.
            Button_kefu.gameObject.SetActive(MonoSingleton<LobbyMgr>.Instance.fankuiopen);
            Button_version.onClick.RemoveAllListeners();
            Button_version.onClick.AddListener(() =>
            {
                versionFun();
            });
            Button_renzheng.onClick.RemoveAllListeners();
            Button_renzheng.onClick.AddListener(() =>
            {
                renzhengFun();
            });
            Button_logout.onClick.RemoveAllListeners();
            Button_logout.onClick.AddListener(() =>
            {
                OnClickLogoutBtn();
            });
            Button_zaixian.onClick.RemoveAllListeners();
            // Sets onlinestate to 0, sends it through SendUserInvisible and raises
            // ShowUserInvisibleTip. It then swaps which of the two state buttons is the disabled,
            // selected one.
            Button_zaixian.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<UISettingMgr>.Instance.onlinestate = 0;
                MonoSingleton<UISettingMgr>.Instance.SendUserInvisible(MonoSingleton<UISettingMgr>.Instance.onlinestate);
                EventCenter.Instance.SendEvent(EventConst.ShowUserInvisibleTip);

                Button_zaixian.interactable = false;
                Button_yinshen.interactable = true;

                txtColorChange(Button_zaixian, Button_zaixian.interactable);
                txtColorChange(Button_yinshen, Button_yinshen.interactable);
            });
            Button_yinshen.onClick.RemoveAllListeners();
            // The same steps as Button_zaixian with onlinestate 1, which leaves Button_yinshen
            // disabled as the selected option.
            Button_yinshen.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<UISettingMgr>.Instance.onlinestate = 1;
                MonoSingleton<UISettingMgr>.Instance.SendUserInvisible(MonoSingleton<UISettingMgr>.Instance.onlinestate);
                EventCenter.Instance.SendEvent(EventConst.ShowUserInvisibleTip);

                Button_zaixian.interactable = true;
                Button_yinshen.interactable = false;

                txtColorChange(Button_zaixian, Button_zaixian.interactable);
                txtColorChange(Button_yinshen, Button_yinshen.interactable);
            });

            Button_policy.onClick.AddListener(() =>
            {
                policyFun();
            });

            Button_rule.onClick.AddListener(() =>
            {
                ruleFun();
            });

            Button_child_policy.onClick.AddListener(() =>
            {
                childPolicyFun();
            });

            Button_delete_user.onClick.AddListener(() =>
            {
                onClickDeleteUser();
            });

            Button_x.onClick.RemoveAllListeners();
            Button_x.onClick.AddListener(() =>
            {
                closeView();
            });

            Button_mask.onClick.RemoveAllListeners();
            Button_mask.onClick.AddListener(() =>
            {
                closeView();
            });

            // Tab 2 and its view are reachable only when LobbyMgr.showLiveCanju is true. showView
            // still toggles view2 by index either way.
            BtnTabs[2].gameObject.SetActive(MonoSingleton<LobbyMgr>.Instance.showLiveCanju);

            _canjuEditorBtn.onClick.AddListener(() =>
            {
                OpenCanjuEditor();
            });

            _canjuEnterBtn.onClick.AddListener(() =>
            {
                OpenCanjuZB();
            });


            _bindBtn.onClick.AddListener(() =>
            {
                OnClickBindPhoneBtn();
            });
        }

        /// <summary>
        /// When userInvitation1.doubleCheck is 1, a two-button confirmation is shown, and only the
        /// confirm callback sends SendUserInvitation1Vo(1, 1). Otherwise the invitation1 field is
        /// copied into friendInvitation1 and UpdateZuduiState is raised.
        /// </summary>
        void showDoubleChickView()
        {
            if (MonoSingleton<UISettingMgr>.Instance.userInvitation1.doubleCheck == 1)
            {
                string content = "关闭“好友组队”，今日不再接受好友组队邀请";
                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", content, "取消", "确定", () =>
                {
                }, () =>
                {
                    MonoSingleton<UISettingMgr>.Instance.SendUserInvitation1Vo(1, 1);
                }, () =>
                {
                });
            }
            else
            {
                MonoSingleton<UISettingMgr>.Instance.friendInvitation1 = this.invitation1;
                EventCenter.Instance.SendEvent(EventConst.UpdateZuduiState);
            }
        }

        /// <summary>
        /// A phone value of "0" is treated as unbound, which shows the bind button and the tab red
        /// dot. Any other value is shown as text. When the activity is closed, only the two
        /// containers are hidden and the inner controls keep their last state.
        /// </summary>
        void RefreshBindPhone()
        {
            _bindPhoneObj.SetActive(MonoSingleton<BindPhoneMgr>.Instance.IsActivityOpen());
            _bindPhoneBgObj.SetActive(MonoSingleton<BindPhoneMgr>.Instance.IsActivityOpen());
            if (MonoSingleton<BindPhoneMgr>.Instance.IsActivityOpen())
            {
                string uPhone = MonoSingleton<BindPhoneMgr>.Instance.GetUserPhone();
                if (uPhone != "0")
                {
                    _phoneText.gameObject.SetActive(true);
                    _phoneText.text = uPhone;
                    _bindBtn.gameObject.SetActive(false);
                    _bindPhoneRedObj.SetActive(false);
                }
                else
                {
                    _phoneText.gameObject.SetActive(false);
                    _bindBtn.gameObject.SetActive(true);
                    _bindPhoneRedObj.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Opens the bind window first, then records a click with GAHelper under the setting
        /// source.
        /// </summary>
        void OnClickBindPhoneBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBindPhoneView>();

            MonoSingleton<GAHelper>.Instance.GABindPhoneClick("setting", "gotobind");
        }

        void updateZuduiState()
        {
        }

        /// <summary>
        /// Walks every index in ViewList and uses the same index into BtnTabs. The chosen tab gets
        /// select on, unselect off and its view shown; all others get the reverse, so at most one
        /// view is visible.
        /// </summary>
        void showView(int tabindex)
        {
            for (int i = 0; i < ViewList.Count; i++)
            {
                if (i == tabindex)
                {
                    BtnTabs[i].gameObject.transform.Find("select").gameObject.SetActive(true);
                    BtnTabs[i].gameObject.transform.Find("unselect").gameObject.SetActive(false);
                    ViewList[i].SetActive(true);
                }
                else
                {
                    BtnTabs[i].gameObject.transform.Find("select").gameObject.SetActive(false);
                    BtnTabs[i].gameObject.transform.Find("unselect").gameObject.SetActive(true);
                    ViewList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Example: with UISettingMgr.Quality == 1, BtnQTs[1] becomes non-interactable (selected)
        /// and BtnQTs[0] and BtnQTs[2] stay clickable, each recolored to match.
        /// </summary>
        void InitChangeQState()
        {
            QDebug.Log("UISetting Test InitChangeQState 9");
            for (int i = 0; i < BtnQTs.Length; i++)
            {
                BtnQTs[i].interactable = !(MonoSingleton<UISettingMgr>.Instance.Quality == i);

                txtColorChange(BtnQTs[i], BtnQTs[i].interactable);
            }
        }

        /// <summary>
        /// Compares each slot with the clicked button by reference. The matching index becomes
        /// UISettingMgr.Quality, and that button alone becomes non-interactable, so clicking
        /// BtnQTs[2] stores 2.
        /// </summary>
        void ChangeQualityFun(UnityEngine.UI.Button btn)
        {
            QDebug.Log("UISetting Test ChangeQualityFun 9");
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            for (int i = 0; i < BtnQTs.Length; i++)
            {
                if (BtnQTs[i] == btn)
                {
                    MonoSingleton<UISettingMgr>.Instance.Quality = i;
                }
                BtnQTs[i].interactable = !(btn == BtnQTs[i]);

                txtColorChange(BtnQTs[i], BtnQTs[i].interactable);
            }
        }
        /// <summary>
        /// Expects a child named txt with a Text component. The first color is for interactable
        /// (unselected) buttons and the second for the disabled, selected one.
        /// </summary>
        void txtColorChange(Button go, bool type)
        {
            if (type)
            {
                go.transform.Find("txt").GetComponent<Text>().color = new Color(0.2862745f, 0.3137255f, 0.4235294f, 1f);
            }
            else
            {
                go.transform.Find("txt").GetComponent<Text>().color = new Color(0.254902f, 0.4823529f, 0.854902f, 1f);
            }
        }

        /// <summary>
        /// Flips background music between muted and open based on SoundMgr's current state.
        /// SetSwitchInitStatus then redraws both switch images from SoundMgr, so the images cannot
        /// drift from the real state.
        /// </summary>
        void SwitchBgAudioFun()
        {
            QDebug.Log("UISetting Test SwitchBgAudioFun 9");
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (SoundMgr.Instance.BgAudioMuted())
            {
                SoundMgr.Instance.OpenBgAudio();
            }
            else
            {
                SoundMgr.Instance.MuteBgAudio();
            }
            SetSwitchInitStatus();
        }

        /// <summary>
        /// Reads both mute flags from SoundMgr each time. The switch images never keep state of
        /// their own.
        /// </summary>
        void SetSwitchInitStatus()
        {
            SetSwitchBtnImg(Button_soundSwitch, !SoundMgr.Instance.BgAudioMuted());
            SetSwitchBtnImg(Button_soundEffectSwitch, !SoundMgr.Instance.EffectAudioMuted());
        }

        /// <summary>
        /// Shows exactly one of img_on and img_off under the given button, according to isopen.
        /// </summary>
        void SetSwitchBtnImg(Button buttonp, bool isopen)
        {
            if (isopen)
            {
                buttonp.transform.Find("img_on").gameObject.SetActive(true);
                buttonp.transform.Find("img_off").gameObject.SetActive(false);
            }
            else
            {
                buttonp.transform.Find("img_on").gameObject.SetActive(false);
                buttonp.transform.Find("img_off").gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The effect-audio counterpart of SwitchBgAudioFun. It ends by redrawing both switches.
        /// </summary>
        void SwitchEffectAudioFun()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (SoundMgr.Instance.EffectAudioMuted())
            {
                SoundMgr.Instance.OpenEffectAudio();
            }
            else
            {
                SoundMgr.Instance.MuteEffectAudio();
            }
            SetSwitchInitStatus();
        }

        /// <summary>
        /// Flips UISettingMgr.IsVibrateOn and then redraws the two audio switch images.
        /// </summary>
        void VibrateSwitchFun()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (MonoSingleton<UISettingMgr>.Instance.IsVibrateOn)
            {
                MonoSingleton<UISettingMgr>.Instance.IsVibrateOn = false;
            }
            else
            {
                MonoSingleton<UISettingMgr>.Instance.IsVibrateOn = true;
            }
            SetSwitchInitStatus();
        }

        /// <summary>
        /// Plays the click sound, then asks LORSANEXManager to show its help screen.
        /// </summary>
        void kefuFun()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            MonoSingleton<LORSANEXManager>.Instance.ShowAiHelp();
        }

        /// <summary>
        /// Both branches wait for the click sound's callback. A non-empty VerDataConfig.AppVersion
        /// opens UIVersionTipView and returns; otherwise a one-button tip shows the app version.
        /// </summary>
        void versionFun()
        {
            SoundMgr.Instance.PlayVoiceWithCallback("btn_click_positive", () =>
            {
                if (!String.IsNullOrEmpty(VerDataConfig.AppVersion))
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIVersionTipView>();
                    return;
                }
                // Example: with Application.version 1.2.3, the tip shows the label, then 1.2.3,
                // then the integer version string wrapped in a size-18 rich-text tag.
                var verStr = "当前版本：" + Application.version + " <size=18>(" + AppInfoManager.GetVersionIntStr() + ")</size>";
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("版本", verStr, "确 定");
            });
        }

        /// <summary>
        /// After the click sound, a verified user only gets a short tip. Otherwise
        /// RealNameVerifiedMgr.tipTitle is set before UIAttestationView opens.
        /// </summary>
        void renzhengFun()
        {
            SoundMgr.Instance.PlayVoiceWithCallback("btn_click_positive", () => {

                if (RealNameVerifiedMgr.Instance.isVerified)
                {
                    GameCommon.ShowTips("您已完成实名认证");
                }
                else
                {
                    RealNameVerifiedMgr.Instance.tipTitle = "根据国家新闻出版署发布的《关于防止未成年人沉迷网络游戏的通知》要求，必须进行实名认证才能完整体验游戏。";
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIAttestationView>();
                }
            });
        }

        /// <summary>
        /// Shows exactly one of the two verification images under Button_renzheng, read from
        /// RealNameVerifiedMgr.isVerified when called.
        /// </summary>
        void showrenzhengInfo()
        {
            if (RealNameVerifiedMgr.Instance.isVerified)
            {
                Img_renzheng_on.SetActive(true);
                Img_renzheng_off.SetActive(false);
            }
            else
            {
                Img_renzheng_on.SetActive(false);
                Img_renzheng_off.SetActive(true);
            }
        }

        /// <summary>
        /// The two barrage windows close and the sound plays before the table check. A refused
        /// logout inside a table game still closes those windows.
        /// </summary>
        void OnClickLogoutBtn()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
            SoundMgr.Instance.PlayVoice("effect_btn_close");

            // 防止在牌桌里切换账号
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                GameCommon.ShowTips("牌桌内无法切换帐号");
                return;
            }

            // When LobbyMgr.showBuyuIcon is set, the click is tracked and UIExitView opens.
            // Otherwise logout goes straight through LORSANEXManager.
            if (MonoSingleton<LobbyMgr>.Instance.showBuyuIcon)
            {
                MonoSingleton<GAManager>.Instance.track("HallClickExitButton");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIExitView>();
            }
            else
            {
                MonoSingleton<LORSANEXManager>.Instance.LoginOutFun("SettingViewExitBtnFunc");
            }
        }

        /// <summary>
        /// Each document button first switches PrivaceUpdateMgr to its document, then opens it in
        /// the sound callback. The switch must come first so GetUrlAndOpen uses the chosen
        /// document.
        /// </summary>
        void policyFun()
        {
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToPrivace();
            SoundMgr.Instance.PlayVoiceWithCallback("btn_click_positive", () =>
            {
                MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
            });
        }

        void childPolicyFun()
        {
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToChildPolicy();
            SoundMgr.Instance.PlayVoiceWithCallback("btn_click_positive", () =>
            {
                MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
            });
        }

        void ruleFun()
        {
            MonoSingleton<PrivaceUpdateMgr>.Instance.SwitchToUserProtocol();
            SoundMgr.Instance.PlayVoiceWithCallback("btn_click_positive", () =>
            {
                MonoSingleton<PrivaceUpdateMgr>.Instance.GetUrlAndOpen();
            });
        }

        /// <summary>
        /// The UIDeleteAccount window opens only in the click sound's callback.
        /// </summary>
        void onClickDeleteUser()
        {
            SoundMgr.Instance.PlayVoiceWithCallback("btn_click_positive", () => {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDeleteAccount>();
            });
        }
        /// <summary>
        /// Pushes both share settings to UISettingMgr before the close sound plays. The fallback
        /// read here is 1 when a key is unset, matching InitShareSetting.
        /// </summary>
        void closeView()
        {
            int tableSG = PlayerPrefs.GetInt("ShareTableSetting", 1);
            int receiceSG = PlayerPrefs.GetInt("ReceiceShareTableSetting", 1);
            MonoSingleton<UISettingMgr>.Instance.SetShareTableSettingVo(tableSG, receiceSG);

            // Resetting defaultTabIndex and closing the window both wait for the close sound
            // callback. The window stays open until then.
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
            {
                // The next time the window opens it starts on tab 0, unless something sets
                // defaultTabIndex before that.
                MonoSingleton<UISettingMgr>.Instance.defaultTabIndex = 0;
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISettingView>();
            });
        }

        /// <summary>
        /// IsEditorMode is set before the shared level selection window opens. That flag is the
        /// only difference between the two view2 buttons.
        /// </summary>
        void OpenCanjuEditor()
        {
            Singleton<CanjuLiveMgr>.Instance.IsEditorMode = true;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuLiveLevelSelView>();
        }

        void OpenCanjuZB()
        {
            Singleton<CanjuLiveMgr>.Instance.IsEditorMode = false;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuLiveLevelSelView>();
        }

        /// <summary>
        /// isClearing is checked first, so a second click while a clear has started returns without
        /// restarting anything.
        /// </summary>
        void ClearUnUse()
        {
            if (isClearing)
            {
                return;
            }

            // The string form of StopCoroutine and StartCoroutine lets a running ClearUnUseIE be
            // stopped by name before a new one begins.
            StopCoroutine("ClearUnUseIE");
            StartCoroutine("ClearUnUseIE");
            isClearing = true;
        }

        /// <summary>
        /// Clears unused cache files from four YooAsset packages in order, skipping any that come
        /// back null. It waits for each async clear and then one more frame. The first package is
        /// fetched with TryGetPackage and the other three with GetPackage. Tips are shown before
        /// the first clear and after the last.
        /// </summary>
        IEnumerator ClearUnUseIE()
        {
            GameCommon.ShowTips("开始优化！");
            ResourcePackage package = YooAssets.TryGetPackage("DDZBSBMainPackage");
            if (package != null)
            {
                yield return package.ClearUnusedCacheFilesAsync();
            }
            yield return null;
            package = YooAssets.GetPackage(FishPluginsHelper.FishPackageName);
            if (package != null)
            {
                yield return package.ClearUnusedCacheFilesAsync();
            }
            yield return null;
            package = YooAssets.GetPackage(FishPluginsHelper.FishBasePackageName);
            if (package != null)
            {
                yield return package.ClearUnusedCacheFilesAsync();
            }
            yield return null;
            package = YooAssets.GetPackage(MjPluginsHelper.MJPackageName);
            if (package != null)
            {
                yield return package.ClearUnusedCacheFilesAsync();
            }
            yield return null;
            GameCommon.ShowTips("优化完成！");
        }
    }
}
