/*
 * One entry in the right-hand video list. initView binds the child texts, badges, cover image and
 * selected overlay, then activates the cell. InitData fills them from a VideoInfo and records the
 * cell's position. A click broadcasts that position on the VIDEOCOLLECTION_RIGHT_TAB event, which
 * the collection view handles to select the video.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVideoCollectionRightCell : MonoBehaviour
    {
        private Button clickBtn;
        private Text videoName;
        private Text playName;
        /// <summary>
        /// Hides the inherited Object.name; within this class, name refers to this Text.
        /// </summary>
        private Text name;
        private Text playTimes;
        private Transform selectNode;
        private URLRawImage _rawImage;

        private Image heatImg;
        private Image newImg;

        /// <summary>
        /// Position of the cell within the current tab's list, sent with the click event.
        /// </summary>
        private int _index;

        public void initView()
        {
            clickBtn = this.gameObject.GetComponent<Button>();
            videoName = transform.Find("unselected/videoText").gameObject.GetComponent<Text>();
            playName = transform.Find("unselected/playText").gameObject.GetComponent<Text>();
            name = transform.Find("unselected/nameText").gameObject.GetComponent<Text>();
            playTimes = transform.Find("unselected/playTimes").gameObject.GetComponent<Text>();
            heatImg = transform.Find("unselected/Image_heat").gameObject.GetComponent<Image>(); 
            newImg = transform.Find("unselected/Image_new").gameObject.GetComponent<Image>();
            _rawImage = transform.Find("unselected/videoFirstFrame").gameObject.GetComponent<URLRawImage>();

            selectNode = transform.Find("selected");

            GameCommon.RegisterButtonClickEvent(clickBtn, OnClickUp);

            this.gameObject.SetActive(true);
        }

        public void InitData(VideoInfo info, int index)
        {
            _index = index;
            this.videoName.text = info.name;
            this.playName.text = info.playName;
            this.name.text = info.anchorName;
            this.playTimes.text = info.playTimes;
            _rawImage.ImgUrl = info.videoPic;
            // Every fill starts unselected, and the owner calls SetSelect afterwards. A flag other
            // than "hot" or "new" hides both badges.
            this.selectNode.gameObject.SetActive(false);
            this.heatImg.gameObject.SetActive(info.flag == "hot");
            this.newImg.gameObject.SetActive(info.flag == "new");
        }

        public void SetSelect(bool isbool)
        {
            this.selectNode.gameObject.SetActive(isbool);
        }

        public void OnClickUp()
        {
            EventCenter.Instance.SendEvent(EVENT_TYPE.VIDEOCOLLECTION_RIGHT_TAB, _index);
        }

        void Update()
        {

        }
    }
}
