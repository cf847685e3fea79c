/*
 * Plain data holders for the chat panel. ChatBoxData carries one ChatData for voice and one for
 * emoji, and each ChatData groups the display flags, the chat entries and the tab definitions for
 * that panel. The classes only hold values and perform no checks.
 */
using System.Collections.Generic;

namespace DDZ.UI {
    /// <summary>
    /// 聊天表情框的数据
    /// </summary>
    public class ChatBoxData {
        public ChatData voice { get; set; }
        public ChatData emoji { get; set; }
    }

    public class ChatData {
        public ChatBasicData show { get; set; }
        public List<ChatInfo> list { get; set; }
        public List<TabListData> tabList { get; set; }
    }

    public class ChatBasicData {
        public bool normal { get; set; }
        public bool vip { get; set; }
        public bool item { get; set; }
        public bool anchorHui { get; set; }
    }

    public class ChatInfo {
        public string id { get; set; }
        public string chatType { get; set; }
        public string text { get; set; }
        public bool unlock { get; set; }
        public string desc { get; set; }
        public int kindId { get; set; }
        public bool ignoreGender { get; set; }//忽略性别
    }

    public class TabListData {
        public string chatType;//表情的chatType
        public string tabName;//按钮名称
        public string desc;//身份对应得描述
        public long expire;//截止时间 当前时间小于时间时，有tips
        public string tips;//右上角提示，优先级最有权
        public string lockTips;//左下角提示
    }
}
