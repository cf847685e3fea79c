/*
 * Rule-table row cell whose Awake looks up two title images and four text labels by child path, so
 * each lookup is done once per cell instance.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
	public class RuleRowItemView : EnhancedScrollerCellView
	{
		private Image titleBg;
		private Image titleWenzi;
		private Text medal; //称号
		private Text grade;//段位
		private Text winNeed; //晋级次数
		private Text titleProtect; //称号保护
		
		protected void Awake()
		{
			titleBg = transform.Find("Image/title/titleBg").GetComponent<Image>();
			titleWenzi = transform.Find("Image/title/wenzi").GetComponent<Image>();
			medal = transform.Find("medal").GetComponent<Text>();
			grade = transform.Find("grade").GetComponent<Text>();
			winNeed = transform.Find("winNeed").GetComponent<Text>();
			titleProtect = transform.Find("titleProtect").GetComponent<Text>();
		}

		public void SetData(RuleRowData data)
		{
		}



	}
}
