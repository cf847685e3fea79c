/*
 * Drives the puzzle-collection screen. It binds its widgets from a UIRuntimeComponents list, then
 * fills a looping scroll list, a progress bar with up to four milestone reward slots, coin and
 * diamond counters and a remaining-time label from the data held by UIPuzzleMgr. Event-center
 * messages trigger either a full redraw or a progress-only redraw. Pieces flagged as new are
 * queued while list items are drawn and then played one at a time as a fly-in animation; while
 * that runs, isPlayZhanshi blocks button clicks, milestone claims and the exchange panel. Locked
 * pieces open an exchange panel that either sends an exchange request or sends the player to the
 * mode screen.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIPuzzleView : UIBaseView
    {
        /// <summary>
        /// OnButtonClick matches these values against each MButton's eventID; itemBtn has no action
        /// there.
        /// </summary>
        private enum MButtonEventID
        { 
             closeBtn = 1,
             ruleBtn = 2,
             itemBtn = 3,
             coinBtn = 4,
             diamondBtn = 5

        }
        /// <summary>
        /// After RegisterButton this holds the same list object as the component's ButtonList, so
        /// clearing it in UnRegisterButton also empties that list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        public MText m_titleName_MText;
        public Text m_leftTimeTxt_Text;
        public Text m_itemCount_Text;
        public Text m_coin_Text;
        public Text m_diamond_Text;
        public MScrollView m_list_MScrollView;
        public GameObject m_item_GameObject;
        public Slider m_progress_Slider;
        public MText m_progressText_MText;
        public GameObject m_progressReward1_GameObject;
        public GameObject m_progressReward2_GameObject;
        public GameObject m_progressReward3_GameObject;
        public GameObject m_progressReward4_GameObject;
        public GameObject m_rewardItem_GameObject;
        public GameObject m_exchange_GameObject;
        public GameObject m_zhanshi_GameObject;
        public RectTransform m_BubbleTips_RectTransform;

        /// <summary>
        /// The four milestone slots in display order; slot index i is paired with process[i] in
        /// refreshProgress.
        /// </summary>
        private List<GameObject> progressRewards;
        /// <summary>
        /// New pieces waiting for the fly-in animation, filled by showPuzzleItem and drained one
        /// per pass of playZhanshi.
        /// </summary>
        private Queue<PuzzleItemInfo> zhanshiQueue = new Queue<PuzzleItemInfo>();
        /// <summary>
        /// True from the start of a fly-in until the queue is found empty; while it is set, clicks,
        /// milestone claims and the exchange panel are ignored.
        /// </summary>
        private bool isPlayZhanshi = false;
        /// <summary>
        /// Pending delayed hide of the reward bubble; the next press kills it so an old timer
        /// cannot hide a newly shown bubble.
        /// </summary>
        private Tween bubbleTips_tween = null;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset rewinds the component list and each CurrentObject call takes the next entry,
            // so the assignment order here must match the order of the objects listed on the
            // prefab.
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            m_titleName_MText = rc.CurrentObject() as MText;
            m_leftTimeTxt_Text = rc.CurrentObject() as Text;
            m_itemCount_Text = rc.CurrentObject() as Text;
            m_coin_Text = rc.CurrentObject() as Text;
            m_diamond_Text = rc.CurrentObject() as Text;
            m_list_MScrollView = rc.CurrentObject() as MScrollView;
            m_item_GameObject = rc.CurrentObject() as GameObject;
            m_progress_Slider = rc.CurrentObject() as Slider;
            m_progressText_MText = rc.CurrentObject() as MText;
            m_progressReward1_GameObject = rc.CurrentObject() as GameObject;
            m_progressReward2_GameObject = rc.CurrentObject() as GameObject;
            m_progressReward3_GameObject = rc.CurrentObject() as GameObject;
            m_progressReward4_GameObject = rc.CurrentObject() as GameObject;
            m_rewardItem_GameObject = rc.CurrentObject() as GameObject;
            m_exchange_GameObject = rc.CurrentObject() as GameObject;
            m_zhanshi_GameObject = rc.CurrentObject() as GameObject;
            m_BubbleTips_RectTransform = rc.CurrentObject() as RectTransform;
        }

        private void RegisterButton()
        {
            // Takes every button listed on the prefab's component list and routes it to
            // OnButtonClick.
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = rc.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from this same list
            // during the loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                this.RemoveButtonListener(mButton);
            }

            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }
        /// <summary>
        /// Adds the button to ButtonList at most once and clears its listeners before adding
        /// OnButtonClick, so repeated calls don't stack handlers; a null button is ignored.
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
                //点击事件一定要清除
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        protected override void Awake()
        {
            base.Awake();
            // InitView reads the m_ fields, so they must already be bound by InitUi; buttons and
            // event handlers are hooked only after this first draw.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            // Event 1100 refreshes only the coin and diamond texts; the other two redraw the whole
            // screen or only the progress section.
            EventCenter.Instance.Register(1100,
                UpdateUserTopAssets);
            EventCenter.Instance.Register(UIEventType.UI_PUZZLE_INFO, (EventCenter.EventNoneHandler)this.refreshPuzzleView);
            EventCenter.Instance.Register(UIEventType.UI_PUZZLE_GETPROGRESSREWARD, (EventCenter.EventNoneHandler)this.refreshProgress);
        }

        public void UnRegisterEventHandler()
        {
            // Uses the same method groups and casts as RegisterEventHandler, so the delegates
            // compare equal and are actually removed.
            EventCenter.Instance.Unregister(1100,
                UpdateUserTopAssets);
            EventCenter.Instance.Unregister(UIEventType.UI_PUZZLE_INFO, (EventCenter.EventNoneHandler)this.refreshPuzzleView);
            EventCenter.Instance.Unregister(UIEventType.UI_PUZZLE_GETPROGRESSREWARD, (EventCenter.EventNoneHandler)this.refreshProgress);
        }

        protected override void OnDestroy()
        {
            //移除监听
            base.OnDestroy();
            // Buttons and event handlers are released here, so later clicks and events no longer
            // reach this destroyed view.
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }


        public void InitView()
        {
            SoundMgr.Instance.PlayBGAudio("zhounianqing_bgm");
            // Order matters: slot 1 shows the first progress entry and slot 4 the fourth; entries
            // past the fourth are never shown.
            progressRewards = new List<GameObject>();
            progressRewards.Add(m_progressReward1_GameObject);
            progressRewards.Add(m_progressReward2_GameObject);
            progressRewards.Add(m_progressReward3_GameObject);
            progressRewards.Add(m_progressReward4_GameObject);
            // The first draw happens here, without waiting for a puzzle-info event.
            UpdateUserTopAssets();
            refreshPuzzleView();
        }

        private void UpdateUserTopAssets()
        {
            m_coin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_diamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        

        private Coroutine tCoroutine;
        /// <summary>
        /// Full redraw: hides the exchange panel, updates the time and piece count, rebuilds the
        /// list (which queues new pieces), starts the fly-in queue and redraws progress.
        /// </summary>
        private void refreshPuzzleView()
        {
            GameObjectEx.SetActiveEx(m_exchange_GameObject, false);
            int tDay = 86400;//1 * 24 * 3600
            // With at least a day left, it shows whole days plus one: 90000 seconds gives 90000 /
            // 86400 = 1, plus 1, so 2 days, and exactly 86400 also shows 2. Below a day, a
            // countdown coroutine takes over the label.
            if (Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.leftTime >= tDay)
            {
                m_leftTimeTxt_Text.text = string.Format("剩余时间：{0}天", Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.leftTime / tDay + 1);
            }
            else
            {
                // Stops any earlier countdown so only one coroutine writes to the label.
                if (tCoroutine != null)
                    StopCoroutine(tCoroutine);
                tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_leftTimeTxt_Text, Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.leftTime, "剩余时间："));
            }
            m_itemCount_Text.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.pieceCount);

            // The queue is cleared before the list is rebuilt so that only pieces found new during
            // this rebuild get animated.
            zhanshiQueue.Clear();
            // refreshPuzzleItem is the per-item callback, and the item count is the length of the
            // puzzle list.
            m_list_MScrollView.InitForLoop(m_item_GameObject, 5, Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.puzzle.Count, refreshPuzzleItem, false);
            playZhanshi();
            refreshProgress();
        }

        /// <summary>
        /// Plays one queued piece. It resets the overlay to its parent's origin at unit scale,
        /// loads its large sprites and fades in the glow layers. After 1.2 s it pops the overlay to
        /// 1.23x, shrinks it to 0.615x while moving it onto the piece's lock, redraws that list
        /// item, settles the scale and calls itself for the next piece. With an empty queue it only
        /// clears isPlayZhanshi.
        /// </summary>
        private void playZhanshi()
        {
            GameObjectEx.SetActiveEx(m_zhanshi_GameObject, false);
            if (zhanshiQueue.Count > 0)
            {
                SoundMgr.Instance.PlayVoice("puzzle1");
                isPlayZhanshi = true;
                // The overlay's own component list supplies the icon, outline, two glow groups and
                // the collect effect, read in this order.
                UIRuntimeComponents rc = m_zhanshi_GameObject.GetComponent<UIRuntimeComponents>();
                rc.Reset();
                var m_puzzleIcon_Image = rc.CurrentObject() as Image;
                var m_miaobian_Image = rc.CurrentObject() as Image;
                var m_Eff_miaobian_CanvasGroup = rc.CurrentObject() as CanvasGroup;
                var m_Eff_shanguang_CanvasGroup = rc.CurrentObject() as CanvasGroup;
     
                var m_Eff_znpt_Pintu_shouji_GameObject = rc.CurrentObject() as GameObject;
                GameObjectEx.SetActiveEx(m_Eff_znpt_Pintu_shouji_GameObject, false);

                m_zhanshi_GameObject.transform.localPosition = Vector3.zero;
                m_zhanshi_GameObject.transform.localScale = Vector3.one;
                // showPuzzleItem stored moveTarget, so the overlay knows which list item to fly
                // to.
                PuzzleItemInfo itemInfo = zhanshiQueue.Dequeue();
                var path = string.Format("Extend/Minigame/UIPuzzleView/Atlas/pic_znpt_a_{0}",
                    itemInfo.id);
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object ob)
                {
                    if (m_puzzleIcon_Image != null && ob != null)
                    {
                        Sprite sprite = (ob as Sprite);
                        // sprite.pivot is in pixels, so dividing by the rect size gives the
                        // normalized pivot that RectTransform expects: a pivot of (50, 100) on a
                        // 100×200 sprite becomes (0.5, 0.5).
                        m_puzzleIcon_Image.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
                        m_puzzleIcon_Image.sprite = sprite;
                        m_puzzleIcon_Image.SetNativeSize();
                        m_puzzleIcon_Image.color = Color.white;
                    }
                });
                path = string.Format("Extend/Minigame/UIPuzzleView/Atlas/pic_znpt_c_{0}",
                    itemInfo.id);
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object ob)
                {
                    if (m_miaobian_Image != null && ob != null)
                    {
                        Sprite sprite = (ob as Sprite);
                        m_miaobian_Image.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
                        m_miaobian_Image.sprite = sprite;
                        m_miaobian_Image.SetNativeSize();
                        m_miaobian_Image.color = Color.white;
                        // The outline material also gets the sprite's texture under _MainTexture.
                        m_miaobian_Image.material.SetTexture("_MainTexture", sprite.texture);
                    }
                });
                GameObjectEx.SetActiveEx(m_zhanshi_GameObject, true);

                m_Eff_miaobian_CanvasGroup.DOFade(1, 1f);
                m_Eff_shanguang_CanvasGroup.DOFade(1, 1f);
                // Reads the target item's components only to get its lock object, whose world
                // position is the flight destination; the first two reads just advance the list.
                UIRuntimeComponents rc2 = itemInfo.moveTarget.GetComponent<UIRuntimeComponents>();
                rc2.Reset();
                var m_icon_MImage = rc2.CurrentObject() as MImage;
                var m_hao_GameObject = rc2.CurrentObject() as GameObject;
                var m_lock_GameObject = rc2.CurrentObject() as GameObject;
                GameCommon.DelayCallBack(1.2f, () =>
                {
                    m_Eff_miaobian_CanvasGroup.DOFade(0, 0.26f);
                    m_Eff_shanguang_CanvasGroup.DOFade(0, 0.13f);
                    m_zhanshi_GameObject.transform.DOScale(Vector3.one*1.23f, 0.13f).OnComplete(() => {
                        m_miaobian_Image.DOFade(0, 0.13f);
                        m_zhanshi_GameObject.transform.DOScale(Vector3.one*0.615f, 0.13f);
                        m_zhanshi_GameObject.transform
                            .DOMove(m_lock_GameObject.transform.position, 0.13f)
                            .SetEase(Ease.InQuart).OnComplete(()=> {
                                SoundMgr.Instance.PlayVoice("puzzle2");
                                // Redraws the target item now that isNew is false, so it takes the
                                // owned branch: its icon is loaded and its lock hidden.
                                showPuzzleItem(itemInfo.moveTarget, itemInfo);
                                m_zhanshi_GameObject.transform.DOScale(Vector3.one*0.8077f, 0.1f).OnComplete(() => {
                                    m_zhanshi_GameObject.transform.DOScale(Vector3.one*0.77f, 0.1f).OnComplete(() => {
                                        // Calling itself after the settle animation chains the
                                        // next queued piece; the chain ends when playZhanshi finds
                                        // the queue empty.
                                        playZhanshi();
                                    });
                                });
                                
                                
                                GameObjectEx.SetActiveEx(m_Eff_znpt_Pintu_shouji_GameObject, true);
                            });
                    });
                });
                
            }
            else
            {
                isPlayZhanshi = false;
            }
        }

        /// <summary>
        /// Scroll-list callback that maps the item index to the same index in the puzzle list.
        /// </summary>
        private void refreshPuzzleItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject go = itemInfo.itemGO;
            int index = itemInfo.itemIndex;
            PuzzleItemInfo itemData = Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.puzzle[index];
            showPuzzleItem(go, itemData);
        }

        /// <summary>
        /// Fills one list item. Owned pieces that are not new get their icon and lose the lock.
        /// Owned new pieces keep their current look until the fly-in redraws them. Unowned pieces
        /// show the lock, cost and description and open the exchange panel on tap.
        /// </summary>
        private void showPuzzleItem(GameObject item, PuzzleItemInfo data)
        {
            UIRuntimeComponents rc = item.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            var m_icon_MImage = rc.CurrentObject() as MImage;
            var m_id_MText = rc.CurrentObject() as MText;
            var m_lock_GameObject = rc.CurrentObject() as GameObject;
            var m_add_MButton  = rc.CurrentObject() as MButton;
            var m_need_MText = rc.CurrentObject() as MText;
            var m_desc_MText = rc.CurrentObject() as MText;
 
            m_id_MText.text = data.id.ToString();
            if (data.isHave)
            {
                if (!data.isNew)
                {
                    
                    var path = string.Format("Extend/Minigame/UIPuzzleView/Atlas/pic_znpt_a_{0}",
                        data.id);
                    // Skips the reload when the MImage already points at this sprite path.
                    if (m_icon_MImage.m_path != path)
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object ob)
                        {
                            if (m_icon_MImage != null && ob != null)
                            {
                                Sprite sprite = (ob as Sprite);
                                m_icon_MImage.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
                                m_icon_MImage.sprite = sprite;
                                m_icon_MImage.SetNativeSize();
                                m_icon_MImage.color = Color.white;
                            }
                        });
                    }

                    GameObjectEx.SetActiveEx(m_icon_MImage.gameObject, true);
                    GameObjectEx.SetActiveEx(m_lock_GameObject, false);
                }
                // Owned pieces have no add action.
                m_add_MButton.RemoveAllListeners();

            }
            else
            {
                GameObjectEx.SetActiveEx(m_icon_MImage.gameObject, false);
                GameObjectEx.SetActiveEx(m_lock_GameObject, true);
                m_need_MText.text = string.Format("x{0}",data.exchange);
                m_desc_MText.text = data.desc;
                m_add_MButton.RemoveAllListeners();
                // The lambda captures this item's data, so each unowned item opens the exchange
                // panel for its own piece.
                m_add_MButton.AddListener((mButton)=>{
                    showExchangeView(data);
                });
            }


            // isNew is cleared before queueing, so the item is queued once, and the redraw from
            // the fly-in then shows it as owned.
            if (data.isNew)
            {
                data.isNew = false;
                data.moveTarget = item;
                zhanshiQueue.Enqueue(data);
            }
        }

        /// <summary>
        /// Redraws the bar, the have/total label and the four milestone slots from UIPuzzleMgr; it
        /// runs on every full redraw and on its own after a milestone-reward event.
        /// </summary>
        private void refreshProgress()
        {
            int allCount = Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.puzzle.Count;
            int haveCount = Singleton<UIPuzzleMgr>.Instance.GetHavePuzzleCount();

            // The first three counts use fixed bar values (1 → 0.066, 2 → 0.132, 3 → 0.2). From 4
            // on the bar shows the plain ratio: 4 of 20 gives 0.2 and 10 of 20 gives 0.5. A count
            // of zero falls through to 0 / allCount.
            if (haveCount == 1)
            {
                m_progress_Slider.value = 0.066f;
            }
            else if (haveCount == 2)
            {
                m_progress_Slider.value = 0.132f;
            }
            else if (haveCount == 3)
            {
                m_progress_Slider.value = 0.2f;
            }
            else
            {
                m_progress_Slider.value = haveCount * 1.0f / allCount;
            }
            m_progressText_MText.text = string.Format("{0}/{1}", haveCount, allCount);

            for (int i = 0, count = progressRewards.Count; i < count; i++)
            {
                GameObject go = progressRewards[i];
                // Slots beyond the number of progress entries are hidden.
                if (i < Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.process.Count)
                {
                    // Reads four slot components in list order; the second and fourth texts get
                    // the same label.
                    UIRuntimeComponents rc = go.GetComponent<UIRuntimeComponents>();
                    rc.Reset();
                    var m_rectTransform_RectTransform = rc.CurrentObject() as RectTransform;
                    var m_txt_Text_Text = rc.CurrentObject() as MText;
                    var m_anim_GameObject = rc.CurrentObject() as GameObject;
                    var m_txt_MText = rc.CurrentObject() as MText;
                    
                    PuzzleProcessItemInfo puzzleData = Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.process[i];
                    MButton mButton = go.GetComponent<MButton>();
                    mButton.RemoveAllListeners();

                    // The last milestone uses the "集齐{0}张" wording and the others just "{0}张".
                    if (i == Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.process.Count - 1)
                    {
                        m_txt_Text_Text.text = string.Format("集齐{0}张", puzzleData.needCount);
                    }
                    else
                    {
                        m_txt_Text_Text.text = string.Format("{0}张", puzzleData.needCount);
                    }
                    m_txt_MText.text = m_txt_Text_Text.text;
                    
                    
                    // State 0 hides the slot animation and adds no claim action; state 1 shows it
                    // and makes the slot claimable; any other state shows it without a claim
                    // action.
                    if (puzzleData.state == 0)
                    {
                        GameObjectEx.SetActiveEx(m_anim_GameObject, false);
                    }
                    else if (puzzleData.state == 1)
                    {
                        GameObjectEx.SetActiveEx(m_anim_GameObject, true);
                        mButton.AddListener((mb) =>
                        {
                            // Claims are ignored while a fly-in is playing; the request sends the
                            // milestone's needCount.
                            if (isPlayZhanshi)
                            {
                                return;
                            }
                            Singleton<UIPuzzleMgr>.Instance.SendReqGetProgressReward(puzzleData.needCount);
                        });
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(m_anim_GameObject, true);
                    }
                    
                    for (int j = 0; j < puzzleData.rewards.Count; j++)
                    {
                        GameObject item;
                        // Reuses existing children by index and instantiates rewardItem only when
                        // there are more rewards than children.
                        if (j < m_rectTransform_RectTransform.childCount)
                        {
                            item = m_rectTransform_RectTransform.transform.GetChild(j).gameObject;
                        }
                        else
                        {
                            item = UnityEngine.Object.Instantiate(m_rewardItem_GameObject,
                                m_rectTransform_RectTransform);
                        }


                        UIRuntimeComponents rc2 = item.GetComponent<UIRuntimeComponents>();
                        rc2.Reset();
                        var m_icon_MImage = rc2.CurrentObject() as MImage;
                        var m_complet_GameObject = rc2.CurrentObject() as GameObject;
                        var m_num_Text_Text = rc2.CurrentObject() as MText;
                        var m_lingqu_GameObject = rc2.CurrentObject() as GameObject;
                        var info = puzzleData.rewards[j];
                        m_icon_MImage.SetSpriteByItemId("item", info.itemId, "imagePath");
                        m_num_Text_Text.text = GameCommon.ConvertLongNum2DisplayStr(info.count);
                        // For each reward, state 0 shows neither marker, state 1 shows m_complet
                        // and any other state shows m_lingqu.
                        if (puzzleData.state == 0)
                        {
                            GameObjectEx.SetActiveEx(m_complet_GameObject, false);
                            GameObjectEx.SetActiveEx(m_lingqu_GameObject, false);
                        }
                        else if (puzzleData.state == 1)
                        {
                            GameObjectEx.SetActiveEx(m_complet_GameObject, true);
                            GameObjectEx.SetActiveEx(m_lingqu_GameObject, false);
                        }
                        else
                        {
                            GameObjectEx.SetActiveEx(m_complet_GameObject, false);
                            GameObjectEx.SetActiveEx(m_lingqu_GameObject, true);
                        }
                        
                        MButton mButton2 = item.GetComponent<MButton>();
                        // The reward image stops taking raycasts by default. Only when the
                        // milestone is not claimable (state other than 1) does it take them again
                        // and show a tooltip on press.
                        item.GetComponent<Image>().raycastTarget = false;
                        mButton2.RemoveAllListeners();
                        if (puzzleData.state != 1)
                        {
                            item.GetComponent<Image>().raycastTarget = true;
                            mButton2.AddPointerDownListener((m) =>
                            {
                                // A new press cancels any pending hide from an earlier release and
                                // re-shows the bubble at this reward's position.
                                bubbleTips_tween?.Kill();
                                bubbleTips_tween = null;
                                GameObjectEx.SetActiveEx(m_BubbleTips_RectTransform.gameObject, false);
                                GameCommon.ResetBubble(m_BubbleTips_RectTransform, item.transform.position, info.itemId, info.count);
                            });
                            mButton2.AddPointerUpListener((m) =>
                            {
                                // Releasing keeps the bubble for 2 seconds before hiding it; the
                                // tween is stored so the next press can cancel it.
                                bubbleTips_tween = GameCommon.DelayCallBack(2f, ()=> {
                                    GameObjectEx.SetActiveEx(m_BubbleTips_RectTransform.gameObject, false);
                                });
                            });
                        }
                        GameObjectEx.SetActiveEx(item, true);
                    }
                    GameObjectEx.SetActiveEx(go, true);
                }
                else
                {
                    GameObjectEx.SetActiveEx(go, false);
                }
            }
        }


        /// <summary>
        /// Opens the exchange panel for an unowned piece, unless a fly-in is playing.
        /// </summary>
        private void showExchangeView(PuzzleItemInfo data)
        {
            if (isPlayZhanshi)
            {
                return;
            }
            UIRuntimeComponents rc = m_exchange_GameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            var m_icon_MImage = rc.CurrentObject() as MImage;
            var m_name_MText = rc.CurrentObject() as MText;
            var m_desc_MText = rc.CurrentObject() as MText;
            var m_descLeft_MText = rc.CurrentObject() as MText;
            var m_num_MText = rc.CurrentObject() as MText;
            var m_need_MText = rc.CurrentObject() as MText;
            var m_exchangeNeed_MText = rc.CurrentObject() as MText;
            var m_close_MButton = rc.CurrentObject() as MButton;
            var m_exchange_MButton= rc.CurrentObject() as MButton;
            var m_btnbg_MImage= rc.CurrentObject() as MImage;
            var path = string.Format("Extend/Minigame/UIPuzzleView/Atlas/pic_znpt_b_{0}",
                data.id);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object ob)
            {
                if (m_icon_MImage != null && ob != null)
                {
                    Sprite sprite = (ob as Sprite);
                    m_icon_MImage.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
                    m_icon_MImage.sprite = sprite;
                    m_icon_MImage.SetNativeSize();
                    m_icon_MImage.color = Color.white;
                }
            });
            // The name shows the piece id inside 【】 brackets; the left-hand description is the
            // same text with line breaks turned into commas.
            m_name_MText.text = string.Format("【{0}】",data.id);
            m_desc_MText.text = data.desc;
            m_descLeft_MText.text = data.desc.Replace("\n", ",");
            m_num_MText.text = string.Format("x{0}",data.exchange);
            m_need_MText.text = m_num_MText.text;
            m_exchangeNeed_MText.text = m_num_MText.text;
 
            m_close_MButton.RemoveAllListeners();
            m_close_MButton.AddListener((mButton) =>
            {
                GameObjectEx.SetActiveEx(m_exchange_GameObject, false);
            });
            m_exchange_MButton.RemoveAllListeners();
            m_exchange_MButton.AddListener((mButton) =>
            {
                // Sends the exchange only when pieceCount covers the cost. Otherwise it shows a
                // tip, closes this whole view and opens UIModeView.
                if (Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.pieceCount >= data.exchange)
                {

                    Singleton<UIPuzzleMgr>.Instance.SendReqExchange(data.id);
                    GameObjectEx.SetActiveEx(m_exchange_GameObject, false);
                }
                else
                {
                    GameCommon.ShowTips("道具不足！请前往对局获取");
                    closeView();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                }
            });
            // The background is grayed when the player cannot afford the piece, but the button
            // still takes clicks and goes to the else branch above.
            ImageEx.SetGray(m_btnbg_MImage ,Singleton<UIPuzzleMgr>.Instance.PuzzleInfoResult.pieceCount < data.exchange);

            GameObjectEx.SetActiveEx(m_exchange_GameObject, true);
        }
        /// <summary>
        /// Handles all prefab buttons. It ignores clicks during a fly-in, null buttons and clicks
        /// rejected by HasBeenClicked, then dispatches on eventID.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (isPlayZhanshi)
            {
                return;
            }
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }
            // eventID is converted through its string form, so either an enum name or a number is
            // accepted; numbers outside 1–5 reach the default case.
            switch ((MButtonEventID)Enum.Parse(typeof(MButtonEventID), mButton.eventID.ToString()))
            {
                case MButtonEventID.closeBtn:
                    closeView();
                    break;
                case MButtonEventID.ruleBtn:
                    Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("yearCollect");
                    string[] trackParams = new string[] { "card1", "rule" };
                    // Tracks the rule click as a "puzzle_click" game event.
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "puzzle_click", trackParams);
                    break;
                case MButtonEventID.itemBtn:
                    break;
                case MButtonEventID.coinBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case MButtonEventID.diamondBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Restores the hall music, closes this window and sends a red-point request for
        /// "yearCollect".
        /// </summary>
        private void closeView()
        {
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPuzzleView>();
            MonoSingleton<RedPointMgr>.Instance.SendMoreRedPoint(new List<string>()
            {
                "yearCollect"
            });
        }
    }
}
