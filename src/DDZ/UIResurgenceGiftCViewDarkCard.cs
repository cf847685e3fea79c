/*
 * Shows a revive gift window: initView sets up the close and diamond-store buttons, binds the buy
 * button through RefreshUI, shows the diamond balance and may fill a hanging tag panel from
 * UIBulletinActivityMgr's tomorrowGiftTip values. Subscriptions added in OnAddListener are removed
 * in OnRemoveListener, which also clears those tip values. Buy clicks pass through a half-second
 * debounce held in canClick. A pay-success event closes the window only while _curClick is not -1.
 * The close button also reports a charge result of 0 to the arena when the buy scene matches the
 * current room.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIResurgenceGiftCViewDarkCard : DDZ.UI.UIBaseView
    {
        /// <summary>
        /// Hanging tag panel, switched on only when tomorrowGiftTip_MaxChip is nonzero.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        private GameObject caishen_GameObject;
        private Image bg_Image;

        public DDZ.UI.MButton m_btn_diamond_MButton;
        public Text m_txtDiamond_Text;

        public override void initView()
        {
            base.initView();
            Transform m_instance = transform.Find("ContentRoot");

            m_instance.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);

            DDZ_zhaocaishu_libao_diaopai = m_instance.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;

            bg_Image = m_instance.Find("bg").GetComponent<Image>();
            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;
            m_btn_diamond_MButton = m_instance.Find("btn_diamond").GetComponent<DDZ.UI.MButton>();
            m_txtDiamond_Text = m_instance.Find("btn_diamond/_txtDiamond").GetComponent<Text>();

            RefreshUI();

            // A zero diamond amount hides the diamond slot and centres the coin at x 0. A nonzero
            // amount shows both, with the coin moved to x -46.
            if (DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                long maxChip = DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip;
                long maxDiamond = DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = maxChip.ConvertLongNum2DisplayStr();

                if (maxDiamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = maxDiamond.ConvertLongNum2DisplayStr();
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46, -16.4f);
                }

                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }

            m_btn_diamond_MButton.AddListener(_ => OnBtnBuyDiamond());
        }

        public override void OnAddListener()
        {
            base.OnAddListener();

            // Each Register here is matched by an Unregister in OnRemoveListener, which passes
            // equal delegates for the same methods.
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
            EventCenter.Instance.Register(1100, new EventCenter.EventNoneHandler(UpdateUserDataInfo));
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
            EventCenter.Instance.Unregister(1100, new EventCenter.EventNoneHandler(UpdateUserDataInfo));

            // Clears the tip amounts so the tag panel is skipped on the next open unless they are
            // set again.
            DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }
        private int _curClick = -1;
        /// <summary>
        /// 1 lets a buy click through and 0 blocks it. OnClickBuyBtn sets 0, and ResetState
        /// restores 1.
        /// </summary>
        private int canClick = 1;
        private void BuySuccess(string proId)
        {
            if (_curClick != -1)
            {
                CloseWindowBySuccess();
            }
        }

        /// <summary>
        /// Binds the buy button of the card at index 0 and refreshes the balance text.
        /// </summary>
        private void RefreshUI()
        {
            int index = 0;
            Transform nRectObject = transform.Find("ContentRoot");
            Transform giftNode = nRectObject.Find("right/gift_0");

            Text priceText = giftNode.Find($"buy_btn/price").GetComponent<Text>();
            Text priceDiamondText = giftNode.Find($"buy_btn/price_diamond").GetComponent<Text>();

            Text DiscountText = giftNode.Find("main/discount/Text").GetComponent<Text>();
            Text Value2Text = giftNode.Find("main/content/Text2").GetComponent<Text>();

            Transform btnBuyNode = giftNode.Find("buy_btn");
            Button btnBuy = btnBuyNode.GetComponent<Button>();

            GameObject img = nRectObject.transform.Find("right/gift_0/Image").gameObject;

            GameObject buy_btn_free = nRectObject.transform.Find("right/gift_0/buy_btn/free").gameObject;
            Text price_diamondFree = nRectObject.transform.Find("right/gift_0/buy_btn/free/price_diamondFree").GetComponent<Text>();
            GameObject buy_btn_reduce = nRectObject.transform.Find("right/gift_0/buy_btn/reduce").gameObject;
            Text price_diamondReduce = nRectObject.transform.Find("right/gift_0/buy_btn/reduce/price_diamondReduce").GetComponent<Text>();
            Text price_diamondFr = nRectObject.transform.Find("right/gift_0/buy_btn/reduce/price_diamondFree").GetComponent<Text>();
            Text text_times = nRectObject.transform.Find("right/gift_0/Image/TextTimes").GetComponent<Text>();
            // The lambda captures index, so every click passes 0.
            btnBuy.onClick.AddListener(() =>
            {
                OnClickBuyBtn(index);
            });
            UpdateUserDataInfo();
        }

        /// <summary>
        /// Returns newProducts[index] only when the bundle exists and holds exactly one product;
        /// any other case returns null.
        /// </summary>
        private DDZ.Table.ResurgenceGiftProduct GetOneGiftData(int index)
        {
            DDZ.Table.ResurgenceGiftData gData = null;
            gData = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle;
            if (gData != null && gData.newProducts != null && gData.newProducts.Count == 1)
            {
                return gData.newProducts[index];
            }
            return null;
        }

        /// <summary>
        /// Debounce: the first click sets canClick to 0 and schedules ResetState 0.5 s later.
        /// Clicks at 0.0 s and 0.3 s give one pass; a click at 0.6 s passes again.
        /// </summary>
        private void OnClickBuyBtn(int index)
        {
            if (canClick == 0)
            {
                return;
            }
            canClick = 0;
            // Invoke finds the method by its string name, so renaming ResetState without changing
            // this string stops canClick from being reset.
            Invoke("ResetState", 0.5f);
        }
        private void ResetState()
        {
            canClick = 1;
        }

        /// <summary>
        /// Closes this window after a purchase, then lets QuickStartResPopupMgr run its pending
        /// popups.
        /// </summary>
        private void CloseWindowBySuccess()
        {
            DDZ.UI.DDZUIMgr.Instance.CloseWindow<UIResurgenceGiftCViewDarkCard>();

            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }


        private void CloseWindowOnlyByBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZ.UI.DDZUIMgr.Instance.CloseWindow<UIResurgenceGiftCViewDarkCard>();

            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();

            // Sends the arena a charge result of 0 only when the buy scene equals "arena_charge_"
            // plus the current room id.
            if (string.Equals(MonoSingleton<GAHelper>.Instance.GetNewBuyScene(), string.Format("arena_charge_{0}", DDZ.UI.RoomMgr.Instance.curRoomId)))
            {
                DDZ.UI.DDZArenaMgr.Instance.SendChargeMsg(DDZ.UI.DDZArenaMgr.Instance.arenaChargeInfo.roomId, 0);
            }
            OpenBankruptWindow();
        }

        private void OpenBankruptWindow()
        {
        }

        /// <summary>
        /// Opens the diamond store tab and sets _curClick to -1, so BuySuccess ignores the
        /// resulting pay-success event.
        /// </summary>
        private void OnBtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }

        private void UpdateUserDataInfo()
        {
            // Shows the current diamond balance. It runs from RefreshUI and on each event 1100.
            m_txtDiamond_Text.text = UserData.Instance.diamond.ConvertLongNum2DisplayStr();
        }
    }


}
