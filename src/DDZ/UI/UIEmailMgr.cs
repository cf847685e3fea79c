/*
 * Keeps the player's mailbox. The data classes mirror the server replies for emails, attachments,
 * claims, deletions and tracking results. UIEmailMgr holds the current email list and a locally
 * saved list of read ids. Init registers handlers for the "message", "module_tip" and "dizhu"
 * modules; a module tip naming "message" raises UI_EMAIL_NEW_UPDATE, which requests the list
 * again. Replies to list, claim, delete and claim-all update emailDataList, reorder it and then
 * raise list and unread-count events for the views. The manager also answers the views' questions
 * about unread count, red dot and claimable mail, and opens the tracking window.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class EmailAsset
    {
        public string itemId;
        public long count;
        public string itemPic;
        public string itemPic_yuan;
        public string itemName;
        /// <summary>
        /// When set, the claim handler turns this into a FromRewardItem attached to the reward.
        /// </summary>
        public Reward fromItem;
    }


    public class EmailAttachment
    {
        public string typeid;

        public List<EmailAsset> assets;

        public ToDoTask todotask;
    }

    public class ToDoTask
    {
        public string action;
        public Dictionary<string, object> @params
        {
            get; set;
        }
    }

    public class EmailItem
    {
        public string time;
        /// <summary>
        /// 1 means the attachment was claimed; the ordering code treats 0 as claimable.
        /// </summary>
        public int received;
        /// <summary>
        /// Raw text in the form "title#content"; title and content are parsed from it on first
        /// access.
        /// </summary>
        public string text;
        public EmailAttachment attachment;
        public int id;
        public string from;

        public string title
        {
            get 
            {
                SetTitleAndContent();
                return _title;
            }
        }

        public string content
        {
            get
            {
                SetTitleAndContent();
                return _content;
            }
        }

        string _title = "";
        string _content = "";

        /// <summary>
        /// Parses again as long as either cached part is empty. Text containing '#' is split, and
        /// its first two pieces become title and content: "Hi#Body#x" gives "Hi" and "Body". Text
        /// without '#' gets the title "(无标题)" and is used whole as the content.
        /// </summary>
        void SetTitleAndContent()
        {
            if ("" == _title || "" == _content || _title == null || _content == null)
            {
                var strTCList = new string[]{ "", ""};
                if(text.Contains("#"))
                {
                    strTCList = text.Split('#');
                    _title = strTCList[0];
                    _content = strTCList[1];
                }
                else
                {
                    _title = "(无标题)";
                    _content = text;
                }
            }
        }
    }

    public class EmailListData
    {
        public List<EmailItem> msgs;
    }

    public class EmailModuleTipData
    {
        public List<Module> modules { get; set;}
    }

    public class Module
    {
        public string name { get; set; }
    }

    public class EmailReceived
    {
        public int msgid;
        public bool result;
        public List<EmailAsset> received_attachment;
    }
    public class EmailDelete
    {
        public int msgid { get; set; }
    }

    public class LogisticResult
    {
        public List<OrderTrack> orderTrack;
    }

    public class OrderTrack
    {
        public string content { get; set; }
        public string msgTime { get; set; }
        public string @operator { get; set; }
    }

    public class UIEmailMgr : Singleton<UIEmailMgr>
    {       
        private const string AN_PRIVATE_UPDATE = "private_update";

        public List<EmailItem> emailDataList;
        /// <summary>
        /// Ids the player has read, loaded from SaveLocalDataMgr in Init and saved back by
        /// readEmail.
        /// </summary>
        private List<int> emailReadList;
        public List<GameObject> deletedEmailItemList; //邮件删除动画之前，为从列表里面区分出来

        /// <summary>
        /// The latest row passed to AddRewardItemToDeletedList.
        /// </summary>
        public GameObject delectEmailItem;

        protected override void Init()
        {
            emailDataList = new List<EmailItem>();
            deletedEmailItemList = new List<GameObject>();
            emailReadList = SaveLocalDataMgr.getEmailReadList();

            EventCenter.Instance.Register(UIEventType.UI_EMAIL_NEW_UPDATE, UpdateEmailList);
            QMsgService.Instance.RegisterMsg("message", handlerEmailList);
            QMsgService.Instance.RegisterMsg("module_tip", EmailUpdateHandler);
            QMsgService.Instance.RegisterMsg("dizhu", LogisticHandler);
        }

        public void UpdateEmailList()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("message", AN_PRIVATE_UPDATE));
        }

        /// <summary>
        /// Replaces emailDataList with the emails from the list reply whose text contains '#'; the
        /// rest are dropped. Any email the server reports as claimed is also marked read locally,
        /// whether it is kept or not.
        /// </summary>
        private void GenEmailDataList(TMsgBody netpackage)
        {
            QDebug.Log("GenEmailDataList");
            List<EmailItem> emailJsonList = new List<EmailItem>();
            emailJsonList = (netpackage.registerObj as EmailListPackage).result.msgs;

            emailDataList.Clear();
            for (int i = 0; i < emailJsonList.Count; i++)
            {
                if (emailJsonList[i].text.Contains("#"))
                {
                    emailDataList.Add(emailJsonList[i]);
                }
                if (emailJsonList[i].received == 1)
                {
                    readEmail(emailJsonList[i].id);
                }
            }

            QDebug.Log("GenEmailDataList count=" + emailDataList.Count.ToString());
        }

        /// <summary>
        /// Orders the list in three passes, each later pass taking priority at the top. First
        /// newest first by time, then unread emails moved to the front, then emails with an
        /// unclaimed attachment moved to the front. Each move shifts the skipped items down by one,
        /// so relative order is kept. For example, sorted [A,B,C,D] with B and D unread becomes
        /// [B,D,A,C].
        /// </summary>
        public void SetEmailListDisplayOrder()
        {
            int topOrder = 0;//未读邮件显示在前
            int topOrder1 = 0;//可领取邮件也置顶
            int length = emailDataList.Count;

            emailDataList.Sort(delegate (EmailItem left, EmailItem right)
            {
                // ParseExact throws a FormatException if a time is not exactly in this format.
                DateTime left_t = DateTime.ParseExact(left.time, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                DateTime right_t = DateTime.ParseExact(right.time, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                // The comparison is reversed to give descending order, newest first.
                return right_t.CompareTo(left_t);
            });


            for (int i = 0; i < length; i++)
            {
                if (!emailReadList.Contains(emailDataList[i].id))
                {
                    if (i > topOrder)
                    {
                        EmailItem item = emailDataList[i];
                        emailDataList.Remove(item);
                        emailDataList.Insert(topOrder, item);
                    }// 一定是i > topOrder时才进行此操作
                    topOrder++;
                }
            }

            // This pass starts again at index 0, so claimable emails end up ahead of emails that
            // are only unread.
            for (int i = 0; i < length; i++)
            {
                // 一定是i > topOrder时才进行此操作
                if (emailDataList[i].attachment != null && emailDataList[i].received == 0)
                {
                    if (i> topOrder1)
                    {
                        EmailItem item = emailDataList[i];
                        emailDataList.Remove(item);
                        emailDataList.Insert(topOrder1, item);
                    }
                    topOrder1++;
                }
            }
        }

        private void EmailUpdateHandler(TMsgBody netpackage)
        {
            // Only a module named "message" starts a list refresh; other modules are ignored.
            EmailModuleTipData data = (netpackage.registerObj as ModuleTipPackage).result;
            QDebug.Log("EmailUpdateHandler 1");
            if (data.modules.Count != 0)
            {
                for (int i = 0; i < data.modules.Count; i++)
                {
                    QDebug.Log("EmailUpdateHandler 4");
                    if (data.modules[i].name != null)
                    {
                        string str = data.modules[i].name;
                        if ("message" == str)
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_EMAIL_NEW_UPDATE);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the reply's action name. Whatever the action, unknown ones included, the
        /// list and unread events are raised at the end.
        /// </summary>
        public void handlerEmailList(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "list":
                    // The list must be rebuilt before it is sorted, and both must happen before
                    // the views are told to redraw.
                    GenEmailDataList(netpackage);
                    SetEmailListDisplayOrder();
                    EventCenter.Instance.SendEvent(UIEventType.UI_EMAIL_GETALL);
                    break;
                case "receive":/*领取单封邮件*/
                    {
                        EmailReceived data = (netpackage.registerObj as EmailReceivePackage).result;

                        if (data.result)
                        {
                            // Marks the claimed email in the local list so that the red dot and
                            // ordering see the change at once.
                            emailDataList.Find((x) => { return x.id == data.msgid; }).received = 1;


                            List<RewardItem> gotItemList = new List<RewardItem>();
                            gotItemList.Clear();
                            if (data.received_attachment != null && data.received_attachment.Count > 0)
                            {
                                foreach (var asset in data.received_attachment)
                                {
                                    RewardItem reward = null;
                                    // The popup shows itemPic_yuan when present and itemPic
                                    // otherwise, the same choice the detail view makes.
                                    if(string.IsNullOrEmpty(asset.itemPic_yuan))
                                    {
                                        reward = new RewardItem(asset.itemId, asset.itemPic, asset.itemName, asset.count, 0);
                                    }
                                    else
                                    {
                                        reward = new RewardItem(asset.itemId, asset.itemPic_yuan, asset.itemName, asset.count, 0);
                                    }
                                    if(asset.fromItem != null)
                                    {
                                        var fromItem = new FromRewardItem(asset.fromItem.itemId, asset.fromItem.count);
                                        reward.fromItem = fromItem;
                                    }
                                    gotItemList.Add(reward);
                                }
                                // The popup opens only when the reply carries rewards; the detail
                                // window is closed in either case below.
                                UIRewardPopupsMgr.Instance.OpenWindowNormal(gotItemList, CloseRewardOpenWelcomeNewWin);
                            }
                            SetEmailListDisplayOrder();
                            EventCenter.Instance.SendEvent(UIEventType.UI_EMAIL_GETONE);
                        }
                        else
                        {
                            GameCommon.ShowTips("邮件领取异常，请重新登录再次尝试！");
                        }

                        UIEmailDetailMgr.Instance.CloseWindow();
                    }
                    break;
                case "delete":/*删除单封邮件*/
                    {
                        EmailDelete data = (netpackage.registerObj as EmailDeletePackage).result;
                        // Only the first email with the id is removed. The break leaves the loop
                        // before the enumerator sees the changed list.
                        foreach (EmailItem item in emailDataList)
                        {
                            if (data.msgid == item.id)
                            {
                                emailDataList.Remove(item);
                                break;
                            }
                        }


                        // The deleted id is also removed from the saved read list.
                        if (SaveLocalDataMgr.getEmailReadList().Contains(data.msgid))
                        {
                            List<int> readlist = SaveLocalDataMgr.getEmailReadList();
                            readlist.Remove(data.msgid);
                            SaveLocalDataMgr.saveEmailReadList(readlist);
                        }

                        UIEmailDetailMgr.Instance.CloseWindow();
                    }
                    break;
                case "handle_all":
                    {
                        // Claim-all reply. Reordering and the GETALL event happen only when
                        // rewards came back.
                        EmailReceived data = (netpackage.registerObj as EmailHandleAllPackage).result;

                        if (data.result)
                        {
                            List<RewardItem> gotItemList = new List<RewardItem>();
                            gotItemList.Clear();
                            if (data.received_attachment != null && data.received_attachment.Count > 0)
                            {
                                for (int i = 0; i < data.received_attachment.Count; i++)
                                {
                                    var asset = data.received_attachment[i];
                                    RewardItem reward = null;
                                    if(string.IsNullOrEmpty(asset.itemPic_yuan))
                                    {
                                        reward = new RewardItem(asset.itemId, asset.itemPic, asset.itemName, asset.count, 0);
                                    }
                                    else
                                    {
                                        reward = new RewardItem(asset.itemId, asset.itemPic_yuan, asset.itemName, asset.count, 0);
                                    }
                                    gotItemList.Add(reward);
                                }

                                UIRewardPopupsMgr.Instance.OpenWindowNormal(gotItemList, CloseRewardOpenWelcomeNewWin);

                                SetEmailListDisplayOrder();
                                EventCenter.Instance.SendEvent(UIEventType.UI_EMAIL_GETALL);
                            }

                            // After a successful claim-all, the saved read list is replaced with
                            // an empty one.
                            SaveLocalDataMgr.saveEmailReadList(new List<int>());
                        }
                        else
                        {
                            GameCommon.ShowTips("邮件领取异常，请重新登录再次尝试！");
                        }
                    }
                   
                    break;
                default:
                    break;
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_EMAIL_LIST_UPDATE);
            EventCenter.Instance.SendEvent(UIEventType.UI_EMAIL_UNREAD_UPDATE);

        }

        protected void CloseRewardOpenWelcomeNewWin()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
        }

        //获得邮件绑定的奖励
        public void GetEmailReward(EmailItem emailItem, GameObject emailItemObj)
        {
            AddRewardItemToDeletedList(emailItemObj);
            var package = QMessageTools.GetBaseSendPackage<EmailReceiveVo>("message", "receive"); 
            var p = package.@params as EmailReceiveVo;
            p.typeid = emailItem.attachment.typeid;
            p.msgid = emailItem.id;

            QMsgService.Instance.SendMsg(package);
        }

        //某个邮件为已读
        public void readEmail(int mailid)
        {
            QDebug.Log("readEmail UIEmailMgr");
            if (emailReadList.Contains(mailid))
            {
                return;
            }
            emailReadList.Add(mailid);
            SaveLocalDataMgr.saveEmailReadList(emailReadList);
        }

        //判断某个邮件是否已读
        public bool EmailIsRead(int mailid)
        {
            if (emailReadList.Contains(mailid))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        private void OnDestroy()
        {
            QMsgService.Instance.UnregisterMsg("message", handlerEmailList);
            EventCenter.Instance.Unregister(UIEventType.UI_EMAIL_NEW_UPDATE, UpdateEmailList);
        }

        //获得未读邮件的数量
        public int GetUnReadEmailCount()
        {
            int result = 0;
            if (emailDataList != null && emailReadList != null)
            {
                for (int i = 0; i < emailDataList.Count; i++)
                {
                    if (!emailReadList.Contains(emailDataList[i].id))
                    {
                        result++;
                    }
                }
            }
            return result;

        }

        //获得邮件小红点状态
        public bool GetRedPoint()
        {
            bool result = false;
            if (emailDataList != null && emailReadList != null)
            {
                foreach (EmailItem email in emailDataList)
                {
                    if (!emailReadList.Contains(email.id) || (email.attachment != null && email.received != 1 && email.attachment.typeid != "todotask"))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        //添加到“已领取邮件列表”里
        public void AddRewardItemToDeletedList(GameObject emailItem)
        {
            deletedEmailItemList.Add(emailItem);
            delectEmailItem = emailItem;
        }

        public void ClearEmailReadList()
        {
            SaveLocalDataMgr.ClearEmailReadList();
        }

        public int initSelectId = -1;
        /// <summary>
        /// initSelectId holds the email id the list window should select; -1 means none, and
        /// CloseWindow resets it.
        /// </summary>
        public void OpenWindow(int mailId = -1)
        {
            initSelectId = mailId;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIEmailView>();
        }

        public void CloseWindow()
        {
            initSelectId = -1;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIEmailView>();
        }

        /// <summary>
        /// Unlike GetRedPoint, this also counts unclaimed task attachments.
        /// </summary>
        public bool isGetReceive()
        {
            foreach (var item in emailDataList)
            {
                if (item.attachment != null && item.received != 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles "dizhu" replies; only the tracking action is acted on.
        /// </summary>
        public void LogisticHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "getJDExpress":
                    {
                        LogisticResult logisticResult = (netpackage.registerObj as LogisticPackage).result;

                        var strInfo = "";

                        foreach (var track in logisticResult.orderTrack)
                        {
                            // Each track entry becomes two rich-text lines: the operator and
                            // content at size 26, then the time at size 20.
                            strInfo += string.Format("<size=26>[{0}] {1}</size>\n<size=20>{2}</size>\n", track.@operator, track.content, track.msgTime);
                        }


                        var commonRuleVData = new CommonRuleViewData();
                        commonRuleVData.title = "物流信息";
                        commonRuleVData.content = strInfo;
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(curData: commonRuleVData);
                    }
                    break;
            }
        }
    }
}
