/*
 * Drives one lucky hunt box card. It binds its widgets and fills them from UILuckyHuntMgr box
 * data: the key count, the daily key progress row or the next-week bonus text. It also routes taps
 * on its three buttons. Awake hides the card, binds the fields and hooks up the buttons and the
 * click-state event. InitData stores the box type that the click handler reads, and
 * UpdateOneBoxInfo shows the card only after the manager returns info for a type. Taps are ignored
 * while an UI_LUCKY_HUNT_CHANGE_BTN_CLICK_STATE event has set canClickBtn to false.
 */
using DDZ;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using EvmeTia;
using System.Linq;

namespace DDZ.UI
{
  public class LuckyHuntBoxItem : DDZMonoBehaviour
  {
    //开箱按钮，去猎场，钥匙获取方式，进度时间，箱子道具，tipBtn，goBtn,去开箱提示，完成提示
    public UnityEngine.UI.Image m_boxIcon_Image;
    public UnityEngine.UI.Text m_propCount_Text;
    public UnityEngine.UI.Text m_nextTip_Text;
    public UnityEngine.GameObject m_getWay_GameObject;
    public UnityEngine.UI.Text m_getWayTxt_Text;
    public UnityEngine.RectTransform m_date_RectTransform;
    public UnityEngine.GameObject m_prop_GameObject;
    public MButton m_tipBtn_MButton;
    public MButton m_goBtn_MButton;
    public UnityEngine.GameObject m_openTip_GameObject;
    public UnityEngine.GameObject m_finishTip_GameObject;
    public MButton m_boxBtn_MButton;
    public UnityEngine.UI.Image m_prop_Image;

    public UnityEngine.GameObject m_Eff_lizi_muxiang_GameObject;
    public UnityEngine.GameObject m_Eff_lizi_yinxiang_GameObject;
    public UnityEngine.GameObject m_Eff_lizi_jinxiang_GameObject;
    public UnityEngine.GameObject m_Eff_lizi_Key_mu_GameObject;
    public UnityEngine.GameObject m_Eff_lizi_Key_yin_GameObject;
    public UnityEngine.GameObject m_Eff_lizi_Key_Jin_GameObject;
    public UnityEngine.GameObject m_yaoshi_bao_GameObject;
    public UnityEngine.RectTransform m_keyStartPos_RectTransform;
    public UnityEngine.RectTransform m_keyEndPos_RectTransform;
    public UnityEngine.GameObject m_addition_GameObject;
    public UnityEngine.UI.Text m_boxAddCount_Text;
    public UnityEngine.UI.Text m_boxAddTips_Text;
    public UnityEngine.RectTransform m_keyContrPos_RectTransform;
    public UnityEngine.UI.Text m_keyTypeTip_Text;

    public void InitUi()
    {
      // Each CurrentObject call after Reset is assigned to the next field, so the field order here
      // must match the order the component returns its objects. An entry of a different type
      // leaves its field null because of the as cast.
      UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
      mUIRuntimeComponents.Reset();
      m_boxIcon_Image = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
      m_propCount_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
      m_nextTip_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
      m_getWay_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_getWayTxt_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
      m_date_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
      m_prop_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_tipBtn_MButton = mUIRuntimeComponents.CurrentObject() as MButton;
      m_goBtn_MButton = mUIRuntimeComponents.CurrentObject() as MButton;
      m_openTip_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_finishTip_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_boxBtn_MButton = mUIRuntimeComponents.CurrentObject() as MButton;
      m_prop_Image = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
      m_Eff_lizi_muxiang_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_Eff_lizi_yinxiang_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_Eff_lizi_jinxiang_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_Eff_lizi_Key_mu_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_Eff_lizi_Key_yin_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_Eff_lizi_Key_Jin_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_yaoshi_bao_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_keyStartPos_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
      m_keyEndPos_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
      m_addition_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
      m_boxAddCount_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
      m_boxAddTips_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
      m_keyContrPos_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
      m_keyTypeTip_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
    }

    /// <summary>
    /// RegisterButton points this at the component's own ButtonList, so adding or removing entries
    /// here changes that shared list.
    /// </summary>
    List<MButton> ButtonList = new List<MButton>();
    private enum MButtonEventID
    {
      _goBtn = 1,
      boxBtn = 2,
      tipBtn = 3,
    }

    /// <summary>
    /// Only InitData sets this. OnButtonClick uses it to pick the destination and sends it as the
    /// analytics and event payload.
    /// </summary>
    string boxType = "";

    /// <summary>
    /// Gates all three buttons. InitView resets it to true and ChangeClickBtnState switches it.
    /// </summary>
    private bool canClickBtn = true;

