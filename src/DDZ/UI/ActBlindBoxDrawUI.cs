/*
 * Runs the blind-box drawing screen. Each time the view is enabled it reads the manager's info
 * result and works out which box indices are still unopened. It then places or reuses a box model
 * under each matching bone and tweens the package into view. Pointer down, drag and up on the mask
 * hit-test each box's screen-space bounds to pick drawIdx, and releasing over a box sends the open
 * request. The open-box event starts a chain of delayed animations that ends in a role show or a
 * reward popup. isDrawing blocks input from the request until that popup closes; drawIdx,
 * canDrawList and myBlindBoxes are shared by every handler.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class ActBlindBoxDrawUI : DDZMonoBehaviour
    {
        /// <summary>
        /// Values are matched against MButton.eventID in OnButtonClick; only btn_close has a
        /// handler.
        /// </summary>
        enum MButtonEventID
        {
            btn_close = 1
        }
        /// <summary>
        /// Replaced in RegisterButton by the list held on UIRuntimeComponents.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Set in OpenOneBox. Cleared by the 2-second fallback there, by a null open result, or at
        /// the end of CloseShowRewardCall.
        /// </summary>
        bool isDrawing = false; // 是否抽奖中.
        /// <summary>
        /// Set in OnRespOpenBox so the 2-second fallback in OpenOneBox leaves isDrawing set once a
        /// response has arrived.
        /// </summary>
        bool isDrawSuccess = false; // 是否抽奖成功过.
        /// <summary>
        /// Set in PlayGetRoleAnimation once canDrawList is empty; it makes the reward-close path
        /// send a fresh info request.
        /// </summary>
        bool isDrawAll = false; // 是否已经抽完.

        public GameObject m_mask_GameObject;
        public GameObject m_tips_GameObject;
        public RectTransform m_node_package_RectTransform;
        public GameObject m_manghe_theme_GameObject;
        public Transform m_package_Transform;
        public Transform m_Bone001_Transform;
        public GameObject m_box_GameObject;
        public GameObject m_title_GameObject;
        /// <summary>
        /// Fields are filled by successive CurrentObject calls after Reset, so the order of these
        /// assignments is tied to the order the component yields its objects; reordering them would
        /// bind the wrong objects.
        /// </summary>
        public void InitUi()
        {
            var uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_mask_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_tips_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_node_package_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_manghe_theme_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_package_Transform = uiRuntimeComponents.CurrentObject() as Transform;
            m_Bone001_Transform = uiRuntimeComponents.CurrentObject() as Transform;
            m_box_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_title_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
        }



        /// <summary>
        /// Walks the list backwards. AddButtonListener only appends buttons that are not already
        /// present, so buttons taken from the component are not added twice.
        /// </summary>
        private void RegisterButton()
        {
            var uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mButton = ButtonList[i];
                AddButtonListener(_mButton);
            }
        }

        /// <summary>
        /// Iterates from the end because RemoveButtonListener removes each button from the same
        /// list during the loop.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mButton = ButtonList[i];
                RemoveButtonListener(_mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears the button's existing listeners before adding OnButtonClick, so repeated
        /// registration never stacks handlers.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// InitUi must run first because InitView hooks events on m_mask_GameObject. InitView also
        /// creates the collections that SetView clears, and Unity runs Awake before the first
        /// OnEnable.
        /// </summary>
        protected void Awake()
        {
            this.InitUi();
            InitView();
            RegisterButton();

            RegisterEventHandler();
        }

        /// <summary>
        /// UI_ROLESHOW_CLOSE is routed to the same CloseShowRewardCall used by the reward popup, so
        /// both reward paths resume drawing the same way.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_BLINDBOX_OPEN_BOX, OnRespOpenBox);
            EventCenter.Instance.Register(UIEventType.UI_BLINDBOX_CLOSE_BUY, OnCloseBuyView);
            // 奖励弹窗关闭回调，客户端模拟的.
            EventCenter.Instance.Register(UIEventType.UI_ROLESHOW_CLOSE, CloseShowRewardCall);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_BLINDBOX_OPEN_BOX, OnRespOpenBox);
            EventCenter.Instance.Unregister(UIEventType.UI_BLINDBOX_CLOSE_BUY, OnCloseBuyView);
            EventCenter.Instance.Unregister(UIEventType.UI_ROLESHOW_CLOSE, CloseShowRewardCall);
        }

        /// <summary>
        /// Runs on every enable, so re-showing the view rebuilds the drawable list from the
        /// manager's current info.
        /// </summary>
        protected void OnEnable()
        {
            this.SetView();
        }

        protected void OnDisable()
        {
            // Stops the guide-tip coroutine so it cannot show a mark while the view is hidden.
            QSequenceMgr.Instance.OnDestroy();

            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
        }

        protected void OnDestroy()
        {
            QSequenceMgr.Instance.OnDestroy();

            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }

            // Destruction also unregisters the buttons and events and calls HideUI to restore the
            // light and camera depth.
            UnRegisterButton();

            UnRegisterEventHandler();
            this.HideUI();
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        public void OnAddListener()
        {

        }

        /// <summary>
        /// 解除监听
        /// </summary>
        public void OnRemoveListener()
        {

        }

        /// <summary>
        /// Pointer handlers are attached with +=, so calling this more than once would fire each
        /// handler once per call.
        /// </summary>
        public void InitView()
        {
            isDrawing = false;
            isDrawSuccess = false;
            isDrawAll = false;
            drawIdx = -1;

            // 可抽取的列表.
            if (canDrawList == null)
            {
                canDrawList = new List<int>();
            }

            if (myBlindBoxes == null)
            {
                myBlindBoxes = new Dictionary<int, Transform>();
            }

            EventTriggerListener.GetListener(m_mask_GameObject).onPointerDown += OnPointerDown_Handler;
            EventTriggerListener.GetListener(m_mask_GameObject.gameObject).onPointerUp += OnPointerUp_Handler;
            EventTriggerListener.GetListener(m_mask_GameObject.gameObject).onDrag += OnDrag_Handler;
        }

        /// <summary>
        /// With no info result the view closes at once. Otherwise the package is moved under the
        /// manager's camera, all draw state is reset, and canDrawList is rebuilt. Example:
        /// allBoxCount 5 and openIndex [1,3] gives canDrawList [0,2,4].
        /// </summary>
        public void SetView()
        {
            BlindBoxInfoResult resp = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
            if (resp == null)
            {
                this.CloseView();
                return;
            }

            // 修复盲盒界面物理层级
            m_package_Transform.SetParent(MonoSingleton<ActBlindBoxMgr>.Instance.GetCamera().transform);

            isDrawing = false;
            isDrawSuccess = false;
            isDrawAll = false;
            drawIdx = -1;

            canDrawList.Clear();

            myBlindBoxes.Clear();

            this.transform.localPosition = new Vector3(0, 0, -1000);

            for (int i = 0; i < MonoSingleton<ActBlindBoxMgr>.Instance.allBoxCount; i++)
            {
                if (resp.openIndex.IndexOf(i) == -1)
                {
                    canDrawList.Add(i);
                }
            }

            RefreshUI();
        }

        /// <summary>
        /// HasBeenClicked filters repeated clicks before eventID is dispatched.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            int eventID = mButton.eventID;
            if (eventID == (int)(MButtonEventID.btn_close))
            {
                GameCommon.ColorDebug("dev01 say btn_close");
                this.CloseView();
            }
        }

        /// <summary>
        /// Refuses to close while a draw is in progress. Otherwise it moves the package back under
        /// its UI node, runs HideUI and destroys the view at once, which also triggers OnDestroy.
        /// </summary>
        void CloseView()
        {
            if (isDrawing)
            {
                return;
            }

            ClearGuideTips();

            // 还原盲盒物理层级
            m_package_Transform.SetParent(m_node_package_RectTransform);

            MonoSingleton<LobbyMgr>.Instance.needChangeLayerOrder = false;

            this.HideUI();

            UnityEngine.Object.DestroyImmediate(this.gameObject);
        }

        /// <summary>
        /// Restores the light angle and camera depth, sends UI_BLINDBOX_SELECT_VIEW with 0, and
        /// closes any open reward popup.
        /// </summary>
        void HideUI()
        {
            MonoSingleton<ActBlindBoxMgr>.Instance.SetLightAngle(50, 180, 83.178f);
            MonoSingleton<ActBlindBoxMgr>.Instance.ResetMangheCameraDepth();
            EventCenter.Instance.SendEvent(UIEventType.UI_BLINDBOX_SELECT_VIEW, 0);
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
        }

        /// <summary>
        /// The guide coroutine's handle is saved in _coroutine so ClearGuideTips and the lifecycle
        /// methods can stop it.
        /// </summary>
        void RefreshUI()
        {
            m_tips_GameObject.SetActiveEx(true);
            m_box_GameObject.SetActiveEx(true);
            m_title_GameObject.SetActiveEx(true);
            RefreshBlindBoxes();
            _coroutine = StartCoroutine(ShowGuideTips());
            // 播放入场动画.
            PlayEnterAnimation();
        }

        /// <summary>
        /// -1 means no box is selected; the pointer handlers and the open-result chain all read and
        /// write this value.
        /// </summary>
        int drawIdx = -1; // 抽哪个.
        List<int> canDrawList; // 可以抽的列表.
        /// <summary>
        /// Entries are added here but only cleared in SetView, so boxes opened earlier stay in the
        /// map, hidden; hit-tests skip them through their activeSelf check.
        /// </summary>
        Dictionary<int, Transform> myBlindBoxes; // 可以抽的盲盒.
        /// <summary>
        /// For each index it finds the bone child, reuses its first child or instantiates the theme
        /// prefab there, and resets pose, mark and effects for boxes that can still be drawn. Boxes
        /// that can no longer be drawn are deactivated.
        /// </summary>
        void RefreshBlindBoxes()
        {
            if (MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult == null)
            {
                return;
            }

            m_package_Transform.gameObject.SetActiveEx(true);

            for (int i = 0; i < MonoSingleton<ActBlindBoxMgr>.Instance.allBoxCount; i++)
            {
                // The number is padded to two digits after a literal 0: i = 0 gives MH_001 and i =
                // 11 gives MH_012.
                string nodeName = string.Format("MH_0{0:D2}", i + 1);
                Transform node = m_Bone001_Transform.Find(nodeName);
                bool bCanDraw = canDrawList.IndexOf(i) != -1;
                Transform boxNode = node.childCount >= 1 ? node.GetChild(0) : null;

                if (bCanDraw)
                {
                    // 创建相应的盲盒.
                    if (boxNode == null)
                    {
                        boxNode = UnityEngine.Object.Instantiate(m_manghe_theme_GameObject, node).transform;
                    }

                    boxNode.gameObject.SetActive(true);
                    boxNode.localPosition = Vector3.zero;
                    boxNode.localScale = Vector3.one;
                    // Every drawable box gets the same local pose, so reused boxes come back the
                    // same as new ones.
                    boxNode.localRotation = Quaternion.Euler(90, 0, 0);

                    // 标志位置依次间距0.03.
                    // 1 0.00 
                    // 2 0.03 
                    // 3 0.06 
                    // 4 0.09 
                    // 5 0.12 
                    Transform nodeFlag = boxNode.Find("manghe/node_mark");
                    // C# keeps the sign of the remainder, so i = 0 gives -1 and x = -0.03. i = 1
                    // gives 0, i = 3 gives 2 (x = 0.06), and i = 6 wraps back to 0.
                    int flagIdx = (i - 1) % 5;
                    Vector3 v = nodeFlag.localPosition;
                    v = new Vector3(flagIdx * 0.03f, v.y, v.z);
                    nodeFlag.localPosition = v;
                    nodeFlag.gameObject.SetActiveEx(false);
                    // Puts every drawable box back in its normal, unselected animation state.
                    boxNode.Find("manghe").GetComponent<Animator>().Play("eff_manghe_dianxuan_nomal");
                    boxNode.Find("eff_open").gameObject.SetActiveEx(false);
                    boxNode.Find("eff_manghe_qifei").gameObject.SetActiveEx(false);
                    // 记录下.
                    myBlindBoxes[i] = boxNode;
                }
                else
                {
                    // 隐藏相应的盲盒.
                    if (boxNode)
                    {
                        boxNode.gameObject.SetActiveEx(false);
                    }
                }
            }
        }

        Coroutine _coroutine;

        /// <summary>
        /// Waits 3 seconds, then picks a random drawable index and shows the mark on that box as a
        /// hint.
        /// </summary>
        IEnumerator ShowGuideTips()
        {
            // StartCoroutine runs this body up to the first yield before _coroutine is reassigned,
            // so this call stops the previous hint coroutine and hides all marks.
            ClearGuideTips();

            yield return new WaitForSeconds(3.0f);

            // The value is a position in canDrawList, not a box index; the next line maps it to a
            // box index.
            int f = CommonTools.RandomInt(0, canDrawList.Count - 1);

            int k = canDrawList[f];

            if (myBlindBoxes.ContainsKey(k))
            {
                Transform t = myBlindBoxes[k].Find("manghe/node_mark");
                t.localRotation = Quaternion.Euler(90, 0, 0);
                t.gameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// 清除所有引导提示.
        /// </summary>
        void ClearGuideTips()
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }

            foreach (var item in myBlindBoxes)
            {
                item.Value.Find("manghe/node_mark").gameObject.SetActiveEx(false);
            }
        }


        /// <summary>
        /// Resets every box except the one at drawIdx, so the selected box keeps its loop
        /// animation.
        /// </summary>
        void ClearSelectEffect()
        {
            foreach (var item in myBlindBoxes)
            {
                int idx = item.Key;
                Animator animator = item.Value.Find("manghe").GetComponent<Animator>();
                if (idx != drawIdx)
                {
                    animator.Play("eff_manghe_dianxuan_nomal");
                }
            }
        }

        /// <summary>
        /// Does nothing when no box is selected or a draw is in progress.
        /// </summary>
        void PlaySelectEffect()
        {
            if (drawIdx < 0 || isDrawing)
            {
                return;
            }

            ClearSelectEffect();

            if (myBlindBoxes.ContainsKey(drawIdx))
            {
                // Layer 0, normalized time 0: the loop restarts from its beginning each time a box
                // is selected.
                myBlindBoxes[drawIdx].Find("manghe").GetComponent<Animator>().Play("eff_manghe_dianxuan_loop", 0, 0);
            }
        }

        /// <summary>
        /// Hint marks are cleared even during a draw. The scan runs from the highest index down and
        /// stops at the first hit, so a higher index wins where box bounds overlap.
        /// </summary>
        void OnPointerDown_Handler(GameObject go, PointerEventData eventData)
        {
            ClearGuideTips();

            if (isDrawing)
            {
                return;
            }

            drawIdx = -1;
            for (int i = MonoSingleton<ActBlindBoxMgr>.Instance.allBoxCount - 1; i >= 0; i--)
            {
                if (myBlindBoxes.ContainsKey(i))
                {
                    Transform transform = myBlindBoxes[i];
                    if (transform != null && transform.gameObject.activeSelf && IsContain(eventData.position, transform))
                    {
                        drawIdx = i;
                        break;
                    }
                }
            }

            PlaySelectEffect();
        }

        /// <summary>
        /// Releasing with no selection restarts the hint timer. Otherwise the release point is
        /// hit-tested again, and the box opened is whichever one lies under the finger on release,
        /// not necessarily the one pressed.
        /// </summary>
        void OnPointerUp_Handler(GameObject go, PointerEventData eventData)
        {
            if (drawIdx < 0 && !isDrawing)
            {
                _coroutine = StartCoroutine(ShowGuideTips());
                return;
            }

            if (isDrawing || drawIdx < 0)
            {
                return;
            }

            drawIdx = -1;
            for (int i = MonoSingleton<ActBlindBoxMgr>.Instance.allBoxCount - 1; i >= 0; i--)
            {
                if (myBlindBoxes.ContainsKey(i))
                {
                    Transform transform = myBlindBoxes[i];
                    if (transform != null && transform.gameObject.activeSelf && IsContain(eventData.position, transform))
                    {
                        drawIdx = i;
                        break;
                    }
                }
            }

            if (drawIdx >= 0)
            {
                OpenOneBox(drawIdx);
            }
        }

        /// <summary>
        /// Only acts while a selection exists. Moving onto another box moves the selection there;
        /// otherwise only the other boxes are reset, and drawIdx stays set even when the pointer
        /// has left every box.
        /// </summary>
        void OnDrag_Handler(GameObject go, PointerEventData eventData)
        {
            if (isDrawing || drawIdx < 0)
            {
                return;
            }

            int newIndex = -1;
            for (int i = MonoSingleton<ActBlindBoxMgr>.Instance.allBoxCount - 1; i >= 0; i--)
            {
                if (myBlindBoxes.ContainsKey(i))
                {
                    Transform transform = myBlindBoxes[i];
                    if (transform != null && transform.gameObject.activeSelf && IsContain(eventData.position, transform))
                    {
                        newIndex = i;
                        break;
                    }
                }
            }

            if (newIndex >= 0 && newIndex != drawIdx)
            {
                drawIdx = newIndex;
                PlaySelectEffect();
            }
            else
            {
                ClearSelectEffect();
            }
        }

        /// <summary>
        /// Projects pot_l and pot_r to screen space and uses them as the lower-left and upper-right
        /// corners of an inclusive rectangle. Example: corners (100,200) and (180,300) contain
        /// (150,250) but not (150,320).
        /// </summary>
        bool IsContain(Vector3 touchPos, Transform boxModel)
        {
            Transform leftNode = boxModel.Find("manghe/pot_l");
            Transform rightNode = boxModel.Find("manghe/pot_r");
            Camera targetCamera = MonoSingleton<ActBlindBoxMgr>.Instance.GetCamera();
            Vector3 leftPos = targetCamera.WorldToScreenPoint(leftNode.position);
            Vector3 rightPos = targetCamera.WorldToScreenPoint(rightNode.position);

            if (touchPos.x < leftPos.x || touchPos.x > rightPos.x || (touchPos.y < leftPos.y || touchPos.y > (rightPos.y)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 抽指定序号的盲盒.
        /// </summary>
        /// <param name="boxIndex"></param>
        void OpenOneBox(int boxIndex)
        {
            if (boxIndex < 0 || boxIndex >= MonoSingleton<ActBlindBoxMgr>.Instance.allBoxCount)
            {
                return;
            }
            BlindBoxInfoResult resp = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxInfoResult;
            if (resp == null)
            {
                return;
            }

            // The buy window opens without isDrawing being set, so the player can pick again after
            // closing it; OnCloseBuyView then raises the camera depth again.
            if (resp.blindBoxItemCount <= 0)
            {
                // 钥匙不足.
                ClearSelectEffect();
                MonoSingleton<ActBlindBoxMgr>.Instance.ResetMangheCameraDepth();
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ActBlindBoxBuy>();
                return;
            }

            // Set before the request is sent so pointer input is blocked while the response is
            // pending.
            isDrawing = true;

            MonoSingleton<ActBlindBoxMgr>.Instance.SendReqOpenBlindBox(MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType(), boxIndex);

            // Fallback: if no successful response has arrived after 2 seconds, input is unlocked.
            // A later success still runs the animation chain.
            GameCommon.DelayExecute(2.0f, (object[] obj) =>
            {
                if (!isDrawSuccess)
                {
                    isDrawing = false;
                }
            });
        }

        /// <summary>
        /// 关闭购买界面.
        /// </summary>
        void OnCloseBuyView()
        {
            // Only runs while the view is active. It raises the box camera back over the UI and
            // turns the light on after the buy window closes.
            if (gameObject.activeSelf)
            {
                MonoSingleton<ActBlindBoxMgr>.Instance.ChangeMangheCameraDepth(4);
                MonoSingleton<ActBlindBoxMgr>.Instance.GetLight().gameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// 响应抽盲盒.
        /// </summary>
        void OnRespOpenBox()
        {
            // Responses are ignored while the view is hidden. A null open result only releases the
            // draw lock.
            if (!gameObject.activeSelf)
            {
                return;
            }

            if (MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxOpenResult == null)
            {
                isDrawing = false;
                return;
            }

            MonoSingleton<ActBlindBoxMgr>.Instance.RefreshBlindBoxItemCount(-1);

            isDrawSuccess = true;

            // Removes the opened box from the drawable list; the reward path checks this list to
            // decide whether everything has been drawn.
            int canDrawIdx = canDrawList.IndexOf(drawIdx);
            if (canDrawIdx != -1)
            {
                canDrawList.RemoveAt(canDrawIdx);
            }

            PlayDrawAnimation();
        }


        /// <summary>
        /// Opens the drop tips window if any reward names a source item with a non-empty itemId.
        /// </summary>
        void ShowDropDownTips() 
        {
            BlindBoxOpenResult openResult = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxOpenResult;
            if(openResult == null) 
            {
                return;
            }
            
            bool hasDrop = false;
            List<BlindBoxExchangeReward> reawrds = openResult.rewards;
            for (int i = 0; i < reawrds.Count; i++)
            {
                BlindBoxExchangeReward reward = reawrds[i];
                
                if(reward.fromItem != null && !string.IsNullOrEmpty(reward.fromItem.itemId))
                {
                    hasDrop = true;
                    break;
                }
            }

            if(hasDrop) 
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ActBlindBoxDropDownTipsView>(null);
            }
        }

        /// <summary>
        /// Snaps the package to its start pose, then rotates and moves it to the target together
        /// over 0.8 seconds with OutSine easing, under the tween id draw_enter.
        /// </summary>
        void PlayEnterAnimation()
        {
            MonoSingleton<ActBlindBoxMgr>.Instance.SetLightAngle(176.2f, 0, 83.178f);

            Quaternion rotation = Quaternion.Euler(43, 180, 0);
            Vector3 targetPos = new Vector3(1.4f, -2.35146f, 24.87286f);
            m_package_Transform.localRotation = Quaternion.Euler(12, 180, 0);
            m_package_Transform.localPosition = new Vector3(3.409575f, -3.688737f, 43.77536f);

            Sequence animationSequence = DOTween.Sequence().SetId("draw_enter");
            animationSequence.Join(m_package_Transform.DOLocalRotateQuaternion(rotation, 0.8f).SetEase(Ease.OutSine));
            animationSequence.Join(m_package_Transform.DOLocalMove(targetPos, 0.8f).SetEase(Ease.OutSine));
            animationSequence.OnComplete(() =>
            {
            });
        }

        /// <summary>
        /// Waits 1 second with the selection loop playing before opening. If the box transform was
        /// destroyed, it opens at once.
        /// </summary>
        void PlayDrawAnimation()
        {
            if (!myBlindBoxes.ContainsKey(drawIdx))
            {
                return;
            }

            Transform boxNode = myBlindBoxes[drawIdx];

            float timer = 0;

            if (boxNode)
            {
                timer = 1.0f;
                PlaySelectEffect();
            }

            GameCommon.DelayExecute(timer, (object[] obj) =>
            {
                BoxOpen();
            });
        }

        /// <summary>
        /// The effect depends on the first reward. A wearable item plays the fly effect for 0.7 s.
        /// Otherwise the open effect plays for 1.5 s, or is skipped entirely when the
        /// skip_blindbox_ani preference is 1. After that delay the box is hidden and the reward is
        /// shown.
        /// </summary>
        void BoxOpen()
        {
            if (!myBlindBoxes.ContainsKey(drawIdx))
            {
                return;
            }

            Transform boxNode = myBlindBoxes[drawIdx];
            float timer = 0;

            if (boxNode)
            {
                BlindBoxOpenResult openResult = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxOpenResult;
                if (openResult != null)
                {
                    BlindBoxExchangeReward reward = openResult.rewards[0];

                    // 获得的奖励是角色.
                    if (Singleton<DecorationMgr>.Instance.IsCanWearItem(reward.itemId))
                    {
                        timer = 0.7f;
                        boxNode.Find("eff_manghe_qifei").gameObject.SetActiveEx(true);
                        boxNode.GetComponent<Animator>().Play("manghe_new_idle");
                        SoundMgr.Instance.PlayVoice("audio_mysterybox_fly");
                    }
                    // 获得的奖励不是角色.
                    else
                    {
                        if (PlayerPrefs.GetInt("skip_blindbox_ani", 0) == 1)
                        {
                            timer = 0;
                        }
                        else
                        {
                            timer = 1.5f;
                            boxNode.Find("eff_open").gameObject.SetActiveEx(true);
                            boxNode.GetComponent<Animator>().Play("manghe_new_open");
                            SoundMgr.Instance.PlayVoice("audio_mysterybox_fly");
                        }
                    }
                }
            }

            // The closure captures boxNode. Unity's bool check on a destroyed object is false, so
            // a destroyed box skips the reparent and hide and still shows the reward.
            GameCommon.DelayExecute(timer, (object[] obj) =>
            {
                // 隐藏盲盒.
                if (boxNode)
                {
                    // 还原盲盒物理层级
                    m_package_Transform.SetParent(m_node_package_RectTransform);

                    boxNode.gameObject.SetActiveEx(false);
                }

                PlayGetRoleAnimation();
            });
        }

        /// <summary>
        /// A wearable reward that is not marked removed is shown with ShowRole, and closing that
        /// screen raises UI_ROLESHOW_CLOSE. Any other result copies every reward into a RewardItem
        /// list for the popup. Both paths end in CloseShowRewardCall.
        /// </summary>
        void PlayGetRoleAnimation()
        {
            BlindBoxOpenResult openResult = MonoSingleton<ActBlindBoxMgr>.Instance.blindBoxOpenResult;
            if (openResult == null || openResult.rewards == null || openResult.rewards.Count == 0)
            {
                return;
            }

            List<BlindBoxExchangeReward> rewards = openResult.rewards;

            if (canDrawList.Count == 0)
            {
                isDrawAll = true;
            }

            string itemId = rewards[0].itemId;

            // Only the first reward decides the path; if it goes to ShowRole, any further rewards
            // are not added to a popup.
            if (Singleton<DecorationMgr>.Instance.IsCanWearItem(itemId) && rewards[0].removed != 1)
            {
                string url;
                // The display name comes from the blindbox config row for this itemId.
                ConfigFormMgr.Instance.TryGetString("blindbox", out url, itemId, "blindBoxName");
                GameCommon.ShowRole(rewards[0].itemId, url, openResult.isHide == 1);
                // 刷新盲盒界面.
                if (isDrawAll)
                {
                    MonoSingleton<ActBlindBoxMgr>.Instance.SendReqBlindBoxInfo(MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType(), isDrawAll);
                }

                return;
            }

            List<RewardItem> items = new List<RewardItem>();
            for (int i = 0; i < rewards.Count; i++)
            {
                string itemId2 = rewards[i].itemId;
                int itemCount = rewards[i].count;

                RewardItem reward = new RewardItem(itemId2, itemCount, "", 0);

                if (rewards[i].fromItem != null)
                {
                    // The source item is copied only when present, so rewards without one carry a
                    // null fromItem.
                    reward.fromItem = new FromRewardItem(rewards[i].fromItem.itemId, rewards[i].fromItem.count);
                }

                reward.removed = rewards[i].removed;

                items.Add(reward);
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(items, CloseShowRewardCall, "确定");
        }

        /// <summary>
        /// Resumes drawing after a reward is closed. If everything is drawn it sends an info
        /// request, and it destroys the view when no drawable box is left. Otherwise it refreshes
        /// the boxes, restarts the hints, and only then releases the draw lock and clears the
        /// selection.
        /// </summary>
        void CloseShowRewardCall()
        {
            // 回调.
            UIRewardPopupsMgr.Instance.CloseWindowNormal();

            // Unity's null check also covers an object that has already been destroyed.
            if (this.gameObject == null || !this.gameObject.activeSelf)
            {
                return;
            }

            MonoSingleton<ActBlindBoxMgr>.Instance.GetLight().gameObject.SetActiveEx(true);

            // 抽完了.
            if (isDrawAll)
            {
                MonoSingleton<ActBlindBoxMgr>.Instance.SendReqBlindBoxInfo(MonoSingleton<ActBlindBoxMgr>.Instance.GetBlindBoxThemeType(), isDrawAll);
            }

            if (canDrawList.Count < 1)
            {
                // DestroyImmediate runs OnDestroy, which unregisters the handlers and calls
                // HideUI.
                UnityEngine.Object.DestroyImmediate(this.gameObject);
                return;
            }

            RefreshBlindBoxes();
            // 提示.
            _coroutine = StartCoroutine(ShowGuideTips());

            isDrawing = false;
            isDrawSuccess = false;
            drawIdx = -1;
        }
    }
}
