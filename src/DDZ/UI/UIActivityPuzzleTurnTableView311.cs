/*
 * Runs the puzzle activity's spin-wheel popup. initView binds the view's fields from
 * UIRuntimeComponents, and Awake builds a SectorItem for each child of the sector container. Each
 * OnEnable fills the sectors from the manager's turntableInfo and shows how many spins are
 * pending. The spin button asks the manager for a reward; Play, subscribed to the turntable-play
 * event, spins the sectors and dots to the winning index while the pointer flicks in time with the
 * wheel's speed. When the spin ends, effects show, a reward popup follows, and closing it uses up
 * one pending spin: the wheel resets for the next spin or, with none left, the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIActivityPuzzleTurnTableView311 : UIBaseView
    {
        public GameObject m_sectors_GameObject;
        public GameObject m_pointer_GameObject;
        public GameObject m_icon_GameObject;
        public Text m_num_Text;
        public GameObject effXuanzhong;
        public GameObject effZhuanpan;
        public UISoundButton btnSpin;
        public Text txtBtnnum;
        public GameObject m_dots_GameObject;
        
        private enum MButtonEventID
        {
            spin = 1,
        }
        
        private List<MButton> ButtonList = new List<MButton>();

        private UISoundButton btnHelp;

        /// <summary>
        /// Pointer flick tuning. ratio and initial turn the wheel's per-frame angle into a speed
        /// factor, duration is the forward flick time, and backMulti stretches the return flick.
        /// </summary>
        private float ratio = 0.04f;
        private float initial = 1.5f;
        private float duration = 0.08f;
        private float backMulti = 3.0f;

        private List<SectorItem> sectorItems = new List<SectorItem>();
        /// <summary>
        /// True while a spin runs; it blocks new spin requests and repeated Play calls.
        /// </summary>
        private bool isRotation = false;
        
        /// <summary>
        /// The wheel's spin sequence; pointerQuence is rebuilt for each pointer flick.
        /// </summary>
        private DG.Tweening.Sequence rotationQuence;
        private DG.Tweening.Sequence pointerQuence;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset is called first, then each field takes one CurrentObject result in this fixed
            // order.
            var runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();

            this.m_sectors_GameObject = runtimeComponents.CurrentObject() as GameObject;
            this.m_pointer_GameObject = runtimeComponents.CurrentObject() as GameObject;
            this.m_icon_GameObject = runtimeComponents.CurrentObject() as GameObject;
            this.m_num_Text = runtimeComponents.CurrentObject() as Text;
            this.effXuanzhong = runtimeComponents.CurrentObject() as GameObject;
            this.effZhuanpan = runtimeComponents.CurrentObject() as GameObject;
            this.btnSpin = runtimeComponents.CurrentObject() as UISoundButton;
            this.btnSpin.AddListener(OnbtnSpinClicked, true, true);
            this.txtBtnnum = runtimeComponents.CurrentObject() as Text;
            this.m_dots_GameObject = runtimeComponents.CurrentObject() as GameObject;
            
        }

        private void RegisterButton()
        {
            // ButtonList becomes the component's own list object, so the Contains check in
            // AddButtonListener finds each button and adds no duplicates.
            var runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton mButton = ButtonList[index];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes entries from this same list
            // during the loop. The Clear that follows also empties the list shared with
            // UIRuntimeComponents.
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton mButton = ButtonList[index];
                RemoveButtonListener((mButton));
            }

            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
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

        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            btnHelp = transform.Find("BgRoot/btnHelp").GetComponent<UISoundButton>();
            btnHelp.AddListener(OnbtnHelpClicked, true, true);
            
            InitSectors();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Refreshes on every show and announces that the wheel is visible; OnDisable announces
            // that it is hidden.
            UpdateTurntableInfo();
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_TURNTABLESHOW);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANPUZZLE_TURNTABLEHIDE);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANPUZZLE_TURNTABLEPLAY, Play);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANPUZZLE_TURNTABLEPLAY, Play);
        }

        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            // Ignores null buttons and those whose HasBeenClicked reports true.
            if (mButton == null || mButton.HasBeenClicked()) return;
            
            switch ((MButtonEventID)mButton.eventID)
            {
                
            }
        }
        private void OnbtnSpinClicked()
        {
            // Only asks for a reward while no spin runs. The spin itself starts in Play when the
            // turntable-play event arrives with an index.
            if (!isRotation)
            {
                Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInTurntableRewardVo();
            }
        }

        private void InitSectors()
        {
            var sectors = m_sectors_GameObject.transform;
            // Sectors are kept in child order, so reward entry i is shown on child i.
            for (int i = 0; i < sectors.childCount; i++)
            {
                sectorItems.Add(new SectorItem(sectors.GetChild(i).gameObject));
            }
        }

        private void UpdateTurntableInfo()
        {
            var info = Singleton<ActivityPuzzleMgr>.Instance.turntableInfo;
            // Needs at least as many sector children as reward entries; each sector shows only the
            // first reward of its entry.
            for (int i = 0; i < info.rewards.Count; i++)
            {
                sectorItems[i].SetData(info.rewards[i].rewards[0].itemId, info.rewards[i].rewards[0].count);
            }

            var pieces = Singleton<ActivityPuzzleMgr>.Instance.turntablePieces;
            // The badge shows xN only when two or more spins are pending; with one or none it is
            // cleared.
            if (pieces.Count > 1)
            {
                txtBtnnum.text = $"x{pieces.Count}";
            }
            else
            {
                txtBtnnum.text = null;
            }
        }
        
        private void Update()
        {
        }

        private void OnbtnHelpClicked()
        {
            Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("puzzleWheel");
        }
        
        private void Play(int index)
        {
            // The wheel is treated as 10 sectors, and the rotating part of the pointer is its
            // second child.
            PlayRotation(index, 10, m_sectors_GameObject.transform as RectTransform, m_dots_GameObject.transform as RectTransform, m_pointer_GameObject.transform.GetChild(1) as RectTransform);
        }

        private void PlayRotation(int rewardIndex, int gridNum, RectTransform rewardPanelBg, RectTransform rewardPanelDot, RectTransform pointer)
        {
            if (isRotation)
            {
                return;
            }

            if (rotationQuence != null)
            {
                rotationQuence.Kill(false);
                rotationQuence = null;
            }


            SoundMgr.Instance.PlayVoice("turnplate");
            isRotation = true;
            // Turns the reward index into sectors counted the other way round: with 10 sectors,
            // index 3 becomes 7 and index 0 stays 0.
            rewardIndex = (gridNum - rewardIndex) % gridNum;

            float rotateAngle = 360.0f / gridNum;
            // Example: with 10 sectors each is 36°, so for index 7 the angle is -7·36 -
            // (10/4+1)·360, which is -252 - 3·360 = -1332 (10/4 is integer division, giving 2).
            float angle = -rewardIndex * rotateAngle - (gridNum / 4 + 1) * 360;
            var initialA = rewardPanelBg.localEulerAngles.z;
            rotationQuence = DG.Tweening.DOTween.Sequence();
            pointerQuence = DG.Tweening.DOTween.Sequence();
            const float GAP = 50;
            var startTween = rewardPanelBg.DORotate(new Vector3(0, 0, GAP), 0.4f, RotateMode.LocalAxisAdd);
            // The wheel first turns 50° forward, then the end tween adds angle - 50 + (360 -
            // initialA). That cancels both the wind-up and the start angle, so the wheel ends at
            // angle mod 360 from any start; for -1332 that is z = 108. The dots use amounts
            // computed from the wheel's start angle, so they only stay aligned if both start at
            // the same angle.
            var endTween = rewardPanelBg.DORotate(new Vector3(0, 0, angle - GAP + (360 - initialA)), 4.1f, RotateMode.LocalAxisAdd);
            var startTween2 = rewardPanelDot.DORotate(new Vector3(0, 0, GAP), 0.4f, RotateMode.LocalAxisAdd);
            var endTween2 = rewardPanelDot.DORotate(new Vector3(0, 0, angle - GAP + (360 - initialA)), 4.1f, RotateMode.LocalAxisAdd);

            var previousRotation = Quaternion.identity;
            float historyRotation = 0;
            float rotationRatio = 1.0f;
            bool complete = true;
            // Flicks the pointer in time with the wheel. Each frame it measures the angle turned
            // since the last frame, skipping the first frame. When the previous flick is done, it
            // starts a new one whose speed factor is 0.04·angle + 1.5: at 10° per frame the factor
            // is 1.9, giving about 0.042 s forward and 0.126 s back. The next flick is allowed
            // once the wheel has turned more than 24° and the pointer is back below 30°.
            endTween.OnUpdate(() =>
            {
                const float PIECE = 24f;
                if (previousRotation != Quaternion.identity)
                {
                    var piece = Quaternion.Angle(rewardPanelBg.rotation, previousRotation);
                    historyRotation += piece;
                    if (complete)
                    {
                        historyRotation = 0;
                        rotationRatio = ratio * piece + initial;
                        complete = false;
                        pointerQuence.Kill();
                        pointerQuence = DG.Tweening.DOTween.Sequence();
                        pointerQuence.Append(pointer.DORotate(new Vector3(0, 0, 150), duration / rotationRatio).SetEase(Ease.OutQuart));
                        pointerQuence.Append(pointer.DORotate(new Vector3(0, 0, 0), duration * backMulti / rotationRatio).SetEase(Ease.OutQuad));
                        pointerQuence.Play();
                    }

                    if (historyRotation > PIECE)
                    {
                        if (pointer.rotation.eulerAngles.z < 30)
                        {
                            complete = true;
                        }
                    }
                }
                previousRotation = rewardPanelBg.rotation;
            });
            rotationQuence.Append(startTween);
            rotationQuence.Join(startTween2);
            rotationQuence.Append(endTween);
            rotationQuence.Join(endTween2);
            rotationQuence.Play();
            
            // Attached after Play but before the tween runs, so it still fires at the end. It
            // clears the spinning flag so a new spin can start.
            rotationQuence.OnComplete(() =>
            {
                rotationQuence = null;
                isRotation = false;
                OnFinish();
            });
        }

        /// <summary>
        /// Shows the win effects and, after 1.5 s, builds the reward list from the first item of
        /// each turntableReward entry and opens the reward popup. Closing the popup hides the
        /// effects and uses up one pending spin. If spins remain, both wheels reset and the badge
        /// updates; otherwise the window closes and, when the reward allows it, the unlock info is
        /// requested.
        /// </summary>
        private void OnFinish()
        {
            effXuanzhong.SetActiveEx(true);
            effZhuanpan.SetActiveEx(true);
            
            Timer.DelayCallBack(1.5f, o =>
            {
                List<RewardItem> rewards = new List<RewardItem>();
                foreach (var reward in Singleton<ActivityPuzzleMgr>.Instance.turntableReward.rewards)
                {
                    rewards.Add(new RewardItem(reward.rewards[0].itemId, reward.rewards[0].count));
                }

                Singleton<ActivityCollectionMgr>.Instance.OpenRewardPopup(rewards, () =>
                {
                    effXuanzhong.SetActiveEx(false);
                    effZhuanpan.SetActiveEx(false);
                    var pieces = Singleton<ActivityPuzzleMgr>.Instance.turntablePieces;
                    // Expects at least one pending spin here; on an empty list RemoveAt throws.
                    pieces.RemoveAt(0);
                    if (pieces.Count > 0)
                    {
                        // Resetting to zero means the next spin's start-angle correction begins
                        // from 0.
                        m_sectors_GameObject.transform.localEulerAngles = Vector3.zero;
                        m_dots_GameObject.transform.localEulerAngles = Vector3.zero;
                        if (pieces.Count > 1)
                        {
                            txtBtnnum.text = $"x{pieces.Count}";
                        }
                        else
                        {
                            txtBtnnum.text = null;
                        }
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityPuzzleTurnTableView311>();
                        
                        if (Singleton<ActivityPuzzleMgr>.Instance.turntableReward.unlockWindowCanPoppedUp)
                        {
                            Singleton<ActivityPuzzleMgr>.Instance.SendAcSignInUnlockInfoVo(true);
                        }
                    }
                }, 3);
            });
        }
        
        public class SectorItem
        {
            private Image icon;
            private Text num;
            
            public SectorItem(GameObject obj)
            {
                icon = obj.transform.Find("icon").GetComponent<Image>();
                num = obj.transform.Find("num").GetComponent<Text>();
            }

            /// <summary>
            /// The icon loads asynchronously from the item's configured imagePath. If that lookup
            /// fails, the sprite is left as it was while the count is still updated.
            /// </summary>
            public void SetData(string itemId, long count)
            {
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, itemId, "imagePath"))
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(imagePath, typeof(Sprite),
                        (obj) =>
                        {
                            icon.sprite = obj as Sprite;
                        });
                }
                num.text = GameCommon.ConvertLongNum2DisplayStrStore(count);
            }
            
        }
    }
}
