/*
 * Fills one reward item prefab instance from a UserBackRewardInfo, showing its picture and a count
 * label.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIUserBackReward : MonoBehaviour
    {
        private URLRawImage img;
        private Text desc;
        private Button selfBtn;

        /// <summary>
        /// Expects child objects named RawImage and Text and a Button on this object; the picture
        /// prefers pic_yuan over pic, and the count is shown as x followed by the shortened number.
        /// </summary>
        public void Init(UserBackRewardInfo reward, Color? color = null)
        {
            img = transform.Find("RawImage").GetComponent<URLRawImage>();
            desc = transform.Find("Text").GetComponent<Text>();
            selfBtn = GetComponent<Button>();
            selfBtn.onClick.AddListener(()=>{ OnClickBtn(reward);});

            img.ImgUrl = string.IsNullOrEmpty(reward.pic_yuan) ? reward.pic : reward.pic_yuan;
            desc.text = $"x{GameCommon.ConvertLongNum2DisplayStr(reward.count)}";

            if(color != null)
            {
                desc.color = color.Value;
            }
        }

        private void OnClickBtn(UserBackRewardInfo reward)
        {
        }
    }
}
