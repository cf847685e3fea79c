/*
 * Shows a friend-table record window with a date dropdown. On enable it builds midnight timestamps
 * for today and up to six earlier days, limited by LobbyMgr.registerdays. It then sorts
 * FriendTableManager's records into UIFriendRoomMgr.itemlist buckets and shows either the list or
 * an empty panel. The dropdown value picks which bucket the scroller displays. Records are treated
 * as newest first: only the first is checked for the empty case, and bucketing stops at the first
 * record older than the oldest day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace DDZ.UI
{
    public class UIAchievementView : UIBaseView
    {
        readonly string FRIEND_ACHIEVEMENTITEM_PREFAB = "UI/Prefabs/View/haoyouzhuo/AchievementItem.prefab";
        const string selectdate_path = "ContentRoot/Dropdown";
        const string noachievement_path = "ContentRoot/noachievement";
        const string getachievement_path = "ContentRoot/getachievement";
        const string Btn_x_path = "ContentRoot/buttons/btn_x";

        Dropdown selectdate;
        GameObject noachievement;
        GameObject getachievement;
        UIAchievementDataView AchDatas;
        Button btn_x;
        List<long> timestampList = new List<long>();
        bool showAchievement;
        public override void initView()
        {
            base.initView();
            selectdate = transform.Find(selectdate_path).GetComponent<Dropdown>();
            noachievement = transform.Find(noachievement_path).gameObject;
            getachievement = transform.Find(getachievement_path).gameObject;
            // The list view is attached at runtime, and OnEnable initialises it only when there
            // are records to show.
            AchDatas = getachievement.AddComponent<UIAchievementDataView>();
            btn_x = transform.Find(Btn_x_path).GetComponent<Button>();
            BtnClickListener();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            //默认数据集合位置为第一个
            Singleton<UIFriendRoomMgr>.Instance.ListIndex = 0;
            // CreateDate must run before the check below, which reads the last entry of
            // timestampList, the earliest day added.
            CreateDate();
            //今天的时间戳大于回包最近时间戳
            if (Singleton<FriendTableManager>.Instance.ftGetConfResult.ftNewRecord.Count>0&&Singleton<FriendTableManager>.Instance.ftGetConfResult.ftNewRecord[0].timestamp >= timestampList[timestampList.Count - 1])
            {
                showAchievement = true;
                showView();
                // Records are bucketed before InitView hooks up the scroller, so the lists are
                // filled when the scroller reads them.
                SaveItemDate();
                AchDatas.InitView();
            }
            else
            {
                showAchievement = false;
                showView();
            }

        }

        private void showView()
        {
            getachievement.SetActive(showAchievement);
            noachievement.SetActive(!showAchievement);
        }


        private void BtnClickListener()
        {
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAchievementView>();
                // Clears the achievement red-point count and broadcasts the update event so
                // listeners can refresh their badges.
                Singleton<UIFriendRoomMgr>.Instance.achieveredpointnum = 0;
                EventCenter.Instance.SendEvent(UIEventType.UI_FRIEND_ACHIEVEMENT_REDPOINT_UPDATE);
                Singleton<FriendTableManager>.Instance.SendMsg_GameReCordClose();
            });
        }
        private void Click(GameObject go, PointerEventData eventData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        private void CreateDate()
        {
            DateTime day;
            var itemDate = new List<string>();
            day = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);//设置为今天
            //将时间戳集合添加进入
            timestampList.Add(GameUtils.GetTimeStamp(day));
            // Day i is added only while registerdays ≥ i. For example, registerdays 2 gives
            // timestamps for today, yesterday and two days ago, but dropdown options only for the
            // last two. Option labels start at yesterday, so there is always one fewer option than
            // timestamp.
            for (int i = 1; i < 7; i++)
            {
                if (MonoSingleton<LobbyMgr>.Instance.registerdays >= i)
                {
                    if (i == 1)
                    {
                        itemDate.Add("昨天");
                    }
                    else
                    {
                        itemDate.Add(DateTime.Now.AddDays(-i).Month.ToString() + "月" + DateTime.Now.AddDays(-i).Day.ToString() + "日");
                    }
                    timestampList.Add(GameUtils.GetTimeStamp(day.AddDays(-i)));
                }

            }
            // 为Dropdown控件添加选项（OptionData数据）
            selectdate.ClearOptions();
            selectdate.AddOptions(itemDate);
            EventTriggerListener.GetListener(selectdate.gameObject).onPointerClick += Click;
            selectdate.onValueChanged.RemoveAllListeners();
            // Value n selects itemlist[n] directly. Nothing changes unless the newest record falls
            // within the covered days. An empty bucket shows the empty panel, but ListIndex still
            // moves and the scroller still reloads.
            selectdate.onValueChanged.AddListener((int n) =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                //检查日期是否大于当前最后的日期。
                if (Singleton<FriendTableManager>.Instance.ftGetConfResult.ftNewRecord.Count > 0 &&Singleton<FriendTableManager>.Instance.ftGetConfResult.ftNewRecord[0].timestamp >= timestampList[timestampList.Count - 1])
                {
                    //根据下拉菜单中的数量进行判断
                    if (Singleton<UIFriendRoomMgr>.Instance.itemlist[n].Count == 0)
                    {
                        showAchievement = false;
                        showView();
                    }
                    else
                    {
                        showAchievement = true;
                        showView();
                    }
                    //指定添加实例的列表。
                    Singleton<UIFriendRoomMgr>.Instance.ListIndex = n;
                    AchDatas.scroller.ReloadData();
                }
            });
        }
        private void SaveItemDate()
        {
            // Bucket layout: 0 holds every covered record, 1 holds those from the last three days,
            // and 2 plus the day offset holds each single day.
            foreach (var item in Singleton<UIFriendRoomMgr>.Instance.itemlist)
            {
                item.Clear();
            }
            foreach (var item in Singleton<FriendTableManager>.Instance.ftGetConfResult.ftNewRecord)
            {
                // Stops at the first record older than the earliest day, which relies on
                // newest-first order.
                if (!(item.timestamp >= timestampList[timestampList.Count - 1]))
                {
                    break;
                }
                Singleton<UIFriendRoomMgr>.Instance.itemlist[(CreateTag((long)item.timestamp) + 2)].Add(item);
                Singleton<UIFriendRoomMgr>.Instance.itemlist[0].Add(item);

                // timestampList[2] is midnight two days ago, so bucket 1 takes today, yesterday
                // and the day before. With only one or two entries, the last entry is used
                // instead.
                int index = timestampList.Count >= 3 ? 2 : timestampList.Count - 1;
                if (item.timestamp >= timestampList[index])
                {
                    Singleton<UIFriendRoomMgr>.Instance.itemlist[1].Add(item);
                }
            }
        }


        /// <summary>
        /// Returns a timestamp's day offset: the index of the first midnight in timestampList that
        /// is not later than it. Example: a record from yesterday afternoon fails today's midnight
        /// and passes yesterday's, giving 1, so it lands in itemlist[3]. A timestamp earlier than
        /// every entry returns 0.
        /// </summary>
        private int CreateTag(long timestamp)
        {
            int index = 0;
            for (int i = 0; i < timestampList.Count; i++)
            {
                if (timestamp >= timestampList[i])
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

    }
}
