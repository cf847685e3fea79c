/*
 * Records which rate description to show (turnplate, wabao or online reward) in the shared type
 * field, then opens UIRateDescriptionView. The same view is opened for every kind, so the type is
 * set before OpenWindow is called.
 */
using DDZ.UI;

namespace DDZ
{
	public class RateDescriptionMgr
	{
		
		public static RateDescriptionMgr Instance
		{
			get
			{
				if (RateDescriptionMgr._instance == null)
				{
					RateDescriptionMgr._instance = new RateDescriptionMgr();
				}
				return RateDescriptionMgr._instance;
			}
		}
		
		public void OpenTurnplateRateDescription()
		{
			this.type = RateDescriptionMgr.RateType.TURNPLATE;
			DDZUIMgr.Instance.OpenWindow<UIRateDescriptionView>(null, null);
		}
		
		public void OpenWabaoRateDescription()
		{
			this.type = RateDescriptionMgr.RateType.WABAO;
			DDZUIMgr.Instance.OpenWindow<UIRateDescriptionView>(null, null);
		}
		
		public void OpenOnlineRewardRateDescription()
		{
			this.type = RateDescriptionMgr.RateType.ONLINEREWARD;
			DDZUIMgr.Instance.OpenWindow<UIRateDescriptionView>(null, null);
		}
		
		private static RateDescriptionMgr _instance;
		
		/// <summary>
		/// Holds the kind chosen by the last Open call; it stays at TURNPLATE until one runs.
		/// </summary>
		public RateDescriptionMgr.RateType type;
		
		public enum RateType
		{
			
			TURNPLATE,
			
			WABAO,
			
			ONLINEREWARD
		}
	}
}
