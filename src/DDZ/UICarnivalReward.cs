/*
 * Fills one reward icon with its image and a formatted count, and opens a reward-detail popup at
 * the icon's position when it is clicked. The pic_yuan image is preferred whenever it is present,
 * both for the icon and for the popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UICarnivalReward : MonoBehaviour
    {
        DDZ.UI.URLRawImage img;
        Text desc;
        Button selfBtn;

        /// <summary>
        /// The optional color overrides the count text color only when one is passed; otherwise the
        /// prefab's color stays.
        /// </summary>
        public void Init(CarnivalReward reward, Color? color = null)
        {
            img = transform.Find("RawImage").GetComponent<DDZ.UI.URLRawImage>();
            desc = transform.Find("Text").GetComponent<Text>();
            selfBtn = GetComponent<Button>();
            selfBtn.onClick.AddListener(() =>
            {
                OnClickBtn(reward);
            });
            img.ImgUrl = string.IsNullOrEmpty(reward.pic_yuan) ? reward.pic : reward.pic_yuan;
            // The count is formatted by GameCommon and prefixed with "x".
            desc.text = "x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
            if (color != null)
            {
                desc.color = color.Value;
            }
        }

        private void OnClickBtn(CarnivalReward reward)
        {
            // The same image choice as in Init, so the popup shows the same picture as the icon.
            if (string.IsNullOrEmpty(reward.pic_yuan))
            {
                MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(reward.itemId,reward.pic,reward.desc, reward.tip, reward.count, transform.position);
            }
            else
            {
                MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(reward.itemId, reward.pic_yuan, reward.desc, reward.tip,
                    reward.count, transform.position);
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }
    }
}
