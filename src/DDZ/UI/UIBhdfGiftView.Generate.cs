/*
 * Declares the UI references of the gift window and binds them when the view initializes. initView
 * runs the base initialization and then InitUi. InitUi calls Reset on the UIRuntimeComponents
 * attached to the same GameObject and reads CurrentObject once per field in a fixed sequence. The
 * logic half of the class builds its tab lists from these fields and reads them for every redraw.
 */
using static UnityEngine.Debug;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UIBhdfGiftView : UIBaseView
    {
		public Text m_txt_curDiamond_Text;
		/// <summary>
		/// Tabs come in triples: the plain name is the selected-state object, the name with a
		/// trailing underscore is the unselected-state object, and the diamond text shows that
		/// tab's price.
		/// </summary>
		public GameObject m_btn_bhdf_tab1_GameObject;
		public GameObject m_btn_bhdf_tab1__GameObject;
		public Text m_txt_diamond1_Text;
		public GameObject m_btn_bhdf_tab2_GameObject;
		public GameObject m_btn_bhdf_tab2__GameObject;
		public Text m_txt_diamond2_Text;
		public GameObject m_btn_bhdf_tab3_GameObject;
		public GameObject m_btn_bhdf_tab3__GameObject;
		public Text m_txt_diamond3_Text;
		public Text m_txt_NowNum_Text;
		public Text m_txt_LeftTime_Text;
		public Text m_txt_MaxNum_Text;
		public Text m_txt_CurrentNum_Text;
		public RawImage m_txt_info2_RawImage;
		public Text m_text_inof_Text;
		public GameObject m_btn_bhdf_rv_GameObject;
		public GameObject m_btn_bhdf_gobig_GameObject;
		public GameObject m_btn_bhdf_grey_GameObject;
		public GameObject m_btn_bhdf_go_GameObject;
		public GameObject m_btn_bhdf_buy_GameObject;
		public Text m_txt_buyCost_Text;
		public GameObject m_PopTarget_GameObject;
		public Text m_txt_targetShow_Text;
		public GameObject m_text_xiangou_GameObject;

		public override void initView()
        {
			base.initView();
			InitUi();
		}

		public void InitUi()
		{
			// GetComponent gives null when the component is absent, and the Reset call on the next
			// line would then throw.
			UIRuntimeComponents Com = gameObject.GetComponent<UIRuntimeComponents>();
			Com.Reset();
			{
				// Binding depends only on position: each block assigns whatever CurrentObject
				// yields at that point. The `as` casts give null instead of throwing on a type
				// mismatch, so reordering these blocks or the component's objects silently
				// misbinds fields.
				m_txt_curDiamond_Text = Com.CurrentObject() as Text;
			}
			{
				m_btn_bhdf_tab1_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_btn_bhdf_tab1__GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_txt_diamond1_Text = Com.CurrentObject() as Text;
			}
			{
				m_btn_bhdf_tab2_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_btn_bhdf_tab2__GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_txt_diamond2_Text = Com.CurrentObject() as Text;
			}
			{
				m_btn_bhdf_tab3_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_btn_bhdf_tab3__GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_txt_diamond3_Text = Com.CurrentObject() as Text;
			}
			{
				m_txt_NowNum_Text = Com.CurrentObject() as Text;
			}
			{
				m_txt_LeftTime_Text = Com.CurrentObject() as Text;
			}
			{
				m_txt_MaxNum_Text = Com.CurrentObject() as Text;
			}
			{
				m_txt_CurrentNum_Text = Com.CurrentObject() as Text;
			}
			{
				m_txt_info2_RawImage = Com.CurrentObject() as RawImage;
			}
			{
				m_text_inof_Text = Com.CurrentObject() as Text;
			}
			{
				m_btn_bhdf_rv_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_btn_bhdf_gobig_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_btn_bhdf_grey_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_btn_bhdf_go_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_btn_bhdf_buy_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_txt_buyCost_Text = Com.CurrentObject() as Text;
			}
			{
				m_PopTarget_GameObject = Com.CurrentObject() as GameObject;
			}
			{
				m_txt_targetShow_Text = Com.CurrentObject() as Text;
			}
			{
				// This is the last binding. InitLogicData, SetSelectedTabInfo and the button
				// handlers in the other half of the class all expect these fields to be set.
				m_text_xiangou_GameObject = Com.CurrentObject() as GameObject;
			}
		}
	}
}
