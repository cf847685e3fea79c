/*
 * Types the result as a game id, a user id and a list of change strings, all held in public
 * fields.
 */
using System.Collections.Generic;

namespace DDZ
{
	public class UpdateNotifyPackage : BaseNetReadPackage
	{
		public UpdateNotifyResult result { get; set; }
	}

	public class UpdateNotifyResult
    {
		// 游戏id
        public int gameId;
		// 用户id
        public int userId;
        // 资源更新文案
		public List<string> changes;
	}
}
