/*
 * Data holders for one room's base configuration, looked up by room id. GetRoomBaseConfVo gathers
 * fees, chip limits, the multiplier, card-rubbing settings and bundle lists, and it reuses
 * RuChangKaGift from the hall data for entry bundles. RoomCellMatchInfo is a separate small record
 * of a title, a picture and a jump link.
 */
using System;
using System.Collections.Generic;

namespace DDZ.UI
{
/// <summary>
/// Marked Serializable and built from public fields, so Unity's serializer can store it; Unity's
/// serializer skips properties.
/// </summary>
[Serializable]

public class RoomCellMatchInfo
{
    // 场次信息
    public string title;
    // 场次图片
    public string picUrl;
    // 场次跳转链接
    public string jumpTo;
}

	public class GetRoomBaseConfVo
	{
		public string entryTicketType { get; set; }

		public int queryRoomId { get; set; }
        public int roomId { get; set; }
        public string mixId { get; set; }
        public string playMode { get; set; }

		public int status { get; set; }

		/// <summary>
		/// Typed as object, so callers must check its runtime type before reading it as a number.
		/// </summary>
		public object maxChip { get; set; }

		public string errorInfo { get; set; }

		public GuideRoom guideRoom { get; set; }

		/// <summary>
		/// The @ prefix lets the C# keyword params serve as the member name.
		/// </summary>
		public RoomParams @params { get; set; }

		/// <summary>
		/// 回合清空超时时间（0表示，不清空）
		/// </summary>
		public int window { get; set; }
		
		/// <summary>
		/// 分区暗池
		/// </summary>
		public long partitionChip { get; set; }

		public string roomName { get; set; }

		public long roomFee { get; set; }

		public long bigWinFee { get; set; }

		public long winCoinLimit { get; set; }

		public long roomMutil { get; set; }

        public long maxLoseEqualWinnerChip { get; set; }

		public bool isMingPai { get; set; }

		public List<fakeTableProduct> productList { get; set; }

		public long minChip { get; set; }

		/// <summary>
		/// 快速开始礼包列表
		/// </summary>
		public List<QuickStartBundle> quickstartBundle { get; set; }
		
		/// <summary>
		/// 入场礼包列表
		/// </summary>
		public List<RuChangKaGift> entryTicketBundle { get; set; }

		/// <summary>
		/// 搓牌配置
		/// </summary>
		public int cuopaiSetting { get; set; }
		
		/// <summary>
		/// 搓牌开关
		/// </summary>
		public int cuopaiSwitch { get; set; }
		
		/// <summary>
		/// 搓牌道具数量
		/// </summary>
		public int cuopaiItemCount { get; set; }

		//搓牌进房道具信息
        public List<EnterRoomTickets> enterRoomTickets { get; set; }
    }
}