    private void RegisterButton()
    {
      UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
      ButtonList = mUIRuntimeComponents.ButtonList;
      // AddButtonListener appends only buttons that are not yet in the list, so walking the list
      // while registering creates no duplicate entries.
      for (var i = ButtonList.Count - 1; i >= 0; i--)
      {
        var mButton = ButtonList[i];
        AddButtonListener(mButton);
      }
    }
    private void UnRegisterButton()
    {
      // Walks backwards because RemoveButtonListener removes the current entry, and this keeps the
      // indices still to be visited from shifting.
      for (var i = ButtonList.Count - 1; i >= 0; i--)
      {
        var mButton = ButtonList[i];
        RemoveButtonListener(mButton);
      }
      ButtonList.Clear();
      ButtonList.TrimExcess();
    }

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
    public void RemoveButtonListener(MButton mButton)
    {
      if (mButton != null)
      {
        mButton.onClick.RemoveAllListeners();
        ButtonList.Remove(mButton);
      }
    }

    /// <summary>
    /// InitView hides the card until UpdateOneBoxInfo finds data. The click-state handler is
    /// registered here and removed only in OnDestroy, so the hidden card still receives those
    /// events.
    /// </summary>
    protected void Awake()
    {
      InitView();
      RegisterButton();
      RegisterEventHandler();
    }
    public void RegisterEventHandler()
    {
      EventCenter.Instance.Register(UIEventType.UI_LUCKY_HUNT_CHANGE_BTN_CLICK_STATE, ChangeClickBtnState);
    }
    public void UnRegisterEventHandler()
    {
      EventCenter.Instance.Unregister(UIEventType.UI_LUCKY_HUNT_CHANGE_BTN_CLICK_STATE, ChangeClickBtnState);
    }
    protected void OnDestroy()
    {
      UnRegisterButton();
      UnRegisterEventHandler();
    }

    public void InitView()
    {
      gameObject.SetActiveEx(false);
      canClickBtn = true;
      InitUi();
    }

    /// <summary>
    /// OnButtonClick handles "copper", "silver" and "gold". With any other value, goBtn only tracks
    /// analytics and opens no window.
    /// </summary>
    public void InitData(string type)
    {
      boxType = type;
    }



    //按钮点击事件
    public void OnButtonClick(MButton mButton)
    {
      if (mButton == null)
        return;
      if (mButton.HasBeenClicked())
        return;

      // Taps that arrive while canClickBtn is false are dropped completely, including their
      // analytics tracking.
      if (!canClickBtn)
      {
        return;
      }

      var subId = mButton.eventID;
      switch (subId)
      {
        // Sends the player to where keys for this box type are earned. Copper and silver close the
        // lucky hunt main view if it is open, then open another window. Gold opens the in-game
        // store on top and, in its open callback, sends event 1100 and asks for the "diamond" tab.
        case (int)MButtonEventID._goBtn:
          GameCommon.ColorDebug("coder say goto 其他页面");
          string[] keyArr = { "card1", "task", "card2", boxType };
          MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_hunt_main", keyArr);
          if (boxType == "copper")
          {
            if (DDZUIMgr.Instance.GetWindowActive<UILuckyHuntView>())
            {
              DDZUIMgr.Instance.CloseWindow<UILuckyHuntView>(true);
            }
            DDZUIMgr.Instance.OpenWindow<UIBulletinActivityView>();

          }
          else if (boxType == "silver")
          {
            if (DDZUIMgr.Instance.GetWindowActive<UILuckyHuntView>())
            {
              DDZUIMgr.Instance.CloseWindow<UILuckyHuntView>(true);
            }
            DDZUIMgr.Instance.OpenWindow<UIModeView>();
          }
          else if (boxType == "gold")
          {
            DDZUIMgr.Instance.OpenWindow<UIStoreViewInGame>((view) =>
            {
              EventCenter.Instance.SendEvent(1100);
              EventCenter.Instance.SendEvent(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "diamond");
            }
            );

          }

          break;
        case (int)MButtonEventID.boxBtn:
          // Opens the reward view only if it is not already showing, so repeated taps do not
          // reopen it. curOpenBoxType is written before the window is opened.
          if (!DDZUIMgr.Instance.GetWindowActive<UILuckyHuntRewardView>())
          {
            string[] adbArr = { "card1", "room", "card2", boxType };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_hunt_main", adbArr);
            UILuckyHuntMgr.Instance.curOpenBoxType = boxType;
            DDZUIMgr.Instance.OpenWindow<UILuckyHuntRewardView>();
          }
          break;
        case (int)MButtonEventID.tipBtn:
          string[] aaaArr = { "card1", "prize", "card2", boxType };
          MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_hunt_main", aaaArr);
          // Broadcasts the tip request with the box type; the card itself shows nothing for this
          // button.
          EventCenter.Instance.SendEvent(UIEventType.UI_LUCKY_HUNT_CLICK_BOX_TIP, boxType);
          break;
      }
    }

