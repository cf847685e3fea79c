/*
 * Drives one row of the defender picker. initView binds the child widgets under "headBox" and
 * hooks up both buttons. InitData or InitReconnectData then fills the row from a search record or
 * a reconnect record. Clicks send select or unselect requests for the stored user id to the
 * DefendingAnchorMgr singleton. initView must run first, because every other method uses the
 * fields it fills.
 */
namespace DDZ.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIDefendingAnchorSelectItemView : MonoBehaviour
    {
        //待选项的所属根节点
        private Transform userNode;
        // 选择 or 取消选择按钮
        private UISoundButton selectBtn;
        // 删除按钮（删除己方使用）
        private UISoundButton deletBtn;
        // 玩家名
        private Text userName;
        // 玩家金币数
        private Text txtCoin;
        // 玩家Socail数
        private Text txtSocial;
        // 玩家头像
        private URLRawImage userIcon;
        // 玩家VIP等级
        private Image vipLevel;

        /// <summary>
        /// Set only by InitData or InitReconnectData, and sent by both click handlers, so a click
        /// before either runs sends the int default 0.
        /// </summary>
        private int userId;

        
        /// <summary>
        /// Finds children by fixed names under headBox; a renamed child makes Find return null and
        /// the GetComponent call throws. It also activates the row.
        /// </summary>
        public void initView()
        {
            userNode = transform.Find("headBox");
            userName = userNode.Find("userName").GetComponent<Text>();
            userIcon = userNode.Find("userIcon").GetComponent<URLRawImage>();
            txtCoin = userNode.Find("txtCoin").GetComponent<Text>();
            txtSocial = userNode.Find("txtSocial").GetComponent<Text>();
            vipLevel = userNode.Find("vipImage").GetComponent<Image>();

            selectBtn = userNode.Find("selectBtn").GetComponent<UISoundButton>();
            deletBtn = userNode.Find("deletBtn").GetComponent<UISoundButton>();
            selectBtn.AddListener(OnclickSelect);
            deletBtn.AddListener(OnClickDelet);
            gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Fills the same widgets as InitReconnectData, from a different record type, so a new
        /// field must be added to both; coin and social counts go through
        /// ConvertLongNum2DisplayStr.
        /// </summary>
        public void InitData(DefendingDefenderInfo info)
        {
            userId = info.userId;
            userName.text = info.name;
            userIcon.ImgUrl = info.avatar;
            txtSocial.text = GameCommon.ConvertLongNum2DisplayStr(info.sheniu);
            txtCoin.text = GameCommon.ConvertLongNum2DisplayStr(info.chip);
            LoadVipSprite(info.vipLevel);
        }

        public void InitReconnectData(DefendingAnchor info)
        {
            userId = info.userId;
            userName.text = info.name;
            userIcon.ImgUrl = info.avatar;
            txtSocial.text = GameCommon.ConvertLongNum2DisplayStr(info.sheniu);
            txtCoin.text = GameCommon.ConvertLongNum2DisplayStr(info.chip);
            LoadVipSprite(info.vipLevel);
        }

        /// <summary>
        /// Hides or shows the whole row; the search list uses this to hide surplus rows.
        /// </summary>
        public void SetUserSelfVisible(bool bol)
        {
            gameObject.SetActiveEx(bol);
        }

        /// <summary>
        /// Toggles only headBox and leaves the row object itself active, so an empty selected slot
        /// keeps its place among its siblings.
        /// </summary>
        public void SetUserNodeVisible(bool bol)
        {
            userNode.gameObject.SetActiveEx(bol);
        }

        public void SetUserSelectVisible(bool bol)
        {
            selectBtn.gameObject.SetActiveEx(bol);
        }

        /// <summary>
        /// The path is built from the level, for example level 3 gives
        /// "UI/Atlas/privilege/vip_3.png". The load is asynchronous, so the callback checks
        /// vipLevel, which is null once the view is destroyed. A loaded object that is not a Sprite
        /// casts to null and clears the image.
        /// </summary>
        public void LoadVipSprite(int level)
        {
            var path = string.Format("UI/Atlas/privilege/vip_{0}.png", level);
            MonoSingleton<DDZ.ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate (UnityEngine.Object obj)
            {
                if (vipLevel != null)
                    vipLevel.sprite = obj as Sprite;
            }, true);
        }

        public void SetUserDeletVisible(bool bol)
        {
            deletBtn.gameObject.SetActiveEx(bol);
        }

        #region 点击事件
        /// <summary>
        /// In seven-star mode the manager's current group index goes with the id; otherwise group 0
        /// is sent.
        /// </summary>
        public void OnclickSelect()
        {
            if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
                Singleton<DefendingAnchorMgr>.Instance.SendSelectDefender(userId, Singleton<DefendingAnchorMgr>.Instance.GetGroupIndex());
            else
                Singleton<DefendingAnchorMgr>.Instance.SendSelectDefender(userId, 0);
        }

        /// <summary>
        /// Unselect always sends group 0, whichever mode is active.
        /// </summary>
        public void OnClickDelet()
        {
            Singleton<DefendingAnchorMgr>.Instance.SendUnselectDefender(userId, 0);
        }
        #endregion
    }

}
