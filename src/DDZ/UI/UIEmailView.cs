/*
 * Shows the mail list in an EnhancedScroller backed by UIEmailMgr.emailDataList. initView wires up
 * the scroller, the buttons and a pulsing loading indicator. When the opening animation ends,
 * AniFinsh registers the mail events and runs UpdateEmailListView, which loads the cell prefab
 * once and reloads the scroller. The scroller's delegate calls then build an EmailItemView per
 * mail and record it in cellDic by mail id. Mail events either refresh the visible cells, or slide
 * a deleted item out and rebuild the whole list. OnDisable removes the event registration and
 * scrolls the list back to the top.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using QFramework;
using DDZ.EnhancedUI.EnhancedScroller;
using EvmeTia;


namespace DDZ.UI
{
    /// <summary>
    /// The view is its own scroller delegate, so the three EnhancedScroller methods at the end
    /// decide how many rows exist, how tall they are and what each one shows.
    /// </summary>
    public class UIEmailView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        const string BUTTON_PATH = "ContentRoot/Buttons/{0}";    // {0}按钮名称
        const string STR_EMAIL_LIST_PATH = "ContentRoot/emailList";
        const string STR_NO_EMAIL_PATH = "ContentRoot/noEmail";
        const string STR_RED_POINT_PATH = "ContentRoot/img_redPoint";

        const string STR_LOADING_TIP_PATH = "ContentRoot/loadingwintips";
        //item 动画事件
        const string AC_ITEM_DELETED = "itemDeleted";

        const int INT_FIXED_PANEL_COUNT = 3;
        const int INT_ITEM_SPACING = 3;
        int ellipsisWidth;
        /// <summary>
        /// Set to 0.3 by DeleteEmailFromList and used both as the slide duration and as the delay
        /// before the list is rebuilt.
        /// </summary>
        float deleteAniTime = 0;

        EnhancedScroller emailScroller;
        private string rankItemPrefabPath = "UI/Prefabs/View/email/item.prefab";
        /// <summary>
        /// Maps a mail id to the cell view built for it; it is cleared before every reload,
        /// refilled by GetCellView and read by SelectEmail.
        /// </summary>
        Dictionary<int,EmailItemView> cellDic = new Dictionary<int,EmailItemView>();
        /// <summary>
        /// Cached cell prefab; it stays null until the first async load in UpdateEmailListView
        /// completes, and later reloads skip the load.
        /// </summary>
        object rankInfoObj;
        GameObject loadingwintips;
        /// <summary>
        /// Stays null until the prefab is loaded, and GetNumberOfCells returns 0 while it is null,
        /// so a reload before that creates no rows.
        /// </summary>
        public EnhancedScrollerCellView cellViewPrefab;
        Button btn_close;
        Button btn_handle_all;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void initView()
        {
            base.initView();
            emailScroller = transform.Find(STR_EMAIL_LIST_PATH).GetComponent<EnhancedScroller>();
            // Makes the scroller call GetNumberOfCells, GetCellViewSize and GetCellView on this
            // view.
            emailScroller.Delegate = this;
            // The scroller invokes SelectEmail, which does nothing until the cell for
            // UIEmailMgr.initSelectId is present in cellDic.
            emailScroller.SetPaddersCallback=SelectEmail;

            loadingwintips = transform.Find(STR_LOADING_TIP_PATH).gameObject;
            // The loading indicator stays visible until UpdateData runs or the wait in OpemWinIE
            // ends.
            loadingwintips.SetActive(true);

            Transform ContentRoot = transform.Find("ContentRoot");
            btn_close = ContentRoot.Find("UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            btn_handle_all = ContentRoot.Find("Buttons/btn_handle_all").GetComponent<Button>();

            RegisterBtnClickEvent();
            // Stops an earlier run so that repeated initView calls leave one indicator coroutine
            // instead of two restarting the same tweens.
            if (openWinIeCoroutine != null)
            {
                StopCoroutine(openWinIeCoroutine);
            }
            openWinIeCoroutine = StartCoroutine(OpemWinIE());
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<GAManager>.Instance.track("UIEmailViewOpen");
        }

        /// <summary>
        /// Applies a pending selection only once: when initSelectId is positive and its cell is
        /// already in cellDic, it passes the matching mail data to that cell and resets
        /// initSelectId to -1, so later callbacks do nothing.
        /// </summary>
        private void SelectEmail()
        {
            if (Singleton<UIEmailMgr>.Instance.initSelectId > 0 && cellDic.ContainsKey(Singleton<UIEmailMgr>.Instance.initSelectId))
            {
                for (int i = 0; i < Singleton<UIEmailMgr>.Instance.emailDataList.Count; i++)
                {
                    if (Singleton<UIEmailMgr>.Instance.emailDataList[i].id == Singleton<UIEmailMgr>.Instance.initSelectId)
                    {
                        cellDic[Singleton<UIEmailMgr>.Instance.initSelectId].SelectEmail(Singleton<UIEmailMgr>.Instance.emailDataList[i]);
                        Singleton<UIEmailMgr>.Instance.initSelectId = -1;
                    }
                }
            }
        }


        Coroutine openWinIeCoroutine;

        /// <summary>
        /// 打开弹窗的动画
        /// </summary>
        /// <returns></returns>
        public IEnumerator OpemWinIE()
        {
            // Waits one frame before touching the indicator children.
            yield return 0;
            for (int i = 0; i < loadingwintips.transform.childCount; i++)
            {
                // Later children start smaller, each 0.1 below the one before: child 0 at 0.9 and
                // child 2 at 0.7.
                loadingwintips.transform.GetChild(i).transform.localScale = new Vector3(1-(i+1)*0.1f, 1-(i+1)*0.1f, 1-(i+1)*0.1f);
                // Kills tweens left over from a previous opening so the looping scale and fade
                // chains never run twice on one child.
                loadingwintips.transform.GetChild(i).DOKill();
                loadingwintips.transform.GetChild(i).GetComponent<Image>().DOKill();
                CircleAni(loadingwintips.transform.GetChild(i), i);
            }
            // Hides the indicator after GetWaitForSeconds(60) even if no data has arrived;
            // UpdateData normally hides it sooner.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(60);
            loadingwintips.SetActive(false);

        }


        /// <summary>
        /// Starts two endless chains per child, one on scale and one on image alpha. The first step
        /// lasts i*0.06 s, so child 0 jumps at once and child 3 takes 0.18 s, which staggers the
        /// children into a wave. After that each chain shrinks to 0.55 scale or fades to 0.3 alpha
        /// over 0.42 s, then hands over to AgainScale and AgainColor.
        /// </summary>
        private void CircleAni(Transform trans, int i)
        {
            trans.DOScale(Vector3.one, i * 0.06f).onComplete += () =>
            {
                trans.DOScale(new Vector3(0.55f, 0.55f, 0.55f), 0.42f).onComplete += () =>
                {
                    AgainScale(trans);
                };

            };
            trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), i * 0.06f).onComplete += () =>
            {
                trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.42f).onComplete += () =>
                {
                    AgainColor(trans);
                };
            };
        }

        /// <summary>
        /// 重复动画
        /// </summary>
        /// <param name="trans"></param>
        private void AgainScale(Transform trans)
        {
            // Loops by starting the next tween from each onComplete rather than by direct
            // recursion, so the call stack does not grow. One cycle takes 0.84 s, and the loop
            // runs until the transform's tweens are killed with DOKill.
            trans.DOScale(Vector3.one, 0.42f).onComplete += () =>
            {
                trans.DOScale(new Vector3(0.55f, 0.55f, 0.55f), 0.42f).onComplete += () =>
                {
                    AgainScale(trans);
                };
            };
        }

        private void AgainColor(Transform trans)
        {
            // The same 0.84 s loop as AgainScale, applied to the Image colour: RGB stays white
            // while alpha goes to 1 and then to 0.3, and it stops only when the Image's tweens are
            // killed.
            trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.42f).onComplete += () =>
            {
                trans.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.3f), 0.42f).onComplete += () =>
                {
                    AgainColor(trans);
                };
            };
        }


        #region 更新邮箱列表

        /// <summary>
        /// 初始化列表
        /// </summary>
        /// <returns></returns>
        IEnumerator UpdateEmailListView()
        {
            // Cleared first because GetCellView adds each mail id with Dictionary.Add, which would
            // throw on an id left over from the previous build.
            cellDic.Clear();
            if (rankInfoObj == null)
            {
                // On the first open the prefab is loaded asynchronously and cached in rankInfoObj,
                // and the scroller is rebuilt inside the callback once the prefab exists.
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(rankItemPrefabPath, typeof(GameObject), (pref) =>
                {
                    rankInfoObj = pref;
                    cellViewPrefab = (rankInfoObj as GameObject).GetComponent<EnhancedScrollerCellView>();
                    // ClearAll before ReloadData discards the old cells, so each row is built
                    // again through GetCellView and added to cellDic again.
                    emailScroller.ClearAll();
                    emailScroller.ReloadData();
                    UpdateData();
                },true);

            }
            else
            {
                // Later calls reuse the cached prefab and rebuild at once.
                cellViewPrefab = (rankInfoObj as GameObject).GetComponent<EnhancedScrollerCellView>();
                emailScroller.ClearAll();
                emailScroller.ReloadData();
                UpdateData();
            }
        }
        /// <summary>
        /// 刷新列表显示
        /// </summary>
        public void RefreshEmailList()
        {
            // Redraws only the cells currently shown, without reloading the data or touching
            // cellDic; it is bound to UI_MAIl_Item.
            emailScroller.RefreshActiveCellViews();
        }

        /// <summary>
        /// Runs when the opening animation ends. The list is built only if DDZUIMgr still reports
        /// this window as active, so a window closed during the animation does not load.
        /// </summary>
        protected override void AniFinsh()
        {
            RegisterEventHandler();
            transform.Find(STR_EMAIL_LIST_PATH).gameObject.SetActive(true);
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIEmailView>())
            {
                StartCoroutine(UpdateEmailListView());
            }
        }


        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<GAManager>.Instance.track("UIEmailViewOpenClose");
            // Pairs with RegisterEventHandler in AniFinsh, so the three mail events reach this
            // view only while it is enabled and after its opening animation has finished.
            UnRegisterEventHandler();
            SetOriCotentTextPosition();
        }
        void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EGameEvent.UI_MAIl_All, RefreshWindow);
            EventCenter.Instance.Register(EGameEvent.UI_MAIl_Item, RefreshEmailList);
            EventCenter.Instance.Register(EGameEvent.UI_MAIl_Adjust, AdjustEmailWindow);
        }

        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EGameEvent.UI_MAIl_All, RefreshWindow);
            EventCenter.Instance.Unregister(EGameEvent.UI_MAIl_Item, RefreshEmailList);
            EventCenter.Instance.Unregister(EGameEvent.UI_MAIl_Adjust, AdjustEmailWindow);
        }
        /// <summary>
        /// 关闭界面时归零
        /// </summary>
        void SetOriCotentTextPosition()
        {
            QDebug.Log("SetOriPosition");
            // In a ScrollRect a normalized position of (1,1) is the top-left, so the next opening
            // starts at the first mail.
            transform.Find(STR_EMAIL_LIST_PATH).GetComponent<ScrollRect>().normalizedPosition = Vector2.one;
        }

        #endregion

        private void RefreshWindow()
        {
            // Slides out the item that UIEmailMgr stored as delectEmailItem, with leftCount 0 so
            // that a full list rebuild is scheduled, then drops the reference.
            DeleteEmailFromList(Singleton<UIEmailMgr>.Instance.delectEmailItem, 0);
            Singleton<UIEmailMgr>.Instance.delectEmailItem = null;
        }


        #region Button

        private void RegisterBtnClickEvent()
        {
            btn_close.onClick.AddListener(() =>
            {
                // The window is closed inside the callback passed along with the close sound.
                SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", () =>
                {
                    Singleton<UIEmailMgr>.Instance.CloseWindow();
                });
            });
            btn_handle_all.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Only sends the handle_all request; nothing in the view changes here.
                handleAll();
            });
        }

        private void SetRedPointNum()
        {
            int unReadCount = Singleton<UIEmailMgr>.Instance.GetUnReadEmailCount();
            QDebug.Log("UIEmailView.SetRedPointNum unReadCount=" + unReadCount);
            transform.Find(STR_RED_POINT_PATH).gameObject.SetActive(false);
        }
        private void SetNoEamilPic()
        {

            if (Singleton<UIEmailMgr>.Instance.emailDataList.Count == 0)
            {
                transform.Find(STR_NO_EMAIL_PATH).gameObject.SetActive(true);
            }
            else
            {
                transform.Find(STR_NO_EMAIL_PATH).gameObject.SetActive(false);
            }
            // The handle-all button shows only while UIEmailMgr.isGetReceive returns true.
            btn_handle_all.gameObject.SetActive(Singleton<UIEmailMgr>.Instance.isGetReceive());

        }

        #endregion


        #region update data

        /// <summary>
        /// Called after each rebuild: it logs the unread count, updates the empty-list picture and
        /// the handle-all button, and hides the loading indicator.
        /// </summary>
        public void UpdateData()
        {
            SetRedPointNum();
            SetNoEamilPic();
            loadingwintips.SetActive(false);
        }


        //领取邮件中的所有附件
        private void handleAll()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("message", "handle_all"));
        }



        #endregion

        #region Delete email

        /// <summary>
        /// 从列表中删除邮件
        /// </summary>
        public void DeleteEmailFromList(GameObject emailItem, int leftCount)
        {
            deleteAniTime = 0.3f;//节点的动画时间
            float scale = emailItem.GetComponent<RectTransform>().sizeDelta.x;
            // Moves the item left by its own width, so it slides fully out of its slot; a width of
            // 640 ends at local x -640.
            emailItem.transform.DOLocalMoveX(-scale, deleteAniTime);
            QDebug.Log("AnimeControl DeleteEmail");
            if (leftCount==0)
            {
                // Invoke looks the method up by name at run time, so AdjustEmailWindow must keep
                // this name. A non-zero leftCount only animates and leaves the rebuild to a later
                // call.
                Invoke("AdjustEmailWindow", deleteAniTime);
            }

        }

        /// <summary>
        /// Rebuilds the whole list, either 0.3 s after the last deletion or when UI_MAIl_Adjust
        /// fires.
        /// </summary>
        private void AdjustEmailWindow()
        {
            StartCoroutine(UpdateEmailListView());
        }
        #endregion


        #region EnhancedScroller

        /// <summary>
        /// 获取cell的数量，通过邮件列表控制数量
        /// </summary>
        /// <param name="scroller">Scroller.</param>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            if (!cellViewPrefab)
            {
                return 0;
            }
            QDebug.Log("emailCount=" + Singleton<UIEmailMgr>.Instance.emailDataList.Count);
            return Singleton<UIEmailMgr>.Instance.emailDataList.Count;
        }

        /// <summary>
        /// 获取cell的尺寸
        /// </summary>
        /// <returns>The cell view size.</returns>
        /// <param name="scroller">Scroller.</param>
        /// <param name="dataIndex">Data index.</param>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row is 125 units tall, whatever its mail contains.
            return 125;
        }

        /// <summary>
        /// 获取一个cell，并且传入数据
        /// </summary>
        /// <returns>The cell view.</returns>
        /// <param name="scroller">Scroller.</param>
        /// <param name="dataIndex">Data index.</param>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller hands back a recycled or new instance of the prefab, cast to
            // EmailItemView.
            EmailItemView cellView = scroller.GetCellView(cellViewPrefab) as EmailItemView;
            cellView.name = "Cell " + dataIndex.ToString();
            // SetData reads the mail at cellIndex. A failure there, or a repeated id in
            // cellDic.Add, lands in the catch, which logs the list size and the index; the cell is
            // returned either way.
            try
            {
                cellView.SetData(dataIndex, Singleton<UIEmailMgr>.Instance.emailDataList[cellIndex]);
                cellDic.Add(Singleton<UIEmailMgr>.Instance.emailDataList[cellIndex].id, cellView);
            }
            catch (System.Exception)
            {
                QDebug.LogError("emailListCout=" + Singleton<UIEmailMgr>.Instance.emailDataList.Count + ", cellIndex=" + cellIndex);
            }
            return cellView;
        }
        #endregion


    }
}
