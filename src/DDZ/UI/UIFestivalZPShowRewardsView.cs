/*
 * Shows the result of a turntable spin, read from the reward held by DualDanTurntableMgr: a count
 * from the first reward entry and the total chips won. Each enable fills in the texts and starts a
 * countdown. After a short pause the countdown fills a grey mask over five seconds, then closes
 * the window; the OK button closes it at once. Both ways out send the back-to-turntable event
 * after closing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
	public class UIFestivalZPShowRewardsView : UIBaseView
	{

		public  GameObject m_ui_jinbi_fly_GameObject;
		public  GameObject m_coin_GameObject;
		public  Text m_num_Text;
		public  UISoundButton m_ui_btn_ok_UISoundButton;
		public  Image m_grayMask_Image;
		public  Text m_ui_beishu_Text;

		 public override void initView()
		{
			base.initView();
			InitUi();
		}
		public void InitUi()
		{
			UIRuntimeComponents componetsCache = gameObject.GetComponent<UIRuntimeComponents>();
			componetsCache.Reset();
			m_ui_jinbi_fly_GameObject = componetsCache.CurrentObject() as GameObject;
			m_coin_GameObject = componetsCache.CurrentObject() as GameObject;
			m_num_Text = componetsCache.CurrentObject() as Text;
			m_ui_btn_ok_UISoundButton = componetsCache.CurrentObject() as UISoundButton;
			m_grayMask_Image = componetsCache.CurrentObject() as Image;
			m_ui_beishu_Text = componetsCache.CurrentObject() as Text;
		}
		protected override void Awake()
		{
			base.Awake();
			m_ui_btn_ok_UISoundButton.AddListener(OnbtnOkClicked);
		}
		protected override void OnEnable()
		{
			base.OnEnable();
			SetView();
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

		private void SetView()
		{
			SoundMgr.Instance.PlayVoice("zp_fuxing_fadacai");
			DualDanTurntableReward tab = Singleton<DualDanTurntableMgr>.Instance.turntableReward;
			// Uses the first icon reward's count when there is one; otherwise it falls back to the
			// first supreme reward, which must then exist or the indexing throws.
			if (tab.iconRewards != null && tab.iconRewards.Count > 0)
			{
				m_ui_beishu_Text.text =
					GameCommon.ConvertLongNum2DisplayStrStore(tab.iconRewards[0].count);
			}
			else
			{
				m_ui_beishu_Text.text =
					GameCommon.ConvertLongNum2DisplayStrStore(tab.supremeRewards[0].count);
			}

			m_num_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(tab.totalChips);
			StartCoroutine(IEAutoClose());
		}
		private System.Collections.IEnumerator IEAutoClose()
		{
			// Timeline: a 0.5 s pause, then the mask fills from 0 to 1 over 5 s to match the 5 s
			// wait, so the window closes about 5.5 s after it is enabled.
			yield return new WaitForSeconds(0.5f);
			m_grayMask_Image.gameObject.SetActiveEx(true);
			m_grayMask_Image.fillAmount = 0;
			m_grayMask_Image.DOFillAmount(1, 5);
			yield return new WaitForSeconds(5);
			DDZUIMgr.Instance.CloseWindow<UIFestivalZPShowRewardsView>();
			EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANTURNTABLE_BACKTOTURNTABLE);
		}
		private void OnbtnOkClicked()
		{
			DDZUIMgr.Instance.CloseWindow<UIFestivalZPShowRewardsView>();
			EventCenter.Instance.SendEvent(UIEventType.UI_DUALDANTURNTABLE_BACKTOTURNTABLE);
		}
	}
}
