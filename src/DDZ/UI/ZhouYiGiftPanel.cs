/*
 * Shows one buyable gift of four slots and sends the player's picks to the purchase call. Init
 * finds the child objects and wires the buttons. SetPriceAndLimit then reads gift _flag from
 * ZhouyiGiftShopInfoManager and fills price, limit and slots. Slot 0 is always reward 0. Slots 1
 * to 3 have add buttons that clear the slot and ask the parent ZhouYiGiftShopView to open a
 * selection panel. SetItem records each pick in selectIdx_arr, and BuyHandle reads that array.
 */
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ZhouYiGiftPanel : MonoBehaviour
    {
        private int _flag = -1;
        /// <summary>
        /// Slot index i holds child "item{i+1}", so slots 0 to 3 map to item1 to item4.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>(4);
        private ZhouYiGiftShopView _panel;
        private GameObject mask;
        private Button btn_buy,btn_gray;
        private Text price,price_gray,limit;
        /// <summary>
        /// Chosen reward index per slot. -1 means no choice yet.
        /// </summary>
        private int[] selectIdx_arr = new int[] { -1, -1, -1, -1 };
        private ZhouyiGiftSingle _rewardSingle;
        private  bool _isSendGa = false;


        public void Init(int flag, ZhouYiGiftShopView panel)
        {
            _flag = flag;
            _panel = panel;
            //购买按钮
            price = transform.Find("btn_buy/Text").GetComponent<Text>();
            price_gray = transform.Find("gray_buy/Text").GetComponent<Text>();
            limit = transform.Find("Text_buy").GetComponent<Text>();
            mask = transform.Find("Mask").gameObject;
            mask.SetActiveEx(false);

            //4个道具icon名称组
            string itemName = "";
            for(int i = 1; i < 5; i++)
            {
                itemName = string.Format("item{0}", i);
                GameObject itemObj = transform.Find(itemName).gameObject;
                itemList.Add(itemObj);
            }

            // Only slots 1 to 3 get an add button handler. Each clears its slot first, so it stays
            // empty unless a selection is applied.
            itemList[1].transform.Find("add").GetComponent<Button>().onClick.AddListener(() => { SetItem(1, -1);_panel.ShowSelectPanel(_flag, 1); });
            itemList[2].transform.Find("add").GetComponent<Button>().onClick.AddListener(() => { SetItem(2, -1); _panel.ShowSelectPanel(_flag, 2); });
            itemList[3].transform.Find("add").GetComponent<Button>().onClick.AddListener(() => { SetItem(3, -1); _panel.ShowSelectPanel(_flag, 3); });

            //购买
            btn_buy = transform.Find("btn_buy").GetComponent<Button>();
            btn_gray = transform.Find("gray_buy").GetComponent<Button>();
            btn_buy.onClick.AddListener(BuyHandle);
            btn_gray.onClick.AddListener(GrayHandle);
        }

        void Update()
        {

        }


        /// <summary>
        /// Exactly one of the buy and gray buttons is visible. The gray one only shows a tip.
        /// </summary>
        public void SetBtnGray(bool gray)
        {
            btn_gray.gameObject.SetActiveEx(gray);
            btn_buy.gameObject.SetActiveEx(!gray);
        }


        /// <summary>
        /// Used when the daily limit is reached. It covers the gift and swaps in the gray button.
        /// </summary>
        public void ShowMask(bool showMask)
        {
            mask.SetActiveEx(showMask);
            SetBtnGray(showMask);
        }

        public void SetItem(int itemIdx, int selectIdx)
        {
            // _rewardSingle must be set by SetPriceAndLimit before this runs with any index other
            // than -1.
            URLRawImage item = itemList[itemIdx].transform.Find("icon").gameObject.TryAddComponent<URLRawImage>();
            // A value of -1 hides the icon, marks the slot as not chosen and returns early.
            // SetPriceAndLimit resets the array before refilling it.
            if (selectIdx == -1) {
                item.gameObject.SetActiveEx(false);
                selectIdx_arr[itemIdx] = -1;
                return;
            }
            Text num = item.transform.Find("num").gameObject.TryAddComponent<Text>();
            ZhouyiGiftRewardSingle reward = _rewardSingle.rewardsInfo[itemIdx].rewards[selectIdx];
            item.ImgUrl = reward.pic;
            num.text = "x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
            item.gameObject.SetActiveEx(true);
            selectIdx_arr[itemIdx] = selectIdx;
        }
        /// <summary>
        /// Rebuilds the panel from the current shop data. Picks are reset first, so stale picks
        /// from a previous gift or refresh cannot survive.
        /// </summary>
        public void SetPriceAndLimit()
        {
            for (int i = 0; i < 4; i++)
            {
                selectIdx_arr[i] = -1;
            }
            _rewardSingle = MonoSingleton<ZhouyiGiftShopInfoManager>.Instance.zhouyiGiftInfo.gifts[_flag];
            price.text = string.Format("{0}元购买", _rewardSingle.price);
            price_gray.text = string.Format("{0}元购买", _rewardSingle.price);
            limit.text = string.Format("每日限购：{0}/{1}", _rewardSingle.haveBuyCount, _rewardSingle.dailyLimitCount);

            SetItem(0, 0);
            // With haveBuyCount 1 and dailyLimitCount 1, 1 >= 1 shows the mask and the gray
            // button. With haveBuyCount 0 the buy button shows.
            ShowMask(_rewardSingle.haveBuyCount >= _rewardSingle.dailyLimitCount);

            // Slots 1 to 3 restore the server's selectIndex. A selectIndex of -1 leaves the slot
            // empty.
            SetItem(1, _rewardSingle.rewardsInfo[1].selectIndex);
            SetItem(2, _rewardSingle.rewardsInfo[2].selectIndex);
            SetItem(3, _rewardSingle.rewardsInfo[3].selectIndex);
        }

        public void BuyHandle()
        {
            // The flag starts true and is cleared by any slot still at -1. A cleared flag shows a
            // tip and stops the purchase.
            bool hasEmpty = true;
            for (int i = 0; i < 4; i++) {
                if (selectIdx_arr[i] == -1) {
                    hasEmpty = false;
                }
            }
            if (!hasEmpty) {
                GameCommon.ShowTips("选满4个道具才能购买");
                return;
            }

            SoundMgr.Instance.PlayVoice("btn_click_positive");
            
            // Builds the selection payload. Picks 0, 2, 1, 3 become {"mondayGiftSelected": [0, 2,
            // 1, 3]} once wrapped in braces below.
            string dynamicPrice = string.Format("\"mondayGiftSelected\": [{0}, {1}, {2}, {3}]",
                                                selectIdx_arr[0].ToString(), selectIdx_arr[1].ToString(), selectIdx_arr[2].ToString(), selectIdx_arr[3].ToString());

            LORSANEXManager.Instance.BuyDirectProduct(_rewardSingle.productId, _rewardSingle.price, _rewardSingle.name, "1", AppInfoManager.HallId, "{"+dynamicPrice+ "}", SKProductType.XYNormal);

            string[] mapParamEx = { "param01", _flag.ToString() };
            GAManager.Instance.track(GAManager.EventType.game, "zixuan_button", mapParamEx);
        }

        private void GrayHandle()
        {
            GameCommon.ShowTips("老板，周一零点准时开售~");
        }
    }
}
