/*
 * Shows the coin top-up tip window in a layout chosen from UIWXJBGiftMgr.Instance.wxjbTipType and
 * wxjbUse.userState, then hands off to GameStart, which continues or restarts whichever game table
 * is open. initView caches the child objects and the toggle handler. Every OnEnable runs SetView,
 * which picks the cat animation, the use, free or free-over panel, or a bare toast, and the panel
 * setters rewire the buttons and start timer coroutines. GameStart can be reached from button
 * clicks, the short countdown, the expiry timer, the end of the cat animation and the delayed
 * toast, and each of these ends by closing this window. OnDisable resets the shared tip type to -1
 * and isRestartGame to true.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class UIWXJBUseTipView : UIBaseView
    {
        /// <summary>
        /// These paths are relative to this view's transform. Find returns null for a missing
        /// child, so the GetComponent or .gameObject calls in initView would then throw.
        /// </summary>
        private const string btn_mask_path = "BgRoot/mask";
        private const string AniCat_path = "ContentRoot/WXJB_Cat";
        private const string Window_path = "ContentRoot/window";
        private const string UseView_path = "ContentRoot/window/UseView";
        private const string FreeView_path = "ContentRoot/window/FreeView";
        private const string FreeOverView_path = "ContentRoot/window/FreeOverView";
        private const string btn_x_path = "ContentRoot/window/btn_x";
        private const string toggle_set_path = "ContentRoot/WXJB_Cat/SetToggle";

        Button btn_mask;
        GameObject AniCat;
        GameObject Window;
        GameObject UseView;
        GameObject FreeView;
        GameObject FreeOverView;
        Button btn_x;

        /// <summary>
        /// toggle_set sits under the cat object, so it can only be visible while AniCat is active.
        /// </summary>
        Toggle toggle_set;
        public override void initView()
        {
            base.initView();
            btn_mask = transform.Find(btn_mask_path).GetComponent<Button>();
            AniCat = transform.Find(AniCat_path).gameObject;
            Window = transform.Find(Window_path).gameObject;
            UseView = transform.Find(UseView_path).gameObject;
            FreeView = transform.Find(FreeView_path).gameObject;
            FreeOverView = transform.Find(FreeOverView_path).gameObject;
            btn_x = transform.Find(btn_x_path).GetComponent<Button>();
            toggle_set = transform.Find(toggle_set_path).GetComponent<Toggle>();

            toggle_set.onValueChanged.RemoveAllListeners();
            // Each change writes a PlayerPrefs float under wxjb_close_24h: the current Unix time
            // in seconds when the toggle is switched on, and -1 when it is switched off.
            toggle_set.onValueChanged.AddListener((isOn) =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                float result;
                if (isOn)
                {
                    DateTime timeStamp = DateTime.Now.ToUniversalTime();
                    // 621355968000000000 is DateTime(1970, 1, 1).Ticks, and one tick is 100 ns.
                    // Subtracting it from the UTC ticks and dividing by 10,000,000 therefore gives
                    // whole seconds since the Unix epoch.
                    long unixtimestampLong = (timeStamp.Ticks - 621355968000000000) / 10000000;
                    result = unixtimestampLong;
                }
                else
                {
                    result = -1;
                }

                // SetFloat updates PlayerPrefs at once, but Unity writes PlayerPrefs to disk only
                // on a normal quit or on an explicit PlayerPrefs.Save.
                PlayerPrefs.SetFloat("wxjb_close_24h", result);
            });

        }
        protected override void OnEnable()
        {
            // SetView runs on every enable, so each opening lays out the window from the manager's
            // current state.
            base.OnEnable();
            SetView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            // The tip type is read here before it is reset below. Swapping these lines would stop
            // UI_PUSH_WINDOW_CLOSED from ever being sent.
            if (UIWXJBGiftMgr.Instance.wxjbTipType == 0)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
            UIWXJBGiftMgr.Instance.wxjbTipType = -1;
            // With isRestartGame back to true, a later GameStart(false) no longer takes its early
            // close-only path until the manager clears the flag again.
            UIWXJBGiftMgr.Instance.isRestartGame = true;
        }
        void SetView()
        {
            // Types 0 and 2 take the same path. The window is shown without the cat, with the free
            // panel for userState 3 and the use panel for userState 4. Any other state leaves the
            // window shown with its sub-panels as they were.
            if (UIWXJBGiftMgr.Instance.wxjbTipType == 0)
            {
                AniCat.SetActive(false);
                Window.SetActive(true);
                if (UIWXJBGiftMgr.Instance.wxjbUse.userState == 3)//正在使用道具省时状态
                {
                    SetFreeView();
                }
                else if (UIWXJBGiftMgr.Instance.wxjbUse.userState == 4)//正在使用金币补足状态
                {
                    SetUseView();
                }
            }
            else if (UIWXJBGiftMgr.Instance.wxjbTipType == 2)
            {
                AniCat.SetActive(false);
                Window.SetActive(true);
                if (UIWXJBGiftMgr.Instance.wxjbUse.userState == 3)//正在使用道具省时状态
                {
                    SetFreeView();
                }
                else if (UIWXJBGiftMgr.Instance.wxjbUse.userState == 4)//正在使用金币补足状态
                {
                    SetUseView();
                }
            }
            else if (UIWXJBGiftMgr.Instance.wxjbTipType == 1)
            {
                // Type 1 shows the free-over panel only for userState 1 with an expired free item.
                // For states 3 and 4 it plays the cat animation and lets closeAniCat decide what
                // follows. Any other state changes no panel.
                if (UIWXJBGiftMgr.Instance.wxjbUse.userState == 1 && UIWXJBGiftMgr.Instance.wxjbUse.isFreeItemExpire == 1)//免费使用道具且金币补足道具到期时
                {
                    AniCat.SetActive(false);
                    Window.SetActive(true);
                    SetFreeOverView();
                }
                else if (UIWXJBGiftMgr.Instance.wxjbUse.userState == 3 || UIWXJBGiftMgr.Instance.wxjbUse.userState == 4)
                {
                    AniCat.SetActive(true);
                    Window.SetActive(false);
                    StartCoroutine(closeAniCat());
                }
            }
            else if (UIWXJBGiftMgr.Instance.wxjbTipType == 4)
            {
                // Type 4 shows no panel at all. The mask image, the cat and the window are hidden,
                // a toast reports the coin total, and GameStart(false) follows after a
                // DelayExecute delay of 1.
                btn_mask.GetComponent<Image>().enabled = false;
                AniCat.SetActive(false);
                Window.SetActive(false);
                if (UIWXJBGiftMgr.Instance.wxjbUse.isLast == 1)
                {
                    GameCommon.ShowTips($"最后1次将金币为您补足至{countNum(UIWXJBGiftMgr.Instance.wxjbUse.coinCount)}");
                }
                else
                {
                    GameCommon.ShowTips($"已成功将您的金币补足至{countNum(UIWXJBGiftMgr.Instance.wxjbUse.coinCount)}");
                }

                GameCommon.DelayExecute(1, (args) =>
                {
                    GameStart(false);
                }, null);
            }
            // This runs for every tip type, including ones no branch matched. It shows the toggle
            // only for userState 4, and the toggle appears only if the cat is also active.
            toggle_set.gameObject.SetActiveEx(UIWXJBGiftMgr.Instance.wxjbUse.userState == 4);
        }
        /// <summary>
        /// Use panel: shows the coin amount, starts a countdown on the start button that ends in
        /// GameStart(true), and wires the start, close and mask handlers. Listeners are cleared
        /// before adding because SetView runs on every enable.
        /// </summary>
        void SetUseView()
        {
            UseView.SetActive(true);
            FreeView.SetActive(false);
            FreeOverView.SetActive(false);
            Button btn_start = UseView.transform.Find("btn_start").GetComponent<Button>();
            var txt_num = UseView.transform.Find("txt_num").GetComponent<Text>();
            txt_num.text = countNum(UIWXJBGiftMgr.Instance.wxjbUse.coinCount);
            // contdown shows (2s), (1s) and (0s), each for one second, so GameStart(true) fires
            // about three seconds after this call unless the coroutine is stopped first.
            StartCoroutine(contdown(btn_start.transform.Find("txt_limittime").GetComponent<Text>(), 2));
            btn_start.onClick.RemoveAllListeners();
            btn_start.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // In the lobby, the start button goes straight to quick start; anywhere else,
                // GameStart(true) picks the open table. The countdown skips this check and always
                // goes through GameStart, whose last branch also quick-starts from the lobby.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILobbyView>())
                {
                    QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
                }
                else
                {
                    GameStart(true);
                }
            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                // Close and mask only close the window here and start no game.
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBUseTipView>();
            });
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBUseTipView>();
            });
        }
        /// <summary>
        /// Free panel: starts an expiry timer for the free item, shows the coin amount, and wires
        /// the same start, close and mask behaviour as the use panel.
        /// </summary>
        void SetFreeView()
        {
            UseView.SetActive(false);
            FreeView.SetActive(true);
            FreeOverView.SetActive(false);
            // For tip types other than 1, this timer runs alongside the start-button countdown
            // started below, and whichever reaches GameStart first starts the game.
            StartCoroutine(wxjbItemLimitTime(FreeView.transform.Find("txt_usingtime").GetComponent<Text>(), UIWXJBGiftMgr.Instance.wxjbUse.freeItemExpire));
            var txt_num = FreeView.transform.Find("txt_num").GetComponent<Text>();
            txt_num.text = countNum(UIWXJBGiftMgr.Instance.wxjbUse.coinCount);
            Button btn_start = FreeView.transform.Find("btn_start").GetComponent<Button>();
            // Type 1 reaches this panel only through closeAniCat after a first top-up. In that
            // case the countdown label is hidden and the button text is moved 30 units right, so
            // only the expiry timer or a click leads to GameStart.
            if (UIWXJBGiftMgr.Instance.wxjbTipType == 1)
            {
                FreeView.transform.Find("btn_start/Text").localPosition = new Vector2(FreeView.transform.Find("btn_start/Text").localPosition.x + 30, FreeView.transform.Find("btn_start/Text").localPosition.y);
                FreeView.transform.Find("btn_start/txt_limittime").gameObject.SetActive(false);
            }
            else
            {
                FreeView.transform.Find("btn_start/txt_limittime").gameObject.SetActive(true);
                StartCoroutine(contdown(btn_start.transform.Find("txt_limittime").GetComponent<Text>(), 2));
            }

            btn_start.onClick.RemoveAllListeners();
            btn_start.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILobbyView>())
                {
                    QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
                }
                else
                {
                    GameStart(true);
                }
            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBUseTipView>();
            });
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBUseTipView>();
            });
        }
        /// <summary>
        /// Free-over panel: logs a show event, shows the coin amount, and lets the player open the
        /// gift view. Dismissing this panel starts the game instead of only closing the window.
        /// </summary>
        void SetFreeOverView()
        {
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.infinitecointry);
            UseView.SetActive(false);
            FreeView.SetActive(false);
            FreeOverView.SetActive(true);
            var txt_num = FreeOverView.transform.Find("txt_num").GetComponent<Text>();
            txt_num.text = countNum(UIWXJBGiftMgr.Instance.wxjbUse.coinCount);
            Button btn_start = FreeOverView.transform.Find("btn_start").GetComponent<Button>();
            btn_start.onClick.RemoveAllListeners();
            btn_start.onClick.AddListener(() =>
            {
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.infinitecointry);
                // wxjbGiftType is set before SendMsgWXGiftViewInfo, so the manager already holds
                // type 1 when that request goes out.
                UIWXJBGiftMgr.Instance.wxjbGiftType = 1;
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                UIWXJBGiftMgr.Instance.SendMsgWXGiftViewInfo();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBUseTipView>();
            });
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                // Unlike the use and free panels, close and mask here call GameStart(false).
                GameStart(false);
            });
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                GameStart(false);
            });
        }

        /// <summary>
        /// Continues or restarts play at whichever table window is open, then always closes this
        /// window. When isRestartGame is false and canRestart is false, it only closes. The
        /// countdown and the use/free start buttons pass true; the toast, free-over dismiss, cat
        /// and expiry paths pass false.
        /// </summary>
        public void GameStart(bool canRestart)
        {
            if (!UIWXJBGiftMgr.Instance.isRestartGame)
            {
                if (!canRestart)
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBUseTipView>();
                    return;
                }
            }
            // The table checks form one else-if chain, so only the first open table in this order
            // is started. Because of &&, CanContinue runs only when its table window is open. It
            // always returns true and is called for its side effects.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>() && CanContinue())
            {
                TableMsgSender.Instance.SendReqContinueStart(false);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>() && CanContinue())
            {
                TableMsgSender.Instance.SendReqContinueStart(false);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
            {
                // The run, TDLZ and Erdou tables skip CanContinue. Each starts through its own
                // manager, sends the same room-data clear event, and closes only its own result
                // window.
                MonoSingleton<PaodekuaiManager>.Instance.StartGame();
                EventCenter.Instance.SendEvent(GameEvent.UI_GamePaodekuai_ClearRoomData);

                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanPDK>())
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>();
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                MonoSingleton<TiandilaiziManager>.Instance.StartGame();
                EventCenter.Instance.SendEvent(GameEvent.UI_GamePaodekuai_ClearRoomData);

                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanTDLZ>())
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTDLZ>();
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                MonoSingleton<ErDouManager>.Instance.StartGame();
                EventCenter.Instance.SendEvent(GameEvent.UI_GamePaodekuai_ClearRoomData);

                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanErDou>())
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>() && CanContinue())
            {
                MonoSingleton<Normal4Manager>.Instance.StartGame();

            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>() && CanContinue())
            {
                MonoSingleton<DDZBigBangManager>.Instance.StartGame();

            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGuanEgg>() && CanContinue())
            {
                MonoSingleton<DDZGuanEggManager>.Instance.StartGame();

            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>() && CanContinue())
            {
                MonoSingleton<GDYManager>.Instance.StartGame();
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTALVARIO>() && CanContinue())
            {
                MonoSingleton<TALVARIOManager>.Instance.StartGame();
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>() && CanContinue())
            {
                MonoSingleton<GDYManager_XL>.Instance.StartGame();
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>() && CanContinue())
            {
                MonoSingleton<DLJingdianManager>.Instance.StartGame();
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>() && CanContinue())
            {
                MonoSingleton<XLManager>.Instance.SendStartGame();
            }
            else if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>() && (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILobbyView>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreView>() || UIWXJBGiftMgr.Instance.wxjbTipType == 0 || UIWXJBGiftMgr.Instance.wxjbTipType == 2))
            {
                // This is the fallback when no listed table matched. It quick-starts only outside
                // the LongWangDou table, and only from the lobby or the store, or for tip types 0
                // and 2. If none of these holds, nothing starts and the window just closes.
                QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
            }

            // This check sits outside the chain, which is how the LongWangDou table is handled;
            // the chain's fallback excludes that table.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>() && CanContinue())
            {
                MonoSingleton<LWDManager>.Instance.StartGame();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWXJBUseTipView>();
        }
        /// <summary>
        /// Clears charge data, closes any open result window among JD, WuWangZha, Normal4, Bigbang,
        /// GuanEgg, SuperGuanEgg and XL, and sends UI_EXROOMTYPE_TYPE with Type_Normal. It always
        /// returns true, so in GameStart's conditions it only adds these steps before the start
        /// call.
        /// </summary>
        bool CanContinue()
        {
            EventCenter.Instance.SendEvent(GameEvent.UI_GameUIChargeLogicCtrl_ClearChargeData);

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanWuWangZha>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanWuWangZha>();

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanNormal4>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanBigbang>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>();

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGuanEgg>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGuanEgg>();

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanSuperGuanEgg>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanSuperGuanEgg>();

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanXL>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanXL>();

            EventCenter.Instance.SendEvent(GameEvent.UI_EXROOMTYPE_TYPE, RoomExitTypeEnum.Type_Normal);
            return true;
        }
        /// <summary>
        /// Plays the coin sound and waits 5.6 seconds of scaled game time while the cat is shown,
        /// then branches on isFirstAddCoin.
        /// </summary>
        IEnumerator closeAniCat()
        {
            SoundMgr.Instance.PlayVoice("wxjb_coin");
            yield return new WaitForSeconds(5.6f);
            // On the first top-up the full panel is shown. Later top-ups show only a toast and
            // then call GameStart(false).
            if (UIWXJBGiftMgr.Instance.wxjbUse.isFirstAddCoin == 1)
            {
                // This repeats SetView's type 0/2 layout. With type 1, SetFreeView then hides the
                // countdown, while SetUseView still starts one.
                AniCat.SetActive(false);
                Window.SetActive(true);
                if (UIWXJBGiftMgr.Instance.wxjbUse.userState == 3)//正在使用道具省时状态
                {
                    SetFreeView();
                }
                else if (UIWXJBGiftMgr.Instance.wxjbUse.userState == 4)//正在使用金币补足状态
                {
                    SetUseView();
                }
            }
            else
            {
                // isLast changes only the toast wording; both toasts show coinCount formatted by
                // countNum.
                if (UIWXJBGiftMgr.Instance.wxjbUse.isLast == 1)
                {
                    GameCommon.ShowTips($"最后1次将金币为您补足至{countNum(UIWXJBGiftMgr.Instance.wxjbUse.coinCount)}");
                }
                else
                {
                    GameCommon.ShowTips($"已成功将您的金币补足至{countNum(UIWXJBGiftMgr.Instance.wxjbUse.coinCount)}");
                }

                // When isRestartGame is false, GameStart(false) only closes the window.
                GameStart(false);
            }
        }
        /// <summary>
        /// Counts totaltime down to 0 inclusive, updating txt once per second, then calls
        /// GameStart(true). A negative totaltime skips the loop and calls GameStart at once.
        /// </summary>
        IEnumerator contdown(Text txt, int totaltime)
        {
            for (; totaltime >= 0; totaltime--)
            {
                txt.text = string.Format("({0}s)", totaltime);
                yield return new WaitForSeconds(1.0f);
            }
            GameStart(true);
            yield break;
        }

        /// <summary>
        /// Shortens coin amounts. From 100000000 up it divides by 1e8 and appends 亿; from 10000 up
        /// it divides by 1e4 and appends 万; otherwise it prints the plain number. For example,
        /// 150000 gives 15万, 250000000 gives 2.5亿, and 9999 stays 9999. The division is done in
        /// float, which keeps about seven significant digits.
        /// </summary>
        private string countNum(long num)
        {
            string strNum = num.ToString();
            if (num >= 100000000)
            {
                strNum = ((num) / 100000000f) + "亿";
            }
            else if (num >= 10000)
            {
                strNum = ((num) / 10000f) + "万";
            }
            return strNum;
        }
        /// <summary>
        /// expirTime is compared with the current Unix time in seconds, so it is an absolute UTC
        /// timestamp. Each second the text shows the remaining time from WXJBTimeLimitGet.
        /// </summary>
        IEnumerator wxjbItemLimitTime(Text txt, int expirTime)
        {
            for (; ; )
            {
                // The loop ends only once the current time is strictly past expirTime. A time that
                // has already passed goes straight to the 00:00 text.
                if (expirTime < (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds)
                {
                    break;
                }
                txt.text = UIWXJBGiftMgr.Instance.WXJBTimeLimitGet(expirTime) + "后权益失效";
                yield return new WaitForSeconds(1.0f);
            }
            txt.text = "00:00后权益失效";
            // After expiry it waits 2 seconds when the lobby is open and 1 second otherwise, then
            // calls GameStart(false).
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILobbyView>())
            {
                yield return new WaitForSeconds(2);
            }
            else
            {
                yield return new WaitForSeconds(1);
            }
            GameStart(false);
            yield break;
        }
    }
}
