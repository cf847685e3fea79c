/*
 * Runs the top bar of a card table: an exit button, a collapsible right-hand menu of buttons, and
 * an activity strip holding a timed free-loss icon and a charge icon loaded from a prefab. Init
 * finds the child objects once, builds the menu entry lists through UpdateBtnsStatus and registers
 * click handlers, so it must run before the EventCenter handlers that OnEnable subscribes. Menu
 * entries live in three parallel lists indexed together, with btnCount as their length.
 * PullDownMenu and PackUpMenu animate those entries by index with DOTween sequences and share the
 * isMoving flag, so a request that arrives during an animation is dropped. Update counts the
 * free-loss timer down every frame.
 */
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    
    public class XLTopComponent : MonoBehaviour
    {
        /// <summary>
        /// Parallel lists: index i in canvasArray, btnArray and transArray is the same menu entry,
        /// and UpdateBtnsStatus adds to all three together, so after it runs btnCount equals each
        /// list's Count.
        /// </summary>
        private List<CanvasGroup> canvasArray = new List<CanvasGroup>();
        private List<UIButtonScale> btnArray = new List<UIButtonScale>();
        private List<RectTransform> transArray = new List<RectTransform>();
        private int btnCount = 0;

        private Transform SelfTrans;
        private UIButtonScale btnExit;

        //右边下拉菜单
        private RectTransform downPartTrans;
        private CanvasGroup downPartCanvas;
        /// <summary>
        /// Set true when either menu animation starts and cleared by that animation's final
        /// callback.
        /// </summary>
        private bool isMoving = false;
        private Button pullDownButton;
        private CanvasGroup pullDownCanvas;

        //限时免输    
        private Button _MianshuBtn;
        private Text _MianshuDesc;
        private GameObject _MianshuTimeGo;
        private Text _MianshuTimeTxt;
        /// <summary>
        /// Guards the one-time lookups in Init; the observer-table hide above the guard still runs
        /// on every call.
        /// </summary>
        private bool hasInit = false;
        private GameObject _boxMenu_redpoint;
        private GameObject _boxDecoration_redpoint;
        private GameObject _boxSetting_redpoint;
        private Transform TopRight;
        
        private Transform TopRightActivity;

        private RectTransform MianshuBtnRT;

        #region ButtonOpt
        /// <summary>
        /// Seconds per animation step; the container's fade and scale use five steps, which is 0.3
        /// seconds.
        /// </summary>
        const float moveTime = 0.06f;

        private UnityEngine.UI.Button _sharkChargeBtn;
        private bool _isCallSharkBtnInit = false;

        /// <summary>
        /// Every menu entry handler except BtnTask performs its action and then collapses the menu
        /// with PackUpMenu; the buttons are found by name under TopRight, so renaming a child
        /// breaks the lookup.
        /// </summary>
        void RegisterBtnsEventFunc()
        {
            // Clears the table-to-table and in-game flags and the target task result around the
            // room-leave message; BankruptToLobby follows the same sequence and also sets a
            // bankrupt flag.
            GameCommon.RegisterButtonClickEvent(btnExit, (btn) =>
            {
                string[] args = {"card1", "system", "card2", "tuichu"};
                Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                MonoSingleton<XLManager>.Instance.inGame = false;
                MonoSingleton<XLManager>.Instance.DealChangeTableInfo();
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", args);
                TableMsgSender.Instance.SendMsg_RoomLeave();
                Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
            }, true);

            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn0"), (btn) =>
            {
                string[] args = { "card1", "system", "card2","shouqi" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", args);
                PackUpMenu();
            }, true);

            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn1"), (btn) =>
            {
                string[] args = { "card1", "system", "card2", "zhuangban" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", args);
                Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
                Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
                PackUpMenu();
            }, true);

            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn2"), (btn) =>
            {
                string[] args = { "card1", "system", "card2", "shezhi" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", args);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>(null, null);
                PackUpMenu();
            }, true);

            // Tracking for this entry happens inside OnClickRuleButton.
            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn3"), (btn) =>
            {
                OnClickRuleButton();
                PackUpMenu();
            }, true);

            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn4"), (btn) =>
            {
                string[] args = { "card1", "system", "card2", "huanbuju" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", args);
                GameCommon.ShowTips("下次对局将切换成畅玩版布局");
                PackUpMenu();
            }, true);
            
            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn5"), (btn) =>
            {
                //换肤操作
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UINianPaiSettingView>(null, null);
                PackUpMenu();
            }, true);

            GameCommon.RegisterButtonClickEvent(TopRight.Find("BtnTask"), (btn) =>
            {
                MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false);
            }, true);
        }
        #endregion

        /// <summary>
        /// Handler for UI_BANKRUPT_TO_LOBBY; it marks the leave as bankrupt-driven before the same
        /// leave steps the exit button uses.
        /// </summary>
        private void BankruptToLobby()
        {
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            MonoSingleton<XLManager>.Instance.inGame = false;
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
            MonoSingleton<XLManager>.Instance.DealChangeTableInfo();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            Singleton<TargetTaskMgr>.Instance.targetTaskResult = null;
        }

        /// <summary>
        /// The observer-table check comes before the hasInit guard, so the bar is hidden by zero
        /// scale on every call, not only the first.
        /// </summary>
        public void Init()
        {
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                this.transform.localScale = Vector3.zero;
            }
            if (hasInit) return;
            hasInit = true;
            SelfTrans = transform;
            btnExit = SelfTrans.Find("btn_exit").GetComponent<UIButtonScale>();
            TopRight = SelfTrans.Find("TopRight");
            //右边
            downPartTrans = TopRight.Find("downPart").GetComponent<RectTransform>();
            downPartCanvas = downPartTrans.GetComponent<CanvasGroup>();

            _boxMenu_redpoint = TopRight.Find("BtnMenu/redpoint").gameObject;
            _boxDecoration_redpoint = TopRight.Find("Btn1/redpoint").gameObject;
            _boxSetting_redpoint = TopRight.Find("Btn2/redpoint").gameObject;
            pullDownButton = TopRight.Find("BtnMenu").GetComponent<UIButtonScale>();
            pullDownCanvas = TopRight.Find("BtnMenu").GetComponent<CanvasGroup>();

            // The menu button opens the menu; closing it goes through the entry handlers or
            // PackUpMenu.
            GameCommon.RegisterButtonClickEvent(pullDownButton, PullDownMenu, true);
            //右侧活动入口
            TopRightActivity = SelfTrans.Find("TopRightActivity");

            _MianshuBtn = SelfTrans.Find("TopRightActivity/btn_mianshu").GetComponent<Button>();
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = SelfTrans.Find("TopRightActivity/btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = _MianshuBtn.transform.Find("btn_MianshuCommon/time/txt").GetComponent<Text>();
            MianshuBtnRT = _MianshuBtn.gameObject.GetComponent<RectTransform>();

            // UpdateBtnsStatus needs TopRight and downPartTrans, which are found above, and it
            // ends by putting the menu in its collapsed state.
            UpdateBtnsStatus();
            RegisterBtnsEventFunc();
            ShowSharkChargeIcon();
            UpdateMianshuIcon();

            // While the activity strip is inactive, Update returns at its first check, so the
            // free-loss countdown does not run.
            TopRightActivity.gameObject.SetActiveEx(false);
            if (MonoSingleton<LobbyMgr>.Instance.isQuickStart)
            {
                // In quick-start mode the exit button stays disabled until a delayed callback,
                // given 3 as its delay, re-enables it.
                btnExit.enabled = false;
                Timer.DelayCallBack(3, (obj) =>
                {
                    btnExit.enabled = true;
                });
            }
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                btnExit.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Every event registered here is unregistered in OnDisable with the same handler, so a
        /// disabled bar receives none of them.
        /// </summary>
        public void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_MIANSHU_UPDATE, UpdateMianshuIcon);
            EventCenter.Instance.Register(UIEventType.XL_UpdateTopBtns, UpdateBtnsStatus);
            EventCenter.Instance.Register(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, Updateredpoint);
            EventCenter.Instance.Register(UIEventType.XL_EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Register(UIEventType.XL_LeaveObResetTable, LeaveObResetTable);
            EventCenter.Instance.Register(UIEventType.XL_UpdateBackState, UpdateBackState);
            EventCenter.Instance.Register(UIEventType.UI_BANKRUPT_TO_LOBBY, BankruptToLobby);
        }

        public void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_MIANSHU_UPDATE, UpdateMianshuIcon);
            EventCenter.Instance.Unregister(UIEventType.XL_UpdateTopBtns, UpdateBtnsStatus);
            EventCenter.Instance.Unregister(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, Updateredpoint);
            EventCenter.Instance.Unregister(UIEventType.XL_EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Unregister(UIEventType.XL_LeaveObResetTable, LeaveObResetTable);
            EventCenter.Instance.Unregister(UIEventType.XL_UpdateBackState, UpdateBackState);
            EventCenter.Instance.Unregister(UIEventType.UI_BANKRUPT_TO_LOBBY, BankruptToLobby);
        }
        
        /// <summary>
        /// Hides the bar by scaling it to zero, and only on an observer table; LeaveObResetTable
        /// restores scale one unconditionally.
        /// </summary>
        private void EnterObClearTable()
        {
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                this.transform.localScale = Vector3.zero;
            }
        }
        
        private void LeaveObResetTable()
        {
            this.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Puts the menu in its collapsed state with no animation: the container is squashed to a
        /// quarter height and made transparent, each entry is made transparent and scaled to zero,
        /// and the menu button is fully shown. Entries are null-checked because an entry object may
        /// lack the component.
        /// </summary>
        public void InitSetting()
        {
            downPartTrans.localScale = new Vector3(1, 0.25f, 1);
            downPartCanvas.alpha = 0;
            for (int i = 0; i < canvasArray.Count; i++)
            {
                if (canvasArray[i])
                {
                    canvasArray[i].alpha = 0;
                }
                if (transArray[i])
                {
                    transArray[i].localScale = Vector3.zero;
                }
            }
            pullDownButton.transform.localScale = Vector3.one;
            pullDownCanvas.alpha = 1;
        }
        /// <summary>
        /// Sends XL_UPDATE_TUOGUAN with the negation of the current isTuoGuan, and sends nothing
        /// when canTuoGuan is false.
        /// </summary>
        public void OnClickTuoGuan()
        {
            if (MonoSingleton<XLManager>.Instance.canTuoGuan)
                EventCenter.Instance.SendEvent(UIEventType.XL_UPDATE_TUOGUAN, !MonoSingleton<XLManager>.Instance.isTuoGuan);
        }
        /// <summary>
        /// Collapses the menu. It first snaps everything to the fully open state so the tweens
        /// start from known values. The container fade and shrink run as separate tweens in
        /// parallel with a sequence that hides entries from the highest index down to 0, then
        /// restores the menu button. Example: with btnCount 5 the sequence has six 0.06 s steps, so
        /// 0.36 s, while the container finishes at 0.3 s.
        /// </summary>
        public void PackUpMenu()
        {
            if (isMoving)
                return;
            isMoving = true;
            downPartTrans.localScale = new Vector3(1, 1, 1);
            downPartCanvas.alpha = 1;
            for (int i = 0; i < btnCount; i++)
            {
                if (canvasArray[i])
                {
                    canvasArray[i].alpha = 1;
                }
                if (transArray[i])
                {
                    transArray[i].localScale = Vector3.one;
                }
            }
            pullDownButton.transform.localScale = Vector3.zero;
            pullDownCanvas.alpha = 0;
            // These two tweens are not part of seq, so they start at once and run beside it.
            downPartTrans.DOScale(new Vector3(1, 0.25f, 1), moveTime * 5);
            DOTween.To(() => { return downPartCanvas.alpha; }, v => { downPartCanvas.alpha = v; }, 0, moveTime * 5);
            Sequence seq = DOTween.Sequence();
            // Entries 4 and 5 are tweened only when they exist. Entries 3 to 0 below are tweened
            // unconditionally, so the list needs at least four entries.
            if (btnCount >= 5)
            {
                seq.Append(DOTween.To(() => { return canvasArray[4].alpha; }, v => { canvasArray[4].alpha = v; }, 0, moveTime));
                seq.Join(DOTween.To(() => { return transArray[4].localScale; }, v => { transArray[4].localScale = v; }, Vector3.zero, moveTime));
                // btnCount can reach 7 (five regular buttons, skin and task), but index 6 is never
                // animated here. Here its alpha and scale are set only by the loop above.
                if (btnCount == 6)
                {
                    seq.Append(DOTween.To(() => { return canvasArray[5].alpha; }, v => { canvasArray[5].alpha = v; }, 0, moveTime));
                    seq.Join(DOTween.To(() => { return transArray[5].localScale; }, v => { transArray[5].localScale = v; }, Vector3.zero, moveTime));
                }
            }
                seq.Append(DOTween.To(() => { return canvasArray[3].alpha; }, v => { canvasArray[3].alpha = v; }, 0, moveTime));
                seq.Join(DOTween.To(() => { return transArray[3].localScale; }, v => { transArray[3].localScale = v; }, Vector3.zero, moveTime));
                seq.Append(DOTween.To(() => { return canvasArray[2].alpha; }, v => { canvasArray[2].alpha = v; }, 0, moveTime));
                seq.Join(DOTween.To(() => { return transArray[2].localScale; }, v => { transArray[2].localScale = v; }, Vector3.zero, moveTime));
                seq.Append(DOTween.To(() => { return canvasArray[1].alpha; }, v => { canvasArray[1].alpha = v; }, 0, moveTime));
                seq.Join(DOTween.To(() => { return transArray[1].localScale; }, v => { transArray[1].localScale = v; }, Vector3.zero, moveTime));
                seq.Append(DOTween.To(() => { return canvasArray[0].alpha; }, v => { canvasArray[0].alpha = v; }, 0, moveTime));
                seq.Join(DOTween.To(() => { return transArray[0].localScale; }, v => { transArray[0].localScale = v; }, Vector3.zero, moveTime));
            // The menu button fades in and scales up together, because Join runs a tween at the
            // same time as the preceding Append.
            seq.Append(DOTween.To(() => { return pullDownCanvas.alpha; }, v => { pullDownCanvas.alpha = v; }, 1, moveTime));
            seq.Join(pullDownButton.transform.DOScale(Vector3.one, moveTime));
            seq.AppendCallback(() =>
            {
                // The container ends at zero scale rather than the quarter height that InitSetting
                // uses.
                downPartTrans.localScale = Vector3.zero;
                isMoving = false;
            });
        }
        /// <summary>
        /// Opens the menu in the reverse order of PackUpMenu. It snaps to the collapsed state, then
        /// fades and shrinks the menu button, and then reveals entries from index 0 upward.
        /// Example: with btnCount 7 the sequence has one button step and seven entry steps, so it
        /// takes 0.48 s, and the container tweens started in the callback end at 0.36 s.
        /// </summary>
        public void PullDownMenu()
        {
            if (isMoving)
                return;
            isMoving = true;
            string[] args = {"card1", "system", "card2", "menu"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", args);
            downPartTrans.localScale = new Vector3(1, 0.25f, 1);
            downPartCanvas.alpha = 0;
            for (int i = 0; i < btnCount; i++)
            {
                if (canvasArray[i])
                {
                    canvasArray[i].alpha = 0;
                }
                if (transArray[i])
                {
                    transArray[i].localScale = Vector3.zero;
                }
            }
            pullDownButton.transform.localScale = Vector3.one;
            pullDownCanvas.alpha = 1;
            Sequence seq = DOTween.Sequence();
            seq.Append(DOTween.To(() => { return pullDownCanvas.alpha; }, v => { pullDownCanvas.alpha = v; }, 0, moveTime));
            seq.Join(pullDownButton.transform.DOScale(Vector3.zero, moveTime));
            // This callback fires after the first step. It starts entry 0's scale and the
            // container's fade and scale outside the sequence, so they overlap the entry alpha
            // steps that follow.
            seq.AppendCallback(() =>
            {
                DOTween.To(() => { return transArray[0].localScale; }, v => { transArray[0].localScale = v; }, Vector3.one, moveTime);
                DOTween.To(() => { return downPartCanvas.alpha; }, v => { downPartCanvas.alpha = v; }, 1, moveTime * 5);
                downPartTrans.DOScale(Vector3.one, moveTime * 5);
            });
                seq.Append(DOTween.To(() => { return canvasArray[0].alpha; }, v => { canvasArray[0].alpha = v; }, 1, moveTime));
                seq.Append(DOTween.To(() => { return canvasArray[1].alpha; }, v => { canvasArray[1].alpha = v; }, 1, moveTime));
                seq.Join(DOTween.To(() => { return transArray[1].localScale; }, v => { transArray[1].localScale = v; }, Vector3.one, moveTime));
                seq.Append(DOTween.To(() => { return canvasArray[2].alpha; }, v => { canvasArray[2].alpha = v; }, 1, moveTime));
                seq.Join(DOTween.To(() => { return transArray[2].localScale; }, v => { transArray[2].localScale = v; }, Vector3.one, moveTime));
                seq.Append(DOTween.To(() => { return canvasArray[3].alpha; }, v => { canvasArray[3].alpha = v; }, 1, moveTime));
                seq.Join(DOTween.To(() => { return transArray[3].localScale; }, v => { transArray[3].localScale = v; }, Vector3.one, moveTime));
            // Entries 4, 5 and 6 are appended only when btnCount reaches 5, 6 and 7.
            if (btnCount >= 5)
            {
                seq.Append(DOTween.To(() => { return canvasArray[4].alpha; }, v => { canvasArray[4].alpha = v; }, 1, moveTime));
                seq.Join(DOTween.To(() => { return transArray[4].localScale; }, v => { transArray[4].localScale = v; }, Vector3.one, moveTime));
                if (btnCount >= 6)
                {
                    seq.Append(DOTween.To(() => { return canvasArray[5].alpha; }, v => { canvasArray[5].alpha = v; }, 1, moveTime));
                    seq.Join(DOTween.To(() => { return transArray[5].localScale; }, v => { transArray[5].localScale = v; }, Vector3.one, moveTime));
                }
                if (btnCount >= 7)
                {
                    seq.Append(DOTween.To(() => { return canvasArray[6].alpha; }, v => { canvasArray[6].alpha = v; }, 1, moveTime));
                    seq.Join(DOTween.To(() => { return transArray[6].localScale; }, v => { transArray[6].localScale = v; }, Vector3.one, moveTime));
                }
            }
            seq.AppendCallback(() =>
            {
                isMoving = false;
            });
        }

        /// <summary>
        /// When the manager says the icon should not show, it hides any existing instance and
        /// stops. On the first call it loads a prefab asynchronously, choosing the path by a
        /// channel check, and _sharkChargeBtn stays null until the load callback runs. Later calls
        /// reuse that instance. In both cases the desc and desc2 labels are set as opposites by
        /// IsPrivilege, so exactly one of them is visible.
        /// </summary>
        public void ShowSharkChargeIcon()
        {
            if (!MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon)
            {
                if (_sharkChargeBtn != null)
                {
                    _sharkChargeBtn.gameObject.SetActiveEx(false);
                }
                return;
            }

            if (_sharkChargeBtn == null)
            {
                string path = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";

                if (Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel("DOUYINZB"))
                {
                    path = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }
                // The parent is looked up before the load starts; the callback checks both it and
                // the loaded object for null before creating the instance.
                Transform btnParent = transform.Find("TopRightActivity");

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(GameObject), (obj) =>
                {
                    if (obj != null && btnParent != null)
                    {
                        Button obj1 = (obj as GameObject).GetComponent<Button>();
                        _sharkChargeBtn = Instantiate(obj1, btnParent);
                        // Moving it to the last sibling places it after the other children of the
                        // activity strip; the reuse branch does the same on each call.
                        _sharkChargeBtn.transform.SetAsLastSibling();
                        _sharkChargeBtn.onClick.RemoveAllListeners();
                        _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                        _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                        _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    }
                }, true);
            }
            else
            {
                _sharkChargeBtn.gameObject.SetActiveEx(true);
                _sharkChargeBtn.transform.SetAsLastSibling();
                _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
            }
        }

        private void SharkChargeBtnFunc()
        {
            // The argument 2 is passed through unchanged to the manager.
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }

        /// <summary>
        /// Only hides an instance that already exists; a load still in progress creates the button
        /// later.
        /// </summary>
        public void HideSharkChargeIcon()
        {
            if (_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActiveEx(false);
            }
        }

        //限时免输
        private void OpenMianshu()
        {
            if(Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {   
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>();
                MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinPopMianShu");
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        /// <summary>
        /// Shows the button when info exists and showIcon is 1, then hides it again if
        /// showTimestamp has already passed. Example: showTimestamp 1000 at time 1005 gives -5, so
        /// it is hidden. At exactly 0 it stays shown, and Update hides it on its next frame because
        /// Update uses &lt;= 0.
        /// </summary>
        private void UpdateMianshuIcon()
        {
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {
                if (_MianshuBtn)
                    _MianshuBtn.gameObject.SetActive(true);
                if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0 && _MianshuBtn)
                    _MianshuBtn.gameObject.SetActive(false);
            }else if (_MianshuBtn) 
                _MianshuBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Counts frames while the free-loss button is visible and drives the swap between its
        /// description and its timer label.
        /// </summary>
        int counter = 0;
        void Update()
        {
            if(!TopRightActivity.gameObject.activeSelf) return;
            if (_MianshuBtn && _MianshuBtn.gameObject.activeSelf)
            {
                // Remaining seconds are computed again every frame from the server timestamp and
                // the current universal time in seconds.
                int tmStamp = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(tmStamp, true);
                if (tmStamp <= 0)
                {
                    // Hiding the button stops later frames from entering this block. The counter
                    // reset lets the label cycle start fresh the next time the button appears.
                    _MianshuBtn.gameObject.SetActive(false);
                    counter = 0;
                }

                counter++;
                // Every 300th frame the description and the timer label swap, which is every 5
                // seconds at 60 frames per second.
                if (counter % 300 == 0)
                {
                    if (_MianshuTimeGo.gameObject.activeSelf)
                    {
                        _MianshuDesc.gameObject.SetActive(true);
                        _MianshuTimeGo.gameObject.SetActive(false);
                    }
                    else
                    {
                        _MianshuDesc.gameObject.SetActive(false);
                        _MianshuTimeGo.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Each bag red-point update hides all three red points; this method never shows them.
        /// </summary>
        public void Updateredpoint()
        {
            _boxMenu_redpoint.SetActive(false);
            _boxDecoration_redpoint?.SetActive(false);
            _boxSetting_redpoint.SetActiveEx(false);
        }

        /// <summary>
        /// Rebuilds the entry lists from scratch: first the active buttons among Btn0 to Btn4 in
        /// index order, then Btn5 when cuopaiSetting is 1, then BtnTask when not in fans-match
        /// mode. This order is the index order the menu animations use.
        /// </summary>
        public void UpdateBtnsStatus()
        {
            btnCount = 0;
            transArray.Clear();
            canvasArray.Clear();
            btnArray.Clear();
            //先填顶部五个常规按钮
            for (int i = 0; i < 5; i++)
            {
                Transform tempTrans = TopRight.Find(string.Format("Btn{0}", i));
                if (tempTrans && tempTrans.gameObject.activeSelf)
                {
                    transArray.Add(tempTrans.GetComponent<RectTransform>());
                    canvasArray.Add(tempTrans.GetComponent<CanvasGroup>());
                    btnArray.Add(tempTrans.GetComponent<UIButtonScale>());
                    btnCount++;
                }
            }
            //处理Btn5 换肤按钮
            var Btn5 = TopRight.Find("Btn5");
            if (MonoSingleton<XLManager>.Instance.cuopaiSetting == 1)
            {
                btnCount++;
                Btn5.gameObject.SetActiveEx(true);
                transArray.Add(Btn5.GetComponent<RectTransform>());
                canvasArray.Add(Btn5.GetComponent<CanvasGroup>());
                btnArray.Add(Btn5.GetComponent<UIButtonScale>());
                // Btn5 is pinned to (45, -335), and BtnTask is positioned from this spot below.
                Btn5.GetComponent<RectTransform>().anchoredPosition = new Vector2(45, -335);
            }
            else
            {
                Btn5.gameObject.SetActiveEx(false);
            }
            //处理Task按钮,约赛不用这个按钮
            if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode == false)
            {
                var BtnTask = TopRight.Find("BtnTask");
                if (BtnTask != null)
                {
                    BtnTask.gameObject.SetActiveEx(true);
                    // BtnTask goes 95 units below Btn5 when Btn5 is shown, at y -430; otherwise it
                    // takes Btn5's spot at -335.
                    if (Btn5.gameObject.activeSelf)
                    {
                        var pos = Btn5.GetComponent<RectTransform>().anchoredPosition;
                        BtnTask.GetComponent<RectTransform>().anchoredPosition = new Vector2(45, pos.y - 95);
                    }
                    else
                    {
                        BtnTask.GetComponent<RectTransform>().anchoredPosition = new Vector2(45, -335);
                    }

                    btnCount++;
                    transArray.Add(BtnTask.GetComponent<RectTransform>());
                    canvasArray.Add(BtnTask.GetComponent<CanvasGroup>());
                    btnArray.Add(BtnTask.GetComponent<UIButtonScale>());
                }

            }
            // Each entry is 90 high with a 4 gap between neighbours, plus 30 of padding. Example:
            // 7 entries gives 630 + 24 + 30 = 684.
            var sizeDeltaHeight = btnCount * 90 + (btnCount - 1) * 4  + 30;
            downPartTrans.SetSizeDeltaHeight(sizeDeltaHeight);
            // Rebuilding always leaves the menu collapsed, even when it was open.
            InitSetting();

        }
        
        /// <summary>
        /// The exit button is shown only when state is 1; every other value hides it.
        /// </summary>
        public void UpdateBackState(int state)
        {
            bool showBackBtn = state == 1;
            if (btnExit)
                btnExit.gameObject.SetActiveEx(showBackBtn);
        }

        /// <summary>
        /// Logs the rules click and opens the rules window with null arguments; the Btn3 handler
        /// then collapses the menu.
        /// </summary>
        void OnClickRuleButton()
        {
            string[] args = {"card1", "system", "card2", "guize"};
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", args);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleV4View>(null,null);
        }
    }
}
