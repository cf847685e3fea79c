/*
 * Keeps the state of the in-game card recorder item: its remaining uses as day, round and
 * unlimited counts, the two shop offers shown at the table, and the card records of the other
 * seats. It also turns card values into the rank labels the player sees. Init registers a handler
 * on the "dizhu" channel and two event listeners. Server replies update the counts or goods and
 * then raise UI events, event 2109 resets everything through ClearData, and item-count events pull
 * fresh counts from the discount store. The label converters all index RECORDER_CARD_SHOW with a
 * rank from 1 to 13.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using DDZ;
using LitJson;
using System;

namespace DDZ
{
    public class CardPlayerMgr : Singleton<CardPlayerMgr>
    {
        /// <summary>
        /// Indexed by sorted rank minus one: rank 1 is "3", rank 11 is "A" and rank 13 is "2".
        /// </summary>
        private readonly string[] RECORDER_CARD_SHOW =
            {"3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A", "2"};

        /// <summary>
        /// Guards RegisterMsg and UnregisterMsg so repeated calls never add or remove the handler
        /// twice.
        /// </summary>
        bool isRegisterMsg = false;
        /// <summary>
        /// The two offers at the table; a null Type means that side has no offer, which GetOneGoods
        /// relies on.
        /// </summary>
        public TableCardPlayerGoods leftGood = new TableCardPlayerGoods();
        public TableCardPlayerGoods rightGood = new TableCardPlayerGoods();

        private DDZ.UI.CardMarkerInfo cardMarkerLeft; //记牌器道具信息
        private DDZ.UI.CardMarkerInfo cardMarkerRight; //记牌器道具信息

        /// <summary>
        /// A day count and a round count from the server; the unlimited flag is set to 1 only by
        /// UpdateCardMaker.
        /// </summary>
        public int MyDayCardRecorderCount = 0; //记牌器次数
        public int MyTimeCardRecorderCount = 0; //记牌器局数
        public int MyInfiniteCardRecorderCount = 0; //无限记牌器的特权

        /// <summary>
        /// Reset to false by ClearData, together with the counts and the card records.
        /// </summary>
        public bool cardRecorderCanShow = false;

        public List<int> cardPlayRecordList = new List<int>();

        //上家出牌记录
        public List<List<CardInfo>> outCardsLastPerson = new List<List<CardInfo>>();

        //下家出牌记录
        public List<List<CardInfo>> outCardsNextPerson = new List<List<CardInfo>>();

        //对家出牌记录
        public List<List<CardInfo>> outCardsOppositePerson = new List<List<CardInfo>>();

        //上家出牌记录-带赖子的牌型
        public List<List<CardInfoGo>> outCardsLastPersonGoLaizi = new List<List<CardInfoGo>>();

        //下家出牌记录-带赖子的牌型
        public List<List<CardInfoGo>> outCardsNextPersonGoLaizi = new List<List<CardInfoGo>>();

        //对家出牌记录-带赖子的牌型
        public List<List<CardInfoGo>> outCardsOppositePersonGoLaizi = new List<List<CardInfoGo>>();
        
        //记牌器是否自动弹出
        public bool cardPlayerRecorderAutoShow = true;

        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        public void RegisterMsg()
        {
            if (isRegisterMsg)
            {
                return;
            }

            QMsgService.Instance.RegisterMsg("dizhu", this.RecvMsg_DiZhu_Handler);
            isRegisterMsg = true;
        }

        private void RegisterEvent()
        {
            // Event 2109 wipes all recorder state through ClearData; item-count updates refresh
            // the counts from the store.
            EventCenter.Instance.Register(2109, ClearData);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_ITEM_COUNT, UpdateCardMaker);
        }

        public void UnregisterMsg()
        {
            if (isRegisterMsg == false)
            {
                return;
            }

            QMsgService.Instance.UnregisterMsg("dizhu", this.RecvMsg_DiZhu_Handler);
            isRegisterMsg = false;
        }

        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            // Unknown action names are ignored; each case casts the payload to its package type
            // and passes the result on.
            switch (netpackage.ActionName)
            {
                case "show_card_marker": //显示记牌器道具
                    ShowCardMarkerVo getShowCardMarkerVo = (netpackage.registerObj as ShowCardMarkerVoPackage).result;
                    SetShowCardMarkerData(getShowCardMarkerVo);
                    break;

                case "get_card_marker_count": //记牌器道具信息
                    GetCardMarkerCountVo getCardMarkerCountVo = (netpackage.registerObj as GetCardMarkerCountVoPackage).result;
                    SetCardMarkerCount(getCardMarkerCountVo);
                    break;

                case "buy_card_marker": //购买记牌神器
                    BuyCardMarkerVo buyCardMarkerVo = (netpackage.registerObj as BuyCardMarkerVoPackage).result;
                    SetBuyCardMarkerData(buyCardMarkerVo);
                    break;
                case "exchange_card_marker": //使用记牌神器
                    ExchangeCardMarkerVo exCardMarkerVo = (netpackage.registerObj as ExchangeCardMarkerVoPackage).result;
                    SetExchangeCardMarkerData(exCardMarkerVo);
                    break;
            }
        }

        private void SetShowCardMarkerData(ShowCardMarkerVo result)
        {
            // A reply with no showInfo keeps the previous offers and raises no refresh event.
            if (result.showInfo == null) return;
            cardMarkerLeft = result.showInfo.cardMarkerLeft; //记牌器道具信息
            cardMarkerRight = result.showInfo.cardMarkerRight; //记牌器道具信息
            // A missing side gets an empty goods object whose Type is null, so GetOneGoods skips
            // it.
            leftGood = cardMarkerLeft != null ? GetCardPlayerGoods(cardMarkerLeft) : new TableCardPlayerGoods(); //记牌器道具信息
            rightGood = cardMarkerRight != null ? GetCardPlayerGoods(cardMarkerRight) : new TableCardPlayerGoods(); //记牌器道具信息 
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BUY_ITEM_PANEL); //记牌器刷新
        }

        private TableCardPlayerGoods GetCardPlayerGoods(CardMarkerInfo cardMarker)
        {
            TableCardPlayerGoods cardPlayerGoods = new TableCardPlayerGoods();
            // "product" offers are bought with a price and "item" offers are exchanged at an item
            // cost; any other type leaves only Type set.
            var type = cardMarker.type;
            cardPlayerGoods.Type = type;
            if (type == "product")
            {
                ProductInfo productInfo = cardMarker.productInfo;
                cardPlayerGoods.GoodName = productInfo.name;
                // The price arrives as a string and goes through long.Parse, so a non-numeric
                // price throws before the display string is built.
                cardPlayerGoods.Cost = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(productInfo.price));
                cardPlayerGoods.Desc = productInfo.desc;
                cardPlayerGoods.Pic = productInfo.pic;
                cardPlayerGoods.CostIdStr = productInfo.id;
            }
            else if (type == "item")
            {
                ExchangeItem exchangeItem = cardMarker.exchangeItem;
                cardPlayerGoods.GoodName = exchangeItem.displayName;
                cardPlayerGoods.Cost = GameCommon.ConvertLongNum2DisplayStrStore(exchangeItem.cost.count);
                cardPlayerGoods.Desc = exchangeItem.desc;
                cardPlayerGoods.CostType = exchangeItem.cost.name;
                cardPlayerGoods.Pic = exchangeItem.pic;
                cardPlayerGoods.CostIdStr = exchangeItem.exchangeId;
            }

            return cardPlayerGoods;
        }

        private void SetBuyCardMarkerData(BuyCardMarkerVo result)
        {
            // A non-null errmsg means failure: a tip is shown, the buy panel is hidden and the
            // counts stay unchanged.
            if (result.errmsg != null)
            {
                GameCommon.ShowTips(result.errmsg);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_HIDE_BUY_ITEM_PANEL); //隐藏记牌器道具信息
                return;
            }

            // With no errmsg and buySucceed false, nothing is updated and no event is raised.
            if (result.buySucceed)
            {
                MyDayCardRecorderCount = result.cardNote; //记牌器次数
                MyTimeCardRecorderCount = result.cardNoteByTimes; //记牌器次数
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BUY_CARD_RECORDER_SUCCESS); //记牌器确认购买
            }
        }

        private void SetExchangeCardMarkerData(ExchangeCardMarkerVo result)
        {
            // Code -1 is a failure. Otherwise a count of at least 1 counts as success, and a count
            // of 0 changes nothing.
            if (result.code == -1)
            {
                GameCommon.ShowTips(result.info);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_HIDE_BUY_ITEM_PANEL); //隐藏记牌器道具信息
                return;
            }

            if (result.count >= 1)
            {

                MyDayCardRecorderCount = result.cardNote; //记牌器次数
                MyTimeCardRecorderCount = result.cardNoteByTimes; //记牌器次数
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BUY_CARD_RECORDER_SUCCESS); //记牌器确认购买
            }
        }

        /// <summary>
        /// Overwrites the day and round counts; the unlimited flag is left as it was.
        /// </summary>
        private void SetCardMarkerCount(GetCardMarkerCountVo getCardMarkerCountVo)
        {
            MyDayCardRecorderCount = getCardMarkerCountVo.cardNote; //记牌器次数
            MyTimeCardRecorderCount = getCardMarkerCountVo.cardNoteByTimes;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER_COUNT); //获取剩余记牌器次数
        }

        public bool IsCardRecorderAvailable()
        {
            return MyDayCardRecorderCount > 0 || MyTimeCardRecorderCount > 0 || MyInfiniteCardRecorderCount > 0;
        }

        /// <summary>
        /// Priority is unlimited, then days, then rounds. Example: day=2 and round=5 give lastTime
        /// 2 with unit "天". With all zero it returns false, 0 and "".
        /// </summary>
        public bool GetCardRecorderLeftCount(out int lastTime, out string unit)
        {
            bool r = false;
            if (MyInfiniteCardRecorderCount > 0)
            {
                lastTime = MyInfiniteCardRecorderCount;
                unit = "无限";
                r = true;
            }
            else if (MyDayCardRecorderCount > 0)
            {
                lastTime = MyDayCardRecorderCount;
                unit = "天";
                r = true;
            }
            else if (MyTimeCardRecorderCount > 0)
            {
                lastTime = MyTimeCardRecorderCount;
                unit = "局";
                r = true;
            }
            else
            {
                lastTime = 0;
                unit = "";
            }

            return r;
        }

        #region 自动弹出记牌器方法

        /// <summary>
        /// The recorder pops up only while the auto-show flag is set and the classic table has no
        /// defenceInfo.
        /// </summary>
        public void AutoShowCardRecorder()
        {
            if (cardPlayerRecorderAutoShow)
            {
                if (MonoSingleton<JingdianManager>.Instance.tableInfo != null &&
                    MonoSingleton<JingdianManager>.Instance.tableInfo.defenceInfo != null)
                {
                    // 若开启了抢地主的孤注一掷，财主在此轮的所有出牌阶段都先不弹出记牌器
                    return;
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_AUTO_SHOW_CARD_RECORDER); //记牌器自动弹出
            }
        }

        #endregion

        #region 将点数排序后的 转化为显示给玩家对应的牌数

        /// <summary>
        /// Sorted values 1 to 13 index the label table directly, for example 11 gives "A". Larger
        /// values are checked as jokers and anything else returns an empty string. A value below 1
        /// gives a negative index and throws.
        /// </summary>
        public string ConvertSortedNum2ShowString(int num)
        {
            var showString = "";
            if (num <= 13)
            {
                int index = num - 1;
                showString = RECORDER_CARD_SHOW[index];
            }
            else if (GameCommon.IsBlackJoker(num))
            {
                showString = "<size=23>小王</size>";
            }
            else if (GameCommon.IsRedJoker(num))
            {
                showString = "<size=23>大王</size>";
            }

            return showString;
        }

        #endregion

        #region 将发包牌的值 先排序 后转化为显示给玩家对应的牌数

        /// <summary>
        /// Converts the analyser point to a rank: CARD_2_POINT becomes 13 and any other point
        /// becomes point-2, so the index is point-3. Example: a point of 14 gives rank 12, index
        /// 11, label "A".
        /// </summary>
        public string ConvertServerNum2ShowString(int num) // 如果是发包过来的  数值为小到大 3,4,5,6,7,8,9,10,J,Q,K,A,2
        {
            var showString = "";
            if (GameCommon.IsBlackJoker(num))
            {
                showString = "<size=23>小王</size>";
            }
            else if (GameCommon.IsRedJoker(num))
            {
                showString = "<size=23>大王</size>";
            }
            else
            {
                int point = GDYCardAnalyser.GetPointOfCard(num);
                int i = 0;
                if (point == GDYCardAnalyser.CARD_2_POINT)
                    i = 13;
                else
                    i = point - 2;
                int index = i - 1;
                showString = RECORDER_CARD_SHOW[index];
            }

            return showString;
        }

        #endregion

        #region 将发包牌的值 先排序 后转化为显示给玩家对应的牌数  的 癞子玩法

        /// <summary>
        /// Same as the converter above, but with three special points: CARD_7_POINT gives rank 5
        /// ("7"), CARD_5_POINT gives rank 3 ("5") and CARD_2_POINT gives rank 13 ("2"). Every other
        /// point becomes point-2.
        /// </summary>
        public string ConvertServerNum7ShowString(int num) // 如果是发包过来的  数值为小到大 3,4,5,6,7,8,9,10,J,Q,K,A,2
        {
            var showString = "";
            if (GameCommon.IsBlackJoker(num))
            {
                showString = "<size=23>小王</size>";
            }
            else if (GameCommon.IsRedJoker(num))
            {
                showString = "<size=23>大王</size>";
            }
            else
            {
                int point = TALVARIOCardAnalyser.GetPointOfCard(num);
                int i = 0;
                if (point == TALVARIOCardAnalyser.CARD_7_POINT)
                    i = 5;
                else if (point == TALVARIOCardAnalyser.CARD_5_POINT)
                    i = 3;
                else if (point == TALVARIOCardAnalyser.CARD_2_POINT)
                    i = 13;
                else
                    i = point - 2;
                int index = i - 1;
                // An index outside the table is written to the console with its index and point,
                // then rethrown, so the caller still gets the exception.
                try
                {
                    showString = RECORDER_CARD_SHOW[index];
                }
                catch (Exception e)
                {
                     Console.WriteLine(e + "======>>"+ index +"===="+point);
                     throw;
                }
               
            }

            return showString;
        }

        #endregion

        #region 将 排序后的点数值 及 原始点数 转化为 显示给玩家对应的牌数

        /// <summary>
        /// The wild-card flags come from the server value and take priority over the sorted rank. A
        /// card flagged as a wild little joker shows 小王 even when sortNum is 13 or less, and a wild
        /// 2 shows "2". If nothing matches, the result is an empty string.
        /// </summary>
        public string ConvertSortedNum2ShowString(int sortNum, int serverNum) // 如果是发包过来的  数值为小到大 3,4,5,6,7,8,9,10,J,Q,K,A,2
        {
            var showString = "";

            bool isLittleWangWildCardGo = GameCommon.IsLittleWangWildCardGo(serverNum); //小王是赖子
            bool isBigWangWildCardGo = GameCommon.IsBigWangWildCardGo(serverNum); //大王是赖子
            bool is2WildCardGo = GameCommon.Is2WildCardGo(serverNum); //2是赖子

            if (sortNum <= 13 && !isLittleWangWildCardGo && !isBigWangWildCardGo && !is2WildCardGo)
            {
                int index = sortNum - 1;
                showString = RECORDER_CARD_SHOW[index];
            }
            else if (GameCommon.IsBlackJoker(sortNum) || GameCommon.IsLittleWangSortNum(sortNum) || isLittleWangWildCardGo)
            {
                showString = "<size=23>小王</size>";
            }
            else if (GameCommon.IsRedJoker(sortNum) || GameCommon.IsBigWangSortNum(sortNum) || isBigWangWildCardGo)
            {
                showString = "<size=23>大王</size>";
            }
            else if (sortNum == 13 || is2WildCardGo)
            {
                showString = "2";
            }

            return showString;
        }

        #endregion

        //隐藏购买道具界面
        public void HideBuyItemPanel()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_HIDE_BUY_ITEM_PANEL);
        }

        /// <summary>
        /// The record lists are replaced with new instances, so any caller still holding an old
        /// list keeps the old contents. Auto-show turns back on for the next game.
        /// </summary>
        private void ClearData()
        {
            MyDayCardRecorderCount = 0;
            MyTimeCardRecorderCount = 0;
            MyInfiniteCardRecorderCount = 0;

            cardPlayRecordList = new List<int>();

            //上家出牌记录
            outCardsLastPerson = new List<List<CardInfo>>();

            //下家出牌记录
            outCardsNextPerson = new List<List<CardInfo>>();

            //对家出牌记录
            outCardsOppositePerson = new List<List<CardInfo>>();

            //上家出牌记录-带赖子的牌型
            outCardsLastPersonGoLaizi = new List<List<CardInfoGo>>();

            //下家出牌记录-带赖子的牌型
            outCardsNextPersonGoLaizi = new List<List<CardInfoGo>>();

            //对家出牌记录-带赖子的牌型
            outCardsOppositePersonGoLaizi = new List<List<CardInfoGo>>();
            
            cardPlayerRecorderAutoShow = true;
            cardRecorderCanShow = false;
        }

        #region 发给服务端消息

        /// <summary>
        /// The reply comes back as "show_card_marker" and refreshes the left and right offers.
        /// </summary>
        public void SendMsg_ShowCardMarker()
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage("dizhu", "show_card_marker");
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsg_GetCardRecorderCount()
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage("dizhu", "get_card_marker_count");
            QMsgService.Instance.SendMsg(package);
        }

        #endregion

        /// <summary>
        /// The store's countType picks the field to set: 1 sets the round count, 3 sets the
        /// unlimited flag to 1, and any other value sets the day count. The refresh event is sent
        /// even when the store has no table data.
        /// </summary>
        public void UpdateCardMaker()
        {
            var table = Singleton<DiscountStoreMgr>.Instance.GetTableBuyItemsInfo();
            if (table != null)
            {
                var card = table.cardMarker;
                if (card.countType == 1)
                {
                    MyTimeCardRecorderCount = card.count;
                }
                else if (card.countType == 3)
                {
                    MyInfiniteCardRecorderCount = 1;
                }
                else
                {
                    MyDayCardRecorderCount = card.count;
                }
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDADTE_CARD_MAEKER_SHOW);
        }

        /// <summary>
        /// Prefers the left offer. If neither side has one, it asks the server for offers and
        /// returns null, so callers get data only after the reply's refresh event.
        /// </summary>
        public TableCardPlayerGoods GetOneGoods()
        {
            if (leftGood.Type != null)
                return leftGood;
            if (rightGood.Type != null)
                return rightGood;

            SendMsg_ShowCardMarker();
            return null;
        }

        /// <summary>
        /// Returns the raw server offer info, left first, without sending any request.
        /// </summary>
        public CardMarkerInfo GetOneProduct()
        {
            if (cardMarkerLeft != null)
                return cardMarkerLeft;

            if (cardMarkerRight != null)
                return cardMarkerRight;

            return null;
        }
    }
}
