/*
 * Renders one segment of the chip challenge as a page and handles the player's actions on it.
 * Awake binds the UI references and wires the challenge, quick-start and exit buttons. SetData
 * takes the challenge info and a page index and fills the texts, rewards and images. It also picks
 * the visible buttons from signState and progress, and restarts the daily countdown coroutine.
 * Sign-up and sign-out go through CoinGoMgr, whose replies refresh the stored info; quick start
 * sends a table request for a chosen room. SetData must run before any button is pressed, since
 * the handlers read curMatch, selectSession and recommendRoomInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class CoinGoPage : DDZMonoBehaviour
    {
        public Text m_challengeName_Text;
        public Text m_coinLimit_Text;
        public RectTransform m_rewards_RectTransform;
        public Text m_overTime_Text;
        public RectTransform m_curPage_RectTransform;
        public UISoundButton m_challenge_UISoundButton;
        public UISoundButton m_quickStart_UISoundButton;
        public Text m_roomDesc_Text;
        public UISoundButton m_exit_UISoundButton;
        public ContentSizeFitter m_stage_ContentSizeFitter;
        public Text m_curChip_Text;
        public Text m_targetChip_Text;
        public RectTransform m_finished_RectTransform;
        public RectTransform m_nextPage_RectTransform;
        public Text m_nextChipStage_Text;
        public Image m_person_Image;
        public Image m_node_Image;
        public RectTransform m_notChallenge_RectTransform;


        public int matchIndex;//当前挑战分段

        public int curSelectPage;//当前选中页

        /// <summary>
        /// Entry of challengeMatches at curSelectPage, set by SetData and read by Challenge and
        /// quick start.
        /// </summary>
        public CoinGoMatch curMatch;

        /// <summary>
        /// Session for curMatch.playMode from HallInfo, or null when none exists.
        /// </summary>
        public Sessions selectSession;

        /// <summary>
        /// Room used by quick start. SetData fills it; failing that, the quick-start handler picks
        /// the session's first room.
        /// </summary>
        public RoomInfo recommendRoomInfo;

        /// <summary>
        /// Running countdown, kept so that SetData can stop it before starting another.
        /// </summary>
        private Coroutine _coroutine;

        private bool pauseCountDown;
        private bool timeDownFinish;

        /// <summary>
        /// Rich-text colors for the coin-limit label, indexed by page. selectPage must be 0, 1 or
        /// 2, or SetData throws ArgumentOutOfRangeException.
        /// </summary>
        List<String> colorList = new List<String>() {
            "#D2FFF2",
            "#D9FBFF",
            "#FAE4FF"
        };

        public void Awake()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Fields are filled by successive CurrentObject reads after Reset. The as casts leave
            // a field null when a read yields another type.
            runtimeComponents.Reset();
            m_challengeName_Text = runtimeComponents.CurrentObject() as Text;
            m_coinLimit_Text = runtimeComponents.CurrentObject() as Text;
            m_rewards_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_overTime_Text = runtimeComponents.CurrentObject() as Text;
            m_curPage_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_challenge_UISoundButton = runtimeComponents.CurrentObject() as UISoundButton;
            m_quickStart_UISoundButton = runtimeComponents.CurrentObject() as UISoundButton;
            m_roomDesc_Text = runtimeComponents.CurrentObject() as Text;
            m_exit_UISoundButton = runtimeComponents.CurrentObject() as UISoundButton;
            m_stage_ContentSizeFitter = runtimeComponents.CurrentObject() as ContentSizeFitter;
            m_curChip_Text = runtimeComponents.CurrentObject() as Text;
            m_targetChip_Text = runtimeComponents.CurrentObject() as Text;
            m_finished_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_nextPage_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_nextChipStage_Text = runtimeComponents.CurrentObject() as Text;
            m_person_Image = runtimeComponents.CurrentObject() as Image;
            m_node_Image = runtimeComponents.CurrentObject() as Image;
            m_notChallenge_RectTransform = runtimeComponents.CurrentObject() as RectTransform;

            m_challenge_UISoundButton.RemoveAllListeners();
            m_challenge_UISoundButton.AddListener(()=>
            {
                Challenge();
            },true,true);
            m_quickStart_UISoundButton.RemoveAllListeners();
            m_quickStart_UISoundButton.AddListener(() =>
            {
                // The fallback uses the first room of selectSession, so that session and its rooms
                // list must be non-null. The chosen room is remembered for later presses.
                if (recommendRoomInfo != null)
                {
                    MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                    TableMsgSender.Instance.SendMsg_QuickStart(recommendRoomInfo.id, recommendRoomInfo.mixId, curMatch.playMode, false, 0, "", "");
                }
                else
                {
                    recommendRoomInfo = selectSession.rooms[0];
                    MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                    TableMsgSender.Instance.SendMsg_QuickStart(recommendRoomInfo.id, recommendRoomInfo.mixId, curMatch.playMode, false, 0, "", "");
                }
                // Records the press for analytics under the coinrush_btn event.
                GAManager.Instance.track(GAManager.EventType.game, "coinrush_btn", new String[] {"card1", "recommend_btn"});
            }, true, true);
            m_exit_UISoundButton.RemoveAllListeners();
            m_exit_UISoundButton.AddListener(() =>
            {
                ExitChallenge();
            }, true, true);
        }

        public void RegisterEventHandler() {
        }

        public void UnRegisterEventHandler() {
        }

        public void SetData(CoinGoChallengeInfoResult coinGoChallengeInfoResult, int selectPage)
        {
            curSelectPage = selectPage;
            // matchIndex is the player's own segment; selectPage may differ when browsing other
            // segments.
            matchIndex = coinGoChallengeInfoResult.matchIndex;
            curMatch = coinGoChallengeInfoResult.challengeMatches[selectPage];
            // If the play mode has no session, selectSession stays null and no room name is shown.
            HallInfo.Instance.sessionsDictionary.TryGetValue(curMatch.playMode, out selectSession);
            // The label uses QuickStartLogicCtrl's pick, then the first room's name, then an empty
            // string.
            recommendRoomInfo = selectSession != null ? QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(selectSession) : null;
            if (recommendRoomInfo != null)
            {
                m_roomDesc_Text.text = recommendRoomInfo.name;
            }
            else if (selectSession != null && selectSession.rooms != null && selectSession.rooms.Any())
            {
                m_roomDesc_Text.text = selectSession.rooms[0].name;
            }
            else
            {
                m_roomDesc_Text.text = "";
            }

            m_challengeName_Text.text = curMatch.name;
            // endChip -1 marks an open-ended segment shown as startChip followed by 以上; otherwise
            // the label shows a start—end range.
            if (curMatch.endChip == -1)
            {
                m_coinLimit_Text.text = "<color=" + colorList[selectPage] + ">" + GameCommon.ConvertLongNum2DisplayStr(curMatch.startChip)+"以上</color>";
            } else {
                m_coinLimit_Text.text = "<color=" + colorList[selectPage] + ">" + GameCommon.ConvertLongNum2DisplayStr(curMatch.startChip) + "—" + GameCommon.ConvertLongNum2DisplayStr(curMatch.endChip) + "</color>";
            }
            // The finished marker compares today's winnings with this page's target.
            GameObjectEx.SetActiveEx(m_finished_RectTransform.gameObject, coinGoChallengeInfoResult.dailyWinChip >= curMatch.targetWinChip);

            // The same entry as curMatch; it supplies the large target figure and the reward
            // slots.
            CoinGoMatch nextPageData = coinGoChallengeInfoResult.challengeMatches[selectPage];
            // The player's own segment shows the current-page block; any other page shows the
            // next-page and not-challenged blocks instead.
            GameObjectEx.SetActiveEx(m_curPage_RectTransform.gameObject, selectPage == matchIndex);
            GameObjectEx.SetActiveEx(m_nextPage_RectTransform.gameObject, !(selectPage == matchIndex));
            GameObjectEx.SetActiveEx(m_notChallenge_RectTransform.gameObject, !(selectPage == matchIndex));


            string targetChipStr = GameCommon.ConvertLongNum2DisplayStr(nextPageData.targetWinChip);
            // Wraps each unit character in a size-60 rich-text tag, e.g. 5万 becomes
            // 5<size=60>万</size>.
            targetChipStr = targetChipStr.Replace("万", "<size=60>万</size>");
            targetChipStr = targetChipStr.Replace("亿", "<size=60>亿</size>");
            m_nextChipStage_Text.text = targetChipStr;

            string dailyChip = GameCommon.ConvertLongNum2DisplayStr(coinGoChallengeInfoResult.dailyWinChip);
            string targetChip = GameCommon.ConvertLongNum2DisplayStr(curMatch.targetWinChip);
            dailyChip = dailyChip.Replace("万", "<size=60>万</size>");
            dailyChip = dailyChip.Replace("亿", "<size=60>亿</size>");
            targetChip = targetChip.Replace("万", "<size=60>万</size>");
            targetChip = targetChip.Replace("亿", "<size=60>亿</size>");
            // signState 0 shows only the target. After sign-up the pair reads daily then
            // "/target".
            if (coinGoChallengeInfoResult.signState == 0)
            {
                m_curChip_Text.text = targetChip;
                m_targetChip_Text.text = "";
            }
            else
            {
                m_curChip_Text.text = dailyChip;
                m_targetChip_Text.text = "/" + targetChip;
            }
            // Forces layout now so the two labels, and then the enclosing stage group, fit the new
            // text. The children are sized before the parent.
            m_curChip_Text.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            m_targetChip_Text.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            m_stage_ContentSizeFitter.SetLayoutHorizontal();

            // Challenge appears only before sign-up, quick start only after it, and exit only
            // while signed up and short of the target.
            GameObjectEx.SetActiveEx(m_challenge_UISoundButton.gameObject, coinGoChallengeInfoResult.signState == 0);
            GameObjectEx.SetActiveEx(m_quickStart_UISoundButton.gameObject, coinGoChallengeInfoResult.signState == 1);
            GameObjectEx.SetActiveEx(m_exit_UISoundButton.gameObject, (coinGoChallengeInfoResult.signState == 1) && (coinGoChallengeInfoResult.dailyWinChip < curMatch.targetWinChip));
            // Every child slot is reused: listeners are cleared, slots with a reward are filled
            // and shown, and the rest are hidden.
            for (int i = 0; i < m_rewards_RectTransform.childCount; i++)
            {
                Transform item = m_rewards_RectTransform.GetChild(i);
                UISoundButton button = item.GetComponent<UISoundButton>();
                Image itemImage = item.GetComponent<Image>();

                button.RemoveAllListeners();
                if (i < nextPageData.targetRewards.Count)
                {
                    // data and item are declared per iteration, so each click handler keeps its
                    // own slot's reward and screen position.
                    var data = nextPageData.targetRewards[i];
                    item.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = data.pic;
                    item.Find("Text").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(data.count) ?? "";
                    GameObjectEx.SetActiveEx(item.Find("Selected").gameObject, coinGoChallengeInfoResult.dailyWinChip >= curMatch.targetWinChip);
                    // The slot background depends on the page index, e.g. page 1 loads the
                    // _rewards_1 sprite. A null load leaves the previous sprite.
                    String path = string.Format("UI/Atlas/CoinGo/coincompetition_icon_f_rewards_{0}", selectPage) + ".png";
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (imgSp) =>
                    {
                        if (imgSp != null)
                        {
                            itemImage.sprite = (Sprite)imgSp;
                        }
                    });

                    GameObjectEx.SetActiveEx(item.gameObject, true);
                    button.AddListener(() =>
                    {
                        MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(data.itemId, data.pic, data.desc, data.tip, data.count, item.position);
                    }, true, true);
                }
                else
                {
                    GameObjectEx.SetActiveEx(item.gameObject, false);
                }
            }

            // Only one countdown runs at a time; the new one starts from dayLeftSeconds.
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            _coroutine = StartCoroutine(StartTimeCountDown(coinGoChallengeInfoResult.dayLeftSeconds));



            // Character and background art are also chosen by page index and resized to the
            // sprite's native size once loaded.
            String Iconpath = string.Format("UI/Atlas/CoinGo/person_{0}", selectPage) + ".png";
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(Iconpath, typeof(Sprite), (imgSp) => {
                if (imgSp != null)
                {
                    m_person_Image.sprite = (Sprite)imgSp;
                    m_person_Image.SetNativeSize();
                }
            });
            String bgpath = string.Format("UI/Atlas/CoinGo/bg_{0}", selectPage) + ".png";
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(bgpath, typeof(Sprite), (imgSp) => {
                if (imgSp != null)
                {
                    m_node_Image.sprite = (Sprite)imgSp;

                    m_node_Image.SetNativeSize();
                }
            });
        }

        /// <summary>
        /// 开始挑战
        /// </summary>
        public void Challenge()
        {
            // Sign-up needs at least the segment's startChip. Otherwise the player is offered the
            // coin store, returning to CoinGoReady, and nothing is sent.
            if (UserData.Instance.chip < curMatch.startChip)
            {
                //弹出提示跳转到兑换页面
                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", "当前持有的金币不足，需要获取更多的金币才可以报名参加当前分段的比赛。\n\n需要跳转到金币兑换页面吗？", "取消", "确定", null, () =>
                {
                    MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.CoinGoReady);
                }, null, true);
                return;
            }
            // Signs up for the page being viewed. CoinGoMgr handles the reply and requests
            // challenge info again on success.
            MonoSingleton<CoinGoMgr>.Instance.SendMsgSignUp(curSelectPage);
            GAManager.Instance.track(GAManager.EventType.game, "coinrush_btn", new String[] {"card1", "register"});
        }

        /// <summary>
        /// 退出挑战
        /// </summary>
        public void ExitChallenge()
        {
            string noticeText = "退出挑战会清空今日挑战进度，点击确定后会立即清空。\n\n您确定要退出吗？";
            // Only the confirm callback acts; the cancel and close callbacks are empty.
            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", noticeText, "取消", "确定", () => {
            }, () =>
            {
                Debug.LogError("退出挑战");
                // The reply shows a tip and, on success, refreshes the challenge info.
                MonoSingleton<CoinGoMgr>.Instance.SendMsgSignOut();
                GAManager.Instance.track(GAManager.EventType.game, "coinrush_btn", new String[] { "card1", "quit", "card2", curSelectPage.ToString() });
            }, () =>
            {

            },true);
        }

        /// <summary>
        /// 计时器
        /// </summary>
        /// <param name="closeSec"></param>
        /// <returns></returns>
        private IEnumerator StartTimeCountDown(long closeSec)
        {
            // Counts from closeSec down to 0 inclusive with a one-second wait after each value, so
            // closeSec 3 shows four values. A negative start skips straight to the finish.
            for (long time = closeSec; time >= 0; time--)
            {
                long leftTime = time;
                long s = leftTime % 60;
                long min = leftTime / 60 % 60;
                // Hours are not wrapped at 24: 3725 gives 01:02:05 and 90000 gives 25:00:00.
                long hour = leftTime / 3600;

                // Each part is zero-padded to two digits; hours of 100 or more print in full.
                string ss = (s < 10) ? "0" + s.ToString() : s.ToString();
                string mms = (min < 10) ? "0" + min.ToString() : min.ToString();
                string hhs = (hour < 10) ? "0" + hour.ToString() : hour.ToString();

                m_overTime_Text.text = hhs + ":" + mms + ":" + ss;
                yield return new WaitForSeconds(1.0f);
            }
            // Reached about closeSec+1 seconds after start, unless the coroutine is stopped first,
            // as SetData does when it runs again.
            timeDownFinish = true;
            OnTimeDownFinish();
        }

        /// <summary>
        /// 倒计时结束
        /// </summary>
        private void OnTimeDownFinish()
        {
            // Only logs; the timeDownFinish flag set just before the call is the lasting effect.
            QDebug.Log("倒计时结束");
        }
    }
}