    //根据类型刷新钥匙数
    public void UpdateKeyCount(int keyCount, string type = "")
    {
      // Subtracts the keys recorded in keyNumChanged for this type from the given count. For
      // example, keyCount 5 with 2 recorded shows "x3". An empty or unrecognised type leaves
      // localKeyCount at 0, so keyCount is shown unchanged.
      int localKeyCount = 0;
      if (type.Equals("gold"))
      {
        localKeyCount = UILuckyHuntMgr.Instance.luckyHuntInfo.keyNumChanged[UILuckyHuntMgr.GOLDEN_BOX_NAME];
      }
      else if (type.Equals("silver"))
      {
        localKeyCount = UILuckyHuntMgr.Instance.luckyHuntInfo.keyNumChanged[UILuckyHuntMgr.SILVER_BOX_NAME];
      }
      else if (type.Equals("copper"))
      {
        localKeyCount = UILuckyHuntMgr.Instance.luckyHuntInfo.keyNumChanged[UILuckyHuntMgr.WOOD_BOX_NAME];

      }
      // Only a positive recorded change is subtracted; zero or a negative value leaves the count
      // as passed in.
      if (localKeyCount > 0)
      {
        keyCount = keyCount - localKeyCount;
      }
      m_propCount_Text.text = string.Format("x{0}", keyCount);
    }

