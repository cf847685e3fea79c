/*
 * Shows the defending-anchor list as horizontal pages 1100 units wide, four entries per page, and
 * sends the player to the next window when the main-window event arrives. InitList splits the
 * manager's list into groups of four. It builds one page per group from the itemLayout prefab and
 * one item per entry under that page's layout child. The paging buttons and a drag release both
 * end in SetCurrSelectItemPos, which tweens the content and then calls SetSelectedShow to update
 * NowPage and the ToBack/ToNext flags that gate the buttons. The event handler is registered in
 * OnEnable and removed in OnDisable, so it only fires while this window is enabled.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

namespace DDZ.UI
{
    public class UIDefendingAnchorListView : UIAniBaseView
    {
        #region --UI组件--
        protected Transform contentRoot;
        protected Transform content;
        protected ScrollRect contentScroll;
        protected Button btn_x;
        //翻页
        protected Button btn_back;
        protected Button btn_forward;
        /// <summary>
        /// Index of the page currently shown, counted from 0. SetSelectedShow sets it, and so does
        /// SetCurrSelectItemPos once its tween has finished.
        /// </summary>
        protected int NowPage = 0;
        //分页
        protected Transform pagesParent;
        protected GameObject page_example;
        protected List<Transform> pages;

        //list
        protected GameObject cellItem;
        protected GameObject cellSubItem;
        #endregion

        #region --变量--
        /// <summary>
        /// These flags gate the forward and back buttons. SetSelectedShow clears ToBack on the
        /// first page and ToNext on the last one.
        /// </summary>
        protected bool ToNext = true;
        protected bool ToBack = true;
        protected int pageCount = 6;
        #endregion

        #region --功能函数--

        protected Button anchorSetting;
        protected Button btn_help;

        /// <summary>
        /// Looks up every child by a fixed path under ContentRoot, so if one of them is renamed in
        /// the prefab, Find returns null and the GetComponent call that follows throws. Drag and
        /// pointer-up events on the scroll view feed the page-snapping logic below.
        /// </summary>
        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            content = contentRoot.Find("content/Viewport/Content");
            contentScroll = contentRoot.Find("content").GetComponent<ScrollRect>();
            btn_x = contentRoot.Find("btn_close").GetComponent<Button>();
            //分页
            btn_back = contentRoot.Find("down/buttons/backBtn").GetComponent<Button>();
            btn_forward = contentRoot.Find("down/buttons/forwardBtn").GetComponent<Button>();
            pagesParent = contentRoot.Find("down/show");
            page_example = contentRoot.Find("down/show/page").gameObject;

            cellItem = contentRoot.Find("prefabs/itemLayout").gameObject;
            cellSubItem = contentRoot.Find("prefabs/item").gameObject;

            GameCommon.RegisterButtonClickEvent(btn_x, CloseClickEvent);
            btn_back.onClick.AddListener(BackBtnFunc);
            btn_forward.onClick.AddListener(ForwardBtnFunc);
            // Releasing the pointer on the scroll area runs SetEndPosData, which decides which
            // page to snap to.
            EventTriggerListener.GetListener(contentScroll.gameObject).onPointerUp += onPointerUp;
            EventTriggerListener.GetListener(contentScroll.gameObject).onDrag += onDrag;

            anchorSetting = contentRoot.Find("anchorSetting").GetComponent<Button>();
            anchorSetting.onClick.RemoveAllListeners();
            anchorSetting.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSettingView>();
            });

            btn_help = contentRoot.Find("btn_help").GetComponent<Button>();
            btn_help.onClick.RemoveAllListeners();
            btn_help.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainRuleView>();
            });
        }

        /// <summary>
        /// Builds the pages and selects page 0. Unity runs OnEnable before Start, so on the first
        /// show InitFunc has already run, and this call sets the button state again for the newly
        /// built list.
        /// </summary>
        private void Start()
        {
            InitList();
            SetSelectedShow(0);
            anchorSetting.gameObject.SetActive(true);
        }

        private void InitList()
        {
            // Destroy is deferred until the end of the frame, so childCount stays fixed while this
            // loop runs and every old child gets queued.
            for (int i = 0; i < content.childCount; i++)
            {
                Destroy(content.GetChild(i).gameObject);
            }

            List<DefendingAnchorItem> _item = Singleton<DefendingAnchorMgr>.Instance._defendAnchorList;
            Dictionary<int, List<DefendingAnchorItem>> _splitInfo = new Dictionary<int, List<DefendingAnchorItem>>();
            try
            {
                for (int i = 0; i < _item.Count; i++)
                {
                    // Groups entries four to a page, with keys starting at 1. Indices 0 to 3 give
                    // ceil(1/4) through ceil(4/4), which is 1, and indices 4 to 7 give 2, so 9
                    // entries produce keys 1, 2 and 3.
                    int _splitKey = (int)Math.Ceiling((i + 1) / 4.0);
                    if (!_splitInfo.ContainsKey(_splitKey))
                    {
                        List<DefendingAnchorItem> _splitInfoValue = new List<DefendingAnchorItem>();
                        _splitInfoValue.Add(_item[i]);
                        _splitInfo.Add(_splitKey, _splitInfoValue);
                    }
                    else
                    {
                        _splitInfo[_splitKey].Add(_item[i]);
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }

            foreach (int key in _splitInfo.Keys)
            {
                try
                {
                    // Each page is named item plus its key so that the loop below can reach the
                    // page's layout child by path.
                    Transform p = content.Find("item" + key);
                    if (p == null)
                    {
                        p = GameObject.Instantiate(cellItem, content).transform;
                    }
                    p.name = "item" + key;
                }
                catch (System.Exception)
                {
                }

                try
                {
                    for (int i = 0; i < _splitInfo[key].Count; i++)
                    {
                        // Each entry is instantiated under its page's layout child. If the prefab
                        // lacks the list item component, it is added before InitItemInfo fills it.
                        Transform p1 = content.Find("item" + key + "/layout");
                        Transform p2 = null;

                        p2 = GameObject.Instantiate(cellSubItem, p1).transform;
                        DefendingAnchorListItem ltemInfo = p2.GetComponent<DefendingAnchorListItem>();
                        if (ltemInfo == null)
                        {
                            ltemInfo = p2.gameObject.AddComponent<DefendingAnchorListItem>();
                        }
                        ltemInfo.InitItemInfo(_splitInfo[key][i]);
                        p2.name = "subItem" + i;
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                }
            }
        }

        /// <summary>
        /// Each time the window is shown, it logs an open event, subscribes to the main-window
        /// event and returns to page 0.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("OpenZhuboList");
            RegisterEventHandler();
            InitFunc();
        }


        void RegisterEventHandler()
        {
            EventCenter.Instance.Register((uint)EventDefine.DdzOpenDefendingAnchorMain, OpenDefendingAnchorMain);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }


        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister((uint)EventDefine.DdzOpenDefendingAnchorMain, OpenDefendingAnchorMain);
        }

        protected virtual void InitFunc()
        {
            NowPage = 0;

            if (content != null)
            {
                // Jumps straight to page 0 without a tween; page n sits at x = -1100 * n.
                float x = 0 - 1100 * NowPage;

                content.localPosition = new Vector3(x, content.localPosition.y, content.localPosition.z);
                SetSelectedShow(NowPage);
            }
        }

        void DefendingAnchorListRefresh()
        {
            InitList();
        }

        /// <summary>
        /// Picks the next window from the manager's match info when the main-window event arrives.
        /// If isOk is 0, it closes this list, shows the tip text and requests the list again. Null
        /// info returns and leaves the window open. Otherwise the RESULT state opens the result
        /// view. The anchor whose userId matches anchorId while the match waits for heroes gets the
        /// select view, everyone else gets the main view, and then this list closes.
        /// </summary>
        private void OpenDefendingAnchorMain()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo != null && Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.isOk == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorListView>();
                GameCommon.ShowTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.tip);
                Singleton<DefendingAnchorMgr>.Instance.SendAnchorList();
                return;
            }

            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo == null)
            {
                return;
            }
            
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.state == MatchStateEnum.RESULT)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
            }
            else
            {
                if (Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData.isAnchor == 1)
                {
                    if (UserData.Instance.userId == Singleton<DefendingAnchorMgr>.Instance.anchorId && Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.state == MatchStateEnum.WAIT_HEROES)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSelectView>();
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView>();
                    }
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView>();
                }
            }

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorListView>();
        }

        protected virtual void CloseClickEvent(Button btn = null)
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorListView>();
        }

        /// <summary>
        /// Moves back one page only while ToBack is set. On page 0 it plays the negative sound
        /// instead, so this button never requests a page below 0.
        /// </summary>
        protected virtual void BackBtnFunc()
        {
            if (ToBack)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SetCurrSelectItemPos(NowPage - 1);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                Debug.Log("到最前面了");
            }
        }

        /// <summary>
        /// Moves forward one page only while ToNext is set. On the last page it plays the negative
        /// sound instead.
        /// </summary>
        protected virtual void ForwardBtnFunc()
        {
            if (ToNext)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SetCurrSelectItemPos(NowPage + 1);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                Debug.Log("到最后了");
            }
        }

        protected virtual void onDrag(GameObject go, PointerEventData eventData)
        {
            SetItemChange();
        }

        protected virtual void onPointerUp(GameObject go, PointerEventData eventData)
        {
            SetEndPosData();
        }

        private void SetItemChange()
        {
        }

        /// <summary>
        /// Chooses the page to snap to from the content's x when the pointer is released. The loop
        /// only acts on the child whose index equals NowPage, so its body runs at most once.
        /// _screen is the page whose left edge has been passed: at x = -1250 it is floor(1250/1100)
        /// = 1. A _screen outside the page range snaps back to NowPage.
        /// </summary>
        private void SetEndPosData()
        {
            float _contentPosX = ((RectTransform)content.transform).localPosition.x;
            for (int i = 0; i < content.childCount; i++)
            {
                if (i == NowPage)
                {
                    int _screen = Mathf.FloorToInt((-_contentPosX) / 1100);
                    if (_screen < 0 || _screen > content.childCount - 1)
                    {
                        SetCurrSelectItemPos(NowPage);
                        return;
                    }
                    // From the first page, a drag of more than 100 units past a page edge
                    // advances. At x = -150, _screen is 0 and -150 < -100, so it moves to page 1.
                    // At x = -50 it stays on page 0, and at x = 0 nothing moves.
                    if (NowPage == 0)
                    {
                        if (_contentPosX < 0)
                        {
                            if (_contentPosX < -(_screen * 1100) - 100)
                            {
                                SetCurrSelectItemPos(_screen + 1);
                            }
                            else
                            {
                                SetCurrSelectItemPos(_screen);
                            }
                        }
                    }
                    else if (NowPage == content.childCount - 1 && NowPage != 0)
                    {
                        // With NowPage 2 resting at x = -2200, x = -1800 gives _screen 1, and
                        // since -1800 > -1826 it goes to page 1. At x = -2000, x is not above
                        // -1826, so it stays on page 2. A rightward drag therefore has to exceed
                        // 374 units to go back.
                        if (_contentPosX > -(_screen * 1100) - 726)
                        {
                            SetCurrSelectItemPos(_screen);
                        }
                        else
                        {
                            SetCurrSelectItemPos(_screen + 1);
                        }
                    }
                    else
                    {

                        // Middle pages combine both rules. Going to a lower page needs x above
                        // -(_screen*1100)-726 with _screen below NowPage. Advancing needs x more
                        // than 100 units past the current edge. Anything else returns to NowPage.
                        if (_contentPosX > -(_screen * 1100) - 726 && _screen < NowPage)
                        {
                            SetCurrSelectItemPos(_screen);
                        }
                        else if (_contentPosX < -(_screen * 1100) - 100 && _screen >= NowPage)
                        {
                            SetCurrSelectItemPos(_screen + 1);
                        }
                        else
                        {
                            SetCurrSelectItemPos(NowPage);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 设置翻页位置
        /// </summary>
        /// <param name="index"></param>
        protected virtual void SetCurrSelectItemPos(int index)
        {
            // Clamps only to the last page. The lower bound depends on the back button being
            // disabled on page 0 and on the range check in SetEndPosData.
            index = index > content.childCount - 1 ? content.childCount - 1 : index;
            if (content != null)
            {
                float x = 0 - 1100 * index;
                // NowPage and the button state change only when the 0.3 s tween completes, so a
                // click made during the tween still uses the old page.
                content.DOLocalMoveX(x, 0.3f).OnComplete(() =>
                {
                    SetSelectedShow(index);
                    NowPage = index;
                });
            }
        }

        /// <summary>
        /// Sets the button flags and visibility for a page. Page 0 takes the first branch even when
        /// it is also the last page, so with a single page both buttons are hidden.
        /// </summary>
        protected virtual void SetSelectedShow(int pageIndex)
        {
            if (pageIndex == 0)
            {
                ToBack = false;
                ToNext = true;
                btn_back.gameObject.SetActive(false);
                if (content.childCount > 1)
                {
                    btn_forward.gameObject.SetActive(true);
                }
                else
                {
                    btn_forward.gameObject.SetActive(false);
                }
            }
            else if (pageIndex == content.childCount - 1)
            {
                ToBack = true;
                ToNext = false;
                btn_back.gameObject.SetActive(true);
                btn_forward.gameObject.SetActive(false);
            }
            else
            {
                ToBack = true;
                ToNext = true;
                btn_back.gameObject.SetActive(true);
                btn_forward.gameObject.SetActive(true);
            }
            NowPage = pageIndex;
        }

        /// <summary>
        /// Marks the selected page dot by scaling its selected child to one and the others to zero;
        /// their objects stay active.
        /// </summary>
        protected virtual void PageDownPointSelect(int selectIndex)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                if (i == selectIndex)
                {
                    pages[i].Find("selected").localScale = Vector3.one;
                }
                else
                {
                    pages[i].Find("selected").localScale = Vector3.zero;
                }
            }
        }

        #endregion
    }
}
