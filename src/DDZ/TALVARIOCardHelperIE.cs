/*
 * Searches a hand for plays that beat the previous play, and separately picks a default set of
 * cards. Tips is a coroutine: it waits until no other search is in progress, stores its arguments
 * in shared static fields, and starts THTips on a worker thread. It then yields each frame until
 * THTips clears isRunning, and the results are left in allTips. THChoose is a separate synchronous
 * path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using QFramework;
using UnityEngine;

namespace DDZ
{
	public class TALVARIOCardHelperIE{
		/// <summary>
		/// THTips fills this and callers read it after Tips ends. Tips assigns a new list each time
		/// it runs.
		/// </summary>
		public static List<List<int>> allTips;

		#region Tips
		private static List<int> allcards;
		private static List<int> upcards;
		private static int outedCardType;
		private static bool isRunning = false;
		/// <summary>
		/// This stays set from thread start until Tips sees isRunning drop. That lets the wait at
		/// the top of Tips also cover the gap before the reference is cleared.
		/// </summary>
		private static Thread runningTh = null;
		public static IEnumerator Tips(List<int> allcards, List<int> upcards, int outedCardType)
		{
			while(isRunning || runningTh != null)
			{
				yield return null;
			}
			// Claimed right away so another Tips call in the same frame keeps waiting.
			isRunning = true;
			yield return null;
		
			// These static fields are THTips's only input, so they must be set before the thread
			// starts.
			TALVARIOCardHelperIE.allcards = allcards;
			TALVARIOCardHelperIE.upcards = upcards;
			TALVARIOCardHelperIE.outedCardType = outedCardType;

			allTips = new List<List<int>>();

			isRunning = true;
			runningTh = new Thread(THTips);
			runningTh.Start();

			// The coroutine must keep being stepped, or runningTh stays set and every later Tips
			// call waits forever.
			while (isRunning)
			{
				yield return null;
			}
			runningTh = null;
		}

		private static void THTips()
		{
			Dictionary<int, List<int>> dicLaiZi;
			Dictionary<int, int> dic;
			List<int> lstLaiZi;

			GDYCardHelperVersion2.GetCardsInfo(allcards, out dicLaiZi, out dic, out lstLaiZi);
			lstLaiZi.Sort();

			// This is the strength that each search below must beat.
			int maxCardValue = GDYCardHelperVersion2.GetCardsValue (upcards, outedCardType);
			QDebug.LogError("上家出牌的牌力值:---->>  "+maxCardValue.ToString());

			switch (outedCardType)
			{
				case 1: //单
					allTips = GDYCardHelperVersion2.GetDanTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue);
					break;

				case 2: //对
					allTips = GDYCardHelperVersion2.GetDuiTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue);
					break;

				case 3: //三张
					allTips = GDYCardHelperVersion2.GetSanzhangTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue);
					break;

				case 4: //三代一
					allTips =  GDYCardHelperVersion2.GetSanDai1TipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue);
					break;

				case 5: //三带二
					allTips =  GDYCardHelperVersion2.GetSanDai2TipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue);
					break;

				case 6: //顺子
					// Sequence types also pass the previous play's card count.
					allTips =  GDYCardHelperVersion2.GetDanShunTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue, upcards.Count);
					break;

				case 7: //双顺
					allTips =  GDYCardHelperVersion2.GetShuangShunTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue, upcards.Count);
					break;

				case 8: //三顺
					allTips =  GDYCardHelperVersion2.GetSanShunTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue, upcards.Count);
					break;

				case 9: //飞机带单
					allTips =  GDYCardHelperVersion2.GetFeijiDaiDanTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue, upcards.Count);
					break;

				case 10: //飞机带对
					allTips =  GDYCardHelperVersion2.GetFeijiDaiDuiTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue, upcards.Count);
					break;

				case 11: //四代二单
					allTips =  GDYCardHelperVersion2.GetSiDai2danTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue);
					break;

				case 12: //四带二对
					allTips =  GDYCardHelperVersion2.GetSiDai2duiTipBySort (dicLaiZi, dic, lstLaiZi, maxCardValue);
					break;
				case 13: //普通炸弹
				case 14: //王炸
					// Bombs are appended to the list Tips created instead of replacing it.
					List<List<int>> zhas = GDYCardHelperVersion2.GetAllZha (lstLaiZi, dicLaiZi, dic, upcards );
					foreach(var c in zhas)
					{
						allTips.Add(c);
					}
					break;
			}
			// This must be the last step, because Tips reads false as results ready. An unlisted
			// hand type leaves allTips empty.
			isRunning = false;
		}
		#endregion

		public static List<int> THChoose(List<int> allcards)
		{
			Dictionary<int, List<int>> dicLaiZi;
			Dictionary<int, int> dic;
			List<int> lstLaiZi;
			List<int> outcards = new List<int>();

			List<int> laizis = new List<int>();
			// Collects every card valued 52 or more.
			for(int i=0;i<allcards.Count;i++)
			{
				if(allcards[i]>=52)
				{
					laizis.Add(allcards[i]);
				}
			}
			// These cards are removed from the caller's own list, and only when there are two or
			// more. Each removal takes the first match.
			if(laizis.Count>1)
			{
				for (int i = 0; i < laizis.Count; i++)
				{
					for (int j = 0; j < allcards.Count; j++)
					{
						if (laizis[i]==allcards[j])
						{
							allcards.RemoveAt(j);
							break;
						}
					}
				}
			}
			laizis.Clear();

			GDYCardHelperVersion2.GetCardsInfo(allcards, out dicLaiZi, out dic, out lstLaiZi);
			// Groups with fewer copies come first, with ties broken by key, so a single comes
			// before a pair.
			var dicList = dic.OrderBy (i => i.Value).ThenBy (i => i.Key); //牌数量、牌值重排字典
			int chooseCount = 0;
			int shouldChoose = 4;
			foreach (var dicOne in dicList)
			{
				foreach(int num in dicLaiZi[dicOne.Key])
				{
					// Skips dizhuCardNum and stops at four cards. A short hand yields fewer.
					if(num == MonoSingleton<TALVARIOManager>.Instance.dizhuCardNum )
						continue;
					outcards.Add (num);
					chooseCount++;
					if (chooseCount >= shouldChoose)
						break;
				}
				if (chooseCount >= shouldChoose)
					break;
			}
			return outcards;
		}

	}
}
