/*
 * Shows an outside image for the offer and sends a tap on it into the turntable flow. Awake binds
 * the image and two buttons from UIRuntimeComponents in order and points both the background
 * button and the go button at one handler. That handler sets the entry type to TURNTABLE, sends
 * the info request, closes the bulletin activity window and logs an analytics event.
 * SetView(object) sets the image URL from an ActivityCarnivalResult.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening.Plugins;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.Rendering;

namespace DDZ.UI
{
    /// <summary>
    /// 双旦特惠的外部图片
    /// </summary>
    public class DualDanActivity : DDZMonoBehaviour
    {
        private URLRawImage rawImage;
        private Button btnBg;
        private UISoundButton btnGo;

        private bool canJump = false;

        public void InitUi()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            // The three reads after Reset follow the component's stored order, so image,
            // background button and go button must stay in this sequence.
            rawImage = components.CurrentObject() as URLRawImage;
            btnBg = components.CurrentObject() as Button;
            btnGo = components.CurrentObject() as UISoundButton;
        }

        protected void Awake()
        {
            InitUi();

            btnBg.onClick.AddListener(OnbtnGoClicked);
            btnGo.AddListener(OnbtnGoClicked);
        }

        protected void OnDestroy()
        {

        }

        public void InitView()
        {

        }

        public void SetView(object msg)
        {
            ActivityCarnivalResult result = msg as ActivityCarnivalResult;

            rawImage.ImgUrl = result.result.pic;


        }
        private void OnbtnGoClicked()
        {
            Singleton<DualDanMainMgr>.Instance.entryType = DualDanEntryType.TURNTABLE;
            Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
            Singleton<UIBulletinActivityMgr>.Instance.CloseWindow();
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "new_year_enter", "card1", "activity_main");
        }
    }
}
