/*
 * Drives one lobby activity icon. Init binds the icon prefab's child nodes by name, hooks up the
 * button click and loads the red point and countdown for `activityName` from RedPointMgr.
 * UpdateState later shows, reparents or hides the icon. While the component is enabled it reacts
 * to two EventCenter events: a per-second tick that counts `endTime` down, rewrites the time text
 * and alternates the time display, and a red-point refresh that reloads both the red point and
 * `endTime`. Init has to run before UpdateState, because UpdateState only logs an error while
 * `Root` is still null.
 */
using QFramework;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    //大厅Icon
    public class LobbyActivityIconSingle : DDZMonoBehaviour
    {
        /// <summary>
        /// Key into RedPointMgr's dictionaries and selector for the special branches "hyll",
        /// "jumpToRoom", "goBackBundle" and "bhdfGift"; Init also copies it onto Root's name.
        /// </summary>
        public string activityName;
        public Transform curParent;      //当前父节点
        public GameObject Root;          //界面
        public GameObject RedPoint;      //图标红点提示
        public GameObject IconText;      //图标提示文字
        public GameObject TimeRoot;      //计时
        public Text TimeText;            //剩余时间
        public GameObject LockRoot;      //解锁需求
        public IconLayoutSingleInfo info;//后台传来的活动信息

        /// <summary>
        /// Seconds left, reduced by one on each countdown event and reloaded by UpdateRedPoint;
        /// -999 means there is no countdown for this activity, and ticks are then ignored.
        /// </summary>
        private int endTime = 99999;
        /// <summary>
        /// Counts ticks for the alternating display: the "hyll" branch toggles on every third tick,
        /// and the default branch toggles on every fifth tick and then resets to 0.
        /// </summary>
        private int counter = 0;//图标显示切换效果的计数器

        private void OnEnable()
        {
            // Listeners are registered on enable and removed on disable, so a deactivated icon
            // gets no ticks or red point refreshes.
            OnAddListener();
        }
        private void OnDisable()
        {
            OnRemoveListener();
        }
        private void OnDestroy()
        {
            OnRemoveListener();
        }
        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventID.ON_LOBBY_ACTIVITY_ICON_COUNTDOWN_UPDATE, UpdateOneSecond);
            EventCenter.Instance.Register(EventID.ON_UPDATE_LOBBY_ACTIVITY_ICON_REDPOINT, UpdateRedPoint);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventID.ON_LOBBY_ACTIVITY_ICON_COUNTDOWN_UPDATE, UpdateOneSecond);
            EventCenter.Instance.Unregister(EventID.ON_UPDATE_LOBBY_ACTIVITY_ICON_REDPOINT, UpdateRedPoint);
        }

        //更新倒计时显示
        private void UpdateOneSecond()
        {
            // Nothing happens if Init found no "time/txt" text or there is no countdown. The value
            // is decremented before use, so with endTime 10 the first tick shows 9.
            if (TimeText && endTime != -999)
            {
                int time = --endTime;
                switch (activityName)
                {
                    case "hyll":
                        // If RedPointMgr has no entry for this name, the "hyll" branch does
                        // nothing at all, and the counter does not advance.
                        if (MonoSingleton<RedPointMgr>.Instance.LobbyActivityIconRedPoint.ContainsKey(activityName))
                        {
                            int redPointCount = MonoSingleton<RedPointMgr>.Instance.LobbyActivityIconRedPoint[activityName];
                            // A pending red point count above 0 takes priority over the remaining
                            // time; once time reaches 0, the same claimable text is shown.
                            if (redPointCount > 0)
                            {
                                TimeText.text = "可领取";
                            }
                            else if (time > 0)
                            {
                                TimeText.text = GameUtils.GetLastTimeStrFor2Unit(time);
                            }
                            else
                            {
                                TimeText.text = "可领取";
                            }

                            counter++;
                            //num代表可领取奖励数量，每3秒切换一次计时显示
                            if (counter % 3 == 0)
                            {
                                if (TimeRoot.gameObject.activeSelf)
                                {
                                    TimeRoot.gameObject.SetActive(false);
                                }
                                else
                                {
                                    if (redPointCount <= 0 && time <= 0)
                                    {
                                        TimeRoot.gameObject.SetActive(false);
                                        return;
                                    }
                                    TimeRoot.gameObject.SetActive(true);
                                }
                            }
                        }
                        break;
                    default:
                        TimeText.text = GameUtils.GetLastTimeStrSpJustDay(time);
                        // At 0 the icon is hidden and the counter reset, and LobbyMgr is asked for
                        // fresh icon info that can bring a new countdown.
                        if (time <= 0)
                        {
                            UpdateState(false);
                            counter = 0;
                            MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo();
                        }
                        else
                        {
                            counter++;
                            // Every fifth tick the time root flips and IconText is set to the
                            // opposite state, so the time and the icon name take turns on screen.
                            if (counter >= 5)
                            {
                                counter = 0;
                                TimeRoot.SetActiveEx(!TimeRoot.activeSelf);
                                if (IconText)
                                {
                                    IconText.SetActiveEx(!TimeRoot.activeSelf);
                                }
                            }
                        }
                        break;
                }
            }
        }

        //刷新红点相关
        private void UpdateRedPoint()
        {
            if (MonoSingleton<RedPointMgr>.Instance.LobbyActivityIconRedPoint.ContainsKey(activityName))
            {
                // The red point is shown only while RedPointMgr holds a count above 0 for this
                // name; a missing key hides it. RedPoint can be null if the prefab has no
                // "redPoint" child.
                RedPoint?.SetActiveEx(MonoSingleton<RedPointMgr>.Instance.LobbyActivityIconRedPoint[activityName] > 0);
            }
            else
            {
                RedPoint?.SetActiveEx(false);
            }

            if (MonoSingleton<RedPointMgr>.Instance.LobbyActivityIconCountDown.ContainsKey(activityName))
            {
                // Overwrites the locally decremented value with RedPointMgr's current countdown,
                // which resyncs the timer on every refresh event.
                endTime = MonoSingleton<RedPointMgr>.Instance.LobbyActivityIconCountDown[activityName];
            }
            else
            {
                endTime = -999;
            }
        }

        //初始化
        public void Init(string n, GameObject icon, IconLayoutSingleInfo activityInfo = null)
        {
            activityName = n;
            info = activityInfo;
            Root = icon;
            // Root must carry a RectTransform and a Button. Each listener added here fires on
            // every click.
            Root.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;//锚点归0
            Root.GetComponent<Button>().onClick.AddListener(OnClickCallBack);  //注册点击事件
            Root.SetActiveEx(true);
            Root.transform.name = activityName;
            // Children are looked up by these exact names, and a missing one stays null. Later
            // code checks for null before using RedPoint, LockRoot and TimeRoot, but
            // UpdateDFGiftIcon expects IconText to exist.
            RedPoint = Root.transform.Find("redPoint")?.gameObject;            //红点
            TimeRoot = Root.transform.Find("time")?.gameObject;                //计数
            LockRoot = Root.transform.Find("lock")?.gameObject;                //关卡锁
            IconText = Root.transform.Find("IconText")?.gameObject;            //图标名称文字
            if (info != null && LockRoot != null)
            {
                LockRoot.SetActiveEx(info.isLocked == 1);
            }
            if (TimeRoot)
            {
                TimeText = TimeRoot.transform.Find("txt")?.GetComponent<Text>();
                // The time display starts hidden and is shown only through the per-tick toggling.
                TimeRoot.SetActiveEx(false);
            }
            // Loads the red point and `endTime` before the first tick arrives.
            UpdateRedPoint();

            switch (activityName)
            {
                // "jumpToRoom" and "goBackBundle" read fields of `info`, so these names need a
                // non-null activityInfo.
                case "jumpToRoom":
                    Root.transform.Find("Icon").GetComponent<URLRawImage>().ImgUrl = info.iconUrl;
                    Root.transform.Find("desc").GetComponent<Text>().text = info.iconName;
                    break;
                case "goBackBundle":
                    // Pushes the seconds remaining into RedPointMgr, computed as the server
                    // timestamp minus now; for example, 1000 − 940 gives 60.
                    MonoSingleton<RedPointMgr>.Instance.UpdateLobbyIconCountDown("goBackBundle", info.timestamp - (int)GlobalFunc.GetTimeStamp());
                    break;
                case "bhdfGift":
                    UpdateDFGiftIcon(activityInfo);
                    break;
            }
        }
        //更新显示状态
        public void UpdateState(bool show, Transform parent = null, IconLayoutSingleInfo activityInfo = null)
        {
            if (Root == null)
            {
                QDebug.LogError("====================Prefab还没加载完，调什么Update，快去检查调用！==================");
                return;
            }
            Root.SetActiveEx(show);
            if (show)
            {
                // The icon is reparented only when shown, and its zeroed anchoredPosition3D places
                // it at the new parent's anchor.
                Root.transform.SetParent(parent);
                Root.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            }
            if (activityInfo != null)
            {
                // New info replaces the stored info, and only "jumpToRoom" and "bhdfGift" redraw
                // their visuals from it. The lock state further down uses whichever info is now
                // stored.
                info = activityInfo;
                if (activityName.Equals("jumpToRoom"))
                {
                    Root.transform.Find("Icon").GetComponent<URLRawImage>().ImgUrl = info.iconUrl;
                    Root.transform.Find("desc").GetComponent<Text>().text = info.iconName;
                }
                else if (activityName.Equals("bhdfGift"))
                {
                    UpdateDFGiftIcon(activityInfo);
                }
            }
            if (show)
            {
                if (info != null && LockRoot)
                {
                    LockRoot.SetActiveEx(info.isLocked == 1);
                }
            }
        }

        //更新礼包图标及名称
        private void UpdateDFGiftIcon(IconLayoutSingleInfo activityInfo = null)
        {
            if (activityInfo != null)
            {
                Transform iconTF = null;
                Text nameText = IconText.GetComponent<Text>();
                // The play mode selects one of the "Icon1" to "Icon4" children as a sprite source
                // and sets a matching label. An unrecognised mode leaves both the sprite and the
                // label unchanged.
                switch (activityInfo.bundlePlayMode)
                {
                    case "baihua":
                        iconTF = Root.transform.Find("Icon1");
                        nameText.text = "巅峰1+1";
                        break;

                    case "dark_cards":
                        iconTF = Root.transform.Find("Icon2");
                        nameText.text = "巅峰1+1";
                        break;

                    case "bdk":
                        iconTF = Root.transform.Find("Icon3");
                        nameText.text = "血战1+1";
                        break;

                    case "zhy":
                        iconTF = Root.transform.Find("Icon4");
                        nameText.text = "大师1+1";
                        break;
                }

                if (iconTF != null)
                {
                    // Copies the chosen child's sprite onto the visible "Icon" image.
                    Root.transform.Find("Icon").GetComponent<Image>().sprite = iconTF.GetComponent<Image>().sprite;
                }
            }
        }
        //锁状态
        public void ChangeLock(bool show)
        {
            LockRoot?.SetActiveEx(show);
        }

        //点击回调
        private void OnClickCallBack()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");

            // Every click plays a sound and collapses the lobby drawer before any
            // activity-specific handling.
            EventCenter.Instance.SendEvent(EventID.ON_LOBBY_ENLARGE_DRAWER_COLLPASSE);

            if (LockRoot && LockRoot.gameObject.activeSelf)
            {
                // If the lock overlay is visible, the clicked name is recorded in LobbyMgr before
                // the lock request below.
                MonoSingleton<LobbyMgr>.Instance.curLockButUnLockIcon = activityName;
            }
            if (activityName.Equals("jumpToRoom"))
            {
                //主动跳转二级界面
                Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
                HallInfo.Instance.roomList.selectModeInit = info.sessionIndex;
                // When the title info needs a refresh, only the refresh request is sent. Otherwise
                // the index matching "bdk" opens UIGoFastMain, and any other index opens the
                // secondary hall for the play mode stored at that index.
                if (UserData.Instance.userTitleInfo.needRefresh)
                {
                    Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                }
                else
                {
                    if (info.sessionIndex == MonoSingleton<RoomMgr>.Instance.GetListIndex("bdk"))
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastMain>();
                    }
                    else
                    {
                        string playMode = MonoSingleton<RoomMgr>.Instance.GetPlayModeByListIndex(HallInfo.Instance.roomList.selectModeInit);
                        MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(playMode);
                    }
                }
            }
            else
            {
                // Every other activity sends a lock request for its name to LobbyMgr.
                MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock(activityName);
            }
        }
    }
}
