/*
 * Version information window. It shows the installed version next to the latest configured
 * version, and shows the update button only when BuildUtils reports a newer version. Closing waits
 * on the close sound's callback, and the update button opens the download URL and records an
 * analytics event.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVersionTipView : UIBaseView
    {
        public Text TitleTxt;
        public Text DescTxt;
        public Text VersionDescTxt;
        public Button CloseBtn;
        public Button UpdateBtn;
        public GameObject LatestVersionObj;

        public override void initView()
        {
            base.initView();

            TitleTxt =  transform.Find("ContentRoot/Content/Title").gameObject.GetComponent<Text>();
            DescTxt = transform.Find("ContentRoot/Content/DescScroll/Viewport/Desc").gameObject.GetComponent<Text>();
            VersionDescTxt = transform.Find("ContentRoot/Content/VersionDesc").gameObject.GetComponent<Text>();
            CloseBtn = transform.Find("ContentRoot/background/CloseBtn").gameObject.GetComponent<Button>();
            UpdateBtn = transform.Find("ContentRoot/Content/VersionGuide/ToUpdateBtn").gameObject.GetComponent<Button>();
            LatestVersionObj = transform.Find("ContentRoot/Content/VersionGuide/LatestVersion").gameObject;
            
            TitleTxt.text = VerDataConfig.Title;
            DescTxt.text = VerDataConfig.Desc;
            // Starting text; the else branch rewrites it, and both branches then get the version
            // code appended.
            VersionDescTxt.text = "版本: " + Application.version + "    最新版本:  " + VerDataConfig.AppVersion;

            // 检查是新版本
            if (BuildUtils.CheckIsNewVersionFull(Application.version, VerDataConfig.AppVersion))
            {
                UpdateBtn.gameObject.SetActive(true);
                LatestVersionObj.SetActive(false);
            }
            else
            {
                UpdateBtn.gameObject.SetActive(false);
                LatestVersionObj.SetActive(true);
                // When no newer version exists, the "latest" field repeats the installed version
                // rather than the configured one.
                VersionDescTxt.text = "版本: " + Application.version + "    最新版本:  " + Application.version;
            }

            // 版本号
            string versionCodeStr = AppInfoManager.GetVersionIntStr();
            // The numeric version code is appended in a smaller font through a rich-text size tag,
            // after whichever branch ran.
            VersionDescTxt.text = VersionDescTxt.text + "<size=18> (" + versionCodeStr + ")</size>";

            CloseBtn.onClick.AddListener(closeView);
            UpdateBtn.onClick.AddListener(SU);
        }

        void closeView()
        {
            // The window is closed from the sound's callback. CLOSE_UPGRADEUI is sent without
            // waiting for that callback.
            SoundMgr.Instance.PlayVoiceWithCallback("effect_btn_close", delegate ()
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIVersionTipView>();
            });

            EventCenter.Instance.SendEvent(EGameUI.CLOSE_UPGRADEUI);
        }

        /// <summary>
        /// Same download handler as the forced-update window, plus a tracking event naming this tip
        /// view.
        /// </summary>
        void SU()
        {
            GamePlugin.NativeInterface.Instance.OpenUrl(VerDataConfig.APP_DOWNLOAD_URL);
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickVersionUpdateNormalTipView");
        }
    }
}
