/*
 * Activity description page with a picture and three info buttons. Awake finds the nodes and wires
 * each button to open UICommonRule with a title and one entry of the stored description list.
 * InitActInfo stores that list, resets the content to its origin, and loads the picture from the
 * cached activity list. It then reveals the buttons after a one-second delay.
 */
using Coffee.UIEffects;
using UnityEngine.Events;

namespace DDZ.UI
{
	public class UIDefending_AnchorView : UnityEngine.MonoBehaviour
	{
		private URLRawImage pic;

		private UnityEngine.Transform contentNode;

		private UnityEngine.Transform buttonListNode;

		private UISoundButton info_btn1;

		private UISoundButton info_btn2;

		private UISoundButton info_btn3;

		private DescResp descResp;

		private void Awake()
		{
			this.pic = base.transform.Find("Viewport/Content/pic").GetComponent<URLRawImage>();
			this.contentNode = base.transform.Find("Viewport/Content");
			this.buttonListNode = base.transform.Find("Viewport/Content/buttonList");
			this.info_btn1 = base.transform.Find("Viewport/Content/buttonList/info_btn1").GetComponent<UISoundButton>();
			this.info_btn2 = base.transform.Find("Viewport/Content/buttonList/info_btn2").GetComponent<UISoundButton>();
			this.info_btn3 = base.transform.Find("Viewport/Content/buttonList/info_btn3").GetComponent<UISoundButton>();
			// Each button's listeners are cleared before one is added, so only that handler
			// remains.
			this.info_btn1.RemoveAllListeners();
			this.info_btn1.AddListener(delegate
			{
				CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
				commonRuleViewData.title = "结榜说明";
				// Buttons 1 to 3 show descList entries 0 to 2, read at click time, so InitActInfo
				// must have stored a response with at least three entries.
				commonRuleViewData.content = this.descResp.descList[0];
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, commonRuleViewData);
			}, true, true);
			this.info_btn2.RemoveAllListeners();
			this.info_btn2.AddListener(delegate
			{
				CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
				commonRuleViewData.title = "活动奖励说明";
				commonRuleViewData.content = this.descResp.descList[1];
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, commonRuleViewData);
			}, true, true);
			this.info_btn3.RemoveAllListeners();
			this.info_btn3.AddListener(delegate
			{
				CommonRuleViewData commonRuleViewData = new CommonRuleViewData();
				commonRuleViewData.title = "法律说明";
				commonRuleViewData.content = this.descResp.descList[2];
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, commonRuleViewData);
			}, true, true);
		}

		public void InitActInfo(object msg)
		{
			this.descResp = (msg as DescResp);
			this.contentNode.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
			this.buttonListNode.gameObject.SetActiveEx(false);
			// The picture comes from the cached activity entry with this typeId, not from msg; a
			// null list or no match leaves the current image.
			string pic = Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act?.Find((Act x) => x.typeId == "ddz.act.defending_anchor_desc")?.pic;
			if (!string.IsNullOrEmpty(pic))
			{
				this.pic.ImgUrl = pic;
			}
			// The button list stays hidden for one second after each InitActInfo.
			GameCommon.DelayExecute(1f, delegate(object[] obj)
			{
				this.buttonListNode.gameObject.SetActiveEx(true);
			}, null);
		}

		private void OnDisable()
		{
			// The reset also runs on disable, so the page reopens at its origin.
			this.contentNode.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
		}
	}
}
