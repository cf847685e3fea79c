/*
 * Fills one shop entry from a YearMonsterProductItem and handles its buy button. SetData stores
 * the item, shows a diamond or money price depending on buy_type, and shows up to two reward icons
 * with counts. OnClickBtn uses the stored item in one of three ways: a diamond exchange when the
 * balance covers the price, a pay-method query when it falls short, or a normal purchase for other
 * buy types. It then logs the click. A click before SetData does nothing, because the stored item
 * is still null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIYearMonsterProductCell : MonoBehaviour
    {
        UISoundButton btn_buy;
        Text txt_money;
        Text txt_diamond;
        Transform _item1;
        Transform _item2;
        YearMonsterProductItem _productData;

        void Awake()
        {
            // Children are looked up by name once in Awake, and the buy listener is added there,
            // so a reused cell keeps a single handler.
            _item1 = transform.Find("item1");
            _item2 = transform.Find("item2");
            btn_buy = transform.Find("btn_buy").GetComponent<UISoundButton>();
            txt_money = transform.Find("btn_buy/txt_money").GetComponent<Text>();
            txt_diamond = transform.Find("btn_buy/txt_diamond").GetComponent<Text>();
            btn_buy.AddListener(OnClickBtn);
        }
        public void SetData(YearMonsterProductItem productData)
        {
            _productData = productData;
            
            // For "exchange" entries the price string is parsed as a long and shown as a diamond
            // amount. Other entries show the price text followed by "元".
            if (productData.buy_type == "exchange")
            {
                txt_money.gameObject.SetActiveEx(false);
                txt_diamond.gameObject.SetActiveEx(true);
                txt_diamond.text = GameCommon.ConvertLongNum2DisplayStrNew(long.Parse(productData.price));
            }
            else
            {
                txt_money.gameObject.SetActiveEx(true);
                txt_diamond.gameObject.SetActiveEx(false);
                txt_money.text = (productData.price+"元");
            }
            txt_money.text = (productData.price+"元");
            List<YearMonsterRewardItem> items = productData.content;
            // The first slot is filled when there is at least one reward. The second slot is shown
            // only with two or more and hidden otherwise. Rewards past the second are not
            // displayed.
            if (items.Count >= 1)
            {
                _item1.gameObject.SetActiveEx(true);
                var imgIcon =  _item1.Find("itemPic").GetComponent<URLRawImage>();
                imgIcon.ClearImgUrl();
                imgIcon.ImgUrl = items[0].pic;
                // Counts go through the same number formatter as the price, with an "x" prefix.
                _item1.Find("txt_count").GetComponent<Text>().text = "x"+ GameCommon.ConvertLongNum2DisplayStrNew(items[0].count);
            }
            if (items.Count >= 2)
            {
                _item2.gameObject.SetActiveEx(true);
                var imgIcon =  _item2.Find("itemPic").GetComponent<URLRawImage>();
                imgIcon.ClearImgUrl();
                imgIcon.ImgUrl = items[1].pic;
                _item2.Find("txt_count").GetComponent<Text>().text = "x"+ GameCommon.ConvertLongNum2DisplayStrNew(items[1].count);
            }
            else
            {
                _item2.gameObject.SetActiveEx(false);
            }
        }

        private void OnClickBtn()
        {
            if(_productData == null)
            {
                return;
            }
            // For exchange, the user's diamonds are compared with the price parsed as an int. With
            // 500 diamonds, a price of "300" exchanges directly, while "800" queries pay methods,
            // passing the price and the balance.
            if (_productData.buy_type == "exchange")
            {
                if (UserData.Instance.diamond >= int.Parse(_productData.price))
                {
                    MonoSingleton<StoreMgr>.Instance.ExchangeProduct(_productData.id, _productData.price, _productData.name, "1");
                }
                else
                {
                    string extarID = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(_productData.buy_type,
                        _productData.id, _productData.name, _productData.price, _productData.pic, "", "1", "");
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(_productData.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", extarID);
                }
            }
            else
            {
                // Any buy_type other than "exchange" goes to a normal store purchase with a
                // quantity of "1".
                MonoSingleton<StoreMgr>.Instance.BuyProduct(_productData.buy_type, _productData.id, _productData.price, _productData.name, "1", "", SKProductType.XYNormal);
            }
            
             // The click is logged on every path that passes the null check.
             MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("ns_btn", _productData.id, _productData.price, new List<string>{"param01", "task_product"});
        }
    }
}
