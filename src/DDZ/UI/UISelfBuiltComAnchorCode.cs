/*
 * Reads the anchor code typed by the player and, if it is a six-digit number, sends it through
 * AnchorCompetitionMgr with the value 2; otherwise it shows a tip.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComAnchorCode : UIAniBaseView
    {
        Text inputText;
        public override void initView()
        {

            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/node/btn_join"), JoinBtnFunc);
            transform.Find("ContentRoot/UIWindowBigBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
            inputText = transform.Find("ContentRoot/node/InputField/TextInput").GetComponent<Text>();
        }
        void JoinBtnFunc(Button btn)
        {
            // Empty or non-numeric input makes TryParse leave code at 0, which then fails the
            // range check below.
            int.TryParse(inputText.text, out int code);
            QDebug.Log("=======code==="+ code);
            // Only 100000–999999 pass, so an entry with a leading zero such as 012345, parsed as
            // 12345, is rejected.
            if (code < 100000 || code > 999999)
            {
                GameCommon.ShowTips("请输入正确主播口令！");
                return;
            }

            Singleton<AnchorCompetitionMgr>.Instance.SendReqSendPassWord(code, 2);
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZUIMgr.Instance.CloseWindow<UISelfBuiltComAnchorCode>();
        }
    }
}
