/*
 * Shows up to three revive gift products from GameFinishGiftMgr's reviveBundle and buys the chosen
 * one directly. initView sets _isPrivilege when product1 has a privilegeDes. That flag picks the
 * VIP or normal title and, in every slot, privilege or normal pricing. It also logs an up/down
 * analytic and fills the tomorrow-gift banner. A store-success event logs success for the last
 * clicked product, reports an arena charge with flag 1 when the buy scene matches the current
 * room, and closes the window.
 */
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIResurgenceGiftView : UIBaseView
    {
        private GameObject DDZ_zhaocaishu_libao_diaopai;

        // 当前点击按钮的索引
        private int _curClick = -1;

        private bool _isPrivilege = false;

        public override void initView()
        {
            base.initView();
            Transform contentRoot = transform.Find("ContentRoot");
    
            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);
            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            
            Table.ResurgenceGiftData giftData = null;
            giftData = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle;
            // Privilege is decided by product1 alone but applies to all three slots.
            _isPrivilege = false;
            if(giftData != null && giftData.product1 != null && giftData.product1.privilegeDes!=null)
            {
                _isPrivilege = true;
            }
            // _isPrivilege must be set before this call, since RefreshOneGiftUI reads it for every
            // slot.
            RefreshUI();

            Transform tittleNodeOld = contentRoot.Find("bg/tittle");
            Transform tittleNodeNew = contentRoot.Find("bg/tittleVip");
            Transform desNodeNew = contentRoot.Find("bg/desVip");
            tittleNodeOld.gameObject.SetActive(!_isPrivilege);
            tittleNodeNew.gameObject.SetActive(_isPrivilege);
            desNodeNew.gameObject.SetActive(_isPrivilege);
            if (giftData != null)
            {
                // The analytic is sent only when upFlag or downFlag is set and upDownInfo is
                // present.
                if(giftData.upFlag||giftData.downFlag)
                {
                    if (giftData.upDownInfo != null)
                    {
                        MonoSingleton<GAHelper>.Instance.GAResurgenceGift(giftData);
                    }
                }
            }
    
            // 4.这是继续请求出的数据
            if (Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                long chip = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip;
                long diamond = Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond;
                
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = chip.ConvertLongNum2DisplayStr();
                if (diamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = diamond.ConvertLongNum2DisplayStr();
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46,-16.4f);
                }
                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }
            
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
    
            EventCenter.Instance.Register(EGameEvent.Event_Store_BuySuccess, BuySuccess);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(EGameEvent.Event_Store_BuySuccess, BuySuccess);
            
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxChip = 0;
            Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        /// <summary>
        /// Unlike the quick-start view, any store success closes this window while it is listening.
        /// If nothing was clicked, _curClick is -1, GetOneGiftData returns null, and only the
        /// success analytic is skipped.
        /// </summary>
        private void BuySuccess(string proId)
        {
            Table.ResurgenceGiftProduct product = GetOneGiftData(_curClick);
            if (product != null)
            {
                MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", product.productId, product.price.ToString());
            }
            //在竞技场破产推送成功的界面入口，上报购买
            if (string.Equals(MonoSingleton<GAHelper>.Instance.GetNewBuyScene(), $"arena_charge_{MonoSingleton<RoomMgr>.Instance.curRoomId}"))
            {
                MonoSingleton<DDZArenaMgr>.Instance.SendChargeMsg(MonoSingleton<DDZArenaMgr>.Instance.arenaChargeInfo.roomId,1);
            }
            CloseWindowBySuccess();
        }

        private void RefreshUI()
        {
            Transform contentRoot = transform.Find("ContentRoot");
            // Slots gift_0 to gift_2 map to product1 to product3 through GetOneGiftData.
            for (int index = 0; index < 3; index++)
            {
                Transform giftInfo = contentRoot.Find($"right/gift_{index}");
           
                Text curPriceText = giftInfo.Find("buy_btn/cur_price/Text").GetComponent<Text>();
                Text originalPriceText = giftInfo.Find("buy_btn/original_price/Text").GetComponent<Text>();
                Text discountText = giftInfo.Find("main/discount/Text").GetComponent<Text>();
                Text giftContent = giftInfo.Find("main/content/Text").GetComponent<Text>();
                Transform vipNode = giftInfo.Find("main/vip_bg").transform;
                Button giftBtn = giftInfo.Find("buy_btn").GetComponent<Button>();
    
                // A C# for loop shares one variable across iterations, so without this copy every
                // button would pass 3. GetOneGiftData(3) gives null, and the click would do
                // nothing.
                int tmp = index;
                giftBtn.onClick.AddListener(() =>
                {
                    OnClickBuyBtn(tmp);
                });
                RefreshOneGiftUI(index, curPriceText,originalPriceText,discountText,giftContent,vipNode);
            }
        }
        private void RefreshOneGiftUI(int index,Text curPriceText,Text originalPriceText,Text discountText, Text giftContent, Transform vipNode)
        {
            // A null product leaves the slot with its prefab content.
            Table.ResurgenceGiftProduct data = GetOneGiftData(index);
            if (data != null)
            {
                if (_isPrivilege)
                {
                    vipNode.gameObject.SetActive(true);
                    Text vipLevel = vipNode.Find("vip_level").GetComponent<Text>();
                    Text vipMult = vipNode.Find("vip_mult").GetComponent<Text>();
                    vipLevel.text = $"特权{data.privilegeLevel}";
                    // privilegeMulti is scaled by 100, e.g. 150 shows as "x1.5倍".
                    vipMult.text = $"x{data.privilegeMulti/100f}倍";
                    giftContent.text = data.privilegeDes;
                    curPriceText.text = $"{data.price}元";
                    originalPriceText.text = $"原价：{data.privilegeOriginalPrice}元";
                }
                else
                {
                    vipNode.gameObject.SetActive(false);
                    // The discount value is shown divided by 100, so 75 shows as 0.75. The integer
                    // division is done in float, so no digit is lost.
                    discountText.text = $"{data.discount / 100f}";
                    giftContent.text = data.des;
                    curPriceText.text = $"{data.price}元";
                    originalPriceText.text = $"原价：{data.originalPrice}元";
                }
                // The show analytic is sent for slot 0 only, once per refresh.
                if (index == 0)
                {
                    MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", data.productId, data.price.ToString());
                }
                
            }
            
        }

        private DDZ.Table.ResurgenceGiftProduct GetOneGiftData(int index)
        {
            Table.ResurgenceGiftData giftData = null;
            giftData = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle;
            if (giftData != null)
            {
                // Any index outside 0..2, or a null reviveBundle, yields null.
                switch (index)
                {
                    case 0:
                    {
                        return giftData.product1;
                    }
                    case 1:
                    {
                        return giftData.product2;
                    }
                    case 2:
                    {
                        return giftData.product3;
                    }
                    default:
                    {
                        break;
                    }
                }
            }
            return null;
        }

        private void OnClickBuyBtn(int index)
        {
            Table.ResurgenceGiftProduct data = GetOneGiftData(index);
            if (data != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // _curClick is stored before buying so BuySuccess can find which product to
                // report.
                _curClick = index;
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1");
            }
        }

        #region 按钮事件

        /// <summary>
        /// Both close paths call QuickStartResPops after closing. Only the button path reports the
        /// arena close.
        /// </summary>
        private void CloseWindowBySuccess()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftView>();
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }

        /// <summary>
        /// 只是单纯的关闭界面
        /// </summary>
        private void CloseWindowOnlyByBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIResurgenceGiftView>();
            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();

            //在竞技场破产推送关闭界面，上报松手
            if (string.Equals(MonoSingleton<GAHelper>.Instance.GetNewBuyScene(), $"arena_charge_{MonoSingleton<RoomMgr>.Instance.curRoomId}"))
            {
                // Flag 0 marks closing without buying. BuySuccess sends 1 for the same room after
                // a purchase.
                MonoSingleton<DDZArenaMgr>.Instance.SendChargeMsg(MonoSingleton<DDZArenaMgr>.Instance.arenaChargeInfo.roomId,0);
            }
        }
        #endregion
    }
}
