/*
 * Fills one exchange entry of the match room from an HFInfo reward and wires its exchange button.
 * The first SetData call caches the child references through Init. It then writes the same picture
 * URL to both images, a fixed count of 1 and the title, and shows the object. A click with reward
 * id 0 shows a tip and stops. Any other id is stored in exchangeItemId and sent to BagMgr as an
 * item-expiry check request.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class MatchRoomExhangeItem : MonoBehaviour
    {
        public int exchangeItemId;

        HFInfo hfReward;
        private URLRawImage urlraw_pic;
        private URLRawImage urlraw_smallpic;
        private Text txt_count;
        private Text txt_name;
        private Button btn_exchange;

        private void Init()
        {
            urlraw_pic = transform.Find("pic").GetComponent<URLRawImage>();
            urlraw_smallpic = transform.Find("exchangeInfo/smallPic").GetComponent<URLRawImage>();
            txt_count = transform.Find("exchangeInfo/count").GetComponent<Text>();
            txt_name = transform.Find("name").GetComponent<Text>();
            btn_exchange = transform.Find("exchangeInfo").GetComponent<Button>();
        }

        public void SetData(HFInfo reward)
        {
            // urlraw_pic is null only before the first call, so the Transform.Find lookups run
            // once per instance even when the item is reused.
            if (urlraw_pic == null)
            {
                Init();
            }
            hfReward = reward;
            urlraw_pic.ImgUrl = reward.pic;
            urlraw_smallpic.ImgUrl = reward.pic;

            txt_count.text = "1";
            txt_name.text = reward.title;

            // SetData runs again on pooled items, so old listeners are cleared first; otherwise
            // one click would also run each earlier reward's handler.
            btn_exchange.onClick.RemoveAllListeners();
            btn_exchange.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                if (reward.id == 0)
                {
                    GameCommon.ShowTips("道具数量不足");
                    return;
                }               
                exchangeItemId = reward.id;
                MonoSingleton<BagMgr>.Instance.SendItemCheckItemExpiresReqMsg(reward.id);
                
            });
            gameObject.SetActive(true);
        }
    }
}
