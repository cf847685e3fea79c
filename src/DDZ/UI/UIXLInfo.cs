/*
 * Rules window for the XL play mode, showing a native-size image loaded from a URL. The URL is
 * chosen by a priority chain over the current play mode. topTip is shown only in the treasure-hunt
 * (duobao) mode and topTip3D is always hidden. Closing the window sends OPEN_APPDOWNLOADTIP.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class UIXLInfo : UIAniBaseView
    {
        #region UI 组件

        private UISoundButton btnClose;

        private GameObject topTip;
        private GameObject topTip3D;

        private Image localImage;
        private URLRawImage urlImage;
        
        #endregion 

        public override void initView()
        {
            btnClose = transform.Find("ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close").GetComponent<UISoundButton>();
            topTip = transform.Find("ContentRoot/bgWindow/UIWindowBigBg/bg/topTip").gameObject;
            topTip3D = transform.Find("ContentRoot/bgWindow/UIWindowBigBg/bg/topTip3D").gameObject;

            localImage = transform.Find("ContentRoot/bgWindow/Scroll View/Viewport/Content/localImage").GetComponent<Image>();
            urlImage = transform.Find("ContentRoot/bgWindow/Scroll View/Viewport/Content/urlImage").GetComponent<URLRawImage>();


            GameObjectEx.SetActiveEx(topTip3D, false);
            GameObjectEx.SetActiveEx(topTip, MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode); // 显示夺宝新手引导
            // Starts from the default URL, which is kept only when none of the mode checks below
            // match.
            string url = MonoSingleton<XLPlayRuleMgr>.Instance.xlUrl;

            // Priority is duobao, then mirror, then hundred-flowers, each tested against the
            // current room id. In a duobao game the mirror and hundred-flowers checks are never
            // reached; hundred-flowers uses bhMirrorUrl.
            if (MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode)
            {
                url = MonoSingleton<XLPlayRuleMgr>.Instance.xlDuobaoUrl;
            }
            else if (MonoSingleton<RoomMgr>.Instance.isMirrorPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                url = MonoSingleton<XLPlayRuleMgr>.Instance.xlMirrorUrl;
            }
            else if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                url = MonoSingleton<XLPlayRuleMgr>.Instance.bhMirrorUrl;
            }

            // The size type is set before ImgUrl, so it is already in place when the image URL is
            // assigned.
            urlImage.imgSizeType = ImageSizeType.NativeSize;
            urlImage.ImgUrl = url;
            GameObjectEx.SetActiveEx(urlImage.gameObject, true);

            // UISoundButton takes the click sound name along with the handler, so no separate
            // PlayVoice call is needed here.
            btnClose.AddListener(OnBtnClose, "btn_click_negative");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Closes the window, then asks for the app-download tip through the game event center.
        /// </summary>
        private void OnBtnClose()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXLInfo>();
            EventCenter.Instance.SendEvent(EGameEvent.OPEN_APPDOWNLOADTIP);
        }
    }
}
