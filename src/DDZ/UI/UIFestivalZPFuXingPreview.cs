/*
 * Presents a character reward. Awake finds a role anchor inside the effect hierarchy and loads a
 * 2D role into it. Each enable plays a voice line and shows the close button after three seconds
 * with a half-second fade-in. Clicking the button closes this window and opens another role
 * display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;

namespace DDZ.UI
{
	public class UIFestivalZPFuXingPreview : UIBaseView
	{

		public  Animator m_FuXing_Animator;
		public  GameObject m_ui_node_btns_GameObject;
		public  UISoundButton m_ui_btn_1_UISoundButton;

		private Transform ui_role_pos;

		 public override void initView()
		{
			base.initView();
			InitUi();
		}
		public void InitUi()
		{
			UIRuntimeComponents componetsCache = gameObject.GetComponent<UIRuntimeComponents>();
			componetsCache.Reset();
			m_FuXing_Animator = componetsCache.CurrentObject() as Animator;
			m_ui_node_btns_GameObject = componetsCache.CurrentObject() as GameObject;
			m_ui_btn_1_UISoundButton = componetsCache.CurrentObject() as UISoundButton;
		}
		protected override void Awake()
		{
			base.Awake();
			m_ui_btn_1_UISoundButton.AddListener(Onbtn1Clicked);

			// If this path is not found, ui_role_pos is null and LoadRole throws.
			ui_role_pos = transform.Find("eff_ZhuanPanHuoDe_FuXing/root/role");
			LoadRole();
		}
		protected override void OnEnable()
		{
			base.OnEnable();
			StartCoroutine(IEShow());
		}
		protected override void OnDisable()
		{
			base.OnDisable();
		}
		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override void OnAddListener()
		{

		}

		public override void OnRemoveListener()
		{

		}

		private void LoadRole()
		{
			GameCommon.LoadRole2D(ui_role_pos.transform, "item:17056", (obj) =>
			{
				// Runs once the role has loaded. The canvas order is reset so the newly added role
				// is sorted with the rest of the window; the role is then placed, scaled and
				// turned 180 degrees on Y before its show animation plays.
				gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
				obj.transform.localPosition = new Vector3(0, 32, 0);
				obj.transform.localScale = new Vector3(350, 350, 350);
				obj.transform.localEulerAngles = new Vector3(0, 180, 0);
				obj.GetComponent<RoleController>().PlayShow(-1);
			});
		}
		private System.Collections.IEnumerator IEShow()
		{
			SoundMgr.Instance.PlayVoice("zp_fuxing_get");
			yield return new WaitForSeconds(3);
			m_ui_node_btns_GameObject.SetActiveEx(true);
			Image img = m_ui_btn_1_UISoundButton.GetComponent<Image>();
			// Alpha starts at 0 and tweens to 1 over 0.5 seconds, so the button fades in rather
			// than appearing at once.
			img.color = new Color(1, 1, 1, 0);
			img.DOColor(new Color(1, 1, 1, 1), 0.5f);
		}

		private void Onbtn1Clicked()
		{
			DDZUIMgr.Instance.CloseWindow<UIFestivalZPFuXingPreview>();
			GameCommon.ShowRole("item:17062", "", false);
		}
	}
}
