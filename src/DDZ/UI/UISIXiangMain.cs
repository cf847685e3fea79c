/*
 * Runs a wheel-spin activity screen. It binds widgets, then draws the wheel plate, collection
 * formulas, countdown, VIP bonus and balances from SiXiangZhuanPanMgr's MainData, and plays spin
 * results from its DrawData. A button click sends a single, continuous or stop request through the
 * manager. The reply comes back as an event handled by DealDrawResult, which starts a timed wheel
 * animation and then the ShowTableReward coroutine. In continuous mode that coroutine sends the
 * next continuous request itself, so spins chain until a reply switches DrawData.method to stop or
 * a supreme prize ends the run. Click handling, the coroutine and ResetTableBtn all share
 * isPlayingTurnAni and turnTableState, and ResetTableBtn returns the screen to idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;
using UnityEngine.Events;
using DG.Tweening;
using System;
using System.Globalization;

namespace DDZ.UI
{

    /// <summary>
    /// Screen view built on UIBaseView: initView binds widgets through InitUi, while Awake sets
    /// music, hooks buttons and events and draws the first data.
    /// </summary>
    public class UISIXiangMain : UIBaseView
    {
        /// <summary>
        /// Widget references; InitUi overwrites all of them from UIRuntimeComponents in the
        /// declared order.
        /// </summary>
        public Text m_txtCoin_Text;
        public Text m_txtDiamond_Text;
        public Text m_txtActCoin_Text;
        public Text m_ui_leftTime_Text;
        public Text m_detailTxt_Text;
        public GameObject m_ui_task_top1_GameObject;
        public GameObject m_ui_task_top2_GameObject;
        public GameObject m_ui_eff_sixiang_dajiang_dianliang_GameObject;
        public Image m_vipImg_Image;
        public RectTransform m_content_RectTransform;
        public GameObject m_turntable_GameObject;
        public GameObject m_eff_zhuanquan_GameObject;
        public GameObject m_eff_zhuanquan_duan_GameObject;
        public GameObject m_ui_eff_xuanzhong_dajiang_GameObject;
        public GameObject m_ui_eff_xuanzhong_xiaojiang_GameObject;
        public RectTransform m_gift_RectTransform;
        public Text m_ui_tipsText_Text;
        public GameObject m_ui_jinbi_fly_GameObject;
        public GameObject m_ui_jinbifeixing_zhongdian_GameObject;
        public GameObject m_ui_sixiang_TuoWei_GameObject;
        public GameObject m_eff_ruchang_GameObject;
        public GameObject m_ui_btn_continue_GameObject;
        public GameObject m_ui_btn_stop_GameObject;
        public Text m_ui_Bigrewards_Text;
        public GameObject m_eff_shuaxin_GameObject;
        public RectTransform m_ui_fly_start_pos_RectTransform;
        public GameObject m_ui_reward_Preview_GameObject;

        /// <summary>
        /// Values compared against MButton.eventID in OnButtonClick; they must match the IDs stored
        /// on the buttons, so renumbering breaks the mapping.
        /// </summary>
        enum MButtonEventID
        {
            ui_reward_Preview = 1,
            _detailBtn = 2,
            ui_btn_once = 3,
            ui_btn_continue = 4,
            ui_btn_stop = 5,
            ui_back = 6,
            ui_help = 7,
            btn_coin = 8,
            btn_diamond = 9,
            btn_act_coin = 10,
        }

        /// <summary>
        /// Local handle on the manager's activity data, the same object the manager holds, so the
        /// plate edits made in DealDrawResult and ResetPlate are also seen through the manager.
        /// </summary>
        private SiXiangZhuanPanMainResult MainData;
        /// <summary>
        /// Last single or continuous result; a stop reply only patches its method and reward, so a
        /// reward coroutine already running sees the change.
        /// </summary>
        private SiXiangZhuanPanDrawResult DrawData;
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// PlayerPrefs key holding the time value saved when the supreme-prize preview was last
        /// shown automatically.
        /// </summary>
        string lastDayKey = "CheckAndShowBigestReward";
        /// <summary>
        /// Seconds a single spin animation runs before StopOnceTurn starts the reward sequence.
        /// </summary>
        private float TurnAniTimeLong = 6.2f;
        /// <summary>
        /// Seconds each continuous spin animation runs before its reward sequence starts.
        /// </summary>
        private float TurnAniTimeShort = 2.0f;
        /// <summary>
        /// Cover list of the previous result; DealDrawResult puts it on the plate and keeps the
        /// newest one here for the next draw.
        /// </summary>
        List<int> coverLast = new List<int>();
        // 轮盘状态 0：空闲状态 1：播放单次状态 2：播放连续状态
        private int turnTableState;
        /// <summary>
        /// True from the moment a spin is requested until ResetTableBtn or the reconnect handler
        /// clears it; while true only the stop button is accepted, and coin updates from events are
        /// held back.
        /// </summary>
        private bool isPlayingTurnAni = false;

        /// <summary>
        /// Binds widgets after the base view's own setup.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uc =
                this.gameObject.GetComponent<UIRuntimeComponents>();
            // The same CurrentObject call fills every field after Reset, so the order of these
            // lines pairs each field with a position in the component's stored objects; inserting
            // or moving a line shifts every field after it. An 'as' cast leaves a field null if
            // the stored object has another type.
            uc.Reset();

            m_txtCoin_Text = uc.CurrentObject() as Text;
            m_txtDiamond_Text = uc.CurrentObject() as Text;
            m_txtActCoin_Text = uc.CurrentObject() as Text;
            m_ui_leftTime_Text = uc.CurrentObject() as Text;
            m_detailTxt_Text = uc.CurrentObject() as Text;
            m_ui_task_top1_GameObject = uc.CurrentObject() as GameObject;
            m_ui_task_top2_GameObject = uc.CurrentObject() as GameObject;
            m_ui_eff_sixiang_dajiang_dianliang_GameObject = uc.CurrentObject() as GameObject;
            m_vipImg_Image = uc.CurrentObject() as Image;
            m_content_RectTransform = uc.CurrentObject() as RectTransform;
            m_turntable_GameObject = uc.CurrentObject() as GameObject;
            m_eff_zhuanquan_GameObject = uc.CurrentObject() as GameObject;
            m_eff_zhuanquan_duan_GameObject = uc.CurrentObject() as GameObject;
            m_ui_eff_xuanzhong_dajiang_GameObject = uc.CurrentObject() as GameObject;
            m_ui_eff_xuanzhong_xiaojiang_GameObject = uc.CurrentObject() as GameObject;
            m_gift_RectTransform = uc.CurrentObject() as RectTransform;
            m_ui_tipsText_Text = uc.CurrentObject() as Text;
            m_ui_jinbi_fly_GameObject = uc.CurrentObject() as GameObject;
            m_ui_jinbifeixing_zhongdian_GameObject = uc.CurrentObject() as GameObject;
            m_ui_sixiang_TuoWei_GameObject = uc.CurrentObject() as GameObject;
            m_eff_ruchang_GameObject = uc.CurrentObject() as GameObject;
            m_ui_btn_continue_GameObject = uc.CurrentObject() as GameObject;
            m_ui_btn_stop_GameObject = uc.CurrentObject() as GameObject;
            m_ui_Bigrewards_Text = uc.CurrentObject() as Text;
            m_eff_shuaxin_GameObject = uc.CurrentObject() as GameObject;
            m_ui_fly_start_pos_RectTransform = uc.CurrentObject() as RectTransform;
            m_ui_reward_Preview_GameObject = uc.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes the button list from UIRuntimeComponents and routes every button's clicks to
        /// OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uc =
               this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = uc.ButtonList;
            for (int ii = this.ButtonList.Count - 1; ii >= 0; --ii)
            {
                var mbutton = this.ButtonList[ii];
                this.AddButtonListener(mbutton);
            }
        }

        /// <summary>
        /// Detaches every button and empties the list; walking from the end keeps the indexes still
        /// to visit valid while RemoveButtonListener deletes entries.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int ii = this.ButtonList.Count - 1; ii >= 0; --ii)
            {
                var mbutton = this.ButtonList[ii];
                this.RemoveButtonListener(mbutton);
            }

            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        /// <summary>
        /// Adds the button to ButtonList if absent, and clears its listeners before adding
        /// OnButtonClick so repeated calls do not stack handlers.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener
                (
                    this.OnButtonClick
                );
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Switches to the activity music and scene name, hooks buttons and events, then draws the
        /// first state. InitView reads SiXiangZhuanPanMgr.MainData, so the manager must already
        /// hold activity data when this view wakes.
        /// </summary>
        protected override void Awake()
        {
            SoundMgr.Instance.StopAllVoice();
            SoundMgr.Instance.PlayBGAudio("sixiangzhuanpan_bgm", false, false);
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_sixiangzhuangpan");
            base.Awake();
            RegisterButton();
            RegisterEventHandler();
            InitView();
        }

        /// <summary>
        /// Hooks the view to manager and UI events; each Register here has a matching Unregister in
        /// UnRegisterEventHandler, and the two lists must stay in step so no handler outlives the
        /// view.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_VIPSTATE_REFRESH, OnRecUpdateVip);
            EventCenter.Instance.Register(1100, UpdateCoinDiamond);
            EventCenter.Instance.Register(UIEventType.UI_SIXIANG_MAIN_UPDATE, UpdateMainData);
            EventCenter.Instance.Register(UIEventType.UI_SIXIANG_DRAW_RESULT, DealDrawResult);
            EventCenter.Instance.Register(UIEventType.UI_SIXIANG_CLOSE_REWARDWIND, OnRecCloseReward);
            EventCenter.Instance.Register(1005, ServerReConnectHandler);
            EventCenter.Instance.Register(UIEventType.UI_SIXIANG_RESET_BTNSTATE, this.ResetTableBtn);
            EventCenter.Instance.Register(UIEventType.UI_SIXIANG_ACTIVE_OVER_REWARD, this.ShowReward);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_VIPSTATE_REFRESH, OnRecUpdateVip);
            EventCenter.Instance.Unregister(1100, UpdateCoinDiamond);
            EventCenter.Instance.Unregister(UIEventType.UI_SIXIANG_MAIN_UPDATE, UpdateMainData);
            EventCenter.Instance.Unregister(UIEventType.UI_SIXIANG_DRAW_RESULT, DealDrawResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SIXIANG_CLOSE_REWARDWIND, OnRecCloseReward);
            EventCenter.Instance.Unregister(1005, ServerReConnectHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_SIXIANG_RESET_BTNSTATE, this.ResetTableBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_SIXIANG_ACTIVE_OVER_REWARD, this.ShowReward);
        }

        /// <summary>
        /// The param is not used. If a continuous run was playing, it asks for the next continuous
        /// spin so the chain goes on. Otherwise, with a spin playing, it only clears the flag so
        /// buttons work again. With no spin playing it does nothing.
        /// </summary>
        private void ServerReConnectHandler(int param)
        {
            if (this.isPlayingTurnAni && this.DrawData != null && this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeContinuous))
            {
                Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanActiveMsg(SiXiangZhuanPanMgr.sendTypeContinuous);
            }
            else if (this.isPlayingTurnAni)
            {
                this.isPlayingTurnAni = false;
            }
        }
        /// <summary>
        /// Undoes Awake: stops voices, restores the collection screen's music and the hall scene
        /// name, then drops event and button hooks.
        /// </summary>
        protected override void OnDestroy()
        {
            SoundMgr.Instance.StopAllVoice();
            SoundMgr.Instance.PlayBGAudio(Singleton<ActivityCollectionMgr>.Instance.bgmPath, false, true);
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            UnRegisterEventHandler();
            base.OnDestroy();
            UnRegisterButton();
        }

        /// <summary>
        /// Draws the full screen from the manager's data and balances, then runs the daily preview
        /// check.
        /// </summary>
        public void InitView()
        {
            UpdateMainData();
            UpdateCoinDiamond();
            CheckAndShowBigestReward();
        }

        public void CheckAndShowBigestReward()
        {
            // Shows the supreme-prize preview at most once per day, judged by GameCommon.IsSameDay
            // on the stored value. The stored string, or the fixed default when none is saved,
            // must parse as a long or long.Parse throws. The new time is saved before the window
            // opens.
            if (!GameCommon.IsSameDay(long.Parse(PlayerPrefs.GetString(this.lastDayKey, "1709782060"))))
            {
                PlayerPrefs.SetString(this.lastDayKey, GameCommon.NowTimerSeconds().ToString());
                this.ShowBigestReward();
                // Invoke calls by method name, so renaming FlyBigestReward breaks this without a
                // compile error; 2.2 s matches the wait ShowTableReward uses after the same
                // preview.
                Invoke("FlyBigestReward", 2.2f);
            }
        }

        /// <summary>
        /// Moves the trail effect from its current position onto the preview button over 0.5 s and
        /// hides it when the move ends.
        /// </summary>
        public void FlyBigestReward()
        {
            this.m_ui_sixiang_TuoWei_GameObject.SetActiveEx(true);
            this.m_ui_sixiang_TuoWei_GameObject.transform.DOMove
            (
                this.m_ui_reward_Preview_GameObject.transform.position,
                0.5f
            ).OnComplete
            (
                () =>
                {
                    this.m_ui_sixiang_TuoWei_GameObject.SetActiveEx(false);
                }
            );
        }

        /// <summary>
        /// Opens the animation window for MainData.supremeItem, so MainData must be loaded first.
        /// </summary>
        public void ShowBigestReward()
        {
            UIStoreDecorationTableAniData aniData = new UIStoreDecorationTableAniData();
            aniData.kindId = this.MainData.supremeItem;
            aniData.isShowBg = 0;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreDecorationTableAni>(null, aniData);
        }

        public void OnButtonClick(MButton mButton)
        {
            if (null == mButton)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }

            // While a spin runs, every button except stop is refused with a tip, which keeps once,
            // continue and back from firing while the wheel animates.
            if (this.isPlayingTurnAni && mButton.eventID != (int)MButtonEventID.ui_btn_stop)
            {
                GameCommon.ShowTips("转盘停止后可操作");
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.ui_back:
                    {
                        // Closes this view and requests fresh collection info.
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISIXiangMain>(true);
                        Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
                        break;
                    }
                case (int)MButtonEventID.btn_coin:
                    {
                        // Once the store opens, event 1100 (the one UpdateCoinDiamond listens to)
                        // refreshes balances, and the second event picks the coin tab.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                        {
                            EventCenter.Instance.SendEvent(1100);
                            EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "coin");
                        });
                        break;
                    }
                case (int)MButtonEventID.btn_diamond:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>((view) =>
                        {
                            EventCenter.Instance.SendEvent(1100);
                            EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "diamond");
                        });
                        break;
                    }
                case (int)MButtonEventID.btn_act_coin:
                    {
                        Singleton<SiXiangZhuanPanMgr>.Instance.OpenShopView(1);
                        break;
                    }
                // Logs an analytics event, then opens the same preview the daily check shows.
                case (int)MButtonEventID.ui_reward_Preview:
                    {
                        string[] arrKV =
                        {
                            "card1",
                            "sixiang_zhuanpan",
                            "card2",
                            "review"
                        };
                        GAManager.Instance.track(GAManager.EventType.game, "activity_collection", arrKV);
                        this.ShowBigestReward();
                        break;
                    }
                case (int)MButtonEventID._detailBtn:
                    {
                        // vipK is null when the manager has no MainData; the detail view gets
                        // whatever list is there before InitContent runs.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>((view) =>
                        {
                            (view as UITurntableGameDetailView).vipBonusList = Singleton<SiXiangZhuanPanMgr>.Instance.MainData?.vipK;
                            (view as UITurntableGameDetailView).InitContent();
                        });
                        break;
                    }
                case (int)MButtonEventID.ui_btn_once:
                    {
                        // The flag is set before the request so a second click cannot send another
                        // spin while the reply is pending; it stays set until ResetTableBtn.
                        this.isPlayingTurnAni = true;
                        string[] arrKV =
                        {
                            "card1",
                            "sixiang_zhuanpan",
                            "card2",
                            "turn_once"
                        };
                        GAManager.Instance.track(GAManager.EventType.game, "activity_collection", arrKV);
                        Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanActiveMsg(SiXiangZhuanPanMgr.sendTypeSingle);
                        break;
                    }
                case (int)MButtonEventID.ui_btn_continue:
                    {
                        this.isPlayingTurnAni = true;
                        string[] arrKV =
                        {
                            "card1",
                            "sixiang_zhuanpan",
                            "card2",
                            "turn_more"
                        };
                        GAManager.Instance.track(GAManager.EventType.game, "activity_collection", arrKV);
                        Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanActiveMsg(SiXiangZhuanPanMgr.sendTypeContinuous);
                        break;
                    }
                // Stop leaves the flags alone: its reply only updates DrawData, and the running
                // ShowTableReward ends the chain when it next checks the method.
                case (int)MButtonEventID.ui_btn_stop:
                    {
                        string[] arrKV =
                        {
                            "card1",
                            "sixiang_zhuanpan",
                            "card2",
                            "stop"
                        };
                        GAManager.Instance.track(GAManager.EventType.game, "activity_collection", arrKV);
                        Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanActiveMsg(SiXiangZhuanPanMgr.sendTypeStop);
                        break;
                    }
                case (int)MButtonEventID.ui_help:
                    {
                        // If the rule config entry is missing nothing opens; a missing title or
                        // content leaves that field at its default.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out BaseConfigItem item, "siXiang"))
                        {
                            CommonRuleViewData ruleView = new CommonRuleViewData();
                            if (item.TryGetString(out string title, "title"))
                            {
                                ruleView.title = title;
                            }
                            if (item.TryGetString(out string content, "content"))
                            {
                                ruleView.content = content;
                            }
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, ruleView);
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Takes a fresh MainData from the manager and redraws every part of the screen. Saving
        /// plateInfo.cover in coverLast gives DealDrawResult the cover state that is on screen
        /// before the next draw.
        /// </summary>
        public void UpdateMainData()
        {
            this.MainData = Singleton<SiXiangZhuanPanMgr>.Instance.MainData;
            UpdatePlate();
            UpdateFormula();
            UpdateLeftTime();
            UpdateVip();
            BigReward(this.MainData.supremeHasGot);
            this.coverLast = this.MainData.plateInfo.cover;
        }

        /// <summary>
        /// Asks the manager to reload activity data after a VIP change, then redraws the VIP part
        /// at once from the data already held.
        /// </summary>
        public void OnRecUpdateVip()
        {
            Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanMsg();
            UpdateVip();
        }

        public void UpdateVip()
        {
            // PrivilegeLevel picks both the icon path and the vipK entry, so vipK needs an entry
            // for every level that can occur; for example level 3 with vipK[3] = 15 shows a 15%
            // bonus line.
            GameCommon.LoadImage(this.m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_{0}.png", MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel));
            this.m_detailTxt_Text.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>", this.MainData.vipK[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]);
        }

        /// <summary>
        /// hasGot 0 shows the first top block and 1 the second; any other value hides both. The
        /// amount uses the current culture's N0 format, so 100000000000 shows as 100,000,000,000
        /// under an English culture.
        /// </summary>
        public void BigReward(int hasGot)
        {
            this.m_ui_task_top1_GameObject.SetActiveEx(hasGot == 0);
            this.m_ui_task_top2_GameObject.SetActiveEx(hasGot == 1);
            this.m_ui_Bigrewards_Text.text = this.MainData.supremeChips.ToString("N0", System.Globalization.CultureInfo.CurrentCulture);
        }

        public void UpdateLeftTime()
        {
            // Starts a countdown coroutine on the time label, counting to MainData.endTime.
            StartCoroutine(GameCommon.IELeftTimeCountdown(this.m_ui_leftTime_Text, this.MainData.endTime, "剩余时间：", ""));
        }

        /// <summary>
        /// Coins are left alone during a spin so the coin label changes only when ShowCoinFly's
        /// coin lands; diamonds and activity coins update at once.
        /// </summary>
        public void UpdateCoinDiamond()
        {
            if (!this.isPlayingTurnAni)
            {
                UpdateCoin();
            }
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            m_txtActCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.raffleCoin);
        }

        public void UpdateCoin()
        {
            // The coin display is the sum of chip and tableChip.
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip + UserData.Instance.tableChip);
        }

        /// <summary>
        /// Child i of the gift container shows plate slot (pointPos + i) % 8, so child 0 always
        /// shows the slot at the pointer. With pointPos 3, child 0 shows slot 3 and child 7 shows
        /// (3 + 7) % 8 = 2. The plate lists need at least eight entries and the container at least
        /// bottom.Count children. DealDrawSingleResult and DealDrawContinuousResult also call this
        /// by name through Invoke.
        /// </summary>
        private void UpdatePlate()
        {
            for (int i = 0; i < this.MainData.plateInfo.bottom.Count; i++)
            {
                SIXiangMain_table_item item = this.m_gift_RectTransform.GetChild(i).gameObject.TryAddComponent<SIXiangMain_table_item>();
                int index = (this.MainData.plateInfo.pointPos + i) % 8;
                item.SetData(this.MainData.plateInfo.bottomChips[index], this.MainData.plateInfo.coverChips[index],
                    this.MainData.plateInfo.cover[index], this.MainData.plateInfo.bottom[index]);
            }
        }

        /// <summary>
        /// Binds cell i of the content container to formula i; the container needs a child for each
        /// formula.
        /// </summary>
        private void UpdateFormula()
        {
            for (int i = 0; i < this.MainData.formulaInfo.formulas.Count; i++)
            {
                this.m_content_RectTransform.GetChild(i).gameObject.TryAddComponent<SIXiangMain_animal_cell>().
                    SetData(i, this.MainData.formulaInfo);
            }
        }
        /// <summary>
        /// State 1 plays the long clip and state 2 the short clip, each with its own sound and with
        /// the playing flag set. Any other value plays the default clip and changes neither sound
        /// nor flag.
        /// </summary>
        private void ShowTurnAni(int state = 0)
        {
            Animator anim = this.m_turntable_GameObject.transform.GetComponent<Animator>();
            string name = "eff_sixiang_turntable";
            if (state == 1)
            {
                this.isPlayingTurnAni = true;
                name = "turntable_chang";
                // 首次旋转
                SoundMgr.Instance.PlayWavVoice("zhuanPan_zhuanyici", null, false);
            }
            else if (state == 2)
            {
                this.isPlayingTurnAni = true;
                name = "turntable_duan";
                // 连续旋转
                SoundMgr.Instance.PlayWavVoice("zhuanPan_lianxuzhuan", null, false);
            }
            anim.Play(name);
        }

        /// <summary>
        /// Called by name through Invoke after the long spin. It sets the state to idle and starts
        /// the reward sequence, while buttons stay locked until ResetTableBtn.
        /// </summary>
        private void StopOnceTurn()
        {
            this.turnTableState = 0;
            StartCoroutine(this.ShowTableReward());
        }

        /// <summary>
        /// Continue shows only when idle and stop only during a continuous run, so during a single
        /// spin (state 1) both are hidden.
        /// </summary>
        private void SwitchContuniousState()
        {
            this.m_ui_btn_continue_GameObject.SetActiveEx(this.turnTableState == 0);
            this.m_ui_btn_stop_GameObject.SetActiveEx(this.turnTableState == 2);
        }

        /// <summary>
        /// Routes the manager's newest DrawData by its method.
        /// </summary>
        private void DealDrawResult()
        {
            UpdateCoinDiamond();

            if (SiXiangZhuanPanMgr.sendTypeSingle.Equals(Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.method))
            {
                // The plate takes the cover saved from the previous result plus the new pointer
                // position, while the new cover waits in coverLast. Example: the screen shows
                // cover A and the reply brings B. The plate then shows A at the new pointPos, and
                // coverLast becomes B, which the next reply puts on screen.
                this.DrawData = Singleton<SiXiangZhuanPanMgr>.Instance.DrawData;
                // 更新数据， 避免刷新当前转盘
                this.MainData.plateInfo.cover = this.coverLast;
                this.coverLast = this.DrawData.plateInfo.cover;
                this.MainData.plateInfo.pointPos = this.DrawData.pointPos;
                this.DealDrawSingleResult();
            }
            else if (SiXiangZhuanPanMgr.sendTypeContinuous.Equals(Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.method))
            {
                this.DrawData = Singleton<SiXiangZhuanPanMgr>.Instance.DrawData;
                // 更新数据， 避免刷新当前转盘
                this.MainData.plateInfo.cover = this.coverLast;
                this.coverLast = this.DrawData.plateInfo.cover;
                this.MainData.plateInfo.pointPos = this.DrawData.pointPos;
                this.DealDrawContinuousResult();
            }
            else if (SiXiangZhuanPanMgr.sendTypeStop.Equals(Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.method))
            {
                // A stop reply does not replace DrawData. It only sets the method to stop and,
                // when non-empty, the reward list, so the ShowTableReward run still in progress
                // reads the stop at its next check and ends the chain. An empty stop reward keeps
                // the last draw's reward for display.
                this.DrawData.method = Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.method;
                if (Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.reward.Count > 0)
                {
                    this.DrawData.reward = Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.reward;
                }

            }

        }

        /// <summary>
        /// Single spin: state 1 and the long clip. After TurnAniTimeLong the reward sequence
        /// starts, and the plate refreshes 1 s into the spin, both called by name through Invoke.
        /// </summary>
        private void DealDrawSingleResult()
        {
            this.turnTableState = 1;
            this.ShowTurnAni(1);
            Invoke("StopOnceTurn", TurnAniTimeLong);
            Invoke("UpdatePlate", 1.0f);
        }

        /// <summary>
        /// Continuous spin: state 2 shows the stop button, then the short clip plays and the plate
        /// refreshes 0.3 s in.
        /// </summary>
        private void DealDrawContinuousResult()
        {
            this.turnTableState = 2;
            this.SwitchContuniousState();
            this.DealDrawContinuousAni();
            Invoke("UpdatePlate", 0.3f);
        }

        private void DealDrawContinuousAni()
        {
            this.ShowTurnAni(this.turnTableState);

            // After TurnAniTimeShort seconds the reward coroutine starts. When the reply has
            // needStop set, a stop request goes out at once, so its reply can switch
            // DrawData.method to stop before the coroutine checks it.
            Sequence sequence = DOTween.Sequence();
            // 连续转速度
            sequence.AppendInterval(TurnAniTimeShort);
            sequence.AppendCallback(() =>
            {
                StartCoroutine(this.ShowTableReward());
            });

            if (this.DrawData.needStop == 1)
            {
                Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanActiveMsg(SiXiangZhuanPanMgr.sendTypeStop);
            }
        }

        private void DealDrawStopResult()
        {
        }

        /// <summary>
        /// Plays the result of the current DrawData and decides what follows, always starting with
        /// a coin fly. holyBeast &gt;= 0 takes the big-prize path: trails fly to collection slots,
        /// then supreme, completed-formula or plain-coin handling runs. Otherwise the small-prize
        /// path highlights the pointer slot. Each outcome either returns the buttons to idle
        /// through ResetTableBtn, usually after a reward window, or, for a continuous run outside
        /// the supreme case and not yet stopped, sends the next continuous request, which restarts
        /// the cycle through DealDrawResult.
        /// </summary>
        private IEnumerator ShowTableReward()
        {
            this.ShowCoinFly();
            if (this.DrawData.holyBeast >= 0)
            {
                this.m_ui_eff_xuanzhong_dajiang_GameObject.SetActiveEx(true);
                // 大奖磅礴
                SoundMgr.Instance.PlayWavVoice("zhuanPan_duocixuanzhong", null, false);

                // Each returned slot gets the trail effect flying from the start point; the slot's
                // collect animation and got state are set when its move completes.
                List<Transform> animalFlyPos = this.CheckShowAnimalAniFlyPos();
                if (animalFlyPos.Count > 0)
                {
                    foreach (Transform item in animalFlyPos)
                    {
                        this.m_ui_sixiang_TuoWei_GameObject.transform.position = this.m_ui_fly_start_pos_RectTransform.position;
                        this.m_ui_sixiang_TuoWei_GameObject.SetActiveEx(true);
                        SIXiangMain_animal_item animalItem = item.gameObject.TryAddComponent<SIXiangMain_animal_item>();
                        this.m_ui_sixiang_TuoWei_GameObject.transform.DOMove(item.position, 0.5f).OnComplete(() =>
                        {
                            this.m_ui_sixiang_TuoWei_GameObject.SetActiveEx(false);
                            animalItem.ShowCollectAni();
                            animalItem.SetGetState(true);
                        });
                    }
                }

                // 大奖
                if (this.DrawData.supreme == 1)
                {
                    // A supreme prize always ends the run, even in continuous mode. The preview
                    // window comes first only when supremeHasGot is 0, with a 2.2 s wait for it
                    // before the reward window.
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                    if (this.DrawData.supremeHasGot == 0)
                    {
                        this.ShowBigestReward();
                        yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2.2f);
                    }
                    this.ShowReward();
                    this.ResetTableBtn();
                }
                // 其他动物大奖
                else if (this.DrawData.formulaIndexes.Count > 0)
                {
                    // Each entry of formulaIndexes names a completed formula cell. After 1 s each
                    // cell plays its collect-all effect and is marked got, then the group reward
                    // window opens and stays for 2 s.
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                    foreach (int item in this.DrawData.formulaIndexes)
                    {
                        SIXiangMain_animal_cell animalCell = this.m_content_RectTransform.GetChild(item).gameObject.TryAddComponent<SIXiangMain_animal_cell>();
                        animalCell.ShowCollectAllAni();
                        animalCell.SetCellGetState(1);
                    }
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                    this.ShowGroupRewardCoin();

                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);

                    // Continuous: the group window closes, the plate resets and after 1 s the
                    // method is read again, because a stop reply may have arrived during the
                    // waits.
                    if (this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeContinuous))
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZ_SIXiangZhuanPan_dajiangUI_02>();
                        this.ResetPlate();
                        yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);

                        if (this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeStop))
                        {
                            this.ShowReward();
                            this.ResetTableBtn();
                        }
                        else
                        {
                            Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanActiveMsg(SiXiangZhuanPanMgr.sendTypeContinuous);
                        }
                    }
                    else if (this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeStop))
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZ_SIXiangZhuanPan_dajiangUI_02>();
                        this.ShowReward();
                        this.ResetTableBtn();
                    }
                    else
                    {
                        // A single spin only unlocks the buttons here.
                        this.ResetTableBtn();
                    }
                }
                // 大奖金币
                else
                {
                    // With no supreme and no completed formula, a single spin opens the big-coin
                    // window and a stopped run the reward list. A continuous run resets the plate
                    // and, unless stopped during the 1 s wait, requests the next spin.
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                    if (this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeSingle) || this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeStop))
                    {
                        if (this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeSingle))
                        {
                            this.ShowBigCoinReward();
                        }
                        else
                        {
                            this.ShowReward();
                        }
                        this.ResetTableBtn();
                    }
                    else
                    {
                        this.ResetPlate();

                        yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                        if (this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeStop))
                        {
                            this.ShowReward();
                            this.ResetTableBtn();
                        }
                        else
                        {
                            Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanActiveMsg(SiXiangZhuanPanMgr.sendTypeContinuous);
                        }
                    }
                }
                // The big-prize effect is hidden only after the whole branch, including its waits.
                this.m_ui_eff_xuanzhong_dajiang_GameObject.SetActiveEx(false);
            }
            else
            {
                this.m_ui_eff_xuanzhong_xiaojiang_GameObject.SetActiveEx(true);
                // Plate child 0 is the slot under the pointer, as set by UpdatePlate.
                this.m_gift_RectTransform.GetChild(0).gameObject.TryAddComponent<SIXiangMain_table_item>().SetSelectState(0);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                this.m_ui_eff_xuanzhong_xiaojiang_GameObject.SetActiveEx(false);
                // Unlike the big-prize paths there is no plate reset here; a continuous run
                // requests the next spin right after the 1 s highlight.
                if (this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeSingle) || this.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeStop))
                {
                    this.ShowReward();
                    this.ResetTableBtn();
                }
                else
                {
                    Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanActiveMsg(SiXiangZhuanPanMgr.sendTypeContinuous);
                }
            }
        }

        /// <summary>
        /// Runs when the reward window closes. It unlocks the buttons, and when needStop is 1 with
        /// stopReason 2 it opens shop view 10. A big-prize result resets the plate. A supreme
        /// result lights the prize effect, switches the top block through BigReward(1) and clears
        /// all formula progress.
        /// </summary>
        private void OnRecCloseReward()
        {
            this.ResetTableBtn();
            if (this.DrawData.needStop == 1 && this.DrawData.stopReason == 2)
            {
                Singleton<SiXiangZhuanPanMgr>.Instance.OpenShopView(10);
            }

            if (this.DrawData.holyBeast >= 0)
            {
                this.ResetPlate();
            }

            if (this.DrawData.supreme == 1)
            {
                this.m_ui_eff_sixiang_dajiang_dianliang_GameObject.SetActiveEx(true);
                this.BigReward(this.DrawData.supreme);
                this.ResetFormula();
            }
        }

        /// <summary>
        /// Finds the collection slots the won beast should fly to. It takes the first formula whose
        /// first entry equals holyBeast and whose collectState is below its length, or exactly at
        /// it when formulaIndexes is non-empty; formulas failing that test are skipped. The slot is
        /// collectState - 1, clamped at 0, inside that formula's cell. Formulas come from MainData,
        /// progress from DrawData.
        /// </summary>
        private List<Transform> CheckShowAnimalAniFlyPos()
        {
            List<Transform> ret = new List<Transform>();
            List<List<int>> winFormulaInfos = this.MainData.formulaInfo.formulas;
            for (int i = 0; i < winFormulaInfos.Count; i++)
            {
                if (winFormulaInfos[i][0] == this.DrawData.holyBeast)
                {
                    // 增加一个条件，每轮第一次满收集按正常走，后面的不用等表现直接飞走
                    if (this.DrawData.formulaInfo.collectState[i] < winFormulaInfos[i].Count ||
                        (this.DrawData.formulaInfo.collectState[i] == winFormulaInfos[i].Count && this.DrawData.formulaIndexes.Count > 0))
                    {
                        int collectIndex = this.DrawData.formulaInfo.collectState[i] - 1;
                        collectIndex = collectIndex < 0 ? 0 : collectIndex;

                        Transform rectTansform = this.m_content_RectTransform.GetChild(i).gameObject.TryAddComponent<SIXiangMain_animal_cell>().
                               m_itemContent_RectTransform.GetChild(collectIndex);
                        ret.Add(rectTansform);
                        // Example: holyBeast 1 matches formula {1,1,1,1,1} at collectState 1,
                        // giving slot 0 of that cell. The last formula {3,2,1,0} then adds slot 2,
                        // the first position holding 1.
                        if (this.DrawData.formulaInfo.collectState[i] == 1)
                        {
                            // 第一个的话检索集齐的
                            for (int j = 0; j < winFormulaInfos[winFormulaInfos.Count - 1].Count; j++)
                            {
                                if (winFormulaInfos[winFormulaInfos.Count - 1][j] == this.DrawData.holyBeast)
                                {
                                    Transform endTransform = this.m_content_RectTransform.GetChild(winFormulaInfos.Count - 1).gameObject.TryAddComponent<SIXiangMain_animal_cell>().
                                        m_itemContent_RectTransform.GetChild(j);
                                    if (endTransform != null)
                                    {
                                        ret.Add(endTransform);
                                        break;
                                    }
                                }
                            }
                        }
                        // Only the first qualifying formula is used.
                        break;
                    }
                }
            }
            return ret;
        }

        private void ShowBigCoinReward()
        {
            // Window for a plain big-coin win on a single spin.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZ_SIXiangZhuanPan_dajiangUI_01>();
        }

        private void ShowGroupRewardCoin()
        {
            // Window for completed formulas; ShowTableReward closes it again in continuous and
            // stop runs.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZ_SIXiangZhuanPan_dajiangUI_02>();
        }

        private void ShowReward()
        {
            // Hands the current DrawData.reward list to the reward popup manager.
            UIRewardPopupsMgr.Instance.OpenWindowSiXiang(this.DrawData.reward);
        }

        private void ShowCoinFly()
        {
            // The coin flies from the start point to the coin label in 0.5 s. On landing the end
            // effect shows, the coin hides and the coin label updates, and the end effect hides
            // 0.5 s later.
            Sequence sequence = DOTween.Sequence();

            this.m_ui_jinbi_fly_GameObject.transform.position = this.m_ui_fly_start_pos_RectTransform.position;
            this.m_ui_jinbi_fly_GameObject.SetActiveEx(true);
            sequence.Append(this.m_ui_jinbi_fly_GameObject.transform.DOMove(this.m_txtCoin_Text.transform.position, 0.5f));
            sequence.AppendCallback(() =>
            {
                this.m_ui_jinbifeixing_zhongdian_GameObject.SetActiveEx(true);
                this.m_ui_jinbi_fly_GameObject.SetActiveEx(false);
                this.UpdateCoin();
            });

            sequence.AppendInterval(0.5f);
            sequence.AppendCallback(() =>
            {
                this.m_ui_jinbifeixing_zhongdian_GameObject.SetActiveEx(false);
            });
        }

        /// <summary>
        /// Plays the 3 s refresh effect and sound, then resets the plate locally with no request.
        /// Cover becomes 0 at index 0 and 1 elsewhere, and pointPos 0, so child i shows slot i.
        /// </summary>
        private void ResetPlate()
        {
            this.m_eff_shuaxin_GameObject.SetActiveEx(true);
            // 刷新
            SoundMgr.Instance.PlayWavVoice("zhuanPan_shuaxin", null, false);
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(3.0f);
            sequence.AppendCallback(() =>
            {
                this.m_eff_shuaxin_GameObject.SetActiveEx(false);
            });

            this.MainData.plateInfo.cover = new List<int>() { 0, 1, 1, 1, 1, 1, 1, 1 };
            this.MainData.plateInfo.pointPos = 0;
            UpdatePlate();
        }

        /// <summary>
        /// Sets reward and collect progress to five zero entries each and redraws the formula
        /// cells.
        /// </summary>
        private void ResetFormula()
        {
            this.MainData.formulaInfo.rewardState = new List<int>() { 0, 0, 0, 0, 0 };
            this.MainData.formulaInfo.collectState = new List<int>() { 0, 0, 0, 0, 0 };
            UpdateFormula();
        }

        /// <summary>
        /// Returns to idle: clearing the playing flag and state shows continue and hides stop.
        /// </summary>
        private void ResetTableBtn()
        {
            this.isPlayingTurnAni = false;
            this.turnTableState = 0;
            this.SwitchContuniousState();
        }

        private void testData()
        {
            this.MainData = new SiXiangZhuanPanMainResult();
            Singleton<SiXiangZhuanPanMgr>.Instance.MainData = this.MainData;
            this.MainData.vipK = new List<int>() { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 60, 70, 80, 90, 100 };
            this.MainData.endTime = 44444;
            this.MainData.supremeItem = 18182;
            this.MainData.supremeHasGot = 0;
            this.MainData.supremeChips = 100000000L * 1000;
            this.MainData.plateInfo = new SiXiangZhuanPanPlateInfo();
            this.MainData.plateInfo.bottom = new List<int>() { 0, 0, 1, 1, 2, 2, 3, 3 };
            this.MainData.plateInfo.bottomChips = new List<long>() { 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000 };
            this.MainData.plateInfo.cover = new List<int>() { 0, 1, 1, 1, 1, 1, 1, 1 };
            this.MainData.plateInfo.coverChips = new List<long>() { 100, 100, 1000, 1000, 10000, 10000, 20000, 20000 };
            this.MainData.plateInfo.pointPos = 0;

            this.MainData.formulaInfo = new SiXiangZhuanPanFormulaInfo();
            this.MainData.formulaInfo.formulas = new List<List<int>>()
            {
                new List<int>(){3,3,3,3,3,3 },
                new List<int>(){2,2,2,2,2,2 },
                new List<int>(){1,1,1,1,1 },
                new List<int>(){0,0,0,0,0 },
                new List<int>(){3,2,1,0}
            };
            this.MainData.formulaInfo.formulaReward = new List<long>() { 500000000, 200000000, 200000000, 100000000, 100000000 };
            this.MainData.formulaInfo.rewardState = new List<int>() { 1, 1, 1, 1, 1 };
            this.MainData.formulaInfo.collectState = new List<int>() { 6, 6, 5, 4, 15 };
            EventCenter.Instance.SendEvent(UIEventType.UI_SIXIANG_MAIN_UPDATE);
        }

        private void testDrawData()
        {
            this.DrawData = new SiXiangZhuanPanDrawResult();
            Singleton<SiXiangZhuanPanMgr>.Instance.DrawData = this.DrawData;
            this.DrawData.reward = new List<RewardItem>();
            RewardItem ri = new RewardItem();
            ri.desc = "jjjj";
            ri.count = 9999999;
            this.DrawData.reward.Add(ri);
            this.DrawData.pointPos = 2;
            this.DrawData.method = "single";
            this.DrawData.code = 0;
            this.DrawData.errMsg = "0";
            this.DrawData.raffleCoinCount = 111;
            this.DrawData.holyBeast = 1;
            this.DrawData.formulaChips = 0;
            this.DrawData.formulaIndexes = new List<int>() { 1 };
            this.DrawData.supreme = 1;
            this.DrawData.supremeHasGot = 0;
            this.DrawData.plateInfo = new SiXiangZhuanPanCoverList();
            this.DrawData.plateInfo.cover = new List<int>() { 0, 1, 1, 0, 1, 1, 1, 1 };
            this.DrawData.plateInfo.pointPos = 3;
            this.DrawData.formulaInfo = new SiXiangZhuanPanCollect();
            this.DrawData.formulaInfo.rewardState = new List<int>() { 1, 1, 1, 1, 0 };
            this.DrawData.formulaInfo.collectState = new List<int>() { 5, 5, 4, 4, 15 };
            EventCenter.Instance.SendEvent(UIEventType.UI_SIXIANG_DRAW_RESULT);
        }

        private void testDrawContinuousData()
        {
            this.DrawData = new SiXiangZhuanPanDrawResult();
            Singleton<SiXiangZhuanPanMgr>.Instance.DrawData = this.DrawData;
            this.DrawData.reward = new List<RewardItem>();
            RewardItem ri = new RewardItem();
            ri.desc = "jjjj";
            ri.count = 9999999;
            this.DrawData.reward.Add(ri);
            this.DrawData.pointPos = 3;
            this.DrawData.method = "continuous";
            this.DrawData.code = 0;
            this.DrawData.errMsg = "0";
            this.DrawData.raffleCoinCount = 111;
            this.DrawData.holyBeast = 2;
            this.DrawData.formulaChips = 0;
            this.DrawData.formulaIndexes = new List<int>() { 1 };
            this.DrawData.supreme = 1;
            this.DrawData.supremeHasGot = 0;
            this.DrawData.plateInfo = new SiXiangZhuanPanCoverList();
            this.DrawData.plateInfo.cover = new List<int>() { 0, 1, 1, 0, 1, 1, 1, 1 };
            this.DrawData.plateInfo.pointPos = 3;
            this.DrawData.formulaInfo = new SiXiangZhuanPanCollect();
            this.DrawData.formulaInfo.rewardState = new List<int>() { 1, 1, 1, 1, 1 };
            this.DrawData.formulaInfo.collectState = new List<int>() { 5, 5, 4, 4, 15 };
            EventCenter.Instance.SendEvent(UIEventType.UI_SIXIANG_DRAW_RESULT);
        }

        private void testDrawStopData()
        {
            this.DrawData = new SiXiangZhuanPanDrawResult();
            Singleton<SiXiangZhuanPanMgr>.Instance.DrawData = this.DrawData;
            this.DrawData.reward = new List<RewardItem>();
            RewardItem ri = new RewardItem();
            ri.desc = "jjjj";
            ri.count = 9999999;
            this.DrawData.reward.Add(ri);
            this.DrawData.method = "stop";
            EventCenter.Instance.SendEvent(UIEventType.UI_SIXIANG_DRAW_RESULT);
        }
    }
}
