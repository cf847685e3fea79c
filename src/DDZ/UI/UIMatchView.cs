/*
 * Shows the matchmaking screen: an elapsed-time counter, rotating tips, room fee and limit text,
 * and info panels for the local player and opponents placed over their 3D models. InitView, run
 * from Awake, reads the seat count from UIMatchMgr, starts a one-second timer and places the local
 * player's panel. ShowPlayers runs on ShowPanels, or directly when seat info already exists; it
 * fills panels from UIMatchMgr.sitInfo and schedules TableStart two seconds later. TableStart
 * raises TablePlayerInfo, and CloseView stops the timer, ends the 3D match scene and closes this
 * window. Event and button handlers are bound in OnEnable and released in OnDisable.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIMatchView : UIBaseView
    {
        #region UI

        /// <summary>
        /// OnButtonClick casts each button's integer eventID to this enum, so these values must
        /// equal the ids set on the buttons.
        /// </summary>
        private enum MButtonEventID
        {
            RandomTip = 1,
            closeBtn = 2,
        }

        /// <summary>
        /// Holds the buttons currently wired to OnButtonClick; it is rebuilt from the
        /// UIRuntimeComponents list on every enable and emptied on disable.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        public GameObject m_startRoot_GameObject;
        public GameObject m_timeRoot_GameObject;
        public Text m_time_Text;
        public Text m_tip_Text;
        public GameObject m_closeBtn_GameObject;
        public GameObject m_RandomTip_GameObject;
        public Text m_MaxWin_Text;
        public Text m_QXTicket_Text;
        public UnityEngine.UI.Image m_timeRoot_Image;
        public Text m_expectTime_Text;
        public Text m_Ticket_Text;
        public GameObject m_playerInfo1_GameObject;
        public GameObject m_playerInfo2_GameObject;
        public GameObject m_playerInfo3_GameObject;
        public GameObject m_playerInfo4_GameObject;

        /// <summary>
        /// Seconds elapsed since the timer started; each timeDown call adds one, and the value is
        /// held at 600.
        /// </summary>
        private int time_down;

        /// <summary>
        /// Tips for ordinary play modes; RandomTipText picks one uniformly at random, so the same
        /// tip can come up twice in a row.
        /// </summary>
        private string[] tipArr = new[]
                                 {
                                     "2016年，斗地主已被国家体育总局认证为竞技项目。",
                                     "斗地主最初流行于湖北省武汉市汉阳区一带。",
                                     "斗地主最初是由跑得快改编而成，也被称为二打一。",
                                     "跑得快主要流行于江浙一带，别名“关牌”。",
                                     "掼蛋的魅力在于灵活，静态组合加动态变化方为王道。",
                                     "掼蛋是个团队游戏，队友间的配合非常重要。",
                                     "玩飚得快时，记得留意自己剩余的生命值哦！",
                                     "飚得快血战模式从第四局起，局末扣除生命值将翻倍哦！",
                                     "叶子戏是我国古代著名的纸牌游戏，约在13世纪传入欧洲。",
                                     "炸红眼玩法一家打完手牌后，其他玩家还将继续血战哦！",
                                     "牌友村中，每名玩家最多可以关注三个主播。",
                                     "百花七星中，王牌的数量从6张增加到10张。 "
                                 };

        /// <summary>
        /// Used instead of tipArr when SecondaryHallMgr reports the current play mode as
        /// dragon_king.
        /// </summary>
        private string[] tipArrLWD = new[]
                                    {
                                        "地主可多获得一张龙牌哦！",
                                        "龙牌可随正常牌型打出",
                                        "打出龙牌，倍数提升，指数爆炸！",
                                        "炸弹可管任意非炸牌型挂龙，谨慎使用哦",
                                        "传闻打出三龙炸的人，屈指可数",
                                        "三龙挂单牌，主打一个任性",
                                        "龙王被认为能够影响一个地方的气运和繁荣",
                                        "传说召唤双龙，可观测到雷霆异象",
                                        "“小三”挂龙，也可以管上大王哦"
                                    };
        
        /// <summary>
        /// Seconds since the last tip change. RandomTipText resets it to 0, so with
        /// tip_time_interval at 5 the tip changes on every fifth timeDown tick, e.g. ticks 5, 10
        /// and 15.
        /// </summary>
        private int tipTimer;
        private int tip_time_interval = 5;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Fields are filled by successive CurrentObject calls after Reset, so the assignment order
        /// is tied to the entry order of the UIRuntimeComponents list; moving a line changes which
        /// object lands in which field.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents comp = gameObject.GetComponent<UIRuntimeComponents>();
            comp.Reset();

            m_startRoot_GameObject     = comp.CurrentObject() as GameObject;
            m_timeRoot_GameObject      = comp.CurrentObject() as GameObject;
            m_time_Text                = comp.CurrentObject() as Text;
            m_tip_Text                 = comp.CurrentObject() as Text;
            m_closeBtn_GameObject      = comp.CurrentObject() as GameObject;
            m_RandomTip_GameObject     = comp.CurrentObject() as GameObject;
            m_MaxWin_Text              = comp.CurrentObject() as Text;
            m_QXTicket_Text            = comp.CurrentObject() as Text;
            m_timeRoot_Image           = comp.CurrentObject() as UnityEngine.UI.Image;
            m_expectTime_Text          = comp.CurrentObject() as Text;
            m_Ticket_Text              = comp.CurrentObject() as Text;
            m_playerInfo1_GameObject   = comp.CurrentObject() as GameObject;
            m_playerInfo2_GameObject   = comp.CurrentObject() as GameObject;
            m_playerInfo3_GameObject   = comp.CurrentObject() as GameObject;
            m_playerInfo4_GameObject   = comp.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Works on a fresh copy of the component's buttons. AddButtonListener finds each button
        /// already in that list, so the loop adds no duplicates while it runs.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents comp = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = new List<MButton>(comp.ButtonList);
            for(int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Walking backwards lets RemoveButtonListener delete the current entry without
            // skipping the next one.
            for(int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            // ButtonList is a copy of the component's list (see RegisterButton), so the next enable
            // rebinds every button.
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                if(!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing listeners before adding one keeps a button from firing OnButtonClick
                // twice when it is registered again.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #endregion UI

        #region MonoBehaviour API

        /// <summary>
        /// InitView reads UIMatchMgr.maxSeatN and sitInfo, which UIMatchMgr.StartMatch sets before
        /// it opens this window.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();

            MonoSingleton<DDZ3DTableMgr>.Instance.SetTableActive(0);
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventID.TableStart, TableStart);
            EventCenter.Instance.Register(EventID.CloseView_UIMatchView, CloseView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventID.TableStart, TableStart);
            EventCenter.Instance.Unregister(EventID.CloseView_UIMatchView, CloseView);
        }

        /// <summary>
        /// The TableStart and close events reach this view only while it is enabled, because
        /// OnDisable removes both handlers.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            RegisterButton();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        #endregion MonoBehaviour API

        #region Core API

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(EventID.ShowPanels, ShowPlayers);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventID.ShowPanels, ShowPlayers);
        }

        /// <summary>
        /// Pool of opponent panels. ShowPlayers pops one per opponent, so the panel pushed last is
        /// used first: with 3 seats the order is panel 3 then 1, and with 4 seats it is 4, 3, then
        /// 1. Panel 2 is kept for the local player.
        /// </summary>
        private Stack<GameObject> playerInfoList = new Stack<GameObject>();

        public void InitView()
        {
            // Any seat count other than 3 or 4 leaves the pool empty.
            if(Singleton<UIMatchMgr>.Instance.maxSeatN == 3)
            {
                playerInfoList.Push(m_playerInfo1_GameObject);
                playerInfoList.Push(m_playerInfo3_GameObject);
            } else if(Singleton<UIMatchMgr>.Instance.maxSeatN == 4)
            {
                playerInfoList.Push(m_playerInfo1_GameObject);
                playerInfoList.Push(m_playerInfo3_GameObject);
                playerInfoList.Push(m_playerInfo4_GameObject);
            }

            UpdateMatchTip();

            //匹配/等待...
            m_timeRoot_GameObject.GetComponent<RectTransform>().DOAnchorPosY(-7f, 0.3f);

            RandomTipText();
            SetRoomText();
            // InvokeRepeating calls by method name, so renaming timeDown stops the timer without a
            // compile error; CloseView cancels it by the same name.
            InvokeRepeating("timeDown",1,1);

            //我的
            Singleton<DDZ3DMgr>.Instance.InitMatch(Singleton<UIMatchMgr>.Instance.maxSeatN, (parent) =>
                                                                                            {
                                                                                                Vector3 parentWp = Singleton<DDZ3DMgr>.Instance.Get3dCamera().WorldToScreenPoint(parent.position);
                                                                                                Vector3    screenPos = MonoSingleton<DDZUIMgr>.Instance.uicamera.ScreenToWorldPoint(parentWp);
                                                                                                Vector3 temp      = m_playerInfo2_GameObject.transform.position;
                                                                                                m_playerInfo2_GameObject.transform.position = new Vector3(screenPos.x, temp.y, temp.z);

                                                                                                Vector3 fitScale = GetFitScale();
                                                                                                m_playerInfo2_GameObject.transform.localScale = fitScale;

                                                                                                RectTransform rect      = m_playerInfo2_GameObject.GetComponent<RectTransform>();
                                                                                                Vector2 anchoredPosition = rect.anchoredPosition;
                                                                                                // At the 0.8 narrow-screen scale the panel sits at y
                                                                                                // -10, otherwise at -90; both branches shift it 10
                                                                                                // units left.
                                                                                                if(fitScale.x < 1f)
                                                                                                {
                                                                                                    rect.anchoredPosition = new Vector2(anchoredPosition.x - 10f, -10f);
                                                                                                } else
                                                                                                {
                                                                                                    rect.anchoredPosition = new Vector2(anchoredPosition.x - 10f, -90);
                                                                                                }

                                                                                                // Entries are read as head, frame, name, level, rank
                                                                                                // and level background, the same order
                                                                                                // setOtherPlayInfo uses for opponent panels.
                                                                                                UIRuntimeComponents comp = m_playerInfo2_GameObject.GetComponent<UIRuntimeComponents>();
                                                                                                comp.Reset();
                                                                                                MImage head = comp.CurrentObject() as MImage;
                                                                                                MImage headFrame = comp.CurrentObject() as MImage;
                                                                                                MText name = comp.CurrentObject() as MText;
                                                                                                MText lv = comp.CurrentObject() as MText;
                                                                                                MImage rank = comp.CurrentObject() as MImage;
                                                                                                GameObject levelBg = comp.CurrentObject() as GameObject;

                                                                                                string headIcon = string.Format("item:{0}", UserData.Instance.headKindId);
                                                                                                GameCommon.SetHeadAvatar(head, UserData.Instance.purl, headIcon);
                                                                                                
                                                                                                DecorationRewardData headFrameItem;
                                                                                                // The item returned for slot 3 supplies the frame
                                                                                                // icon, and the loaded frame object is scaled to
                                                                                                // 0.55.
                                                                                                Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out headFrameItem);
                                                                                                string headFrameIcon = "item:" + headFrameItem.kindId;
                                                                                                GameCommon.ShowPlayerHeadFrame(headFrame, headFrameIcon, ImageSizeType.None, (go) =>
                                                                                                {
                                                                                                    if (go != null)
                                                                                                    {
                                                                                                        go.transform.localScale = Vector3.one * 0.55f;
                                                                                                    }
                                                                                                });
                                                                                                // Names are shortened with a limit of 5; a level
                                                                                                // below 1 shows no text and hides its background.
                                                                                                name.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName,5);
                                                                                                if(UserData.Instance.roleLevel >= 1)
                                                                                                {
                                                                                                    lv.text = string.Format("{0}级", UserData.Instance.roleLevel);
                                                                                                    levelBg.SetActiveEx(true);
                                                                                                } else
                                                                                                {
                                                                                                    lv.text = "";
                                                                                                    levelBg.SetActiveEx(false);
                                                                                                }

                                                                                                int grade;
                                                                                                // The rank badge changes only when the role table
                                                                                                // has a grade for this role; otherwise the prefab's
                                                                                                // sprite stays.
                                                                                                if(Singleton<ConfigFormMgr>.Instance.TryGetInt("role", out grade, UserData.Instance.roleId, "grade"))
                                                                                                {
                                                                                                    string rankSprite = string.Format("UI/Atlas/comment/pipei_label_level_{0}.png", grade);
                                                                                                    rank.SetSprite(rankSprite);
                                                                                                }

                                                                                                m_playerInfo2_GameObject.SetActiveEx(true);
                                                                                            });
            // When UIMatchMgr already holds seat info as the view opens, players are shown now
            // instead of waiting for another ShowPanels event.
            if (Singleton<UIMatchMgr>.Instance.sitInfo != null)
            {
                ShowPlayers();
            }
        }

        /// <summary>
        /// 根据装饰设置底部提示
        /// </summary>
        private void UpdateMatchTip()
        {
            //更新场景匹配底图相关信息
            var scene = Singleton<DecorationMgr>.Instance.GetWoreItemData(1001, DecorationType.MatchScene);
            // With no worn match-scene decoration, the prefab's background and text colours are
            // left as they are.
            if (scene != null)
            {
                //更新匹配底图
                string matchResPath = MonoSingleton<TableManager>.Instance.GetMatchDirPath(scene.kindId);
                // An empty resource path keeps the current image but resets its tint to white.
                if (string.IsNullOrEmpty(matchResPath))
                {
                    m_timeRoot_Image.color = Color.white;
                }
                else
                {
                    string imagePath = matchResPath + "/table_pipei_bg.png";
                    GameCommon.LoadImage(m_timeRoot_Image, imagePath);

                    //更新匹配底图相关文字显示颜色
                    string level = MonoSingleton<TableManager>.Instance.GetResLevel(scene.kindId, "matchItemId");
                    // Level S is tested by its own if, and no S value matches the later A/B/C
                    // chain, so S keeps its blue. B, and any level not listed, give white.
                    Color c = Color.white;
                    if (level == "S") {
                        c = new Color(46/255f, 51/255f, 147/255f, 1f);
                    }
                    if (level == "A")
                    {
                        c = new Color(147/255f, 43/255f, 22/255f, 1f);
                    }
                    else if (level == "B")
                    {
                        c = Color.white;
                    }
                    else if (level == "C")
                    {
                        c = new Color(22/255f, 63/255f, 147/255f, 1f);
                    }
                    m_expectTime_Text.color = c;
                    m_time_Text.color = c;
                }
            }
        }

        /// <summary>
        /// Runs once a second through InvokeRepeating, starting one second after InitView.
        /// </summary>
        private void timeDown()
        {
            tipTimer++;
            if(tipTimer == tip_time_interval)
            {
                RandomTipText();
            }
            time_down++;
            // Caps the displayed wait at 600 s, so the counter stops there even if matching takes
            // longer.
            if(time_down > 600)
            {
                time_down = 600;
            }
            string str = GameUtils.GetLastTimeStrFor2Unit(time_down,true);
            m_time_Text.text = "匹配时间 " + str;
        }

        /// <summary>
        /// 随机提示
        /// </summary>
        private void RandomTipText()
        {
            if(m_tip_Text != null)
            {
                // Both branches reset tipTimer, so the next automatic change comes
                // tip_time_interval ticks after any change, including a press of the tip button.
                if(MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode == "dragon_king")
                {
                    tipTimer = 0;
                    int randomIndex = Random.Range(0,tipArrLWD.Length);
                    m_tip_Text.text = tipArrLWD[randomIndex];
                }
                else
                {
                    tipTimer = 0;
                    int randomIndex = Random.Range(0,tipArr.Length);
                    m_tip_Text.text = tipArr[randomIndex];
                }
            }
        }

        private void SetRoomText()
        {
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // With no current room, or a room isGoFastRoom accepts, the whole ticket row is hidden
            // through the parent of m_Ticket_Text and no fee text is set.
            if(roomInfo == null || MonoSingleton<RoomMgr>.Instance.isGoFastRoom(roomInfo.id))
            {
                m_Ticket_Text.transform.parent.gameObject.SetActive(false);
                return;
            }
            // Rooms accepted by isXueLiuRoom show only the fee, in m_QXTicket_Text; every other
            // room shows m_Ticket_Text and m_MaxWin_Text instead.
            if(MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(roomInfo.id))
            {
                m_QXTicket_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomFee);
                m_QXTicket_Text.gameObject.SetActive(true);
                m_Ticket_Text.gameObject.SetActive(false);
                m_MaxWin_Text.gameObject.SetActive(false);
            } else
            {
                m_Ticket_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomFee);
                // For these room kinds the second value is the multiple cap, and the Right and
                // Left child labels are rewritten. Both child lookups are checked for null, so a
                // prefab without them still shows the number.
                if(MonoSingleton<RoomMgr>.Instance.isGanDengYanRoom(roomInfo.id) || MonoSingleton<RoomMgr>.Instance.isGanDengYan_XLRoom(roomInfo.id) ||
                   MonoSingleton<RoomMgr>.Instance.isQiwangwuersanRoom(roomInfo.id))
                {
                    m_MaxWin_Text.text = GameCommon.ConvertLongNum2DisplayStr(roomInfo.multiplelimit);
                    Transform right    = m_MaxWin_Text.transform.Find("Right");
                    if(right != null)
                    {
                        right.GetComponent<Text>().text = "倍";
                    }
                    Transform left = m_MaxWin_Text.transform.Find("Left");
                    if(left != null)
                    {
                        left.GetComponent<Text>().text = "封顶倍数";
                    }
                } else if(MonoSingleton<RoomMgr>.Instance.isGoFastChipRoom(roomInfo.id))
                {
                    // Fee and cap come from GoFastContrlMgr's enter-room result instead of
                    // roomInfo, overwriting the fee set just above.
                    m_Ticket_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(Singleton<GoFastContrlMgr>.Instance.goFastEnterRoomResult.roomFee);
                    m_MaxWin_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastEnterRoomResult.multiplelimit);
                    Transform right    = m_MaxWin_Text.transform.Find("Right");
                    if(right != null)
                    {
                        right.GetComponent<Text>().text = "倍";
                    }
                    Transform left = m_MaxWin_Text.transform.Find("Left");
                    if(left != null)
                    {
                        left.GetComponent<Text>().text = "封顶倍数";
                    }
                } else
                {
                    // Other rooms show winCoinLimit and leave the Left and Right labels as the
                    // prefab has them.
                    m_MaxWin_Text.text = GameCommon.ConvertLongNum2DisplayStr(roomInfo.winCoinLimit);
                }
                m_Ticket_Text.gameObject.SetActive(true);
                m_MaxWin_Text.gameObject.SetActive(true);
                m_QXTicket_Text.gameObject.SetActive(false);
            }
        }

        private void ShowPlayers()
        {
            // TableStart is scheduled before the empty check, so the view closes 2 s after this
            // call whether or not any seats are listed.
            GameCommon.DelayCallBack(2f, () =>
            {
                TableStart();
            });

            //匹配成功/正在为您配置公屏...
            if(Singleton<UIMatchMgr>.Instance.sitInfo == null || Singleton<UIMatchMgr>.Instance.sitInfo.Length == 0)
            {
                return;
            }

            // Switches to the matched layout: the timer block moves up, the tip and close button
            // hide, and the start root grows from scale 0 to 1 over 0.5 s.
            m_timeRoot_GameObject.GetComponent<RectTransform>().DOAnchorPosY(56f, 0.3f);
            m_RandomTip_GameObject.SetActiveEx(false);
            m_closeBtn_GameObject.SetActiveEx(false);
            m_startRoot_GameObject.transform.localScale = Vector3.zero;
            m_startRoot_GameObject.SetActiveEx(true);
            m_startRoot_GameObject.transform.DOScale(Vector3.one, 0.5f);

            Vector3 fitScale = GetFitScale();

            Table.XLSitInfo[] infos = Singleton<UIMatchMgr>.Instance.sitInfo;
            int infoSize      = infos.Length;            
            for(int j = 0; j < infoSize; j++)
            {
                Table.XLSitInfo info = infos[j];
                //开始游戏
                if(info.playerInfo.uid == UserData.Instance.userId)
                {
                    //我的
                    setMyPlayInfoForZhuboPk(m_playerInfo2_GameObject, info);
                } else
                {
                    // In this room kind with anti-cheating on, every opponent gets the same fixed
                    // role and no callback, so no panel is popped or filled for them.
                    if (MonoSingleton<RoomMgr>.Instance.isGoGoGoRoom(MonoSingleton<RoomMgr>.Instance.curRoomId) && MonoSingleton<JingdianManager>.Instance.isAntiCheating)
                    {
                        Singleton<DDZ3DMgr>.Instance.ShowMatchPlayer(antiCheatingRole);
                    }
                    else
                    {
                        Singleton<DDZ3DMgr>.Instance.ShowMatchPlayer(info.playerInfo.roleId, (parent) =>
                                                                                             {
                                                                                                 // Takes the next panel from the pool built in
                                                                                                 // InitView; opponents consume panels in the order
                                                                                                 // the 3D manager invokes this callback.
                                                                                                 GameObject go = playerInfoList.Pop();

                                                                                                 Vector3 parentWp = Singleton<DDZ3DMgr>.Instance.Get3dCamera().WorldToScreenPoint(parent.position);
                                                                                                 Vector3    screenPos = MonoSingleton<DDZUIMgr>.Instance.uicamera.ScreenToWorldPoint(parentWp);

                                                                                                 Vector3 temp = go.transform.position;

                                                                                                 go.transform.position = new Vector3(screenPos.x, temp.y, temp.z);

                                                                                                go.transform.localScale = fitScale;

                                                                                                RectTransform rect      = go.GetComponent<RectTransform>();
                                                                                                 Vector2 anchoredPosition = rect.anchoredPosition;
                                                                                                if(fitScale.x < 1f)
                                                                                                {
                                                                                                    // The offset depends on the seat transform's name:
                                                                                                    // names containing 1 or 4 share one height and 3 has
                                                                                                    // another, while a name with none of these keeps its
                                                                                                    // current y. The 1 test runs first, so a name
                                                                                                    // containing both 1 and 3 takes the 1 offset.
                                                                                                    if(parent.name.Contains("1"))
                                                                                                    {
                                                                                                        rect.anchoredPosition = new Vector2(anchoredPosition.x, 25);
                                                                                                    } else if(parent.name.Contains("3"))
                                                                                                    {
                                                                                                        rect.anchoredPosition = new Vector2(anchoredPosition.x, 80);
                                                                                                    } else if(parent.name.Contains("4"))
                                                                                                    {
                                                                                                        rect.anchoredPosition = new Vector2(anchoredPosition.x, 25);
                                                                                                    }
                                                                                                } else
                                                                                                {
                                                                                                    if(parent.name.Contains("1"))
                                                                                                    {
                                                                                                        rect.anchoredPosition = new Vector2(anchoredPosition.x, -45);
                                                                                                    } else if(parent.name.Contains("3"))
                                                                                                    {
                                                                                                        rect.anchoredPosition = new Vector2(anchoredPosition.x, 20);
                                                                                                    } else if(parent.name.Contains("4"))
                                                                                                    {
                                                                                                        rect.anchoredPosition = new Vector2(anchoredPosition.x, -45);
                                                                                                    }
                                                                                                }

                                                                                                setOtherPlayInfo(go, info);
                                                                                             });
                    }
                }
            }
        }

        private void setOtherPlayInfo(GameObject go, Table.XLSitInfo info)
        {
            if (info.playerInfo == null) {
                return;
            }
            UIRuntimeComponents comp        = go.GetComponent<UIRuntimeComponents>();
            comp.Reset();
            MImage head                     = comp.CurrentObject() as MImage;
            MImage headFrame                = comp.CurrentObject() as MImage;
            MText name                      = comp.CurrentObject() as MText;
            MText lv                        = comp.CurrentObject() as MText;
            MImage rank                     = comp.CurrentObject() as MImage;
            GameObject levelBg              = comp.CurrentObject() as GameObject;

            string headIcon = string.Format("item:{0}", info.playerInfo.headKindId);
            GameCommon.SetHeadAvatar(head, info.playerInfo.purl, headIcon);

            // The seat's own decoration list is used when present, else the profile's. The first
            // item with tabId 3 sets the frame and later ones are ignored; with none, the frame is
            // left unchanged.
            List<DecorationItem> headFrameItem = info.decoration == null ? info.playerInfo.decoration : info.decoration;
            for (int i = 0; i < headFrameItem.Count; i++) {
                DecorationItem di = headFrameItem[i];
                if (di.tabId == 3) {
                    string headFrameIcon = "item:" + di.kindId;
                    GameCommon.ShowPlayerHeadFrame(headFrame, headFrameIcon, ImageSizeType.None, (frameGo) =>
                    {
                        if (frameGo != null)
                        {
                            frameGo.transform.localScale = Vector3.one * 0.55f;
                        }
                    });
                    break;
                }
            }
            name.text = GameCommon.ConvertLongStr2Short(info.playerInfo.name, 5);
            if(info.playerInfo.roleInfo.level >= 1)
            {
                lv.text = string.Format("{0}级", info.playerInfo.roleInfo.level);
                levelBg.SetActiveEx(true);
            } else
            {
                lv.text = "";
                levelBg.SetActiveEx(false);
            }

            int grade;
            if(Singleton<ConfigFormMgr>.Instance.TryGetInt("role", out grade, info.playerInfo.roleId, "grade"))
            {
                string rankSprite = string.Format("UI/Atlas/comment/pipei_label_level_{0}.png", grade);
                rank.SetSprite(rankSprite);
            }
            go.SetActiveEx(true);
        }

        /// <summary>
        /// Reads the same six entries as the other panels plus two for the tag, but only the tag
        /// entries are used. An empty tag leaves the tag object in whatever state it already had.
        /// </summary>
        private void setMyPlayInfoForZhuboPk(GameObject go, Table.XLSitInfo info)
        {
            if (info.playerInfo == null) {
                return;
            }
            UIRuntimeComponents comp            = go.GetComponent<UIRuntimeComponents>();
            comp.Reset();
            UnityEngine.UI.Image head           = comp.CurrentObject() as UnityEngine.UI.Image;
            UnityEngine.UI.Image headFrame      = comp.CurrentObject() as UnityEngine.UI.Image;
            Text name                           = comp.CurrentObject() as Text;
            Text lv                             = comp.CurrentObject() as Text;
            UnityEngine.UI.Image rank           = comp.CurrentObject() as UnityEngine.UI.Image;
            GameObject levelBg                  = comp.CurrentObject() as GameObject;
            GameObject zhuBoPkTagGameObject     = comp.CurrentObject() as GameObject;
            MText zhuBoPkTagText                = comp.CurrentObject() as MText;

            if (!string.IsNullOrEmpty(info.playerInfo.anchorPkTag))
            {
                zhuBoPkTagGameObject.SetActiveEx(true);
                zhuBoPkTagText.text = info.playerInfo.anchorPkTag;
            }
        }

        /// <summary>
        /// base.OnButtonClick runs first, then HasBeenClicked ends the handling, so a button
        /// reported as already clicked does nothing here.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if(mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            if(mButton.HasBeenClicked())
            {
                return;
            }
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch(eventID)
            {
                case MButtonEventID.closeBtn:
                    // Only sends the leave request; the view itself is not closed here.
                    TableMsgSender.Instance.SendMsg_RoomLeave();
                    break;
                case MButtonEventID.RandomTip:
                    RandomTipText();
                    break;
            }
        }

        /// <summary>
        /// Runs from the TableStart event and from the 2 s delay in ShowPlayers; TablePlayerInfo is
        /// raised before the window closes.
        /// </summary>
        public void TableStart()
        {
            EventCenter.Instance.SendEvent(EventID.TablePlayerInfo);
            CloseView();
        }

        #endregion Core API

        #region Logic API

        /// <summary>
        /// The aspect ratio decides the scale. Width over height above 1.44 (1920x1080 gives 1.78)
        /// or at most 1 (768x1024 gives 0.75) returns 1, while a ratio in between (1024x768 gives
        /// 1.33) returns 0.8. The panel placement code tests x &lt; 1 to tell these apart.
        /// </summary>
        public static Vector3 GetFitScale()
        {
            float scaleMin = 1440f / 1000f;
            float scale    = (Screen.width * 1f) / Screen.height;
            if(scale > scaleMin)
            {
                //正常屏幕
                return Vector3.one;
            }
            if(scale <= 1)
            {
                //平板缩放
                return Vector3.one;
            }
            //正常屏幕缩放
            return Vector3.one * 0.8f;
        }

        public void CloseView()
        {
            // Unity's overloaded equality reports a destroyed component as null, so a delayed
            // callback that fires after the window is gone returns here.
            if (this == null)
                return;
            CancelInvoke("timeDown");
            if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartGameView>())
            {
                //切换桌子
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartGameView>();
            }
            Singleton<DDZ3DMgr>.Instance.EndMatch();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMatchView>();
            // The entrance effect opens only outside a 3D table, only when TableManager has an
            // effect result, and only if that window is not already active.
            if (!MonoSingleton<DDZ3DTableMgr>.Instance.CheckIs3DTable())
            {
                GameCommon.ColorDebug("fenrovia say TableManager.Instance.enterTableEffectResult:" + (MonoSingleton<TableManager>.Instance.enterTableEffectResult == null), null);
                if (MonoSingleton<TableManager>.Instance.enterTableEffectResult != null)
                {
                    //有入场动画
                    if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStartGameEffectView>())
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStartGameEffectView>();
                    }
                }
            }
        }

        /// <summary>
        /// Role passed to ShowMatchPlayer for every opponent in the anti-cheating case in
        /// ShowPlayers.
        /// </summary>
        private string antiCheatingRole = "item:17998";

        #endregion Logic API
    }
}
