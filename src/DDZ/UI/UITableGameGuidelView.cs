/*
 * Runs a paged picture guide window. Each URL in RoomMgr's spcData.imgUrlList gets an image clone
 * on a horizontal content strip and a page dot, and the pictures load asynchronously while a
 * spinner turns. Awake registers the buttons and builds the view. Drag releases and the next
 * button tween the strip to a page at 826 pixels per page, and _nowPage and the next/end button
 * state change only when that tween completes. On the last page the same button closes the window
 * and, depending on the play mode set through PlayMode, sends a limit-room event, starts a table
 * guide or runs quick start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableGameGuidelView : UIBaseView
    {
        public GameObject m_dayLimit_GameObject;
        public Image      m_ImageClone_Image;
        public Text       m_DesText_Text;
        public Text       m_end_Text;
        public GameObject m_check_GameObject;
        public ScrollRect m_content_ScrollRect;
        public RectTransform m_Content_RectTransform;
        public RectTransform m_next_RectTransform;
        public RectTransform m_end_RectTransform;
        public GameObject m_page_GameObject;
        public GameObject m_buttonClose_GameObject;
        public GameObject m_loading_GameObject;
        public RectTransform m_loadingrt_RectTransform;
        bool _isCanClickCheck;
        /// <summary>
        /// Index of the page the strip rests on. SetSelectedShow and the tween completion in
        /// SetCurrSelectItemPos write it; SetEndPosData and DownBtnFunc read it.
        /// </summary>
        int _nowPage;
        /// <summary>
        /// One page-indicator transform per image URL: the first is the template object itself, the
        /// rest are clones placed beside it under the same parent.
        /// </summary>
        List<Transform> _pages;
        /// <summary>
        /// True while the bottom button should page forward; false on the last page, where it
        /// closes the window and acts on _playMode instead.
        /// </summary>
        bool _toNext = true;
        /// <summary>
        /// Play mode the end button acts on; null or empty means the end button only closes the
        /// window.
        /// </summary>
        private string _playMode = null;
        private bool _showCloseBtn = true;
        /// <summary>
        /// Values compared against MButton.eventID in OnButtonClick, so they must match the IDs set
        /// on the buttons.
        /// </summary>
        private enum MButtonEventID  
        {
            NextButton = 1,
            dayLimitBtn = 2,
            buttonClose = 3,
        }

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// Binds the serialized fields from UIRuntimeComponents. After Reset, CurrentObject is
        /// called once per field, so the order of these lines must match the order in which the
        /// component holds its objects. An entry of the wrong type comes back null from the as
        /// cast.
        /// </summary>
        public void InitUi()
        {
            var objects = gameObject.GetComponent<UIRuntimeComponents>();
            objects.Reset();
            m_dayLimit_GameObject = objects.CurrentObject() as GameObject;
            m_ImageClone_Image = objects.CurrentObject() as Image;
            m_DesText_Text = objects.CurrentObject() as Text;
            m_end_Text = objects.CurrentObject() as Text;
            m_check_GameObject = objects.CurrentObject() as GameObject;
            m_content_ScrollRect = objects.CurrentObject() as ScrollRect;
            m_Content_RectTransform = objects.CurrentObject() as RectTransform;
            m_next_RectTransform = objects.CurrentObject() as RectTransform;
            m_end_RectTransform = objects.CurrentObject() as RectTransform;
            m_page_GameObject = objects.CurrentObject() as GameObject;
            m_buttonClose_GameObject = objects.CurrentObject() as GameObject;
            m_loading_GameObject = objects.CurrentObject() as GameObject;
            m_loadingrt_RectTransform = objects.CurrentObject() as RectTransform;
        }
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Takes the component's button list and hooks OnButtonClick onto each button.
        /// AddButtonListener clears a button's listeners first, so registering again still leaves
        /// one handler per button.
        /// </summary>
        void RegisterButton()
        {
            var objects = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = objects.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mButton = ButtonList[i];
                AddButtonListener(_mButton);
            }
        }
        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from ButtonList during
        /// the loop; a forward loop would skip entries.
        /// </summary>
        void UnRegisterButton()
        {
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        /// <summary>
        /// Clearing listeners before adding OnButtonClick keeps a button from firing the handler
        /// twice when registered again. The Contains check keeps ButtonList free of duplicates.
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
        /// Write-only, and it touches m_buttonClose_GameObject, so it can be set only after InitUi
        /// has bound the fields.
        /// </summary>
        public bool ShowCloseBtn
        {
            set
            {
                this._showCloseBtn = value;
                this.m_buttonClose_GameObject.SetActiveEx(this._showCloseBtn);
            }
        }
        /// <summary>
        /// Inside a table game the mode is forced empty, so the end button just closes the window.
        /// Outside one, a non-empty mode switches the end label to the enter-table text and lets
        /// DownBtnFunc act on the mode. This setter writes m_end_Text, so InitUi must run first.
        /// </summary>
        public string PlayMode 
        { 
            set
            {
                if(MonoSingleton<TableManager>.Instance.IsInTableGame())
                {
                    _playMode = "";
                    this.m_end_Text.text = "我知道了";
                }
                else
                {
                    _playMode = value;
                    this.m_end_Text.text = !string.IsNullOrEmpty(_playMode) ? "进入牌桌" : "我知道了";
                }
                
            }
        }

        /// <summary>
        /// RegisterButton runs before InitView so the click handlers exist once the view is built.
        /// InitView dereferences fields set by InitUi, so those must already be bound here.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            InitView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnButtonClick(MButton mButton)
        {
            // Clicks that HasBeenClicked reports as already handled are dropped before dispatch.
            if (mButton == null || mButton.HasBeenClicked()) return;
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.buttonClose:
                    {
                        this.CloseClickEvent();
                        break;
                    }
                case (int)MButtonEventID.NextButton:
                    {
                        this.DownBtnFunc();
                        break;
                    }
                case (int)MButtonEventID.dayLimitBtn:
                    {
                        // Only flips the check mark; the day-limit object itself is hidden in
                        // InitView.
                        m_check_GameObject.SetActiveEx(!m_check_GameObject.activeSelf);
                        break;
                    }
                default:
                    break;
            }
        }

        void InitView()
        {
            m_dayLimit_GameObject.SetActiveEx(false);
            m_DesText_Text.text = MonoSingleton<RoomMgr>.Instance.spcData.name;
            _isCanClickCheck = true;
            // Pointer-up on the scroll area drives page snapping through SetEndPosData.
            EventTriggerListener.GetListener(m_content_ScrollRect.gameObject).onPointerUp += OnPointerUp;
            EventTriggerListener.GetListener(m_content_ScrollRect.gameObject).onDrag += OnDrag;
            InitGuideImgList();
            // Only the first clone exists at this point, because LoadServerPic creates the rest
            // one per frame. The end state is therefore worked out again when that coroutine
            // finishes.
            SetSelectedShow(0);
            _nowPage = 0;
            if (m_Content_RectTransform != null)
            {
                var position = m_Content_RectTransform.localPosition;
                // _nowPage was just reset to 0, so the target x is 0, which is the first page's
                // aligned position.
                float targetX = 0 - 832 * _nowPage;
                position = new Vector3(targetX, position.y, position.z);
                m_Content_RectTransform.localPosition = position;
            }
        }

        void CloseClickEvent()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableGameGuidelView>(true);
        }

        /// <summary>
        /// Starts an endless spinner tween, one full turn every 1.2 s, that stays until a picture
        /// arrives. It then builds one page dot per URL. With an empty URL list no dots are built
        /// and the coroutine adds no images.
        /// </summary>
        void InitGuideImgList()
        {
            this.m_loading_GameObject.SetActive(true);
            m_loadingrt_RectTransform.transform.DORotate(new Vector3(0, 0, -360), 1.2f, RotateMode.FastBeyond360).SetEase(Ease.Flash).SetLoops(-1);
            _pages = new List<Transform>();
            for (int i = 0; i < MonoSingleton<RoomMgr>.Instance.spcData.imgUrlList.Count; i++)
            {
                if (i == 0)
                {
                    _pages.Add(m_page_GameObject.transform);
                }
                else
                {
                    var tmpPage = Instantiate(m_page_GameObject, m_page_GameObject.transform.parent);
                    _pages.Add(tmpPage.transform);
                }
            }
            base.StartCoroutine(LoadServerPic());
        }  
        IEnumerator LoadServerPic()
        {
            foreach (var spcData in MonoSingleton<RoomMgr>.Instance.spcData.imgUrlList)
            {
                // The clone is created under the strip before its sprite loads, so strip order and
                // page positions follow URL order whatever order the loads finish in.
                var img = Instantiate(m_ImageClone_Image, m_Content_RectTransform);
                // The URL is the key into the guidePic config for picPath. With no entry the clone
                // gets no sprite and is not activated here.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("guidePic", out var data, spcData, "picPath"))
                { 
                     MonoSingleton<ResourceMgr>.Instance.LoadAsync(data, typeof(Sprite), ob =>
                     {
                         if (ob != null)
                         {
                            img.SetSprite(ob as Sprite);
                            img.gameObject.SetActiveEx(true);
                            // The first successful load hides the spinner; later loads just set it
                            // inactive again.
                            this.m_loading_GameObject.SetActive(false);
                         }
                     });
                }
                // Adds one image per frame.
                yield return null;
            }
            // Re-run with the full child count so the next/end button reflects the final number of
            // pages.
            SetSelectedShow(0);
        }

        /// <summary>
        /// On the last page the window is closed before the play-mode action runs, and the rest of
        /// this method still runs on this instance.
        /// </summary>
        void DownBtnFunc()
        {
            if (_toNext)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SetCurrSelectItemPos(_nowPage + 1);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableGameGuidelView>(true);
                if (!string.IsNullOrEmpty(_playMode))
                {
                    // bdk and chip_bdk go through the limit-room event. Any other mode enters a
                    // table only when spcData.number equals the index RoomMgr reports for that
                    // mode.
                    if (string.Compare(_playMode, "bdk", StringComparison.Ordinal) == 0 ||
                        string.Compare(_playMode, "chip_bdk", StringComparison.Ordinal) == 0)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_LiMIT_ROOM_GOCLICK);
                    }
                    else if (MonoSingleton<RoomMgr>.Instance.spcData.number == MonoSingleton<RoomMgr>.Instance.GetListIndex(_playMode))
                    {
                        CommonBtnClick();
                    }
                }
            }
        }
        /// <summary>
        /// Uses the first room of the session found for _playMode and stops when there is none. The
        /// room id and mixId are copied to locals so the download callback below works with these
        /// values. Duobao rooms need the DDZThemeXYQXPTag resources; when they are missing, the
        /// rest runs in the download callback, which also closes the load tips window if it is
        /// showing.
        /// </summary>
        private void CommonBtnClick()
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                return;
            }
            Sessions seesions = MonoSingleton<RoomMgr>.Instance.GetSessionFromStr(_playMode);
            RoomInfo roomInfo = null;
            if (seesions != null && seesions.rooms != null && seesions.rooms.Count > 0)
            {
                roomInfo = seesions.rooms[0];
            }
            if (roomInfo == null)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<RoomMgr>.Instance.SelectedRoomNew(seesions, -1);
            int temporaryRoomId = roomInfo.id;
            string temporaryRoomMixId = roomInfo.mixId;
            string playMode = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomInfo.id).playMode;
            if (MonoSingleton<RoomMgr>.Instance.isDuoBaoPlayMode(roomInfo.id) && !MonoSingleton<ResourceMgr>.Instance.CheckHasDownloaded("DDZThemeXYQXPTag"))
            {
                MonoSingleton<ResourceMgr>.Instance.DownloadResByTagFrontWithWindow("DDZThemeXYQXPTag", "资源下载", (tip) => {
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZUILoadTipsView>())
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZUILoadTipsView>(true);
                    }
                    CommonBtnClickAfterDownload(roomInfo, playMode, temporaryRoomMixId, temporaryRoomId);
                });
            }
            else
            {
                CommonBtnClickAfterDownload(roomInfo, playMode, temporaryRoomMixId, temporaryRoomId);
            }     
        }
        /// <summary>
        /// For the listed play modes, outside the lingji duobao mode, an unfinished table guide
        /// takes precedence: the rule window closes, the guide loads from
        /// Config/Guide/&lt;playMode&gt;.json, and quick start is skipped. Otherwise the selected
        /// session is rebuilt from SecondaryHallMgr's current play mode, not from the playMode
        /// argument. Quick start then runs before this window and the rule window close.
        /// </summary>
        private void CommonBtnClickAfterDownload(RoomInfo _roomInfo, string playMode, string mixId, int roomId)
        {
            if (!MonoSingleton<RoomMgr>.Instance.isDuoBaoLingjiMode(_roomInfo.id))
            {
                if (playMode.Equals("xueliubabao", StringComparison.Ordinal) ||
                    playMode.Equals("xueliubabao_duobao", StringComparison.Ordinal) ||
                    playMode.Equals("xueliubabao_mirror", StringComparison.Ordinal) ||
                    playMode.Equals("xueliubabao_baihua", StringComparison.Ordinal) ||
                    playMode.Equals("bomb_shuangdizhu", StringComparison.Ordinal) ||
                    playMode.Equals("gandengyan", StringComparison.Ordinal) ||
                    playMode.Equals("combo_bomb_joker", StringComparison.Ordinal) ||
                    playMode.Equals("super_guandan", StringComparison.Ordinal) ||
                    playMode.Equals("qiwangwuersan", StringComparison.Ordinal) ||
                    playMode.Equals("zhahongyan", StringComparison.Ordinal))
                {
                    if (!MonoSingleton<GuideMgr>.Instance.TableGuideIsFinish(playMode))
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>(true);
                        MonoSingleton<GuideManager>.Instance.GuideTable(playMode, "Config/Guide/" + playMode + ".json");
                        return;
                    }
                }
            }
            MonoSingleton<RoomMgr>.Instance.IniteSelectedSessionByPlayMode(MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode);
            QuickStartLogicCtrl.Instance.CalculateQuickStartRoomAndShowForRoomView(MonoSingleton<RoomMgr>.Instance.selectedSession);
            QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableGameGuidelView>(true);
            //关闭规则窗口
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGameRuleView>(true);
        }
        void OnDrag(GameObject go, PointerEventData eventData)
        {
            SetItemChange();
        }
        void OnPointerUp(GameObject go, PointerEventData eventData)
        {
            SetEndPosData();
        }
        void SetItemChange()
        {
            for (int i = 0; i < m_Content_RectTransform.childCount; i++)
            {
                var childLocalPos = m_Content_RectTransform.GetChild(i).localPosition;
                var _y = (m_Content_RectTransform.transform.localPosition.x + (826 * i));
            }
        }
        /// <summary>
        /// Snaps the strip after a drag. An aligned page p sits at x = -826 * p, so _calx =
        /// floor(-x / 826) is the lower of the two pages the view lies between. A drag must pass
        /// 100 px beyond an aligned spot to change page. The loop body acts only when i equals
        /// _nowPage, so it runs at most once.
        /// </summary>
        void SetEndPosData()
        {
            var curPosX = m_Content_RectTransform.transform.localPosition.x;
            for (int i = 0; i < m_Content_RectTransform.childCount; i++)
            {
                if (i == _nowPage)
                {
                    // Example: x = -150 gives _calx 0. x = 30 gives floor(-0.04) = -1, which is
                    // out of range, so the strip snaps back to the current page.
                    var _calx = Mathf.FloorToInt((-curPosX) / 826f);
                    if (_calx < 0 || _calx > (m_Content_RectTransform.childCount - 1))
                    {
                        SetCurrSelectItemPos(_nowPage);
                        return;
                    }
                    else
                    {
                        if (_nowPage == 0)
                        {
                            // Page 0 reacts only to leftward drags. At x = -150, -150 < -100, so
                            // it goes to page 1; at x = -50 it stays on 0. At x = 0 no tween
                            // starts at all.
                            if (curPosX < 0)
                            {                            
                                if (curPosX < -(_calx * 826) - 100)
                                {
                                    SetCurrSelectItemPos(_calx+1);
                                }
                                else
                                {
                                    SetCurrSelectItemPos(_calx);
                                }
                            }
                        }
                        else if (_nowPage == m_Content_RectTransform.childCount - 1 && _nowPage != 0)
                        {
                            // On the last page, moving back needs more than 100 px to the right.
                            // With page 3 aligned at -2478, x = -2300 gives _calx 2 and -2300 >
                            // -2378, so page 2. x = -2400 also gives _calx 2 but fails the test,
                            // so page 3.
                            if (curPosX > -(_calx * 826) - 726)
                            {
                                SetCurrSelectItemPos(_calx);
                            }
                            else
                            {
                                SetCurrSelectItemPos(_calx + 1);
                            }
                        }
                        else
                        {
                            // Middle pages: from page 1 (x = -826), x = -950 gives _calx 1 and
                            // -950 < -926, so page 2. x = -700 gives _calx 0 and -700 > -726, so
                            // page 0. Smaller drags return to page 1.
                            if (curPosX > -(_calx * 826) - 726 && _calx < _nowPage)
                            {
                                SetCurrSelectItemPos(_calx);
                            }
                            else if (curPosX < -(_calx * 826) - 100 && _calx >= _nowPage)
                            {
                                SetCurrSelectItemPos(_calx + 1);
                            }
                            else
                            {
                                SetCurrSelectItemPos(_nowPage);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the upper end is clamped, to the last child index; callers here pass 0 or more. The
        /// strip tweens for 0.3 s to x = -826 * index, so index 2 gives -1652. _nowPage and the
        /// button state change only when the tween completes, so a click during the tween still
        /// sees the old page.
        /// </summary>
        protected virtual void SetCurrSelectItemPos(int index)
        {
            index = index > m_Content_RectTransform.childCount - 1 ? m_Content_RectTransform.childCount - 1 : index;
            if (m_Content_RectTransform != null)
            {
                float targetX = 0 - 826 * index;
                m_Content_RectTransform.DOLocalMoveX(
                targetX, 0.3f
                ).OnComplete(new TweenCallback(() =>
                {
                    SetSelectedShow(index);
                    _nowPage = index;
                }));
            }
        }
        protected virtual void SetSelectedShow(int pageIndex)
        {
            // The last image clone decides the end state (the content also holds the inactive
            // template child); with no images the first page is the end. Here "next" is hidden by
            // zero scale, "end" is shown, and the button switches from paging to closing/entering a
            // table via _toNext.
            if (pageIndex >= (m_Content_RectTransform.childCount - 2))
            {
                m_next_RectTransform.localScale = Vector3.zero;
                m_end_RectTransform.localScale = Vector3.one;
                _toNext = false;
            }
            else
            {
                m_next_RectTransform.localScale = Vector3.one;
                m_end_RectTransform.localScale = Vector3.zero;
                _toNext = true;
            }
            PageDownPointSelect(pageIndex);
            // _nowPage is set here as well, so calls made outside a tween keep it in step with the
            // shown state.
            _nowPage = pageIndex;
        }
        /// <summary>
        /// Each dot needs a child named selected. That child is shown at full scale on the chosen
        /// dot and scaled to zero on the others. An index past the dot count leaves every dot
        /// unselected.
        /// </summary>
        protected virtual void PageDownPointSelect(int selectIndex)
        {
            for (int i = 0; i < _pages.Count; i++)
            {
                if (i == selectIndex)
                {
                    _pages[i].Find("selected").localScale = Vector3.one;
                }
                else
                {
                    _pages[i].Find("selected").localScale = Vector3.zero;
                }
            }
        }
    }
}
