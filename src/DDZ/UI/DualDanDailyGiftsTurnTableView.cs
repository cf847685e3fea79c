/*
 * Shows the puzzle event's prize wheel and plays its spin animation. InitUi fills the serialized
 * fields from UIRuntimeComponents, and Awake builds one SectorItem per child of the sectors node.
 * On enable the sectors get icons and counts from turntableInfo, and the button shows how many
 * spins are pending. The spin button only sends a request to DualDanPuzzleMgr, and the wheel turns
 * when UI_DUALDANPUZZLE_TURNTABLEPLAY delivers the reward index to Play. After the spin, OnFinish
 * shows effects and a reward popup, then uses up one pending spin and either resets the wheel for
 * the next spin or closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class DualDanDailyGiftsTurnTableView : UIBaseView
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

        private UISoundButton btnHelp;

        /// <summary>
        /// Set while a spin runs and cleared in the sequence's OnComplete; PlayRotation returns
        /// early while it is set.
        /// </summary>
        private bool isRotation;
        private List<MButton> ButtonList = new List<MButton>();

        private DG.Tweening.Sequence rotationQuence;
        private DG.Tweening.Sequence pointerQuence;
        /// <summary>
        /// Tuning for the pointer flick: ratio and initial turn wheel speed into a speed-up factor,
        /// duration is the base flick time and backMulti stretches the return swing.
        /// </summary>
        private float ratio = 0.04f;
        private float initial = 1.5f;
        private float duration = 0.08f;
        private float backMulti = 3f;

        /// <summary>
        /// Matched against MButton.eventID in OnButtonClick.
        /// </summary>
        private enum MButtonEventID
        {
            spin = 1
        }

        /// <summary>
        /// One entry per child of the sectors node, in child order; UpdateTurntableInfo indexes it
        /// by reward position.
        /// </summary>
        private List<SectorItem> sectorItems = new List<SectorItem>();

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var _RuntimeComponents_cs_ = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset is followed by one argument-less CurrentObject call per field, so each field
            // is filled only by its place in this sequence; reordering these lines changes which
            // object each field receives.
            _RuntimeComponents_cs_.Reset();
            this.m_sectors_GameObject = _RuntimeComponents_cs_.CurrentObject() as GameObject;
            this.m_pointer_GameObject = _RuntimeComponents_cs_.CurrentObject() as GameObject;
            this.m_icon_GameObject = _RuntimeComponents_cs_.CurrentObject() as GameObject;
            this.m_num_Text = _RuntimeComponents_cs_.CurrentObject() as Text;
            this.effXuanzhong = _RuntimeComponents_cs_.CurrentObject() as GameObject;
            this.effZhuanpan = _RuntimeComponents_cs_.CurrentObject() as GameObject;
            this.btnSpin = _RuntimeComponents_cs_.CurrentObject() as UISoundButton;
            // Either this listener or an MButton with eventID spin sends the same spin request.
            btnSpin.AddListener(OnbtnSpinClicked);
            this.txtBtnnum = _RuntimeComponents_cs_.CurrentObject() as Text;
            this.m_dots_GameObject = _RuntimeComponents_cs_.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            var _RuntimeComponents_cs_ = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, so AddButtonListener finds every
            // button already present and does not add it twice.
            this.ButtonList = _RuntimeComponents_cs_.ButtonList;

            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var button = this.ButtonList[i];
                this.AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            for (int index = this.ButtonList.Count - 1; index >= 0; index--)
            {
                var button = this.ButtonList[index];
                this.RemoveButtonListener(button);
            }
            // Because the list is shared with UIRuntimeComponents, clearing it here also empties
            // the component's ButtonList.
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
                // Removing every listener first means repeated registration leaves exactly one
                // OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }


        protected override void Awake()
        {
            base.Awake();
            this.RegisterButton();

            btnHelp = this.transform.Find("BgRoot/btnHelp").GetComponent<UISoundButton>();
            btnHelp.AddListener(OnbtnHelpClicked);

            // Needs m_sectors_GameObject to be assigned by this point, since its children become
            // the sector items.
            InitSectors();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The sectors and spin count are refreshed on every enable, so reopening the window
            // shows the manager's current data.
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
            this.UnRegisterButton();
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
            if (mButton == null) return;
            // A button that reports it has already been clicked sends no second request.
            if (mButton.HasBeenClicked()) return;
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.spin:
                    Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleTurntableRewardVo();
                    break;
            }
        }

        private void OnbtnSpinClicked()
        {
            Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleTurntableRewardVo();
        }


        #region 转盘逻辑
        /// <summary>
        /// 初始化扇形奖励
        /// </summary>
        private void InitSectors()
        {
            var sectors = m_sectors_GameObject.transform;
            for (int i = 0; i < sectors.childCount; i++)
            {
                sectorItems.Add(new SectorItem(sectors.GetChild(i).gameObject));
            }
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        private void UpdateTurntableInfo()
        {
            var turntableInfo = Singleton<DualDanPuzzleMgr>.Instance.turntableInfo;
            // Uses only the first reward of each turntable entry; the wheel needs at least as many
            // sector children as there are rewards.
            for (int i = 0; i < turntableInfo.rewards.Count; i++)
            {
                sectorItems[i].SetData(turntableInfo.rewards[i].rewards[0].itemId, turntableInfo.rewards[i].rewards[0].count);
            }
            List<int> pieces = Singleton<DualDanPuzzleMgr>.Instance.turntablePieces;
            // The count label appears only when more than one spin is pending: 3 pieces give "x3",
            // and 1 piece clears the label.
            if (pieces.Count > 1)
            {
                txtBtnnum.text = string.Format("x{0}", pieces.Count);
            }
            else
            {
                txtBtnnum.text = null;
            }
        }

        private void Update()
        {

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
            public void SetData(string itemId, long count)
            {
                // The icon path comes from the "item" config table's imagePath column; if the
                // lookup fails, the icon keeps its old sprite, but the count is still updated.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString(
                    "item",
                    out string item_iamgePath,
                    itemId,
                    "imagePath"))
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(
                        item_iamgePath,
                        typeof(Sprite),
                        (UnityEngine.Object obj) =>
                        {
                            // The sprite is set in the load callback, after SetData has returned.
                            icon.sprite = (obj as Sprite);
                        });
                }
                num.text = GameCommon.ConvertLongNum2DisplayStrStore(count);
            }
        }

        private void OnbtnHelpClicked()
        {
            Singleton<DualDanMainMgr>.Instance.OpenRuleView("puzzleWheel");
        }

        private void Play(int index)
        {
            // The wheel has 10 sectors, and the pointer that flicks is the pointer object's second
            // child.
            PlayRotation(index, 10,
               m_sectors_GameObject.transform as RectTransform,//转盘底板
               m_dots_GameObject.transform as RectTransform,//转盘圆点
               m_pointer_GameObject.transform.GetChild(1) as RectTransform);//指针
        }

        /// <summary>
        /// 转动转盘
        /// </summary>
        /// <param name="rewardIndex">转到的奖励索引</param>
        /// <param name="gridNum">转盘被分为几等分</param>
        /// <param name="rewardPanelBg">奖励转盘的节点</param>
        /// <param name="pointer">指针的节点</param>
        private void PlayRotation(int rewardIndex, int gridNum, RectTransform rewardPanelBg, RectTransform rewardPanelDot, RectTransform pointer)
        {
            if (isRotation)
            {
                return;
            }
            if (rotationQuence != null)
            {
                rotationQuence.Kill();
                rotationQuence = null;
            }
            SoundMgr.Instance.PlayVoice("turnplate");

            isRotation = true;
            //如果配置里设置的是逆时针选中，则转换为顺时针选中，默认设计为顺时针选中
            rewardIndex = (gridNum - rewardIndex) % gridNum;
            float perAngle = 360f / gridNum;
            // Each sector is 36°, and gridNum/4 uses integer division, so 10 sectors give 3 extra
            // turns: index 7 yields -252 - 1080 = -1332°.
            float rotateAngle = -rewardIndex * perAngle - ((gridNum / 4 + 1) * 360f);
            float curAngle = rewardPanelBg.localEulerAngles.z;
            rotationQuence = DOTween.Sequence();
            pointerQuence = DOTween.Sequence();
            // A 50° wind-up turn plays first on both the wheel and its dots.
            Tweener ttEnter = rewardPanelBg.DORotate(new Vector3(0, 0, 50), 0.4f, RotateMode.LocalAxisAdd);
            Tweener ttEnter1 = rewardPanelDot.DORotate(new Vector3(0, 0, 50), 0.4f, RotateMode.LocalAxisAdd);

            // Starting from angle c, the total turn is 50 + rotateAngle - 50 + 360 - c, so the
            // wheel ends at rotateAngle + 360 in absolute terms whatever its start; -1332° ends at
            // 108°.
            Tweener ttRotation = rewardPanelBg.DORotate(new Vector3(0, 0, rotateAngle - 50 + (360 - curAngle)), 4.1f, RotateMode.LocalAxisAdd);
            Tweener ttRotation1 = rewardPanelDot.DORotate(new Vector3(0, 0, rotateAngle - 50 + (360 - curAngle)), 4.1f, RotateMode.LocalAxisAdd);

            Quaternion previousRotation = Quaternion.identity;
            float historyRotation = 0;
            float rotationRatio = 1f;
            bool complete = true;
            // Every frame the wheel's turn since the last frame is measured; the first frame only
            // records a rotation because previousRotation is still identity.
            ttRotation.OnUpdate(() =>
            {
                if (previousRotation != Quaternion.identity)
                {
                    var movingRotation = Quaternion.Angle(rewardPanelBg.rotation, previousRotation);
                    historyRotation += movingRotation;
                    if (complete)
                    {
                        historyRotation = 0;
                        // Faster wheel frames give quicker flicks: moving 10° in a frame gives
                        // ratio 1.9, so the swing to 150° takes 0.08/1.9 ≈ 0.042 s and the return
                        // takes 0.24/1.9 ≈ 0.126 s.
                        rotationRatio = ratio * movingRotation + initial;
                        complete = false;
                        DOTween.Kill(pointerQuence);
                        pointerQuence = DOTween.Sequence();
                        pointerQuence.Append(pointer.DORotate(new Vector3(0, 0, 150), duration / rotationRatio, RotateMode.Fast).SetEase(Ease.OutQuart));
                        pointerQuence.Append(pointer.DORotate(new Vector3(0, 0, 0), duration * backMulti / rotationRatio, RotateMode.Fast).SetEase(Ease.OutQuad));
                        pointerQuence.Play();
                    }

                    // A new flick is allowed only after the wheel has turned more than 24° since
                    // the last one and the pointer has swung back below 30°.
                    if (historyRotation > 24)
                    {
                        if (pointer.rotation.eulerAngles.z < 30)
                        {
                            complete = true;
                        }
                    }
                }
                previousRotation = rewardPanelBg.rotation;
            });

            // Append and Join make the two wind-up tweens play together, followed by the two main
            // tweens together.
            rotationQuence.Append(ttEnter);
            rotationQuence.Join(ttEnter1);
            rotationQuence.Append(ttRotation);
            rotationQuence.Join(ttRotation1);
            rotationQuence.Play();
            rotationQuence.OnComplete(() =>
            {
                // The flag clears only when the whole sequence finishes, so Play events that
                // arrive during a spin are dropped.
                rotationQuence = null;
                isRotation = false;
                OnFinish();
            });
        }

        /// <summary>
        /// 转完关闭转盘
        /// </summary>
        private void OnFinish()
        {
            effXuanzhong.SetActiveEx(true);
            effZhuanpan.SetActiveEx(true);

            // The selection effects show for 1.5 s before the popup lists the first reward of each
            // entry in turntableReward.
            Timer.DelayCallBack(1.5f, _ =>
            {
                List<RewardItem> rewardItems = new List<RewardItem>();
                foreach (DualDanPuzzleTurntableRewardItem item in Singleton<DualDanPuzzleMgr>.Instance.turntableReward.rewards)
                {
                    rewardItems.Add(new RewardItem(item.rewards[0].itemId, item.rewards[0].count, "",0));
                }

                Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewardItems, () =>
                {
                    effXuanzhong.SetActiveEx(false);
                    effZhuanpan.SetActiveEx(false);

                    List<int> pieces = Singleton<DualDanPuzzleMgr>.Instance.turntablePieces;
                    // Uses up one pending spin; turntablePieces must hold at least one entry here.
                    pieces.RemoveAt(0);
                    if (pieces.Count > 0)
                    {
                        // Sets the wheel and dots back to zero for the next spin; the count label
                        // follows the same more-than-one rule as UpdateTurntableInfo.
                        m_sectors_GameObject.transform.localEulerAngles = Vector3.zero;
                        m_dots_GameObject.transform.localEulerAngles = Vector3.zero;
                        if (pieces.Count > 1)
                        {
                            txtBtnnum.text = string.Format("x{0}", pieces.Count);
                        }
                        else
                        {
                            txtBtnnum.text = null;
                        }
                    }
                    else
                    {
                        // With no spins left, the window closes, and unlock info is requested only
                        // when turntableReward allows the unlock window to pop up.
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DualDanDailyGiftsTurnTableView>();
                        //中奖完成判断有没有下一轮
                        if (Singleton<DualDanPuzzleMgr>.Instance.turntableReward.unlockWindowCanPoppedUp)
                        {
                            Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleUnlockInfoVo(true);
                        }
                    }
                },3);
            });
        }
        #endregion
    }
}
