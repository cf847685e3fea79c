/*
 * A top tab of the video collection. initView binds the button and the selected overlay, and
 * InitData writes the tab title into both the unselected and the selected text and starts
 * unselected. A click sends the tab index on the VIDEOCOLLECTION_UP_TAB event, which the
 * collection view handles to switch tabs.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVideoCollectionUpCell : MonoBehaviour
    {
        private Button clickBtn;
        private Text unSelectName;
        private Text selectName;
        private Transform selectNode;

        private int _index;
        public void initView()
        {
            clickBtn = this.gameObject.GetComponent<Button>();
            unSelectName = transform.Find("unselected/Text").gameObject.GetComponent<Text>();
            selectName = transform.Find("selected/Text").gameObject.GetComponent<Text>();
            selectNode = transform.Find("selected");


            GameCommon.RegisterButtonClickEvent(clickBtn, OnClickUp);

            this.gameObject.SetActive(true);
        }

        public void InitData(int index, VideoDataList info)
        {
            _index = index;
            this.unSelectName.text = info.title;
            this.selectName.text = info.title;

            // Selection is decided by the owner through SetSelect after all tabs are built.
            this.selectNode.gameObject.SetActive(false);
        }

        public void SetSelect(bool isbool)
        {
            this.selectNode.gameObject.SetActive(isbool);
        }

        public void OnClickUp()
        {
            EventCenter.Instance.SendEvent(EVENT_TYPE.VIDEOCOLLECTION_UP_TAB, _index);
        }

        protected void OnEnable()
        {

        }

        protected void OnDisable()
        {

        }

        void Update()
        {

        }
    }
}
