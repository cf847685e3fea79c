/*
 * Shows the endgame match lobby detail: reward slots per rank, rule lines, the entry button and
 * the coin, diamond and heart counts. initView looks up the nodes and hides the reward, rule and
 * mask parts. It then wires the buttons and renders straight from DDZCanjuMatchMgr.detailInfo.
 * While enabled, room detail messages re-render the whole screen and diamond updates refresh only
 * the diamond text. Button handlers play a sound, then request a ticket, the rules, the
 * single-player levels, a store view or hearts; the ticket and skip buttons also send an analytics
 * event. The last non-null detail is kept in detailInfo, which is where the ticket request gets
 * its room id.
 */
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchLobbyDetail : UIBaseView
    {
        Button _btn_back;
        Button _btnEnter;
        Button _btnEnterFirst;
        Button _btn_rule;
        Button _btn_jump;

        Button _btn_coin; //金币按钮
        Button _btn_diamond; //钻石按钮
        Button _btn_heart;

        RectTransform _layoutRect;
        RectTransform _rewardNode;
        RectTransform _ruleNode;
        RectTransform _ruleDetail;

        Text _coinNum; //金币数量
        Text _diamondNum;
        Text _heartNum;
        Text _timeDown;

        RectTransform _mask;
        GameObject _timeNode;

        /// <summary>
        /// This is set only when RefreshUI gets non-null data. EnterTicketView reads roomId from
        /// it, so a ticket click needs one successful refresh first.
        /// </summary>
        private DDZEgmRoomListDetailInfo detailInfo;
        
        protected override void OnDisable()
        {
            base.OnDisable();
            // Handlers are unregistered here and registered in OnEnable, so messages reach this
            // view only while it is active.
            UnRegisterEventHandler();
        }

        void RegisterButtonsEvent()
        {
            _btn_back.onClick.AddListener(CloseWindow);

            _btnEnter.onClick.AddListener(EnterTicketView);
            // Both entry buttons share a handler. RefreshUI decides which of them is visible from
            // the fee count.
            _btnEnterFirst.onClick.AddListener(EnterTicketView);
            _btn_rule.onClick.AddListener(EnterRuleView);
            _btn_jump.onClick.AddListener(EnterSingleView);
            _btn_coin.onClick.AddListener(OnClickCoinAdd);
            _btn_diamond.onClick.AddListener(OnClickDiamondAdd);
            _btn_heart.onClick.AddListener(OnClickHeartAdd);
        }

        void RegisterEventHandler()
        {
            EventCenter.Instance.Register(CLIENT_MSG_ID.ES2C_DDZ_EGM_ROOM_DETAIL, RefreshUI);
            // This event refreshes only the diamond text. Coins and hearts change only through
            // RefreshUI.
            EventCenter.Instance.Register(CLIENT_MSG_ID.UPDATE_USER_DIAMONDS, UpDataDiamond);
        }

        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(CLIENT_MSG_ID.ES2C_DDZ_EGM_ROOM_DETAIL, RefreshUI);
            EventCenter.Instance.Unregister(CLIENT_MSG_ID.UPDATE_USER_DIAMONDS, UpDataDiamond);
        }

        public override void initView()
        {
            base.initView();
            _layoutRect = transform.Find("layout").GetComponent<RectTransform>();
            _rewardNode = transform.Find("layout/left/Node/Reward/RewardNode").GetComponent<RectTransform>();
            _ruleNode = transform.Find("layout/right/Node/bg/Bottom").GetComponent<RectTransform>();
            _ruleDetail = transform.Find("layout/right/Node/bg/Bottom/Rule").GetComponent<RectTransform>();
            _btnEnter = transform.Find("layout/right/Node/bg/Bottom/Btn_Enter").GetComponent<Button>();
            _btnEnterFirst = transform.Find("layout/right/Node/bg/Bottom/Btn_Enter_First").GetComponent<Button>();
            _btn_rule = transform.Find("layout/right/Node/bg/Top/Btn_Rule").GetComponent<Button>();
            _btn_jump = transform.Find("layout/left/Btn_Jump").GetComponent<Button>();

            _btn_back = transform.Find("PanelTop/btn_back").GetComponent<Button>();
            _btn_coin = transform.Find("PanelTop/btn_coin").GetComponent<Button>();
            _btn_diamond = transform.Find("PanelTop/btn_diamond").GetComponent<Button>();
            _btn_heart = transform.Find("PanelTop/btn_heart").GetComponent<Button>();
            _coinNum = transform.Find("PanelTop/btn_coin/txtCoin").GetComponent<Text>();
            _diamondNum = transform.Find("PanelTop/btn_diamond/txtDiamond").GetComponent<Text>();
            _heartNum = transform.Find("PanelTop/btn_heart/txtHeart").GetComponent<Text>();

            _mask = transform.Find("mask").GetComponent<RectTransform>();

            // These stay hidden until RefreshUI receives non-null info, which turns the reward and
            // rule nodes on.
            _rewardNode.gameObject.SetActive(false);
            _ruleNode.gameObject.SetActive(false);
            _mask.gameObject.SetActive(false);
            
            RegisterButtonsEvent();
            // The first render uses the manager's cached detail. If that is null, RefreshUI
            // returns early and the parts above stay hidden.
            RefreshUI(MonoSingleton<DDZCanjuMatchMgr>.Instance.detailInfo);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        public void SetMaskShow(bool isShow)
        {
            _mask.gameObject.SetActive(isShow);
        }

        public void RefreshUI(object obj)
        {
            var info = (DDZEgmRoomListDetailInfo) obj;

            // Null input leaves the screen and the stored detailInfo unchanged.
            if (info == null)
            {
                return;
            }

            detailInfo = info;
            
            _rewardNode.gameObject.SetActive(true);
            _ruleNode.gameObject.SetActive(true);

            //奖励列表
            var rewards = info.rewards;
            // The loop follows the number of slot children and reads rewards[i] for each one. So
            // rewards must have at least as many entries as there are slots. A slot whose item
            // list is null shows the UnReward placeholder.
            for (var i = 0; i < _rewardNode.childCount; i++)
            {
                var rewardOb = _rewardNode.GetChild(i).Find("Reward");
                var unRewardOb = _rewardNode.GetChild(i).Find("UnReward");
                var rewardsDetail = rewards[i].item;

                rewardOb.gameObject.SetActive(rewardsDetail != null);
                unRewardOb.gameObject.SetActive(rewardsDetail == null);

                if (rewardsDetail != null)
                {
                    for (var j = 0; j < rewardOb.childCount; j++)
                    {
                        var tmp = rewardOb.GetChild(j);
                        
                        // Icon children beyond the item count are hidden. For example, 3 icon
                        // children and 2 items hide the third one.
                        if (j < rewardsDetail.Count)
                        {
                            tmp.gameObject.SetActive(true);
                            tmp.Find("Img").GetComponent<URLRawImage>().ImgUrl = rewardsDetail[j].pic;
                            tmp.Find("Num").GetComponent<Text>().text = "x" + GameCommon.ConvertLongNum2DisplayStr(
                                rewardsDetail[j].count);
                        }
                        else
                        {
                            tmp.gameObject.SetActive(false);
                        }
                    }
                }
            }

            //怎么玩规则
            var rules = info.rules;
            for (var i = 0; i < _ruleDetail.childCount; i++)
            {
                var cur = _ruleDetail.GetChild(i);
                // Rules follow the same slot rule: the list is indexed by row child, and a null
                // entry hides its row. The title gets a full-width colon appended.
                if (rules[i] != null)
                {
                    cur.gameObject.SetActive(true);
                    cur.Find("Key").GetComponent<Text>().text = rules[i].title + "：";
                    cur.Find("Value").GetComponent<Text>().text = rules[i].des;
                }
                else
                {
                    cur.gameObject.SetActive(false);
                }
            }

            // Only the first fee entry is checked. A count above 0 shows Btn_Enter, otherwise
            // Btn_Enter_First is shown; for example, a count of 0 shows the first-entry button. A
            // null entry hides both.
            var feeInfo = info.feeData[0];
            
            if (feeInfo != null)
            {
                _btnEnter.gameObject.SetActive(feeInfo.count > 0);
                _btnEnterFirst.gameObject.SetActive(feeInfo.count <= 0);
            }
            else
            {
                _btnEnter.gameObject.SetActive(false);
                _btnEnterFirst.gameObject.SetActive(false);
            }

            _coinNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            _diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            // Hearts are shown as current over maximum, for example "3/5".
            _heartNum.text = $"{info.curHp}/{info.maxHp}";
        }

        public void UpDataDiamond()
        {
            _diamondNum.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// This works like the level select countdown, but it also writes each remaining second
        /// into DDZCanjuMgr.HeartTimeDown. That is the value the level select restart reads. When
        /// the count reaches the end without a pause, it requests levels info with false.
        /// </summary>
        private IEnumerator StartTimeCountDown(int closeSec)
        {
            for (int i = closeSec; i >= 0; i--)
            {
                if (pauseCountDown)
                {
                    break;
                }

                var _time = i;
                MonoSingleton<DDZCanjuMgr>.Instance.HeartTimeDown = _time;
                var seconds = _time % 60;
                var minitus = ((_time / 60) % 60);
                var hours = _time / 3600;

                var strSeconds = seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();
                var strMinitus = minitus < 10 ? "0" + minitus.ToString() : minitus.ToString();
                var strHours = hours < 10 ? "0" + hours.ToString() : hours.ToString();

                _timeDown.text = strHours + ":" + strMinitus + ":" + strSeconds;
                yield return new WaitForSeconds(1);
            }

            if (pauseCountDown)
            {
                yield return null;
            }
            else
            {
                timeDownFinish = true;

                MonoSingleton<DDZCanjuMgr>.Instance.SendReqLevelsInfo(false);
            }
        }

        bool pauseCountDown;
        bool timeDownFinish;
        Coroutine _coroutine;

        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close", null);
            // returnView picks the destination, Lobby or Match. Any other value only plays the
            // close sound.
            if (MonoSingleton<DDZCanjuMatchMgr>.Instance.returnView ==
                DDZCanjuMatchMgr.CanjuLobbyReturnView.Lobby)
            {
                MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
            }
            else if (MonoSingleton<DDZCanjuMatchMgr>.Instance.returnView == DDZCanjuMatchMgr.CanjuLobbyReturnView.Match)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZMatchLobby>(null, null);
            }
        }

        //进入购票界面
        void EnterTicketView()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForMatchTicket(detailInfo.roomId);

            // Analytics parameters are listed as alternating key and value pairs.
            string[] _params = new string[]
            {
                "param01", "click_enroll",
                "param02", "egm_hall",
                "param03", "click"
            };
            
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "CL_EGM", _params);
        }

        private void EnterRuleView()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForMatchRule();
        }

        //单机模式跳过比赛，
        private void EnterSingleView()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click", null);
            // The skip button passes true here, while the countdown end passes false.
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqLevelsInfo(true);

            string[] _params = new string[]
            {
                "param01", "click_skipendgame",
                "param02", "egm_hall",
                "param03", "click"
            };
            
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "CL_EGM", _params);
        }

        private void OnClickCoinAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            // The store gets CanjuMatchDetail as its return view.
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.CanjuMatchDetail);
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickTopCoinButtonFromHall");
        }

        private void OnClickDiamondAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);

            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage", "diamond", "");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.CanjuMatchDetail);
        }

        private void OnClickHeartAdd()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);

            MonoSingleton<GAHelper>.Instance.GANewCanjuBtnClick("homepage", "life", "");
            // The open reason is stored on DDZCanjuMgr before SendReqGetHeart is called.
            MonoSingleton<DDZCanjuMgr>.Instance.HeartWindowOpenReason = "homeclick";
            MonoSingleton<DDZCanjuMgr>.Instance.SendReqGetHeart();
        }
    }
}
