/*
 * Fills a CDK activity panel from an ActivityCDKResp, setting the background image URL, the body
 * text and the input field's placeholder text, with all three references resolved once in Awake.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class CDKComponent : MonoBehaviour
    {
        private URLRawImage _backGround;
        private Text _contentText;
        private Text _defaultText;

        private void Awake()
        {
            _backGround = transform.Find("ContentRoot/BackGround/img_bg").GetComponent<URLRawImage>();
            _contentText = transform.Find("ContentRoot/Text/Text1").GetComponent<Text>();
            _defaultText = transform.Find("ContentRoot/InputContentTxt/Placeholder").GetComponent<Text>();
        }

        public void UpdateData(ActivityCDKResp resp)
        {
            // Calls made while this object is inactive are dropped and are not replayed when it
            // becomes active.
            if (!gameObject.activeSelf)
                return;

            if (resp != null)
            {
                _backGround.ImgUrl = resp.pic;
                _contentText.text = resp.text;
                _defaultText.text = resp.inputText;
            }
        }

        private void OnDisable()
        {
        }
    }
}
