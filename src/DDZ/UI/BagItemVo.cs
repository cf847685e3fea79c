using System.Collections.Generic;

namespace DDZ.UI
{
    public class BagItemVo//背包里面有什么
    {
        //"catagoryDesc": "",
        //"name": "续对",
        //"desc": "一键续对，无论出几对，全都帮您压在对子区！瞬间告别对子控，从容对抗，一举拿下输赢啦！",
        //"count": 1,
        //"kindId": 11,
        //"gameId": 6666,
        //"catagoryId": 27,
        //"units": "个",
        //"sortId": 1,
        //"id": 1102701,
        //"maskinbag": 1,
        //"actions": [],
        //"expires": 60

        public int id;
        public int kindId;
        public int gameId;
        public int catagoryId;
        public int sortId;
        public string catagoryDesc;
        public string name;
        public string units;
        public string desc;
        public string pic;
        public int count;
        public int maskinbag;
        /// <summary>
        /// Untyped list; its elements are left for consumers to interpret.
        /// </summary>
        public List<object> actions;
        public int expires;
    }
}
