/*
 * Drives a donate panel where the player picks one of three amounts from DefendingAnchorMgr's
 * donate info, then confirms. On confirm, the panel either opens the store when the chip balance
 * is too low or sends the donation through the manager. The donate notify and response events, and
 * OnEnable, call RefeshUI, which redraws the buttons and balance, shows any tip and, while the
 * manager's donateTimeLimit flag is set, restarts a one-second countdown coroutine. That countdown
 * writes donateDelay, which ClickOk checks before sending. initView has to run before any refresh,
 * because it fills selectBtns and the text references.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIDefendingAnchorDonateView : UIAniBaseView
    {
        protected Button _closeBtn;//关闭按钮
        protected Text totalSheniu;//赛牛总数
        protected UISoundButton donateBtn;//赞助按钮
        /// <summary>
        /// The three amount buttons, in the same order as donateInfo.selectList; button i shows
        /// selectList[i].chip.
        /// </summary>
        private Button[] selectBtns;
        /// <summary>
        /// Index into selectList of the chosen amount. It starts at 0 and is never reset on enable,
        /// so a reopened panel keeps the last choice.
        /// </summary>
        private int currentSelectIndex = 0;
        /// <summary>
        /// Handle to the running countdown, kept so a later refresh can stop it before starting
        /// another.
        /// </summary>
        private Coroutine coroutime;
        /// <summary>
        /// Seconds left before another donation is allowed; ClickOk refuses while it is above zero.
        /// </summary>
        private int donateDelay;
        private int _curSelectIndex;
        private bool isDonateSuccess = false;

        public override void initView()
        {
            base.initView();
            // Paths are relative to this view's transform. A missing child makes Find return null,
            // and the GetComponent call then throws.
            _closeBtn = transform.Find("ContentRoot/btn_close").GetComponent<Button>();
            totalSheniu = transform.Find("ContentRoot/sheniu_score").GetComponent<Text>();
            donateBtn = transform.Find("ContentRoot/updateBtn").GetComponent<UISoundButton>();
            //初始化面板选择按钮
            selectBtns = new Button[3];
            selectBtns[0] = transform.Find("ContentRoot/Button_1").GetComponent<Button>();
            selectBtns[1] = transform.Find("ContentRoot/Button_2").GetComponent<Button>();
            selectBtns[2] = transform.Find("ContentRoot/Button_3").GetComponent<Button>();
            // Clearing before adding leaves exactly one click handler per amount button, even if
            // initView runs again.
            selectBtns[0].onClick.RemoveAllListeners();
            selectBtns[0].onClick.AddListener(() =>
            {
                ChangeSelectBtnsState(selectBtns[0]);
            });
            selectBtns[1].onClick.RemoveAllListeners();
            selectBtns[1].onClick.AddListener(() =>
            {
                ChangeSelectBtnsState(selectBtns[1]);
            });
            selectBtns[2].onClick.RemoveAllListeners();
            selectBtns[2].onClick.AddListener(() =>
            {
                ChangeSelectBtnsState(selectBtns[2]);
            });

            RegisterUIEvent();
            if (coroutime != null)
            {
                StopCoroutine(coroutime);
            }
        }
    
        
       
        protected override void OnEnable()
        {
            base.OnEnable();
            // Redraws only when donate info already exists; otherwise the panel stays as it is
            // until a donate event arrives.
            if(Singleton<DefendingAnchorMgr>.Instance._donateInfo!=null)
            {
                RefeshUI("");
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Clears donateDelay so a reopened panel does not start with a leftover wait.
            Over();
            // Zeros the CurSponsorship entry of the current anchor's SendCdTime just before that
            // same rank is requested with SendRank.
            Singleton<DefendingAnchorMgr>.Instance.DefendingAnchorBaseDataDict[Singleton<DefendingAnchorMgr>.Instance.anchorId].SendCdTime[DefendingAnchorRankType.CurSponsorship] = 0;
            Singleton<DefendingAnchorMgr>.Instance.SendRank(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId, DefendingAnchorRankType.CurSponsorship);
            // With the flag cleared, later RefeshUI calls start no countdown until something sets
            // it again.
            Singleton<DefendingAnchorMgr>.Instance.donateTimeLimit = false;
        }

        //监听事件
        public override void OnAddListener()
        {
            base.OnAddListener();
            // Both donate events route to RefeshUI, whose string argument is the tip; a non-empty
            // tip is treated as a successful donation.
            EventCenter.Instance.Register(GameMsgDefine.DefendingAnchorDonateNotify, RefeshUI);
            EventCenter.Instance.Register(GameMsgDefine.DefendingAnchorDonateRes, RefeshUI);
            EventCenter.Instance.Register(GameMsgDefine.DefendingAnchorUserInfoNotify, RefeshSheNiu);
        }

        //移除事件
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(GameMsgDefine.DefendingAnchorDonateNotify, RefeshUI);
            EventCenter.Instance.Unregister(GameMsgDefine.DefendingAnchorDonateRes, RefeshUI);
            EventCenter.Instance.Unregister(GameMsgDefine.DefendingAnchorUserInfoNotify, RefeshSheNiu);
        }

        //刷新面板数据
        void RefeshUI(string tip)
        {
            // Runs first so the labels and selected state match the current info before the
            // analytics payload reads selectList[currentSelectIndex].
            InitSelectBtnsState();
            DefendingAnchorDonateInfoResult donateInfo = Singleton<DefendingAnchorMgr>.Instance._donateInfo;
            if (donateInfo != null)
            {
                totalSheniu.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<DefendingAnchorMgr>.Instance.SelfSheNiu);

                // Key/value pairs for analytics: anchor id, chosen amount, prize pool chip, the
                // sheniu that amount adds, and the player's own sheniu.
                string[] strs = new string[]
                {
                    "card1", "support", "card2", Singleton<DefendingAnchorMgr>.Instance.anchorId.ToString(),
                    "card3", donateInfo.selectList[currentSelectIndex].chip.ToString(), "card4",
                    Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.poolChip.ToString(), "card5", donateInfo.selectList[currentSelectIndex].addSheniu.ToString(), "card6",
                    Singleton<DefendingAnchorMgr>.Instance.SelfSheNiu.ToString()
                };
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game,"Battle", strs);
                string[] strs2 = new string[]
                {
                    "card1",
                    "chargeLog",
                    "card2",
                    "battleZanzhu"}; 
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game,"Battle", strs2);
            }
            
            // OnEnable passes an empty string, so only event-driven refreshes show a tip and set
            // isDonateSuccess.
            if (!string.IsNullOrEmpty(tip))
            {
                isDonateSuccess = true;
                GameCommon.ShowTips(tip);
            }
            // Stops the earlier countdown so two coroutines never decrement donateDelay at once.
            if (coroutime != null)
            {
                StopCoroutine(coroutime);
                Over();
            }

            if (Singleton<DefendingAnchorMgr>.Instance.donateTimeLimit)
            {
                coroutime = StartCoroutine(TimeCountDown(donateInfo.donateDelay));
            }
        }

        private void InitSelectBtnsState()
        {
            DefendingAnchorDonateInfoResult donateInfo = Singleton<DefendingAnchorMgr>.Instance._donateInfo;
            if (donateInfo == null)
            {
                return;
            }
            for (int i = 0; i < selectBtns.Length; i++)
            {
                // The selected button is made non-interactable so it reads as chosen and cannot be
                // clicked again. selectList must hold at least three entries, or the label line
                // below throws.
                selectBtns[i].interactable = currentSelectIndex == i ? false : true;
                txtColorChange(selectBtns[i], selectBtns[i].interactable);
                selectBtns[i].transform.Find("txt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(donateInfo.selectList[i].chip);
            }
        }
        /// <summary>
        /// 修改选择助力金额后的面板转态
        /// </summary>
        /// <param name="btn">当前选中的按钮</param>
        private void ChangeSelectBtnsState(Button btn)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Buttons are matched by reference. A button not in selectBtns leaves
            // currentSelectIndex unchanged but makes every button interactable.
            for (int i = 0; i < selectBtns.Length; i++)
            {
                if (selectBtns[i] == btn)
                {
                    currentSelectIndex = i;
                }
                selectBtns[i].interactable = btn == selectBtns[i] ? false : true;
                txtColorChange(selectBtns[i], selectBtns[i].interactable);
            }
            Debug.Log(currentSelectIndex);
        }
        /// <summary>
        /// 根据按钮状态修改文字颜色
        /// </summary>
        private void txtColorChange(Button go, bool type)
        {
            // true (a selectable button) gets the first colour; false (the chosen one) gets the
            // second.
            if (type)
            {
                go.transform.Find("txt").GetComponent<Text>().color = new Color(0.2862745f, 0.3137255f, 0.4235294f, 1);
            }
            else
            {
                go.transform.Find("txt").GetComponent<Text>().color = new Color(0.254902f, 0.4823529f, 0.854902f, 1);
            }

        }
        //刷新赛牛
        void RefeshSheNiu()
        {
            // Registered for the user info notify with no argument; this updates only the balance
            // text, not the buttons.
            totalSheniu.text =
                GameCommon.ConvertLongNum2DisplayStr(Singleton<DefendingAnchorMgr>.Instance.SelfSheNiu);
        }

        private void RegisterUIEvent()
        {
            _closeBtn.onClick.AddListener(CloseView);
            donateBtn.AddListener(ClickOk, true, true);
        }
        private void CloseView()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDonateView>();
        }

        //ok按钮
        private void ClickOk()
        {
            Debug.Log(donateDelay);
            // donateDelay is above zero only while TimeCountDown is running, so the tip shows the
            // seconds still to wait.
            if(donateDelay>0)
            {
                GameCommon.ShowTips(string.Format("{0}秒后可助力", donateDelay));
                return;
            }
            DefendingAnchorDonateInfoResult donateInfo = Singleton<DefendingAnchorMgr>.Instance._donateInfo;

            if (donateInfo!=null)
            {
                
                long chip = donateInfo.selectList[currentSelectIndex].chip;
                // Compared against the chip balance in UserData. An amount larger than the balance
                // opens the store instead of sending.
                if (chip > UserData.Instance.chip)
                {
                    //直接弹充值框
                    DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>(view =>
                    {
                        //回调
                        EventCenter.Instance.SendEvent(GameMsgDefine.LoadMainView);
                        // Runs inside the store's open callback, after LoadMainView, with "coin"
                        // as the event argument.
                        EventCenter.Instance.SendEvent(GameMsgDefine.ZhongchuDouyinStoreView, "coin");//跳转到充值面板
                    
                    });
                    // Shown right away, while the store window opens through its callback.
                    GameCommon.ShowTips("金币不足");
                    return;
                }
                
                // Nothing local changes here; the panel updates when the donate response event
                // calls RefeshUI.
                Singleton<DefendingAnchorMgr>.Instance.SendDnate(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId, chip);
            }
        }

        private IEnumerator TimeCountDown(int time)
        {
            // Example: time 3 sets donateDelay to 2, then 1 after one second, then 0 after two.
            // The loop ends after the third wait and Over clears the delay again.
            while (time > 0)
            {
                donateDelay = --time;
                yield return new WaitForSeconds(1f);
            }

            Over();
        }

        private void Over()
        {
            // Called both when the countdown ends and on disable, so ClickOk sees no delay
            // afterwards.
            donateDelay = 0;
        }

    }
}
