/*
 * Singleton that loads the end-game level list from the JSON resource "Config/endgame_default"
 * into an EndGameLevelData array. The list is exposed whole or by index.
 */
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Chess
{
	//残局关数配置数据
	public class  EndGameLevelData
	{ 
		public string name;
		public string index;
	}

	public class ChessEndGameModel : Singleton<ChessEndGameModel>
	{
		private EndGameLevelData[] endGameLeves;
		private ResLoader resLoader = ResLoader.Allocate();

		private ChessEndGameModel() { }

		public override void OnSingletonInit()
		{
			// InitAsync has no yield, so its body runs on this call without being iterated.
			InitAsync();
		}

		public override IEnumerator InitAsync()
		{
			RegisterMsgListener();
			var txt = resLoader.LoadSync<TextAsset>("resources://Config/endgame_default");
			endGameLeves = Newtonsoft.Json.JsonConvert.DeserializeObject<EndGameLevelData[]>(txt.text);
			return base.InitAsync();
		}

		private void RegisterMsgListener()
		{
		}

		public EndGameLevelData[] GetAllConfigs() { return endGameLeves; }

		/// <summary>
		/// Indexes follow the order of the JSON array; an out-of-range index throws.
		/// </summary>
		public EndGameLevelData GetConfig(int index) { return endGameLeves[index]; }
	}
}
