/*
 * Shows the first queued push picture from PushWindowMgr.popwndonepicList. On close it removes
 * that entry and raises UI_PUSH_WINDOW_CLOSED so other code can react.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIPushonepicView : UIAniBaseView
    {
        private const string Btn_x_path = "ContentRoot/btn_x";
        private const string Pic_path = "ContentRoot/pic";
        Button btn_x;
        URLRawImage pic;

        public override void initView()
        {
            base.initView();
            btn_x = transform.Find(Btn_x_path).GetComponent<Button>();
            pic = transform.Find(Pic_path).GetComponent<URLRawImage>();

            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() => {
                DDZUIMgr.Instance.CloseWindow<UIPushonepicView>();
                // Removes the entry shown at index 0, so the next time this window opens it
                // displays the following queued picture.
                Singleton<PushWindowMgr>.Instance.popwndonepicList.RemoveAt(0);
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            });
            // Expects at least one queued entry, since index 0 is read directly.
            SetData(Singleton<PushWindowMgr>.Instance.popwndonepicList[0].publicizePic);
        }

        void SetData(string path)
        {
            // A null or empty path leaves the image unchanged.
            if (path == null || path == "") { return; }
            pic.ImgUrl = path;
            pic.imgSizeType = ImageSizeType.NativeSize;
        }
    }
}
