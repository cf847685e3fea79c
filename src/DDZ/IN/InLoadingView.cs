/*
 * Holds the loading screen's UI references, which the launcher drives for progress and notices.
 * Awake fills three login tip lines from InPackageConst, and Start spins the loading image and
 * shows the app version.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Bridge;

namespace DDZ.IN
{
    public class InLoadingView : MonoBehaviour
    {
        public Text _curInfoText;
        public Slider _curSlider;
        public Image _loadingImage;

        public GameObject _noticeNode;
        public Button _trueButton;
        public Button _closeButton;
        public Text _noticeInfo;
        public Text _versionInfo;

        private void Awake()
        {
            transform.Find("LoginTips/lineBg/txt_line2").GetComponent<Text>().text = InPackageConst.Txt_line2;
            transform.Find("LoginTips/lineBg/txt_line1").GetComponent<Text>().text = InPackageConst.Txt_line1; ;
            transform.Find("LoginTips/lineBg/txt_line0").GetComponent<Text>().text = InPackageConst.Txt_line0;

        }

        private void Start()
        {
            // Rotates -360 degrees every 2 seconds, looping forever (-1 loops).
            _loadingImage.transform.DORotate(new Vector3(0, 0, -360), 2f, RotateMode.FastBeyond360).SetLoops(-1);
            _versionInfo.text = $"版本：{Application.version}";

        }

    }
}
