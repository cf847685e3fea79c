/*
 * Shows a popup of the high-multiplier combinations the currently selected card can form, or a
 * wildcard tip for cards 52 and 53. While the panel is enabled it listens on EventCenter:
 * XL_RefreshCardHint rebuilds and opens the popup, and the close, back and hu-tip events hide it.
 * Refresh reads selectCardNum from XLManager and picks the rule table by the room's play mode. In
 * duobao mode it also recomputes the multipliers. It then clones the hidden Item template into the
 * scroll content once for each non-skipped entry, with a background chosen by multiplier band.
 */
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class XLTipCardHintPanel : MonoBehaviour
    {
        private RectTransform _backTrans;
        private Text _text_title;
        private Text _text_wang_tip;
        private Transform _card_type;
        private Transform _tipItem;
        private Transform _scrollViewContent;

        protected void Awake()
        {
            // The back panel starts hidden, and only Refresh shows it. UIViewResize is added only
            // when curTableIndex is 0.
            _backTrans = transform.Find("back").GetComponent<RectTransform>();
            if (MonoSingleton<XLManager>.Instance.curTableIndex == 0)
            {
                gameObject.AddComponent<UIViewResize>();
            }
            _text_title = transform.Find("back/title1").GetComponent<Text>();
            _text_wang_tip = transform.Find("back/text_wang_tip").GetComponent<Text>();
            _card_type = transform.Find("back/cardType");
            _tipItem = transform.Find("back/cardType/Item");
            _scrollViewContent = transform.Find("back/cardType/ScrollView/Viewport/Content");
            _backTrans.gameObject.SetActive(false);
        }

        protected void OnEnable()
        {
            // Registration follows the enable state, so a disabled panel ignores refresh and close
            // events. OnDisable removes equivalent delegates, which match by target and method.
            EventCenter.Instance.Register(UIEventType.XL_RefreshCardHint, new EventCenter.EventNoneHandler(Refresh));
            EventCenter.Instance.Register(UIEventType.XL_CloseCardHint, new EventCenter.EventNoneHandler(CloseView));
            EventCenter.Instance.Register(UIEventType.XL_OnClickBack, new EventCenter.EventNoneHandler(CloseView));
            EventCenter.Instance.Register(UIEventType.SS_ShowHuTip, new EventCenter.EventIntHandler(CloseViewByShowHuTip));
        }

        protected void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.XL_RefreshCardHint, new EventCenter.EventNoneHandler(Refresh));
            EventCenter.Instance.Unregister(UIEventType.XL_CloseCardHint, new EventCenter.EventNoneHandler(CloseView));
            EventCenter.Instance.Unregister(UIEventType.XL_OnClickBack, new EventCenter.EventNoneHandler(CloseView));
            EventCenter.Instance.Unregister(UIEventType.SS_ShowHuTip, new EventCenter.EventIntHandler(CloseViewByShowHuTip));
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount stays fixed while the loop
        /// runs and every old row goes. The Item template sits outside Content and is not touched.
        /// </summary>
        private void cleanItem()
        {
            for (var i = 0; i < _scrollViewContent.childCount; i++)
            {
                Destroy(_scrollViewContent.GetChild(i).gameObject);
            }
        }

        private void Refresh()
        {
            var selectCard = MonoSingleton<XLManager>.Instance.selectCardNum;
            GameCommon.ColorDebug("fenrovia say selectCard:" + selectCard, Color.green);
            cleanItem();
            // Cards 52 and 53 get the wildcard title and tip text instead of a combination list.
            if (selectCard == 52 || selectCard == 53)
            {
                _text_title.text = "万能牌";
                _text_wang_tip.gameObject.SetActive(true);
                _card_type.gameObject.SetActive(false);
            }
            else
            {
                _text_wang_tip.gameObject.SetActive(false);
                _card_type.gameObject.SetActive(true);
                // 默认从0开始
                string index = string.Format("{0}", selectCard + 1);
                // Cards are indexed from 0, so the label is the index plus one, with 0, 10, 11 and
                // 12 shown as A, J, Q and K; selectCard 4 shows 5.
                if (selectCard == 10)
                {
                    index = "J";
                }
                else if (selectCard == 11)
                {
                    index = "Q";
                }
                else if (selectCard == 12)
                {
                    index = "K";
                }
                else if (selectCard == 0)
                {
                    index = "A";
                }

                _text_title.text = "牌" + index + " 可组高倍牌型";
                Dictionary<int, List<XLRationTypeItem>> _xlSpecialConfig = MonoSingleton<XLPlayRuleMgr>.Instance.xlSpecialConfig;
                // Mirror and hundred-flowers rooms use their own tables, and any other room uses
                // xlSpecialConfig. The indexer below throws if the chosen table has no entry for
                // selectCard.
                if (RoomMgr.Instance.isMirrorPlayMode(RoomMgr.Instance.curRoomId))
                {
                    _xlSpecialConfig = MonoSingleton<XLPlayRuleMgr>.Instance.xlMirrorConfig;
                } else if (RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId))
                {
                    _xlSpecialConfig =
                        MonoSingleton<XLPlayRuleMgr>.Instance
                            .bhMirrorConfig;
                }
                var xlRationTypeItems = _xlSpecialConfig[selectCard];
                
                // Each entry's duobao_ratio is total_ratio doubled once for each element of
                // item.type found in duobaoCardNums. Total_ratio 100 with two such elements gives
                // 400. Only the selected card's list is recomputed here.
                if (MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode)
                {
                    for (int i = 0; i < xlRationTypeItems.Count; i++)
                    {
                        var item = xlRationTypeItems[i];
                        //获取当前牌型中出现的全局夺宝牌的数量 每有一张多出一倍
                        var duobaoNum = item.type.FindAll(t => MonoSingleton<XLManager>.Instance.duobaoCardNums.IndexOf(t)>=0).Count;
                        item.duobao_ratio = item.total_ratio * (int)Math.Pow(2, duobaoNum);
                    }

                    // Every list in the table is sorted by duobao_ratio, highest first, so the
                    // selected list is shown in descending multiplier order.
                    foreach (var _value in _xlSpecialConfig.Values)
                    {
                        //倍数排序
                        _value.Sort((a, b) => { return b.duobao_ratio - a.duobao_ratio; });
                    }
                }

                for (var i = 0; i < xlRationTypeItems.Count; i++)
                {
                    var item = xlRationTypeItems[i];
                    // Entries with skip equal to 1 get no row.
                    if (item.skip == 1)
                    {
                        continue;
                    }
                    // Each row is a clone of the Item template. All four backgrounds are hidden
                    // first so that each clone ends up showing exactly one.
                    Transform _transItem = Instantiate(_tipItem, _scrollViewContent);
                    _transItem.gameObject.SetActive(true);
                    Text name = _transItem.Find("text_name").GetComponent<Text>();
                    Text type = _transItem.Find("text_type").GetComponent<Text>();
                    Text multiple = _transItem.Find("text_multiple").GetComponent<Text>();
                    Transform img_mul_bg1 = _transItem.Find("img_mul_bg1");
                    Transform img_mul_bg2 = _transItem.Find("img_mul_bg2");
                    Transform img_mul_bg3 = _transItem.Find("img_mul_bg3");
                    Transform img_mul_bg4 = _transItem.Find("img_mul_bg4");
                    img_mul_bg1.gameObject.SetActive(false);
                    img_mul_bg2.gameObject.SetActive(false);
                    img_mul_bg3.gameObject.SetActive(false);
                    img_mul_bg4.gameObject.SetActive(false);
                    name.text = item.name;
                    type.text = item.desc == "KKKKWWWW" ? "KKKK王王王王" : item.desc;
                    // In duobao mode both the label and the background band use duobao_ratio
                    // instead of total_ratio.
                    var _ratio = item.total_ratio;
                    if (MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode)
                    {
                        _ratio = item.duobao_ratio;
                    }

                    string ratio_str = GameCommon.ConvertLongNum2DisplayStrNew(_ratio);
                    multiple.text = ratio_str + "倍";
                    
                    var ratio = item.total_ratio;
                    if (MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode)
                    {
                        ratio = item.duobao_ratio;
                    }
                    // Below 500 uses bg1, 500 to 3999 uses bg2, 4000 to 1439999 uses bg3, and
                    // 1440000 or more uses bg4; a ratio of 4000 picks bg3.
                    if (ratio < 500)
                    {
                        img_mul_bg1.gameObject.SetActive(true);
                    }
                    else if (ratio >= 500 && ratio < 4000)
                    {
                        img_mul_bg2.gameObject.SetActive(true);
                    }
                    else if (ratio >= 4000 && ratio < 1440000)
                    {
                        img_mul_bg3.gameObject.SetActive(true);
                    }
                    else
                    {
                        img_mul_bg4.gameObject.SetActive(true);
                    }
                }
            }

            // Runs for both branches, after the content has been rebuilt.
            _backTrans.gameObject.SetActive(true);
        }

        private void CloseView()
        {
            _backTrans.gameObject.SetActive(false);
        }

        /// <summary>
        /// The seat id is ignored, so any hu tip closes the panel.
        /// </summary>
        private void CloseViewByShowHuTip(int seatId)
        {
            CloseView();
        }
    }
}
