/*
 * Drives one exchange row: the cost item with owned and required counts, the reward item, the
 * daily exchange count, and which of btn_dh, btn_qhq and btn_ydh is visible. Awake finds children
 * by name and wires btn_dh, btn_qhq and both item-tip buttons; btn_ydh gets no listener.
 * UpdateData picks the row state from an ExchangeListItem. clickDHHandler asks
 * UIBulletinActivityMgr to exchange by the row's id, and clickQHQHandler raises a UI_ACTID_UPDATE
 * event carrying activity_baoxiang. Only the first cost entry is ever read.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class DuihuanItemComment : MonoBehaviour
    {
        private ExchangeListItem _data;
        private URLRawImage baseitemUrlImg;
        private Text duihuannumtxt;
        private Button duihuanitem;
        private URLRawImage duihuanitemUrlImg;
        private Text rewardnametxt;
        private Button rewarditem;
        private Text dhcstxt;
        private Button btn_dh;
        private Button btn_qhq;
        private Button btn_ydh;

        private void Awake()
        {
            baseitemUrlImg = transform.Find("duihuanitem/itemraw").gameObject.GetComponent<URLRawImage>();
            duihuannumtxt = transform.Find("duihuannumtxt").gameObject.GetComponent<Text>();
            duihuanitem = transform.Find("duihuanitem").gameObject.GetComponent<Button>();

            duihuanitemUrlImg = transform.Find("rewarditem/itemraw").gameObject.GetComponent<URLRawImage>();
            rewardnametxt = transform.Find("rewardnametxt").gameObject.GetComponent<Text>();
            rewarditem = transform.Find("rewarditem").gameObject.GetComponent<Button>();

            dhcstxt = transform.Find("dhcstxt").gameObject.GetComponent<Text>();
            btn_dh = transform.Find("btn_dh").gameObject.GetComponent<Button>();
            btn_qhq = transform.Find("btn_qhq").gameObject.GetComponent<Button>();
            btn_ydh = transform.Find("btn_ydh").gameObject.GetComponent<Button>();

            btn_dh.onClick.AddListener(clickDHHandler);
            btn_qhq.onClick.AddListener(clickQHQHandler);

            duihuanitem.onClick.AddListener(DuihuanitemClick);
            rewarditem.onClick.AddListener(RewarditemClick);
        }
        private void DuihuanitemClick()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // The tip is filled in the window's callback, placed at the cost item's position and
            // showing the first cost's description.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ItemTipsView>((view) =>
            {
                (view as ItemTipsView).Updateinfo(duihuanitem.transform.position, _data.cost[0].desc);
            });

        }
        private void RewarditemClick()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ItemTipsView>((view) =>
            {
                (view as ItemTipsView).Updateinfo(rewarditem.transform.position, _data.reward.desc);
            });

        }

        public void UpdateData(ExchangeListItem data)
        {
            _data = data;
            // A null entry or null cost list hides the whole row and skips the rest of the update.
            if (_data == null || data.cost == null)
            {
                gameObject.SetActive(false);
                return;
            }
            int userCount = data.cost[0].userCount;
            // With enough owned, the count shows green and btn_dh is visible; otherwise it shows
            // red with btn_qhq. For example, owned 3 of 5 gives <color=#FF5E4E>3</color>/5 and
            // shows btn_qhq.
            if (userCount >= data.cost[0].count)
            {
                duihuannumtxt.text = "<color=#559E2E>" + userCount.ToString() + "</color>/" + data.cost[0].count.ToString();
                btn_dh.gameObject.SetActive(true);
                btn_qhq.gameObject.SetActive(false);
                btn_ydh.gameObject.SetActive(false);
            }
            else
            {
                duihuannumtxt.text = "<color=#FF5E4E>" + userCount.ToString() + "</color>/" + data.cost[0].count.ToString();

                btn_dh.gameObject.SetActive(false);
                btn_qhq.gameObject.SetActive(true);
                btn_ydh.gameObject.SetActive(false);
            }

            baseitemUrlImg.ImgUrl = data.cost[0].picUrl;
            rewardnametxt.text = data.reward.name;
            duihuanitemUrlImg.ImgUrl = data.reward.picUrl;
            // This userCount is the entry's own daily exchange count, separate from
            // cost[0].userCount, which is the owned item count.
            dhcstxt.text = "今日兑换次数" + data.userCount.ToString() + "/" + data.countLimit.ToString();

            // Reaching the daily limit overrides the choice above and leaves only btn_ydh visible:
            // 2 of 2 exchanges does this even when enough items are owned.
            if (data.userCount >= data.countLimit)
            {
                btn_dh.gameObject.SetActive(false);
                btn_qhq.gameObject.SetActive(false);
                btn_ydh.gameObject.SetActive(true);
            }

        }

        private void clickDHHandler()
        {
            Singleton<UIBulletinActivityMgr>.Instance.ExchengItem(_data.id);
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        private void clickQHQHandler()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTID_UPDATE, "activity_baoxiang");
        }
    }
}
