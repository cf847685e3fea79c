/*
 * Keeps the multiplier rule tables for the rules page, rebuilt from the qixing_ratio reply on the
 * dizhu channel. Init registers MsgHandler, and SendReq requests the data. Each of the origin,
 * duobao, mirror and baihua configs present in the reply stores its url. CreateSpecialConfig then
 * flattens it into a dictionary from special type id to the rule items that list that id, and a
 * sevenStarRateUpdate event follows.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 规则页面七星-第一条显示倍数类别特殊规则
    /// </summary>
    public class XLPlayRuleMgr : MonoSingleton<XLPlayRuleMgr>
    {
        /// <summary>
        /// 通知客户端,规则倍数配置表有变化   dizhu.qixing_ratio
        /// 1.七星配置
        /// 2.七星配置(夺宝场)
        /// 3.倍率镜像场
        /// 4.百花任务 baihua_ratio
        /// </summary>
        public string xlUrl;
        public string xlDuobaoUrl;
        public string xlMirrorUrl;
        public string bhMirrorUrl;

        public XLRatio xlInfo { get; set; }
        public XLRatio xlDuobaoInfo { get; set; }
        public XLRatio xlMirrorInfo { get; set; }


        /// <summary>
        /// Keys are type ids taken from XLRationTypeItem.type; each value lists the items naming
        /// that id, in descending total_ratio once CreateSpecialConfig finishes.
        /// </summary>
        public Dictionary<int, List<XLRationTypeItem>> xlConfig = new Dictionary<int, List<XLRationTypeItem>>();
        public Dictionary<int, List<XLRationTypeItem>> xlDuobaoConfig = new Dictionary<int, List<XLRationTypeItem>>();
        public Dictionary<int, List<XLRationTypeItem>> xlMirrorConfig = new Dictionary<int, List<XLRationTypeItem>>();
        public Dictionary<int, List<XLRationTypeItem>> bhMirrorConfig = new Dictionary<int, List<XLRationTypeItem>>();

        /// <summary>
        /// Alias of xlConfig, the table built from origin_config.
        /// </summary>
        public Dictionary<int, List<XLRationTypeItem>> xlSpecialConfig
        {
            get { return xlConfig; }
        }

        protected override void Init()
        {
            RegisterMsgHandler();
        }
        /// <summary>
        /// 注册消息回调
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandler);
        }
        /// <summary>
        /// 接受消息回调
        /// </summary>
        /// <param name="netpackage"></param>
        private void MsgHandler(TMsgBody netpackage)
        {
            // A config absent from the reply keeps its earlier url and table. One event is sent
            // per config present, so a reply carrying all four fires four events.
            if ("qixing_ratio".Equals(netpackage.ActionName))
            {
                XLRuleRatio result = (netpackage.registerObj as XLRatioPackage).result;

                if (result.origin_config != null )
                {
                    xlUrl = result.origin_config.url;
                    CreateSpecialConfig(result.origin_config, xlConfig);
                    EventCenter.Instance.SendEvent(UIEvent.sevenStarRateUpdate);
                }
                if (result.duobao_config != null)
                {
                    xlDuobaoUrl = result.duobao_config.url;
                    CreateSpecialConfig(result.duobao_config, xlDuobaoConfig);
                    EventCenter.Instance.SendEvent(UIEvent.sevenStarRateUpdate);
                }
                if (result.mirror_config != null)
                {
                    xlMirrorUrl = result.mirror_config.url;
                    CreateSpecialConfig(result.mirror_config, xlMirrorConfig);
                    EventCenter.Instance.SendEvent(UIEvent.sevenStarRateUpdate);
                }
                if (result.baihua_config != null)
                {
                    bhMirrorUrl = result.baihua_config.url;
                    CreateSpecialConfig(result.baihua_config, bhMirrorConfig);
                    EventCenter.Instance.SendEvent(UIEvent.sevenStarRateUpdate);
                }
            }
        }

        /// <summary>
        /// Null or empty info returns without clearing, so the table keeps its previous contents;
        /// otherwise the table is cleared and refilled.
        /// </summary>
        public void CreateSpecialConfig(XLRatio info, Dictionary<int, List<XLRationTypeItem>> config)
        {
            if (info == null || info.type.Count <= 0)
            {

                return;
            }
            config.Clear();
            // Each special item is filed under every type id it lists. Example: item A with type
            // [1,2] and total_ratio 5, and item B with type [2] and total_ratio 8, give 1 → [A]
            // and 2 → [B, A] after sorting.
            foreach (XLRatioItem item in info.type.Values)
            {
                foreach (XLRationTypeItem item1 in item.special.Values)
                {
                    List<int> specialList = item1.type;
                    if (specialList != null && specialList.Count > 0)
                    {
                        for (int i = 0; i < specialList.Count; i++)
                        {
                            if (!config.ContainsKey(specialList[i]))
                            {
                                config[specialList[i]] = new List<XLRationTypeItem>();
                                config[specialList[i]].Add(item1);
                            }
                            else
                            {
                                // Duplicates are matched by desc, not by reference, so a later
                                // item whose desc equals one already filed under the id is dropped
                                // even if its ratio differs.
                                bool repeat = false;
                                for (int j = 0; j < config[specialList[i]].Count; j++)
                                {
                                    if (config[specialList[i]][j].desc == item1.desc)
                                    {
                                        repeat = true;
                                    }
                                }
                                if (!repeat)
                                {
                                    config[specialList[i]].Add(item1);
                                }
                            }
                        }
                    }
                }
                // This runs after each outer type entry, so every list is re-sorted as items are
                // added; the final order is by descending total_ratio.
                foreach (List<XLRationTypeItem> value in config.Values)
                {
                    value.Sort((XLRationTypeItem a, XLRationTypeItem b) => //降序
                    {
                        return b.total_ratio - a.total_ratio;
                    });
                }
            }
        }

        //申请发送
        public void SendReq()
        {
            // The request carries a GameRuleViewVo with action qixing_ratio; the reply comes back
            // through MsgHandler.
            BaseNetSendPackage sendItem = QMessageTools.GetBaseSendPackage<GameRuleViewVo>("dizhu", "qixing_ratio");
            QMsgService.Instance.SendMsg(sendItem);

        }
    }
}
