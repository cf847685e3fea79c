/*
 * Keeps the state of a draw feature and turns three "dizhu" server replies into UI actions. The
 * Send methods post rolePieceInfo, rolePieceLottery and rolePieceRewards requests. A shared
 * handler reacts to their replies by storing MainData, raising events, showing tips or opening
 * reward windows. A successful draw or progress claim sends a fresh rolePieceInfo request, so
 * MainData is reloaded after each of them. Draws shown with animation add their rewards to
 * allRewardList, which keeps growing across draws until ClearData empties it. The lottery branch
 * reads MainData, so an info reply must have arrived before a draw reply is handled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using System.Linq;
using DDZ;

namespace DDZ
{
    public class JiJiaChouJiangMgr : Singleton<JiJiaChouJiangMgr>
    {
        /// <summary>
        /// Last info reply. It is replaced on every rolePieceInfo reply, even one carrying an error
        /// message, and the lottery and progress branches read its product and roleItemId.
        /// </summary>
        public JiJiaChouJiangMainResult MainData;
        /// <summary>
        /// Holds running totals with one entry per itemId, sorted by SortData. Only ZhengHeJiangLi
        /// adds to it and only ClearData empties it.
        /// </summary>
        public List<RewardItem> allRewardList = new List<RewardItem>();//一次抽取的奖励
        protected override void Init()
        {
            RegisterMsg();
        }


        public void Destroy()
        {
            UnRegisterMsg();
        }
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(BagMgrItemDatahandler));
        }

        public void ClearData()
        {
            MainData = null;
            allRewardList.Clear();
        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", new QMsgService.MsgHandler(BagMgrItemDatahandler));
        }

        /// <summary>
        /// Receives every "dizhu" message, including those handled by other managers registered on
        /// the same module, and acts only on the three action names below. Messages without a
        /// registerObj are ignored. Each branch needs registerObj to be the package type for its
        /// action, since the as cast yields null for any other type and reading result then throws.
        /// </summary>
        protected void BagMgrItemDatahandler(TMsgBody netpackage)
        {
            if (netpackage.registerObj != null)
            {
                if ("rolePieceInfo".Equals(netpackage.ActionName))
                {
                    MainData = (netpackage.registerObj as JiJiaChouJiangPackage).result;
                    // An error message takes precedence: it is shown as a tip and neither event
                    // fires, though MainData already holds the reply.
                    if (!string.IsNullOrEmpty(MainData.msg))
                    {
                        GameCommon.ShowTips(MainData.msg);
                    }
                    else
                    {
                        EventCenter.Instance.SendEvent(ConstEventType.JiJiaChouJiangMainDataMassageBack);
                        EventCenter.Instance.SendEvent(ConstEventType.JiJiaChouJiangMainUIRedChange);
                    }
                }
                else if ("rolePieceLottery".Equals(netpackage.ActionName))
                {
                    JiJiaChouJiangTanBaoResult _tanBao = (netpackage.registerObj as JiJiaChouJiangTanBaoPackage).result;
                    // Code -1 opens the purchase window instead of showing rewards. It is
                    // prefilled with the requested draw count and the product from the last info
                    // reply.
                    if (_tanBao.code == -1)
                    {
                        UIFestivalZPBuyViewData data = new UIFestivalZPBuyViewData();
                        data.initialVal = _tanBao.count;
                        data.product = MainData.product;
                        DDZUIMgr.Instance.OpenWindow<JiJiaChouJiangGouMai>(null, data);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_tanBao.msg))
                        {
                            GameCommon.ShowTips(_tanBao.msg);
                        }
                        else
                        {
                            // Half a second after a successful draw the info is requested again,
                            // and its reply raises the main-data and red-dot events.
                            GameCommon.DelayExecute(0.5f, (object[] obj) =>
                            {
                                SendReqMainData(MainData.roleItemId);
                            }, null);


                            // With the skip flag stored as 1 in PlayerPrefs, this draw's rewards
                            // are merged into a fresh list and shown in the generic reward popup,
                            // and allRewardList is left untouched. Example: item:5 x2, item:7 x1,
                            // item:5 x3 becomes item:7 x1, item:5 x5 after sorting.
                            if (PlayerPrefs.GetInt("skip_JiJiaChouJiang_ani", 0) == 1)
                            {
                                List<RewardItem> lst = new List<RewardItem>();
                                foreach (var item in _tanBao.rewards)
                                {
                                    bool isAdd = true;
                                    foreach (var item2 in lst)
                                    {
                                        if(item.itemId == item2.itemId)
                                        {
                                            isAdd = false;
                                            item2.count += item.count;
                                            break;
                                        }
                                    }
                                    if (isAdd)
                                    {
                                        // A new RewardItem is added, so summing later duplicates
                                        // changes lst and not the reply's own entries.
                                        lst.Add(new RewardItem(item.itemId, item.count));
                                    }
                                }
                                SortData(lst);
                                UIRewardPopupsMgr.Instance.OpenWindowNormal(lst);
                            }
                            else
                            {
                                // The running total is updated, but the window receives this
                                // draw's raw reward list and count. A count other than 1, 10 or 50
                                // updates the total and opens no window.
                                ZhengHeJiangLi(_tanBao.rewards);
                                DDZ_JiJiaMangHeData mangHeData = new DDZ_JiJiaMangHeData();
                                mangHeData.rewards = _tanBao.rewards;
                                mangHeData.count = _tanBao.count;
                                if (_tanBao.count == 1)
                                {
                                    ShowChouJiang1Ci(mangHeData);
                                }
                                else if (_tanBao.count == 10)
                                {
                                    ShowChouJiang10Ci(mangHeData);
                                }
                                else if (_tanBao.count == 50)
                                {
                                    ShowChouJiang50Ci(mangHeData);
                                }
                            }
                        }
                    }
                }
                else if ("rolePieceRewards".Equals(netpackage.ActionName))
                {
                    JiJiaChouJiangJinDuResult _jindu = (netpackage.registerObj as JiJiaChouJiangJinDuPackage).result;
                    if (!string.IsNullOrEmpty(_jindu.msg))
                    {
                        GameCommon.ShowTips(_jindu.msg);
                    }
                    else
                    {
                        // The info refresh is sent at once here, without the delay used after
                        // draws. Claimed rewards are shown one entry per reward, unmerged and
                        // unsorted.
                        SendReqMainData(MainData.roleItemId);
                        List<RewardItem> lst = new List<RewardItem>();
                        foreach (var item in _jindu.rewards)
                        {
                            lst.Add(new RewardItem(item.itemId, item.count));
                        }
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(lst);
                    }
                }
            }
        }

        /// <summary>
        /// 整合奖励数值
        /// </summary>
        public void ZhengHeJiangLi(List<JiJiaRewards> rewards)
        {
            // Each reward is added to the allRewardList entry with the same itemId, or appended as
            // a new entry, and then the whole list is re-sorted. Example: allRewardList holds
            // item:5 x2; rewards item:5 x1 and item:9 x4 give item:9 x4, item:5 x3.
            foreach (var item in rewards)
            {
                bool isAdd = true;
                foreach (var item2 in allRewardList)
                {
                    if (item.itemId == item2.itemId)
                    {
                        isAdd = false;
                        item2.count += item.count;
                        break;
                    }
                }
                if (isAdd)
                {
                    allRewardList.Add(new RewardItem(item.itemId, item.count));
                }
            }
            SortData(allRewardList);
        }

        /// <summary>
        /// Sorts in place, largest first, by the second colon-separated field of itemId, with
        /// "chip" ranked as 0. Every itemId needs a colon, and that field must be "chip" or an
        /// integer, or the Split index or int.Parse throws. Example: item:3, x:chip, item:12 sort
        /// to item:12, item:3, x:chip.
        /// </summary>
        public void SortData(List<RewardItem> _allRewardList)
        {
            if(_allRewardList.Count < 1)
            {
                return;
            }

            _allRewardList.Sort((a, b) =>
            {
                var aIndex = a.itemId.Split(':')[1];
                int _aIndex = aIndex.Equals("chip") ? 0 : int.Parse(aIndex);
                var bIndex = b.itemId.Split(':')[1];
                int _bIndex = bIndex.Equals("chip") ? 0 : int.Parse(bIndex);
                return _bIndex - _aIndex;
            });
        }

        /// <summary>
        /// Passes new data to the one-draw window if it is already active, otherwise opens it with
        /// the data. The 10 and 50 variants below do the same for their windows.
        /// </summary>
        public void ShowChouJiang1Ci(DDZ_JiJiaMangHeData data)
        {
            if (!DDZUIMgr.Instance.GetWindowActive<DDZ_JiJiaMangHe_1chou>())
            {
                DDZUIMgr.Instance.OpenWindow<DDZ_JiJiaMangHe_1chou>(null, data);
            }
            else
            {
                DDZUIMgr.Instance.GetWindowView<DDZ_JiJiaMangHe_1chou>().UpdateView(data);
            }
        }
        public void ShowChouJiang10Ci(DDZ_JiJiaMangHeData data)
        {
            if (!DDZUIMgr.Instance.GetWindowActive<DDZ_JiJiaMangHe_shilianchou>())
            {
                DDZUIMgr.Instance.OpenWindow<DDZ_JiJiaMangHe_shilianchou>(null, data);
            }
            else
            {
                DDZUIMgr.Instance.GetWindowView<DDZ_JiJiaMangHe_shilianchou>().UpdateView(data);
            }
        }

        public void ShowChouJiang50Ci(DDZ_JiJiaMangHeData data)
        {
            if (!DDZUIMgr.Instance.GetWindowActive<DDZ_JiJiaMangHe_wushilianchou>())
            {
                DDZUIMgr.Instance.OpenWindow<DDZ_JiJiaMangHe_wushilianchou>(null, data);
            }
            else
            {
                DDZUIMgr.Instance.GetWindowView<DDZ_JiJiaMangHe_wushilianchou>().UpdateView(data);
            }
        }

        /// <summary>
        /// 请求界面数据
        /// </summary>
        public void SendReqMainData(string _roleItemId = "")
        {
            // Builds a rolePieceInfo request on the "dizhu" module. roleItemId is sent empty when
            // the caller gives none.
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage<JiJiaChouJiangMainSend>("dizhu", "rolePieceInfo");
            (msg.@params as JiJiaChouJiangMainSend).roleItemId = _roleItemId;
            QMsgService.Instance.SendMsg(msg);
        }

        /// <summary>
        /// 请求探宝
        /// </summary>
        /// <param name="count">次数</param>
        public void SendReqTanBao(int count = 1, string _roleItemId = "")
        {
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage<JiJiaChouJiangTanBaoSend>("dizhu", "rolePieceLottery");
            JiJiaChouJiangTanBaoSend tanbao = (msg.@params as JiJiaChouJiangTanBaoSend);
            tanbao.roleItemId = _roleItemId;
            // The count is sent as given, and the reply's count later chooses which result window
            // is shown.
            tanbao.count = count;
            QMsgService.Instance.SendMsg(msg);
        }
        /// <summary>
        /// 请求领取进度
        /// </summary>
        public void SendReqLingQuJinDu(string _roleItemId = "")
        {
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage<JiJiaChouJiangJinDuSend>("dizhu", "rolePieceRewards");
            (msg.@params as JiJiaChouJiangJinDuSend).roleItemId = _roleItemId;
            QMsgService.Instance.SendMsg(msg);
        }
    }
}
