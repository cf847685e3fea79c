/*
 * Shows the breakdown of one selected round record. It has optional rows for damage reduction and
 * formation multiplier, a card-type row with its amount, and one cloned row per combo hit.
 * initView finds the fixed rows under the scroll content, wires the two close buttons and calls
 * RefreshList. RefreshList copies the flow strings for the selected record and then fills
 * everything through ShowDetail. The record is looked up in XLManager by CurShowRecordIndex. The
 * wording, amount colour and which rows appear depend on whether flowInfo[2] is positive (own side
 * won) or not (opponent won).
 */
using System;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using DDZ.Table;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;


namespace DDZ.UI
{
    public class UIScoreRecordZhuluView:UIAniBaseView
    {
        private Button btn_close;

        private GameObject scrollListGo;
        private Transform scrollListContent;
        private Button Button_mask;
        private int registerNum = 0;
        private GameObject detailRoot;

        /// <summary>
        /// Row template under ContentRoot; ShowDetail clones it into detailRoot once per combo
        /// entry, and the template itself stays outside the list.
        /// </summary>
        private Transform detailCombo;

        private Text wujiangDesc;
        private Text zhenfaDesc;
        private Text cardTypeDesc;
        private Text cardTypeDescNum;
        /// <summary>
        /// Per-record strings: ShowDetail parses index 2 as a signed long result and shows index 3
        /// in brackets at the start of the opponent-branch lines.
        /// </summary>
        private string[] flowInfo;

        private UIScoreRecordZhuluView parentView;

        /// <summary>
        /// Set to true at the end of ShowDetail.
        /// </summary>
        private bool initDetail = false;

        /// <summary>
        /// Amount colour used for the winning-branch numbers; loseColor is used in the other
        /// branch.
        /// </summary>
        private Color32 winColor = new Color32(228,102,34,255);
        private Color32 loseColor = new Color32(96,158,41,255);

