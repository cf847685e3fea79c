/*
 * Client-side store for the card-type collection feature: it sends the icon and info requests on
 * the "dizhu" channel, copies the fields of each reply into its properties, and announces each
 * update through EventCenter. Init registers the reply handler and Destroy removes it. A
 * successful fan_collect_info reply replaces the theme list, resets currentTheme, and rebuilds
 * collectedInfos and willOpenInfos from the current theme's items. The lookup methods read that
 * same list, keyed by currentTheme.
 */
using DDZ;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// 牌型收集管理类
    /// </summary>
    public class UICardTypeCollectMgr : MonoSingleton<UICardTypeCollectMgr>
    {
        //实际玩法名字 没有12张牌
        string _playMode;

        /// <summary>
        /// 玩法Icon信息
        /// </summary>
        public List<CardTypeCollectIconItem> iconInfo { get; set; }
        /// <summary>
        /// The setter folds any value that contains one of two mode keys down to that key, so a
        /// longer name containing "combo_bomb" is stored as just "combo_bomb"; other values are
        /// stored as given. The xueliubabao test runs first and wins when a value contains both
        /// keys.
        /// </summary>
        public string playMode
        {
            get { return _playMode; }
            set
            {
                _playMode = value;
                if (_playMode.Contains("xueliubabao"))
                {
                    _playMode = "xueliubabao";
                }
                else if (_playMode.Contains("combo_bomb"))
                {
                    _playMode = "combo_bomb";
                }
            }
        }
        /// <summary>
        /// 翻牌信息
        /// </summary>
        public List<CardTypeCollectThemeInfo> fanInfos { get; set; }

        /// <summary>
        /// 图鉴规则
        /// </summary>
        public string ruleDesc { get; set; }

        /// <summary>
        /// 购买技能后是否购买过技能棒的金币数量
        /// </summary>
        public int goldNeedCount { get; set; }

        /// <summary>
        /// 主题描述(新人，高手，地主，农民)
        /// </summary>
        public string tips { get; set; }


        /// <summary>
        /// 显示获得动画坐标(相对于图鉴)
        /// </summary>
        public Vector3 showHuoDePos { get; set; }
        /// <summary>
        /// 显示获得动画详情
        /// </summary>
        public CardTypeCollectItem showHuoDeInfo { get; set; }
        /// <summary>
        /// 当前点击显示的那牌详情
        /// </summary>
        public CardTypeCollectItem curShowItemInfo { get; set; }

        /// <summary>
        /// 当前主题
        /// 此配置从fan_collect_info第1个主题开始
        /// </summary>
        public string currentTheme = "jingdian";
        /// <summary>
        /// 已收集图片
        /// </summary>
        public List<CardTypeCollectItem> collectedInfos = new List<CardTypeCollectItem>();
        /// <summary>
        /// 将要开奖的图片
        /// </summary>
        public List<CardTypeCollectItem> willOpenInfos = new List<CardTypeCollectItem>();

        /// <summary>
        /// Registers the reply handler, so replies on "dizhu" reach CardTypeCollectMsgRspHandler
        /// until Destroy runs.
        /// </summary>
        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
        }


        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }
        /// <summary>
        /// 注册协议回调
        /// </summary>
        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", CardTypeCollectMsgRspHandler);
        }

        /// <summary>
        /// 反注册协议回调
        /// </summary>
        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", CardTypeCollectMsgRspHandler);
        }

        public void RegisterEvent()
        {

        }
        public void UnRegisterEvent()
        {

        }
        /// <summary>
        /// 清空当前玩法红点
        /// </summary>
        public void ClearRedPoint(string playMode)
        {
            // Clears only the first icon whose playMode matches exactly, and expects iconInfo to
            // have been filled by a fan_collect_icon reply.
            for (int i = 0; i < iconInfo.Count; i++)
            {
                if (iconInfo[i].playMode == playMode)
                {
                    iconInfo[i].redDot = 0;
                    break;
                }
            }
        }
        public void ClearData()
        {
            // Restores the default theme but keeps fanInfos and both lists; call
            // UpdateCollectedAndWillOpenInfo afterwards if the lists must follow the theme.
            currentTheme = "jingdian";
        }
        #region sendMsg

        /// <summary>
        /// 获取牌型收集玩法图标
        /// </summary>
        public void SendMsgGetCollectIcon()
        {
            var baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "fan_collect_icon");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        /// <summary>
        /// 获取牌型收集详情
        /// </summary>
        public void SendMsgGetCollectInfo()
        {
            // The request carries the current playMode, already folded by the setter, so set it
            // before calling this.
            var baseSendPackage = QMessageTools.GetBaseSendPackage<CardTypeCollectActionVo>("dizhu", "fan_collect_info");
            var vo = baseSendPackage.@params as CardTypeCollectActionVo;
            if (vo != null)
            {
                vo.playMode = playMode;
            }
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        #endregion

        /// <summary>
        /// 事件返回
        /// </summary>
        /// <param name="netpackage"></param>
        public void CardTypeCollectMsgRspHandler(TMsgBody netpackage)
        {
            // Replies without a parsed body are ignored, and so are action names other than the
            // two handled below.
            if (netpackage.registerObj == null)
            {
                return;
            }
            switch (netpackage.ActionName)
            {
                case "fan_collect_icon":
                    {
                        var response = netpackage.registerObj as CardTypeCollectIconPackage;
                        var info = response?.result;
                        // A missing result leaves iconInfo as it was and sends no event.
                        if (info == null)
                        {
                            return;
                        }
                        iconInfo = info.info;
                        EventCenter.Instance.SendEvent(EventID.UI_CARD_COLLECT_RECEIVE_ICON_MSG);
                        break;
                    }
                case "fan_collect_info":
                    {
                        var response = netpackage.registerObj as CardTypeCollectPackage;
                        var info = response?.result;
                        // A nonzero code leaves every field unchanged and sends no event, so
                        // listeners only hear about successful replies.
                        if (info != null && info.code == 0)
                        {
                            fanInfos = info.fanInfos;
                            ruleDesc = info.ruleDesc;
                            goldNeedCount = info.goldNeedCount;
                            tips = info.tips;
                            // Passes through the setter, so the stored mode is folded the same way
                            // as a value set from UI code.
                            playMode = info.playMode;
                            // When the theme list is not empty, the theme is reset to the first
                            // one on every response, so a theme picked earlier is lost.
                            if (fanInfos != null && fanInfos.Count > 0)
                            {
                                currentTheme = fanInfos[0].theme;
                            }
                            // Must run after the theme reset, since it reads the list for
                            // currentTheme, and before the event, so listeners see fresh lists.
                            UpdateCollectedAndWillOpenInfo();
                            EventCenter.Instance.SendEvent(EventID.UI_CARD_COLLECT_RECEIVE_MSG);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 查找当前主题所使用的牌型列表
        /// </summary>
        /// <returns></returns>
        public List<CardTypeCollectItem> FindThemeFanInfos()
        {
            // Returns null both when no themes are loaded and when currentTheme matches none of
            // them.
            if (fanInfos == null || fanInfos.Count <= 0)
            {
                return null;
            }
            for (int i = 0; i < fanInfos.Count; i++)
            {
                var element = fanInfos[i];
                if (element.theme == currentTheme)
                {
                    return element.data;
                }
            }
            return null;
        }

        /// <summary>
        /// 更新当前已收集、已开启信息
        /// </summary>
        public void UpdateCollectedAndWillOpenInfo()
        {
            // The lists are cleared first, so an unknown theme yields two empty lists rather than
            // stale entries.
            collectedInfos.Clear();
            willOpenInfos.Clear();
            var infos = FindThemeFanInfos();
            if (infos == null)
            {
                return;
            }
            // One item can add up to three entries to willOpenInfos. Example: c = 2, vi = 1, lu =
            // 1, lug = 0 goes into collectedInfos, then adds one entry with lu and lug set to 0
            // and another with vi set to 2 and lug set to 0, both with index = i.
            for (int i = 0; i < infos.Count; i++)
            {
                //已拥有
                if (infos[i].c > 0)
                {
                    var info = GameUtils.Clone(infos[i]);
                    collectedInfos.Add(info);
                }
                //将要开启(已拥有、且非钻石级牌背可以开启)
                if (infos[i].vi == 1 && infos[i].c < 9)
                {
                    var info = GameUtils.Clone(infos[i]);
                    // index records the item's position in the theme list, the same position
                    // GetEffectIndex returns for that fan.
                    info.index = i;
                    info.lu = 0;
                    info.lug = 0;
                    willOpenInfos.Add(info);
                }
                //将要开启(已拥有黑色瑞幻但是没有拥有黄金瑞幻)
                if (infos[i].lu == 1)
                {
                    var info = GameUtils.Clone(infos[i]);
                    info.index = i;
                    info.vi = 2;
                    info.lug = 0;
                    willOpenInfos.Add(info);
                }
                //将要开启(已拥有技能棒但是未拥有黄金技能棒获得的瑞幻)
                if (infos[i].lug == 1)
                {
                    var info = GameUtils.Clone(infos[i]);
                    info.index = i;
                    info.vi = 2;
                    info.lu = 2;
                    willOpenInfos.Add(info);
                }
            }
        }

        /// <summary>
        /// 获取某玩法是第几个特效
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetEffectIndex(string key)
        {
            // Returns the item's position in the current theme's list. It returns -1 when nothing
            // is loaded, when key is empty, or when no fan matches. If fan values repeat, the
            // first match wins.
            if (fanInfos == null || string.IsNullOrEmpty(key))
            {
                return -1;
            }
            var infos = FindThemeFanInfos();
            if (infos == null)
            {
                return -1;
            }
            for (int i = 0; i < infos.Count; i++)
            {
                if (key == infos[i].fan)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 根据key查询某个牌型信息
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public CardTypeCollectItem GetOneFanInfo(string key)
        {
            // Same search as GetEffectIndex, but returns the item from the theme list itself
            // rather than an entry built for collectedInfos or willOpenInfos.
            if (fanInfos == null || string.IsNullOrEmpty(key))
            {
                return null;
            }
            var infos = FindThemeFanInfos();
            if (infos == null)
            {
                return null;
            }
            for (int i = 0; i < infos.Count; i++)
            {
                if (key == infos[i].fan)
                {
                    return infos[i];
                }
            }
            return null;
        }
    }
}
