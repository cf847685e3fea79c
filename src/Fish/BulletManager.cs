/*
 * Rate-limits and tracks bullet shots for four seats. BulletManager keeps two BulletQueue objects
 * per seat, one for regular bullets with ids 1–80 and one for turret bullets with ids 81–100, and
 * forwards each call to the queue at index seatId-1. A queue takes requests through Cache or
 * CacheTurret into a pending list. Fetch releases the head once its interval has passed and moves
 * it into a fired map keyed by bullet id, and RemoveFired frees that id again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	/// <summary>
	/// 子弹队信息
	/// </summary>
	public class BulletInfo
	{
		/// <summary>
		/// 座位Id
		/// </summary>
		public int seatId;

		/// <summary>
		/// 子弹Id
		/// </summary>
		public int bulletId;

		/// <summary>
		/// 是否处于狂暴状态
		/// </summary>
		public bool isFury;

		/// <summary>
		/// 武器类型，0-普通，1-激光，2-炸弹
		/// </summary>
		public int weaponId;

		/// <summary>
		/// 炮弹倍率
		/// </summary>
		public long multiple;

		public long costGold;

		/// <summary>
		/// 炮弹发射间隔，单位：秒
		/// </summary>
		public float interval;

		/// <summary>
		/// 要锁定的目标Id
		/// </summary>
		public int fishId;

		/// <summary>
		/// 炮弹发射位置
		/// </summary>
		public Vector2 ptUI;

		/// <summary>
		/// 子弹类型: 0-普通子弹，1-炮台子弹
		/// </summary>
		public int bulletType = 0;

        public BulletInfo(int seatId, int bulletId, bool isFury, int weaponId, long multiple, long costGold, float interval, int fishId, Vector2 ptUI, int bulletType = 0)
        {
			this.seatId = seatId;
			this.bulletId = bulletId;
			this.isFury = isFury;
			this.weaponId = weaponId;
			this.multiple = multiple;
			this.costGold = costGold;
			this.interval = interval;
			this.fishId = fishId;
			this.ptUI = ptUI;
			this.bulletType = bulletType;
		}
    }

	/// <summary>
	/// 子弹队列(缓存队列/发射队列)
	/// </summary>
	public class BulletQueue
	{
		/// <summary>
		/// 最大子弹数量
		/// </summary>
		const int maxBullet = 10;

		/// <summary>
		/// 上次发射时间
		/// </summary>
		long lastFireTime = 0;

		/// <summary>
		/// 缓存队列
		/// </summary>
		List<BulletInfo> cacheQueue = new List<BulletInfo>();
		
		/// <summary>
		/// 发射过的队列
		/// </summary>
		Dictionary<int, BulletInfo> firedQueue = new Dictionary<int, BulletInfo>();

		/// <summary>
		/// 子弹ID生成器
		/// </summary>
		IDAllocator idAllocator;

		/// <summary>
		/// 子弹队列(缓存队列/发射队列)
		/// </summary>
		public BulletQueue(int min, int max)
		{
			// The bounds go straight to IDAllocator; BulletManager gives regular queues 1–80 and
			// turret queues 81–100, and its RemoveFired relies on that split.
			idAllocator = new IDAllocator(min, max);
        }

		/// <summary>
		/// 重置数据
		/// </summary>
		public void Reset()
		{
			// Zeroing the timer lets the next Fetch fire at once; pending and fired bullets are
			// dropped together with their allocated ids.
			lastFireTime = 0;
			cacheQueue.Clear();
			firedQueue.Clear();
			idAllocator.Reset();
		}

		/// <summary>
		/// 缓存队列
		/// </summary>
		public void Cache(int seatId, int bulletId, bool isFury, int weaponId, long multiple, long costGold, float interval, int fishId, Vector2 ptUI)
        {
			// Pending and fired bullets share one cap of maxBullet, and a request over it is
			// dropped without notice: with 6 pending and 4 fired, the next call adds nothing.
			if (cacheQueue.Count + firedQueue.Count < maxBullet)
			{
				BulletInfo bulletInfo = new BulletInfo(seatId, bulletId, isFury, weaponId, multiple, costGold, interval, fishId, ptUI, 0);
				cacheQueue.Add(bulletInfo);
			}
		}

		public void CacheTurret(int seatId, int bulletId, bool isFury, int weaponId, long multiple, long costGold, float interval, int fishId, Vector2 ptUI, int bulletType)
		{
			if (cacheQueue.Count + firedQueue.Count < maxBullet)
			{
				BulletInfo bulletInfo = new BulletInfo(seatId, bulletId, isFury, weaponId, multiple, costGold, interval, fishId, ptUI, bulletType);
				cacheQueue.Add(bulletInfo);
			}
		}

		/// <summary>
		/// 取出发射队列
		/// </summary>
		public BulletInfo Fetch()
        {
			if (cacheQueue.Count == 0)
			{
				return null;
			}
			BulletInfo bulletInfo = cacheQueue[0];
			long curTick = Utils.Tick;
			// The head bullet's interval in seconds is scaled by 1000 before the comparison with
			// Utils.Tick, so each bullet sets its own gap after the previous shot. For example,
			// lastFireTime 1000, interval 0.2 and tick 1150 give 1200 > 1150, so nothing fires
			// yet.
			if (lastFireTime + (long)(bulletInfo.interval * 1000f) > curTick)
			{
				return null;
			}
			// The timer is updated and the bullet leaves the pending list before any id is
			// allocated, so both steps stand even if allocation then yields nothing.
			lastFireTime = curTick;

			cacheQueue.RemoveAt(0);
			// A bulletId of 0 means no id was supplied, so one is taken from the allocator; a zero
			// from Alloc is treated as no id available and Fetch returns null.
			if (0 == bulletInfo.bulletId)
            {
				int bulletId = idAllocator.Alloc();
				if (0 == bulletId)
                {
					return null;
                }
				bulletInfo.bulletId = bulletId;
			}
			firedQueue[bulletInfo.bulletId] = bulletInfo;
			return bulletInfo;
		}

		/// <summary>
		/// 删除缓存
		/// </summary>
		public void RemoveCache(int fishId)
        {
			// Walking backwards keeps RemoveAt from shifting items not yet visited, so every
			// pending bullet aimed at fishId goes; fired bullets are untouched.
			for (int i = cacheQueue.Count-1; i >= 0; i--)
            {
                if (cacheQueue[i].fishId == fishId)
                {
					cacheQueue.RemoveAt(i);
                }
            }
        }

		/// <summary>
		/// 删除发射过的
		/// </summary>
		public void RemoveFired(int bulletId)
        {
			// Dropping the fired entry also lowers the count that the cap in Cache checks.
			idAllocator.Free(bulletId);
			firedQueue.Remove(bulletId);
        }

		/// <summary>
		/// 清除位发射队列缓存
		/// </summary>
		public void ClearReady()
        {
			cacheQueue.Clear();
        }

        public int GetReadyLength()
        {
			return cacheQueue.Count;
		}

		public int GetFireCount()
		{
			return firedQueue.Count;
		}
	}

	/// <summary>
	/// 子弹管理：
	///	1. 每位玩家的子弹加入缓存队列中，
	///	2. 检查子弹是否满足发射间隔，如满足则加入发射队列
	/// </summary>
	public class BulletManager
	{
		/// <summary>
		/// 子弹队列
		/// </summary>
		BulletQueue[] queues;
		/// <summary>
		/// 旋转炮台子弹
		/// </summary>
		BulletQueue[] turrets;
		/// <summary>
		/// 子弹管理
		/// </summary>
		public BulletManager()
		{
			// Seat ids run from 1 to 4 and every method indexes with seatId-1, so any other seat
			// id throws an index exception.
			queues = new BulletQueue[4];
			turrets = new BulletQueue[4];
			for (int i = 0; i < 4; i++)
            {
				queues[i] = new BulletQueue(1, 80);
				turrets[i] = new BulletQueue(81, 100);
			}
		}

		/// <summary>
		/// 重置数据
		/// </summary>
		public void Reset()
        {
			for (int i = 0; i < 4; i++)
			{
				queues[i].Reset();
				turrets[i].Reset();
			}
		}

		public void Reset(int seatId)
        {
			queues[seatId-1].Reset();
			turrets[seatId-1].Reset();
		}

		/// <summary>
		/// 缓存子弹
		/// </summary>
		public void Cache(int seatId, int bulletId, bool isFury, int weaponId, long multiple, long costGold, float interval, int fishId, Vector2 pt)
		{
			// Regular bullets go to queues and turret bullets to turrets; Fetch and FetchTurret
			// read from the matching array.
			queues[seatId-1].Cache(seatId, bulletId, isFury, weaponId, multiple, costGold, interval, fishId, pt);
		}

		public void CacheTurret(int seatId, int bulletId, bool isFury, int weaponId, long multiple, long costGold, float interval, int fishId, Vector2 pt, int bulletType)
		{
			turrets[seatId-1].CacheTurret(seatId, bulletId, isFury, weaponId, multiple, costGold, interval, fishId, pt, bulletType);
		}

		/// <summary>
		/// 取出子弹
		/// </summary>
		public BulletInfo Fetch(int seatId)
		{
			return queues[seatId-1].Fetch();
		}

		public BulletInfo FetchTurret(int seatId)
        {
			return turrets[seatId - 1].Fetch();
		}

		/// <summary>
		/// 缓存鱼被打死清除子弹
		/// </summary>
		public void RemoveCache(int seatId, int fishId)
        {
			// A fish that dies cancels pending bullets in both the regular and the turret queue of
			// the seat.
			queues[seatId-1].RemoveCache(fishId);
			turrets[seatId-1].RemoveCache(fishId);
		}

		/// <summary>
		/// 删除发射的子弹
		/// </summary>
		public void RemoveFired(int seatId, int bulletId)
        {
			// The id alone picks the queue: 80 and below belong to the regular allocator, anything
			// higher to the turret one.
			if (bulletId <= 80)
            {
				queues[seatId - 1].RemoveFired(bulletId);
			}
			else
            {
				turrets[seatId - 1].RemoveFired(bulletId);
			}
		}

		/// <summary>
		/// 清除发射队列缓存
		/// </summary>
		public void ClearReady(int seatId)
        {
			// Pending bullets are cleared in both queues, while fired bullets and their ids stay.
			queues[seatId - 1].ClearReady();
			turrets[seatId - 1].ClearReady();
		}

		public int GetReadyLength(int seatId)
		{
			return queues[seatId-1].GetReadyLength();
		}

		public int GetReadyLengthTurret(int seatId)
        {
			return turrets[seatId - 1].GetReadyLength();
		}

		public int GetFireLength(int seatId)
		{
			return queues[seatId - 1].GetFireCount();
		}

		public int GetFireLengthTurret(int seatId)
        {
			return turrets[seatId - 1].GetFireCount();
		}
	}

}
