/*
 * Data holders for push-window replies. A result has one item, a list of items and a sign-in icon
 * flag. Each item carries image and text fields, mode and mail numbers, reward lists, button
 * actions and a button layout style. None of these classes has any behaviour of its own.
 */
using DDZ.UI;
using System.Collections.Generic;

namespace DDZ
{
    public class PushWindowResult
    {

        /// <summary>
        /// Nothing here links this single item to the entries of popwndList.
        /// </summary>
        public PushWindowItem popwnd;
        public List<PushWindowItem> popwndList;
        public bool signInIconState;

    }

    public class PushWindowExtraInfo
    {
        public string actId { get; set; }
    }
    public class PushWindowItem
    {
        public string typeId;
        public string slapFaceId;  //拍脸ID

        public PushWindowExtraInfo extraInfo;
        /// <summary>
        /// This is typed as object, so any value shape can be stored here and callers must check
        /// its runtime type.
        /// </summary>
        public object hasReward;
        public string pic { get; set; }
        public string clientPic { get; set; }
        public string button { get; set; }
        public int modeId { get; set; }
        public string playDesc { get; set; }
        public string publicizePic { get; set; }

        public UserInfiniteCoinInfo userInfiniteCoinInfo { get; set; }

        public string endgamePicUrl { get; set; }
        public string endgameLiveLink { get; set; }
        public string carnivalPic { get; set; }
        public string crossPic { get; set; }
        public string title { get; set; }
        public string theme { get; set; }

        public string battlePassType { get; set; }

        /// <summary>
        /// There are two reward collections of different element types, list and rewardList, which
        /// are filled and read separately.
        /// </summary>
        public List<PushADRewardItem> list;
        public List<PatfaceAction> actions;
        public List<RewardItem> rewardList;
        public string text;
        public PatfaceButtonStyle buttonPos;

        public string resourceId { get; set; }
        public int mailid {get; set; }
        public string bundlePlayMode {get; set; }
        // 本地图片
        public string picLocal {get; set; } = "";
    }
    public class PatfaceAction
    {
        public string action;
        public string name;
        public string buttonPic;
        public string buttonFontColor;
    }
    public class PatfaceButtonStyle
    {
        public float offsetX;
        public float offsetY;
        public float spacing;
        public float buttonRot;
    }
    public class PushADRewardItem
    {
        public int count { get; set; }
        public string itemId { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
    }
}
