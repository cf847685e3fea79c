/*
 * Paged guide window that writes 1 to the PlayerPrefs key longWangDouGuideUI once the user reaches
 * the last page or presses the end button.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableLongWangDouGuideView : UIBaseGuide
    {
        private bool GetEnd = false;
        protected override void CloseClickEvent(Button btn = null)
        {
            // If the window closes before the last page has been shown, nothing is written and the
            // flag stays unset.
            if (GetEnd)
            {
                PlayerPrefs.SetInt("longWangDouGuideUI", 1);
            }

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableLongWangDouGuideView>();
        }

        protected override void DownBtnFunc()
        {
            // ToNext comes from SetSelectedShow; when it is false, this press is on the end
            // button, which saves the flag and closes.
            if (ToNext)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SetCurrSelectItemPos(NowPage + 1);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                GetEnd = true;
                PlayerPrefs.SetInt("longWangDouGuideUI", 1);
                CloseClickEvent();
            }
        }

        protected override void SetSelectedShow(int pageIndex)
        {
            // The last page is childCount - 1: with three pages, indexes 0 and 1 show the next
            // button and 2 shows the end button. The buttons are toggled by scale, not by
            // activation.
            if (pageIndex != content.childCount - 1)
            {
                btn_down_next.localScale = Vector3.one;
                btn_down_end.localScale = Vector3.zero;
                ToNext = true;
            }
            else
            {
                btn_down_next.localScale = Vector3.zero;
                btn_down_end.localScale = Vector3.one;
                GetEnd = true;
                ToNext = false;
            }

            PageDownPointSelect(pageIndex);
            NowPage = pageIndex;
        }
    }
}
