/*
 * A window that shows the image of EndGameMatchActMgr's current item and opens that item's live
 * link when the image is clicked. initView finds the children under ContentRoot, hooks up the
 * image button and the close button, then refreshes the image. Closing raises MatchActShowEnd
 * before closing the window through DDZUIMgr.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIEndGameMatchActView : UIBaseView
    {
        private URLRawImage _bgImage;
        private Button _btn;
        private Button _closeBtn;
        public override void initView()
        {
            base.initView();
            Transform curTrans = transform.Find("ContentRoot");
            _bgImage = curTrans.Find("bg").GetComponent<URLRawImage>();
            _btn = curTrans.Find("bg").GetComponent<Button>();
            _closeBtn = curTrans.Find("close").GetComponent<Button>();
            _btn.onClick.AddListener(OnClickBtn);
            _closeBtn.onClick.AddListener(()=> {
                EventCenter.Instance.SendEvent(GameEvent.MatchActShowEnd);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIEndGameMatchActView>();
            });
            RefreshUI();
        }

        private void RefreshUI()
        {
            PushWindowItem item = MonoSingleton<EndGameMatchActMgr>.Instance.EndGameItem;
            // With no current item, the image is left as it was.
            if (item != null)
            {
                _bgImage.ImgUrl = item.endgamePicUrl;
                // Resizes the image to its native size right after its URL is assigned.
                _bgImage.baseImg.SetNativeSize();
            }
        }

        private void OnClickBtn()
        {
            // The item is read again at click time, so a change in the manager after the window
            // opens changes which link is opened.
            if (MonoSingleton<EndGameMatchActMgr>.Instance.EndGameItem != null)
            {
                Application.OpenURL(MonoSingleton<EndGameMatchActMgr>.Instance.EndGameItem.endgameLiveLink);
            }
        }
    }
}
