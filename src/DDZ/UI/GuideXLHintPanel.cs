/*
 * Shows the guide's hint panel of winnable cards, grouped by real card value and multiple, with
 * totals for multiple, coins, card count and capped maximum multiple. The shared GuideXLManager
 * data (huInfo and the cached card prefab) is the input. initView caches the child transforms once
 * and then calls Init. Init also runs whenever the XL_RefreshHint event fires while the panel is
 * enabled. Each Init fills the summary texts, resizes the back panel for the number of groups,
 * removes the old cards and then spawns new cards over several frames. The XL_OnClickBack event
 * closes the panel and resumes the guide.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 血流牌型倍数
    /// </summary>
    public class GuideXLHintPanel : UIBaseView
    {
        private Transform SelfTrans;
        private RectTransform ContentTrans;

        /// <summary>
        /// Holds the hint cards and the five line objects. Init destroys every other child before
        /// new cards are spawned here.
        /// </summary>
        private RectTransform CardContentTrans;

        /// <summary>
        /// line1 to line5 live inside CardContentTrans and are turned on by SetBackSize as more
        /// rows of six cards are needed.
        /// </summary>
        private GameObject line1;

        private GameObject line2;

        private GameObject line3;

        private GameObject line4;

        private GameObject line5;

        private ScrollRect CenterScrollRect;

        private RectTransform backTrans;

        private RectTransform maxBg;
        private Text timesText;    // 总倍数
        private Text coinText;     // 金币
        private Text winText;      // 可胡牌的总张数
        private Text maxTimesText; // 可胡牌的最大倍数

        /// <summary>
        /// Unregisters the same two handlers that OnEnable registers, so a hidden panel ignores
        /// refresh and back events.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(UIEventType.XL_RefreshHint, new EventCenter.EventNoneHandler(Refresh));
            EventCenter.Instance.Unregister(UIEventType.XL_OnClickBack, new EventCenter.EventNoneHandler(CloseView));
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            EventCenter.Instance.Register(UIEventType.XL_RefreshHint, new EventCenter.EventNoneHandler(Refresh));
            EventCenter.Instance.Register(UIEventType.XL_OnClickBack, new EventCenter.EventNoneHandler(CloseView));
        }

        private void Refresh()
        {
            Init();
        }

        /// <summary>
        /// Picks the panel layout from the group count. Up to 4 groups get a narrow single row, up
        /// to 6 a wide single row, and up to 12 two rows with line1 shown, all without scrolling.
        /// Above 12, the content grows by one row per six extra groups and scrolling is turned on.
        /// </summary>
        private void SetBackSize(int count)
        {
            if (count <= 4)
            {
                UnityExtension.SetSizeDeltaWidth(backTrans, 782f);
                UnityExtension.SetSizeDeltaHeight(backTrans, 248f);
                CardContentTrans.localPosition = Vector3.zero;
                UnityExtension.SetSizeDeltaHeight(CardContentTrans, 148f);
                UnityExtension.SetSizeDeltaWidth(CardContentTrans, 582f);
                CenterScrollRect.enabled = false;
                line1.SetActive(false);
                line2.SetActive(false);
                line3.SetActive(false);
                line4.SetActive(false);
                line5.SetActive(false);
            }
            else if (count <= 6)
            {
                UnityExtension.SetSizeDeltaWidth(backTrans, 1066f);
                UnityExtension.SetSizeDeltaHeight(backTrans, 248f);
                CardContentTrans.localPosition = Vector3.zero;
                UnityExtension.SetSizeDeltaHeight(CardContentTrans, 148f);
                UnityExtension.SetSizeDeltaWidth(CardContentTrans, 866f);
                CenterScrollRect.enabled = false;
                line1.SetActive(false);
                line2.SetActive(false);
                line3.SetActive(false);
                line4.SetActive(false);
                line5.SetActive(false);
            }
            else
            {
                UnityExtension.SetSizeDeltaWidth(backTrans, 1066f);
                UnityExtension.SetSizeDeltaHeight(backTrans, 418f);
                if (count <= 12)
                {
                    CardContentTrans.localPosition = Vector3.zero;
                    UnityExtension.SetSizeDeltaHeight(CardContentTrans, 290f);
                    UnityExtension.SetSizeDeltaWidth(CardContentTrans, 866f);
                    CenterScrollRect.enabled = false;
                    line1.SetActive(true);
                    line2.SetActive(false);
                    line3.SetActive(false);
                    line4.SetActive(false);
                    line5.SetActive(false);
                }
                else
                {
                    // Rounds the rows beyond the first 12 cards up to whole rows of six. For 15
                    // groups, 3 % 6 is not 0, so num = 0 + 1 = 1 and the height is 290 + 142 =
                    // 432. For 24 groups, 12 % 6 == 0, so num = 2.
                    bool rowsFull = (count - 12) % 6 == 0;
                    int num = (count - 12) / 6 + (rowsFull ? 0 : 1);
                    UnityExtension.SetSizeDeltaHeight(CardContentTrans, 290 + num * 142);
                    UnityExtension.SetSizeDeltaWidth(CardContentTrans, 866f);
                    // Moves the content down by half the added height, 71 per row, so the taller
                    // content starts with its top in view.
                    CardContentTrans.localPosition = new Vector3(0f, -num * 71, 0f);
                    CenterScrollRect.enabled = true;
                    line1.SetActive(true);
                    line2.SetActive(true);
                    // Each further separator appears once the count passes the next full row: 18,
                    // 24 and 30.
                    if (count > 18)
                    {
                        line3.SetActive(true);
                    }

                    if (count > 24)
                    {
                        line4.SetActive(true);
                    }

                    if (count > 30)
                    {
                        line5.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Merges entries that share both the real card value and the multiple. Their remaining
        /// counts are added, and their tiles are collected in input order. For two tiles with the
        /// same real value, multiple 8 and remaining 2 and 3, the result is one entry with
        /// remaining 5 and both tiles. Null or empty input gives an empty list, never null.
        /// </summary>
        private List<XLHintCardTypeData> GetHuInfoData(List<XLHintCardData> huInfo)
        {
            List<XLHintCardTypeData> result = new List<XLHintCardTypeData>();
            if (huInfo == null || huInfo.Count == 0)
            {
                return result;
            }

            Dictionary<string, XLHintCardTypeData> dictionary = new Dictionary<string, XLHintCardTypeData>();
            for (int i = 0; i < huInfo.Count; i++)
            {
                XLHintCardData xLHintCard = huInfo[i];
                int tile = xLHintCard.tile;
                int remaining = xLHintCard.remaining;
                long multiple = xLHintCard.multiple;
                int cardRealNum = MonoSingleton<GuideXLManager>.Instance.GetCardRealNum(xLHintCard.tile);
                string typeKey = $"{cardRealNum}_{multiple}";
                if (!dictionary.ContainsKey(typeKey))
                {
                    List<int> list = new List<int>();
                    list.Add(tile);
                    XLHintCardTypeData xLHintCardTypeData = new XLHintCardTypeData(cardRealNum, multiple, remaining, list);
                    dictionary[typeKey] = xLHintCardTypeData;
                }
                else
                {
                    XLHintCardTypeData xLHintCardTypeData2 = dictionary[typeKey];
                    xLHintCardTypeData2.remaining += remaining;
                    xLHintCardTypeData2.tiles.Add(tile);
                }
            }

            foreach (XLHintCardTypeData value in dictionary.Values)
            {
                result.Add(value);
            }

            // Orders the groups by highest multiple first. Equal multiples are ordered by
            // XLBaseOperator.CompareFunc on the real tile value.
            result.Sort((XLHintCardTypeData data1, XLHintCardTypeData data2) =>
            {
                long multiple = data1.multiple;
                long multiple2 = data2.multiple;
                if (multiple > multiple2)
                {
                    return -1;
                }

                if (multiple < multiple2)
                {
                    return 1;
                }

                return XLBaseOperator.CompareFunc(data1.realTile, data2.realTile);
            });

            return result;
        }

        /// <summary>
        /// Runs the whole refresh. Order matters: maxBg is hidden before InitFourNumber so that
        /// only a cap hit in this refresh shows it, and the old cards are removed before LoadRes
        /// spawns the new ones.
        /// </summary>
        private void Init()
        {
            List<XLHintCardData> huInfo = MonoSingleton<GuideXLManager>.Instance.huInfo;
            var pow = GetBreakMutiple();
            // The cap shown is the room's multiple limit times the break multiple. This is the
            // same cap that InitFourNumber uses.
            maxBg.Find("Text").GetComponent<Text>().text =
                string.Format("封顶{0}倍",
                    GameCommon.ConvertLongNum2DisplayStrStore(MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit *
                                                              pow));
            // Rebuilds maxBg's layout at once so its size fits the new cap text.
            LayoutRebuilder.ForceRebuildLayoutImmediate(maxBg);
            maxBg.gameObject.SetActiveEx(false);
            InitFourNumber(huInfo);
            List<XLHintCardTypeData> huInfoData = GetHuInfoData(huInfo);
            int huCount = 0;
            if (huInfoData != null)
            {
                huCount = huInfoData.Count;
            }

            SetBackSize(huCount);
            // Keeps the five line objects and removes every card. Object.Destroy only takes effect
            // at the end of the frame, so childCount and the child indices stay stable inside this
            // loop.
            for (int i = 0; i < CardContentTrans.childCount; i++)
            {
                if (CardContentTrans.GetChild(i).transform.name != "line1" &&
                    CardContentTrans.GetChild(i).transform.name != "line2" &&
                    CardContentTrans.GetChild(i).transform.name != "line3" &&
                    CardContentTrans.GetChild(i).transform.name != "line4" &&
                    CardContentTrans.GetChild(i).transform.name != "line5")
                {
                    UnityEngine.Object.Destroy(CardContentTrans.GetChild(i).gameObject);
                }
            }

            LoadRes(huCount);
            // Tweens the content to full scale over 0.2 seconds. The content's starting scale is
            // whatever it was before this call.
            ContentTrans.DOScale(Vector3.one, 0.2f);
        }

        /// <summary>
        /// Finds the child nodes by fixed paths. A missing path makes Find return null, and the
        /// following GetComponent or gameObject access then throws.
        /// </summary>
        public override void initView()
        {
            SelfTrans = base.transform;
            ContentTrans = SelfTrans.Find("content").GetComponent<RectTransform>();
            CardContentTrans = ContentTrans.Find("back/Center/Viewport/CardContent").GetComponent<RectTransform>();
            CenterScrollRect = ContentTrans.Find("back/Center").GetComponent<ScrollRect>();
            backTrans = ContentTrans.Find("back").GetComponent<RectTransform>();
            line1 = CardContentTrans.Find("line1").gameObject;
            line2 = CardContentTrans.Find("line2").gameObject;
            line3 = CardContentTrans.Find("line3").gameObject;
            line4 = CardContentTrans.Find("line4").gameObject;
            line5 = CardContentTrans.Find("line5").gameObject;
            timesText = ContentTrans.Find("back/Title/title2").GetComponent<Text>();
            coinText = ContentTrans.Find("back/Title/title5").GetComponent<Text>();
            winText = ContentTrans.Find("back/Left/text2").GetComponent<Text>();
            maxTimesText = ContentTrans.Find("back/Right/text2").GetComponent<Text>();
            maxBg = backTrans.Find("maxBg").GetComponent<RectTransform>();
            Init();
        }

        /// <summary>
        /// Uses the prefab already cached on GuideXLManager when there is one. Otherwise it loads
        /// the prefab asynchronously, stores it there for later panels, and spawns the cards in the
        /// load callback.
        /// </summary>
        private void LoadRes(int oldnum)
        {
            if (MonoSingleton<GuideXLManager>.Instance.xlHintCardPrefab != null)
            {
                StartCoroutine(InstantiateRes(oldnum, MonoSingleton<GuideXLManager>.Instance.huInfo));
                return;
            }

            MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/XLHintCardPrefab.prefab",
                typeof(GameObject), delegate(UnityEngine.Object pref)
                {
                    Debug.LogError("资源bug");
                    MonoSingleton<GuideXLManager>.Instance.xlHintCardPrefab = pref as GameObject;
                    StartCoroutine(InstantiateRes(oldnum, MonoSingleton<GuideXLManager>.Instance.huInfo));
                }, true);
        }

        /// <summary>
        /// Builds one card per group, again computed from the list passed in, and attaches a
        /// GuideXLHintCardComponent that receives that group's data.
        /// </summary>
        private IEnumerator InstantiateRes(int oldnum, List<XLHintCardData> xLHintCardDatas)
        {
            if (xLHintCardDatas == null)
            {
                yield break;
            }

            List<XLHintCardTypeData> _dealHuInfo = GetHuInfoData(xLHintCardDatas);

            GameObject prefab = MonoSingleton<GuideXLManager>.Instance.xlHintCardPrefab;
            for (int i = 0; i < _dealHuInfo.Count; i++)
            {
                UnityEngine.Object.Instantiate(prefab, CardContentTrans).AddComponent<GuideXLHintCardComponent>()
                    .SetData(_dealHuInfo[i]);
                // Yields after index 0, 16, 32 and so on. With 20 groups, frame one creates card
                // 0, frame two creates cards 1 to 16, and frame three creates cards 17 to 19.
                if (i % 16 == 0)
                {
                    yield return null;
                }
            }
        }

        // 初始化
        private void InitFourNumber(List<XLHintCardData> huInfo)
        {
            // Sums the ungrouped entries into the four summary texts. With null or empty input it
            // returns before writing, so the texts keep their previous values.
            long overall = 0; // 总倍数
            long maxTimes = 0; // 最大倍数
            int cardsCount = 0; // 牌的张数
            if (huInfo == null || huInfo.Count == 0)
            {
                return;
            }
            for (int i = 0; i < huInfo.Count; i++)
            {
                cardsCount += huInfo[i].remaining;
                //若大于封顶则取封顶
                long cap = MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit * GetBreakMutiple();
                // Each entry's multiple is limited to the cap before it is weighted by its
                // remaining count. With a cap of 64, entries (128, remaining 2) and (16, remaining
                // 3) give overall = 64*2 + 16*3 = 176 and a card count of 5.
                long multiple = huInfo[i].multiple > cap ? cap : huInfo[i].multiple;
                overall += multiple * huInfo[i].remaining;
                // The maximum is tracked on the uncapped multiples, so the check after the loop
                // can tell whether any entry went over the cap.
                maxTimes = huInfo[i].multiple > maxTimes ? huInfo[i].multiple : maxTimes;
            }

            var pow = GetBreakMutiple();
            // In the example above, the maximum of 128 is clamped to 64, and maxBg is shown to
            // mark the cap.
            if (maxTimes > MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit * pow)
            {
                maxTimes = MonoSingleton<RoomMgr>.Instance.curRoomInfo.multiplelimit * pow;
                maxBg.gameObject.SetActiveEx(true);
            }

            // The coin value is the capped total multiple times the room multiplier.
            var money = overall * MonoSingleton<RoomMgr>.Instance.curRoomInfo.roomMutil;
            timesText.text = GameCommon.ConvertLongNum2DisplayStrNew(overall).ToString();
            coinText.text = GameCommon.ConvertLongNum2DisplayStrNew(money).ToString();
            winText.text = cardsCount.ToString();
            maxTimesText.text = GameCommon.ConvertLongNum2DisplayStrNew(maxTimes).ToString();
        }

        /// <summary>
        /// Closes this window through the UI manager and then sends the event that lets the guide
        /// continue.
        /// </summary>
        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_MSGCONTINUE);
        }

        /// <summary>
        /// Returns 1 unless the guide's second mirror-history entry exists and the current room is
        /// in hundred-flowers play mode. In that case, the guide manager derives the multiple from
        /// that entry's length.
        /// </summary>
        private long GetBreakMutiple()
        {
            long pow = 1;
            if (MonoSingleton<GuideXLManager>.Instance.myMirrorHistory[1] != null &&
                MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                pow = MonoSingleton<GuideXLManager>.Instance.GetBreakMultiple(
                    MonoSingleton<GuideXLManager>.Instance.myMirrorHistory[1].Length);
            }

            return pow;
        }
    }
}
