/*
 * Drives the lucky-egg window, which has a buy page showing price, daily limit and a countdown,
 * and a break page with three eggs whose rewards are revealed in a timed sequence. InitUi pulls
 * the widgets from UIRuntimeComponents, and InitView fills them from
 * LuckyEggManager.Instance.LuckyEggInfo. Button clicks reach OnButtonClick through the MButton
 * listeners that RegisterButton attaches in Awake. Clicks send purchase, rule or break requests to
 * managers. Answers come back as EventCenter events registered in OnAddListener, whose handlers
 * switch pages, refresh texts, play the egg animations or clear the _isCharging flag that blocks
 * buying and closing while a direct payment is pending.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
  public class UILuckyEggView : UIAniBaseView
  {
    public override void initView()
    {
      base.initView();
      InitUi();
    }

    public Text m_price_Text;
    public Text m_buyLimit_Text;
    public Text m_countDown_Text;
    public GameObject m_BreakEggBgRoot_GameObject;
    public GameObject m_BreakEggRoot_GameObject;
    public Text m_breakEggDesc_Text;
    public GameObject m_closeBreakEgg_GameObject;
    public Animator m_EggEff0_Animator;
    public Animator m_EggEff1_Animator;
    public Animator m_EggEff2_Animator;
    public Text m_EggText0_Text;
    public Text m_EggText1_Text;
    public Text m_EggText2_Text;
    public Text m_leftTipText_Text;
    public Text m_rightTipText_Text;
    public GameObject m_ContentRoot_GameObject;
    /// <summary>
    /// Reset comes first, then successive CurrentObject calls fill the fields, so the code relies
    /// on the calls returning the stored objects in this exact sequence; adding, removing or
    /// reordering a line shifts every later field, and a type mismatch makes the as cast yield null
    /// rather than throw.
    /// </summary>
    public void InitUi()
    {
      UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

      mUIRuntimeComponents.Reset();
      m_price_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_buyLimit_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_countDown_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_BreakEggBgRoot_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
      m_BreakEggRoot_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
      m_breakEggDesc_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_closeBreakEgg_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
      m_EggEff0_Animator = mUIRuntimeComponents.CurrentObject() as Animator;
      m_EggEff1_Animator = mUIRuntimeComponents.CurrentObject() as Animator;
      m_EggEff2_Animator = mUIRuntimeComponents.CurrentObject() as Animator;
      m_EggText0_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_EggText1_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_EggText2_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_leftTipText_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_rightTipText_Text = mUIRuntimeComponents.CurrentObject() as Text;
      m_ContentRoot_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
    }

    /// <summary>
    /// Hooks OnButtonClick onto every MButton listed by this object's UIRuntimeComponents and keeps
    /// them in ButtonList so UnRegisterButton can detach them on destroy.
    /// </summary>
    private void RegisterButton()
    {
      UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

      ButtonList = mUIRuntimeComponents.ButtonList;
      for (int i = ButtonList.Count - 1; i >= 0; i--)
      {
        MButton mButton = ButtonList[i];
        AddButtonListener(mButton);
      }
    }

    /// <summary>
    /// Walks backwards because RemoveButtonListener removes each button from ButtonList; walking
    /// forwards would skip the element that slides into each freed index.
    /// </summary>
    private void UnRegisterButton()
    {
      for (int i = ButtonList.Count - 1; i >= 0; i--)
      {
        MButton mButton = ButtonList[i];
        RemoveButtonListener(mButton);
      }
      ButtonList.Clear();
      ButtonList.TrimExcess();
    }

    /// <summary>
    /// Removing existing listeners before adding OnButtonClick keeps a button from firing the
    /// handler twice if it is registered again; a null button is ignored and a button already in
    /// ButtonList is not added a second time.
    /// </summary>
    public void AddButtonListener(MButton mButton)
    {
      if (mButton != null)
      {
        if (!ButtonList.Contains(mButton))
        {
          ButtonList.Add(mButton);
        }
        mButton.RemoveAllListeners();
        mButton.AddListener(OnButtonClick);
      }
    }
    /// <summary>
    /// Clears every listener on the button's onClick, not only OnButtonClick, then drops the button
    /// from ButtonList; null is ignored.
    /// </summary>
    public void RemoveButtonListener(MButton mButton)
    {
      if (mButton != null)
      {
        mButton.onClick.RemoveAllListeners();
        ButtonList.Remove(mButton);
      }
    }

    /// <summary>
    /// InitView reads the m_ widget fields, so InitUi must already have filled them by the time
    /// Awake reaches this call.
    /// </summary>
    protected override void Awake()
    {
      base.Awake();
      RegisterButton();
      InitView();
    }

    /// <summary>
    /// Buttons currently wired to OnButtonClick; replaced by RegisterButton and emptied by
    /// UnRegisterButton.
    /// </summary>
    private List<MButton> ButtonList = new List<MButton>();
    public void RegisterEventHandler()
    {
    }

    public void UnRegisterEventHandler()
    {
    }

    protected override void OnEnable()
    {
      base.OnEnable();
    }

    protected override void OnDisable()
    {
      base.OnDisable();
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      UnRegisterButton();
    }

    #region Event Listener
    /// <summary>
    /// Each registration here has a matching Unregister in OnRemoveListener with the same handler;
    /// keep both lists in step when adding or changing an event.
    /// </summary>
    public override void OnAddListener()
    {
      EventCenter.Instance.Register(UIEventType.UI_LUCKY_EGG_BREAK_RESULT, OnBreakEgg);
      EventCenter.Instance.Register(UIEventType.UI_LUCKY_EGG_CHANGE_TO_BREAK, OnChangeToBreakEgg);
      EventCenter.Instance.Register(UIEventType.UI_LUCKY_EGG_REFRESH_INFO, OnRefreshLuckyEgg);
      EventCenter.Instance.Register(1303, HandBuyResult);
      EventCenter.Instance.Register(UIEventType.UI_PAY_CANCEL_BY_USER, CancleChargeing);
      EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
    }

    public override void OnRemoveListener()
    {
      EventCenter.Instance.Unregister(UIEventType.UI_LUCKY_EGG_BREAK_RESULT, OnBreakEgg);
      EventCenter.Instance.Unregister(UIEventType.UI_LUCKY_EGG_CHANGE_TO_BREAK, OnChangeToBreakEgg);
      EventCenter.Instance.Unregister(UIEventType.UI_LUCKY_EGG_REFRESH_INFO, OnRefreshLuckyEgg);
      EventCenter.Instance.Unregister(1303, HandBuyResult);
      EventCenter.Instance.Unregister(UIEventType.UI_PAY_CANCEL_BY_USER, CancleChargeing);
      EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySuccess);
    }

    #endregion

    #region OnButtonClick
    /// <summary>
    /// Values carried by MButton.eventID, which OnButtonClick matches as raw numbers: 2 buy, 3
    /// rule, 4 close, 9 closeBreakEgg, and for the eggs 7 selects egg index 0, 6 index 1 and 8
    /// index 2; Image1 and Image2 fall to the default case and do nothing.
    /// </summary>
    private enum MButtonEventID : int
    {
      Image1 = 1,
      buy = 2,
      rule = 3,
      close = 4,
      Image2 = 5,
      Egg1 = 6,
      Egg0 = 7,
      Egg2 = 8,
      closeBreakEgg = 9,
    }
    #endregion

    /// <summary>
    /// Fills the buy page from LuckyEggInfo, restarts the countdown, rebuilds the egg lists and,
    /// when haveBuy is set, opens on the break page; for example price 6, remain 1 and buyLimit 3
    /// show "6元" and "每日限购 1/3".
    /// </summary>
    public void InitView()
    {
      m_price_Text.text = string.Format("{0}元", MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product.price.ToString());
      m_buyLimit_Text.text = string.Format("每日限购 {0}/{1}", MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product.remain.ToString(), MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product.buyLimit.ToString());
      // Only one countdown may run: stopping the old coroutine first keeps repeated InitView calls
      // from stacking timers that all write to m_countDown_Text.
      if (tCoroutine != null)
      {
        StopCoroutine(tCoroutine);
      }
      tCoroutine = StartCoroutine(GameCommon.CountDown(m_countDown_Text, MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.countdown, "剩余时间：", null));

      GameObjectEx.SetActiveEx(m_closeBreakEgg_GameObject, false);
      m_leftTipText_Text.text = MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product.desc;
      m_breakEggDesc_Text.text = MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.eggDesc;
      m_rightTipText_Text.text = MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.eggDesc;

      // Cleared before refilling so each list holds exactly the three eggs in index order 0, 1, 2,
      // the same order in which eggIndex and the rewards array are read.
      EggAnimList.Clear();
      EggAnimList.Add(m_EggEff0_Animator);
      EggAnimList.Add(m_EggEff1_Animator);
      EggAnimList.Add(m_EggEff2_Animator);
      EggTextList.Clear();
      EggTextList.Add(m_EggText0_Text);
      EggTextList.Add(m_EggText1_Text);
      EggTextList.Add(m_EggText2_Text);

      CheckPopMode();

      // A player who has already bought lands on the break page with the content page hidden.
      if (MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.haveBuy)
      {
        GameObjectEx.SetActiveEx(m_BreakEggRoot_GameObject, true);
        GameObjectEx.SetActiveEx(m_BreakEggBgRoot_GameObject, true);
        GameObjectEx.SetActiveEx(m_ContentRoot_GameObject, false);
      }
    }
    public void SetView()
    {

    }

    /// <summary>
    /// Handle of the countdown started in InitView; also stopped when the window closes through
    /// case 4 or case 9.
    /// </summary>
    private Coroutine tCoroutine;
    /// <summary>
    /// True from the start of a break animation until the other eggs' values are shown; blocks
    /// re-entry of OnBreakEgg.
    /// </summary>
    bool isBreaking = false;
    /// <summary>
    /// Index i holds egg i's animator and value text; the break result's rewards must have an entry
    /// for every index below Count.
    /// </summary>
    private List<Animator> EggAnimList = new List<Animator>(3);
    private List<Text> EggTextList = new List<Text>(3);

    /// <summary>
    /// Reveals the chosen egg, then the rest, on a fixed timeline: at 0 s the chosen egg shows its
    /// reward image and plays the smash clip, at 1.1 s its count appears, at 2 s a reward popup
    /// opens, and only after the user confirms do the other eggs play their unclaimed clip, with
    /// their counts 0.3 s later; for example eggIndex 1 reveals egg 1 first, then eggs 0 and 2.
    /// </summary>
    private void OnBreakEgg()
    {
      if (isBreaking)
        return;
      isBreaking = true;

      int idx = MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult.eggIndex;
      // A null or empty fullType falls back to "low"; the value names a child under the egg's
      // Jiangli/JL_Image, so every value the server can send needs a matching child there.
      string fullType = "low";
      if (!string.IsNullOrEmpty(MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult.rewards[idx].fullType))
      {
        fullType = MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult.rewards[idx].fullType;
      }
      GameObjectEx.SetActiveEx(EggAnimList[idx].transform.Find(string.Format("Jiangli/JL_Image/{0}", fullType)).gameObject, true);
      EggAnimList[idx].Play("ddz_xyjd_zd_egg_ZaDan");

      GameCommon.DelayCallBack(1.1f, () => {
        EggTextList[idx].text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult.rewards[idx].count);
        GameObjectEx.SetActiveEx(EggTextList[idx].gameObject, true);
      });

      GameCommon.DelayCallBack(2f, () => {
        List<RewardItem> rewardItemList = new List<RewardItem>();
        Reward reward = MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult.rewards[idx];
        rewardItemList.Add(new RewardItem(reward.itemId, reward.pic, reward.desc, reward.count));
        // The popup's confirm callback drives the second half of the reveal, so the other eggs
        // stay hidden until the user closes it.
        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItemList, delegate ()
        {
          UIRewardPopupsMgr.Instance.CloseWindowNormal();

          for (int i = 0; i < EggAnimList.Count; i++)
          {
            if (i != idx)
            {
              string fullType = "low";
              if (!string.IsNullOrEmpty(MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult.rewards[i].fullType))
              {
                fullType = MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult.rewards[i].fullType;
              }
              GameObjectEx.SetActiveEx(EggAnimList[i].transform.Find(string.Format("Jiangli/JL_Image/{0}", fullType)).gameObject, true);
              EggAnimList[i].Play("ddz_xyjd_zd_egg_Weihuode");
            }
          }


          GameCommon.DelayCallBack(0.3f, () =>
          {
            for (int i = 0; i < EggTextList.Count; i++)
            {
              if (i != idx)
              {
                EggTextList[i].text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult.rewards[i].count);
                GameObjectEx.SetActiveEx(EggTextList[i].gameObject, true);
              }
            }

            // isBreaking clears only here, at the very end, together with showing the close
            // button, so a break event arriving during the sequence is dropped.
            isBreaking = false;
            GameObjectEx.SetActiveEx(m_closeBreakEgg_GameObject, true);
          });
        }, "确定", null, "", null, null);
      });
    }

    /// <summary>
    /// Switches to the break page: clears the pending charge, sets every egg to its idle clip and
    /// shows both break panels.
    /// </summary>
    private void OnChangeToBreakEgg()
    {
      _isCharging = false;

      for (int i = 0; i < EggAnimList.Count; i++)
      {
        EggAnimList[i].Play("ddz_xyjd_zd_egg_Idle02");
      }
      GameObjectEx.SetActiveEx(m_BreakEggRoot_GameObject, true);
      GameObjectEx.SetActiveEx(m_BreakEggBgRoot_GameObject, true);
    }

    /// <summary>
    /// Reapplies the texts InitView sets except the left tip and countdown; when haveBuy is set it
    /// also clears the charge flag and swaps the content page for the break page.
    /// </summary>
    private void OnRefreshLuckyEgg()
    {
      m_price_Text.text = string.Format("{0}元", MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product.price.ToString());
      m_buyLimit_Text.text = string.Format("每日限购 {0}/{1}", MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product.remain.ToString(), MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product.buyLimit.ToString());
      m_breakEggDesc_Text.text = MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.eggDesc;
      m_rightTipText_Text.text = MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.eggDesc;
      if (MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.haveBuy)
      {
        _isCharging = false;
        GameObjectEx.SetActiveEx(m_BreakEggRoot_GameObject, true);
        GameObjectEx.SetActiveEx(m_BreakEggBgRoot_GameObject, true);
        GameObjectEx.SetActiveEx(m_ContentRoot_GameObject, false);
      }
    }

    /// <summary>
    /// Anchors the gift tip for GiftType.LuckyEgg on the parent of the right tip text.
    /// </summary>
    private void CheckPopMode()
    {
      Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_rightTipText_Text.transform.parent, null, GiftType.LuckyEgg);
    }

    /// <summary>
    /// param is '#'-separated with the result code first, and that field must parse as an int; any
    /// code other than 0 ends the pending charge, so "0#x" leaves _isCharging set while "5#x"
    /// clears it.
    /// </summary>
    private void HandBuyResult(string param)
    {
      int buyResult = int.Parse(param.Split('#')[0]);
      if (buyResult != 0)
      {
        _isCharging = false;
      }
    }

    private void CancleChargeing()
    {
      _isCharging = false;
    }

    /// <summary>
    /// Set only by a direct purchase in OnButtonClick; cleared by a non-zero buy result, a user
    /// cancel, a matching gift success, the switch to the break page and a refresh reporting
    /// haveBuy. While set, the buy and close buttons do nothing.
    /// </summary>
    private bool _isCharging = false;
    /// <summary>
    /// Successes for other products are ignored, so only a payment for the current lucky egg
    /// product ends the charge; a null LuckyEggInfo leaves the flag untouched.
    /// </summary>
    private void BuySuccess(string proId)
    {
      LuckyEggInfoResult luckyEggInfo = MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo;
      if (luckyEggInfo != null && proId == luckyEggInfo.product.productId)
      {
        _isCharging = false;
      }
    }

    public void OnButtonClick(MButton mButton)
    {
      if (mButton == null)
      {
        return;
      }
      if (mButton.HasBeenClicked())
      {
        return;
      }

      switch (mButton.eventID)
      {
        case 2:
          if (_isCharging)
          {
            return;
          }
          SoundMgr.Instance.PlayVoice("btn_click_positive", null);
          LuckyEggProduct product = MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product;
          // An exchange product is compared against the diamond balance: with enough diamonds it
          // is bought directly, otherwise the store is asked for payment methods given price and
          // balance, so price 6 with 4 diamonds takes the query path; this branch leaves
          // _isCharging unset.
          if (product.buyType == "exchange")
          {
            if (UserData.Instance.diamond >= product.price)
            {
              StoreMgr.Instance.BuyProduct(product.buyType, product.productId, product.price.ToString(), product.name, "1", "", SKProductType.XYNormal);
            }
            else
            {
              string orderExtraInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(product.buyType, product.productId, product.name, product.price.ToString(), "", "", "1", "");
              MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(product.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", orderExtraInfo);
            }
            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", product.productId, product.price.ToString());
            MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", "hall", "buy_left", product.productId, product.price.ToString());
          }
          else
          {
            // Marked before BuyProduct so further buy or close clicks are ignored until one of the
            // result events clears the flag.
            _isCharging = true;
            MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", product.productId, product.price.ToString(), product.name, "1", "", SKProductType.XYNormal);
            MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("operate_activity", product.productId, product.price.ToString());
            MonoSingleton<GAHelper>.Instance.GAInfiniteCoinGiftPop("click", "hall", "buy_left", product.productId, product.price.ToString());
          }
          break;
        case 3:
          {
            BaseConfigItem item;
            // The rule key is built from the price, so price 6 gives luckyEgg6; when no entry
            // exists for the current price the luckyEgg6 entry is used, and if that is missing too
            // no window opens. Title and content are each optional.
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out item, 
              string.Format("luckyEgg{0}", MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.product.price)))
            {
              CommonRuleViewData data = new CommonRuleViewData();
              string title;
              if (item.TryGetString(out title, "title"))
              {
                data.title = title;
              }
              string content;
              if (item.TryGetString(out content, "content"))
              {
                data.content = content;
              }
              MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
            }
            else
            {
              BaseConfigItem item1;
              if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out item1, "luckyEgg6"))
              {
                CommonRuleViewData data = new CommonRuleViewData();
                string title;
                if (item1.TryGetString(out title, "title"))
                {
                  data.title = title;
                }
                string content;
                if (item1.TryGetString(out content, "content"))
                {
                  data.content = content;
                }
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
              }
            }
          }
          break;
        case 7:
          // Each egg button sends the index of its egg; ID 7 is egg 0 and ID 6 is egg 1.
          MonoSingleton<LuckyEggManager>.Instance.SendLuckyEggBreakEggMsg(0);
          break;
        case 6:
          MonoSingleton<LuckyEggManager>.Instance.SendLuckyEggBreakEggMsg(1);
          break;
        case 8:
          MonoSingleton<LuckyEggManager>.Instance.SendLuckyEggBreakEggMsg(2);
          break;
        // Closing is refused while a direct charge is pending. After the window closes,
        // OpenLuckyEggOnLogin, when set, is reset and the login-to-hall pop list is requested, and
        // OpenLuckyEggOnPopWindow, when set, is reset and UI_PUSH_WINDOW_CLOSED is sent.
        case 4:
          if (_isCharging)
          {
            return;
          }
          if (tCoroutine != null)
          {
            StopCoroutine(tCoroutine);
          }
          MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyEggView>();
          if (MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnLogin)
          {
            MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnLogin = false;
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_LOGIN_TO_HALL, "");
          }
          if (MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnPopWindow)
          {
            MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnPopWindow = false;
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
          }
          break;
        case 9:
          // With reconnect set, closing the break page closes the whole window as case 4 does but
          // without the charge check; otherwise the window stays open, requests fresh info, hides
          // the break panels and egg values and returns the eggs to idle.
          if (MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.reconnect)
          {
            if (tCoroutine != null)
            {
              StopCoroutine(tCoroutine);
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyEggView>();
            if (MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnLogin)
            {
              MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnLogin = false;
              Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_LOGIN_TO_HALL, "");
            }
            if (MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnPopWindow)
            {
              MonoSingleton<LuckyEggManager>.Instance.OpenLuckyEggOnPopWindow = false;
              EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            }
          }
          else
          {
            MonoSingleton<LuckyEggManager>.Instance.SendLuckyEggInfoMsg(false);
            GameObjectEx.SetActiveEx(m_BreakEggRoot_GameObject, false);
            GameObjectEx.SetActiveEx(m_BreakEggBgRoot_GameObject, false);

            for (int i = 0; i < EggTextList.Count; i++)
            {
              GameObjectEx.SetActiveEx(EggTextList[i].gameObject, false);
            }
            for (int i = 0; i < EggAnimList.Count; i++)
            {
              // Turns off every reward image child, including the fullType child OnBreakEgg
              // activated, so the next reveal starts with none showing.
              Transform rewardRoot = EggAnimList[i].transform.Find("Jiangli/JL_Image");
              for (int j = 0; j < rewardRoot.childCount; j++)
              {
                GameObjectEx.SetActiveEx(rewardRoot.GetChild(j).gameObject, false);
              }
              EggAnimList[i].Play("ddz_xyjd_zd_egg_Idle02");
            }
          }
          break;
        default:
          break;
      }
    }
  }
}
