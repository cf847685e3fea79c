/*
 * Schedules fish waves for display on the server timeline. Cache expands a named track into one
 * FishWave per wave, skipping fish that are dead or already off-screen. It inserts them in
 * enterTime order, putting waves from tracks whose name contains "unfreeze" into fishesBD and all
 * others into fishes. Fetch and FetchBD pop the head of their list once the elapsed server time
 * reaches its enterTime. Init appends groups, SyncFish clears and rebuilds, and Freeze and
 * Unfreeze adjust only the fishes list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	/// <summary>
	/// 鱼类管理
	/// </summary>
	public class FishManager
	{
        /// <summary>
        /// 已展示的鱼队（动态队列）
        /// </summary>
        private List<FishWave> fishes = new List<FishWave>();

		/// <summary>
		/// 已展示的鱼队（冰冻时先行生成的队列）
		/// </summary>
		private List<FishWave> fishesBD = new List<FishWave>();

		/// <summary>
		/// 加载状态队列
		/// </summary>
		/// <param name="groups">FishGroup列表</param>
		/// <param name="frozenTime">冰冻截止时间</param>
		public void Init(List<FishGroup> groups, double frozenTime)
		{
			for (int i = 0; i < groups.Count; i++)
			{
				FishGroup group = groups[i];
				Cache(group.grpId, group.fishesStartId, group.enT, group.died, frozenTime);
			}
		}

		/// <summary>
		/// 清除数据
		/// </summary>
		public void Clear()
        {
			// Before the lists are emptied, each wave with fishResId above 1500, other than 1509
			// and 1512, raises SPECIAL_GAME_MUSIC_END with bg_boss_coming, once per matching wave.
			for (int i = 0; i < fishes.Count; i++) {
				FishWave fishWave = fishes[i];
				if (fishWave.fishResId > 1500 && fishWave.fishResId != 1512 && fishWave.fishResId != 1509)
				{
					EventCenter.Trigger("SPECIAL_GAME_MUSIC_END", new object[] { "bg_boss_coming" });
				}
			}
			
			fishes.Clear();

			for (int i = 0; i < fishesBD.Count; i++) {
				FishWave fishWave = fishesBD[i];
				if (fishWave.fishResId > 1500 && fishWave.fishResId != 1512 && fishWave.fishResId != 1509)
				{
					EventCenter.Trigger("SPECIAL_GAME_MUSIC_END", new object[] { "bg_boss_coming" });
				}
			}
			
			fishesBD.Clear();
		}

		/// <summary>
		/// 缓存数据
		/// </summary>
		/// <param name="trackFile">轨迹文件名</param>
		/// <param name="startFishId">鱼Id</param>
		/// <param name="enterTime">延时（与服务器一样的时间轴）</param>
		/// <param name="diedFishes">已死的鱼</param>
		/// <param name="frozenTime">冰封截止时间</param>
		public void Cache(string trackFile, int startFishId, double enterTime, List<int> diedFishes, double frozenTime)
		{
			// Nothing is cached when the track has no waves, or when it is a boss track with at
			// least one fish already dead.
			List<Track.Wave> waves = Track.GetWaves(trackFile);
			if (waves == null)
				return;
			if (trackFile.IndexOf("boss") != -1 && diedFishes != null && diedFishes.Count != 0)
			{
				return;
			}
			double serverTimeElapse = Utils.GetServerTimeElapse(frozenTime);
			for (int j = 0; j < waves.Count; j++)
			{
				// Fish ids are consecutive by wave index; with startFishId 300, the wave at j = 2
				// is fish 302.
				int fishId = startFishId + j;
				if (diedFishes == null || !diedFishes.Contains(fishId))
				{
					Track.Wave wave = waves[j];
					// Wave times are relative to the group, so the absolute exit is enterTime plus
					// the wave's exitTime, and a fish whose exit has passed is not added.
					if (serverTimeElapse >= enterTime + wave.exitTime)
						continue; //此鱼已经离开了屏幕
					bool isLast = (j == waves.Count - 1);
					// Waves from unfreeze tracks carry no frozen time; all others take the given
					// frozenTime.
					double fZ = trackFile.Contains("unfreeze") ? 0 : frozenTime;
					FishWave fw = new FishWave(wave.fishResId, fishId, wave.pathId, enterTime + wave.enterTime, fZ, isLast, trackFile);
					if (trackFile.Contains("unfreeze"))
                    {
						int insertId = fishesBD.Count;
						// Scans back to the first entry with a strictly smaller enterTime, keeping
						// the list sorted and placing a new wave before existing ones with equal
						// time: for times [100, 200, 200], a new 200 lands at index 1.
						for (; insertId > 0; insertId--)
						{
							if (fishesBD[insertId - 1].enterTime < fw.enterTime)
								break;
						}
						fishesBD.Insert(insertId, fw);
					}
					else
                    {
						int insertId = fishes.Count;
						for (; insertId > 0; insertId--)
						{
							if (fishes[insertId - 1].enterTime < fw.enterTime)
								break;
						}
						fishes.Insert(insertId, fw);
					}
				}
			}
			// TRACK_COMING is raised for boss tracks and the two named tracks only when no fish of
			// the group has died, even if every wave was skipped as already exited.
			if (trackFile.IndexOf("boss") != -1 || trackFile == "bignian_01" || trackFile == "xiongmao_01")
			{
				if (diedFishes == null)
				{
					EventCenter.Trigger("TRACK_COMING", new object[] { trackFile });
				}
				else
				{
					if (diedFishes.Count == 0)
					{
						EventCenter.Trigger("TRACK_COMING", new object[] { trackFile });
					}
				}
			}
		}

		/// <summary>
		/// 抽取鱼，分配每一个到达时间，把到达时间点的鱼取出来
		/// </summary>
		public FishWave Fetch(double serverTimeElapse)
		{
			if (fishes.Count == 0)
				return null;
			FishWave fw = fishes[0];
			// Only the head is checked and at most one wave is returned per call, so a caller
			// keeps calling until null to release every wave that is due.
			if (fw.enterTime <= serverTimeElapse)
			{
				fishes.RemoveAt(0);
				return fw;
			}
			return null;
		}

		/// <summary>
		/// 抽取鱼，分配每一个到达时间，把到达时间点的鱼取出来
		/// </summary>
		public FishWave FetchBD(double serverTimeElapse)
		{
			if (fishesBD.Count == 0)
				return null;
			FishWave fw = fishesBD[0];
			if (fw.enterTime <= serverTimeElapse)
			{
				fishesBD.RemoveAt(0);
				return fw;
			}
			return null;
		}

		/// <summary>
		/// 将当前展示的鱼列表与服务器端鱼状态序列同步到当前时间
		/// </summary>
		public void SyncFish(List<FishGroup> groups, double frozenTime)
		{
			// Unlike Init, the lists are cleared first, so the result reflects only the groups
			// passed in.
			Clear();
			for (int i = 0; i < groups.Count; i++)
			{
				FishGroup group = groups[i];
				if (group.grpId.StartsWith("boss_"))
				{
					if (group.died != null && group.died.Count > 0)
					{
						continue;
					}
				}
				Cache(group.grpId, group.fishesStartId, group.enT, group.died, frozenTime);
			}
		}

		/// <summary>
		/// 冰冻：暂停鱼类’流动‘，无需改变鱼类每一个到达时间
		/// </summary>
		public void Freeze(double frozenTime)
		{
			// Only waves in fishes get the frozen time; fishesBD is left as is.
			for (int i = fishes.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishes[i];
				fw.frozenTime = frozenTime;
			}
		}

		/// <summary>
		/// 解冻：重新开始鱼类’流动‘，无需改变鱼类每一个到达时间
		/// </summary>
		public void Unfreeze(double frozenBgnTime, double frozenEndTime)
		{
			// Waves are shifted later by the length of the freeze: freezing from 5000 to 8000 adds
			// 3000 to each enterTime.
			double frozenTime = frozenEndTime - frozenBgnTime;
			for (int i = fishes.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishes[i];
				fw.frozenTime = 0;
				fw.enterTime += frozenTime;
			}
		}

		public FishWave GetByFishId(int fishId)
		{
			// Searches fishes first and then fishesBD, returning the first match found from the
			// end of each list.
			for (int i = fishes.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishes[i];
				if (fw.fishId == fishId)
					return fw;
			}
			for (int i = fishesBD.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishesBD[i];
				if (fw.fishId == fishId)
					return fw;
			}
			return null;
		}

		public List<FishWave> GetByFishResId(int fishResId)
		{
			List<FishWave> fishWaves = new List<FishWave>();
			for (int i = fishes.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishes[i];
				if (fw.fishResId == fishResId)
					fishWaves.Add(fw);
			}
			for (int i = fishesBD.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishesBD[i];
				if (fw.fishResId == fishResId)
					fishWaves.Add(fw);
			}
			return fishWaves;
		}

		public void DeleteByFishId(int fishId)
		{
			// At most one match is removed per list, while DeleteByFishResId removes every wave
			// with that resource id.
			for (int i = fishes.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishes[i];
				if (fw.fishId == fishId)
				{
					fishes.RemoveAt(i);
					break;
				}
			}
			for (int i = fishesBD.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishesBD[i];
				if (fw.fishId == fishId)
				{
					fishesBD.RemoveAt(i);
					break;
				}
			}
		}

		public void DeleteByFishResId(int fishResId)
		{
			for (int i = fishes.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishes[i];
				if (fw.fishResId == fishResId)
				{
					fishes.RemoveAt(i);
				}
			}
			for (int i = fishesBD.Count - 1; i >= 0; i--)
			{
				FishWave fw = fishesBD[i];
				if (fw.fishResId == fishResId)
				{
					fishesBD.RemoveAt(i);
				}
			}
		}

		public void DeleteByFishIds(int[] fishIds)
		{
			for (int i = 0, projCount = fishIds.Length; i < projCount; i++)
			{
				int fishId = fishIds[i];
				for (int j = fishes.Count - 1; j >= 0; j--)
				{
					FishWave fw = fishes[j];
					if (fw.fishId == fishId)
					{
						fishes.RemoveAt(j);
						break;
					}
				}
				for (int j = fishesBD.Count - 1; j >= 0; j--)
				{
					FishWave fw = fishesBD[j];
					if (fw.fishId == fishId)
					{
						fishesBD.RemoveAt(j);
						break;
					}
				}
			}
		}
	}
}
