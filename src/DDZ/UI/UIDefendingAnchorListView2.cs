/*
 * Shows the defending-anchor list as one vertical scroll grouped by category, and sends the player
 * to the next window when the main-window event arrives. Start shows the setting button only when
 * the manager's second list data has isAnchor equal to 1. InitList then adds a title and a layout
 * of anchor items for each showList entry. The event handler is registered only while the window
 * is enabled, and it picks between the seven-star and regular select and main views.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

namespace DDZ.UI
{
    public class UIDefendingAnchorListView2 : UIAniBaseView
    {
        #region --UI组件--

        protected Button btn_x;
        protected Transform contentRoot;
        protected Button anchorSetting;
        protected Transform scrollView;

        protected GameObject titleItem;
        protected GameObject achorItem;
        protected GameObject anchorLayout;

        #endregion

        #region --功能函数--

        /// <summary>
        /// Binds children by fixed paths under ContentRoot. Listeners are cleared first, so calling
        /// initView again does not stack handlers.
        /// </summary>
        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            scrollView = contentRoot.Find("ScrollView/Viewport/Content");

            titleItem = contentRoot.Find("prefabs/titleItem").gameObject;
            achorItem = contentRoot.Find("prefabs/achorItem").gameObject;
            anchorLayout = contentRoot.Find("prefabs/itemLayout").gameObject;

            btn_x = contentRoot.Find("btn_close").GetComponent<Button>();
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorListView2>();
            });

            anchorSetting = contentRoot.Find("anchorSetting").GetComponent<Button>();
            anchorSetting.onClick.RemoveAllListeners();
            anchorSetting.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSettingView>();
            });
        }

        void Start()
        {
            anchorSetting.gameObject.SetActive(Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.isAnchor == 1);
            InitList();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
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

        /// <summary>
        /// For each category, instantiates a title item and then a layout named anchorLayout plus
        /// its index, and fills that layout with one item per anchor. All items in category i are
        /// named listItem plus i. Components are added when the prefabs lack them.
        /// </summary>
        void InitList()
        {
            List<DefendingAnchorList> _list = Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.showList;
            for (int i = 0; i < _list.Count; i++)
            {
                Transform tf = GameObject.Instantiate(titleItem, scrollView).transform;
                DefendingAnchorListTitleItem titleItemInfo = tf.GetComponent<DefendingAnchorListTitleItem>();
                if (titleItemInfo == null)
                {
                    titleItemInfo = tf.gameObject.AddComponent<DefendingAnchorListTitleItem>();
                }
                titleItemInfo.InitItemInfo(_list[i]);
                tf.name = "titleItem" + i;

                Transform lt = GameObject.Instantiate(anchorLayout, scrollView).transform;
                lt.name = "anchorLayout" + i;

                for (int j = 0; j < _list[i].anchorList.Count; j++)
                {
                    // Finds the layout again by the name just given to it, so each anchor lands
                    // under its own category's layout.
                    Transform ltf = GameObject.Instantiate(achorItem, scrollView.Find("anchorLayout" + i)).transform;
                    DefendingAnchorListItem2 ltItemInfo = ltf.GetComponent<DefendingAnchorListItem2>();
                    if (ltItemInfo == null)
                    {
                        ltItemInfo = ltf.gameObject.AddComponent<DefendingAnchorListItem2>();
                    }
                    ltItemInfo.InitItemInfo(_list[i].anchorList[j]);
                    ltf.name = "listItem" + i;
                }
            }
            // Forces the layout groups to compute their sizes now, so the scroll content reaches
            // its final height in this frame instead of after the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollView.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Follows the same routing as the paged list, but reads _defendAnchorListData2 and sends
        /// SendAnchorList2 on failure. When a select or main view is opened, it picks the variant
        /// ending in 2 if IsSevenStarDefendingAnchor returns true. Null match info returns early
        /// and leaves this window open.
        /// </summary>
        private void OpenDefendingAnchorMain()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo != null && Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.isOk == 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorListView2>();
                GameCommon.ShowTips(Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.tip);
                Singleton<DefendingAnchorMgr>.Instance.SendAnchorList2();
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
                if (Singleton<DefendingAnchorMgr>.Instance._defendAnchorListData2.isAnchor == 1)
                {
                    if (UserData.Instance.userId == Singleton<DefendingAnchorMgr>.Instance.anchorId && Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.state == MatchStateEnum.WAIT_HEROES)
                    {
                        //如果是七星守擂
                        if(Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSelectView2>();
                        else 
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorSelectView>();
                    }
                    else
                    {
                        if(Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView2>();
                        else
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView>();
                    }
                }
                else
                {
                    if(Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView2>();
                    else
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView>();
                }
            }

            // Reached on every path except the isOk failure and the null return, so the list
            // closes after the next window has been opened.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorListView2>();
        }


        #endregion
    }
}
