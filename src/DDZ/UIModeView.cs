/*
 * Builds the mode sub-hall screen. initView caches references by hierarchy path, enters the 3D
 * secondary hall and wires the buttons; OnEnable reads fields that initView assigns, so initView
 * must run first. OnEnable refreshes currencies, hides the button strip and starts LoadBtn, which
 * creates one button per LobbyEnterMgr entry across frames and then slides the strip in.
 * EventCenter events refresh currencies, the refund count, the bind-phone dot and the glory-road
 * grade, while BackBtnFunc and OnDestroy decide which window and 3D scene follow.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Newtonsoft.Json;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ
{
    public class UIModeView : UIBaseView
    {
        /// <summary>
        /// Decides where BackBtnFunc returns; null is treated like a return to the lobby.
        /// </summary>
        private UIModeData viewData;

        /// <summary>
        /// _scrollTrans is the strip LoadBtn slides in; _contentTrans is the parent every mode
        /// button is instantiated under, and it stays hidden until loading finishes.
        /// </summary>
        private RectTransform _scrollTrans;
        private RectTransform _contentTrans;

        private Text txtCoin;
        private Text txtDiamond;
        private Text txtFuka;
        //自由点券
        private Text _refundCount;
        private Transform _touxian;
        private Image titleBg;
        private Image titleName;
        private Text huizhangCount;


        private Text quickStartTxt;

        private Dictionary<string, List<string>> _modeRoomDic = new Dictionary<string, List<string>>();
     
        private Transform _groupTrans;
        private GameObject _refundCardObj;
        //有需绑定手机红点
        private GameObject _bindPhoneRedObj;
        /// <summary>
        /// urlImg and textI sit under _touxian and show the current glory-road grade's picture and
        /// name, filled by UpdateGloryRoadLevel.
        /// </summary>
        private URLRawImage urlImg;
        private Text textI;

        public override void initView()
        {
            
            // Sets the lobby stage and enters the 3D secondary hall around the base
            // initialisation; OnDestroy makes the matching ExitSecondaryHall call.
            Singleton<DDZ3DMgr>.Instance.SetLobbyStage();
            base.initView();
            Singleton<DDZ3DMgr>.Instance.EnterSecondaryHall();

            Transform topCoinsTr = transform.Find("BgRoot/Top/topCoins");
            var mat = transform.Find("BgRoot/bgRoom").GetComponent<Image>();
            if (mat != null)
            {
                // With From(), the background fades in from alpha 0 to its prefab alpha over 0.4
                // seconds.
                mat.DOFade(0, 0.4f).From();
            }

            _scrollTrans = transform.Find("ContentRoot/scrollTrans").GetComponent<RectTransform>();
            _contentTrans = transform.Find("ContentRoot/scrollTrans/Content").GetComponent<RectTransform>();

            // 刷新货币数量
            txtCoin = transform.Find("BgRoot/Top/topCoins/btn_coin/txtCoin").GetComponent<Text>();
            txtDiamond = transform.Find("BgRoot/Top/topCoins/btn_diamond/txtDiamond").GetComponent<Text>();
            txtFuka = transform.Find("BgRoot/Top/topCoins/btn_fuka/txtFuka").GetComponent<Text>();
            _bindPhoneRedObj = topCoinsTr.Find("btn_setting/bindPhoneRed").gameObject;
            
            // The bottom title block appears only when the glory-road feature is enabled, matching
            // the guard in UpdateGloryRoadLevel.
            GameObjectEx.SetActiveEx(transform.Find("ContentRoot/Bottom/Text").gameObject,GloryRoadMgr.Instance.IsEnable());
            _touxian = transform.Find("ContentRoot/Bottom/Text/touxian");
            titleBg= transform.Find("ContentRoot/Bottom/Text/touxian/diban").GetComponent<Image>();
           titleName= transform.Find("ContentRoot/Bottom/Text/touxian/wenzi").GetComponent<Image>();
            huizhangCount = transform.Find("ContentRoot/Bottom/Text/huizhang/countnum").GetComponent<Text>();
            //刷新自由点券
            _refundCount = topCoinsTr.Find("btn_cards/btn_refund/countBg/Count").GetComponent<Text>();
            _refundCardObj = topCoinsTr.Find("btn_cards/btn_refund").gameObject;
            // The refund button starts hidden; UpdateTableItemsInfo writes its count text.
            GameObjectEx.SetActiveEx(_refundCardObj, false);

            quickStartTxt = transform.Find("ContentRoot/Bottom/btn_quickStart/txt_quickStartRoom").GetComponent<Text>();

            urlImg = _touxian.Find("flagIcon").GetComponent<URLRawImage>();
            textI = _touxian.Find("flagIcon/name").GetComponent<Text>();

            topCoinsTr.Find("LayoutRoot").gameObject.SetActive(false);
            topCoinsTr.Find("btn_mail").gameObject.SetActive(false);
            topCoinsTr.Find("btn_feedback").gameObject.SetActive(false);
            
            UpdateGloryRoadLevel();
            //添加按钮监听
            RegisterBtnListener(topCoinsTr);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Runs on every enable, so currencies and the quick start label are current each time
            // the view is shown.
            UpdateUserDataInfo();
            MonoSingleton<DDZCanjuMgr>.Instance.HallIconCanClick = true;

            quickStartTxt.text = QuickStartLogicCtrl.Instance.quickStartShowStr;    
            // The strip stays hidden until LoadBtn reaches the mode count, so all buttons appear
            // together with the slide-in.
            GameObjectEx.SetActiveEx(_contentTrans.gameObject, false);
            StartCoroutine(LoadBtn());
            RefreshBindPhoneRed();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            //  如果是刷新子大厅，不退出子大厅场景 && 如果是关闭 好友房页面，并且 不退出 子大厅场景
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>() && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendRoomView>())
            {
                Singleton<DDZ3DMgr>.Instance.ExitSecondaryHall();
            }
        }

        public override void OnAddListener()
        {
            // Each Register here has an Unregister with the same id and handler in
            // OnRemoveListener; keep both lists in step when adding events.
            base.OnAddListener();
            //子大厅刷新玩家货币数量
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(EventEnum.EventId.UpdateTableItems_5703, UpdateTableItemsInfo);
            EventCenter.Instance.Register(EventEnum.EventId.RefreshBindPhoneRed_42000, RefreshBindPhoneRed);
            EventCenter.Instance.Register(EventEnum.EventId.UpdateGlobalRoadLevel_48000, UpdateGloryRoadLevel);
        }
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            //子大厅刷新玩家货币数量
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(EventEnum.EventId.UpdateTableItems_5703, UpdateTableItemsInfo);
            EventCenter.Instance.Unregister(EventEnum.EventId.RefreshBindPhoneRed_42000, RefreshBindPhoneRed);
            EventCenter.Instance.Unregister(EventEnum.EventId.UpdateGlobalRoadLevel_48000, UpdateGloryRoadLevel);
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            // The as-cast leaves viewData null for any data that is not UIModeData.
            this.viewData = viewData as UIModeData;
        }


        /// <summary>
        /// Does nothing while the feature is disabled, so urlImg keeps the visibility it already
        /// had.
        /// </summary>
        private void UpdateGloryRoadLevel()
        {
            if (GloryRoadMgr.Instance.IsEnable())
            {
                var curGrade = GloryRoadMgr.Instance.GetCurGrade();
                urlImg.gameObject.SetActive(true);
                urlImg.ImgUrl = GloryRoadMgr.Instance.GetGradeFloorPic(curGrade);
                textI.text = GloryRoadMgr.Instance.GetGradeName(curGrade);
            }
        }

        private void RefreshBindPhoneRed()
        {
            // The red dot shows only while the bind-phone activity is open and GetUserPhone
            // returns the string "0"; any other value hides it.
            _bindPhoneRedObj.SetActive(MonoSingleton<BindPhoneMgr>.Instance.IsActivityOpen() && MonoSingleton<BindPhoneMgr>.Instance.GetUserPhone() == "0");
        }

        /// <summary>
        /// Counts the entries LoadBtn has requested and is never reset, so on a later enable with
        /// an unchanged mode count LoadBtn finds it already at the total and only replays the
        /// slide-in.
        /// </summary>
        int loadBtnNum = 0;

        /// <summary>
        /// Each run handles one step: once loadBtnNum equals the ModeDataDict count, it reveals the
        /// strip and animates it; otherwise it increments the counter, starts a load for that
        /// entry, waits a frame and starts a new LoadBtn. With three entries, keys "1", "2" and "3"
        /// are requested over three frames and the slide-in plays on the fourth run.
        /// </summary>
        IEnumerator LoadBtn()
        {
            if (loadBtnNum == MonoSingleton<LobbyEnterMgr>.Instance.ModeDataDict.Count)
            {
                GameObjectEx.SetActiveEx(_contentTrans.gameObject, true);
                Sequence ss = DOTween.Sequence();
                // DOKill stops a slide left running from an earlier enable before the position is
                // reset.
                _scrollTrans.DOKill();
                // Starts 1100 units to the right, overshoots to -15 in 0.5 seconds, then settles
                // at 0 in 0.25 seconds.
                _scrollTrans.anchoredPosition = new Vector2(1100, 0);
                ss.Append(_scrollTrans.DOAnchorPosX(-15, 0.5f).SetEase(Ease.InOutQuad));
                ss.Append(_scrollTrans.DOAnchorPosX(0, 0.25f).SetEase(Ease.InOutQuad));
                yield break;
            }
            loadBtnNum++;
            // Keys are the counter as a string; a missing key creates no button but still counts
            // toward the total.
            if (MonoSingleton<LobbyEnterMgr>.Instance.ModeDataDict.TryGetValue(loadBtnNum.ToString(), out var data))
            {
                var prefabPath = "UI/Prefabs/View/LobbyEnter/mode_btn_common.prefab";
                // LoadAsync completes through a callback, so the slide-in may begin before every
                // button exists; each callback instantiates the shared prefab under _contentTrans
                // and fills it with the data it captured.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabPath, typeof(GameObject), (obj) =>
                {
                    var _item = GameObjectEx.TryAddComponent<mode_btn_common>(GameObject.Instantiate(obj as GameObject, _contentTrans));
                    _item.InitUi();
                    _item.SetData(data);
                });
            }

            // Waiting a frame before starting a fresh coroutine spreads the requests over frames
            // instead of issuing them all at once.
            yield return null;
            StartCoroutine(LoadBtn());
        }

        /// <summary>
        /// 刷新道具商店信息
        /// </summary>
        public void UpdateTableItemsInfo()
        {
            var res = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo();
            if (res != null)
            {
                if (res.refundCard != null)
                {
                    _refundCardObj.SetActive(false);
                    int refundCard = res.refundCard.count;
                    // Counts above 999 show as "999局", zero shows a bare "0" with no unit, and
                    // other counts append 局: 1500 gives "999局", 12 gives "12局".
                    if (refundCard > 999)
                    {
                        _refundCount.text = "999局";
                    }
                    else if (refundCard == 0)
                    {
                        _refundCount.text = "0";
                    }
                    else
                    {
                        _refundCount.text = refundCard.ToString() + "局";
                    }
                }
                else
                {
                    _refundCardObj.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 刷新用户数据情况
        /// </summary>
        public void UpdateUserDataInfo()
        {
            // Reads UserData at call time, so it reflects whatever is current when OnEnable or
            // event 1100 triggers it; the medal line wraps the earned count in a yellow rich-text
            // tag before the total.
            txtCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            txtDiamond.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            txtFuka.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
            //设置徽章
            huizhangCount.text = $"<color=yellow>{UserData.Instance.userTitleInfo.medals}</color>/{UserData.Instance.userTitleInfo.totalMedals}";
        }

        /// <summary>
        /// 段位特效图片选择
        /// </summary>
        private void TitleEffSelect()
        {
            // Background numbers 0, 1, 4 and 5 change nothing; 2 and 3 hide level3; any other
            // value also turns off both UIShiny effects and hides level2, so 7 leaves no shine and
            // neither level shown.
            switch (UserData.Instance.userTitleInfo.titleBgNum)
            {
                case 0:
                case 1:
                case 4:
                case 5:
                    break;
                case 2:
                case 3:
                    _touxian.Find("level3").gameObject.SetActive(false);
                    break;
                default:
                    titleBg.transform.GetComponent<Coffee.UIExtensions.UIShiny>().enabled = false;
                    titleName.transform.GetComponent<Coffee.UIExtensions.UIShiny>().enabled = false;
                    _touxian.Find("level2").gameObject.SetActive(false);
                    _touxian.Find("level3").gameObject.SetActive(false);
                    break;
            }
        }


        /// <summary>
        ///  添加按钮监听
        /// </summary>
        /// <param name="topCoins"></param>
        private void RegisterBtnListener(Transform topCoins)
        {
            //顶部点券（保留功能，跳转到子商城）
            GameCommon.RegisterButtonClickEvent(topCoins.Find("btn_cards/btn_refund"), RefundBtnFunc, true);
            // Top-bar buttons go through GameCommon.RegisterButtonClickEvent with handlers that
            // take the Button; the rest use onClick with parameterless handlers.
            GameCommon.RegisterButtonClickEvent(topCoins.Find("btn_coin"), CoinBtnFunc, true);
            GameCommon.RegisterButtonClickEvent(topCoins.Find("btn_diamond"), DiamondBtnFunc, true);
            GameCommon.RegisterButtonClickEvent(topCoins.Find("btn_setting"), SettingBtnFunc, true);

            transform.Find("BgRoot/Top/backbg/btn_back").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
            //玩法描述
            transform.Find("BgRoot/Top/roomTitle/btn_info").GetComponent<Button>().onClick.AddListener(InfoBtnFunc);

            transform.Find("ContentRoot/Bottom/btn_quickStart").GetComponent<Button>().onClick.AddListener(QuickStartBtnFunc);

            // The title badge and the medal count info button share TitleInfoBtnFunc.
            transform.Find("ContentRoot/Bottom/Text/touxian").GetComponent<Button>().onClick.AddListener(TitleInfoBtnFunc);

            transform.Find("ContentRoot/Bottom/Text/huizhang/countnum/title_info").GetComponent<Button>().onClick.AddListener(TitleInfoBtnFunc);
        }

        private void CoinBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Mode);
            EvmeTia.GAManager.Instance.track("ClickTopCoinButtonFromSubHall");
        }

        private void DiamondBtnFunc(Button btn)
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Mode);
			EvmeTia.GAManager.Instance.track("ClickTopDiamondButtonFromSubHall");
        }

        private void SettingBtnFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
        }

        /// <summary>
        /// 自由点券
        /// </summary>
        private void RefundBtnFunc(Button btn)
        {
            TeHuiInfoResult TeHuiResult = Singleton<DiscountStoreMgr>.Instance.GetTeHuiInfo();
            // Without cached discount info or its card list, it requests that info for
            // "refundCard" rather than opening the store; otherwise the refund page opens
            // directly.
            if (TeHuiResult == null || TeHuiResult.showBaseCardInfoList == null)
            {
                Singleton<DiscountStoreMgr>.Instance.SendTeHuiInfo("refundCard");
            }
            else
            {
                Singleton<DiscountStoreMgr>.Instance.OpenDiscountStoreRefund();
            }
        }
        /// <summary>
        /// 段位图标信息
        /// </summary>
        private void TitleInfoBtnFunc() { }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            //关闭二级房间因为是从二级房间回来的，并且刷新二级房间数据
            if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>())
            {
                // Order matters: OnDestroy keeps the 3D secondary hall while UISecondaryHallView
                // is still active, so that window is closed before this view.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISecondaryHallView>();
                EventCenter.Instance.SendEvent(EventEnum.EventId.SecondaryHallViewJustRefreshData_3002);
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIModeView>();
            // A null viewData or a Lobby return reopens the lobby; DualDanTask sets the task entry
            // type and requests dual-dan info; any other value only closes the windows.
            if (viewData == null || viewData.returnView == UIModeReturnView.Lobby)
            {
                MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
                return;
            }
            if (viewData.returnView == UIModeReturnView.DualDanTask)
            {
                Singleton<DualDanMainMgr>.Instance.entryType = DualDanEntryType.TASK;
                Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
            }
        }

        private void InfoBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleView>();
        }

        private void QuickStartBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
            // The analytics payload pairs the fixed "card1" tag with the current mode's label.
            string[] gaArray = new string[] { "card1", QuickStartLogicCtrl.Instance.GetCurrentModeGA() };
            GAManager.Instance.track(GAManager.EventType.game, "ClickStartQuicklyInSubHall", gaArray);
        }
    }
}
