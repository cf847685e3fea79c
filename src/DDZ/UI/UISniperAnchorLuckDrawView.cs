/*
 * Shows the lucky-draw window for the event tab chosen by SniperAnchorMgr.tabIndex: prize slots, a
 * draw history list, the ticket count and the winners of the latest draw. Each time the window is
 * enabled it subscribes to two manager events and asks the manager for draw info. The info event
 * runs Init, which fills the prize slots and the history from luckDrawInfo. The draw button sends
 * a draw request for the same tab. The result event runs Refresh, which rebuilds the history from
 * luckDrawResult, writes the winners inside effect2 and lowers the cached ticket count by one.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;

using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DDZ.UI;

namespace DDZ.UI
{
    public class UISniperAnchorLuckDrawView : UIAniBaseView
    {
        private EnhancedScrollerCellView rankCellViewPrefab;
        private Transform contentRoot;
        private Button btnClose;
        private GameObject effect1;
        private GameObject effect2;
        Button luckDrawBtn;
        Text luckDrawNum;
        private Text noDataTips;
        private GameObject layOut;
        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            btnClose = transform.Find("btn_close").GetComponent<Button>();
            btnClose.gameObject.TryAddComponent<XLFiltter>().ChangePosition(50f);
            
            effect1 = contentRoot.Find("Effect1").gameObject;
            effect2 = contentRoot.Find("Effect2").gameObject;
            noDataTips = contentRoot.Find("noDataTips").GetComponent<Text>();
            luckDrawBtn = contentRoot.Find("LuckDrawBtn").GetComponent<Button>();
            luckDrawNum = contentRoot.Find("luckDrawNum").GetComponent<Text>();
            layOut = contentRoot.Find("Layout").gameObject;
            layOut.TryAddComponent<XLFiltter>().ChangePosition(50f);
            
            // Listeners are cleared before they are added, so running initView again still leaves
            // one handler per button.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                DDZUIMgr.Instance.CloseWindow<UISniperAnchorLuckDrawView>();
            });
            
            luckDrawBtn.onClick.RemoveAllListeners();
            luckDrawBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The draw is refused only when draw info has arrived and shows zero tickets;
                // while luckDrawInfo is still null, the request is sent anyway.
                if (SniperAnchorMgr.Instance.luckDrawInfo!=null&&SniperAnchorMgr.Instance.luckDrawInfo.remainTicket == 0)
                {
                    GameCommon.ShowTips("您的抽奖券不足！");
                    
                    return;
                }
                
                // effect1 is hidden, and effect2 is switched off and then on again, so effect2
                // starts over from being enabled while the request is pending; Refresh later
                // writes the winner names into it.
                effect1.SetActive(false);
                effect2.SetActive(false);
                effect2.SetActive(true);
                SniperAnchorMgr.Instance.SendReqLuckDrawAction(SniperAnchorMgr.Instance.tabIndex);
            });
        }
            
        protected override void OnEnable()
        {
            base.OnEnable();
            // Handlers are registered before the info request goes out, so Init is already
            // subscribed when the manager raises the info event.
            RegisterEvent();
            SniperAnchorMgr.Instance.SendReqLuckDrawInfo(SniperAnchorMgr.Instance.tabIndex);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // This pairs with RegisterEvent in OnEnable, so a hidden window gets no draw events
            // and enabling it again does not stack handlers.
            UnregisterEvent();
        }

        private void RegisterEvent()
        {
            EventCenter.Instance.Register(SniperAnchorMgrEvent.SniperAnchorLuckDrawInfoEvent, Init);
            EventCenter.Instance.Register(SniperAnchorMgrEvent.SniperAnchorLuckDrawResultEvent, Refresh);
        }
        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(SniperAnchorMgrEvent.SniperAnchorLuckDrawInfoEvent, Init);
            EventCenter.Instance.Unregister(SniperAnchorMgrEvent.SniperAnchorLuckDrawResultEvent, Refresh);
        }
        /// <summary>
        /// Resets the effects to their idle state (effect1 on, effect2 off) and redraws everything
        /// from luckDrawInfo. It expects luckDrawInfo and its bundleInfo and lotteryHistory lists
        /// to be non-null.
        /// </summary>
        public void Init()
        {
            effect1.SetActive(true);
            effect2.SetActive(false);
            
            LuckDrawInfo info = SniperAnchorMgr.Instance.luckDrawInfo;
            List<HotAwardItem> bundleInfo = info.bundleInfo;
            Image reward = null;
            Text desc = null;
            URLRawImage urlReward = null;
            GameObject item = null;
            for (int i = 0; i < bundleInfo.Count; i++)
            {
                // Slots are found by a 1-based name: bundleInfo index 0 fills
                // ContentRoot/Layout/award1 and index 2 fills award3. Slots without a matching
                // entry keep their current state.
                reward = transform.Find("ContentRoot/Layout/award" + (i + 1) + "/img_reward").GetComponent<Image>();
                desc = transform.Find("ContentRoot/Layout/award" + (i + 1) + "/text").GetComponent<Text>();
                Text name = transform.Find("ContentRoot/Layout/award" + (i + 1) + "/name").GetComponent<Text>();
                urlReward = transform.Find("ContentRoot/Layout/award" + (i + 1) + "/url_reward").GetComponent<URLRawImage>();
                
                item = transform.Find("ContentRoot/Layout/award" + (i + 1)).gameObject;
                
                HotAwardItem award = bundleInfo[i];
                // A null entry hides its slot and skips the rest of this iteration.
                if (award!=null)
                {
                    item.SetActive(true);
                }
                else
                {
                    item.SetActive(false);
                    continue;
                }
                
                
                // The local path is looked up for every award, but it is used only when the award
                // has neither pic nor pic_yuan.
                string url = PlayerConfigDataMgr.Instance.GetLocalPicPath(award.itemId, award.count);

                // With no remote picture, the local sprite is loaded into img_reward. Otherwise
                // the remote URL is shown in url_reward, and pic_yuan takes priority: pic "a" with
                // pic_yuan "b" loads "b", while an empty pic_yuan loads "a". When both remote
                // pictures and the local path are empty, the slot's images stay as they were.
                if(string.IsNullOrEmpty(award.pic) && string.IsNullOrEmpty(award.pic_yuan))
                {
                    if(!string.IsNullOrEmpty(url))
                    {
                        // The sprite is applied in an asynchronous callback that captures
                        // per-iteration copies of reward and urlReward, so each load writes to
                        // its own slot.
                        Image slotReward = reward;
                        URLRawImage slotUrlReward = urlReward;
                        ResourceMgr.Instance.LoadAsync(url, typeof(Sprite), (obj) =>
                        {
                            Sprite texture = obj as Sprite;
                            slotReward.sprite = texture;
                            slotReward.gameObject.SetActiveEx(true);
                            slotUrlReward.gameObject.SetActiveEx(false);
                        }, true);
                    }
                }
                else
                {
                    urlReward.ImgUrl = string.IsNullOrEmpty(award.pic_yuan) ? award.pic : award.pic_yuan;
                    reward.gameObject.SetActiveEx(false);
                    urlReward.gameObject.SetActiveEx(true);
                }

                // The count is formatted by GameCommon.ConvertLongNum2DisplayStr and prefixed with
                // "x".
                desc.text = "x"+ GameCommon.ConvertLongNum2DisplayStr(award.count);
                name.text = award.name;
            }
            
            GameObject historyItemPrefab = contentRoot.Find("prefabs/SniperAnchorHistoryItem").gameObject;
            Transform list_itemPanel = contentRoot.Find("histroyList/itemPanel");
            
            // Old rows are removed before new ones are added, so running Init again does not
            // duplicate the history.
            for (int i = 0; i < list_itemPanel.childCount; i++)
            {
                Destroy(list_itemPanel.GetChild(i).gameObject);
            }
            for ( int index = 0; index < info.lotteryHistory.Count; index++)
            {
                // Each history entry gets a clone of the prefab under itemPanel. The
                // SniperAnchorHistoryItem component is added when the clone lacks one, and then it
                // is filled from the entry.
                Transform tran = GameObject.Instantiate(historyItemPrefab, list_itemPanel).transform;
                SniperAnchorHistoryItem item_my = tran.GetComponent<SniperAnchorHistoryItem>();
                if (item_my == null)
                {
                    item_my = tran.gameObject.AddComponent<SniperAnchorHistoryItem>();
                }
                item_my.InitItemInfo(info.lotteryHistory[index]);
            }
            // The layout is rebuilt at once, so the panel size matches the rows in this frame
            // rather than at the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(list_itemPanel.GetComponent<RectTransform>());
            // Tickets are shown against a fixed 1: a remainTicket of 0 reads "0/1".
            luckDrawNum.text = SniperAnchorMgr.Instance.luckDrawInfo.remainTicket + "/1";
            int remainTicket = SniperAnchorMgr.Instance.hotListInfo.remainTicket;
            // The empty-history tip is visible only when there are no history entries.
            if (info.lotteryHistory.Count>0)
            {
                noDataTips.gameObject.SetActive(false);
            }
            else
            {
                noDataTips.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Runs on the draw-result event. It rebuilds the history from luckDrawResult the same way
        /// Init does from luckDrawInfo, then writes the winners and the new ticket count. It
        /// expects luckDrawResult and luckDrawInfo to be set.
        /// </summary>
        private void Refresh()
        {
            Transform list_itemPanel = contentRoot.Find("histroyList/itemPanel");
            for (int i = 0; i < list_itemPanel.childCount; i++)
            {
                Destroy(list_itemPanel.GetChild(i).gameObject);

            }
            GameObject historyItemPrefab = contentRoot.Find("prefabs/SniperAnchorHistoryItem").gameObject;
            for (int index = 0; index < SniperAnchorMgr.Instance.luckDrawResult.lotteryHistory.Count; index++)
            {
                Transform tran = GameObject.Instantiate(historyItemPrefab, list_itemPanel).transform;
                SniperAnchorHistoryItem item_my = tran.GetComponent<SniperAnchorHistoryItem>();
                if (item_my == null)
                {
                    item_my = tran.gameObject.AddComponent<SniperAnchorHistoryItem>();
                }
                item_my.InitItemInfo(SniperAnchorMgr.Instance.luckDrawResult.lotteryHistory[index]);
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(list_itemPanel.GetComponent<RectTransform>());

            Text text = null;
            // Winner i goes to effect2's layout/userName(i+1). Its name and id texts are assigned
            // first, and then the whole slot is hidden if the name is null. resultId needs at
            // least as many entries as resultName.
            for (int i = 0; i < SniperAnchorMgr.Instance.luckDrawResult.resultName.Count; i++)
            {
                GameObject itmeObject=effect2.transform.Find("layout/userName" + (i + 1)).gameObject;
                text = effect2.transform.Find("layout/userName" + (i + 1)+"/01/userName").GetComponent<Text>();
                Text idText = effect2.transform.Find("layout/userName" + (i + 1)+"/01/id").GetComponent<Text>();
                text.text = SniperAnchorMgr.Instance.luckDrawResult.resultName[i];
                idText.text= SniperAnchorMgr.Instance.luckDrawResult.resultId[i];
                if (SniperAnchorMgr.Instance.luckDrawResult.resultName[i]==null)
                {
                    itmeObject.SetActive(false);
                }
                else
                {
                    itmeObject.SetActive(true);
                }

            }
            

            // Here the label takes the ticket count from the draw result, not from luckDrawInfo.
            luckDrawNum.text = SniperAnchorMgr.Instance.luckDrawResult.remainTicket +"/1";
            int remainTicket = SniperAnchorMgr.Instance.luckDrawResult.remainTicket;
            if (SniperAnchorMgr.Instance.luckDrawResult.lotteryHistory.Count>0)
            {
                noDataTips.gameObject.SetActive(false);
            }
            else
            {
                noDataTips.gameObject.SetActive(true);
            }

            // The cached luckDrawInfo count drops by one after each result, so the draw button's
            // zero-ticket check sees the spent ticket. For example, a count of 1 before the draw
            // becomes 0, and the next click shows the tip.
            SniperAnchorMgr.Instance.luckDrawInfo.remainTicket = SniperAnchorMgr.Instance.luckDrawInfo.remainTicket - 1;
            
        }



    }
}
