/*
 * Lets the player sell a bag item for coins. OnEnable reads the selected item from DetailInfoMgr,
 * takes its sale price and count, and starts the selection at half the stock. The minus and plus
 * buttons and the slider then change curSelectCount, and each change refreshes the labels, slider
 * and button states. The exchange button closes the window and sends an item sale request with the
 * item id and the chosen count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.UI;

public class UIExchangeItemToCoin : UIAniBaseView
{
    /// <summary>
    /// 单个道具兑换为多少金币
    /// </summary>
    private long baseItem2CoinCount = 1;

    /// <summary>
    /// 背包里有多少该道具
    /// </summary>
    private int daojuCount = 0;

    /// <summary>
    /// 当前选择了多少道具
    /// </summary>
    private int curSelectCount = 0;

    Button _close_btn;
    URLRawImage _productImg;
    Text _productDesc;
    Text _item_count;
    Text _right_count;
    Button _reduce_one;
    Button _add_one;
    GameObject _add_gray_go;
    GameObject _reduce_gray_go;
    GameObject _add_go;
    GameObject _reduce_go;
    Slider _slider;
    Button _btn_change;
    GameObject _btn_dis_change;
    BagListTabItem selectProduct;
    public override void initView()
    {
        base.initView();

        _close_btn = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
        _productImg = transform.Find("ContentRoot/productBg/productImg").GetComponent<URLRawImage>();
        _productDesc = transform.Find("ContentRoot/productBg/productDesc").GetComponent<Text>();
        _item_count = transform.Find("ContentRoot/productBg/productCount").GetComponent<Text>();
        _right_count = transform.Find("ContentRoot/productBg/rightCount").GetComponent<Text>();

        _reduce_one = transform.Find("ContentRoot/selectCount/reduceOne").GetComponent<Button>();
        _add_one = transform.Find("ContentRoot/selectCount/addOne").GetComponent<Button>();
        _add_gray_go = _add_one.transform.Find("grayImg").gameObject;
        _reduce_gray_go = _reduce_one.transform.Find("grayImg").gameObject;
        _add_go = _add_one.transform.Find("Img").gameObject;
        _reduce_go = _reduce_one.transform.Find("Img").gameObject;

        _slider = transform.Find("ContentRoot/selectCount/slider").GetComponent<Slider>();

        _btn_change = transform.Find("ContentRoot/BtnChange").GetComponent<Button>();
        _btn_dis_change = transform.Find("ContentRoot/BtnDisChange").gameObject;

        _close_btn.onClick.AddListener(() => {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeItemToCoin>();
        });
        _reduce_one.onClick.AddListener(() => {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // Clamped at zero; the plus button below likewise stops at daojuCount.
            curSelectCount = curSelectCount <= 0 ? 0 : curSelectCount - 1;
            UpdateInfo();
        });
        _add_one.onClick.AddListener(() => {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            curSelectCount = curSelectCount >= daojuCount ? daojuCount : curSelectCount + 1;
            UpdateInfo();
        });
        _btn_change.onClick.AddListener(()=> {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // The window closes before the sale request is built; selectProduct and curSelectCount
            // still hold the values shown.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeItemToCoin>();
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<Item5ExchangeActionVo>("item", "sale");
            (package.@params as Item5ExchangeActionVo).itemId = selectProduct.id;
            (package.@params as  Item5ExchangeActionVo).@params = new System.Collections.Generic.Dictionary<string, object>();
            (package.@params as Item5ExchangeActionVo).@params["count"] = curSelectCount;
            QMsgService.Instance.SendMsg(package);
        });
        _slider.onValueChanged.AddListener(UpdateCountSlider);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        UpdateUIDetailInfoView();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    void UpdateCountSlider(float p)
    {
        Debug.Log("<color=#3E3D9A>updateCountSlider:</color>" + p.ToString());
        // Rounds up, so a slider value of 2.1 selects 3; setting the slider value from code also
        // lands here, and an integer value passes through unchanged.
        curSelectCount = Mathf.CeilToInt(p);
        SetTextsInfo();
        SetButtonsStatus();
    }
    bool CanReduceItem()
    {
        return curSelectCount > 0 && daojuCount > 0;
    }
    bool CanAddItem()
    {
        return daojuCount > 0 && curSelectCount < daojuCount;
    }
    bool CanShowChange()
    {
        return curSelectCount > 0 && daojuCount > 0;
    }
    /// <summary>
    /// 根据是否能加或者减，刷新按钮状态
    /// </summary>
    void SetButtonsStatus()
    {
        // A control that cannot act shows its grey image and has its Button component disabled;
        // with nothing selected, the exchange button is hidden and the BtnDisChange object is
        // shown.
        bool canReduce = CanReduceItem();
        _reduce_gray_go.SetActive(!canReduce);
        _reduce_go.SetActive(canReduce);
        _reduce_one.enabled = canReduce;
        bool canAdd = CanAddItem();
        _add_gray_go.SetActive(!canAdd);
        _add_go.SetActive(canAdd);
        _add_one.enabled = canAdd;
        bool canChange = CanShowChange();
        _btn_change.gameObject.SetActive(canChange);
        _btn_change.enabled = canChange;
        _btn_dis_change.SetActive(!canChange);
    }

    /// <summary>
    /// 返回当前数量的道具能兑换的金币数
    /// </summary>
    /// <param name="count">道具数量</param>
    /// <returns>金币数</returns>
    public long GetCoinNum(int count)
    {
        // Multiplies in long, so 3 items at 1000 coins give 3000 without int overflow for large
        // prices.
        return baseItem2CoinCount * count;
    }

    /// <summary>
    /// 用配置信息初始化UI界面
    /// </summary>
    protected void UpdateUIDetailInfoView()
    {
        selectProduct = Singleton<DetailInfoMgr>.Instance.data;

        daojuCount = (int)selectProduct.count;
        try
        {
            // If no action is named sale, Find returns null and the property access throws; the
            // catch logs the error and the previous price is kept.
            baseItem2CoinCount = selectProduct.actions.Find(x => x.action == "sale").@params.price;
        }
        catch(Exception e)
        {
            QDebug.LogError("string change to int error!  exception: " + e.Message);
        }
        

        if (daojuCount < 1)
        {
            curSelectCount = 0;
            // With no stock, the maximum is set to 1 and SetSliderVal disables the slider at 0.
            _slider.maxValue = 1;
        }
        else
        {
            // Starts at half the stock rounded up: 5 items select 3, and 1 item selects 1.
            curSelectCount = Mathf.CeilToInt(daojuCount / 2.0f);
            _slider.maxValue = daojuCount;
        }
        UpdateInfo();
        _productImg.ImgUrl = selectProduct.pic;
        _productDesc.text = selectProduct.name;
    }
    void UpdateInfo()
    {
        SetTextsInfo();
        SetSliderVal();
        SetButtonsStatus();
    }
    void SetTextsInfo()
    {
        // The count label shows the bag stock, not the selection; the right label shows the coin
        // value of the selection.
        _item_count.text = string.Format("<color=#49506C>{0}</color>个", daojuCount);
        _right_count.text = GameCommon.ConvertLongNum2DisplayStrStore(GetCoinNum(curSelectCount));
    }
    void SetSliderVal()
    {
        if (daojuCount > 0)
        {
            _slider.value = curSelectCount;
        }
        else
        {
            _slider.enabled = false;
            _slider.value = 0;
        }
    }
}
