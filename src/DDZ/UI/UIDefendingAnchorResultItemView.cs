/*
 * Fills one row of the result list. InitView caches the row's child nodes and shows the row, so it
 * must run before InitData. InitData then writes one player's name, avatar, chips and count. It
 * shows either the success or the fail block, depending on whether the row's type matches the
 * winning side.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 结算结果里的item
    /// </summary>
    public class UIDefendingAnchorResultItemView : MonoBehaviour
    {
        Transform userFailNode;
        Transform userSuccessNode;

        Transform userSelfBg;//自己的底背景
        Text userName;
        URLRawImage userIcon;
        Text txtDefendCoundW;
        Text txtDefendCoundF;
        Text txtWinChip;
        public void InitView()
        {
            userFailNode = this.transform.Find("fail");
            userSuccessNode = this.transform.Find("success");
            userSelfBg = this.transform.Find("headBgSlef");
            userName = this.transform.Find("userName").GetComponent<Text>();
            userIcon = this.transform.Find("userIcon").GetComponent<URLRawImage>();
            txtDefendCoundW = this.transform.Find("success/defendCound").GetComponent<Text>();
            txtDefendCoundF = this.transform.Find("fail/defendCound").GetComponent<Text>();
            txtWinChip = this.transform.Find("success/coinCount").GetComponent<Text>();
            gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// A type equal to winState shows the success block, and any other type shows the fail
        /// block. The highlight background appears only on the row whose userId equals the local
        /// user's.
        /// </summary>
        public void InitData(DefendingAnchor info,int type,int winState)
        {
            userSelfBg.gameObject.SetActiveEx(info.userId == UserData.Instance.userId);
            userName.text = info.name;
            userIcon.ImgUrl = info.avatar;
            userFailNode.gameObject.SetActiveEx( type != winState);
            userSuccessNode.gameObject.SetActiveEx(type == winState);
            // Chips are written even when the success block that holds them is hidden.
            txtWinChip.text = GameCommon.ConvertLongNum2DisplayStr(info.winChip);
            // Type 1 shows the number of rounds taken part in (maxRound); any other type shows the
            // number of challenges (attackCount). Both blocks get the same text, so whichever
            // block is visible shows the count.
            txtDefendCoundF.text = type == 1 ? string.Format("参与<color=#DB933E>{0}</color>轮", info.maxRound) : string.Format("挑战{0}次", info.attackCount);
            txtDefendCoundW.text = type == 1 ? string.Format("参与<color=#DB933E>{0}</color>轮", info.maxRound) : string.Format("挑战{0}次", info.attackCount);
        }
    }
}
