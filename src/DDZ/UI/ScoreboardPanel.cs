/*
 * Shows up to three score-bonus items on a panel and lets the player switch which one is active.
 * Awake wires the root backdrop and the three item buttons, caches each slot's views from the
 * child paths item1 to item3 under tips/bg, then hides the panel. Each time the panel is enabled
 * it subscribes to the plugin-info update event and rebuilds the slots with UpdateItemInfo, which
 * reads its data from a manager chosen by the current quick-start play mode. Clicking a different
 * slot sends a change request through the tournament manager. The slots redraw only when
 * UpdateItemInfo runs again, and disabling the panel unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 积分榜加成道具界面
    /// </summary>
    public class ScoreboardPanel : MonoBehaviour
    {
        private Transform _panel;
        private Button _extraBtn;
        private Button itemBtn1;
        private Button itemBtn2;
        private Button itemBtn3;

        private List<GameObject> itemBgs;
        private List<GameObject> itemBgShades;
        private List<GameObject> itemIcons;
        private List<GameObject> itemIconShades;
        private List<GameObject> itemChooseImgs;

        private List<Image> itemScoreImgs;
        private List<Text> itemScoreTxts;

        private List<Transform> itemCountBgs;

        /// <summary>
        /// Channels are written as 0–255 bytes and divided by 255 into Unity's 0–1 range, e.g.
        /// 78/255 ≈ 0.306 for red. The _n pair styles unselected slots and the _c pair styles the
        /// selected one.
        /// </summary>
        private Color color_txt_n = new Color(78,108,151,255)/255;   // 4E | 6C | 97 | FF 
        private Color color_txt_c = new Color(255,255,248,255) / 255;   // FF | FF | F8 | FF 
        private Color color_bg_n = new Color(221,231 , 255,255) / 255;   // DD | E7 | FF | FF 
        private Color color_bg_c = new Color(86,202,107,255) / 255;   // 56 | CA | 6B | FF 

        private int selectIndex;    //当前选中了哪个按钮  -1表示都没有选中
        /// <summary>
        /// Latest items from the table plugin info, indexed by slot 0–2. ClickItemBtn reads counts
        /// and ids from it, so it holds data only after UpdateItemInfo has run.
        /// </summary>
        List<ScoreAdditionItem> scoreAdditionItems;
        private TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            _panel = transform;
            _extraBtn = transform.GetComponent<Button>();
            // Clicking the panel root itself hides the panel.
            _extraBtn.onClick.AddListener(() =>
            {
                ShowScoreboardPanel(false);
            });

            // Each button captures a fixed slot index, so the order of item1 to item3 in the
            // hierarchy must match the order of the data list.
            itemBtn1 = transform.Find("tips/bg/item1").GetComponent<Button>();
            itemBtn1.onClick.AddListener(() =>
            {
                ClickItemBtn(0);
            });

            itemBtn2 = transform.Find("tips/bg/item2").GetComponent<Button>();
            itemBtn2.onClick.AddListener(() =>
            {
                ClickItemBtn(1);
            });

            itemBtn3 = transform.Find("tips/bg/item3").GetComponent<Button>();
            itemBtn3.onClick.AddListener(() =>
            {
                ClickItemBtn(2);
            });

            //道具-有local三元素，的背景
            itemBgs = new List<GameObject>();
            // Every list below is filled in slot order 0–2, and UpdateItemInfo indexes them in
            // parallel with scoreAdditionItems.
            for (int i = 0; i < 3; i++)
            {
                itemBgs.Add(transform.Find(string.Format("tips/bg/item{0}/picbg", i + 1)).gameObject);
            }

            //道具-无local三元素，的背景
            itemBgShades = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                itemBgShades.Add(transform.Find(string.Format("tips/bg/item{0}/picbg_shade", i + 1)).gameObject);
            }

            //道具-有local三元素，的icon图片
            itemIcons = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                itemIcons.Add(transform.Find(string.Format("tips/bg/item{0}/icon", i + 1)).gameObject);
            }

            //道具-无local三元素，的icon图片
            itemIconShades = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                itemIconShades.Add(transform.Find(string.Format("tips/bg/item{0}/icon_shade", i + 1)).gameObject);
            }

            //道具-选中的icon图片
            itemChooseImgs = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                itemChooseImgs.Add(transform.Find(string.Format("tips/bg/item{0}/img_choose", i + 1)).gameObject);
            }

            //积分加成的积分图片-标签
            itemScoreImgs = new List<Image>();
            for (int i = 0; i < 3; i++)
            {
                itemScoreImgs.Add(transform.Find(string.Format("tips/bg/item{0}/scoreBg", i + 1)).GetComponent<Image>());
            }

            //积分加成的积分文本
            itemScoreTxts = new List<Text>();
            for (int i = 0; i < 3; i++)
            {
                itemScoreTxts.Add(transform.Find(string.Format("tips/bg/item{0}/scoreBg/txt_score", i + 1)).GetComponent<Text>());
            }

            //数量bg
            itemCountBgs = new List<Transform>();
            for (int i = 0; i < 3; i++)
            {
                itemCountBgs.Add(transform.Find(string.Format("tips/bg/item{0}/countBg", i + 1)));
            }

            //play初始隐藏积分榜加成道具界面
            gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            // The subscription lives only while the panel is enabled and is paired with the
            // unregister in OnDisable, so a hidden panel ignores updates.
            EventCenter.Instance.Register(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO, UpdateItemInfo);
            // Reset before refreshing, so the highlighted slot comes only from the items' active
            // flags.
            selectIndex = -1;//积分加成选中的项
            UpdateItemInfo();
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO, UpdateItemInfo);
        }
        /// <summary>
        /// 更新积分道具
        /// </summary>
        public void UpdateItemInfo()
        {
            //获取奖项加成信息
            if ( QuickStartLogicCtrl.Instance.quickStartPlayMode == "tiandi_laizi")
            {
                // "tiandi_laizi", "erdou" and "match" each read their own manager. Every other
                // mode falls back to JingdianManager.
                tableGetScoreboardTablePluginInfo = MonoSingleton<TiandilaiziManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else if (QuickStartLogicCtrl.Instance.quickStartPlayMode == "erdou")
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<ErDouManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else if(QuickStartLogicCtrl.Instance.quickStartPlayMode == "match")
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<MatchTableManager>.Instance.tableGetScoreboardTablePluginInfo;
            }
            else
            {
                tableGetScoreboardTablePluginInfo = MonoSingleton<JingdianManager>.Instance.tableGetScoreboardTablePluginInfo;
            }

            TableScoreAddition scoreAddition = tableGetScoreboardTablePluginInfo.scoreAddition;

            scoreAdditionItems = scoreAddition.scoreAdditionItems;

            // Expects at least three entries in the list. A null entry leaves that slot's views as
            // they were.
            for (int i = 0; i < 3; i++)
            {
                if (scoreAdditionItems[i] != null)
                {
                    //判定是否选中
                    if (scoreAdditionItems[i].active)
                    {
                        // selectIndex is never cleared inside the loop. If several items are
                        // active the last one wins, and an earlier selection stays when none is
                        // active.
                        selectIndex = i;
                    }

                    itemChooseImgs[i].SetActive(selectIndex == i);

                    itemScoreImgs[i].color = (selectIndex == i ? color_bg_c : color_bg_n);

                    // The text colour follows the selection like the label. The text set next
                    // turns the rate into a percentage, e.g. rate 0.5 gives 积分+50%.
                    itemScoreTxts[i].color = (selectIndex == i ? color_txt_c : color_txt_n);

                    //积分加成
                    itemScoreTxts[i].text = "积分+" + (scoreAdditionItems[i].rate * 100d).ToString()+"%";

                    //bg有无积分显示
                    itemBgs[i].SetActive(scoreAdditionItems[i].count > 0);

                    //icon有无积分灰度
                    itemIcons[i].SetActive(scoreAdditionItems[i].count > 0);
                    // With a count above zero the normal background and icon show. At zero or
                    // below the shaded versions show instead.
                    itemBgShades[i].SetActive(scoreAdditionItems[i].count <= 0);
                    itemIconShades[i].SetActive(scoreAdditionItems[i].count <= 0);

                    //数量为0时不显示数量
                    if (scoreAdditionItems[i].count > 0)
                    {
                        itemCountBgs[i].gameObject.SetActive(true);
                        // Only positive counts reach UpdateItemCountShow, so its own guard is a
                        // second check.
                        UpdateItemCountShow(itemCountBgs[i], scoreAdditionItems[i].count);
                    }
                    else
                    {
                        itemCountBgs[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        private void UpdateItemCountShow(Transform countBg,int count)
        {
            if (count <= 0)
            {
                return;
            }

            // The label is looked up under the child "count" on every call.
            Text countText = countBg.Find("count").GetComponent<Text>();
            // Counts above 99 are capped, e.g. 150 shows "99+" while 42 shows "42".
            if (count > 99)
            {
                countText.text = "99+";
            }
            else
            {
                countText.text = count.ToString() + "";
            }
        }


        /// <summary>
        /// 点击道具
        /// </summary>
        /// <param name="index">点击的道具选项索引</param>
        public void ClickItemBtn(int index)
        {
            // The click sound plays before any check, so it also sounds when the click is
            // rejected.
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);

            if (selectIndex == index)
            {
                return;//没有更换积分加成的情况
            }

            // Switching happens only when some slot is already selected. With selectIndex at -1,
            // every click ends in the else branch with the same used-up tip and no request.
            if (selectIndex != -1)
            {
                // 判定所选择增值道具是否还有剩余
                if (scoreAdditionItems[index].count <= 0)
                {
                    // An empty slot keeps the current selection and sends nothing.
                    GameCommon.ShowTips("这个道具用完了，试试其他的吧！");
                    return;
                }
                // selectIndex changes locally before any reply, so a repeat click on this slot is
                // ignored. The highlight itself changes only on the next UpdateItemInfo.
                selectIndex = index;
                string selectItemId = scoreAdditionItems[selectIndex].itemId;
                MonoSingleton<MastersTournamentMgr>.Instance.SendMsgScoreBoardActivityChangeAdditionItem(selectItemId);

            }
            else
            {
                GameCommon.ShowTips("这个道具用完了，试试其他的吧！");
                return;//参数不可用
            }

        }

        /// <summary>
        /// 是否显示ScoreboardPanel
        /// </summary>
        /// <param name="show"></param>
        public void ShowScoreboardPanel(bool show)
        {
            // _panel is set in Init. The null check covers calls made before Awake.
            if (_panel != null)
            {
                _panel.gameObject.SetActive(show);
            }
        }
    }
}
