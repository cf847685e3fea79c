/*
 * Forced-update window. On init it caches its title, description and two buttons, and fills the
 * text from VerDataConfig. It wires both the close button and the update button to the same
 * handler, so neither button closes the window; each one opens the app download URL.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVersionMustUpdateView : UIBaseView
    {
        public Text TitleTxt;
        public Text DescTxt;
        public Button CloseBtn;
        public Button UpdateBtn;

        public override void initView()
        {
            base.initView();

            TitleTxt =  transform.Find("ContentRoot/Content/Title").gameObject.GetComponent<Text>();
            DescTxt = transform.Find("ContentRoot/Content/DescScroll/Viewport/Desc").gameObject.GetComponent<Text>();
            CloseBtn  = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").gameObject.GetComponent<Button>();
            UpdateBtn = transform.Find("ContentRoot/Content/ToUpdateBtn").gameObject.GetComponent<Button>();
            
            TitleTxt.text = VerDataConfig.Title;
            DescTxt.text = VerDataConfig.Desc;


            CloseBtn.onClick.AddListener(SU);
            UpdateBtn.onClick.AddListener(SU);
        }

        /// <summary>
        /// Opens the download URL first, then plays the positive click sound.
        /// </summary>
        void SU()
        {
            GamePlugin.NativeInterface.Instance.OpenUrl(VerDataConfig.APP_DOWNLOAD_URL);
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }
    }
}
