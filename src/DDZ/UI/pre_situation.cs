/*
 * Shows a paged daily popularity ranking for a peak-race activity, with a header, a remaining-time
 * countdown and a button that opens the anchor list. Awake binds the widgets, creates the list
 * component, hooks up the buttons and subscribes to two events. Each OnEnable resets paging and
 * requests page 1 with five rows. The rank-list event drives UpdateUI, which refreshes the header
 * from the result cached in PeakRaceMgr and passes the page in the event argument to the list
 * component. When the list builds its last loaded row, it raises the next-page event, and
 * RankListNextPage requests the following page until totalPage is reached.
 */
using System.Collections;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;

namespace DDZ.UI {
    public class pre_situation : DDZMonoBehaviour {
        #region 生成代码
        #region UI元素
		//今日剩余文本
		public UnityEngine.UI.Text m_txt_leftTime_Text;
		//榜单
		public UnityEngine.GameObject m_listSituation_GameObject;
		//top_top背景
		public UnityEngine.UI.Image m_top_Image;
		//人气值
		public UnityEngine.UI.Text m_txt_mood_title_Text;
		//提示语
		public UnityEngine.UI.Text m_txt_empty_tip_Text;
		//上半部分图片
		public UnityEngine.UI.Image m_img_normal_Image;
		//下半部分图片
		public UnityEngine.UI.Image m_img_gray_Image;
		//状态语
		public UnityEngine.UI.Text m_txtTip_Text;
        #endregion

        #region 事件
        //列表组件
        private pre_situationListComponent situationListComponent;

        //剩余时间倒计时
        private Coroutine _leftTimeCor;


		public void InitUi()
		{
	        UIRuntimeComponents itemGroup = this.gameObject.GetComponent<UIRuntimeComponents>();
	        // Reset rewinds UIRuntimeComponents and each CurrentObject call returns the next bound
	        // object, so the order of these lines decides which object lands in which field; a
	        // type mismatch leaves the field null through the as-cast.
	        itemGroup.Reset();
	        m_txt_leftTime_Text = itemGroup.CurrentObject() as UnityEngine.UI.Text;
	        m_listSituation_GameObject = itemGroup.CurrentObject() as UnityEngine.GameObject;
	        m_top_Image = itemGroup.CurrentObject() as UnityEngine.UI.Image;
	        m_txt_mood_title_Text = itemGroup.CurrentObject() as UnityEngine.UI.Text;
	        m_txt_empty_tip_Text = itemGroup.CurrentObject() as UnityEngine.UI.Text;
	        m_img_normal_Image = itemGroup.CurrentObject() as UnityEngine.UI.Image;
	        m_img_gray_Image = itemGroup.CurrentObject() as UnityEngine.UI.Image;
	        m_txtTip_Text = itemGroup.CurrentObject() as UnityEngine.UI.Text;
		}
        #endregion

        #region ButtonClick
		/// <summary>
		/// Compared with MButton.eventID in OnButtonClick; value 1 is the assist-anchor button.
		/// </summary>
		private enum MButtonEventID
		{
			btn_assist_anchor = 1,
		}

		private List<MButton> ButtonList = new List<MButton>();
        //业务方法需要的模型
		private void RegisterButton()
		{
            UIRuntimeComponents itemGroup = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = itemGroup.ButtonList;

            // Each collected button gets OnButtonClick as its handler; AddButtonListener skips
            // adding a button that ButtonList already contains, so the list does not grow here.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
		        MButton mbutton = ButtonList[i];
		        this.AddButtonListener(mbutton);
		    }
		}

