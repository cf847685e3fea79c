/*
 * Plain message data classes. TMsgBody pairs a Name and an ActionName with a BaseNetReadPackage,
 * and TMsgBaseData holds a cmd with a result that carries an action string.
 */
namespace DDZ
{
    public class TMsgBody
    {
        /// <summary>
        /// 消息名称
        /// </summary>
        public string Name;
        /// <summary>
        /// 对应事件
        /// </summary>
        public BaseNetReadPackage registerObj;

        public string ActionName = "";
    }
    public class TMsgBaseData
    {
        public string cmd { get; set; }

        public TMsgResultBase result { get; set; }
    }

    public class TMsgResultBase
    {
        public string action { get; set; }
    }

}
