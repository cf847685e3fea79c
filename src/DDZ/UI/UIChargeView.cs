/*
 * Shows a payment-method picker for a pending charge and starts the payment through the hall
 * interface. UIChargeViewMgr.UpdateChargeInfo reads the order from a JSON reply and rebuilds
 * storePayment. With exactly one method it pays at once; with more it sorts them by priority and
 * opens UIChargeView. The view builds one button per method and highlights the method stored in
 * PlayerPrefs under LastPayTypeByPlayer, or the first one when the stored type isn't offered. On
 * buy, the view closes and calls Pay with that same method, because selection clicks only rewrite
 * that key.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DDZ.UI
{
  public class UIChargeView : UIAniBaseView
  {
    public const string LastPayTypeByPlayer = "LastPayTypeByPlayer";
    public const string payIconPrefix = "UI/Atlas/chargeSelect/";
    /// <summary>
    /// Icon name fragments are tried in this order against each paytype, and the first fragment the
    /// paytype contains gives the icon, so the order decides the result for paytypes that contain
    /// several.
    /// </summary>
    public List<string> payList = new List<string>()
    {
      "yinlian",
      "jingdong",
      "weixin",
      "ali"
    };

    /// <summary>
    /// Timer value of the last accepted buy click, used to drop repeated clicks.
    /// </summary>
    private long lastClickTimeStamp;
    private Button btnClose;
    private Button btnBuy;
    private Text txtTitle;
    private Text txtDesc;
    private Text txtPrice;
    private Text txtBuy;
    private Text txtPhone;
    private Transform chargeItem;
    private Transform listContent;
    private ScrollRect scrollRect;

    /// <summary>
    /// Widgets are found by fixed paths under ContentRoot, so renaming them in the prefab breaks
    /// these lookups.
    /// </summary>
    public override void initView()
    {
      lastClickTimeStamp = 0;
      btnClose = transform.Find("ContentRoot/btn_close").GetComponent<Button>();
      btnBuy = transform.Find("ContentRoot/btn_buy").GetComponent<Button>();
      txtDesc = transform.Find("ContentRoot/img_desc/txt_desc").GetComponent<Text>();
      txtPrice = transform.Find("ContentRoot/txt_price").GetComponent<Text>();
      txtBuy = transform.Find("ContentRoot/btn_buy/txt_buy").GetComponent<Text>();
      txtPhone = transform.Find("ContentRoot/txt_phone").GetComponent<Text>();
      chargeItem = transform.Find("ContentRoot/item");
      listContent = transform.Find("ContentRoot/ScrollView/Viewport/Content");
      scrollRect = transform.Find("ContentRoot/ScrollView").GetComponent<ScrollRect>();
      GameCommon.RegisterButtonClickEvent(btnClose, OnClickEvent, "btn_close", true, false);
      GameCommon.RegisterButtonClickEvent(btnBuy, OnClickEvent, "btn_buy", true, true);

      RefreshUI();
    }

    void RefreshUI()
    {
      txtDesc.text = UIChargeViewMgr.Instance.showName;
      txtPrice.text = "¥ " + UIChargeViewMgr.Instance.showPrice;
      txtPhone.text = "客服电话:4000000000";
      // The template item stays hidden; RefreshItems clones it once per payment method.
      chargeItem.gameObject.SetActiveEx(false);
      RefreshItems();
    }

    void RefreshItems()
    {
      // DestroyImmediate removes the old buttons right away, so childCount afterwards, and the
      // more-than-four check at the end, counts only the new buttons.
      for (int i = listContent.childCount - 1; i >= 0; i--)
      {
        UnityEngine.Object.DestroyImmediate(listContent.GetChild(i).gameObject);
      }

      List<StorePayment> storePayList = UIChargeViewMgr.Instance.storePayment;
      if (storePayList == null || storePayList.Count <= 0) return;

      // Horizontal scrolling is turned on only when there are more than four methods.
      scrollRect.horizontal = storePayList.Count > 4;
      
      //检测是否需要默认选择上次玩家选择 | none -> 上次玩家选择不存在默认选商店第一个支付方式 other -> 获取缓存
      var isDefaultSelectLastPayType = "";
      var isLastRecordPayType = PlayerPrefs.GetString(LastPayTypeByPlayer, "");
      // When the stored type isn't among the offered ones, the first offered method becomes the
      // default and is stored, so the buy button, which reads the same key, pays with it.
      if(!isInPayment(isLastRecordPayType, storePayList)){
        isDefaultSelectLastPayType = storePayList[0].paytype;
        PlayerPrefs.SetString(LastPayTypeByPlayer, storePayList[0].paytype);
      }else{
        isDefaultSelectLastPayType = isLastRecordPayType;
      }

      for (int i = 0; i < storePayList.Count; i++)
      {
        var item = UnityEngine.Object.Instantiate(chargeItem, listContent);
        item.gameObject.SetActiveEx(true);
        // Each button is named after its paytype, and OnClickSelect finds buttons by that name.
        item.name = storePayList[i].paytype;
        GameCommon.RegisterButtonClickEvent(item.GetComponent<Button>(), OnClickSelect, storePayList[i].paytype, true, true);
        // A lone method is always highlighted; otherwise only the stored or default one is.
        bool isSelect = (storePayList.Count == 1 ||  isDefaultSelectLastPayType == storePayList[i].paytype);
        SetItemSelect(item, isSelect);

        var imgName = item.Find("txt_name").GetComponent<Text>();
        var imgIcon = item.Find("img_icon").GetComponent<Image>();
        // This paytype gets a fixed label and the weixin icon. It is checked first because it also
        // contains "yinlian", which comes first in payList and would otherwise give it
        // yinlianIcon.png.
        var isWeixin = storePayList[i].paytype.Equals("yinlianwx.cn.app");
        string iconPath = "";
        if (isWeixin)
        {
          imgName.text = "微信支付";
          iconPath = payIconPrefix + "weixinIcon.png";
        }
        else
        {
          imgName.text = storePayList[i].name;
          for (int j = 0; j < payList.Count; j++)
          {
            if (storePayList[i].paytype.Contains(payList[j]))
            {
              iconPath = payIconPrefix + payList[j] + "Icon.png";
              break;
            }
          }
        }

        // The icon loads asynchronously; Unity's overloaded null check skips the assignment if the
        // button was destroyed before the load finished.
        MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconPath, typeof(Sprite), (obj) =>
        {
          if (imgIcon != null)
          {
            imgIcon.gameObject.SetActiveEx(true);
            imgIcon.sprite = obj as Sprite;
          }
        });
      }

      // When the list can scroll, it starts at the left edge.
      if (listContent.childCount > 4)
      {
        scrollRect.horizontalNormalizedPosition = 0;
      }

    }


    /// <summary>
    /// Returns true only for a non-empty lastPayType that exactly matches a paytype in the list; a
    /// null or empty list gives false.
    /// </summary>
    public bool isInPayment(string lastPayType, List<StorePayment> storePayList){
        if(String.IsNullOrEmpty(lastPayType) || storePayList == null || storePayList.Count <= 0){
            return false;
        }

        for(var i = 0; i < storePayList.Count; i++){
            if(storePayList[i].paytype == lastPayType){
              return true;
            }
        }

        return false;
    }

    public override void OnAddListener()
    {
    }

    public override void OnRemoveListener()
    {
    }

    /// <summary>
    /// 点击事件处理函数
    /// </summary>
    /// <param name="btnName"></param>
    private void OnClickEvent(string btnName)
    {
      if (btnName == "btn_close")
      {
        EventCenter.Instance.SendEvent(EventCenter.EventType.ui_charge_view_close);
        DDZUIMgr.Instance.CloseWindow<UIChargeView>();
      }
      else if (btnName == "btn_buy")
      {
        // The time difference is divided by 1000 using integer division, and a quotient of 0 drops
        // the click: a difference of 999 gives 0 and is ignored, while 1000 gives 1 and goes
        // through.
        if(((GameCommon.NowTimer() - lastClickTimeStamp)/1000) < 1){
          return;
        }
        lastClickTimeStamp = GameCommon.NowTimer();
        DDZUIMgr.Instance.CloseWindow<UIChargeView>();
        var storePayList = UIChargeViewMgr.Instance.storePayment;
        var isDefaultSelectLastPayType = "";
        // The window is already closed at this point; the method is resolved from PlayerPrefs
        // again, with the same fallback to the first offered type that RefreshItems uses.
        var isLastRecordPayType = PlayerPrefs.GetString(LastPayTypeByPlayer, "");
        //判断缓存记录支付方式是否处于当前支付列表中 | true -> 根据缓存记录支付方式加载 | fale -> 默认加载第一个支付

        if(!isInPayment(isLastRecordPayType, storePayList)){
           isDefaultSelectLastPayType = storePayList[0].paytype;
        }else{
           isDefaultSelectLastPayType = isLastRecordPayType;
        }

        UIChargeViewMgr.Instance.Pay(isDefaultSelectLastPayType);
      }
    }

    private void OnClickSelect(string selectType)
    {
      GameCommon.ColorDebug("devtester say select " + selectType);
      // Re-selecting the stored method does nothing. Otherwise the new type is stored and every
      // button's highlight is reset by comparing its name.
      if (PlayerPrefs.GetString(LastPayTypeByPlayer,"") == selectType)
      {
        return;
      }
      PlayerPrefs.SetString(LastPayTypeByPlayer, selectType);
      for (int i = 0; i < listContent.childCount; i++)
      {
        var item = listContent.GetChild(i);
        SetItemSelect(item, item.name == selectType);
      }
    }

    /// <summary>
    /// Shows the selected background and frame and hides the normal background, or the reverse; a
    /// null item is ignored.
    /// </summary>
    private void SetItemSelect(Transform parent, bool isSelect)
    {
      if (parent == null)
      {
        return;
      }
      var normal = parent.Find("bg_normal");
      var select = parent.Find("bg_select");
      var frame = parent.Find("img_select_frame");
      normal.gameObject.SetActiveEx(!isSelect);
      select.gameObject.SetActiveEx(isSelect);
      frame.gameObject.SetActiveEx(isSelect);
    }

  }

    /// <summary>
    /// One entry of the store_payment array; UpdateChargeInfo fills missing string fields with
    /// empty strings and missing numbers with 0.
    /// </summary>
    public class StorePayment
  {

      public string paytype { get; set; }
      public string name { get; set; }
      public int isDefault { get; set; }
      public string tips { get; set; }
      public int priority { get; set; }
    }

    public class UIChargeViewMgr : MonoSingleton<UIChargeViewMgr>
  {
    public string showName;
    public string showPrice;
    public string prodId;
    public string prodName;
    public string prodPrice;
    public string prodCount;
    public string orderId;
    public string appInfo;
    public List<StorePayment> storePayment;
    protected override void Init()
    {
      RegisterEvent();
      RegisterMsg();
    }

    public void Destroy()
    {
      UnRegisterMsg();
      UnRegisterEvent();
    }

    private void RegisterMsg()
    {
    }

    private void UnRegisterMsg()
    {
    }

    public void RegisterEvent()
    {
    }

    public void UnRegisterEvent()
    {
    }

    public void UpdateChargeInfo(string chargeInfo)
    { 
      if (string.IsNullOrEmpty(chargeInfo))
      {
        return;
      }
      // Only the "result" object is read. Each order field is assigned only when present, so
      // fields missing from a reply keep their earlier values.
      JToken resultValue = JsonConvert.DeserializeObject<JObject>(chargeInfo)["result"];
      if (resultValue == null) return;

      if (resultValue["prodId"] != null){
        prodId = resultValue["prodId"].ToString();
      } 

      if (resultValue["prodName"] != null){ 
        prodName = resultValue["prodName"].ToString();
      }

      if (resultValue["prodPrice"] != null)
      {
        prodPrice = resultValue["prodPrice"].ToString();
      }

      if (resultValue["prodCount"] != null)
      {
        prodCount = resultValue["prodCount"].ToString();
      }

      if (resultValue["orderId"] != null)
      {
        orderId = resultValue["orderId"].ToString();
      }

      // The method list is cleared before refilling even when store_payment is missing, so a reply
      // without it leaves no methods and the method returns without paying.
      if (storePayment != null)
      { 
        storePayment.Clear();
      }

      if (resultValue["store_payment"] != null){ 
        if(storePayment == null){ 
          storePayment = new List<StorePayment>();
        }
        var paymentJsonObj = resultValue["store_payment"];
        for (int pyCount = 0; pyCount < paymentJsonObj.Count(); pyCount++)
        { 
          StorePayment payment = new StorePayment();
          payment.paytype = paymentJsonObj[pyCount]["paytype"] != null ? paymentJsonObj[pyCount]["paytype"].ToString() : "";
          payment.name = paymentJsonObj[pyCount]["name"] != null ? paymentJsonObj[pyCount]["name"].ToString() : "";
          // Casting a JToken to int converts its value; isDefault and priority default to 0 when
          // absent.
          payment.isDefault = paymentJsonObj[pyCount]["isDefault"] != null ? (int)paymentJsonObj[pyCount]["isDefault"] : 0;
          payment.tips = paymentJsonObj[pyCount]["tips"] != null ? paymentJsonObj[pyCount]["tips"].ToString() : "";
          payment.priority = paymentJsonObj[pyCount]["priority"] != null ? (int)paymentJsonObj[pyCount]["priority"] : 0;
          storePayment.Add(payment);
        } 
      }

      if (storePayment == null || storePayment.Count <= 0)
      {
        return;
      }
 
      // With more than one method, the list is sorted by ascending priority and the picker opens;
      // List.Sort isn't stable, so methods with equal priority may end in any order. With exactly
      // one method, payment starts directly.
      if(storePayment.Count > 1){ 
       
        storePayment.Sort(delegate(StorePayment a, StorePayment b)
        { 
          return a.priority.CompareTo(b.priority);
        });
        OpenWindow();
        return;
      }

      Pay(storePayment[0].paytype);
    }

    public void Pay(string payType)
    {
      // Shows a loading indicator, announces the pay step through EventCenter, then passes payType
      // and the stored order fields to payNew.
      MonoSingleton<UILoadingView>.Instance.ShowLoading(15f, 0f, 175f, "订单生成中....");
      EventCenter.Instance.SendEvent(EventCenter.EventType.ui_charge_view_pay_logic);
      EvmeTia.HallInterface.payNew(payType, prodId, prodName, orderId, prodPrice, prodCount, 9999, appInfo);
    }
    public void OpenWindow()
    {
      // Open and close first check whether the window is active, so repeated calls don't open it
      // twice or close it when it is already closed.
      if (!DDZUIMgr.Instance.GetWindowActive<UIChargeView>())
      {
        DDZUIMgr.Instance.OpenWindow<UIChargeView>();
      }
    }

    public void CloseWindow()
    {
      if (DDZUIMgr.Instance.GetWindowActive<UIChargeView>())
      {
        DDZUIMgr.Instance.CloseWindow<UIChargeView>();
      }
    }
   
  }
}
