/*
 * Fills one row of a ranking list from a DefendingAnchorRankIemViewData. The three text fields
 * take firstStr, seccondStr and thirdStr, and isSelf picks the text colour and toggles an optional
 * highlight background.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	/// <summary>
	/// 防守锚排行项
	/// </summary>
	public class DefendingAnchorRankItem : EnhancedScrollerCellView
	{
		public static Color32 selfColor = new Color32(149, 56, 45, 255);
		public static Color32 otherColor = new Color32(113, 124, 162, 255);

		Text _text1;
		Text _text2;
		Text _text3;
		Image _selfBG;

		bool isInit = false;
		public void InitUI()
		{
			if (isInit)
			{
				return;
			}
			_text1 = transform.Find("randnumber").GetComponent<Text>();
			_text2 = transform.Find("username").GetComponent<Text>();
			_text3 = transform.Find("substitutenumber").GetComponent<Text>();
			// selfBg is optional in the prefab. When it is absent, _selfBG stays null and SetData
			// skips the background toggle.
			var transformTemp = transform.Find("selfBg");
			if (transformTemp!=null)
			{
				_selfBG = transformTemp.GetComponent<Image>();
			}
			isInit = true;
		}

		public void SetData(DefendingAnchorRankIemViewData itemData)
		{
			// Lazy init lets SetData be the first call on a freshly instantiated cell.
			InitUI();
			_text1.text = itemData.firstStr;
			_text2.text = itemData.seccondStr;
			_text3.text = itemData.thirdStr;

			var isSelf = itemData.isSelf;
			_text1.color = isSelf ? selfColor : otherColor;
			_text2.color = isSelf ? selfColor : otherColor;
			_text3.color = isSelf ? selfColor : otherColor;
			if (_selfBG!=null)
			{
				_selfBG.enabled = isSelf;
			}
		}
	}
}
