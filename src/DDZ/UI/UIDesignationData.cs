/*
 * Shows a player's titles in a scrolling grid with five per row. UIDesignationData splits the item
 * list into rows and acts as the EnhancedScroller delegate. Each row is a DesignationListItem that
 * gives every child object a DesignationItem and fills them from its row. A DesignationItem
 * displays one title's name, expiry, lock, worn state and image. Its buttons either pass a tip up
 * to PersonalInfoDesignation or ask DecorationMgr to wear the title.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DesignationItem : MonoBehaviour
    {
        private Text txt_desc;
        private GameObject picGO;
        private Image pic_local;
        private Transform pic_www;
        private Button btn_use;
        private Button btn_tip;
        private Text designationTime;

        private GameObject redpoint;

        private GameObject m_prefab;

        private GameObject toUseObj;
        private GameObject useObj;
        private GameObject lockObj;

        /// <summary>
        /// Caches child controls by path. DesignationListItem calls it directly after adding the
        /// component, so these fields are set before SetDate runs.
        /// </summary>
        public void Awake()
        {
            txt_desc = transform.Find("txt_desc").GetComponent<Text>();
            pic_www = transform.Find("designationBg");
            btn_use = transform.Find("btn_use").GetComponent<Button>();
            redpoint = transform.Find("redpoint").gameObject;
            useObj = transform.Find("btn_use/use").gameObject;
            toUseObj = transform.Find("btn_use/touse").gameObject;
            designationTime = transform.Find("timeNode/designationTime").GetComponent<Text>();
            lockObj = transform.Find("lock").gameObject;

            btn_tip = pic_www.GetComponent<Button>();
            m_prefab = gameObject;
        }

        /// <summary>
        /// Fills one slot from a title record and rebinds both buttons to that record, replacing
        /// listeners left from earlier use of this recycled slot.
        /// </summary>
        public void SetDate(DDZ.DesignationItem item)
        {
            // The use button is hidden while a table game is in progress.
            btn_use.gameObject.SetActive(!MonoSingleton<TableManager>.Instance.IsInTableGame());
            m_prefab.name = item.id.ToString();
            txt_desc.text = item.displayName;
            string expDateTime = MonoSingleton<DDZGlobleFunc>.Instance.GetTransformationData(item.expires, 1);
            designationTime.text = $"剩{expDateTime}";
            // An expires value of -1 replaces the countdown text with the permanent label.
            if (item.expires == -1)
            {
                designationTime.text = $"永久";
            }
            // The lock shows when isHave is 0. The worn look shows only when isWore is 1.
            lockObj.SetActive(item.isHave == 0);

            showButtonState(item.isWore == 1 ? true : false);

            btn_tip.onClick.RemoveAllListeners();
            btn_tip.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                TipData tp = new TipData();
                tp.pos = transform.Find("tipsPos").position;
                tp.strDesc = item.desc;
                // Walks six parents up to reach PersonalInfoDesignation, so it depends on this
                // slot's exact depth in the hierarchy.
                transform.parent.parent.parent.parent.parent.parent.GetComponent<PersonalInfoDesignation>().UpdateTips(tp);
            });

            btn_use.onClick.RemoveAllListeners();
            btn_use.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                // Clicking a title that is already worn does nothing. Otherwise the tab, the
                // clicked item and the wear request are set on DecorationMgr in that order.
                if (item.isWore == 0)
                {
                    Singleton<DecorationMgr>.Instance.weartab = item.decorationTabId;

                    Singleton<DecorationMgr>.Instance.ClickIngameItem = item.id;
                    Singleton<DecorationMgr>.Instance.SetDecorationWearByItemID(item.id);
                }
            });

            URLRawImage pic_imageUrl = pic_www.GetComponent<URLRawImage>();
            // Size, scale and URL are reset first because slots are reused, and a previous item
            // may have left a 0.7 scale or an old image.
            pic_www.GetComponent<RectTransform>().sizeDelta = Vector2.one * 150f;
            pic_www.localScale = Vector3.one;
            pic_imageUrl.ClearImgUrl();
            string itemImage;
            // An image path from the item config takes priority. For kind 18202, that path is then
            // replaced by one from DarkCardsKingMgr, chosen by the item's countAsLevel.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemImage, $"item:{item.kindId}", "imagePath"))
            {
                if (item.kindId == 18202)
                {
                    int anDouIdx = MonoSingleton<DarkCardsKingMgr>.Instance.GetAnDouWangChengHaoIdxByRank(item.countAsLevel);
                    itemImage = MonoSingleton<DarkCardsKingMgr>.Instance.chenghaoIconPathList[anDouIdx];
                }
                GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), itemImage, ImageSizeType.NativeSizeScale, null, false);

            }
            else if (Enum.IsDefined(typeof(DecorationType), item.decorationTabId))
            {
                // Without a configured image, a defined decoration tab decides the source. Titles
                // use pic_yuan; other tabs use pic at 0.7 scale and native size. Undefined tabs
                // get no image.
                if (item.decorationTabId == (int)DecorationType.Designation)
                {
                    pic_imageUrl.ImgUrl = item.pic_yuan;
                }
                else
                {
                    pic_www.localScale = Vector3.one * 0.7f;
                    pic_imageUrl.imgSizeType = ImageSizeType.NativeSizeScale;
                    pic_imageUrl.ImgUrl = item.pic;
                }
            }
            redpoint.SetActive(false);
        }

        /// <summary>
        /// Switches between the worn and wearable looks by showing the matching child and changing
        /// the button text and colour. The text is white when worn, and RGB 172, 74, 22 otherwise.
        /// </summary>
        private void showButtonState(bool state)
        {
            toUseObj.SetActive(!state);
            useObj.SetActive(state);
            if (state)
            {
                Text txt = btn_use.transform.Find("Text").GetComponent<Text>();
                txt.text = "佩戴中";
                txt.color = Color.white;
            }
            else
            {
                Text txt = btn_use.transform.Find("Text").GetComponent<Text>();
                txt.text = "佩戴";
                txt.color = new Color(172f / 255f, 74f / 255f, 22f / 255f);
            }
        }
    }

    public class DesignationListItem : EnhancedScrollerCellView
    {
        List<GameObject> DesignationItemList = new List<GameObject>();
        List<DesignationItem> DesignationItemInfoList = new List<DesignationItem>();

        /// <summary>
        /// Gives each child a DesignationItem and keeps both lists in child order, so index i
        /// refers to the same slot in each.
        /// </summary>
        public void Awake()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                DesignationItemList.Add(transform.GetChild(i).gameObject);
                DesignationItemInfoList.Add(transform.GetChild(i).gameObject.TryAddComponent<DesignationItem>());
                DesignationItemInfoList[i].Awake();
            }
        }

        /// <summary>
        /// Fills the first item.Count slots and hides the rest. Items beyond the number of children
        /// are not shown.
        /// </summary>
        public void SetDate(List<DDZ.DesignationItem> item)
        {
            for (int i = 0; i < DesignationItemList.Count; i++)
            {
                if (i < item.Count)
                {
                    DesignationItemList[i].SetActive(true);
                    DesignationItemInfoList[i].SetDate(item[i]);
                }
                else
                {
                    DesignationItemList[i].SetActive(false);
                }
            }
        }
    }

    public class UIDesignationData : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private const string ScrollView_path = "ScrollView";
        private const string Decprefab_path = "prefabs/DecorationInGameList";

        private GameObject scrollview;
        public EnhancedScroller scroller;

        public List<List<DDZ.DesignationItem>> showItemInfo = new List<List<DDZ.DesignationItem>>();
        private EnhancedScrollerCellView DecorationInGameListPrefab;
        private bool isLoadObj;

        private void Awake()
        {
            // isLoadObj is set only here, so InitView reaches the scroller lookup only after Awake
            // has run.
            isLoadObj = true;
        }

        /// <summary>
        /// Rebuilds the rows first, then finds the scroller and the row prefab and reloads from the
        /// top.
        /// </summary>
        public void InitView(List<DDZ.DesignationItem> items)
        {
            initData(items);
            if (!isLoadObj)
            {
                return;
            }

            scrollview = transform.Find(ScrollView_path).gameObject;
            scroller = scrollview.GetComponent<EnhancedScroller>();
            scroller.Delegate = this;
            DecorationInGameListPrefab = transform.Find(Decprefab_path).GetComponent<EnhancedScrollerCellView>();
            scroller.ReloadData(0);
        }

        private void initData(List<DDZ.DesignationItem> items)
        {
            showItemInfo.Clear();

            // Groups items into rows of five. Example: 12 items give ceil(2.4) = 3 rows holding 5,
            // 5 and 2 items; 0 items give no rows.
            int num_k = 5;
            int quotient = (int)Math.Ceiling((float)(items.Count * 1.0 / num_k));
            for (int i = 0; i < quotient; i++)
            {
                List<DDZ.DesignationItem> p = new List<DDZ.DesignationItem>();
                for (int j = 0; j < num_k; j++)
                {
                    // Stops filling the last row when the items run out.
                    if (i * num_k + j >= items.Count) break;
                    p.Add(items[i * num_k + j]);
                }
                showItemInfo.Add(p);
            }
        }

        /// <summary>
        /// One cell per row of up to five titles.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return showItemInfo.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed height of 220.
            return 220f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Fills a recycled row with the chunk of showItemInfo at dataIndex.
            DesignationListItem cellView = 
                scroller.GetCellView(DecorationInGameListPrefab) as DesignationListItem;
            cellView.name = "Cell" + dataIndex.ToString();
            cellView.SetDate(showItemInfo[dataIndex]);

            return cellView;
        }
    }
}
