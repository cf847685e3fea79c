/*
 * Drives the multiplier pad on the GDY table, reacting to three game events: trick settle, bomb
 * settle and new round. Awake binds the serialized references, fills the four-colour pad list,
 * restores the collapsed or expanded history panel from PlayerPrefs, wires the buttons and
 * registers the event handlers; OnDestroy removes the buttons and handlers again. A bomb settle
 * picks a pad colour from the total multiplier, writes its labels and scrolls a three-line bomb
 * history ticker. The history button toggles the panel with a 0.2 s tween, and the chosen state is
 * written back to PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class GDYMultiRoot : DDZMonoBehaviour
    {
        /// <summary>
        /// Filled by InitUi in declaration order from UIRuntimeComponents, not by the inspector
        /// alone.
        /// </summary>
        public MButton m_historyBtn_MButton;
        public GameObject m_downImg_GameObject;
        public RectTransform m_downRoot_RectTransform = null;
        public UnityEngine.UI.Text m_Text3_Text;
        public UnityEngine.UI.Text m_Text1_Text;
        public UnityEngine.UI.Text m_Text2_Text;
        public GameObject m_blue_GameObject;
        public GameObject m_purple_GameObject;
        public GameObject m_yellow_GameObject;
        public GameObject m_orange_GameObject;
        public GameObject m_arrow_GameObject;
        public GameObject m_limit_GameObject;
        /// <summary>
        /// Cached in InitView; their positions act as the state of the bomb history ticker.
        /// </summary>
        RectTransform text1Rt = null;
        RectTransform text2Rt = null;
        RectTransform text3Rt = null;
        /// <summary>
        /// After Reset, the CurrentObject calls run in a fixed order that must match the
        /// component's object list; each `as` cast leaves its field null if the object has another
        /// type.
        /// </summary>
        public void InitUi()
        {
            var uiRuntimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponent.Reset();
            m_historyBtn_MButton = uiRuntimeComponent.CurrentObject() as MButton;
            m_downImg_GameObject = uiRuntimeComponent.CurrentObject() as GameObject;
            m_downRoot_RectTransform = uiRuntimeComponent.CurrentObject() as RectTransform;
            m_Text3_Text = uiRuntimeComponent.CurrentObject() as UnityEngine.UI.Text;
            m_Text1_Text = uiRuntimeComponent.CurrentObject() as UnityEngine.UI.Text;
            m_Text2_Text = uiRuntimeComponent.CurrentObject() as UnityEngine.UI.Text;
            m_blue_GameObject = uiRuntimeComponent.CurrentObject() as GameObject;
            m_purple_GameObject = uiRuntimeComponent.CurrentObject() as GameObject;
            m_yellow_GameObject = uiRuntimeComponent.CurrentObject() as GameObject;
            m_orange_GameObject = uiRuntimeComponent.CurrentObject() as GameObject;
            m_arrow_GameObject = uiRuntimeComponent.CurrentObject() as GameObject;
            m_limit_GameObject = uiRuntimeComponent.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Compared with MButton.eventID in OnButtonClick.
        /// </summary>
        enum MButtonEventID
        {
            historyBtn = 1,
        }
        /// <summary>
        /// RegisterButton replaces this with the component's own list, so later Add, Remove and
        /// Clear calls change that shared list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Walks backwards, and AddButtonListener's Contains check keeps items already in the list
        /// from being added twice.
        /// </summary>
        private void RegisterButton()
        {
            var uiRuntimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeComponent.ButtonList;
            for(int i = ButtonList.Count-1; i >= 0; i--)
            {
                var mbtn = ButtonList[i];
                AddButtonListener(mbtn);
            }
        }
        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each item from the list being
        /// looped over.
        /// </summary>
        private void UnRegisterButton()
        {
            for(int i = ButtonList.Count-1; i >= 0; i--)
            {
                var mbtn = ButtonList[i];
                RemoveButtonListener(mbtn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        /// <summary>
        /// Null is ignored. RemoveAllListeners runs before AddListener, so repeated calls leave
        /// exactly one OnButtonClick handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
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
        /// Blocks a second toggle while the 0.2 s resize tween runs; the tween's onComplete sets it
        /// back to true.
        /// </summary>
        bool canClick = true;
        /// <summary>
        /// Ignores null buttons and buttons that report HasBeenClicked. Only the history button
        /// acts, and only while the arrow is shown: bomb settle shows the arrow and trick settle
        /// hides it.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }


            if(mButton.eventID == (int)MButtonEventID.historyBtn)
            {
                if(m_arrow_GameObject.activeSelf && canClick)
                {
                    canClick = false;
                    // Activated before tweening so an expanding panel is visible while it grows.
                    GameObjectEx.SetActiveEx(m_downRoot_RectTransform.gameObject, true);
                    // Stops any tween still running on the panel so two size tweens cannot fight.
                    DOTween.Kill(m_downRoot_RectTransform);
                    // A panel height above 35 (0.1 tolerance) counts as expanded and collapses.
                    // For example, a height of 130 tweens to 35, then hides, sets the button to 65
                    // high and stores 1. Otherwise it expands to 130 with a 200-high button and
                    // stores 0.
                    if( m_downRoot_RectTransform.sizeDelta.y - 35 > 0.1f)
                    {
                        m_downRoot_RectTransform.DOSizeDelta(new Vector2(264, 35), 0.2f).onComplete = () => 
                        {
                            m_downRoot_RectTransform.sizeDelta = new Vector2(264, 35);
                            GameObjectEx.SetActiveEx(m_downRoot_RectTransform.gameObject, false);
                            m_historyBtn_MButton.GetComponent<RectTransform>().sizeDelta = new Vector2(264, 65);
                            
                            canClick = true;
                            // InitView and RefreshOnBombSettle read this value, so the next layout
                            // keeps the player's choice.
                            PlayerPrefs.SetInt("UI_TABLE_GDY_MULTI_PAD", 1);
                        };
                    }
                    else
                    {
                        m_downRoot_RectTransform.DOSizeDelta(new Vector2(264, 130), 0.2f).onComplete = () => 
                        {
                            m_downRoot_RectTransform.sizeDelta = new Vector2(264, 130);
                            m_historyBtn_MButton.GetComponent<RectTransform>().sizeDelta = new Vector2(264, 200);
                            canClick = true;
                            PlayerPrefs.SetInt("UI_TABLE_GDY_MULTI_PAD", 0);
                        };
                    }
                }
            }
        }

        /// <summary>
        /// InitUi must run first because InitView and RegisterButton use the fields it assigns.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();

            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(NWGameEventOpt.TRICK_SETTLE, RefreshOnTrickSettle);
            EventCenter.Instance.Register(NWGameEventOpt.NEW_ROUND, NewRoundHide);
            EventCenter.Instance.Register(NWGameEventOpt.BOMB_SETTLE, RefreshOnBombSettle);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(NWGameEventOpt.TRICK_SETTLE, RefreshOnTrickSettle);
            EventCenter.Instance.Unregister(NWGameEventOpt.NEW_ROUND, NewRoundHide);
            EventCenter.Instance.Unregister(NWGameEventOpt.BOMB_SETTLE, RefreshOnBombSettle);
        }
        protected void OnEnable()
        {
        }
        protected void OnDisable()
        {
        }
        /// <summary>
        /// Matches the registrations made in Awake.
        /// </summary>
        protected void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
        }
        public void OnAddListener()
        {
        }
        public void OnRemoveListener()
        {
        }
        /// <summary>
        /// The list order blue, purple, yellow, orange fixes the meaning of the idx values 0 to 3
        /// in ShowPadByIdx.
        /// </summary>
        public void InitView()
        {
            this.padObjList.Clear();
            this.padObjList.Add(m_blue_GameObject);
            this.padObjList.Add(m_purple_GameObject);
            this.padObjList.Add(m_yellow_GameObject);
            this.padObjList.Add(m_orange_GameObject);

            text1Rt = m_Text1_Text.GetComponent<RectTransform>();
            text2Rt = m_Text2_Text.GetComponent<RectTransform>();
            text3Rt = m_Text3_Text.GetComponent<RectTransform>();

            // GetInt returns 0 when the key is missing, so the panel starts expanded until the
            // player collapses it.
            if (PlayerPrefs.GetInt("UI_TABLE_GDY_MULTI_PAD") == 1)
            {
                m_downRoot_RectTransform.sizeDelta = new Vector2(264, 35);
                GameObjectEx.SetActiveEx(m_downRoot_RectTransform.gameObject, false);
                m_historyBtn_MButton.GetComponent<RectTransform>().sizeDelta = new Vector2(264, 65);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_downRoot_RectTransform.gameObject, true);
                m_downRoot_RectTransform.sizeDelta = new Vector2(264, 130);
                m_historyBtn_MButton.GetComponent<RectTransform>().sizeDelta = new Vector2(264, 200);
            }
        }
        public void SetView()
        {
        }

        /// <summary>
        /// Hides the whole root and puts the three ticker lines back at y 51, 85 and 119, the start
        /// state for RefreshBombHistory.
        /// </summary>
        private void NewRoundHide()
        {
            GameObjectEx.SetActiveEx(gameObject, false);
            text1Rt.anchoredPosition = new Vector2(0, 51);
            text2Rt.anchoredPosition = new Vector2(0, 85);
            text3Rt.anchoredPosition = new Vector2(0, 119);
        }
        /// <summary>
        /// Uses the blue pad (idx 0) with the pattern name and multiplier from GDYManager_XL. It
        /// hides the arrow and the history panel, which disables the toggle until the next bomb
        /// settle.
        /// </summary>
        private void RefreshOnTrickSettle()
        {
            GameObjectEx.SetActiveEx(gameObject, true);
            GameObjectEx.SetActiveEx(m_downImg_GameObject, true);
            GameObjectEx.SetActiveEx(m_arrow_GameObject, false);
            GameObjectEx.SetActiveEx(m_downRoot_RectTransform.gameObject, false);
            ShowPadByIdx(0, MonoSingleton<GDYManager_XL>.Instance.tableTrickSettle.multi, MonoSingleton<GDYManager_XL>.Instance.tableTrickSettle.patternName);
            if (m_limit_GameObject != null) {
                // Shows the limit marker once the multiplier reaches the room's multiplelimit.
                GameObjectEx.SetActiveEx(m_limit_GameObject, MonoSingleton<GDYManager_XL>.Instance.tableTrickSettle.multi >= MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit);
            }
        }

        /// <summary>
        /// Restores the panel from the saved preference and shows the arrow. Bomb data comes from
        /// GDYManager when UITableGDY or GuideUITableGDY is open, otherwise from GDYManager_XL.
        /// </summary>
        private void RefreshOnBombSettle()
        {
            GameObjectEx.SetActiveEx(gameObject, true);
            GameObjectEx.SetActiveEx(m_downImg_GameObject, true);
            GameObjectEx.SetActiveEx(m_arrow_GameObject, true);
            if (PlayerPrefs.GetInt("UI_TABLE_GDY_MULTI_PAD") == 1)
            {
                m_downRoot_RectTransform.sizeDelta = new Vector2(264, 35);
                GameObjectEx.SetActiveEx(m_downRoot_RectTransform.gameObject, false);
                m_historyBtn_MButton.GetComponent<RectTransform>().sizeDelta = new Vector2(264, 65);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_downRoot_RectTransform.gameObject, true);
                m_downRoot_RectTransform.sizeDelta = new Vector2(264, 130);
                m_historyBtn_MButton.GetComponent<RectTransform>().sizeDelta = new Vector2(264, 200);
            }

            int idx = 0;

            int totalMulti = 0;
            int bombNum = 0;
            if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY>())
            { 
                totalMulti = MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo.totalMulti;
                bombNum = MonoSingleton<GDYManager>.Instance.tableBombSettle.bombNumber;
            }
            else
            {
                totalMulti = MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo.totalMulti;
                bombNum = MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombNumber;
            }

            // Tiers: up to 99 gives 0 (blue), 100 to 499 gives 1 (purple), 500 to 999 gives 2
            // (yellow), 1000 and up gives 3 (orange). For example, 600 gives idx 2. Values of 0 or
            // less stay at 0.
            if (totalMulti > 99 && totalMulti <= 499)
            {
                idx = 1;
            }
            if (totalMulti > 499 && totalMulti <= 999)
            {
                idx = 2;
            }
            if (totalMulti > 999)
            {
                idx = 3;
            }
            // An empty pattern plus the bomb count makes the left label show the bomb-count text
            // whenever bombNum is above 0.
            ShowPadByIdx(idx, totalMulti, "", bombNum);

            RefreshBombHistory();

            if (m_limit_GameObject != null) {
                GameObjectEx.SetActiveEx(m_limit_GameObject, totalMulti >= MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit);
            }
        }

        /// <summary>
        /// Picks its manager with the same window test as RefreshOnBombSettle and reads the last
        /// entry of bombHistory.
        /// </summary>
        private void RefreshBombHistory()
        {
            DDZ.Table.BombInfo bombInfo;

            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY>())
            {
                bombInfo = MonoSingleton<GDYManager>.Instance.tableBombSettle.bombInfo;
            }
            else
            {
                bombInfo = MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo;
            }

            int cnt = bombInfo.bombHistory.Count;

            // Whichever line sits at (0, 51) before the move receives the newest entry.
            if(text1Rt.anchoredPosition == new Vector2(0, 51))
            {
                m_Text1_Text.text = bombInfo.bombHistory[cnt - 1];
            }
            if(text2Rt.anchoredPosition == new Vector2(0, 51))
            {
                m_Text2_Text.text = bombInfo.bombHistory[cnt - 1];
            }
            if(text3Rt.anchoredPosition == new Vector2(0, 51))
            {
                m_Text3_Text.text = bombInfo.bombHistory[cnt - 1];
            }

            // Each line moves 34 down, and a line that ends at (0, -51) snaps back to (0, 51).
            // Starting from 51/85/119, the first bomb writes Text1 and targets 17/51/85, so the
            // next bomb writes Text2.
            text1Rt.DOLocalMoveY(text1Rt.anchoredPosition.y - 34, 0.2f).onComplete = () =>
            {
                if(text1Rt.anchoredPosition == new Vector2(0, -51))
                {
                    text1Rt.anchoredPosition = new Vector2(0, 51);
                }
            };
            text2Rt.DOLocalMoveY(text2Rt.anchoredPosition.y - 34, 0.2f).onComplete = () =>
            {
                if(text2Rt.anchoredPosition == new Vector2(0, -51))
                {
                    text2Rt.anchoredPosition = new Vector2(0, 51);
                }
            };
            text3Rt.DOLocalMoveY(text3Rt.anchoredPosition.y - 34, 0.2f).onComplete = () =>
            {
                if(text3Rt.anchoredPosition == new Vector2(0, -51))
                {
                    text3Rt.anchoredPosition = new Vector2(0, 51);
                }
            };
        }

        /// <summary>
        /// Capacity 4, filled by InitView; any idx passed to ShowPadByIdx must be 0 to 3.
        /// </summary>
        List<GameObject> padObjList = new List<GameObject>(4);
        /// <summary>
        /// Activates only the pad matching idx and looks up topDescRoot/left_text/right_text under
        /// it. A non-empty trickSettle sets the left label, but a positive bombSettle overwrites it
        /// with the bomb-count format.
        /// </summary>
        private void ShowPadByIdx(int idx, int multi, string trickSettle = "", int bombSettle = 0)
        {
            var curPad = padObjList[idx];

            GameObjectEx.SetActiveEx(m_blue_GameObject, idx == 0);
            GameObjectEx.SetActiveEx(m_purple_GameObject, idx == 1);
            GameObjectEx.SetActiveEx(m_yellow_GameObject, idx == 2);
            GameObjectEx.SetActiveEx(m_orange_GameObject, idx == 3);

            var topDesc = curPad.transform.Find("topDescRoot").GetComponent<RectTransform>();
            var leftText = topDesc.Find("left_text").GetComponent<Text>();
            var rightText = topDesc.Find("right_text").GetComponent<Text>();
            if (!string.IsNullOrEmpty(trickSettle))
            {
                leftText.text = trickSettle;
            }
            if (bombSettle > 0)
            {
                leftText.text = string.Format("{0}轮炸总", bombSettle);
            }
            // The shown multiplier is capped at the room limit. For example, 1500 with a limit of
            // 1000 displays 1000 with the multiplier suffix.
            rightText.text = string.Format("{0}倍", GameCommon.ConvertLongNum2DisplayStr(Mathf.Min(multi, MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit)));
            // Rebuilds the layout now, so sizes reflect the new label widths in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(topDesc);
        }
    }
}
