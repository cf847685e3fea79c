/*
 * Shows the formation panel for the seat in XLManager.curShowZhenfaSeatId. It lists attack
 * multiplier, combo count and defence percentage, plus a row of card slots. For seat 0 it also
 * shows buff values and a tip about reaching the room multiple limit. InitUi fills the widget
 * fields from UIRuntimeComponents. Awake's InitView binds the mask button, fetches the seat's
 * formation, and sizes and places the background by seat. SetView fills the values, both from
 * InitView and again on every OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>   
    /// UIZhuLuZhenfaView  
    /// </summary>  
    public class UIZhuLuZhenfaView : UIAniBaseView
	{

		/// <summary>
		/// Auto Generated Code 
        /// 请勿手工编写代码！
        /// 这是个自动生成的脚本,在Inspector面板重新生成脚本即可, 
        /// 此文档主要定义该UI所拥有的控件的变量名
		/// </summary>		                                                 

		public RectTransform m_mask_RectTransform;
		public Text m_zhenfaTxt_GameObject;
		public Text m_zengshangTxt_GameObject;
		public Text m_jianshangTxt_GameObject;
		public Image m_mask_Image;
		public GameObject m_zhenfaRoot_GameObject;
		public GameObject m_cardBg_GameObject;
		public Button m_mask_Button;
		public RectTransform m_zhenFaBg_RectTransform;
		public GameObject m_desc_GameObject;
		public GameObject m_zhuluTip_GameObject;
		public GameObject m_zhuluFullTip_GameObject;
		public Text m_zhenfaTipTxt_Text;
		public Text m_zhenfaTipMaxText_Text;
		public Text m_zhenfaFullText_Text;
		private DDZ.Table.XLZhuLuFormation m_zhuluFormation;
        /// <summary>
        /// Generated Code End
        /// </summary> 

        #region ExtraOptionalBtn1

        /* Generated Code:
         * 此区域保留代码, 当对这个UI重新生成代码时不会被覆盖, 
		 */

        #endregion ExtraOptionalBtn1

        public override void initView()
		{
			base.initView();
            InitUi();
        }
        #region Template
        public void InitUi()
		{
            // The fields are filled strictly in sequence after rc.Reset(), so the order of these
            // lines must match the component order stored on UIRuntimeComponents. Reordering
            // assigns mismatched objects, and any type mismatch makes the `as` cast yield null.
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
			m_mask_RectTransform = rc.CurrentObject() as RectTransform;
			m_zhenfaTxt_GameObject = rc.CurrentObject() as Text;
			m_zengshangTxt_GameObject = rc.CurrentObject() as Text;
			m_jianshangTxt_GameObject = rc.CurrentObject() as Text;
			m_mask_Image = rc.CurrentObject() as Image;
			m_zhenfaRoot_GameObject = rc.CurrentObject() as GameObject;
			m_cardBg_GameObject = rc.CurrentObject() as GameObject;
			m_mask_Button = rc.CurrentObject() as Button;
			m_zhenFaBg_RectTransform = rc.CurrentObject() as RectTransform;
			m_desc_GameObject = rc.CurrentObject() as GameObject;
			m_zhuluTip_GameObject = rc.CurrentObject() as GameObject;
			m_zhuluFullTip_GameObject = rc.CurrentObject() as GameObject;
			m_zhenfaTipTxt_Text = rc.CurrentObject() as Text;
			m_zhenfaTipMaxText_Text = rc.CurrentObject() as Text;
			m_zhenfaFullText_Text = rc.CurrentObject() as Text;
        }

		#endregion
	
		/// <summary>
		/// InitView uses m_mask_Button and the other widget fields, so they must already be
		/// assigned when Awake reaches this call.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			InitView();
		}
		
		public void RegisterEventHandler()
        {
        }
		public void UnRegisterEventHandler()
        {
        }
		/// <summary>
		/// Refreshing here means each show redraws from m_zhuluFormation. SetView has also just run
		/// at the end of InitView on the first activation.
		/// </summary>
		protected override void OnEnable()
        {
            base.OnEnable();
			RegisterEventHandler();
			SetView();
		}
		protected override void OnDisable()
        {
            base.OnDisable();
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
			m_mask_Button.onClick.AddListener(delegate()
			{
				DDZUIMgr.Instance.CloseWindow<UIZhuLuZhenfaView>();
			});
			// The formation is looked up only here. SetView reads this field and does not ask
			// XLManager again, so it shows the formation for the seat that was current when
			// InitView ran.
			m_zhuluFormation = XLManager.Instance.GetZhuLuFormation(XLManager.Instance.curShowZhenfaSeatId);
			// Seat 0 gets the larger panel with the buff root. When allowChangeAfterHu is set, the
			// description is hidden and the panel is 585 high instead of 615. Both cases use the
			// same anchored position.
			if (XLManager.Instance.curShowZhenfaSeatId == 0)
			{
				m_zhenfaRoot_GameObject.SetActiveEx(true);
				if (XLManager.Instance.allowChangeAfterHu)
				{
					m_zhenFaBg_RectTransform.sizeDelta = new Vector2(409, 585);
					m_desc_GameObject.SetActiveEx(false);
				}
				else
				{
					m_zhenFaBg_RectTransform.sizeDelta = new Vector2(409, 615);
					m_desc_GameObject.SetActiveEx(true);
				}
				m_zhenFaBg_RectTransform.anchoredPosition = new Vector2(-280, -67.5f);
			}
			else
			{
				// Other seats get a 300-high panel without buffs or description, placed by seat.
				// Any seat id other than 1, 2 or 3 keeps whatever position the background already
				// had.
				m_desc_GameObject.SetActiveEx(false);
				m_zhenfaRoot_GameObject.SetActiveEx(false);
				m_zhenFaBg_RectTransform.sizeDelta = new Vector2(409, 300);
				if (XLManager.Instance.curShowZhenfaSeatId == 3)
					m_zhenFaBg_RectTransform.anchoredPosition = new Vector2(-200, -150);
				else if (XLManager.Instance.curShowZhenfaSeatId == 2)
					m_zhenFaBg_RectTransform.anchoredPosition = new Vector2(0, -110);
				else if (XLManager.Instance.curShowZhenfaSeatId == 1)
					m_zhenFaBg_RectTransform.anchoredPosition = new Vector2(200, -150);
			}

			SetView();
		}

		public void SetView()
		{
			m_zhenfaTxt_GameObject.text = string.Format("X{0}", m_zhuluFormation.atkMulti.ToString());
			m_zengshangTxt_GameObject.text = string.Format("{0}次", m_zhuluFormation.combo);
			m_jianshangTxt_GameObject.text = string.Format("{0}%", m_zhuluFormation.defence);

			// Each child slot reads cardStates at the same index, so cardStates needs at least as
			// many entries as there are slots. A state of 13 is highlighted and shows 3. A state
			// of 0 is masked with no number. A state of -1 is masked and also shows "none".
			for(int i = 0; i < m_cardBg_GameObject.transform.childCount; i++)
			{
				Transform child = m_cardBg_GameObject.transform.GetChild(i);
				int cardState = m_zhuluFormation.cardStates[i];
				child.Find("mask").gameObject.SetActiveEx(cardState <= 0);
				child.Find("none").gameObject.SetActiveEx(cardState == -1);
				child.Find("highLight").gameObject.SetActiveEx(cardState > 10);
				child.Find("numBg").gameObject.SetActiveEx(cardState > 0);
				if (cardState > 0)
				{
					int cardNum = cardState % 10;
					child.Find("numBg/cardNum").GetComponent<Text>().text = string.Format("{0}", cardNum);
				}
			}

			if (XLManager.Instance.curShowZhenfaSeatId == 0)
			{
				// Buff labels are indexed by child position, so buffStates needs at least as many
				// entries as m_zhenfaRoot has children.
				for(int i = 0; i < m_zhenfaRoot_GameObject.transform.childCount; i++)
				{
					Transform child = m_zhenfaRoot_GameObject.transform.GetChild(i);
					int buffState = m_zhuluFormation.buffStates[i];
					child.Find("zhenfaTxt").GetComponent<Text>().text = string.Format("+{0}", buffState);
				}
			}
			if(XLManager.Instance.curShowZhenfaSeatId == 0)
			{
				long maxXmuti = 0;
				// With no hu records the method returns before touching either tip, so both tips
				// keep their previous visibility.
				if (XLManager.Instance.huInfo == null || XLManager.Instance.huInfo.Count == 0)
				{
					return;
				}
				for(int i = 0; i < XLManager.Instance.huInfo.Count; i++)
				{
					maxXmuti = XLManager.Instance.huInfo[i].multiple > maxXmuti ? XLManager.Instance.huInfo[i].multiple : maxXmuti;
				}
				// The best multiple is capped at the room limit. With limit 1000 and a best of
				// 1500, maxXmuti becomes 1000, equals the limit, and the full tip shows the limit
				// instead.
				if (maxXmuti > RoomMgr.Instance.curRoomInfo.multiplelimit)
					maxXmuti = RoomMgr.Instance.curRoomInfo.multiplelimit;

				if(maxXmuti == RoomMgr.Instance.curRoomInfo.multiplelimit)
				{
					m_zhenfaFullText_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(RoomMgr.Instance.curRoomInfo.multiplelimit) + "倍";
					m_zhuluFullTip_GameObject.SetActiveEx(true);
					m_zhuluTip_GameObject.SetActiveEx(false);
				}
				else
				{
					// An attack multiplier of 0 is treated as 1 to keep the divisor non-zero. The
					// division of maxXmuti by cardValue is done in floating point; e.g. limit 1000,
					// max 200, multiplier 4 gives 1000 / 50 = 20. If maxXmuti is below cardValue that
					// quotient is a fraction below 1.
					int cardValue = m_zhuluFormation.atkMulti;
					if (cardValue == 0)
						cardValue = 1;
					float mti = Mathf.Ceil(RoomMgr.Instance.curRoomInfo.multiplelimit / ((float)maxXmuti / cardValue));
					// The tip appears only when mti lies strictly between cardValue and
					// zhuluMaxFormMulti. With the earlier example (mti 20, multiplier 4) it needs
					// zhuluMaxFormMulti above 20. Otherwise neither tip is changed.
					if(mti - XLManager.Instance.zhuluMaxFormMulti < 0 && cardValue - mti < 0)
					{
						m_zhenfaTipTxt_Text.text = string.Format("X{0}时",mti);
						m_zhenfaTipMaxText_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(RoomMgr.Instance.curRoomInfo.multiplelimit) + "倍";
						m_zhuluFullTip_GameObject.SetActiveEx(false);
						m_zhuluTip_GameObject.SetActiveEx(true);
					}
				}
			}
		}
	}
}
