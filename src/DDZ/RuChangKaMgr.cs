/*
 * Tracks the player's entry cards (入场卡) and shows a small card-count tip on UI elements. It also
 * plays a timed opening animation. Card counts come from "dizhu" server messages: the whole table
 * is replaced on each update, and an update event is broadcast. TryAddTicketTip and InitTicketTip
 * read that table, together with the current room's ticket type and minimum coin. They attach a
 * pooled tip instance to a parent and show or hide it. ResetTicketTip returns every tip to the
 * pool. LoadRuChangKaTip must have finished loading the tip prefab before the first tip is
 * created, because new instances are cloned from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvmeTia;

namespace DDZ
{
    public class RuChangKaMgr : MonoSingleton<RuChangKaMgr>
    {
        // 当前入场卡数据
        private Dictionary<string, UI.EntryTicket> EntryTicketsDic = new Dictionary<string, UI.EntryTicket>(4);
        #region 常量

        // 金币
        public const string JinBi = "";
        // 大师卡
        public const string DaShiKa = "dashi";
        // 典峰卡
        public const string DianFengKa = "dianfeng";
        // 派有卡
        public const string PaiYouKa = "paiyou";
        // 王者卡
        public const string WangZheKa = "wangzhe";
        // 星耀卡
        public const string XingYaoKa = "xingyao";

        #endregion

        private string ruChangKaPath = "UI/Prefabs/View/JinBiPengZhang/RuChangKaRoot.prefab";
        /// <summary>
        /// Filled with a sprite name from ruChangKaItemNameDic. For example, PaiYouKa gives
        /// "UI/Atlas/gift_ruchangka/icon_paiyouka_mini.png".
        /// </summary>
        private string ruChangKaItemPath = "UI/Atlas/gift_ruchangka/{0}.png";
        /// <summary>
        /// Ticket type to icon sprite name. Init fills it with the five card constants, and
        /// InitTicketTip indexes it directly with the room's ticket type.
        /// </summary>
        private Dictionary<string, string> ruChangKaItemNameDic = new Dictionary<string, string>(4);
        /// <summary>
        /// Idle tip instances. They are parked under the TopTipsLayer with zero scale until they
        /// are reused.
        /// </summary>
        private List<Transform> ruChangkaPool = new List<Transform>();
        /// <summary>
        /// Every tip instance handed out since the last ResetTicketTip. That method moves them all
        /// back to the pool.
        /// </summary>
        private List<Transform> ruChangkaUsing = new List<Transform>();
        /// <summary>
        /// Host parent to the tip attached to it. This keeps at most one tip per parent and lets a
        /// repeat call refresh the existing one.
        /// </summary>
        private Dictionary<Transform, Transform> parentRuchangkaDic = new Dictionary<Transform, Transform>();

        public List<UI.RuChangKaGift> entryTicketGiftBundle;

        GameObject ruChangKaRoot;

        /// <summary>
        /// Room used by the most recent TryAddTicketTip call. InitTicketTip reads it, so refreshes
        /// always use that last room.
        /// </summary>
        UI.RoomInfo _roomInfo;

        protected override void Init()
        {
            ruChangKaItemNameDic.Add(RuChangKaMgr.PaiYouKa, "icon_paiyouka_mini");
            ruChangKaItemNameDic.Add(RuChangKaMgr.DaShiKa, "icon_dashika_mini");
            ruChangKaItemNameDic.Add(RuChangKaMgr.XingYaoKa, "icon_xingyaoka_mini");
            ruChangKaItemNameDic.Add(RuChangKaMgr.DianFengKa, "icon_dianfengka_mini");
            ruChangKaItemNameDic.Add(RuChangKaMgr.WangZheKa, "icon_wangzheka_mini");

            //监听斗地主消息
            QMsgService.Instance.RegisterMsg("dizhu", DIZHUMsgRspHandler);

            // 事件注册
            EventCenter.Instance.Register(UIEventType.UI_RESET_RU_CHANG_KA_TIP, ResetTicketTip);
            // Each user data change is re-broadcast as a tip update event, so listeners redraw the
            // counts.
            EventCenter.Instance.Register(1100, OnUserDataUpdate);
        }

        /// <summary>
        /// The loaded prefab is only stored here. GetRuChangKaTransform clones it when the pool is
        /// empty, so this load has to complete first.
        /// </summary>
        public void LoadRuChangKaTip()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(ruChangKaPath, typeof(GameObject), (pref) =>
            {
                ruChangKaRoot = pref as GameObject;
            }, false, true);
        }

        private void DIZHUMsgRspHandler(TMsgBody netpackage)
        {
            // The card table is fully replaced rather than merged. Then UI_UPDATE_RU_CHANG_KA_TIP
            // tells views to redraw.
            if (netpackage.ActionName == "entry_ticket_update")
            {
                UI.RuChangKaInfo RuChangKaObj = (netpackage.registerObj as RuChangKaPackage).result;

                //数量赋值
                EntryTicketsDic.Clear();
                for (int i = 0; i < RuChangKaObj.entryTickets.Count; i++)
                {
                    // Indexer assignment: if two entries share a ticketType, the later one wins
                    // instead of throwing.
                    EntryTicketsDic[RuChangKaObj.entryTickets[i].ticketType] = RuChangKaObj.entryTickets[i];
                }

                // 发送更新入场卡数据成功事件
                EventCenter.Instance.SendEvent(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP);
            }
            else if (netpackage.ActionName == "entryTicketBundleRewards")
            {
                // The null-conditional cast means a package of another type, or a missing result,
                // skips the popup.
                UI.EntryTicketRewards RuChangKaRewardsObj = (netpackage.registerObj as RuChangKaRewardsPackage)?.result;
                if (RuChangKaRewardsObj != null)
                {
                    List<UI.RewardItem> _rewardList = new List<UI.RewardItem>();
                    foreach (var _reward in RuChangKaRewardsObj.rewards)
                    {
                        string _itemId = _reward.itemId;
                        long _itemCount = _reward.count;
                        // Only item id and count come from the server. The other two RewardItem
                        // arguments are fixed.
                        _rewardList.Add(new UI.RewardItem(_itemId, _itemCount, "", 0));
                    }
                    UI.UIRewardPopupsMgr.Instance.OpenWindowNormal(_rewardList, null);
                }
            }
        }

        /// <summary>
        /// This getter and the next three return 0 or "" for a ticket type not in the latest
        /// update.
        /// </summary>
        public int GetEntryTicketsNumByType(string entryType)
        {
            if (EntryTicketsDic.ContainsKey(entryType))
            {
                return EntryTicketsDic[entryType].leftCount;
            }
            return 0;
        }

        public long GetEntryTicketsChipByType(string entryType)
        {
            if (EntryTicketsDic.ContainsKey(entryType))
            {
                return EntryTicketsDic[entryType].chip;
            }
            return 0;
        }

        public string GetEntryTicketsNameByType(string entryType)
        {
            if (EntryTicketsDic.ContainsKey(entryType))
            {
                return EntryTicketsDic[entryType].ticketName;
            }
            return "";
        }

        public string GetEntryTicketsItemIDByType(string entryType)
        {
            if (EntryTicketsDic.ContainsKey(entryType))
            {
                return EntryTicketsDic[entryType].itemId;
            }
            return "";
        }

        /// <summary>
        /// A roomInfo argument overrides RoomMgr's current room. If both are null, nothing happens.
        /// </summary>
        public void TryAddTicketTip(Transform parent, int tipType = 0, UI.RoomInfo roomInfo = null)    // 入场卡tip显示类型 0上 1下
        {
            if (null == UI.RoomMgr.Instance.curRoomInfo && null == roomInfo)
            {
                return;
            }

            if (null != roomInfo)
            {
                _roomInfo = roomInfo;
            }
            else
            {
                _roomInfo = UI.RoomMgr.Instance.curRoomInfo;
            }
            // A parent that already has a tip is re-evaluated through InitTicketTip, which may
            // hide it. It never gets a second instance.
            if (parentRuchangkaDic.ContainsKey(parent))
            {
                InitTicketTip(parentRuchangkaDic[parent], tipType);
                return;
            }

            if (null == _roomInfo.entryTicketType)
            {
                return;
            }

            if (GetEntryTicketsNumByType(_roomInfo.entryTicketType) == 0)
            {
                return;
            }

            // The tip only appears while the secondary hall view is open, or when chips are below
            // the room minimum. For example, with minCoin 5000 and the hall view closed, 3000
            // chips shows it and 8000 hides it.
            if (!UI.DDZUIMgr.Instance.GetWindowActive<UI.UISecondaryHallView>() && UserData.Instance.chip >= _roomInfo.minCoin)
            {
                return;
            }

            // The instance is recorded against its parent before it is set up, so later calls for
            // that parent take the refresh path.
            Transform ruchangka = GetRuChangKaTransform();
            ruchangka.SetParent(parent);
            parentRuchangkaDic.Add(parent, ruchangka);
            InitTicketTip(ruchangka, tipType);
        }

        /// <summary>
        /// Repeats TryAddTicketTip's three checks so that a refresh can hide a tip that no longer
        /// applies. Hiding sets the scale to zero and keeps the instance attached.
        /// </summary>
        private void InitTicketTip(Transform ruchangka, int tipType)
        {
            if (null == _roomInfo.entryTicketType)
            {
                ruchangka.localScale = Vector3.zero;
                return;
            }

            if (GetEntryTicketsNumByType(_roomInfo.entryTicketType) == 0)
            {
                ruchangka.localScale = Vector3.zero;
                return;
            }

            if (!UI.DDZUIMgr.Instance.GetWindowActive<UI.UISecondaryHallView>() && UserData.Instance.chip >= _roomInfo.minCoin)
            {
                ruchangka.localScale = Vector3.zero;
                return;
            }
            ruchangka.localScale = Vector3.one;
            RectTransform ruchangkaRect = ruchangka.GetComponent<RectTransform>();
            ruchangka.localPosition = Vector3.zero;
            // Type 0 places the tip at (134, 45) and any other value at (-106, -115), both
            // relative to the parent.
            if (tipType == 0)
            {
                ruchangkaRect.anchoredPosition = new Vector2(134, 45);
            }
            else
            {
                ruchangkaRect.anchoredPosition = new Vector2(-106, -115);
            }
            int cardCount = GetEntryTicketsNumByType(_roomInfo.entryTicketType);
            // Counts above 99 are capped in the text: 120 shows "99+", 7 shows "7".
            ruchangka.Find("count_txt").GetComponent<Text>().text = cardCount > 99 ? "99+" : cardCount.ToString();
            // The sprite arrives asynchronously. Until then the Image keeps whatever sprite the
            // instance had, possibly from its last use.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format(ruChangKaItemPath, ruChangKaItemNameDic[_roomInfo.entryTicketType]), typeof(Sprite), (obj) =>
            {
                ruchangka.GetComponent<Image>().sprite = obj as Sprite;
            }, false, false);
        }

        /// <summary>
        /// Every tip in use goes back under the TopTipsLayer at zero scale, and the parent map is
        /// emptied. The next TryAddTicketTip for any parent therefore starts fresh.
        /// </summary>
        private void ResetTicketTip()
        {
            for (int i = 0; i < ruChangkaUsing.Count; i++)
            {
                Transform ruchangka = ruChangkaUsing[i];
                if (ruchangka != null)
                {
                    ruchangka.SetParent(UI.DDZUIMgr.Instance.layers[UI.UILayers.TopTipsLayer.Name].transform);
                    ruchangka.localScale = Vector3.zero;
                    ruChangkaPool.Add(ruchangka);
                }
            }
            ruChangkaUsing.Clear();
            parentRuchangkaDic.Clear();
        }

        private void OnUserDataUpdate()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP);
        }

        private Transform GetRuChangKaTransform()
        {
            Transform ruchangkaTrans;
            // An empty pool clones the loaded prefab. Otherwise the first pooled instance is
            // reused.
            if (ruChangkaPool.Count == 0)
            {
                ruchangkaTrans = GameObject.Instantiate(ruChangKaRoot.transform, UI.DDZUIMgr.Instance.layers[UI.UILayers.TopTipsLayer.Name].transform);
                ruChangkaUsing.Add(ruchangkaTrans);
            }
            else
            {
                ruchangkaTrans = ruChangkaPool[0];
                ruChangkaPool.Remove(ruchangkaTrans);
                ruChangkaUsing.Add(ruchangkaTrans);
            }
            return ruchangkaTrans;
        }

        GameObject jinbipengzhangAnim;

        /// <summary>
        /// Loads the effect prefab and places it on the TopLayer, then runs a fixed timeline
        /// through delayed callbacks.
        /// </summary>
        public void ShowJinBiPengZhangLoginShow()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("EffPref/DDZ_GengXinGuoChang_KaiMen/DDZ_GengXinGuoChang_KaiMen.prefab", typeof(GameObject), (pref) =>
            {
                jinbipengzhangAnim = GameObject.Instantiate(pref as GameObject);
                jinbipengzhangAnim.transform.SetParent(UI.DDZUIMgr.Instance.layers[UI.UILayers.TopLayer.Name].transform);
                jinbipengzhangAnim.transform.localPosition = Vector3.zero;
                if (GameCommon.IsPadScreen())
                {
                    jinbipengzhangAnim.transform.localScale = Vector3.one * 1.6f;
                }
                else
                {
                    // Scale depends on the screen. Pad screens use 1.6. Other screens with aspect
                    // strictly between 1.44 and 1.6 use 1.1; for example, 3:2 = 1.5 gets 1.1.
                    // Everything else uses 1.
                    if (Screen.width / (float)Screen.height > 1.44f && Screen.width / (float)Screen.height < 1.6f)
                    {
                        jinbipengzhangAnim.transform.localScale = Vector3.one * 1.1f;
                    }
                    else
                    {
                        jinbipengzhangAnim.transform.localScale = Vector3.one;
                    }
                }
                jinbipengzhangAnim.SetActiveEx(true);
                // Timeline: the activity view opens at 1.5 s. At 2 s the firework voice plays and
                // the firework view opens. At 3 s the prefab is released and the animation
                // destroyed. At 4 s the firework view closes.
                GameCommon.DelayExecute(1.5f, (obj) =>
                {
                    UI.DDZUIMgr.Instance.OpenWindow<UI.JinBiPengZhangActivityView>();
                });
                GameCommon.DelayExecute(2f, (obj) =>
                {
                    SoundMgr.Instance.PlayVoice("kaiping_yanhua");
                    UI.DDZUIMgr.Instance.OpenWindow<UI.DualDanRewardFireworkView>();
                });
                GameCommon.DelayExecute(3f, (obj) =>
                {
                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident("EffPref/DDZ_GengXinGuoChang_KaiMen/DDZ_GengXinGuoChang_KaiMen.prefab");
                    GameObject.Destroy(jinbipengzhangAnim);
                });
                GameCommon.DelayExecute(4f, (obj) =>
                {
                    UI.DDZUIMgr.Instance.CloseWindow<UI.DualDanRewardFireworkView>(true);
                });
            }, false, true);
        }
    }
}