        public override void initView()
        {
            base.initView();

            Transform ContentRoot = transform.Find("ContentRoot");
            // 获取滚动列表
            scrollListGo = ContentRoot.Find("scrollList").gameObject;
            scrollListContent = scrollListGo.transform.Find("Viewport/Content");
            btn_close = ContentRoot.Find("UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            Button_mask = transform.Find("BgRoot/Image").GetComponent<Button>();
            // detailRoot sits under the scroll content, so the fixed rows and the cloned combo
            // rows scroll together.
            detailRoot = scrollListContent.Find("detailRoot").gameObject;
            detailCombo = ContentRoot.Find("detailImg");
            wujiangDesc = detailRoot.transform.Find("wujiangImg/wujiangdesc").GetComponent<Text>();
            zhenfaDesc = detailRoot.transform.Find("zhenfaImg/zhenfadesc").GetComponent<Text>();
            cardTypeDesc = detailRoot.transform.Find("cardTypeImg/cardTypedesc").GetComponent<Text>();
            cardTypeDescNum = cardTypeDesc.transform.Find("numtxt").GetComponent<Text>();
            RegisterBtnClickEvent();
            
            RefreshList();
        }

        
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        private void RefreshList()
        {
            // Must be assigned before ShowDetail, which indexes flowInfo in both branches.
            flowInfo = XLManager.Instance.CurShowRecordFlowInfo;
            scrollListGo.SetActive(XLManager.Instance.scoreRecordsLength != 0);
            ShowDetail();
        }
        

        private void RegisterBtnClickEvent()
        {
            btn_close.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    DDZUIMgr.Instance.CloseWindow<UIScoreRecordZhuluView>();
                });
            });

            Button_mask.onClick.AddListener(()=> {
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    DDZUIMgr.Instance.CloseWindow<UIScoreRecordZhuluView>();
                });
            });
        }

        public void ShowDetail()
        {
            // detail.origin is read as four strings: card-type text, optional bonus percent,
            // amount (parsed as long) and a reduction value where "0" means none. Each combo entry
            // uses the layout name key, percent, amount, reduction.
            RoundFlowDetail detail = XLManager.Instance.zhuLuFlowDataDic[XLManager.Instance.CurShowRecordIndex];

            // Positive result takes the own-side branch; zero or negative takes the opponent
            // branch. long.Parse throws if the string is not an integer.
            if (long.Parse(flowInfo[2]) > 0)
            {
                // 主家胜
                wujiangDesc.transform.parent.gameObject.SetActiveEx(false);
                if (String.IsNullOrEmpty(detail.formation))
                {
                    zhenfaDesc.transform.parent.gameObject.SetActiveEx(false);
                }
                else
                {
                    zhenfaDesc.text = string.Format("本家 阵法加倍{0}倍",detail.formation);
                    zhenfaDesc.gameObject.SetActiveEx(true);
                    zhenfaDesc.transform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                }

                if (String.IsNullOrEmpty(detail.origin[1]))
                {
                    cardTypeDesc.text = string.Format("本家 {0}",detail.origin[0]);
                }
                else
                {
                    cardTypeDesc.text = string.Format("本家 {0},灵击伤害+{1}%", detail.origin[0], detail.origin[1]);
                }
                // Row backgrounds alternate: when a formation value exists (formation row opaque),
                // the card-type row is transparent; otherwise the card-type row is opaque.
                if (String.IsNullOrEmpty(detail.formation))
                {
                    cardTypeDesc.transform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                }
                else
                {
                    cardTypeDesc.transform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                }
                
                // The amount is formatted by ConvertLongNum2DisplayStrStore; any origin[3] other
                // than "0" adds a note that the opponent had damage reduction.
                string cardNum = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(detail.origin[2]));
                if (detail.origin[3] == "0")
                {
                    cardTypeDescNum.text = cardNum;
                }
                else
                {
                    cardTypeDescNum.text = string.Format("{0}(对手有减伤)",cardNum);
                }
                cardTypeDescNum.color = winColor;
                // Each combo entry gets a fresh clone appended to detailRoot; combo[i][0] is a key
                // into ZhuLuWuJiangNameStringDic for the displayed name.
                for (int i = 0; i < detail.combo.Count; i++)
                {
                    Transform tCell = Instantiate(detailCombo, detailRoot.transform);
                    
                    Text tText = tCell.transform.Find("detaildesc").GetComponent<Text>();
                    Text tNum = tText.transform.Find("numtxt").GetComponent<Text>();
                    string alias = XLManager.Instance.ZhuLuWuJiangNameStringDic[detail.combo[i][0]];
                    tText.text = string.Format("本家 摸到{0}连击一次,伤害{1}%", alias, detail.combo[i][1]);
                    string num = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(detail.combo[i][2]));
                    if (detail.combo[i][3] == "0")
                    {
                        tNum.text = num;
                    }
                    else
                    {
                        tNum.text = string.Format("{0}(对手有减伤)",num);
                    }

                    // The stripe continues from the card-type row. If that row is transparent,
                    // combo 0 is opaque, combo 1 transparent and so on; if it is opaque, combo 0
                    // is transparent and combo 1 opaque.
                    if (cardTypeDesc.transform.parent.GetComponent<Image>().color.a == 0)
                    {
                        // dif row color
                        if (i % 2 == 0)
                        {
                            tCell.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                        }
                        else
                        {
                            tCell.transform.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                        }
                    }
                    else
                    {
                        if (i % 2 == 1)
                        {
                            tCell.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                        }
                        else
                        {
                            tCell.transform.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                        }
                    }
                    tNum.color = winColor;
                    tCell.gameObject.SetActiveEx(true);
                }
            }
            else
            {
                // 对方胜
                if (detail.defence != null && detail.defence.Count > 1)
                {
                    string wujiang = GetWuJiangString(detail.defence);
                    wujiangDesc.text = string.Format("摸到{0},总减伤{1}%",wujiang,detail.defence[detail.defence.Count -1]);
                    wujiangDesc.transform.parent.gameObject.SetActiveEx(true);
                    wujiangDesc.transform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                }
                else
                {
                    wujiangDesc.transform.parent.gameObject.SetActiveEx(false);
                }

                if (String.IsNullOrEmpty(detail.formation))
                {
                    zhenfaDesc.transform.parent.gameObject.SetActiveEx(false);
                }
                else
                {
                    // In the opponent branch, flowInfo[3] fills the bracketed prefix, and the
                    // parent row is activated here rather than only the text.
                    zhenfaDesc.text = string.Format("[{1}] 阵法加倍{0}倍",detail.formation,flowInfo[3]);
                    zhenfaDesc.transform.parent.gameObject.SetActiveEx(true);
                    // When the reduction row shows (opaque), the formation row turns transparent
                    // to keep the alternation; otherwise the formation row is the first opaque
                    // row.
                    if (wujiangDesc.gameObject.activeSelf)
                    {
                        zhenfaDesc.transform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                    }
                    else
                    {
                        zhenfaDesc.transform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                    }
                }

                if (String.IsNullOrEmpty(detail.origin[1]))
                {
                    cardTypeDesc.text = string.Format("[{0}] {1}",flowInfo[3],detail.origin[0]);
                }
                else
                {
                    cardTypeDesc.text = string.Format("[{0}] {1},灵击伤害+{2}%",  flowInfo[3],detail.origin[0], detail.origin[1]);
                }
                // The card-type row is opaque only when the formation text is active and its row
                // is transparent; otherwise it is transparent.
                if (zhenfaDesc.gameObject.activeSelf && zhenfaDesc.transform.parent.GetComponent<Image>().color.a == 0)
                {
                    cardTypeDesc.transform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                }
                else
                {
                    cardTypeDesc.transform.parent.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                }
                string cardNum = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(detail.origin[2]));
                if (detail.origin[3] == "0")
                {
                    cardTypeDescNum.text = cardNum;
                }
                else
                {
                    // Unlike the own-side branch, the reduction value itself is shown as a total
                    // percent.
                    cardTypeDescNum.text = string.Format("{0}(总减伤{1}%)", cardNum, detail.origin[3]);
                }
                cardTypeDescNum.color = loseColor;
                for (int i = 0; i < detail.combo.Count; i++)
                {
                    Transform tCell = Instantiate(detailCombo, detailRoot.transform);
                    
                    Text tText = tCell.transform.Find("detaildesc").GetComponent<Text>();
                    Text tNum = tText.transform.Find("numtxt").GetComponent<Text>();
                    string alias = XLManager.Instance.ZhuLuWuJiangNameStringDic[detail.combo[i][0]];
                    tText.text = string.Format("[{2}] 摸到{0}连击一次,伤害{1}%", alias, detail.combo[i][1],flowInfo[3]);
                    string num = GameCommon.ConvertLongNum2DisplayStrStore(long.Parse(detail.combo[i][2]));
                    if (detail.combo[i][3] == "0")
                    {
                        tNum.text = num;
                    }
                    else
                    {
                        tNum.text = string.Format("{0}(总减伤{1}%)", num, detail.combo[i][3]);
                    }

                    // Same striping rule as in the own-side branch, keyed to the card-type row's
                    // alpha.
                    if (cardTypeDesc.transform.parent.GetComponent<Image>().color.a == 0)
                    {
                        // dif row color
                        if (i % 2 == 0)
                        {
                            tCell.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                        }
                        else
                        {
                            tCell.transform.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                        }
                    }
                    else
                    {
                        if (i % 2 == 1)
                        {
                            tCell.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                        }
                        else
                        {
                            tCell.transform.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                        }
                    }
                    tNum.color = loseColor;
                    tCell.gameObject.SetActiveEx(true);
                }    
            }

            // The layout is rebuilt immediately, so the newly cloned rows are sized and positioned
            // in this frame rather than on the next layout pass.
            initDetail = true;
            detailRoot.SetActiveEx(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(detailRoot.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Counts every element except the last (the total percent), then joins display names with
        /// "、", adding "x" and the count for repeats. For ["k1","k2","k1","30"], the result is the
        /// k1 name with x2, then "、" and the k2 name. The order follows Dictionary enumeration.
        /// </summary>
        private string GetWuJiangString(List<string> strs)
        {
            string str = "";
            Dictionary<string,int> keyValuePairs = new Dictionary<string, int>();
            for (int i = 0; i < strs.Count -1; i++)
            {
                if (keyValuePairs.ContainsKey(strs[i]))
                {
                    keyValuePairs[strs[i]]++;
                }
                else
                {
                    keyValuePairs.Add(strs[i],1);
                }
            }

            foreach (var kv in keyValuePairs)
            {
                if (kv.Value > 1)
                {
                    str+=string.Format("{0}x{1}、",XLManager.Instance.ZhuLuWuJiangNameStringDic[kv.Key],kv.Value);
                }
                else
                {
                    str += XLManager.Instance.ZhuLuWuJiangNameStringDic[kv.Key] + "、";
                }
            }

            // Drops the trailing "、". With no names, str would be empty and Substring would throw;
            // the caller's Count > 1 check prevents that.
            str = str.Substring(0, str.Length - 1);

            return str;
        }
    }
}
