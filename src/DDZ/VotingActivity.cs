/*
 * Shows a three-option vote: either the vote buttons or, once the player has voted, the count and
 * percentage for each option. Awake binds components from UIRuntimeComponents in order, hides the
 * content and wires each button to send its option's vote string through UIBulletinActivityMgr.
 * SetView takes an ActivityVotingResultData, and the content becomes visible only after the
 * background image finishes loading, or at once if there is no image. isLock lets only the first
 * vote click through.
 */
using System;
using QFramework;
using UnityEngine.UI;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    namespace UI
    {
        public class VotingActivity : MonoBehaviour
        {
            public Text m_timeText_Text;
            public GameObject m_voteNode_GameObject;
            public GameObject m_votedNode_GameObject;
            public UISoundButton m_btn_vote1_UISoundButton;
            public UISoundButton m_btn_vote2_UISoundButton;
            public UISoundButton m_btn_vote3_UISoundButton;
            public URLRawImage m_bg_URLRawImage;
            public GameObject m_content_GameObject;

            public ActivityVotingResultData votingResultData;
            /// <summary>
            /// Set after the first vote is sent; nothing in this class clears it, so later clicks
            /// on any button are ignored.
            /// </summary>
            public bool isLock = false;
            
            private void Awake()
            {
                UIRuntimeComponents mRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
                // Reset rewinds the list and each CurrentObject call fills the next field, so the
                // line order must match the component order.
                mRuntimeComponents.Reset();
                m_timeText_Text = mRuntimeComponents.CurrentObject() as Text;
                m_voteNode_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
                m_votedNode_GameObject = mRuntimeComponents.CurrentObject() as GameObject;
                m_btn_vote1_UISoundButton = mRuntimeComponents.CurrentObject() as UISoundButton;
                m_btn_vote2_UISoundButton = mRuntimeComponents.CurrentObject() as UISoundButton;
                m_btn_vote3_UISoundButton = mRuntimeComponents.CurrentObject() as UISoundButton;
                m_bg_URLRawImage = mRuntimeComponents.CurrentObject() as URLRawImage;
                m_content_GameObject = mRuntimeComponents.CurrentObject() as GameObject;

                // Content stays hidden until SetView finds the background ready.
                m_content_GameObject.SetActiveEx(false);
                
                // Button n sends voteList[n-1].vote, so SetView must have stored data with three
                // options before any click.
                m_btn_vote1_UISoundButton.RemoveAllListeners();
                m_btn_vote1_UISoundButton.AddListener(cal:(() =>
                {
                    if (!isLock)
                    {
                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgUseVoting(votingResultData.voteList[0].vote);
                        isLock = true;
                    }
                }));
                m_btn_vote2_UISoundButton.RemoveAllListeners();
                m_btn_vote2_UISoundButton.AddListener(cal:(() =>
                {
                    if (!isLock)
                    {
                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgUseVoting(votingResultData.voteList[1].vote);
                        isLock = true;
                    }
                }));
                m_btn_vote3_UISoundButton.RemoveAllListeners();
                m_btn_vote3_UISoundButton.AddListener(cal:(() =>
                {
                    if (!isLock)
                    {
                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgUseVoting(votingResultData.voteList[2].vote);
                        isLock = true;
                    }
                }));
            }
            private void OnEnable()
            {
            }

            /// <summary>
            /// Clears the manager's stored voting data whenever this view is hidden.
            /// </summary>
            private void OnDisable()
            {
                Singleton<UIBulletinActivityMgr>.Instance.votingResultData = null;
            }

            /// <summary>
            /// A payload that is not ActivityVotingResultData leaves votingResultData null and
            /// changes nothing on screen.
            /// </summary>
            public void SetView(object msg)
            {
                votingResultData = msg as ActivityVotingResultData;
                if (votingResultData != null)
                {
                    m_timeText_Text.text = votingResultData.timeStr;
                    // An empty voted string means the player has not voted yet, so the buttons
                    // show; otherwise the results node shows.
                    m_voteNode_GameObject.SetActiveEx(String.IsNullOrEmpty(votingResultData.voted));
                    m_votedNode_GameObject.SetActiveEx(!String.IsNullOrEmpty(votingResultData.voted));

                    if (!String.IsNullOrEmpty(votingResultData.voted))
                    {
                        int allCount = 0;
                        foreach (var item in votingResultData.voteList)
                        {
                            allCount += item.count;
                        }

                        for (int i = 0; i < votingResultData.voteList.Count; i++)
                        {
                            // Only options with a matching child under the results node are
                            // filled; extra options are skipped.
                            if (m_votedNode_GameObject.transform.childCount > i)
                            {
                                var voteNode = m_votedNode_GameObject.transform.GetChild(i);

                                voteNode.Find("voteCount").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(votingResultData.voteList[i].count) + "票";
                                if (allCount == 0)
                                {
                                    voteNode.Find("voteRate").GetComponent<Text>().text = "0%";
                                }
                                else
                                {
                                    // The share is rounded to four decimals before scaling: 1 vote
                                    // out of 3 gives 0.3333 and shows 33.33%.
                                    double vv = (votingResultData.voteList[i].count / (double)allCount);
                                    vv = Math.Round(vv, 4);
                                    voteNode.Find("voteRate").GetComponent<Text>().text = $"{vv * 100}%";
                                }
                                // The selected mark uses an ordinal match between the option's
                                // vote string and voted.
                                voteNode.Find("selected").gameObject.SetActiveEx(String.Equals(votingResultData.voteList[i].vote, votingResultData.voted, StringComparison.Ordinal));
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(votingResultData.pic))
                    {
                        m_bg_URLRawImage.ImgUrl = votingResultData.pic;
                        // Content shows on the image's load callback; a handler is added on each
                        // SetView call that has a picture.
                        m_bg_URLRawImage.fishCallBack += (() =>
                        {
                            m_content_GameObject.SetActiveEx(true);
                        });
                    }
                    else
                    {
                        m_content_GameObject.SetActiveEx(true);
                    }
                }
            }
        }
    }
}
