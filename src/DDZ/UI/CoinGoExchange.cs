/*
 * Lets the player choose how many exchange items to convert and shows the converted amount. The
 * count can be set with plus/minus buttons, a slider or a typed number. Every path ends in
 * curSelectCount: the buttons change it and call UpdateInfo, the text field writes the slider, and
 * the slider's change handler writes the count back and refreshes the texts and buttons. OnEnable
 * takes the held count from CoinGoMgr's stored challenge info and resets the selection to zero.
 * The change button plays a click sound and closes the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
  public class CoinGoExchange : UIAniBaseView {

    /// <summary>
    /// Held item count, copied from exItemCount in OnEnable. It is the upper bound for every way of
    /// selecting.
    /// </summary>
    private int haveDaoCount = 0;
    /// <summary>
    /// Chosen amount, kept within 0..haveDaoCount by the buttons, the slider's maxValue and the
    /// text handler.
    /// </summary>
    private int curSelectCount = 0;

    private Button _close_btn;
    private Text _leftDaoCount;
    private Text _right_count;
    private Text _vip_desc;
    private Button _reduce_one;
    private Button _add_one;
    private GameObject _add_gray_go;
    private GameObject _reduce_gray_go;
    private GameObject _add_go;
    private GameObject _reduce_go;
    private Slider _slider;
    private InputField _inputField;
    private Button _btn_change;
    private GameObject _btn_dis_change;

    // 兑换比例
    private long baseDao2XingdouCount = 1;
    public CoinGoChallengeInfoResult coinGoChallengeInfoResult = null;

        public override void initView() {
            base.initView();

      _close_btn = transform.Find("ContentRoot/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
      _leftDaoCount = transform.Find("ContentRoot/daoBg/leftDaoCount").GetComponent<Text>();

      _right_count = transform.Find("ContentRoot/exchangeDetail/rightCount").GetComponent<Text>();
      _vip_desc = transform.Find("ContentRoot/exchangeDetail/textMultTip").GetComponent<Text>();

      _reduce_one = transform.Find("ContentRoot/selectCount/reduceOne").GetComponent<Button>();
      _add_one = transform.Find("ContentRoot/selectCount/addOne").GetComponent<Button>();
      _add_gray_go = _add_one.transform.Find("grayImg").gameObject;
      _reduce_gray_go = _reduce_one.transform.Find("grayImg").gameObject;
      _add_go = _add_one.transform.Find("Img").gameObject;
      _reduce_go = _reduce_one.transform.Find("Img").gameObject;
      _inputField = transform.Find("ContentRoot/exchangeDetail/inputField").GetComponent<InputField>();
      _slider = transform.Find("ContentRoot/selectCount/slider").GetComponent<Slider>();

      _btn_change = transform.Find("ContentRoot/BtnChange").GetComponent<Button>();
      _btn_dis_change = transform.Find("ContentRoot/BtnDisChange").gameObject;
 
      _close_btn.onClick.AddListener(() => {
        SoundMgr.Instance.PlayVoice("effect_btn_close");
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<CoinGoExchange>();
      });

      _reduce_one.onClick.AddListener(() => {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        // Clamps at zero, so pressing at 0 leaves 0.
        curSelectCount = curSelectCount <= 0 ? 0 : curSelectCount - 1;
        UpdateInfo();
      });
      _add_one.onClick.AddListener(() => {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        // Caps at haveDaoCount; with 3 held and 3 selected, pressing again keeps 3.
        curSelectCount = (curSelectCount >= haveDaoCount) ? haveDaoCount : curSelectCount + 1;
        UpdateInfo();
      });

      _btn_change.onClick.AddListener(() => {
        SoundMgr.Instance.PlayVoice("effect_btn_click");
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<CoinGoExchange>();
      });

      // A typed number reaches curSelectCount only through this slider handler.
      _slider.onValueChanged.AddListener(UpdateCountSlider);

      EventTriggerListener.GetListener(_inputField.gameObject).onPointerClick += OnInputEnter;
      _inputField.onEndEdit.AddListener((string tex) => {
        try {
          long count = 0;
          if (String.IsNullOrEmpty(tex)) {
            count = 0;
          } else {
            // Int64.Parse throws on non-digits or values beyond long, which lands in the catch
            // below.
            count = Int64.Parse(tex);
          }
          if (count <= 0) {
            count = 0;
            _inputField.text = "";
          } else if (count > haveDaoCount) {
            _inputField.text = GameCommon.ConvertLongNum2DisplayStrStore(haveDaoCount);
          } else {
            _inputField.text = GameCommon.ConvertLongNum2DisplayStrStore(count);
          }
          // The slider fires onValueChanged only if its value changes, and UpdateCountSlider then
          // rewrites curSelectCount and the field text. With 10 held, typing 25 gives slider 10
          // and a selection of 10.
          _slider.value = count;
        } catch (Exception) {
          GameCommon.ShowTips("输入数量有误，请重新输入");
          // A parse failure restores the last valid selection instead of keeping the bad text.
          if (curSelectCount <= 0) {
            _inputField.text = "";
          } else {
            _inputField.text = GameCommon.ConvertLongNum2DisplayStrStore(curSelectCount);
          }
        }
      });
    }

    /// <summary>
    /// Empties the tapped field and focuses it, so the user types a fresh number rather than
    /// editing the formatted one.
    /// </summary>
    private void OnInputEnter(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata) {
      InputField input = go.GetComponent<InputField>();
      input.text = "";
      input.ActivateInputField();
    }

        protected override void OnEnable() {
      base.OnEnable();
      // Needs a chip_challenge_info reply already stored in CoinGoMgr, because the next line reads
      // exItemCount from it.
      coinGoChallengeInfoResult = MonoSingleton<CoinGoMgr>.Instance.coinGoChallengeInfoResul;
      haveDaoCount = coinGoChallengeInfoResult.exItemCount;
      UpdateUIDetailInfoView();
    }

    protected override void OnDisable() {
      base.OnDisable();
    }

    private void UpdateCountSlider(float p) {
      GameCommon.ColorDebug("updateCountSlider:" + p.ToString());
      // Rounds the float value up, e.g. 2.1 becomes 3.
      curSelectCount = Mathf.CeilToInt(p);
      // SetSliderVal is not called here, so the value is not pushed back into the slider.
      SetTextsInfo();
      SetButtonsStatus();
    }

    private bool CanReduceDiamond() {
      return curSelectCount > 0 && haveDaoCount > 0;
    }
    private bool CanAddDiamond() {
      return haveDaoCount > 0 && curSelectCount < haveDaoCount;
    }
    private bool CanShowChange() {
      return curSelectCount > 0 && haveDaoCount > 0;
    }

    private void SetButtonsStatus() {
      // Each button pairs a gray and a normal image; disabling the Button component stops clicks
      // while the gray one shows.
      bool b = this.CanReduceDiamond();
      _reduce_gray_go.SetActive(!b);
      _reduce_go.SetActive(b);
      _reduce_one.enabled = b;
      bool b2 = this.CanAddDiamond();
      _add_gray_go.SetActive(!b2);
      _add_go.SetActive(b2);
      _add_one.enabled = b2;
      bool b3 = this.CanShowChange();
      // With nothing selected, the working change button is hidden and the disabled placeholder is
      // shown.
      _btn_change.gameObject.SetActive(b3);
      _btn_change.enabled = b3;
      _btn_dis_change.SetActive(!b3);
    }

    public long GetXingDouNum(int count) {
      // int times long yields long; at the ratio of 1, selecting 5 gives 5.
      return baseDao2XingdouCount * count;
    }

    protected void UpdateUIDetailInfoView() {
      curSelectCount = 0;
      // Keeps maxValue at least 1 when nothing is held; SetSliderVal then disables the slider and
      // pins it at 0.
      if (haveDaoCount < 1) {
        _slider.maxValue = 1;
      } else {
        _slider.maxValue = haveDaoCount;
      }
     this.UpdateInfo();
    }

    private void UpdateInfo() {
      // Texts come first, then the slider, whose change event may refresh texts and buttons again,
      // then the buttons from the final count.
      SetTextsInfo();
      SetSliderVal();
      SetButtonsStatus();
    }
    private void SetTextsInfo() {
      _leftDaoCount.text = $"剩余：<color=#49506C>{GameCommon.ConvertLongNum2DisplayStrStore(haveDaoCount)}</color>";
      // Zero shows an empty field instead of 0.
      if (curSelectCount <= 0) {
        _inputField.text = "";
      } else {
        _inputField.text = GameCommon.ConvertLongNum2DisplayStrStore(curSelectCount);
      }
      _right_count.text = GameCommon.ConvertLongNum2DisplayStrStore(GetXingDouNum(curSelectCount));
    }

    private void SetSliderVal() {
      if (haveDaoCount > 0) {
        _slider.value = curSelectCount;
      } else {
        _slider.enabled = false;
        _slider.value = 0;
      }
    }
  }
}