    //刷新单个箱子
    public void UpdateOneBoxInfo(string boxType)
    {
      // The parameter hides the boxType field, and clicks keep using the value set by InitData. A
      // null box info returns before the card is shown, so the card keeps whatever visibility it
      // had.
      LuckyHuntBoxInfo curBoxInfo = UILuckyHuntMgr.Instance.GetBoxInfo(boxType);
      if (curBoxInfo == null)
      {
        return;

      }
      gameObject.SetActiveEx(true);
      // The icon depends on the type and the opened state. For example, "gold" with rewarded 0
      // loads icon_xyjk_gold_0.png.
      string spritePath = string.Format("UI/Atlas/luckyHunt/main/icon_xyjk_{0}_{1}.png", boxType, curBoxInfo.rewarded);
      GameCommon.LoadImage(m_boxIcon_Image, spritePath, ImageSizeType.None);

      // rewarded 0 shows the key, its count and the daily row. rewarded 1 hides them and shows
      // next-week bonus text. Any other value runs neither branch and leaves those widgets as they
      // were last set.
      if (curBoxInfo.rewarded == 0)
      {
        m_prop_GameObject.SetActiveEx(true);
        GameCommon.LoadImageByItemId(m_prop_Image, "item", curBoxInfo.keyItemId, "imagePath");
        UpdateKeyCount(curBoxInfo.keyNum, boxType);
        m_openTip_GameObject.SetActiveEx(false);
        m_nextTip_Text.gameObject.SetActiveEx(false);
        // todayStatus 0 shows how to get today's key, with a caption for the box type. 1 shows the
        // finished tip. Any other value hides both.
        m_getWay_GameObject.SetActiveEx(curBoxInfo.todayStatus == 0);
        m_finishTip_GameObject.SetActiveEx(curBoxInfo.todayStatus == 1);
        if (curBoxInfo.todayStatus == 0)
        {
          m_getWayTxt_Text.text = curBoxInfo.keyObtainWay;
          string tipStr = "";
          if (boxType == "copper")
            tipStr = "木钥匙获取方式";
          else if (boxType == "silver")
            tipStr = "银钥匙获取方式";
          else if (boxType == "gold")
            tipStr = "金钥匙获取方式";
          m_keyTypeTip_Text.text = tipStr;
        }
        m_date_RectTransform.gameObject.SetActiveEx(true);
        // Entry i of keyObtain drives the child named "day{i+1}", so entry 0 maps to "day1". That
        // child must exist and have normal, expire, current, over and dateTxt children. Otherwise
        // Find returns null and the next member access throws.
        for (int i = 0; i < curBoxInfo.keyObtain.Count; i++)
        {
          //0过期 1完成 2当天 3未到
          int status = curBoxInfo.keyObtain[i];
          Transform dayObj = m_date_RectTransform.Find("day" + (i + 1).ToString());
          GameObject normalObj = dayObj.Find("normal").gameObject;
          GameObject expireObj = dayObj.Find("expire").gameObject;
          GameObject currentObj = dayObj.Find("current").gameObject;
          GameObject overObj = dayObj.Find("over").gameObject;
          Text dateTxt = dayObj.Find("dateTxt").GetComponent<Text>();

          // The date text is hidden only for completed days. Statuses 0 to 3 each show exactly one
          // state object, and any other status shows none of them.
          dateTxt.gameObject.SetActiveEx(status != 1);
          normalObj.SetActiveEx(status == 3);
          expireObj.SetActiveEx(status == 0);
          currentObj.SetActiveEx(status == 2);
          overObj.SetActiveEx(status == 1);

          // Text stays black for statuses outside 0 to 3. It also stays black for status 3 when
          // the box type is none of the three known ones.
          Color textColor = Color.black;
          if (status == 0)
            textColor = new Color(89.0f / 255, 89.0f / 255, 89.0f / 255, 1);
          else if (status == 1)
            textColor = new Color(11.0f / 255, 104.0f / 255, 25.0f / 255, 1);
          else if (status == 2)
            textColor = new Color(162.0f / 255, 93.0f / 255, 32.0f / 255, 1);
          else if (status == 3)
          {
            if (boxType == "copper")
              textColor = new Color(78.0f / 255, 38.0f / 255, 34.0f / 255, 1);
            else if (boxType == "silver")
              textColor = new Color(32.0f / 255, 72.0f / 255, 0.625f, 1);
            else if (boxType == "gold")
              textColor = new Color(95.0f / 255, 18.0f / 255, 108.0f / 255, 1);
          }

          dateTxt.color = textColor;
        }
      }
      else if (curBoxInfo.rewarded == 1)
      {
        m_openTip_GameObject.SetActiveEx(true);
        m_date_RectTransform.gameObject.SetActiveEx(false);
        m_prop_GameObject.SetActiveEx(false);
        string textStr = "";
        for (int i = 0; i < curBoxInfo.nextWeekAdditionalPoint.Count; i++)
        {
          // Lines after the first are separated by a newline. An addition of 20 is shown as 120%.
          if (i >= 1)
            textStr += "\n";
          LuckyHuntNextAdditional item = curBoxInfo.nextWeekAdditionalPoint[i];
          string itemName;
          if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemName, item.itemId, "name"))
          {
            textStr += string.Format("下周{0}奖励<color=#FAEC5D>{1}%</color>", itemName, 100 + item.additional);
          }
          else
          {
            // A failed name lookup discards the text built so far, and later items still append to
            // the emptied string.
            textStr = "";
          }
        }
        m_nextTip_Text.text = textStr;
        m_nextTip_Text.gameObject.SetActiveEx(true);
        m_getWay_GameObject.SetActiveEx(false);
        m_finishTip_GameObject.SetActiveEx(false);

      }
      // The bonus badge appears only when additionalPoint is positive; for example, 15 shows
      // "15%".
      if (curBoxInfo.additionalPoint > 0)
      {
        m_addition_GameObject.SetActiveEx(true);
        m_boxAddCount_Text.text = string.Format("{0}%", curBoxInfo.additionalPoint);
        m_boxAddTips_Text.text = "金币加赠";
      }
      else
      {
        m_addition_GameObject.SetActiveEx(false);

      }
      // This child is looked up by name and must exist. It is active only for an unopened box.
      transform.Find("m_eff_yindao").gameObject.SetActiveEx(curBoxInfo.rewarded == 0);



      // Exactly one box effect is active for a known type. The key effects also require rewarded
      // 0.
      m_Eff_lizi_jinxiang_GameObject.SetActiveEx(boxType == "gold");
      m_Eff_lizi_yinxiang_GameObject.SetActiveEx(boxType == "silver");
      m_Eff_lizi_muxiang_GameObject.SetActiveEx(boxType == "copper");

      m_Eff_lizi_Key_Jin_GameObject.SetActiveEx((curBoxInfo.rewarded == 0) && (boxType == "gold"));
      m_Eff_lizi_Key_yin_GameObject.SetActiveEx((curBoxInfo.rewarded == 0) && (boxType == "silver"));
      m_Eff_lizi_Key_mu_GameObject.SetActiveEx((curBoxInfo.rewarded == 0) && (boxType == "copper"));
    }

    //更新是否可以打开箱子事件
    public void ChangeClickBtnState(int canClick = 1)
    {
      // Any value other than 1 blocks clicks, and the default of 1 allows them.
      canClickBtn = (1 == canClick);
    }


  }
}