		private void UnRegisterButton()
		{
		    // Walks backwards because RemoveButtonListener removes each button from ButtonList
		    // while the loop runs.
		    for (int i = ButtonList.Count - 1; i >= 0; i--)
		    {
		        MButton mbutton = ButtonList[i];
		        this.RemoveButtonListener(mbutton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
		}

		public void AddButtonListener(MButton mButton) {

            if (mButton != null) {
                //重复注册检测
                if (!ButtonList.Contains(mButton)) {
                    ButtonList.Add(mButton);
                }

                // Clearing first means a repeated call for the same button leaves one
                // OnButtonClick handler instead of stacking several.
                mButton.RemoveAllListeners();
		        mButton.AddListener(OnButtonClick);
		    }
		}

		public void RemoveButtonListener(MButton mButton) {

            if (mButton != null) {
                mButton.onClick.RemoveAllListeners();
		        ButtonList.Remove(mButton);
			}
		}

        //UI点击事件
		public void OnButtonClick(MButton mButton)
		{
		    if (mButton == null) return;
            // Returns early whenever HasBeenClicked reports true for this button.
            if (mButton.HasBeenClicked()) return;
            if (mButton.eventID == (int)MButtonEventID.btn_assist_anchor)
			{
                GameCommon.ColorDebug("fenrovia say btn_assist_anchor", null);
			    var rankListResult = MonoSingleton<PeakRaceMgr>.Instance.peakRaceTodayRankListResult;
			    if (rankListResult != null) {
			        // After day 7 the click only shows the ended tip and no jump happens; with no
			        // cached result the click does nothing at all.
			        if (rankListResult.currentDay > 7) {
			            GameCommon.ShowTips("活动已结束");
                        return;
                    }

			        JumpToAnchorList();
			    }
            }
		}
        #endregion

        #endregion

        #region Unity 生命周期
		protected void Awake()
		{
            // InitUi must run first, since InitView reads m_txt_empty_tip_Text and
            // m_listSituation_GameObject; events are subscribed once here, while the data request
            // is sent from OnEnable.
            this.InitUi();
            this.InitView();
            this.RegisterButton();
            this.RegisterEventHandler();
		}
        #endregion

        #region Event
        public void RegisterEventHandler() {
			
			EventCenter.Instance.Register(EventCode.UWAMessage.PEAK_RACE_MATCH_ANCHOR_TODAY_RANK_LIST, this.UpdateUI);
			EventCenter.Instance.Register(EventCode.DDZ.SITUATION_RANK_LIST_NEXT_PAGE, this.RankListNextPage);//请求下一页
        }

        public void UnRegisterEventHandler() {
			
			EventCenter.Instance.Unregister(EventCode.UWAMessage.PEAK_RACE_MATCH_ANCHOR_TODAY_RANK_LIST, this.UpdateUI);
			EventCenter.Instance.Unregister(EventCode.DDZ.SITUATION_RANK_LIST_NEXT_PAGE, this.RankListNextPage);
        }
        #endregion

        #region UI事件注册
        protected void OnEnable()
		{
            // Runs on every activation, so reopening the panel reloads the list from page 1.
            this.SetView();
		}

		protected void OnDisable()
		{
		}
        #endregion

        #region 卸载
        protected void OnDestroy()
		{
            //卸载 按钮链
            this.UnRegisterButton();

            //卸载 事件中心
            this.UnRegisterEventHandler();
		}
        #endregion

        #region UI事件
		public void OnAddListener()
		{
		}

		public void OnRemoveListener()
		{
		}
        #endregion

        #region 初始化
        public void InitView()
		{
            GameObjectEx.SetActiveEx(this.m_txt_empty_tip_Text.gameObject,false);

            situationListComponent = this.m_listSituation_GameObject.TryAddComponent<pre_situationListComponent>();


		}
        #endregion
        
        #region 设置视图
        public void SetView()
        {
            // A totalPage of -1 marks the next rank-list response as a first page, so
            // UpdateRankList replaces the rows instead of appending them; 5 is the requested page
            // size.
            totalPage = -1;
            curPage = 1;
            MonoSingleton<PeakRaceMgr>.Instance.SendPeakMatchAnchorTodayRankList(curPage, 5);
		}
        #endregion

        #region 响应事件
        /// <summary>
        /// Header state comes from the result cached in PeakRaceMgr, while rows come only from the
        /// event argument; with no cached result nothing is updated, not even the list.
        /// </summary>
        private void UpdateUI(object obj) {

	        var data = MonoSingleton<PeakRaceMgr>.Instance.peakRaceTodayRankListResult;
	        if (data == null) {
	            return;
	        }

	        int day = data.currentDay;

	        string imageUrl = "";
	        // Example: currentDay 3 shows 人气值 with the newstar banner, while currentDay 7 or later
	        // shows 累计人气值 with the bigstar banner.
	        if (day < 7) {
	            m_txt_mood_title_Text.text = "人气值";
                imageUrl = "UI/Atlas/peakRace/commmon/nddfs_banner_newstar.png";
            } else {
	            m_txt_mood_title_Text.text = "累计人气值";
                imageUrl = "UI/Atlas/peakRace/commmon/nddfs_banner_bigstar.png";
            }
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(imageUrl, typeof(Sprite), delegate(Object resObj) {
                // Skips the assignment if the image was destroyed before the asynchronous load
                // finished.
                if (m_top_Image) {
                    m_top_Image.sprite = (Sprite)resObj;
                }
            }, true);

	        int leftTime = data.leftTime;
	        if (leftTime > 0) {
	            m_txt_leftTime_Text.text = "今日剩余:" + GameCommon.GetTimeFormatHourMin(leftTime);
	            // A running countdown is stopped first so two coroutines never write the text at
	            // once; a new one starts only while the object is active.
	            if (_leftTimeCor != null) {
	                StopCoroutine(_leftTimeCor);
	                _leftTimeCor = null;
	            }
	            if (gameObject.activeSelf) {
	                _leftTimeCor = StartCoroutine(LeftTimeCountDown());
	            }
	        } else {
	            m_txt_leftTime_Text.text = "";
	        }

	        var rankListData = obj as PeakRaceTodayRankListData;
	        if (rankListData != null) {
	            this.UpdateRankList(rankListData);
	        }

	        //刷新 提示区 空白
	        if (rankListData == null || rankListData.rankList == null || rankListData.rankList.Count == 0) {
	            m_txt_empty_tip_Text.text = "暂无数据";
                GameObjectEx.SetActiveEx(this.m_txt_empty_tip_Text.gameObject, true);
            } else {
                GameObjectEx.SetActiveEx(this.m_txt_empty_tip_Text.gameObject, false);
            }

	        //刷新 上下部分图标UI
	        bool isGray = day > 7;
	        GameObjectEx.SetActiveEx(this.m_img_normal_Image.gameObject ,!isGray);
	        GameObjectEx.SetActiveEx(this.m_img_gray_Image.gameObject ,isGray);
	        GameObjectEx.SetActiveEx(m_txtTip_Text.gameObject, true);

	        this.m_txtTip_Text.color = isGray
	            ? new Color(92/255f, 91/255f, 91/255f)
	            : new Color(172/255f, 74/255f, 22/255f);

        }

	    /// <summary>
	    /// Counts the cached leftTime down once per second. Example: leftTime 3 shows 2, 1 and 0
	    /// after one, two and three seconds; a second later temp is -1, so the coroutine stops
	    /// itself and clears _leftTimeCor.
	    /// </summary>
	    private IEnumerator LeftTimeCountDown()
	    {
	        var data = MonoSingleton<PeakRaceMgr>.Instance.peakRaceTodayRankListResult;
	        if (data == null) {
	            yield break;
	        }

	        int leftTime = data.leftTime;

	        for (int i = leftTime; i >= 0; i--) {
	            yield return new WaitForSeconds(1);

	            int temp = i - 1;
	            if (temp < 0) {//倒计时 结束
	                if (_leftTimeCor != null) {
	                    StopCoroutine(_leftTimeCor);
	                    _leftTimeCor = null;
	                }
	            } else {//倒计时 继续
	                m_txt_leftTime_Text.text = "今日剩余:" + GameCommon.GetTimeFormatHourMin(temp);
	            }
	        }
	    }
        #endregion

        #region 响应事件
        private void UpdateRankList(PeakRaceTodayRankListData data) {
	        // The first response after SetView replaces the rows and records totalPage; later
	        // responses are appended.
	        if (totalPage < 0) {
	            totalPage = data.totalPage;
                situationListComponent.ReloadData(data.rankList, data.prePageCount);
            } else {
                situationListComponent.AddData(data.rankList, data.prePageCount);
            }
        }
        #endregion

        #region 榜单下一页刷新
        private int totalPage = -1;
        private int curPage = 1;
	    /// <summary>
	    /// Called when the list builds its last loaded row. Example: with totalPage 3, pages 2 and
	    /// 3 are requested; after that curPage equals totalPage and further calls do nothing.
	    /// </summary>
	    private void RankListNextPage() {
	        if (curPage < totalPage) {
	            curPage++;
	            MonoSingleton<PeakRaceMgr>.Instance.SendPeakMatchAnchorTodayRankList(curPage, 5);
            }
	    }
        #endregion

        #region 跳转页面
        /// <summary>
        /// Chooses the anchor tab to open: My when the cached result reports a supported anchor,
        /// and All otherwise or when no result is cached. It then raises the days-cell event with
        /// argument 2.
        /// </summary>
        private void JumpToAnchorList() {

            var rankListResult = MonoSingleton<PeakRaceMgr>.Instance.peakRaceTodayRankListResult;
            if (rankListResult != null) {//数据存在
                if (rankListResult.existSupportedAnchor) {
                    MonoSingleton<PeakRaceMgr>.Instance.willShowAnchorTab = PeakRaceAnchorType.My;
                } else {
                    MonoSingleton<PeakRaceMgr>.Instance.willShowAnchorTab = PeakRaceAnchorType.All;
                }
            } else {//数据不存在
                MonoSingleton<PeakRaceMgr>.Instance.willShowAnchorTab = PeakRaceAnchorType.All;
            }

            EventCenter.Instance.SendEvent(EventCode.DDZ.PEAK_RACE_CLICK_DAYS_CELL, 2);
        }
        #endregion
    }

}
