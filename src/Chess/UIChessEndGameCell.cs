/*
 * Reusable list cell for one end-game level. Set(index) reads that level from ChessEndGameModel
 * and shows a 1-based title, for example index 0 with name "A" gives "1、A". A click logs the name.
 */
using Core;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Chess 
{
    public class UIChessEndGameCell : Core.ReUseableCell
	{
		public Text lbl_title;
		int index;
		Button btn;
		EndGameLevelData data;

		public override void Init()
		{
			lbl_title.text = "init";
			btn = GetComponentInChildren<Button>();
			// Init must run before Set, so that clicks have a handler.
			btn.onClick.AddListener(OnClick);
		}

		public override void Set(int index)
		{
			data = ChessEndGameModel.Instance.GetConfig(index);
			lbl_title.text = $"{(index + 1)}、{data.name}";
			this.index = index;
		}

		public override void Clear()
		{
			lbl_title.text = "Clear";
		}

		private void OnClick()
		{
			DLog.Log("clicked " + data.name);
		}
	}
}
