/*
 * Runs the top bar of a table screen in a three-round chip mode: a collapsible menu box at the top
 * right, a return button and a round and reward panel at the top left, and one extra button that
 * opens one of two windows. Awake finds every child by a fixed path, wires the button clicks and
 * registers two event-center handlers, which OnDestroy removes. Opening and closing the menu go
 * through SwitchMenuPart. It chains DOTween fades and scales with staggered delays, and it swaps
 * the menu button for the expanded part when a tween completes. updateState puts the box back into
 * a valid collapsed state. The round lights and reward text read curRound and curRoundScore from
 * GoFastContrlMgr.
 */
using DDZ.UI;
using DG.Tweening;
using System;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
  public class GoFastChipTopComment : BaseTableTopComment
  {
    private GameObject _btnBoxGo;
    private GameObject _boxPartGo;
    private Button _boxMenuBtn;
    private GameObject _boxMenu_redpoint;
    private Button _boxMenuCloseBtn;
    private Button _boxRuleBtn;
    private Button _boxSettingBtn;
    private Button _taskBtn;
    private GameObject _boxSetting_redpoint;
    private Button _boxDecorationBtn;
    private GameObject _boxDecoration_redpoint;
    private Image _imgMenubg;
    private GameObject _bubbleTip;
    private Button _btn_mask;
    private Button _MianshuBtn;
    private Text _MianshuDesc;
    private GameObject _MianshuTimeGo;
    private Text _MianshuTimeTxt;
    private GameObject chipRewardRoot;
    private GameObject chipRoundRoot;
    private Text chipRoundText;
    private Text chipRewardText;
    private GameObject chipRoundLight1;
    private GameObject chipRoundLight2;
    private GameObject chipRoundLight3;
    private bool isRestartGame;
    private bool isReturnTable;
    private const int RECORDER_NUM_COUNT = 13;
    private const string COLOR_STRING = "<color=#{0}>{1}</color>";
    private const string CARD_RECORDER_COLOR_0 = "B5A396";
    private const string CARD_RECORDER_COLOR_4 = "D41422";
    private const string CARD_RECORDER_COLOR_OTHER = "DA631B";
    private const string CARD_RECORDER_COLOR_BOMB_LAST = "D41422";
    private const string CARD_RECORDER_COLOR_BOMB_NEXT = "CD4212";
    /// <summary>
    /// Last value passed to updateState. It starts at 10, which is one of the states that method
    /// handles.
    /// </summary>
    private int curStat = 10;

    /// <summary>
    /// The flags are reset before base.Awake. The base call has to come before the lookups below,
    /// because topLeft and _returnBtn are not declared here and are read later in this method.
    /// </summary>
    private void Awake()
    {
      this.isRestartGame = false;
      this.isReturnTable = false;
      base.Awake();
      // All menu paths are relative to TopRight. Every child looked up here except BtnTask must
      // exist, because each chained .gameObject or GetComponent call on a null result from Find
      // throws.
      Transform transform = this.transform.Find("TopRight");
      this._btnBoxGo = transform.Find("BtnBox").gameObject;
      this._boxPartGo = this._btnBoxGo.transform.Find("downPart").gameObject;
      this._boxMenuBtn = this._btnBoxGo.transform.Find("BtnMenu").GetComponent<Button>();
      this._boxMenu_redpoint = this._btnBoxGo.transform.Find("BtnMenu/redpoint").gameObject;
      this._boxMenuCloseBtn = this._btnBoxGo.transform.Find("downPart/BtnMenuClose").GetComponent<Button>();
      this._boxRuleBtn = this._btnBoxGo.transform.Find("downPart/BtnRule").GetComponent<Button>();
      this._boxSettingBtn = this._btnBoxGo.transform.Find("downPart/BtnSetting").GetComponent<Button>();
      // BtnTask is optional. The null-conditional leaves _taskBtn null when it is missing, and
      // every later use checks for that.
      this._taskBtn = this._btnBoxGo.transform.Find("downPart/BtnTask")?.GetComponent<Button>();
      this._boxSetting_redpoint = this._boxSettingBtn.transform.Find("redpoint").gameObject;
      this._boxDecorationBtn = this._btnBoxGo.transform.Find("downPart/BtnDecoration").GetComponent<Button>();
      this._boxDecoration_redpoint = this._btnBoxGo.transform.Find("downPart/BtnDecoration/redpoint").gameObject;
      this._imgMenubg = this._btnBoxGo.transform.Find("downPart/img_menubg").GetComponent<Image>();
            // The button starts hidden, and nothing in this class shows it again. The description
            // and timer lookups below use the same child path.
            this._MianshuBtn = transform.transform.Find("btn_mianshu").GetComponent<Button>();
            this._MianshuBtn.gameObject.SetActive(false);
            this._MianshuBtn.onClick.AddListener(new UnityAction(this.OpenMianshu));
       
            this._MianshuDesc = transform.Find("btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<Text>();
            this._MianshuTimeGo = this._MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            this._MianshuTimeTxt = transform.transform.Find("btn_mianshu/btn_MianshuCommon/time/txt").GetComponent<Text>();
      this._returnBtn = this.topLeft.Find("BtnReturn").GetComponent<Button>();
      this.chipRewardRoot = this.topLeft.Find("chipRewardRoot").gameObject;
      this.chipRewardText = this.chipRewardRoot.transform.Find("reward").GetComponent<Text>();
      this.chipRoundRoot = this.topLeft.Find("chipRoundRoot").gameObject;
      this.chipRoundText = this.chipRoundRoot.transform.Find("roundTxt").GetComponent<Text>();
      this.chipRoundLight1 = this.chipRoundRoot.transform.Find("light1").gameObject;
      this.chipRoundLight2 = this.chipRoundRoot.transform.Find("light2").gameObject;
      this.chipRoundLight3 = this.chipRoundRoot.transform.Find("light3").gameObject;
      // The mask starts hidden. SwitchMenuPart shows it while the menu is open, so a tap on it can
      // close the menu.
      this._btn_mask = this._btnBoxGo.transform.Find("BtnTopMaskBg").GetComponent<Button>();
      this._btn_mask.gameObject.SetActive(false);
      GameCommon.RegisterButtonClickEvent(this._boxSettingBtn, btn =>
      {
          MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>(null, null);
          this.SwitchMenuPart(false);
      }, true, true);
      if (!Equals(_taskBtn, null))
        GameCommon.RegisterButtonClickEvent(this._taskBtn, btn => MonoSingleton<UITaskInTableMgr>.Instance.SendBaseInfo(false), true, true);
      GameCommon.RegisterButtonClickEvent(this._boxMenuBtn, btn => this.SwitchMenuPart(true), true, true);
      GameCommon.RegisterButtonClickEvent(this._boxMenuCloseBtn, btn => this.SwitchMenuPart(false), true, false);
      GameCommon.RegisterButtonClickEvent(this._boxRuleBtn, btn =>
      {
          MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleView>(null, null);
          this.SwitchMenuPart(false);
      }, true, false);
      GameCommon.RegisterButtonClickEvent(this._returnBtn, btn => this.ReturnBack(), true, false);
      GameCommon.RegisterButtonClickEvent(this._boxDecorationBtn, btn =>
      {
          this.DecorationBtnFunc();
          this.SwitchMenuPart(false);
      }, true, false);
      GameCommon.RegisterButtonClickEvent(this._btn_mask, btn =>
      {
          // The mask is shown as soon as opening starts, but _boxPartGo only becomes active when
          // the 0.1 s fade of the menu button completes. A tap in that first 0.1 s is therefore
          // ignored instead of starting a close.
          if (!this._boxPartGo.activeSelf)
              return;
          this.SwitchMenuPart(false);
      }, true, true);
      // Handlers are registered before the red points are cleared, so RefreshBindPhoneRed runs
      // both through the event and directly here.
      this.RegisterEvent();
      this.Updateredpoint();
      this.RefreshBindPhoneRed();
      // In fans match mode, or when there is no task button, the button and menu background keep
      // their prefab state. Otherwise the task button is shown and the background grows to 90 by
      // 400.
      if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode || Equals(_taskBtn, null))
        return;
      this._taskBtn.gameObject.SetActiveEx(true);
      this._imgMenubg.GetComponent<RectTransform>().sizeDelta = new Vector2(90f, 400f);
    }

    private void RegisterEvent()
    {
      EventCenter.Instance.Register(UIEventType.UI_BIND_PHONE_RED, new EventCenter.EventNoneHandler(this.RefreshBindPhoneRed));
      EventCenter.Instance.Register(UIEventType.UI_BANKRUPT_TO_LOBBY, new EventCenter.EventNoneHandler(this.BankruptToLobby));
    }

    /// <summary>
    /// The delegates are built from the same two methods as in RegisterEvent, so the two methods
    /// must stay in step for removal to match.
    /// </summary>
    private void UnregisterEvent()
    {
      EventCenter.Instance.Unregister(UIEventType.UI_BIND_PHONE_RED, new EventCenter.EventNoneHandler(this.RefreshBindPhoneRed));
      EventCenter.Instance.Unregister(UIEventType.UI_BANKRUPT_TO_LOBBY, new EventCenter.EventNoneHandler(this.BankruptToLobby));
    }

    private void OnDestroy()
    {
      this.UnregisterEvent();
    }

    /// <summary>
    /// Always hides the setting red point and then the menu red point, whatever raised the event.
    /// </summary>
    private void RefreshBindPhoneRed()
    {
      this._boxSetting_redpoint.SetActiveEx(false);
      this.UpdateMenuredpoint();
    }

    /// <summary>
    /// true opens the menu and false closes it. The mask's visibility follows the argument at once,
    /// while the swap between the menu button and the expanded part waits for tween callbacks.
    /// </summary>
    private void SwitchMenuPart(bool switchDo)
    {
      this._btn_mask.gameObject.SetActive(switchDo);
      if (switchDo)
      {
        // Opening timeline: the menu button shrinks to 0.7 and fades out over 0.1 s. On completion
        // it is hidden, the expanded part is shown, and each entry is preset to a small scale, so
        // the staggered tweens below start growing from there.
        this._boxMenuBtn.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 0.1f);
        this._boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(0.0f, 0.1f).onComplete = () =>
        {
            this._boxMenuBtn.gameObject.SetActive(false);
            this._boxPartGo.SetActive(true);
            this._boxMenuCloseBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
            this._boxSettingBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
            this._boxDecorationBtn.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
            this._boxRuleBtn.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        };
        // The background fades in from 0.1 s to 0.22 s while stretching to 1.05 in Y. The second
        // scale tween starts at 0.22 s, exactly when the first ends, and settles it at 1 by 0.27
        // s.
        this._imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.12f).SetDelay<Tweener>(0.1f);
        this._imgMenubg.transform.DOScaleY(1.05f, 0.12f).SetDelay<Tweener>(0.1f);
        this._imgMenubg.transform.DOScaleY(1f, 0.05f).SetDelay<Tweener>(0.22f);
        // Each entry overshoots to 1.05 over 0.11 s and returns to 1 over 0.04 s. The starts are
        // staggered at 0.1, 0.13, 0.17, 0.2 and 0.23 s. For example, the close button peaks at
        // 0.21 s and is at rest by 0.25 s.
        this._boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay<Tweener>(0.1f);
        this._boxMenuCloseBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay<Tweener>(0.1f);
        this._boxMenuCloseBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay<Tweener>(0.21f);
        this._boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay<Tweener>(0.13f);
        this._boxSettingBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay<Tweener>(0.13f);
        this._boxSettingBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay<Tweener>(0.24f);
        this._boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay<Tweener>(0.17f);
        this._boxDecorationBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay<Tweener>(0.17f);
        this._boxDecorationBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay<Tweener>(0.28f);
        this._boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay<Tweener>(0.2f);
        this._boxRuleBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay<Tweener>(0.2f);
        this._boxRuleBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay<Tweener>(0.31f);
        if (!(_taskBtn != null))
          return;
        this._taskBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.11f).SetDelay<Tweener>(0.23f);
        this._taskBtn.transform.DOScale(new Vector3(1.05f, 1.05f, 1f), 0.11f).SetDelay<Tweener>(0.23f);
        // The task button's settle tween ends at 0.35 + 0.04 = 0.39 s. The entries' Animators are
        // enabled only at that point.
        this._taskBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.04f).SetDelay<Tweener>(0.35f).onComplete = () =>
        {
            // Unity's overloaded == also reports destroyed objects as null, so the callback does
            // nothing if the component was destroyed during the tweens.
            if (_boxMenuCloseBtn == null)
                return;
            this._boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = true;
            this._boxSettingBtn.transform.GetComponent<Animator>().enabled = true;
            this._boxDecorationBtn.transform.GetComponent<Animator>().enabled = true;
            this._boxRuleBtn.transform.GetComponent<Animator>().enabled = true;
            this._taskBtn.transform.GetComponent<Animator>().enabled = true;
        };
      }
      else
      {
        // Closing turns the Animators off first, before the scale and fade tweens below take over
        // the entry transforms.
        this._boxMenuCloseBtn.transform.GetComponent<Animator>().enabled = false;
        this._boxSettingBtn.transform.GetComponent<Animator>().enabled = false;
        this._boxDecorationBtn.transform.GetComponent<Animator>().enabled = false;
        this._boxRuleBtn.transform.GetComponent<Animator>().enabled = false;
        if (_taskBtn != null)
          this._taskBtn.transform.GetComponent<Animator>().enabled = false;
        // The background fades from 0.03 s to 0.21 s. Only on completion is the expanded part
        // hidden and the menu button reactivated, so both stay consistent if the tweens finish.
        this._imgMenubg.transform.GetComponent<CanvasGroup>().DOFade(0.0f, 0.18f).SetDelay<Tweener>(0.03f).onComplete =
           () =>
          {
              this._boxPartGo.SetActive(false);
              this._boxMenuBtn.gameObject.SetActive(true);
          };
        this._imgMenubg.transform.DOScaleY(0.25f, 0.16f).SetDelay<Tweener>(0.03f);
        if (_taskBtn != null)
        {
          // Entries shrink in roughly reverse order of opening: task and rule at 0 s, decoration
          // at 0.03 s, setting at 0.07 s and close at 0.09 s.
          this._taskBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
          this._taskBtn.transform.GetComponent<CanvasGroup>().DOFade(0.0f, 0.06f);
        }
        this._boxRuleBtn.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.07f);
        this._boxRuleBtn.transform.GetComponent<CanvasGroup>().DOFade(0.0f, 0.06f).SetDelay<Tweener>(0.01f);
        this._boxDecorationBtn.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.07f).SetDelay<Tweener>(0.03f);
        this._boxDecorationBtn.transform.GetComponent<CanvasGroup>().DOFade(0.0f, 0.06f).SetDelay<Tweener>(0.04f);
        this._boxSettingBtn.transform.DOScale(new Vector3(0f, 0.0f, 1f), 0.07f).SetDelay<Tweener>(0.07f);
        this._boxSettingBtn.transform.GetComponent<CanvasGroup>().DOFade(0.0f, 0.06f).SetDelay<Tweener>(0.08f);
        this._boxMenuCloseBtn.transform.DOScale(new Vector3(0f, 0.0f, 1f), 0.07f).SetDelay<Tweener>(0.09f);
        this._boxMenuCloseBtn.transform.GetComponent<CanvasGroup>().DOFade(0.0f, 0.06f).SetDelay<Tweener>(0.1f);
        // The menu button fades in from 0.16 s, overshoots to 1.1 by 0.22 s, and is back at 1 by
        // 0.25 s.
        this._boxMenuBtn.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.06f).SetDelay<Tweener>(0.16f);
        this._boxMenuBtn.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.06f).SetDelay<Tweener>(0.16f);
        this._boxMenuBtn.transform.DOScale(new Vector3(1f, 1f, 1f), 0.03f).SetDelay<Tweener>(0.22f);
      }
    }

    private void ReturnBack()
    {
      this.LeaveTable();
    }

    /// <summary>
    /// Showing the return button also hides the round and reward panels. Hiding it leaves those
    /// panels as they were.
    /// </summary>
    public void SetReturnBtnShow(bool isShow)
    {
      this._returnBtn.gameObject.SetActiveEx(isShow);
      if (!isShow)
        return;
      this.chipRewardRoot.SetActiveEx(false);
      this.chipRoundRoot.SetActiveEx(false);
    }

    private void DecorationBtnFunc()
    {
      // withAction is assigned before the type 2 list request is sent, so it is already in place
      // when anything that request triggers runs.
      Singleton<DecorationMgr>.Instance.withAction = DecorationGetListWithAction.WithOpenDescorationInGame;
      Singleton<DecorationMgr>.Instance.GetDecorationListByType(2);
    }

    /// <summary>
    /// Opens the two anchor windows, clears isTableToTable, and then sends the room-leave message.
    /// </summary>
    private void LeaveTable()
    {
      MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>(null, null);
      MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>(null, null);
      Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
      TableMsgSender.Instance.SendMsg_RoomLeave();
    }

    private void BankruptToLobby()
    {
      // Same steps as LeaveTable, but the TableManager flag is set first, before any window opens
      // or the leave message is sent.
      MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
      MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorPopView>(null, null);
      MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorBarrageView>(null, null);
      Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
      TableMsgSender.Instance.SendMsg_RoomLeave();
    }

    /// <summary>
    /// The state is stored before the switch, so values without a case are still recorded and
    /// nothing else changes. The box is left alone when it is active and exactly one of the
    /// expanded part and the menu button is active. Otherwise it is forced to the collapsed layout;
    /// for example, a hidden box, or a box with both the part and the button on, becomes a visible
    /// box showing only the menu button.
    /// </summary>
    public void updateState(int stat)
    {
      this.curStat = stat;
      switch (stat)
      {
        case 10:
          if (this._btnBoxGo.activeSelf && this._boxPartGo.activeSelf != this._boxMenuBtn.gameObject.activeSelf)
            break;
          this._btnBoxGo.SetActive(true);
          this._boxPartGo.SetActive(false);
          this._boxMenuBtn.gameObject.SetActive(true);
          break;
        case 18:
        case 40:
          // This condition is the negation of the one used for 10 and 20, so 18 and 40 reset the
          // box in exactly the same cases. Only 40 also sets PaodekuaiManager.inGame.
          if (!this._btnBoxGo.activeSelf || this._boxPartGo.activeSelf == this._boxMenuBtn.gameObject.activeSelf)
          {
            this._btnBoxGo.SetActive(true);
            this._boxPartGo.SetActive(false);
            this._boxMenuBtn.gameObject.SetActive(true);
          }
          if (stat != 40)
            break;
          MonoSingleton<PaodekuaiManager>.Instance.inGame = true;
          break;
        case 20:
          if (this._btnBoxGo.activeSelf && this._boxPartGo.activeSelf != this._boxMenuBtn.gameObject.activeSelf)
            break;
          this._btnBoxGo.SetActive(true);
          this._boxPartGo.SetActive(false);
          this._boxMenuBtn.gameObject.SetActive(true);
          break;
      }
    }

    public void SetTopLeftMatchTypeShow(bool isShow)
    {
      if (isShow)
      {
        // The number of lights lit equals curRound. For example, round 2 turns on lights 1 and 2
        // and turns off light 3. Any round other than 1 to 3 leaves the lights unchanged.
        if (Singleton<GoFastContrlMgr>.Instance.curRound == 1)
        {
          this.chipRoundLight1.SetActiveEx(true);
          this.chipRoundLight2.SetActiveEx(false);
          this.chipRoundLight3.SetActiveEx(false);
        }
        if (Singleton<GoFastContrlMgr>.Instance.curRound == 2)
        {
          this.chipRoundLight1.SetActiveEx(true);
          this.chipRoundLight2.SetActiveEx(true);
          this.chipRoundLight3.SetActiveEx(false);
        }
        if (Singleton<GoFastContrlMgr>.Instance.curRound == 3)
        {
          this.chipRoundLight1.SetActiveEx(true);
          this.chipRoundLight2.SetActiveEx(true);
          this.chipRoundLight3.SetActiveEx(true);
        }
        // The round number is inserted into a coloured, size-32 span before the fixed total of 3.
        this.chipRoundText.text = string.Format("第<size=32><color=#0E77E3>{0}</color>/3</size>局", Singleton<GoFastContrlMgr>.Instance.curRound);
        this.chipRewardText.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.curRoundScore);
        this.chipRewardRoot.SetActiveEx(true);
        this.chipRoundRoot.SetActiveEx(true);
      }
      else
      {
        this.chipRewardRoot.SetActiveEx(false);
        this.chipRoundRoot.SetActiveEx(false);
      }
    }

    /// <summary>
    /// Resets the reward text to "0" and shows only the reward panel. The round panel is not
    /// touched.
    /// </summary>
    public void ShowRewardText()
    {
      this.chipRewardText.text = "0";
      this.chipRewardRoot.SetActiveEx(true);
    }

    /// <summary>
    /// World-space position of the reward text. It is the same value as
    /// GetRewardTransform().position at the time of the call.
    /// </summary>
    public Vector3 GetRewardPos()
    {
      return this.chipRewardText.transform.position;
    }

    public Transform GetRewardTransform()
    {
      return this.chipRewardText.transform;
    }

    /// <summary>
    /// Shows the jinbixijie_01_h effect child and writes the current round score. The effect stays
    /// on until HideRefreshEff switches it off, and that child must exist under the reward root for
    /// either call.
    /// </summary>
    public void RefreshRewardText()
    {
      this.chipRewardRoot.SetActiveEx(true);
      this.chipRewardRoot.transform.Find("jinbixijie_01_h").gameObject.SetActiveEx(true);
      this.chipRewardText.text = GameCommon.ConvertLongNum2DisplayStr(Singleton<GoFastContrlMgr>.Instance.curRoundScore);
    }

    public void HideRefreshEff()
    {
      this.chipRewardRoot.transform.Find("jinbixijie_01_h").gameObject.SetActiveEx(false);
    }

    /// <summary>
    /// Always hides the decoration red point. No condition is checked.
    /// </summary>
    public void Updateredpoint()
    {
      this._boxDecoration_redpoint.SetActive(false);
    }

    /// <summary>
    /// Always hides the menu red point, and RefreshBindPhoneRed relies on this.
    /// </summary>
    public void UpdateMenuredpoint()
    {
      this._boxMenu_redpoint.SetActive(false);
    }

    private void OpenMianshu()
    {
            // A privilegeLevel of 0 or more opens the VIP view. A negative level opens the plain
            // view and sends a tracking event. The click sound plays in both cases.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>(null, null);
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>(null, null);
                MonoSingleton<GAManager>.Instance.track("GameWinPopMianShu");
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive", null);
        }
    }

}
