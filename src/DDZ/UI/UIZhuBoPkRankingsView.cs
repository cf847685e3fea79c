/*
 * Shows the anchor PK ranking window from the ranking result held by ZhuBoPkMgr: a countdown for
 * the period's remaining time, the first three entries in fixed podium slots, and all later
 * entries in a looping scroll view. InitView runs once from Awake, after the buttons are
 * registered. It trims the stored rankList in place down to the entries after the top three.
 * RefreshItemRecord later indexes that trimmed list by scroll item index. For one channel name the
 * player's own row is filled and then faded by ScrollValueChange as the list scrolls, and
 * OnDestroy stops the countdown and clears the stored result.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using DDZ.UI;
using EvmeTia;
using UnityEngine.UI;
namespace DDZ.UI
{
    public partial class UIZhuBoPkRankingsView : UIAniBaseView
    {
        /// <summary>
        /// Text tint for the player's own row: RGB 143/69/37 out of 255 with full alpha, applied to
        /// its name, wins and rank texts in InitView.
        /// </summary>
        private Color myInfoColor = new Color(143f / 255f, 69f / 255f, 37f / 255f);

        /// <summary>
        /// InitView reads the widget fields that InitUi binds, so those fields must already be set
        /// by the time Awake runs.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            InitView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // Dropping the stored result matters because InitView replaced its rankList with only
            // the entries after the top three, so reusing it would lose the podium entries.
            MonoSingleton<ZhuBoPkMgr>.Instance.AnchorRankingInfoResult = null;
            // m_CountDownCoroutine is only set when a result existed, so this check covers a
            // window opened without data.
            if (m_CountDownCoroutine != null)
            {
                StopCoroutine(m_CountDownCoroutine);
            }
        }


        /// <summary>
        /// Without a stored result no countdown starts, and only the no-data helper is shown.
        /// </summary>
        private void InitView()
        {
            if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorRankingInfoResult != null)
            {
                // The countdown writes into m_LeftTime_Text with the prefix text and shows an
                // activity-ended tip when it finishes; the handle is kept so OnDestroy can stop
                // it.
                AnchorRankingInfo anchorRankingInfo = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorRankingInfoResult;
                //倒计时
                m_CountDownCoroutine = StartCoroutine(GameCommon.CountDown(m_LeftTime_Text, anchorRankingInfo.leftTime, "本期剩余时间：", () => { GameCommon.ShowTips("活动已结束"); }));
                // Placeholders and filled slots are exact complements: with 2 entries, slots 1 and
                // 2 show players and slot 3 shows its placeholder. These reads run before the null
                // check below, so a null rankList counts as empty here.
                int rankCount = anchorRankingInfo.rankList?.Count ?? 0;
                GameObjectEx.SetActiveEx(m_NoData_1_GameObject, rankCount < 1);
                GameObjectEx.SetActiveEx(m_NoData_2_GameObject, rankCount < 2);
                GameObjectEx.SetActiveEx(m_NoData_3_GameObject, rankCount < 3);

                GameObjectEx.SetActiveEx(m_Rank_1_GameObject, rankCount > 0);
                GameObjectEx.SetActiveEx(m_Rank_2_GameObject, rankCount > 1);
                GameObjectEx.SetActiveEx(m_Rank_3_GameObject, rankCount > 2);

                if (anchorRankingInfo.rankList != null && anchorRankingInfo.rankList.Count > 0)
                {
                    GameObjectEx.SetActiveEx(m_noDataHelp_GameObject, false);
                    // GetRange copies at most three entries: with 2 entries it takes indices 0 to
                    // 1, with 10 it takes 0 to 2. Since the count is capped at three, i stays in 0
                    // to 2 and the default case is never reached.
                    List<AnchorProfileBasicInfo> topThreeRanks = anchorRankingInfo.rankList.GetRange(0, anchorRankingInfo.rankList.Count > 3 ? 3 : anchorRankingInfo.rankList.Count);
                    for (int i = 0; i < topThreeRanks.Count; i++)
                    {
                        AnchorProfileBasicInfo anchorProfileBasicInfo = topThreeRanks[i];
                        switch (i)
                        {
                            case 0:
                                m_userIcon1_URLRawImage.ImgUrl = anchorProfileBasicInfo.avatar;
                                m_UserName1_Text.text = anchorProfileBasicInfo.name;
                                m_UserWin1_Text.text = $"胜局：{anchorProfileBasicInfo.winCount}";
                                break;
                            case 1:
                                m_userIcon2_URLRawImage.ImgUrl = anchorProfileBasicInfo.avatar;
                                m_UserName2_Text.text = anchorProfileBasicInfo.name;
                                m_UserWin2_Text.text = $"胜局：{anchorProfileBasicInfo.winCount}";
                                break;
                            case 2:
                                m_userIcon3_URLRawImage.ImgUrl = anchorProfileBasicInfo.avatar;
                                m_UserName3_Text.text = anchorProfileBasicInfo.name;
                                m_UserWin3_Text.text = $"胜局：{anchorProfileBasicInfo.winCount}";
                                break;
                            default:
                                break;
                        }
                    }

                    // Only a list longer than three builds the scroll list; with one to three
                    // entries everything sits in the podium slots and the list area shows the
                    // no-data helper instead.
                    if (anchorRankingInfo.rankList.Count > 3)
                    {
                        // Replaces the stored list with its tail: 10 entries become 7, with the
                        // original fourth entry at index 0. This is the same object ZhuBoPkMgr
                        // holds, so RefreshItemRecord sees the trimmed list.
                        anchorRankingInfo.rankList = anchorRankingInfo.rankList.GetRange(3, anchorRankingInfo.rankList.Count - 3);
                        // The player's own row is filled only for this one channel name and is
                        // hidden on every other channel.
                        if (Singleton<AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
                        {
                            // With myRank null, both this lifted comparison and the -2 check below
                            // are false, so the row's active state is left untouched; the same
                            // holds for any rank below -2.
                            if (anchorRankingInfo.myRank?.rank >= -1) // 自己有排名
                            {
                                // The row's four widgets come out of its UIRuntimeComponents in
                                // the order name, wins, rank, avatar; if the component lists them
                                // differently, the as casts yield null.
                                if (anchorRankingInfo.myRank is { } myRank && m_MyHelpIndex_GameObject.TryGetComponent<UIRuntimeComponents>(out var runtimeComponents))
                                {
                                    //重置
                                    runtimeComponents.Reset();

                                    //获取下一个控件
                                    Text m_UserName_Text = runtimeComponents.CurrentObject() as Text;

                                    Text m_UserWin_Text = runtimeComponents.CurrentObject() as Text;

                                    Text m_UserRank_Text = runtimeComponents.CurrentObject() as Text;

                                    URLRawImage m_USERICon_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;

                                    m_UserName_Text.text = myRank.name;
                                    m_UserWin_Text.text = myRank.winCount.ToString();
                                    // A rank of -1 shows the unranked label, while 0 and above
                                    // show the number itself.
                                    m_UserRank_Text.text = anchorRankingInfo.myRank.rank == -1 ? "未上榜" : anchorRankingInfo.myRank.rank.ToString();
                                    m_USERICon_URLRawImage.ImgUrl = myRank.avatar;

                                    m_UserName_Text.color = myInfoColor;
                                    m_UserWin_Text.color = myInfoColor;
                                    m_UserRank_Text.color = myInfoColor;
                                    GameObjectEx.SetActiveEx(m_MyHelpIndex_GameObject, true);
                                }
                                else
                                {
                                    GameObjectEx.SetActiveEx(m_MyHelpIndex_GameObject, false);
                                }
                            }
                            else if (anchorRankingInfo.myRank?.rank == -2) // 自己没有排名
                            {
                                GameObjectEx.SetActiveEx(m_MyHelpIndex_GameObject, false);
                            }
                        }
                        else
                        {
                            GameObjectEx.SetActiveEx(m_MyHelpIndex_GameObject, false);
                        }
                        // 初始化Scrollview
                        m_lisHelp_MScrollView.InitForLoop(m_rankPre_GameObject, 1, anchorRankingInfo.rankList.Count, RefreshItemRecord, false);
                        // Scroll changes drive the fade of the player's row; the listener is added
                        // once because InitView runs only from Awake.
                        m_lisHelp_MScrollView.onValueChanged.AddListener(ScrollValueChange);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(m_noDataHelp_GameObject, true);
                    }
                }
                else
                {
                    GameObjectEx.SetActiveEx(m_noDataHelp_GameObject, true);
                }
            }
            else
            {
                GameObjectEx.SetActiveEx(m_noDataHelp_GameObject, true);
            }
        }
        
        /// <summary>
        /// Hides the player's row through its CanvasGroup alpha rather than SetActive, so
        /// activeSelf stays true and the row can later fade back in. Once the vertical value drops
        /// below 0.001 the row goes transparent. Otherwise it returns to opaque only when the
        /// scroll content is taller than the list viewport, e.g. 800 against 600. With shorter
        /// content and y above the threshold, alpha is left as it was.
        /// </summary>
        private void ScrollValueChange(Vector2 ve2)
        {
            if (ve2.y < 0.001f && m_MyHelpIndex_GameObject.activeSelf)
            {
                m_MyHelpIndex_CanvasGroup.alpha = 0;
            }
            else if (m_lisHelp_RectTransform.sizeDelta.y < m_lisHelp_MScrollView.content.sizeDelta.y)
            {
                m_MyHelpIndex_CanvasGroup.alpha = 1;
            }
        }

        /// <summary>
        /// Fills one pooled row for itemIndex from the trimmed list, so index 0 is the fourth entry
        /// overall, and indices at or past the list end are skipped. The displayed rank comes from
        /// the entry itself, not from the index.
        /// </summary>
        private void RefreshItemRecord(MScrollView.ItemInfo itemInfo)
        {
            int curIndex = itemInfo.itemIndex;
            if (curIndex < MonoSingleton<ZhuBoPkMgr>.Instance.AnchorRankingInfoResult.rankList.Count)
            {
                if (itemInfo.itemGO.TryGetComponent<UIRuntimeComponents>(out var runtimeComponents))
                {
                    //重置
                    runtimeComponents.Reset();

                    //获取下一个控件
                    Text m_UserName_Text = runtimeComponents.CurrentObject() as Text;

                    Text m_UserWin_Text = runtimeComponents.CurrentObject() as Text;

                    Text m_UserRank_Text = runtimeComponents.CurrentObject() as Text;

                    URLRawImage m_USERICon_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;

                    AnchorProfileBasicInfo anchorProfileBasicInfo = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorRankingInfoResult.rankList[curIndex];
                    m_UserName_Text.text = anchorProfileBasicInfo.name;
                    m_UserWin_Text.text = anchorProfileBasicInfo.winCount.ToString();
                    m_UserRank_Text.text = anchorProfileBasicInfo.rank.ToString();
                    m_USERICon_URLRawImage.ImgUrl = anchorProfileBasicInfo.avatar;
                }
            }


        }
    }
}
