/*
 * Drives the decoration page of the personal info panel: a row of tab buttons on the left, each
 * paired by child index with a view under "main" on the right. IteminfoUpdate reads item lists
 * from DecorationMgr.decorationList and lights each tab's red point. ChangeShowView then shows the
 * chosen tab and, when that tab has items, InitListView splits them into rows of four in
 * DecorationMgr.showItemInfo and reloads that tab's scroller. Tab clicks go out through
 * EventCenter as SELECT_PERSONINFO_DECORATION_TAB and come back to ChangeShowView, while
 * UPDATE_USER refreshes the data and redraws the tab stored in DecorationMgr.lefttabid.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace DDZ.UI {

    public class PersonalInfoDecoration : MonoBehaviour
    {
        /// <summary>
        /// LeftTabList, iteminfolist, RightViewList and DecDatasList are filled together in Awake
        /// and share one index per tab: its button, its item list, its right view and that view's
        /// list component.
        /// </summary>
        private List<Button> LeftTabList = new();
        /// <summary>
        /// Holds one null per tab after Awake; IteminfoUpdate replaces slots 0 to 5, and a null or
        /// empty slot makes ChangeShowView show the empty view.
        /// </summary>
        private List<List<DecorationItem>> iteminfolist = new();
        private List<Transform> RightViewList = new();

        private const string tab_path = "title/ScrollView/Viewport/tabbuttons";
        private const string rightview_path = "main";
        private Transform tabitemPanel;
        private Transform rightviewPanel;
        private Button leftBtn;
        private Button rightBtn;
        Scrollbar scrollbar;

        private List<UIDecorationInGameData> DecDatasList = new();

        public void Awake()
        {
            tabitemPanel = transform.Find(tab_path);
            rightviewPanel = transform.Find(rightview_path);
            leftBtn = transform.Find("title/ScrollView/LeftBtn").GetComponent<Button>();
            rightBtn = transform.Find("title/ScrollView/RightBtn").GetComponent<Button>();
            scrollbar = transform.Find("title/ScrollView/Scrollbar").GetComponent<Scrollbar>();

            // The left button jumps the bar to 0 only while the bar is above 0.1, so the click
            // sound plays only when the view moves; at 0.05 a click does nothing.
            leftBtn.onClick.AddListener(() =>
            {
                if (scrollbar.value > 0.1f)
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    scrollbar.value = 0;
                }
            });
            // The right button jumps the bar to 1 only while the bar is below 0.1, so at 0.5 a
            // click does nothing.
            rightBtn.onClick.AddListener(() =>
            {
                if (scrollbar.value < 0.1f)
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    scrollbar.value = 1;
                }
            });
            // Right view i must exist for every tab button i, and each right view needs a
            // "haveDecoration" child, which gets a new UIDecorationInGameData that is initialised
            // at once.
            for (int i = 0; i < tabitemPanel.childCount; i++)
            {

                LeftTabList.Add(tabitemPanel.GetChild(i).transform.GetComponent<Button>());
                iteminfolist.Add(null);
                RightViewList.Add(rightviewPanel.GetChild(i));
                DecDatasList.Add(RightViewList[i].Find("haveDecoration").gameObject.AddComponent<UIDecorationInGameData>());
                DecDatasList[i].InitView();
            }
        }

        protected void OnEnable()
        {
            // The data is refreshed before ChangeShowView reads iteminfolist, and every enable
            // reopens tab 0.
            IteminfoUpdate();
            ChangeShowView(0);
            BtnClickListener();
            // Handlers are registered here and removed in OnDisable, so tab and user-update events
            // are handled only while the page is enabled.
            RegisterEvent();
        }

        public void InitView()
        {
            IteminfoUpdate();
        }

        protected void OnDisable()
        {
            UnregisterEvent();
        }

        void RegisterEvent()
        {
            EventCenter.Instance.Register(CommandType.SELECT_PERSONINFO_DECORATION_TAB, ChangeShowView);
            EventCenter.Instance.Register(CommandType.UPDATE_USER, UpdateInfo);
        }

        void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(CommandType.SELECT_PERSONINFO_DECORATION_TAB, ChangeShowView);
            EventCenter.Instance.Unregister(CommandType.UPDATE_USER, UpdateInfo);

        }

        void BtnClickListener()
        {
            foreach (var item in LeftTabList)
            {
                // OnEnable calls this on every enable, so the old listeners are cleared first;
                // otherwise each enable would add one more click handler per tab.
                item.onClick.RemoveAllListeners();
                item.onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");

                    // The tab id is parsed from the button's GameObject name, so buttons must be
                    // named by their index, e.g. "2" for the third tab, and a non-numeric name
                    // throws. Going through EventCenter lets every handler registered for this
                    // command react, not only ChangeShowView.
                    EventCenter.Instance.SendEvent(CommandType.SELECT_PERSONINFO_DECORATION_TAB, int.Parse(item.gameObject.name));
                });
            }
        }


        void ChangeShowView(int id)
        {

            // Stored so that UpdateInfo can redraw the same tab after a user update.
            DecorationMgr.Instance.lefttabid = id;

            for (int i = 0; i < LeftTabList.Count; i++)
            {
                LeftTabList[i].transform.Find("unselect").gameObject.SetActive(i != id);
                LeftTabList[i].transform.Find("select").gameObject.SetActive(i == id);
                RightViewList[i].gameObject.SetActive(i == id);
            }
            // Returning here means InitListView only runs for a non-empty list; on this path
            // showItemInfo keeps its previous rows.
            if (iteminfolist[id] == null || iteminfolist[id].Count == 0)
            {
                RightViewList[id].Find("haveDecoration").gameObject.SetActive(false);
                RightViewList[id].Find("emptyDecoration").gameObject.SetActive(true);
                return;
            }
            else
            {
                RightViewList[id].Find("haveDecoration").gameObject.SetActive(true);
                RightViewList[id].Find("emptyDecoration").gameObject.SetActive(false);
            }
            InitListView(id);


        }

        public void InitListView(object param)
        {
            // A row is cut when i % 4 == 3 and at the last item, so 10 items give rows 0–3, 4–7
            // and 8–9. Each row is copied into a new list because tmpList is cleared and reused.
            var tmpList = new List<DecorationItem>();
            // Cleared first so showItemInfo holds only the rows of this tab.
            DecorationMgr.Instance.showItemInfo.Clear();
            int index = (int)param;
            for (int i = 0; i < iteminfolist[index].Count; i++)
            {
                tmpList.Add(iteminfolist[index][i]);
                if (i == iteminfolist[index].Count - 1)
                {
                    var list = new List<DecorationItem>();
                    foreach (var item in tmpList)
                    {
                        list.Add(item);
                    }
                    DecorationMgr.Instance.showItemInfo.Add(list);
                    tmpList.Clear();
                }
                else
                {
                    if (i % 4 == 3)
                    {
                        var list = new List<DecorationItem>();
                        foreach (var item in tmpList)
                        {
                            list.Add(item);
                        }
                        DecorationMgr.Instance.showItemInfo.Add(list);
                        tmpList.Clear();
                    }
                }
            }
            // Only the scroller of the tab being shown is reloaded.
            DecDatasList[index].scroller.ReloadData(0);
        }

        void IteminfoUpdate()
        {
            // All red points are cleared first, so a tab keeps its dot only if its type appears in
            // decorationList and RedPointMgr returns red info for it.
            foreach (var item in LeftTabList)
            {
                item.transform.Find("redpoint").gameObject.SetActive(false);
            }

            for (int i = 0; i < DecorationMgr.Instance.decorationList.Count; i++)
            {
                // Each type maps to a fixed tab slot from 0 to 5. A tab whose type does not appear
                // keeps its earlier list, and any other tabId is ignored.
                switch (DecorationMgr.Instance.decorationList[i].tabId)
                {
                    case (int)DecorationType.Clock:
                        var clockData = DecorationMgr.Instance.decorationList[(int)DecorationType.Clock];
                        iteminfolist[0] = clockData?.items;
                        LeftTabList[0].transform.Find("redpoint").gameObject.SetActive(RedPointMgr.Instance.GetDecorationRedInfo(DecorationType.Clock) != null);
                        break;
                    case (int)DecorationType.UserHead:
                        var headFrameData = DecorationMgr.Instance.decorationList[(int)DecorationType.UserHead];
                        iteminfolist[1] = headFrameData?.items;
                        LeftTabList[1].transform.Find("redpoint").gameObject.SetActive(RedPointMgr.Instance.GetDecorationRedInfo(DecorationType.HeadFrame) != null);
                        break;
                    case (int)DecorationType.Bubble:
                        var bubbleData = DecorationMgr.Instance.decorationList[(int)DecorationType.Bubble];
                        iteminfolist[2] = bubbleData?.items;
                        LeftTabList[2].transform.Find("redpoint").gameObject.SetActive(RedPointMgr.Instance.GetDecorationRedInfo(DecorationType.Bubble) != null);
                        break;
                    case (int)DecorationType.Scene:
                        var sceneData = DecorationMgr.Instance.decorationList[(int)DecorationType.Scene];
                        iteminfolist[3] = sceneData?.items;
                        LeftTabList[3].transform.Find("redpoint").gameObject.SetActive(RedPointMgr.Instance.GetDecorationRedInfo(DecorationType.Scene) != null);
                        break;
                    case (int)DecorationType.Pendant:
                        var pendantData = DecorationMgr.Instance.decorationList[(int)DecorationType.Pendant];
                        iteminfolist[4] = pendantData?.items;
                        LeftTabList[4].transform.Find("redpoint").gameObject.SetActive(RedPointMgr.Instance.GetDecorationRedInfo(DecorationType.Pendant) != null);
                        break;
                    case (int)DecorationType.Voice:
                        var voiceData = DecorationMgr.Instance.decorationList[(int)DecorationType.Voice];
                        iteminfolist[5] = voiceData?.items;
                        LeftTabList[5].transform.Find("redpoint").gameObject.SetActive(RedPointMgr.Instance.GetDecorationRedInfo(DecorationType.Voice) != null);
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// UPDATE_USER handler: reloads lists and red points, then redraws the tab that was open.
        /// </summary>
        void UpdateInfo()
        {
            IteminfoUpdate();
            ChangeShowView(DecorationMgr.Instance.lefttabid);
        }
    }


}
