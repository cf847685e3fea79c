/*
 * Drives a small DarkCardsKing match badge that stays hidden until match data arrives. Awake binds
 * the text and button fields from UIRuntimeComponents, wires the buttons to OnButtonClick and
 * subscribes UpdateShow to two match events, then hides the object. UpdateShow decides visibility
 * and fills the two texts from the current stage. When SetState has enabled rotation, Update calls
 * ChangeShow on a timer to slide the texts so they swap places; SetState must run first because it
 * caches the RectTransforms that UpdateShow and ChangeShow move.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using System;
using DG.Tweening;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class DarkCardsKingGuaJian : DDZMonoBehaviour
    {
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Compared against each button's eventID in OnButtonClick; the background button carries
        /// 1.
        /// </summary>
        private enum MButtonEventID
        {
            bg = 1
        }

        public Text m_big_text_Text;
        public Text m_small_text_Text;
        public MButton m_bg_MButton;

        private bool canPlay;
        private RectTransform bigRt;
        private RectTransform smallRt;

        public void InitUi()
        {
            // Reset is called first and CurrentObject is then called once per field, so the
            // assignment order below is tied to the order in which UIRuntimeComponents holds its
            // objects; reordering these lines binds the wrong objects.
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents.Reset();
            m_big_text_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_small_text_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_bg_MButton = UIRuntimeComponents.CurrentObject() as MButton;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList is replaced by the component's list before each entry is wired to
            // OnButtonClick.
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton MButton = ButtonList[i];
                AddButtonListener(MButton);
            }
        }

        private void UnRegisterButton()
        {
            // Counts down because RemoveButtonListener removes the entry from ButtonList, so the
            // remaining indices stay valid.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton MButton = ButtonList[i];
                RemoveButtonListener(MButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Next realtimeSinceStartup value at which Update rotates the texts; starting at 0 makes
        /// the first Update with canPlay true rotate at once. TickTimeValue is the interval in
        /// seconds.
        /// </summary>
        private float TickTimer = 0f;
        private float TickTimeValue = 10f;

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing existing listeners first keeps repeat calls for the same button from
                // stacking OnButtonClick handlers.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            // Clicks for which HasBeenClicked returns true are dropped before dispatch.
            if (mButton.HasBeenClicked() == true)
                return;


            switch (mButton.eventID)
            {
                case (int)MButtonEventID.bg:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardsKingMain>();
                        break;
                    }
            }
        }

        /// <summary>
        /// 在这里做初始化或申请动态资源。
        /// </summary>
        protected void Awake()
        {
            // InitUi must come first, since the later steps and UpdateShow read the fields it
            // binds.
            InitUi();
            InitView();
            RegisterButton();
            RegisterEventHandler();

            //默认不显示 等请求完数据决定是否显示
            gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 注册事件监听，但要注意自己不是所有对象都要监听的事件。
        /// </summary>
        public void RegisterEventHandler()
        {
            // Both events route to the same handler, so a data update and a refresh redraw the
            // badge identically.
            EventCenter.Instance.Register(UIEventType.DARK_CARDS_KING_DATA_UPDATE, UpdateShow);//事件名称 回调方法
            EventCenter.Instance.Register(UIEventType.DARK_CARDS_KING_REFRESH, UpdateShow);//事件名称 回调方法
        }

        /// <summary>
        /// 注销事件监听，但要注意自己不是所有对象都要监听的事件。
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.DARK_CARDS_KING_DATA_UPDATE, UpdateShow);
            EventCenter.Instance.Unregister(UIEventType.DARK_CARDS_KING_REFRESH, UpdateShow);
        }

        protected void OnEnable()
        {
        }

        protected void OnDisable()
        {
        }


        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        public void OnAddListener()
        {

        }

        /// <summary>
        /// 移除监听
        /// </summary>
        public void OnRemoveListener()
        {

        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
        }

        public void SetState(bool islunbo = true)
        {
            // Chooses between the rotating two-line layout and a single static line; the cached
            // RectTransforms are used by UpdateShow's static branch and by ChangeShow, so this
            // must run before either.
            canPlay = islunbo;

            bigRt = m_big_text_Text.transform.GetComponent<RectTransform>();
            smallRt = m_small_text_Text.transform.GetComponent<RectTransform>();
        }

        public void UpdateShow(string str)
        {
            DarkCardsKingMatchData info = MonoSingleton<DarkCardsKingMgr>.Instance.MatchData;
            // Hidden when there is no match data or the room name lacks 巅峰; the check repeats on
            // every event, so the badge can hide again later.
            if (info == null || !MonoSingleton<DarkCardManager>.Instance.tableInfo.roomName.Contains("巅峰"))
            {
                // 无信息
                gameObject.SetActiveEx(false);
                return;
            }

            // Indexed at 1 and 2 below, so the list must hold at least three stages.
            List<DarkCardsKingMatchStageData> matchStages = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingInfo.matchStages;

            if (info.stage == (int)DDZTableState.DDZTableState_Stage0)
            {
                //先不显示 
                gameObject.SetActiveEx(false);
                return;
            }

            gameObject.SetActiveEx(true);

            //DDZTableState_Stage1 海选阶段
            //DDZTableState_Stage2 决赛阶段

            if (info.stage == (int)DDZTableState.DDZTableState_Stage1)
            {
                // Remaining games are that stage's totalPlayCount minus currStagePlayCount, e.g.
                // 10 - 4 shows 6.
                if (canPlay)
                {
                    //剩余对局场次
                    m_big_text_Text.text = string.Format("剩余: {0}场", matchStages[1].totalPlayCount - info.currStagePlayCount);

                    //精英至晋级分差
                    if (matchStages[2].upgradeScore - info.currMatchScore > 0)
                    {
                        // The gap is measured to matchStages[2].upgradeScore; 5000 against a
                        // current score of 3200 shows 1800 through ConvertLongNum2DisplayStr, and
                        // a gap of 0 or less shows the reached message instead.
                        m_small_text_Text.text = string.Format("<size=24>距晋级还需\n{0}积分</size>", GameCommon.ConvertLongNum2DisplayStr(matchStages[2].upgradeScore - info.currMatchScore));

                    }
                    else
                    {
                        m_small_text_Text.text = string.Format("<size=26>积分已达标</size>");
                    }
                }
                else
                {
                    //精英至晋级分差
                    if (matchStages[2].upgradeScore - info.currMatchScore > 0)
                    {
                        m_big_text_Text.text = string.Format("<size=24>距晋级还需\n{0}积分</size>", GameCommon.ConvertLongNum2DisplayStr(matchStages[2].upgradeScore - info.currMatchScore));
                    }
                    else
                    {
                        m_big_text_Text.text = string.Format("<size=26>积分已达标</size>");
                    }

                    // Without rotation only the big text carries content, so it is pinned at y 0
                    // and the small text is parked at y 60.
                    bigRt.anchoredPosition = new Vector2(bigRt.anchoredPosition.x, 0);
                    smallRt.anchoredPosition = new Vector2(smallRt.anchoredPosition.x, 60);
                }
            }
            if (info.stage == (int)DDZTableState.DDZTableState_Stage2)
            {
                if (canPlay)
                {
                    //剩余对局场次
                    m_big_text_Text.text = string.Format("剩余: {0}场", matchStages[2].totalPlayCount - info.currStagePlayCount);

                    //排名
                    string rank = info.rank.ToString();
                    // A rank of -1 is replaced with the unranked label.
                    if (rank.Equals("-1"))
                    {
                        rank = "未上榜";
                    }
                    m_small_text_Text.text = string.Format("<size=26>排名: {0}</size>", rank);
                }
                else
                {
                    //排名
                    string rank = info.rank.ToString();
                    if (rank.Equals("-1"))
                    {
                        rank = "未上榜";
                    }
                    m_big_text_Text.text = string.Format("<size=26>排名: {0}</size>", rank);
                    bigRt.anchoredPosition = new Vector2(bigRt.anchoredPosition.x, 0);
                    smallRt.anchoredPosition = new Vector2(smallRt.anchoredPosition.x, 60);
                }
            }
        }

        private void Update()
        {
            // Uses realtimeSinceStartup, so the interval is unaffected by Time.timeScale.
            if (canPlay)
            {
                //10秒轮一次
                if (TickTimer < Time.realtimeSinceStartup)
                {
                    // ChangeShow tweens both texts 60 units down over 0.1 s; on completion a text
                    // that ended at or below -60 snaps to 60 and any other to 0. From big at 0 and
                    // small at 60, one tick takes big to -60 then 60 and small to 0, swapping
                    // which text sits at 0; the next tick swaps them back.
                    ChangeShow();
                    TickTimer = Time.realtimeSinceStartup + TickTimeValue;
                }
            }
        }

        //DOTween版本
        private void ChangeShow()
        { 
            //大号 往下移动 60
            bigRt.DOLocalMoveY(bigRt.anchoredPosition.y - 60, 0.1f).onComplete = () =>
            {
                //如果超过60了
                if (bigRt.anchoredPosition.y + 60 < 0.01f)
                {
                    //大号放到上方
                    bigRt.anchoredPosition = new Vector2(bigRt.anchoredPosition.x, 60);
                }
                else//没超过
                {
                    //大号放到中间位置
                    bigRt.anchoredPosition = new Vector2(bigRt.anchoredPosition.x, 0);
                }
            };


            //小号 往下移动60
            smallRt.DOLocalMoveY(smallRt.anchoredPosition.y - 60, 0.1f).onComplete = () =>
            {
                //如果超过60了
                if (smallRt.anchoredPosition.y + 60 < 0.01f)
                {
                    //小号放到上方
                    smallRt.anchoredPosition = new Vector2(smallRt.anchoredPosition.x, 60);
                }
                else//没超过
                {
                    //小号放到中间位置
                    smallRt.anchoredPosition = new Vector2(smallRt.anchoredPosition.x, 0);
                }
            };
        }
    }
}
