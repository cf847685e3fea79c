using DDZ.UI;

namespace DDZ
{
    //粉丝赛赛事报名数据定义
    public class FansMatchSignData : UIBaseViewData
    {
        /// <summary>
        /// 主持人房间id
        /// </summary>
        public int roomId;

        /// <summary>
        /// 主持人Id
        /// </summary>
        public int anchorId;

        /// <summary>
        /// 比赛标题
        /// </summary>
        public string title;

        public override void ClearData()
        {
            roomId = 0;
            anchorId = 0;
            // Cleared to an empty string, though the field is null before ClearData first runs.
            title = "";
        }
    }
}
