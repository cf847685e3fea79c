/*
 * Shows a prize wheel whose sectors are filled from the activity manager's marbles info, and spins
 * it when a draw result arrives. A play click sends a draw request and locks input. The
 * MarblesTurn event then copies the turn count and drawn list into the info, rotates the gift ring
 * to the drawn index, and opens a reward popup. Closing that popup redraws the sectors, or closes
 * the window once every sector is drawn.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBalinkoTurntableView : UIBaseView
    {
        /// <summary>
        /// Wraps one wheel sector: its root object, coin image and count text.
        /// </summary>
        public class SectorItem
        {
            private GameObject resGo;
            private Image imgSelect;
            private Image imgCoin;
            private Text txtNum;
            
            /// <summary>
            /// Expects children named "select", "Image" and "Text" under the sector transform.
            /// </summary>
            public SectorItem(Transform item)
            {
                resGo = item.gameObject;

                imgSelect = item.Find("select").GetComponent<Image>();
                imgCoin = item.Find("Image").GetComponent<Image>();
                txtNum = item.Find("Text").GetComponent<Text>();
            }

            public void SetActive(bool active)
            {
                resGo.SetActiveEx(active);
            }
            
            public void SetText(string text)
            {
                txtNum.text = text;
            }

            public void SetImage(string itemId)
            {
                GameCommon.LoadImageByItemId(imgCoin, "item", itemId);
            }
        }
        
        private List<SectorItem> sectorItems = new List<SectorItem>();

        private Transform ui_bg;
        private Transform ui_turntable;
        private Button ui_free_play;
        private Text ui_limit;
        //抽中小酱玺游
        private GameObject ui_eff_xuanzhong_xiaojiang_xiyou;
        private Button ui_btn_close;
        private Toggle ui_toggle;

        /// <summary>
        /// Cleared when a draw is requested, so play and close are ignored until the result is
        /// shown or 30 seconds pass.
        /// </summary>
        private bool canClick = true;

        private Transform gifts;
        private Animator aniTurntable;
        
        private float lastClickTime;
        /// <summary>
        /// Degrees per sector: eight sectors of 45 degrees make a full circle, matching the count
        /// of 8 below.
        /// </summary>
        private int angle = 45;

        private int refresh; // 0 不用刷新 1 不可以转了也没有次数了必须要刷新
        private bool toRefresh = false;

        private bool isSkip = false;
        
		public override void initView()
		{
			base.initView();
            ui_bg = transform.Find("ui_bg");
            ui_turntable = transform.Find("ui_turntable");
            ui_free_play = transform.Find("ui_turntable/turntable/ui_free_play").GetComponent<Button>();
            ui_limit = transform.Find("ui_turntable/turntable/ui_free_play/ui_limit").GetComponent<Text>();
            ui_eff_xuanzhong_xiaojiang_xiyou = transform.Find("ui_turntable/eff_zhongjiang/ui_eff_xuanzhong_xiaojiang_xiyou").gameObject;
            ui_btn_close = transform.Find("ui_btn_close").GetComponent<Button>();
            ui_toggle = transform.Find("ui_toggle").GetComponent<Toggle>();
         }
        /// <summary>
        /// Uses the references assigned in initView, so those must be set before this runs.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            ui_free_play.onClick.AddListener(OnbtnPlayClicked);
            ui_btn_close.onClick.AddListener(OnbtnCloseClicked);
            ui_toggle.onValueChanged.AddListener(OntogChanged);

            aniTurntable = ui_turntable.GetComponent<Animator>();
            gifts = ui_turntable.Find("turntable/table/gift");
            // Sector wrappers follow the child order of the gift node, which must match the order
            // of turn_rewards.
            for (int i = 0; i < gifts.childCount; i++)
            {
                SectorItem sectorItem = new SectorItem(gifts.GetChild(i));
                sectorItems.Add(sectorItem);
            }
        }
		protected override void OnEnable()
		{
			base.OnEnable();
            // Passes false, so opening never triggers the close branch.
            UpdateView(false);
        }
        private void Update()
        {
            // Unlocks input 30 seconds after a request even if no MarblesTurn result ever arrives.
            if (!canClick && Time.time - lastClickTime > 30f)
                canClick = true;
        }
        #region 注册监听
		public override void OnAddListener()
		{
			base.OnAddListener();
            EventCenter.Instance.Register(EventEnum.MarblesTurn, OnMarblesTurn);
        }
		public override void OnRemoveListener()
		{
			base.OnRemoveListener();
            EventCenter.Instance.Unregister(EventEnum.MarblesTurn, OnMarblesTurn);
        }
        #endregion
		
        //绑定的点击事件
		#region 事件触发
        private void UpdateView(bool fromRefresh)
        {
            // Only a redraw after a spin can close the window, and only once every sector has been
            // drawn.
            if (fromRefresh && refresh == 1)
            {
                EventCenter.Instance.SendEvent(EventEnum.MarblesClose);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBalinkoTurntableView>();
                return;
            }
            MarblesInfoResult result = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            // Needs at least as many sector objects as turn_rewards entries.
            for (int i = 0; i < result.turn_rewards.Count; i++)
            {
                // turn_reward_list holds zero-based indices while reward ids start at 1, so reward
                // id 3 is hidden once index 2 has been drawn.
                sectorItems[i].SetActive(!result.turn_reward_list.Contains(result.turn_rewards[i].id - 1));
                // Shows only the first reward of each sector.
                sectorItems[i].SetText(GameCommon.ConvertLongNum2DisplayStr(result.turn_rewards[i].rewards[0].count));
                sectorItems[i].SetImage(result.turn_rewards[i].rewards[0].itemId);
            }
            
            ui_limit.text = $"次数：{result.turn}";
        }

        private void OnMarblesTurn()
        {
            
            MarblesInfoResult result = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            MarblesTurnResult marblesTurn = Singleton<ActivityBalinkoMgr>.Instance.marblesTurn;
            // Updates the shared info in place, so the next UpdateView and play check see the new
            // turn count.
            result.turn = marblesTurn.turn;
            result.turn_reward_list = marblesTurn.turn_reward_list;
            // The newest entry is the sector just won; an empty list would throw here.
            int luckyIndex = result.turn_reward_list[result.turn_reward_list.Count - 1];
            if (result.turn_reward_list.Count == 8)
                refresh = 1; // 不能再转了
            
            //是否跳过动画
            float time = 8;
            if (isSkip) 
            {
                // Index 3 gives a z angle of 135 degrees, added to the current rotation's z
                // component.
                gifts.localRotation = Quaternion.Euler(0, 0, gifts.localRotation.z + angle * luckyIndex);
                time = 0;
            }
            else 
            {
                aniTurntable.Play("Turntable_rotation");
                //旋转到恰当位置 平滑动画效果
                SoundMgr.Instance.PlayVoice("roulette");
                // Snaps the ring to the won sector 3 seconds into the spin animation.
                Timer.DelayCallBack(3, _=> 
                {
                    gifts.localRotation = Quaternion.Euler(0, 0, gifts.localRotation.z + angle * luckyIndex);
                });
            }
            
            //刷新界面
            Timer.DelayCallBack(time, _=> 
            {
                // Input unlocks when the popup opens, before the player dismisses it.
                canClick = true;
                UIRewardPopupsMgr.Instance.OpenWindowNormal(marblesTurn.rewards, () => {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    // Redraws with fromRefresh true, which closes the window if the eighth draw
                    // just happened.
                    UpdateView(true);
                });
            });
        }


        private void OnbtnPlayClicked() 
        {
            if (!canClick)
                return;
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            
            // Checks the local turn count before sending a request.
            if (Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.turn <= 0)
            {
                GameCommon.ShowTips("次数不足");
                return;
            }
            Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesTurn();
            canClick = false;
            lastClickTime = Time.time;
        }
        private void OnbtnCloseClicked()
        {
            // Closing is blocked while a spin is pending.
            if (!canClick)
                return;
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBalinkoTurntableView>();
            //关闭界面需要刷新其他界面
            EventCenter.Instance.SendEvent(EventEnum.MarblesClose);
        }

        private void OntogChanged(bool isOn) 
        {
            // Read at the moment the next result arrives, so toggling mid-spin affects only later
            // spins.
            isSkip = isOn;
        }
        #endregion
    }
}
