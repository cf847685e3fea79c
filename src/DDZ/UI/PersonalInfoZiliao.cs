/*
 * Shows game-record statistics in two levels of toggles, top tabs and play-mode sub toggles, with
 * name/value rows below them. InitView asks PersonalInfoMgr for the player's own records, or for
 * the seated player's records during a table game, when it also loads that player's 2D role once.
 * The reply arrives as one of two events. The player's own data has tabs that contain play modes,
 * while the other player's data is a flat list of play modes used directly as top tabs. Every list
 * reuses existing child nodes, clones a template for extra items and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class PersonalInfoZiliao : MonoBehaviour
    {
        private Transform resultTrans;
        private Transform tabButtonsTrans;
        private Transform tabItemPre;
        private Transform contentTrans;
        private Transform subToggleGroupTrans;
        private Transform subTogglePre;
        private Scrollbar contentBar;
        private Scrollbar titleBar;

        private Transform role;
        private Image imgName;
        private Text txtName;
        private Image imgFavorability;

        /// <summary>
        /// These two indices hold the selected top tab and the selected play mode. Both persist
        /// across refreshes and are set back to 0 when new data is too short for them.
        /// </summary>
        public int selectIndex1;
        public int selectIndex2;

        /// <summary>
        /// Starts false, so the first tab change, which SetTabsView makes itself, plays no click
        /// sound. It is never set back to false, so every later change plays the sound, including
        /// programmatic ones.
        /// </summary>
        bool isPlayVoice = false;
        /// <summary>
        /// Maps each list index to its active toggle; the map is rebuilt on each refresh.
        /// </summary>
        Dictionary<int, Toggle> toggleDict = new Dictionary<int, Toggle>();
        Dictionary<int, Toggle> subToggleDict = new Dictionary<int, Toggle>();

        private void Awake()
        {
            InitRoot();
            OnAddListener();
        }

        private void InitRoot()
        {
            resultTrans = transform.Find("result");
            tabButtonsTrans = transform.Find("result/title/Viewport/tabbuttons");
            tabItemPre = transform.Find("result/title/Viewport/Item");
            contentTrans = transform.Find("result/detail/ScrollRect/Viewport/Content");
            subToggleGroupTrans = transform.Find("result/detail/subToggleGroup");
            subTogglePre = transform.Find("result/detail/togglePre");
            contentBar = transform.Find("result/detail/ScrollRect/Scrollbar").GetComponent<Scrollbar>();
            titleBar = transform.Find("result/title/Scrollbar").GetComponent<Scrollbar>();

            // The result area and both templates start hidden; the result area appears only once
            // data has been drawn.
            GameObjectEx.SetActiveEx(resultTrans.gameObject, false);
            GameObjectEx.SetActiveEx(tabItemPre.gameObject, false);
            GameObjectEx.SetActiveEx(subTogglePre.gameObject, false);

            role = transform.Find("partner/maskParent/role");
            imgName = transform.Find("partner/imgName")?.GetComponent<Image>();
            txtName = transform.Find("partner/imgName/txtName")?.GetComponent<Text>();
            imgFavorability = transform.Find("partner/imgFavorability")?.GetComponent<Image>();
        }

        private void OnEnable()
        {
           
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_PERSONAL_INFO_ZHANJI_UPDATE, RefreshUserZhanJi);
            EventCenter.Instance.Register(UIEventType.UI_PERSONAL_INFO_ZHANJI_UPDATE_OTHER, RefreshUserZhanJi_Other);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_PERSONAL_INFO_ZHANJI_UPDATE, RefreshUserZhanJi);
            EventCenter.Instance.Unregister(UIEventType.UI_PERSONAL_INFO_ZHANJI_UPDATE_OTHER, RefreshUserZhanJi_Other);
        }

        public void InitView()
        {
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Table.TableSeat tableSeat = Singleton<PersonalInfoMgr>.Instance.GetUserSeatInfo();
                if (tableSeat != null)
                {
                    Singleton<PersonalInfoMgr>.Instance.SendZhanJi_Other(tableSeat.uid);
                    //显示桌子玩家模型
                    if (role && role.childCount == 0)
                    {
                        string roleId = tableSeat.roleId;
                        bool isSelf = GameCommon.IsSelf(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
                        GameCommon.LoadRole2D(role.transform, roleId, (go) =>
                        {
                            Vector3 goLocalPos = go.transform.localPosition;
                            // Keeps x and y but sets the local z to 100.
                            goLocalPos = new Vector3(goLocalPos.x, goLocalPos.y, 100);
                            go.transform.localPosition = goLocalPos;
                            Canvas canvas = role.GetComponent<Canvas>();
                            // When the holder has a Canvas, its sorting order is passed along with
                            // the "default" layer name.
                            if (canvas)
                            {
                                GameCommon.SetGameObjectLayer(go, "default", canvas.sortingOrder);
                            }
                        }, false, true, !isSelf);
                    }
                }
            }
            else
            {
                Singleton<PersonalInfoMgr>.Instance.SendZhanJi();
            }
        }

        public void RefreshUserZhanJi()
        {
            List<PersonalInfo.UserZhanJiTab> tabs = Singleton<PersonalInfoMgr>.Instance.userZhanJiInfo.tabs;
            // With no tabs, nothing is redrawn and the result area keeps its current visibility.
            if (tabs.Count > 0)
            {
                // Example: a selectIndex1 of 3 with 2 tabs becomes 0. selectIndex2 is then checked
                // against that tab's play modes.
                if (selectIndex1 >= tabs.Count)
                {
                    selectIndex1 = 0;
                }
                if (selectIndex2 >= tabs[selectIndex1].playmodes.Count)
                {
                    selectIndex2 = 0;
                }
                // The sub toggles are built first for the clamped indices. SetTabsView then turns
                // the selected tab on; when that fires its listener, the sub toggles are rebuilt
                // with selectIndex2 reset to 0 and the content is drawn.
                SetSubToggleView(tabs[selectIndex1].playmodes);

                SetTabsView(Singleton<PersonalInfoMgr>.Instance.userZhanJiInfo.tabs);
                GameObjectEx.SetActiveEx(resultTrans.gameObject, true);
            }
        }

        /// <summary>
        /// 设置一级table
        /// </summary>
        /// <param name="tabs"></param>
        public void SetTabsView(List<PersonalInfo.UserZhanJiTab> tabs)
        {
            // Clearing first keeps Add from hitting a duplicate key when the same indices are
            // filled again.
            toggleDict.Clear();
            for (int i = 0; i < tabs.Count; i++)
            {
                Transform node;
                if (i >= tabButtonsTrans.childCount)
                {
                    node = Instantiate(tabItemPre, tabButtonsTrans);
                }
                else
                {
                    node = tabButtonsTrans.GetChild(i);
                }
                GameObjectEx.SetActiveEx(node.gameObject, true);
                node.Find("Text").GetComponent<Text>().text = tabs[i].name;
                toggleDict.Add(i, node.GetComponent<Toggle>());
            }
            for (int i = tabs.Count; i < tabButtonsTrans.childCount; i++)
            {
                GameObjectEx.SetActiveEx(tabButtonsTrans.GetChild(i).gameObject, false);
            }
            foreach (var item in toggleDict)
            {
                // Reused toggles drop their old listeners, which still capture the previous tabs
                // list.
                item.Value.onValueChanged.RemoveAllListeners();
                item.Value.isOn = false;
                // Each listener captures its own index and the tabs list from this call. Choosing
                // a tab resets the play mode to the first one.
                item.Value.onValueChanged.AddListener((isOn) =>
                {
                    if (isPlayVoice)
                    {
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                    }
                    isPlayVoice = true;
                    if (isOn)
                    {
                        selectIndex1 = item.Key;
                        selectIndex2 = 0;
                        SetSubToggleView(tabs[selectIndex1].playmodes);
                        SetContentView(tabs[selectIndex1].playmodes[selectIndex2]);
                    }
                });
            }
            // Turning the stored tab on triggers its listener if the tab was off, which fills the
            // sub toggles and the content.
            toggleDict[selectIndex1].isOn = true;
            // Resets the scroll position of the tab strip after the rebuild.
            titleBar.value = 0;
        }
        /// <summary>
        /// 设置子主题
        /// </summary>
        /// <param name="playmodes"></param>
        public void SetSubToggleView(List<PersonalInfo.UserZhanPlayMode> playmodes)
        {
            subToggleDict.Clear();
            for (int i = 0; i < playmodes.Count; i++)
            {
                Transform node;
                if (i >= subToggleGroupTrans.childCount)
                {
                    node = Instantiate(subTogglePre, subToggleGroupTrans);
                }
                else
                {
                    node = subToggleGroupTrans.GetChild(i);
                }
                GameObjectEx.SetActiveEx(node.gameObject, true);
                node.Find("name").GetComponent<Text>().text = playmodes[i].name;
                subToggleDict.Add(i, node.GetComponent<Toggle>());
            }
            for (int i = playmodes.Count; i < subToggleGroupTrans.childCount; i++)
            {
                GameObjectEx.SetActiveEx(subToggleGroupTrans.GetChild(i).gameObject, false);
            }
            foreach (var item in subToggleDict)
            {
                item.Value.onValueChanged.RemoveAllListeners();
                item.Value.isOn = false;
                item.Value.onValueChanged.AddListener((isOn) =>
                {
                    if (isOn)
                    {
                        selectIndex2 = item.Key;
                        // Reads the play mode from PersonalInfoMgr at click time, not from the
                        // list passed in, using the current selectIndex1.
                        SetContentView(Singleton<PersonalInfoMgr>.Instance.userZhanJiInfo.tabs[selectIndex1].playmodes[selectIndex2]);
                    }
                });
            }
            // Turning the stored play mode on triggers the listener above, which draws its rows.
            subToggleDict[selectIndex2].isOn = true;
        }
        /// <summary>
        /// 设置战绩详情
        /// </summary>
        /// <param name="playmode"></param>
        public void SetContentView(PersonalInfo.UserZhanPlayMode playmode)
        {
            // No rows are created here; only existing children of Content are filled. With 10
            // children and 4 history entries, rows 0–3 are shown and rows 4–9 hidden; with 12
            // entries, only the first 10 appear. Each entry supplies the name at index 0 and the
            // value at index 1.
            Transform node;
            List<List<string>> gameHistory = playmode.gameHistory;
            for (int i = 0; i < contentTrans.childCount; i++)
            {
                node = contentTrans.GetChild(i);
                if (i < gameHistory.Count)
                {
                    List<string> value = gameHistory[i];
                    GameObjectEx.SetActiveEx(node.gameObject, true);
                    node.Find("name").GetComponent<Text>().text = value[0];
                    node.Find("value").GetComponent<Text>().text = value[1];
                }
                else
                {
                    GameObjectEx.SetActiveEx(node.gameObject, false);
                }
            }
            // Resets the detail scroll after the rows change.
            contentBar.value = 0;
        }
        /// <summary>
        /// 对方战绩
        /// </summary>
        public void RefreshUserZhanJi_Other()
        {
            // The other player's play modes fill the top tabs directly. The sub toggles are left
            // as they are, and each tab shows the rows of its play mode.
            PersonalInfo.OtherUserZhanJiInfo otherUserZhanJiInfo = Singleton<PersonalInfoMgr>.Instance.otherUserZhanJiInfo;
            toggleDict.Clear();
            for (int i = 0; i < otherUserZhanJiInfo.playmodes.Count; i++)
            {
                Transform node;
                if (i >= tabButtonsTrans.childCount)
                {
                    node = Instantiate(tabItemPre, tabButtonsTrans);
                }
                else
                {
                    node = tabButtonsTrans.GetChild(i);
                }
                GameObjectEx.SetActiveEx(node.gameObject, true);
                node.Find("Text").GetComponent<Text>().text = otherUserZhanJiInfo.playmodes[i].name;
                toggleDict.Add(i, node.GetComponent<Toggle>());
            }
            for (int i = otherUserZhanJiInfo.playmodes.Count; i < tabButtonsTrans.childCount; i++)
            {
                GameObjectEx.SetActiveEx(tabButtonsTrans.GetChild(i).gameObject, false);
            }
            foreach (var item in toggleDict)
            {
                item.Value.onValueChanged.RemoveAllListeners();
                // As in SetTabsView, each toggle is turned off before the new listener is added,
                // so the isOn = true below always fires a change for the selected tab.
                item.Value.isOn = false;
                // The listener uses the info object read at the start of this refresh, indexed by
                // the tab's key.
                item.Value.onValueChanged.AddListener((isOn) =>
                {
                    if (isOn)
                    {
                        selectIndex1 = item.Key;
                        SetContentView(otherUserZhanJiInfo.playmodes[selectIndex1]);
                    }
                });
            }
            // With no play modes, the method stops before touching the result area or the scroll
            // bar.
            if (toggleDict.Count < 1)
            {
                return;
            }
            // An index carried over from a longer list is reset to 0 before the tab is turned on,
            // and only then is the result area shown.
            if (selectIndex1 >= toggleDict.Count)
            {
                selectIndex1 = 0;
            }
            toggleDict[selectIndex1].isOn = true;
            GameObjectEx.SetActiveEx(resultTrans.gameObject, true);
            titleBar.value = 0;
        }
    }
}
