/*
 * Exit-retention popup with four actions: close, return to loading through LORSANEXManager, the
 * Buyu button and quick start. Opening, closing and each action send a named GAManager track
 * event. On every enable, the badges on the right button are reset so that only image_renwu is
 * visible.
 */
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIExitView : UIAniBaseView
    {
        /// <summary>
        /// Hierarchy paths looked up in initView; each must exist in the prefab, or Find returns
        /// null and the lookup throws.
        /// </summary>
        private const string Btn_close_path = "ContentRoot/Buttons/btn_x";
        private const string Btn_returnloading_path = "ContentRoot/Buttons/btn_xxyx";
        private const string Btn_left_path = "ContentRoot/Buttons/btn_left";
        private const string Btn_right_path = "ContentRoot/Buttons/btn_right";
        private const string Mask_path = "BgRoot/mask";
        private const string Image_hongbao_path = "ContentRoot/Buttons/btn_right/Image_hongbao";
        private const string Image_renwu_path = "ContentRoot/Buttons/btn_right/Image_renwu";
        private const string Image_bisai_path = "ContentRoot/Buttons/btn_right/Image_bisai";
        private Button btn_x;
        private Button btn_xxyx;
        private Button btn_left;
        private Button btn_right;
        private GameObject mask;
        private GameObject image_hongbao;
        private GameObject image_renwu;
        private GameObject image_bisai;
        private int state;

        public override void initView()
        {
            // Calls the base setup before resolving its own children.
            base.initView();

            btn_x = this.transform.Find(Btn_close_path).GetComponent<Button>();
            btn_xxyx = this.transform.Find(Btn_returnloading_path).GetComponent<Button>();
            btn_left = this.transform.Find(Btn_left_path).GetComponent<Button>();
            btn_right = this.transform.Find(Btn_right_path).GetComponent<Button>();
            mask = this.transform.Find(Mask_path).gameObject;
            image_hongbao = this.transform.Find(Image_hongbao_path).gameObject;
            image_renwu = this.transform.Find(Image_renwu_path).gameObject;
            image_bisai = this.transform.Find(Image_bisai_path).gameObject;

            mask.GetComponent<Button>().onClick.AddListener(closeView);
            btn_x.onClick.AddListener(closeView);
            btn_xxyx.onClick.AddListener(returnloading);
            btn_left.onClick.AddListener(BuyuBtnFunc);
            btn_right.onClick.AddListener(QuickStartBtnFunc);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Fixed on every opening, whatever state the badges were left in before.
            image_hongbao.gameObject.SetActive(false);
            image_renwu.gameObject.SetActive(true);
            image_bisai.gameObject.SetActive(false);

            MonoSingleton<GAManager>.Instance.track("OpenRetentionWindow");
        }

        /// <summary>
        /// The close event is tracked whenever the view is disabled, whichever button closed it.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();

            MonoSingleton<GAManager>.Instance.track("CloseRetentionWindow");
        }

        private void closeView()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExitView>();
        }

        /// <summary>
        /// Tracks the click, then calls LoginOutFun with the source tag "returnloading" and true;
        /// this method doesn't close the popup itself.
        /// </summary>
        private void returnloading()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<GAManager>.Instance.track("ClickRestInRetention");
            MonoSingleton<LORSANEXManager>.Instance.LoginOutFun("returnloading", true);
        }
        /// <summary>
        /// 捕鱼按钮功能
        /// </summary>
        private void BuyuBtnFunc()
        {
            MonoSingleton<GAManager>.Instance.track("ClickFishInRetention");
            // Passes "exit_window" as the entry source and false for both flags.
            MonoSingleton<ScenesMgr>.Instance.EnterBuyu("exit_window", false, false);
        }

        /// <summary>
        /// 快速开始按钮功能
        /// </summary>
        private void QuickStartBtnFunc()
        {
            // Only the tracked event depends on registration age: 7 days or fewer sends
            // ClickRedEnvelopeInRetention and 8 or more sends ClickDeskTaskInRetention. Both cases
            // then run the same quick start with an empty argument.
            if (MonoSingleton<LobbyMgr>.Instance.registerdays <= 7)
            {
                MonoSingleton<GAManager>.Instance.track("ClickRedEnvelopeInRetention");
            }
            else
            {
                MonoSingleton<GAManager>.Instance.track("ClickDeskTaskInRetention");
            }
            QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
        }
    }
}
