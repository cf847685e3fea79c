namespace DDZ
{
    /**
    * 转盘接口请求
    */
    public class siXiangZhuanPanSend : BaseSendActionVo
    {
        /** 方法 getPlateInfo getPlateTodayCount putPlateNumber */
        public string method { get; set; }
    }
}
