/*
 * Runs the top bar of a table screen: an exit button, a collapsible top-right menu, and an
 * activity area holding a 免输 button and a shake-charge button that is loaded on demand. Init must
 * run once first. It looks up the child objects, caches them in fields, builds the menu lists
 * through UpdateBtnsStatus and binds the click handlers, and every later method relies on those
 * fields. PullDownMenu and PackUpMenu animate the menu open and closed with DOTween over the same
 * shared lists, and the isMoving flag lets only one animation run at a time. OnEnable and
 * OnDisable subscribe to EventCenter events that refresh the icon, the menu, the red points, the
 * back button and the scale used for observer tables.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvmeTia;

namespace DDZ.UI
{
    public class GuideXLTopComponent : MonoBehaviour
    {
        private Transform SelfTrans;      
        private UIButtonScale btnExit;  

        private RectTransform downPartTrans;
        private CanvasGroup downPartCanvas;

        /// <summary>
        /// Number of menu entries that the loops and tweens walk. UpdateBtnsStatus overwrites it
        /// with 4 or 5, and it must never exceed the length of the three lists below.
        /// </summary>
        private int btnCount = 5;
        /// <summary>
        /// These three lists are filled in parallel, so one index refers to the same menu button in
        /// each. They are rebuilt by UpdateBtnsStatus.
        /// </summary>
        private List<CanvasGroup> canvasArray = new List<CanvasGroup>();
        private List<UIButtonScale> btnArray = new List<UIButtonScale>();
        private List<RectTransform> transArray = new List<RectTransform>();
        /// <summary>
        /// True while a menu open or close sequence is running. It is cleared only by the final
        /// callback of that sequence.
        /// </summary>
        private bool isMoving = false;
        private UnityEngine.UI.Button pullDownButton;
        private CanvasGroup pullDownCanvas;

        private Button _MianshuBtn;						// 免输按钮
        private Text _MianshuDesc;						// 免输描述
        private GameObject _MianshuTimeGo;				// 免输剩余时间Go
        private Text _MianshuTimeTxt;					// 免输剩余时间
        private bool hasInit = false;					// 标记是否进行了初始化

        private GameObject _boxMenu_redpoint;
        private GameObject _boxDecoration_redpoint;
        private GameObject _boxSetting_redpoint;

        private Transform TopRight;
        private Transform TopRightActivity;
        private RectTransform MianshuBtnRT;

        /// <summary>
        /// Length of one per-button tween step. With 5 entries, closing takes 6 steps (0.36s),
        /// which outlasts the 0.3s tween on the down part.
        /// </summary>
        private const float moveTime = 0.06f;

        private Button _sharkChargeBtn;
        private bool _isCallSharkBtnInit;

        
        /// <summary>
        /// Binds the exit button and the menu buttons. It needs TopRight and btnExit to be set
        /// already, so Init calls it after its lookups. Every menu action also collapses the menu
        /// through PackUpMenu.
        /// </summary>
        private void RegisterBtnsEventFunc()
        {
            GameCommon.RegisterButtonClickEvent(btnExit, (Button btn) =>
            {
                // The exit button does something only while the GuideUITableXL window is active.
                // It opens the secondary hall for the selected session's play mode and then sends
                // two events, both with false.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableXL>())
                {
                    string playMode = MonoSingleton<RoomMgr>.Instance.selectedSession.playMode;
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(playMode);
                    EventCenter.Instance.SendEvent(EventEnum.GUIDE_CHANGE_XL_STATE, false);
                    EventCenter.Instance.SendEvent(EventEnum.GUIDE_CHANGE_XL_BACK, false);
                }
            });
            // Btn0 has no action of its own beyond collapsing the menu.
            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn0"), (Button btn) =>
            {
                PackUpMenu();
            });

            // 我的装饰
            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn1"), (Button btn) =>
            {
                Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
               Singleton<DecorationMgr>.Instance.GetDecorationListByType((int)DecorationType.Table);
                PackUpMenu();
            });

            // 设置
            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn2"), (Button btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                PackUpMenu();
            });

            // 规则
            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn3"), (Button btn) =>
            {
                this.OnClickRuleButton();
                PackUpMenu();
            });

            // 出牌
            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn4"), (Button btn) =>
            {
                // Btn4 only shows a tip, and UpdateBtnsStatus always hides Btn4.
                GameCommon.ShowTips("下次对局将切换成畅玩版布局");
                PackUpMenu();
            });

            // 摇一摇
            GameCommon.RegisterButtonClickEvent(TopRight.Find("Btn5"), (Button btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UINianPaiSettingView>();
                PackUpMenu();
            });
        }
        
        // 只应该执行一次, 多次执行会导致重复设置
        public void Init()
        {
            // This check runs before the hasInit guard, so every call to Init can shrink the
            // component to zero scale on an observer table. Scaling hides it from view while the
            // object stays active.
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)
            {
                this.transform.localScale = Vector3.zero;
            }
            if (hasInit)
                return;
            hasInit = true;
            SelfTrans = this.transform;
            // Transform.Find returns null for a missing child, so any absent path here makes Init
            // throw partway through.
            btnExit = SelfTrans.Find("btn_exit").GetComponent<UIButtonScale>();

            TopRight = SelfTrans.Find("TopRight");
            downPartTrans = TopRight.Find("downPart").GetComponent<RectTransform>();
            downPartCanvas = downPartTrans.GetComponent<CanvasGroup>();
            _boxMenu_redpoint = TopRight.Find("BtnMenu/redpoint").gameObject;
            _boxDecoration_redpoint = TopRight.Find("Btn1/redpoint").gameObject;
            _boxSetting_redpoint = TopRight.Find("Btn2/redpoint").gameObject;

            // A UIButtonScale is stored in a Button field, which makes it a Button subtype.
            pullDownButton = TopRight.Find("BtnMenu").GetComponent<UIButtonScale>();
            pullDownCanvas = TopRight.Find("BtnMenu").GetComponent<CanvasGroup>();
            GameCommon.RegisterButtonClickEvent(pullDownButton, this.PullDownMenu);


            TopRightActivity = SelfTrans.Find("TopRightActivity");
            _MianshuBtn = SelfTrans.Find("TopRightActivity/btn_mianshu").GetComponent<Button>();
            _MianshuBtn.onClick.AddListener(this.OpenMianshu);
            _MianshuDesc = SelfTrans.Find("TopRightActivity/btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = _MianshuBtn.transform.Find("btn_MianshuCommon/time/txt").GetComponent<Text>();
            MianshuBtnRT = _MianshuBtn.gameObject.GetComponent<RectTransform>();

            // Needs TopRight and downPartTrans to be set. It fills the menu lists and, through
            // InitSetting, puts the menu in its collapsed pose.
            UpdateBtnsStatus();

            RegisterBtnsEventFunc();
            ShowSharkChargeIcon();
            UpdateMianshuIcon();

            // Hidden after the setup. Update returns early while this object is inactive, and the
            // shake-charge button is parented under it, so that button is hidden too.
            TopRightActivity.gameObject.SetActiveEx(false);
        }

        public void OnEnable()
        {
            // 活动相关
            EventCenter.Instance.Register(EventEnum.MIANSHU_INFO_UPDATE, this.UpdateMianshuIcon);
            // Rebuilding the buttons also snaps the menu back to the collapsed pose through
            // InitSetting.
            EventCenter.Instance.Register(EventEnum.OPEN_ANOTHET_TOP, this.UpdateBtnsStatus);

            // 更新红点
            EventCenter.Instance.Register(EventEnum.SEND_REDPOINTINFO, this.Updateredpoint);
            EventCenter.Instance.Register(EventEnum.ENTER_OBCLEARTABLE, EnterObClearTable);
            EventCenter.Instance.Register(EventEnum.LEAVE_OBRESETTABLE, LeaveObResetTable);
            EventCenter.Instance.Register(EventEnum.UPDATE_BACKTOXUEZHAN, this.UpdateBackState);
        }

        /// <summary>
        /// Removes exactly the delegates registered in OnEnable, so a disabled component receives
        /// no events.
        /// </summary>
        public void OnDisable()
        {
            // 活动相关
            EventCenter.Instance.Unregister(EventEnum.MIANSHU_INFO_UPDATE, this.UpdateMianshuIcon);
            EventCenter.Instance.Unregister(EventEnum.OPEN_ANOTHET_TOP, this.UpdateBtnsStatus);

            // 更新红点
            EventCenter.Instance.Unregister(EventEnum.SEND_REDPOINTINFO, this.Updateredpoint);
            EventCenter.Instance.Unregister(EventEnum.ENTER_OBCLEARTABLE, EnterObClearTable);
            EventCenter.Instance.Unregister(EventEnum.LEAVE_OBRESETTABLE, LeaveObResetTable);
            EventCenter.Instance.Unregister(EventEnum.UPDATE_BACKTOXUEZHAN, this.UpdateBackState);
        }

        /// <summary>
        /// Hides the bar only when GuideXLManager reports an observer table. LeaveObResetTable, by
        /// contrast, always restores the full scale.
        /// </summary>
        private void EnterObClearTable()
        {
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)
            {
                this.transform.localScale = Vector3.zero;
            }
        }

        private void LeaveObResetTable()
        {
            this.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Collapsed starting pose: the down part is squashed to quarter height and transparent,
        /// each entry is invisible at zero scale, and the pull-down button is fully shown. The
        /// lists must hold at least btnCount entries, or indexing throws.
        /// </summary>
        public void InitSetting()
        {
            downPartTrans.localScale = new Vector3(1.0f, 0.25f, 1.0f);
            downPartCanvas.alpha = 0f;
            for (int i = 0; i < btnCount; ++i)
            {
                
                // The Unity bool test skips an entry whose CanvasGroup or RectTransform was not
                // found.
                if(canvasArray[i])
                    canvasArray[i].alpha = 0f;
                if(transArray[i])
                    transArray[i].localScale = Vector3.zero;
            }

            pullDownButton.transform.localScale = Vector3.one;
            pullDownCanvas.alpha = 1f;
        }



        public void OnClickTuoGuan()
        {
            // Sends the inverted current state, so each allowed click toggles auto-play. When
            // canTuoGuan is false, nothing is sent.
            if (MonoSingleton<GuideXLManager>.Instance.canTuoGuan)
                EventCenter.Instance.SendEvent(EventEnum.TOGGLE_ONTUOGUAN, !MonoSingleton<GuideXLManager>.Instance.isTuoGuan);
        }

        /// <summary>
        /// Snaps the menu to its fully open pose and then animates it closed. Calls made while an
        /// animation runs are ignored, so a menu item clicked during the opening leaves the menu
        /// open.
        /// </summary>
        public void PackUpMenu()
        {
            if (isMoving)
                return;
            isMoving = true;

            downPartTrans.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            downPartCanvas.alpha = 1f;
            for (int i = 0; i < btnCount; ++i)
            {

                if (canvasArray[i])
                    canvasArray[i].alpha = 1f;
                if (transArray[i])
                    transArray[i].localScale = Vector3.one;
            }
            pullDownButton.transform.localScale = Vector3.zero;
            pullDownCanvas.alpha = 0f;

            
            // The down part shrinks and fades on its own 0.3s tweens, in parallel with the
            // sequence below.
            downPartTrans.DOScale(new Vector3(1.0f, 0.25f, 1.0f), 0.3f);
            DOTween.To(()=> downPartCanvas.alpha, value => downPartCanvas.alpha = value, 0f, 0.3f);
            var seq = DOTween.Sequence();

            // Entries close in reverse order. With btnCount 5, index 4 (Btn5 when all of Btn0–Btn3
            // exist) fades first, then 3, 2, 1 and 0, each step fading and scaling together.
            if(btnCount >= 5){
                seq.Append(DOTween.To(()=> canvasArray[4].alpha, value => canvasArray[4].alpha= value, 0f, moveTime));
                seq.Join(DOTween.To(()=> transArray[4].localScale, value => transArray[4].localScale= value, Vector3.zero, moveTime));
                if(btnCount == 6){
                    seq.Append(DOTween.To(()=> canvasArray[5].alpha, value => canvasArray[5].alpha= value, 0f, moveTime));
                    seq.Join(DOTween.To(()=> transArray[5].localScale, value => transArray[5].localScale= value, Vector3.zero, moveTime));
                }
            }

            seq.Append(DOTween.To(()=> canvasArray[3].alpha, value => canvasArray[3].alpha= value, 0f, moveTime));
            seq.Join(DOTween.To(()=> transArray[3].localScale, value => transArray[3].localScale= value, Vector3.zero, moveTime));
        
            seq.Append(DOTween.To(()=> canvasArray[2].alpha, value => canvasArray[2].alpha= value, 0f, moveTime));
            seq.Join(DOTween.To(()=> transArray[2].localScale, value => transArray[2].localScale= value, Vector3.zero, moveTime));
        
            seq.Append(DOTween.To(()=> canvasArray[1].alpha, value => canvasArray[1].alpha= value, 0f, moveTime));
            seq.Join(DOTween.To(()=> transArray[1].localScale, value => transArray[1].localScale= value, Vector3.zero, moveTime));

            seq.Append(DOTween.To(()=> canvasArray[0].alpha, value => canvasArray[0].alpha= value, 0f, moveTime));
            seq.Join(DOTween.To(()=> transArray[0].localScale, value => transArray[0].localScale= value, Vector3.zero, moveTime));

            // After the last entry, the pull-down button fades back in and grows to full size.
            seq.Append(DOTween.To(()=> pullDownCanvas.alpha, value => pullDownCanvas.alpha = value, 1f, moveTime));
            seq.Join(pullDownButton.transform.DOScale(Vector3.one, moveTime));

            // The down part ends at zero scale, not quarter height. PullDownMenu and InitSetting
            // restore the quarter height before opening again.
            seq.AppendCallback(() => {
                downPartTrans.localScale = Vector3.zero;
                isMoving = false;
            });
        }

        /// <summary>
        /// Reverse of PackUpMenu. From the collapsed pose the pull-down button fades and shrinks
        /// first. Then entries 0 through btnCount-1 fade in one step at a time. Timeline with 5
        /// entries: 0.06s plus 5 × 0.06s, so isMoving clears after 0.36s.
        /// </summary>
        public void PullDownMenu()
        {
            if (isMoving)
                return;
            isMoving = true;

            
            downPartTrans.localScale = new Vector3(1.0f, 0.25f, 1.0f);
            downPartCanvas.alpha = 0f;
            for (int i = 0; i < btnCount; ++i)
            {

                if (canvasArray[i])
                    canvasArray[i].alpha = 0f;
                if (transArray[i])
                    transArray[i].localScale = Vector3.zero;
            }
            pullDownButton.transform.localScale = Vector3.one;
            pullDownCanvas.alpha = 1f;

            var seq = DOTween.Sequence();

            seq.Append(DOTween.To(()=> pullDownCanvas.alpha, value => pullDownCanvas.alpha = value, 0f, moveTime));
            seq.Join(pullDownButton.transform.DOScale(Vector3.zero, moveTime));
            // Starts independent tweens for entry 0's scale and for the down part's 0.3s grow and
            // fade-in. Entry 0's alpha is the only part of it that runs inside the sequence.
            seq.AppendCallback(() => {
                DOTween.To(()=> transArray[0].localScale, value => transArray[0].localScale= value, Vector3.one, moveTime);
                DOTween.To(()=> downPartCanvas.alpha, value => downPartCanvas.alpha = value, 1f, 0.3f);
                downPartTrans.DOScale(Vector3.one, 0.3f);
            });
            
            seq.Append(DOTween.To(()=> canvasArray[0].alpha, value => canvasArray[0].alpha = value, 1f, moveTime));
            seq.Append(DOTween.To(()=> canvasArray[1].alpha, value => canvasArray[1].alpha = value, 1f, moveTime));
            seq.Join(DOTween.To(()=> transArray[1].localScale, value => transArray[1].localScale= value, Vector3.one, moveTime));
            seq.Append(DOTween.To(()=> canvasArray[2].alpha, value => canvasArray[2].alpha = value, 1f, moveTime));
            seq.Join(DOTween.To(()=> transArray[2].localScale, value => transArray[2].localScale= value, Vector3.one, moveTime));
            seq.Append(DOTween.To(()=> canvasArray[3].alpha, value => canvasArray[3].alpha = value, 1f, moveTime));
            seq.Join(DOTween.To(()=> transArray[3].localScale, value => transArray[3].localScale= value, Vector3.one, moveTime));
            if(btnCount >= 5){
                seq.Append(DOTween.To(()=> canvasArray[4].alpha, value => canvasArray[4].alpha = value, 1f, moveTime));
                seq.Join(DOTween.To(()=> transArray[4].localScale, value => transArray[4].localScale= value, Vector3.one, moveTime));
                if(btnCount == 6){
                    seq.Append(DOTween.To(()=> canvasArray[5].alpha, value => canvasArray[5].alpha = value, 1f, moveTime));
                    seq.Join(DOTween.To(()=> transArray[5].localScale, value => transArray[5].localScale= value, Vector3.one, moveTime));
                }
            }

            
            seq.AppendCallback(() => {
                isMoving = false;
            });
        }

        /// <summary>
        /// When SharkChargeMgr says to hide the icon, only an existing button is hidden. Otherwise
        /// the first call loads the prefab asynchronously and returns, and later calls re-show the
        /// created button. Each path puts the button last among its siblings and shows exactly one
        /// of desc and desc2, depending on IsPrivilege.
        /// </summary>
        public void ShowSharkChargeIcon()
        {
            if (!MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon)
            {
                if (_sharkChargeBtn != null)
                    _sharkChargeBtn.gameObject.SetActiveEx(false);
                return;
            }

            if (_sharkChargeBtn == null)
            {
                string prefabPath = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                // A channel checked through AppInfoManager gets its own prefab variant.
                if (Singleton<AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
                {
                    prefabPath = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }
                Transform btnParent = this.transform.Find("TopRightActivity");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(prefabPath, typeof(GameObject), (UnityEngine.Object obj) =>
                {
                    // The callback creates the button only if both the loaded asset and the parent
                    // exist. Until it runs, _sharkChargeBtn stays null.
                    if (obj != null && btnParent != null)
                    {
                        Button prefabBtn = ((GameObject)obj).GetComponent<Button>();
                        _sharkChargeBtn = Instantiate(prefabBtn, btnParent);
                        _sharkChargeBtn.transform.SetAsLastSibling();
                        // Runtime listeners are cleared before this component's handler is added.
                        _sharkChargeBtn.onClick.RemoveAllListeners();
                        _sharkChargeBtn.onClick.AddListener(this.SharkChargeBtnFunc);
                        _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                        _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    }
                }, true, false);
                return;
            }

            _sharkChargeBtn.gameObject.SetActiveEx(true);
            _sharkChargeBtn.transform.SetAsLastSibling();
            _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
            _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
        }

        private void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }

        public void HideSharkChargeIcon()
        {
            if (_sharkChargeBtn != null)
                _sharkChargeBtn.gameObject.SetActiveEx(false);
        }

        private void OpenMianshu()
        {
            // Assumes mianshuInfo is non-null. A privilegeLevel of 0 or more opens the VIP view,
            // and a negative level opens the regular view and records an analytics event.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>();
                MonoSingleton<GAManager>.Instance.track("GameWinPopMianShu");
            }
            
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        /// <summary>
        /// Shows the 免输 button only when info exists, showIcon is 1, and showTimestamp has not
        /// passed. Example: showTimestamp 1000 and now 1005 gives -5, so the button is hidden. At
        /// now 1000 the difference is 0, so it is shown, and Update then hides it on its next frame
        /// because it treats 0 as expired.
        /// </summary>
        private void UpdateMianshuIcon()
        {
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {
                if (_MianshuBtn)
                    _MianshuBtn.gameObject.SetActive(true);
                if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0)
                {
                    if (_MianshuBtn)
                        _MianshuBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                if (_MianshuBtn)
                    _MianshuBtn.gameObject.SetActive(false);
            }
        }

        private int counter;
        /// <summary>
        /// Each frame while the activity area and the 免输 button are shown, this recomputes the
        /// remaining seconds and writes them as text. It uses a frame counter to swap the
        /// description and the countdown.
        /// </summary>
        private void Update()
        {
            if (!TopRightActivity.gameObject.activeSelf)
                return;
            if (_MianshuBtn && _MianshuBtn.gameObject.activeSelf)
            {
                int diffTime = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(diffTime, true);
                // At zero or below, the button hides itself and the counter resets. The increment
                // in the same frame leaves counter at 1.
                if (diffTime <= 0)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                    counter = 0;        // 重置计数器
                }
                counter++;
                // Swaps the two displays every 300 frames shown, which is about 5 seconds at 60
                // frames per second.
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
        /// 下请求红点信息
        /// </summary>
        public void Updateredpoint()
        {
            // 装饰做特殊处理
            _boxMenu_redpoint.SetActive(false);
            // Hides all three red points and never shows one. A decoration red point request is
            // sent only when no decoration info is cached.
            _boxDecoration_redpoint?.SetActive(false);
            _boxSetting_redpoint.SetActiveEx(false);
            if (MonoSingleton<RedPointMgr>.Instance.decorationRedInfo == null)
            {
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("decoration");
            }
        }

        /// <summary>
        /// Rebuilds the menu lists from Btn0–Btn3 and skips any that are missing. It then forces
        /// btnCount to 4, so all four must exist for the loops to stay in range. Btn4 is always
        /// hidden and excluded. Btn5 is appended as a fifth entry only when cuopaiSetting is 1.
        /// </summary>
        public void UpdateBtnsStatus()
        {
            transArray.Clear();
            canvasArray.Clear();
            btnArray.Clear();

            for (int i = 0; i < 4; ++i)
            {
                var btn = TopRight.Find(string.Format("Btn{0}", i));
                if (btn)
                {
                    transArray.Add(btn.GetComponent<RectTransform>());
                    canvasArray.Add(btn.GetComponent<CanvasGroup>());
                    btnArray.Add(btn.GetComponent<UIButtonScale>());
                }
            }

            // 出牌
            Transform cuopaiBtn = TopRight.Find("Btn4");
            btnCount = 4;
            cuopaiBtn.gameObject.SetActiveEx(false);

            // 摇一摇
            Transform shakeBtn = TopRight.Find("Btn5");
            if (MonoSingleton<GuideXLManager>.Instance.cuopaiSetting == 1)
            {
                btnCount++;
                shakeBtn.gameObject.SetActiveEx(true);
                transArray.Add(shakeBtn.GetComponent<RectTransform>());
                canvasArray.Add(shakeBtn.GetComponent<CanvasGroup>());
                btnArray.Add(shakeBtn.GetComponent<UIButtonScale>());
                // Moves Btn5 into the slot that follows the four fixed entries.
                shakeBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(45,-435);
            }
            else
            {
                shakeBtn.gameObject.SetActiveEx(false);
            }

            // 重设一下sizeDelta

            float downPartTransHeight = 90 * btnCount + 5 * (btnCount - 1) + 50;
            // Height is 90 per entry, plus 5 per gap, plus 50 padding. 4 entries give 360+15+50 =
            // 425, and 5 entries give 450+20+50 = 520.
            downPartTrans.SetSizeDeltaHeight(downPartTransHeight);
            InitSetting();
        }

        public void UpdateBackState(int state)
        {
            // A state of 1 shows the exit button, and any other value hides it.
            bool isShow = (state == 1) ? true : false;
            if(btnExit)
                btnExit.gameObject.SetActiveEx(isShow);
        }

        private void OnClickRuleButton()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleView>();
        }
    }
}
