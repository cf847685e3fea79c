/*
 * Plays a reward wheel for a GoFast result. It fills ten slot labels with the result's
 * multipliers, spins the wheel so it stops on the player's multiplier slot, then counts the reward
 * text up from the sign-in chips to the jackpot. Awake runs InitView, which builds the highlight,
 * grey and text lists from the widget fields and starts the StartRoll coroutine. StartRoll sets
 * rollBegin for the length of the spin, and while it is set Update calls SetHighLight each frame
 * to light the slot under the current wheel angle. GetTargetAngle returns the stop angle and also
 * sets a random starting rotation, so it must run before the spin tween is created.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GoFastRollReward : UIAniBaseView
    {
        /// <summary>
        /// Slot widgets are numbered by their position on the wheel; InitView puts the highlights
        /// and greys into lists in 0 to 9 order but puts the texts in a different order.
        /// </summary>
        public Text m_txt9_Text;
        public Text m_txt0_Text;
        public Text m_txt1_Text;
        public Text m_txt2_Text;
        public Text m_txt3_Text;
        public Text m_txt4_Text;
        public Text m_txt5_Text;
        public Text m_txt6_Text;
        public Text m_txt7_Text;
        public Text m_txt8_Text;
        public GameObject m_highlight0_GameObject;
        public GameObject m_highlight1_GameObject;
        public GameObject m_highlight2_GameObject;
        public GameObject m_highlight3_GameObject;
        public GameObject m_highlight4_GameObject;
        public GameObject m_highlight5_GameObject;
        public GameObject m_highlight6_GameObject;
        public GameObject m_highlight7_GameObject;
        public GameObject m_highlight8_GameObject;
        public GameObject m_highlight9_GameObject;
        public GameObject m_grey0_GameObject;
        public GameObject m_grey1_GameObject;
        public GameObject m_grey2_GameObject;
        public GameObject m_grey3_GameObject;
        public GameObject m_grey4_GameObject;
        public GameObject m_grey5_GameObject;
        public GameObject m_grey6_GameObject;
        public GameObject m_grey7_GameObject;
        public GameObject m_grey8_GameObject;
        public GameObject m_grey9_GameObject;
        public RectTransform m_carRoot_RectTransform;
        public Text m_rewardTxt_Text;
        public GameObject m_jinbixijie_01_h_GameObject;
        public GameObject m_xuanzhong_xiaoguo_GameObject;
        public GameObject m_root_GameObject;
        public Animator m_dDZ_Biaodekuai_zhuanpan_light_Animator;

        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Indexed by wheel position: SetHighLight maps each 36-degree band of the wheel angle to
        /// one index in this list.
        /// </summary>
        private List<GameObject> highLightList = new List<GameObject>(10);
        private List<GameObject> greyImgList = new List<GameObject>(10);
        /// <summary>
        /// Indexed by multiplier index, not by position. InitView adds txt0, 2, 4, 6, 8 and then
        /// txt1, 3, 5, 7, 9, so multiList[j] lands on the slot the wheel stops at for
        /// playerMultiIndex j; for example index 1 stops at 198 degrees, which lights highlight 2,
        /// and txtList[1] is txt2.
        /// </summary>
        private List<Text> txtList = new List<Text>(10);

        /// <summary>
        /// True only while the spin tween runs in StartRoll; Update tracks the highlight only then.
        /// </summary>
        bool rollBegin;
        /// <summary>
        /// Starts at -1 so the first SetHighLight call takes the setup branch; after that it holds
        /// the index of the highlight last switched, which the next band change turns off.
        /// </summary>
        int curHighIdx = -1;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset comes before the reads, and each CurrentObject result is cast with as to its
            // field's type, so these lines must keep the order the component holds; a type
            // mismatch leaves the field null instead of throwing.
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            m_txt9_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt0_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt1_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt2_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt3_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt4_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt5_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt6_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt7_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt8_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_highlight0_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight1_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight3_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight4_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight5_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight6_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight7_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight8_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_highlight9_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey0_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey1_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey3_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey4_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey5_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey6_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey7_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey8_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_grey9_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_carRoot_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rewardTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_jinbixijie_01_h_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_xuanzhong_xiaoguo_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_root_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_dDZ_Biaodekuai_zhuanpan_light_Animator = uiRuntimeComponents.CurrentObject() as Animator;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeComponents.ButtonList;
            // AddButtonListener skips adding buttons already in ButtonList and replaces each
            // button's listeners with OnButtonClick.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            // The loop runs backward because RemoveButtonListener removes each button from this
            // same list, which keeps the indices still to visit valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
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
                // Removing all listeners first keeps repeated registration from stacking a second
                // OnButtonClick on the same button.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners(); ;
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView reads the widget fields, so they must already be set, by InitUi or by
            // serialization, when Awake runs; it also starts the roll immediately.
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Only the buttons are unregistered here, since the event handler methods in this
            // class are empty.
            UnRegisterButton();
        }

        private void Update()
        {
            if (rollBegin)
            {
                SetHighLight();
            }
        }

        public override void OnAddListener()
        {
            
        }

        public override void OnRemoveListener()
        {
            
        }

        public void InitView()
        {
            // Puts the light animator in its idle state; StartRoll plays DDZ_Biaodekuai_zhuanpan
            // once the wheel stops.
            m_dDZ_Biaodekuai_zhuanpan_light_Animator.Play("DDZ_Biaodekuai_zhuanpan_idea");
            highLightList.Add(m_highlight0_GameObject);
            highLightList.Add(m_highlight1_GameObject);
            highLightList.Add(m_highlight2_GameObject);
            highLightList.Add(m_highlight3_GameObject);
            highLightList.Add(m_highlight4_GameObject);
            highLightList.Add(m_highlight5_GameObject);
            highLightList.Add(m_highlight6_GameObject);
            highLightList.Add(m_highlight7_GameObject);
            highLightList.Add(m_highlight8_GameObject);
            highLightList.Add(m_highlight9_GameObject);
            // On this first call curHighIdx is -1, so SetHighLight turns highlight 0 off and sets
            // curHighIdx to 0 without reading the wheel angle.
            SetHighLight();
            
            greyImgList.Add(m_grey0_GameObject);
            greyImgList.Add(m_grey1_GameObject);
            greyImgList.Add(m_grey2_GameObject);
            greyImgList.Add(m_grey3_GameObject);
            greyImgList.Add(m_grey4_GameObject);
            greyImgList.Add(m_grey5_GameObject);
            greyImgList.Add(m_grey6_GameObject);
            greyImgList.Add(m_grey7_GameObject);
            greyImgList.Add(m_grey8_GameObject);
            greyImgList.Add(m_grey9_GameObject);
            // Every grey overlay starts hidden, and no code here turns any of them back on.
            for (int i = 0; i < greyImgList.Count; i++)
            {
                GameObjectEx.SetActiveEx(greyImgList[i], false);
            }
            
            txtList.Add(m_txt0_Text);
            txtList.Add(m_txt2_Text);
            txtList.Add(m_txt4_Text);
            txtList.Add(m_txt6_Text);
            txtList.Add(m_txt8_Text);
            txtList.Add(m_txt1_Text);
            txtList.Add(m_txt3_Text);
            txtList.Add(m_txt5_Text);
            txtList.Add(m_txt7_Text);
            txtList.Add(m_txt9_Text);
            // The reward text starts at signInChip; StartRoll later counts it up to jackpot.
            m_rewardTxt_Text.text = GameCommon.ConvertLongNum2ThousandDisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastMatchSpinWheelResult.signInChip);
            for (int j = 0; j < Singleton<GoFastContrlMgr>.Instance.goFastMatchSpinWheelResult.multiList.Count; j++)
            {
                // Each multiplier gets a smaller x prefix through rich-text size, and entries map
                // through txtList's order, so multiList[4] is written to txt8.
                txtList[j].text = $"<size=28>x</size>{Singleton<GoFastContrlMgr>.Instance.goFastMatchSpinWheelResult.multiList[j]}";
            }
            StartCoroutine(StartRoll());
        }

        public void SetView()
        {
        }

        /// <summary>
        /// Timeline: a 0.2 s pop-in, a 2 s spin, a 1 s pause, a 0.5 s count-up, a 1 s hold, then a
        /// 0.3 s shrink, about 5 s in all. Each wait matches the length of the tween before it.
        /// </summary>
        IEnumerator StartRoll()
        {
            SoundMgr.Instance.PlayVoice("gofast_roll_reward");
            m_root_GameObject.transform.localScale = Vector3.zero;
            // Grows the panel from zero to full size; the wait below lets this finish before the
            // spin starts.
            m_root_GameObject.transform.DOScale(Vector3.one, 0.2f);
            yield return new WaitForSeconds(0.2f);
            // Turns on per-frame highlight tracking in Update for the length of the spin.
            rollBegin = true;
            // GetTargetAngle also sets the wheel's random start rotation, which DORotate then
            // tweens from.
            int targetAngle = GetTargetAngle();
            // FastBeyond360 keeps the full -1440 + target value, so the wheel makes about four
            // extra turns and ends with a z angle equal to targetAngle modulo 360; for example 270
            // tweens to -1170, which reads back as 270.
            m_carRoot_RectTransform.DORotate(new Vector3(0, 0, -1440 + targetAngle), 2f, RotateMode.FastBeyond360).SetEase(Ease.InOutQuint);
            yield return new WaitForSeconds(2f);
            GameObjectEx.SetActiveEx(m_xuanzhong_xiaoguo_GameObject, true);
            // Clearing the flag after the 2 s wait freezes the highlight on the slot where the
            // wheel stopped.
            rollBegin = false;
            m_dDZ_Biaodekuai_zhuanpan_light_Animator.Play("DDZ_Biaodekuai_zhuanpan");
            yield return new WaitForSeconds(1f);
            // Counts the shown reward from signInChip to jackpot over 0.5 s, flooring each step to
            // a whole number before formatting it.
            DOTween.To(value =>
            {
                long newAmount = (long)Mathf.Floor(value);
                m_rewardTxt_Text.text = GameCommon.ConvertLongNum2ThousandDisplayStr(newAmount);
            }, Singleton<GoFastContrlMgr>.Instance.goFastMatchSpinWheelResult.signInChip, Singleton<GoFastContrlMgr>.Instance.goFastMatchSpinWheelResult.jackpot, 0.5f);
            yield return new WaitForSeconds(0.5f);
            GameObjectEx.SetActiveEx(m_jinbixijie_01_h_GameObject, true);
            // Writes the exact jackpot after the count-up, so the final text does not depend on
            // the tween's last floored step.
            m_rewardTxt_Text.text = GameCommon.ConvertLongNum2ThousandDisplayStr(Singleton<GoFastContrlMgr>.Instance.goFastMatchSpinWheelResult.jackpot);
            yield return new WaitForSeconds(1f);
            // This only shrinks the panel; the window itself is not closed here.
            m_root_GameObject.transform.DOScale(Vector3.zero, 0.3f);
        }

        /// <summary>
        /// Maps playerMultiIndex to a stop angle. Index 0 gives 270; indexes 1 to 4 step down 72
        /// degrees each (198, 126, 54, -18); indexes 5 to 9 use 270 - (2 * index - 9) * 36 (234,
        /// 162, 90, 18, -54).
        /// </summary>
        private int GetTargetAngle()
        {
            int playerAngle = 0;
            int playerMultiIndex = Singleton<GoFastContrlMgr>.Instance.goFastMatchSpinWheelResult.playerMultiIndex;
            if (playerMultiIndex == 0)
            {
                playerAngle = 270;
            }
            else if (playerMultiIndex < 5)
            {
                playerAngle = 270 - playerMultiIndex * 72;
            }
            else
            {
                playerAngle = 270 - (playerMultiIndex - (9 - playerMultiIndex)) * 36;
            }

            // Negative results wrap into 0 to 359, so -18 becomes 342 for index 4 and -54 becomes
            // 306 for index 9.
            if (playerAngle < 0)
            {
                playerAngle = playerAngle + 360;
            }
            // The integer overload of Random.Range excludes its upper bound, so rollAmount is 2 to
            // 10 and the start angle lies near a multiple of 36 from 72 to 360.
            int rollAmount = Random.Range(2, 11);
            // rollAmount * 36 - 18 is the middle of the band just below the start angle. When it
            // equals the target, as with target 270 and rollAmount 8, the start moves one band
            // lower, to 252 plus the offset.
            if (rollAmount * 36 - 18 == playerAngle)
            {
                rollAmount -= 1;
            }
            // This is also the integer overload, so the offset is -5 to 4 degrees.
            int randomOffset = Random.Range(-5, 5);
            m_carRoot_RectTransform.eulerAngles = new Vector3(0.0f, 0.0f, rollAmount * 36 + randomOffset);
            return playerAngle;
        }

        /// <summary>
        /// Each 36-degree band of the wheel's z angle selects one highlight, going 7, 6, 5, 4, 3,
        /// 2, 1, 0, 9, 8 from 0 to 360 degrees; for example 100 degrees passes the 72 check and
        /// fails 108, so highlight 5 is shown. A branch fires only when its highlight is not
        /// already active, so the swap happens once per band change.
        /// </summary>
        private void SetHighLight()
        {
            if (curHighIdx == -1)
            {
                GameObjectEx.SetActiveEx(highLightList[0], false);
                curHighIdx = 0;
            }
            else
            {
                // Reads z from the world rotation; eulerAngles gives it in the 0 to 360 range that
                // the bands below split.
                float curAngle = m_carRoot_RectTransform.rotation.eulerAngles.z;
                if (36 - curAngle >= 0 && !highLightList[7].activeSelf)
                {
                    // The highlight switched last is turned off before this band's highlight is
                    // lit.
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[7], true);
                    curHighIdx = 7;
                }
                else if (36 - curAngle < 0 && 72 - curAngle >= 0 && !highLightList[6].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[6], true);
                    curHighIdx = 6;
                }
                else if (72 - curAngle < 0 && 108 - curAngle >= 0 && !highLightList[5].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[5], true);
                    curHighIdx = 5;
                }
                else if (108 - curAngle < 0 && 144 - curAngle >= 0 && !highLightList[4].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[4], true);
                    curHighIdx = 4;
                }
                else if (144 - curAngle < 0 && 180 - curAngle >= 0 && !highLightList[3].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[3], true);
                    curHighIdx = 3;
                }
                else if (180 - curAngle < 0 && 216 - curAngle >= 0 && !highLightList[2].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[2], true);
                    curHighIdx = 2;
                }
                else if (216 - curAngle < 0 && 252 - curAngle >= 0 && !highLightList[1].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[1], true);
                    curHighIdx = 1;
                }
                else if (252 - curAngle < 0 && 288 - curAngle >= 0 && !highLightList[0].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[0], true);
                    curHighIdx = 0;
                }
                else if (288 - curAngle < 0 && 324 - curAngle >= 0 && !highLightList[9].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[9], true);
                    curHighIdx = 9;
                }
                else if (324 - curAngle < 0 && 360 - curAngle >= 0 && !highLightList[8].activeSelf)
                {
                    GameObjectEx.SetActiveEx(highLightList[curHighIdx], false);
                    GameObjectEx.SetActiveEx(highLightList[8], true);
                    curHighIdx = 8;
                }
            }
        }
    }
}
