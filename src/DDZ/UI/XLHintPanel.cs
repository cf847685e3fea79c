/*
 * Shows a panel of the tiles currently listed in XLManager.huInfo, with four summary numbers and
 * one card entry per group of real tile and multiple. initView caches the transforms and calls
 * Init. The refresh event runs Init again, and the close event closes the window; both are
 * registered only while the panel is enabled. Init fills the cap label and the summary, groups and
 * sorts the data, and sizes the background for the group count. It then destroys the old entries
 * and calls LoadRes. LoadRes gets the card prefab, loading it once and storing it on XLManager,
 * and starts a coroutine that builds the entries a few per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class XLHintPanel : UIBaseView
    {
        private Transform SelfTrans;
        private RectTransform ContentTrans;
        private RectTransform CardContentTrans;
        private GameObject line1;
        private GameObject line2;
        private GameObject line3;
        private GameObject line4;
        private GameObject line5;
        private ScrollRect CenterScrollRect;

        private RectTransform backTrans;
        private RectTransform maxBg;

        private Text timesText;
        private Text coinText;
        private Text winText;
        private Text maxTimesText;
        /// <summary>
        /// Holds the running InstantiateRes coroutine, so a new refresh can stop it before starting
        /// another.
        /// </summary>
        private Coroutine instantiateRoutine;

        /// <summary>
        /// Unregisters the handlers registered in OnEnable, so a disabled panel ignores refresh and
        /// close events.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(EventDefine.DDZXL_XL_HINT_REFRESH, Refresh);
            EventCenter.Instance.Unregister(EventDefine.DDZXL_CLOSE_XL_HINT_PANEL, CloseView);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            EventCenter.Instance.Register(EventDefine.DDZXL_XL_HINT_REFRESH, Refresh);
            EventCenter.Instance.Register(EventDefine.DDZXL_CLOSE_XL_HINT_PANEL, CloseView);
        }

        private void Refresh()
        {
            Init();
        }

        /// <summary>
        /// Sizes the background and card area from the number of grouped entries. Up to 4 entries
        /// use a narrow single row, up to 6 a wide single row, and up to 12 two rows with line1
        /// shown. Beyond 12 entries the area grows and scrolling is enabled.
        /// </summary>
        private void SetBackSize(int count)
        {
            if (count <= 4)
            {
                backTrans.SetSizeDeltaWidth(782);
                backTrans.SetSizeDeltaHeight(248);
                CardContentTrans.localPosition = Vector3.zero;
                CardContentTrans.SetSizeDeltaHeight(148);
                CardContentTrans.SetSizeDeltaWidth(582);
                CenterScrollRect.enabled = false;
                line1.SetActive(false);
                line2.SetActive(false);
                line3.SetActive(false);
                line4.SetActive(false);
                line5.SetActive(false);
                return;
            }

            if (count <= 6)
            {
                backTrans.SetSizeDeltaWidth(1066);
                backTrans.SetSizeDeltaHeight(248);
                CardContentTrans.localPosition = Vector3.zero;
                CardContentTrans.SetSizeDeltaHeight(148);
                CardContentTrans.SetSizeDeltaWidth(866);
                CenterScrollRect.enabled = false;
                line1.SetActive(false);
                line2.SetActive(false);
                line3.SetActive(false);
                line4.SetActive(false);
                line5.SetActive(false);
                return;
            }

            backTrans.SetSizeDeltaWidth(1066);
            backTrans.SetSizeDeltaHeight(418);
            if (count <= 12)
            {
                CardContentTrans.localPosition = Vector3.zero;
                CardContentTrans.SetSizeDeltaHeight(290);
                CardContentTrans.SetSizeDeltaWidth(866);
                CenterScrollRect.enabled = false;
                line1.SetActive(true);
                line2.SetActive(false);
                line3.SetActive(false);
                line4.SetActive(false);
                line5.SetActive(false);
                return;
            }

            // Extra rows past 12 entries are rounded up, 6 per row. For 14 entries, (14 - 12) % 6
            // = 2, so row = 0 + 1 = 1. The height becomes 290 + 142 = 432, and the content moves
            // down 71, half the added height. For 18 entries the remainder is 0, so row is still
            // 1.
            bool b = (count - 12) % 6 == 0;
            var row = (count - 12) / 6 + (b ? 0 : 1); //超出的行数
            CardContentTrans.SetSizeDeltaHeight(290 + row * 142);
            CardContentTrans.SetSizeDeltaWidth(866);
            CardContentTrans.localPosition = new Vector3(0, -row * 71, 0);
            CenterScrollRect.enabled = true;
            line1.SetActive(true);
            line2.SetActive(true);
            // Each further separator appears once the count passes the next multiple of 6: line3
            // after 18, line4 after 24 and line5 after 30.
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

        /// <summary>
        /// Merges entries that share the same real tile (from XLManager.GetCardRealNum) and the
        /// same multiple. Null or empty input returns an empty list, not null.
        /// </summary>
        private List<XLHintCardTypeData> GetHuInfoData(List<XLHintCardData> huInfo)
        {
            List<XLHintCardTypeData> _dealHuInfo = new List<XLHintCardTypeData>();
            if (huInfo == null || huInfo.Count == 0)
                return _dealHuInfo;

            Dictionary<string, XLHintCardTypeData> dictionary = new Dictionary<string, XLHintCardTypeData>();
            for (int i = 0; i < huInfo.Count; i++)
            {
                var one = huInfo[i];
                var tile = one.tile;
                var remaining = one.remaining;
                var multiple = one.multiple;
                var realTile = XLManager.Instance.GetCardRealNum(one.tile);
                // The key joins real tile and multiple, so the same real tile at two different
                // multiples stays in two groups.
                var key = string.Format("{0}_{1}", realTile, multiple);

                if (!dictionary.ContainsKey(key))
                {
                    var tiles = new List<int>();
                    tiles.Add(tile);
                    var single = new XLHintCardTypeData(realTile, multiple, remaining, tiles);
                    dictionary[key] = single;
                }
                else
                {
                    // A repeat key adds its remaining count and its raw tile to the existing
                    // group. For example, two raw tiles with the same real tile and multiple 8,
                    // with 2 and 1 remaining, become one group with remaining 3 and both raw
                    // tiles.
                    var single = dictionary[key];
                    single.remaining = single.remaining + remaining;
                    single.tiles.Add(tile);
                }
            }

            foreach (var single in dictionary.Values)
            {
                _dealHuInfo.Add(single);
            }

            // Orders groups by multiple, highest first. Equal multiples fall back to
            // XLBaseOperator.CompareFunc on the real tiles.
            _dealHuInfo.Sort(delegate(XLHintCardTypeData data1, XLHintCardTypeData data2)
            {
                var m1 = data1.multiple;
                var m2 = data2.multiple;
                if (m1 > m2)
                {
                    return -1;
                }
                else if (m1 < m2)
                {
                    return 1;
                }

                return XLBaseOperator.CompareFunc(data1.realTile, data2.realTile);
            });
            return _dealHuInfo;
        }

        private void Init()
        {
            var huInfo = XLManager.Instance.huInfo;
            long breakMutiple = GetBreakMutiple();
            // Writes the cap, multiplelimit times the break factor, into maxBg. The layout is
            // rebuilt at once so the background fits the new text. maxBg is then hidden, and
            // InitFourNumber shows it again only when the largest multiple exceeds the cap, so
            // this order matters.
            maxBg.Find("Text").GetComponent<Text>().text =
                string.Format("封顶{0}倍",
                    GameCommon.ConvertLongNum2DisplayStrStore(RoomMgr.Instance.curRoomInfo.multiplelimit* breakMutiple));
            LayoutRebuilder.ForceRebuildLayoutImmediate(maxBg);
            maxBg.gameObject.SetActiveEx(false);
            InitFourNumber(huInfo);
            var _dealHuInfo = GetHuInfoData(huInfo);


            int count = 0;
            if (_dealHuInfo != null)
            {
                count = _dealHuInfo.Count;
            }

            // The background is sized for the grouped count before the new entries are made.
            SetBackSize(count);
            // Every child of the card area except the five separator lines is an entry from an
            // earlier fill, so it is destroyed. Destroy takes effect at the end of the frame, so
            // indexing by childCount stays valid during the loop.
            for (int i = 0; i < CardContentTrans.childCount; i++)
            {
                if (CardContentTrans.GetChild(i).name != "line1" && CardContentTrans.GetChild(i).name != "line2" &&
                    CardContentTrans.GetChild(i).name != "line3" &&
                    CardContentTrans.GetChild(i).name != "line4" && CardContentTrans.GetChild(i).name != "line5")
                {
                    UnityEngine.Object.Destroy(CardContentTrans.GetChild(i).gameObject);
                }
            }
            LoadRes(count);
            // Scales the content to full size over 0.2 seconds with a DOTween tween.
            ContentTrans.DOScale(Vector3.one, 0.2f);
        }

        public override void initView()
        {
            SelfTrans = transform;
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
        /// Stops any running fill first, so two refreshes in a row do not both append entries. If
        /// the prefab is already on XLManager, the fill starts at once. Otherwise the prefab is
        /// loaded, stored on XLManager for later calls, and the fill starts in the load callback.
        /// </summary>
        private void LoadRes(int oldnum)
        {
            if (instantiateRoutine != null)
            {
                StopCoroutine(instantiateRoutine);
                instantiateRoutine = null;
            }

            if (XLManager.Instance.xlHintCardPrefab != null)
            {
                instantiateRoutine = StartCoroutine(InstantiateRes(oldnum, XLManager.Instance.huInfo));
                return;
            }

            MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/XLHintCardPrefab.prefab",
                typeof(GameObject),
                pref =>
                {
                    Debug.LogError("资源bug");
                    XLManager.Instance.xlHintCardPrefab = pref as GameObject;
                    if (instantiateRoutine != null)
                    {
                        StopCoroutine(instantiateRoutine);
                    }
                    instantiateRoutine = StartCoroutine(InstantiateRes(oldnum, XLManager.Instance.huInfo));
                }, true, false);
        }

        /// <summary>
        /// Regroups the given data with GetHuInfoData, then adds one prefab instance with an
        /// XLHintCardComponent per group. With null data nothing is built.
        /// </summary>
        private IEnumerator InstantiateRes(int oldnum, List<XLHintCardData> xLHintCardDatas)
        {
            if (xLHintCardDatas == null)
            {
                yield break;
            }

            List<XLHintCardTypeData> _dealHuInfo = GetHuInfoData(xLHintCardDatas);
            GameObject prefab = XLManager.Instance.xlHintCardPrefab;
            for (int i = 0; i < _dealHuInfo.Count; i++)
            {
                var obj = UnityEngine.Object.Instantiate(prefab, CardContentTrans);
                obj.AddComponent<XLHintCardComponent>().SetData(_dealHuInfo[i]);

                // Yields after i = 0, 16, 32 and so on. The first frame builds one entry, and each
                // later frame builds 16, which spreads a long list over several frames.
                if (i % 16 == 0)
                {
                    yield return null;
                }
            }
        }
    

        /// <summary>
        /// 初始化四个数字
        /// </summary>
        private void InitFourNumber(List<XLHintCardData> huInfo)
        {
            // With null or empty data the method returns before writing, so all four texts and
            // maxBg keep what they showed before.
            long allMulSum = 0;
            long winmaxMultiple = 0;
            int allRemainingSum = 0;
            if (huInfo == null || huInfo.Count == 0)
            {
                return;
            }

            long breakMutiple = GetBreakMutiple();
            for (int i = 0; i < huInfo.Count; i++)
            {
                allRemainingSum += huInfo[i].remaining;
                // The sum caps each multiple at multiplelimit times breakMutiple, the same cap as
                // the top value below.
                long mul = huInfo[i].multiple;
                if (mul > RoomMgr.Instance.curRoomInfo.multiplelimit * breakMutiple)
                {
                    mul = RoomMgr.Instance.curRoomInfo.multiplelimit * breakMutiple;
                }

                // Example: multiples 50 and 200 with a cap of 100 and 3 and 2 cards remaining
                // give 50*3 + 100*2 = 350.
                allMulSum += mul * huInfo[i].remaining; //剩余总倍数
                // The largest multiple is taken before any cap. It is clamped afterwards, and
                // maxBg is shown only when that raw maximum is over the cap.
                winmaxMultiple = huInfo[i].multiple > winmaxMultiple ? huInfo[i].multiple : winmaxMultiple; //最大倍数
            }

            if (winmaxMultiple > RoomMgr.Instance.curRoomInfo.multiplelimit* breakMutiple)
            {
                winmaxMultiple = RoomMgr.Instance.curRoomInfo.multiplelimit* breakMutiple;
                maxBg.gameObject.SetActiveEx(true);
            }

            // The expected total is the capped multiple sum times the room's roomMutil. For
            // example, 350 with a roomMutil of 10 gives 3500.
            long winallExceptedNum = allMulSum * RoomMgr.Instance.curRoomInfo.roomMutil; //可得总分
            timesText.text = (GameCommon.ConvertLongNum2DisplayStrNew(allMulSum)).ToString();
            coinText.text = (GameCommon.ConvertLongNum2DisplayStrNew(winallExceptedNum)).ToString();
            winText.text = allRemainingSum.ToString();
            maxTimesText.text = GameCommon.ConvertLongNum2DisplayStrNew(winmaxMultiple);
        }

        private void CloseView()
        {
            DDZUIMgr.Instance.CloseWindow<XLHintPanel>();
        }

        /// <summary>
        /// Returns 1 unless mirror history slot 1 is set and the room is in the hundred-flowers
        /// mode. In that case it returns XLManager.GetBreakMultiple for the length of that history
        /// entry. Both the cap label and the summary numbers multiply multiplelimit by this value.
        /// </summary>
        private long GetBreakMutiple()
        {
            long breakMutiple = 1;
            if (XLManager.Instance.myMirrorHistory[1] != null && RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId))
            {
                breakMutiple = XLManager.Instance.GetBreakMultiple(XLManager.Instance.myMirrorHistory[1].Length);
            }
            return breakMutiple;
        }
    }
}
