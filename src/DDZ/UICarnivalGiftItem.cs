/*
 * Shows one carnival gift product as a scroller row: its name with an optional daily-limit note,
 * its reward icons and either a buy or a limit-reached button. Like the challenge rows it reads
 * from CarnivalMgr by the index the scroller gives it and redraws on the global refresh event.
 * Buying goes through StoreMgr and also records the product id and price on CarnivalMgr for
 * analytics.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UICarnivalGiftItem : DDZ.EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        int _selfIndex;

        Button _buyBtn;
        Button _limitBtn;
        Transform _rewardTrans;
        Text _name;
        bool _isInit;

        /// <summary>
        /// Looks up children by fixed names, so the prefab must keep "buy_btn", "limit_btn",
        /// "rewards" and "title".
        /// </summary>
        void Init()
        {
            _buyBtn = transform.Find("buy_btn").GetComponent<Button>();
            _limitBtn = transform.Find("limit_btn").GetComponent<Button>();
            _rewardTrans = transform.Find("rewards");
            _name = transform.Find("title").GetComponent<Text>();
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(EventEnum.EventRefresh, Refresh);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventEnum.EventRefresh, Refresh);
        }

        public void RefreshUI(int index)
        {
            if (!_isInit)
            {
                _isInit = true;
                Init();
            }
            _selfIndex = index;
            RefreshBtn();
            RefreshReward();
        }

        /// <summary>
        /// canBuy 1 shows the buy button and 0 the limit button; any other value hides both.
        /// </summary>
        public void RefreshBtn()
        {
            var taskInfo = MonoSingleton<CarnivalMgr>.Instance.GiftInfo.products[_selfIndex];
            _limitBtn.gameObject.SetActive(taskInfo.canBuy == 0);
            _buyBtn.gameObject.SetActive(taskInfo.canBuy == 1);
            // Listeners are cleared before re-adding because recycled rows are bound many times.
            _buyBtn.onClick.RemoveAllListeners();
            _buyBtn.onClick.AddListener(() =>
            {
                OnClickBuyBtn(taskInfo.productInfo);
            });
            _limitBtn.onClick.RemoveAllListeners();
            _limitBtn.onClick.AddListener(() =>
            {
                OnClickLimitBtn();
            });;

            // A dayLimit of -1 means no limit, so only the plain name is shown; any other value
            // appends it, e.g. a dayLimit of 3 adds a note with 3.
            if (taskInfo.dayLimit != -1)
            {
                _name.text = taskInfo.productInfo.name + string.Format("(日限{0}次)",taskInfo.dayLimit);
            }
            else
            {
                _name.text = taskInfo.productInfo.name;
            }
        }
    

        public void RefreshReward()
        {
            var taskInfo = MonoSingleton<CarnivalMgr>.Instance.GiftInfo.products[_selfIndex];
           
            // Rebuilds reward icons under the row's reward node; RefreshUI always runs this after
            // RefreshBtn.
            MonoSingleton<CarnivalMgr>.Instance.CreateRewardItem(taskInfo.content, _rewardTrans);
            if (taskInfo.dayLimit != -1)
            {
                _name.text = taskInfo.productInfo.name + string.Format("(日限{0}次)", taskInfo.dayLimit);
            }
            else
            {
                _name.text = taskInfo.productInfo.name;
            }
        }

        private void OnClickBuyBtn(CarnivalProduct product)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<StoreMgr>.Instance.BuyProductDirect(product.id, product.price, product.name,"1", "", SKProductType.XYNormal);
            MonoSingleton<GAHelper>.Instance.GACarnivalGiftClick(product.id, product.price);
            // The id and price are kept on the manager so a later purchase result can be tied to
            // this gift.
            MonoSingleton<CarnivalMgr>.Instance.GaGiftId = product.id;
            MonoSingleton<CarnivalMgr>.Instance.GaGiftPrice = product.price;
            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("carnival",product.id,product.price);

        }

        private void OnClickLimitBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            GameCommon.ShowTips("亲，已超日限，请明天再来哦~");
        }

        private void Refresh(string type)
        {
            // The "special_package" refresh redraws only the buttons and name, not the reward
            // icons.
            if (type == "special_package"&& _isInit)
            {
                RefreshBtn();
            }
        }
    }
}
