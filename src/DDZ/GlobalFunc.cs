/*
 * Shared helpers reached through a lazily created Instance, plus one static timestamp method. They
 * cover choosing and looking up rooms from RoomMgr and HallInfo by room id, Unix-time conversions,
 * item-id display names, and share-gift requests sent through QMsgService. There are also a
 * registration-age check, forwarding web resource loads to ResByWebRequest, greying UI images with
 * a shader material, and 2D angle and distance between points. The methods do not call one another
 * except for the room helpers, which reduce ids with ToBigRoomId and fall back to
 * GetDefalutRoomInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DDZ.UI;
using Coffee.UIExtensions;

namespace DDZ
{
    public class GlobalFunc
    {
        
    	private static GlobalFunc _instance;
        /// <summary>
        /// Loaded by both grey-material helpers; a new Material is built from it on every greying
        /// call.
        /// </summary>
        private const string PATH_AS_SHADER_GREY = "Shader/UIEffectShaders/talnotia_ui_gray.shader";

        public static GlobalFunc Instance
        {
            get {
    			// The instance is created on first access and reused afterwards.
    			return _instance ?? ( _instance = new GlobalFunc());
    		}
        }

        /// <summary>
        /// 获取给定房间列表里面进入条件最低的房间房间
        /// </summary>
    	public RoomInfo GetBestChipRoom(List<ChargeRebateDetailRoomData> roomIds)
    	{
    		// Ids that RoomMgr cannot resolve are skipped. A room counts as enterable when its
    		// minCoin is no more than the user's chips.
    		List<RoomInfo> canEnterRoomList = new List<RoomInfo>();
    		List<RoomInfo> allRoomList = new List<RoomInfo>();
    		for (int i = 0; i < roomIds.Count; i++)
    		{
    			int roomId = roomIds[i].roomId;
    			string mixId = roomIds[i].mixId;
    			RoomInfo room = RoomMgr.Instance.GetCurRoomInfo(roomId, mixId);
    			if (room != null)
    			{
    				allRoomList.Add(room);
    				if (room.minCoin <= UserData.Instance.chip)
    				{
    					canEnterRoomList.Add(room);
    				}
    			}
    		}
    		// The richest enterable room wins; if none is enterable, the cheapest known room is
    		// used. For example, with 5000 chips and minCoin 1000, 3000 and 8000, the result is
    		// 3000; with 500 chips it is 1000. An empty list falls through to the default room.
    		if (canEnterRoomList.Count > 0)
    		{
    			canEnterRoomList.Sort((RoomInfo a, RoomInfo b) => (int)(b.minCoin - a.minCoin));
    			return canEnterRoomList[0];
    		}
    		if (allRoomList.Count > 0)
    		{
    			allRoomList.Sort((RoomInfo a, RoomInfo b) => (int)(a.minCoin - b.minCoin));
    			return allRoomList[0];
    		}
    		return GetDefalutRoomInfo();
    	}

        /// <summary>
        /// 获取房间id的大id
        /// </summary>
    	public int ToBigRoomId(int roomId)
    	{
    		// Ids below 10000 are already big ids. Larger ids drop their last four digits by
    		// integer division, so 123456 becomes 12.
    		if (roomId < 10000)
    		{
    			return roomId;
    		}
    		return roomId / 10000;
    	}

        /// <summary>
        /// 查找匹配房间
        /// </summary>
        public RoomInfo FindRoom(List<RoomInfo> roomInfos, int roomId, string mixId)
    	{
    		// Returns the first room whose checkRoom accepts the id pair, or null when none does.
    		for (int i = 0; i < roomInfos.Count; i++)
    		{
    			if (roomInfos[i].checkRoom(roomId, mixId))
    			{
    				return roomInfos[i];
    			}
    		}
    		return null;
    	}

        /// <summary>
        /// 获取默认新手房间
        /// </summary>
    	public RoomInfo GetDefalutRoomInfo()
    	{
    		Sessions value;
    		HallInfo.Instance.sessionsDictionary.TryGetValue("123", out value);
    		// A missing session key returns null instead of throwing; otherwise the session's
    		// first room is used.
    		if (value == null)
    		{
    			return null;
    		}
    		return value.rooms[0];
    	}

        /// <summary>
        /// 房间id获取房间类型
        /// </summary>
    	public int GetTableTypeFromRoomId(int roomId)
    	{
    		int key = ToBigRoomId(roomId);
    		int value;
    		if (HallInfo.Instance.rommToTableTypeDictionary.TryGetValue(key, out value))
    		{
    			return value;
    		}
    		// Rooms with no mapped big id are treated as table type 1.
    		return 1;
    	}

        /// <summary>
        /// 大id通过房间id获取玩法
        /// </summary>
    	public string GetPlayModeFromRoomId(int roomId)
    	{
    		int key = ToBigRoomId(roomId);
    		string value;
    		if (HallInfo.Instance.romeToPlayModeDictionary.TryGetValue(key, out value))
    		{
    			return value;
    		}
    		// Rooms with no mapped big id get an empty play-mode string.
    		return "";
    	}

        /// <summary>
        /// 获取时间戳
        /// </summary>
        public static long GetTimeStamp(bool bflag = true)
    	{
    		// Time since the Unix epoch in UTC, in seconds when bflag is true and milliseconds
    		// otherwise. Convert.ToInt64 rounds the fractional value to the nearest integer rather
    		// than truncating, so 1.6 seconds gives 2.
    		TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
    		long result;
    		if (bflag)
    		{
    			result = Convert.ToInt64(timeSpan.TotalSeconds);
    		}
    		else
    		{
    			result = Convert.ToInt64(timeSpan.TotalMilliseconds);
    		}
    		return result;
    	}

        /// <summary>
        /// 获取道具
        /// </summary>
    	public string GetDescByItemId(string itemId)
    	{
    		if (itemId != null)
    		{
    			// Only these six item ids have names; any other id, or null, yields an empty
    			// string.
    			switch (itemId)
    			{
    			case "user:chip":
    				return "金币";
    			case "user:coupon":
    				return "福卡";
    			case "item:1311":
    				return "钻石";
    			case "item:2003":
    				return "记牌器(天)";
    			case "item:1490":
    				return "记牌器(局)";
    			case "item:1487":
    				return "超级加倍";
    			}
    		}
    		return "";
    	}

        /// <summary>
        /// 时间转时间戳 到秒
        /// </summary>
        public int GetTimeStamp(DateTime dateTime)
        {
            // Seconds are counted from 1970-01-01 08:00, so a DateTime holding UTC+8 wall-clock
            // time maps to its Unix seconds. For example, 1970-01-01 08:01:00 gives 60.
            DateTime dtStart = new DateTime(1970, 1, 1, 8, 0, 0);
            return Convert.ToInt32((dateTime - dtStart).TotalSeconds);
        }

        /// <summary>
        /// 字符串转时间
        /// </summary>
        public DateTime GetDateTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros turns seconds into ticks (10,000,000 ticks per second), so
            // "90" becomes 900,000,000 ticks, which is 90 seconds. The string must therefore hold
            // whole seconds, and long.Parse throws on non-numeric text.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }

        /// <summary>
        /// 请求分享获得埋点分享礼包
        /// </summary>
        /// <param name="burialId"></param>
    	public void SendReqHallShare3ToGetBurialShare(string burialId)
    	{
    		// The package factory prefills the action body. The body is cast back to set the
    		// burial id and a userName URL parameter before sending.
    		BaseNetSendPackage basePackage = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            DizhuGetburialshareActionVo param = basePackage.@params as DizhuGetburialshareActionVo;
    		param.burialId = burialId;
    		param.urlParams = new Dictionary<string, string>
    		{
    			  {
    				"userName",
    				UserData.Instance.userName
    			}
    		};
    		QMsgService.Instance.SendMsg(basePackage);
    	}

        /// <summary>
        /// 请求分享获得埋点分享礼包
        /// </summary>
        /// <param name="burialId"></param>
        public void SendReqHallShare2V2ToGetBurialShare(string burialId)
        {
            // Builds and sends the same "hall_share3" / "get_burial_share" request as
            // SendReqHallShare3ToGetBurialShare.
            BaseNetSendPackage basePackage = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
            DizhuGetburialshareActionVo param = basePackage.@params as DizhuGetburialshareActionVo;
            param.burialId = burialId;
            param.urlParams = new Dictionary<string, string>
            {
                  {
                    "userName",
                    UserData.Instance.userName
                }
            };
            QMsgService.Instance.SendMsg(basePackage);
        }


        /// <summary>
        /// 请求领取分享礼包
        /// </summary>
        public void SendReqToGetShareReward(int pointId,string whereToShare = "")
    	{
    		// whereToShare defaults to an empty string when the caller omits it.
    		BaseNetSendPackage basePackage = QMessageTools.GetBaseSendPackage<DizhuGetsharerewardActionVo>("hall_share3", "get_share_reward");
    		DizhuGetsharerewardActionVo param = basePackage.@params as DizhuGetsharerewardActionVo;
    		param.pointId = pointId;
    		param.whereToShare = whereToShare;
    		QMsgService.Instance.SendMsg(basePackage);
    	}

        /// <summary>
        /// 根据注册天数获取礼包
        /// </summary>
        public bool RegisterGEDays(int totalDays, string createTime = "")
        {
            // An empty creation time never qualifies.
            if (createTime == "")
            {
                return false;
            }
            DateTime dt;
            DateTime.TryParse(createTime, out dt);
            DateTime dtNow = DateTime.Now;
            // Both dates are rebuilt from year-month-day text, so the time of day is dropped and
            // only whole calendar days count. For example, created on the 1st and checked on the
            // 8th gives 7, which meets totalDays 7.
            DateTime serverNow = Convert.ToDateTime(string.Format("{0}-{1}-{2}", new object[]
            {
                dt.Year,
                dt.Month,
                dt.Day
            }));
            DateTime localNow = Convert.ToDateTime(string.Format("{0}-{1}-{2}", new object[]
            {
                dtNow.Year,
                dtNow.Month,
                dtNow.Day
            }));
            return (localNow - serverNow).Days >= totalDays;
        }

        /// <summary>
        /// 加载服务器图片
        /// </summary>
    	public bool SetImageByWebRequest(string url, Action<Sprite> cb)
    	{
    		// All four web loaders forward to ResByWebRequest and return false at once; the loaded
    		// resource arrives only through the callback.
    		ResByWebRequest.Instance.SetImageByWebRequest(url, cb);
    		return false;
    	}

        /// <summary>
        /// 加载服务器声音
        /// </summary>
    	public bool SetAudioByWebRequest(string url, Action<AudioClip> cb)
    	{
    		ResByWebRequest.Instance.SetAudioByWebRequest(url, cb);
    		return false;
    	}

        /// <summary>
        /// 加载服务器文件
        /// </summary>
    	public bool SetTextureByWebRequest(string url, Action<Texture2D> cb)
    	{
    		ResByWebRequest.Instance.SetTextureByWebRequest(url, cb);
    		return false;
    	}

        /// <summary>
        /// 加载服务器spine
        /// </summary>
    	public bool SetSpineByWebRequest(string url, Action<GameObject> cb)
    	{
    		ResByWebRequest.Instance.SetSpineByWebRequest(url, cb);
    		return false;
    	}

        /// <summary>
        /// 设置采用Gray材质图片变灰
        /// </summary>
        public void SetImgGreyMaterial(Image image, bool grey, Action callback = null)
    	{
            // Greying is asynchronous. The callback runs only after the shader loads and the
            // material is set, and a null shader leaves the image and callback untouched.
            // Un-greying removes the material and calls back at once.
            if (grey == true)
            {
                ResourceMgr.Instance.LoadAsyncShader(PATH_AS_SHADER_GREY, "Talnotia UI/Gray", typeof(Shader),
                    (UnityEngine.Object shad2) =>
                    {
                        if (null != shad2)
                        {
                            Material mateToSet = new Material(shad2 as Shader);
                            mateToSet.shader = shad2 as Shader;
                            image.material = mateToSet;
                            if (callback != null)
                            {
                                callback();
                            }
                        }
                    });
            }
            else
            {
                image.material = null;
                if (callback != null)
                {
                    callback();
                }
            }  
    	}

        /// <summary>
        /// 设置采用Gray材质RAW图片变灰
        /// </summary>
        public void SetRawImgGreyMaterial(RawImage image, bool grey, Action callback = null)
        {
            // Same flow as SetImgGreyMaterial, applied to a RawImage.
            if (grey == true)
            {
                ResourceMgr.Instance.LoadAsyncShader(PATH_AS_SHADER_GREY, "Talnotia UI/Gray", typeof(Shader),
                    (UnityEngine.Object shad2) =>
                    {
                        if (null != shad2)
                        {
                            Material mateToSet = new Material(shad2 as Shader);
                            mateToSet.shader = shad2 as Shader;
                            image.material = mateToSet;
                            if (callback != null)
                            {
                                callback();
                            }
                        }
                    });
            }
            else
            {
                image.material = null;
                if (callback != null)
                {
                    callback();
                }
            }
        }

        ///<summary>
        /// 返回from方位相对于to的旋转角度
        /// </summary>
        public float GetAngle(Vector3 from, Vector3 to)
        {
            // Only x and y are used. The result is the direction from to toward from in degrees,
            // measured from +x, with negative values below it. For example, from (0, 1) to (0, 0)
            // gives acos(0) = PI/2, which is 90; from (-1, 0) gives 180.
            float deltax = from.x - to.x;
            float deltay = from.y - to.y;
            float distance = Mathf.Sqrt(Mathf.Pow(deltax, 2) + Mathf.Pow(deltay, 2));
            float angle = Mathf.Acos(deltax / distance);
            // 180 / (PI / angle) equals angle * 180 / PI, which converts radians to degrees.
            float ret = 180 / (Mathf.PI / angle);
            if (deltay < 0)
            {
                ret = -ret;
            }
            else if (deltay == 0 && deltax < 0)
            {
                ret = 180;
            }
            return ret;
        }

        /// <summary>
        /// 得到边长为a,b的直角三角形的第三边
        /// </summary>
        public float GetDistance(Vector3 from, Vector3 to)
        {
            // Plain distance in the x-y plane with z ignored; a gap of (3, 4) returns 5.
            float a = from.y - to.y;
            float b = from.x - to.x;
            return Mathf.Sqrt(Mathf.Pow(b, 2) + Mathf.Pow(a, 2));
        }
    }
}
