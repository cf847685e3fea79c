/*
 * Drives a reward panel that shows a reward text and one of three mutually exclusive claim
 * indicators: a claim button, a disabled image and a claimed image. UpdateData picks the indicator
 * from the response state, while the claim event switches straight to the claimed indicator, so
 * whichever of the two runs last decides what is shown.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class FunsWelfareComponent : MonoBehaviour
    {
        private URLRawImage _backGround;
        private Text _contentText;
        private Text _defaultText;
        private Text number;
        private Button receieveBtn;
        private Image disReceieve;
        private Image receieved;

        private void Awake()
        {
            _backGround = transform.Find("ContentRoot/BackGround/img_bg").GetComponent<URLRawImage>();
            _contentText = transform.Find("ContentRoot/Text/Text1").GetComponent<Text>();
            number = transform.Find("ContentRoot/number").GetComponent<Text>();
            receieveBtn = transform.Find("ContentRoot/ReceieveBtn").GetComponent<Button>();
            disReceieve = transform.Find("ContentRoot/DisReceieve").GetComponent<Image>();
            receieved = transform.Find("ContentRoot/Receieved").GetComponent<Image>();
            // Registered in Awake and unregistered in OnDestroy, so the claim
            // event updates this panel even while it is hidden.
            EventCenter.Instance.Register(EventID.ACTIVITY_FUNSWELFARE_RECEIEVE, OnFunsWelfareReward);
        }

        public void UpdateData(ActivityFunsWelfareInfoResult resp)
        {
            number.text = resp.rewardText;
            // State 0 shows only the disabled image, 1 only the claim button and 2 only the
            // claimed image; any other value leaves the three objects as they were, while the
            // reward text is still updated.
            if (resp.state == 0)
            {
                receieveBtn.gameObject.SetActive(false);
                disReceieve.gameObject.SetActive(true);
                receieved.gameObject.SetActive(false);
            }
            else if (resp.state == 1)
            {
                receieveBtn.gameObject.SetActive(true);
                disReceieve.gameObject.SetActive(false);
                receieved.gameObject.SetActive(false);
            }
            else if (resp.state == 2)
            {
                receieveBtn.gameObject.SetActive(false);
                disReceieve.gameObject.SetActive(false);
                receieved.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same result as state 2 in UpdateData; a later UpdateData with state 0 or 1 brings the
        /// button or the disabled image back.
        /// </summary>
        private void OnFunsWelfareReward()
        {
            receieveBtn.gameObject.SetActive(false);
            disReceieve.gameObject.SetActive(false);
            receieved.gameObject.SetActive(true);
        }

        private void OnDisable()
        {
        }

        private void OnDestroy()
        {
            EventCenter.Instance.Unregister(EventID.ACTIVITY_FUNSWELFARE_RECEIEVE, OnFunsWelfareReward);
        }
    }
}
