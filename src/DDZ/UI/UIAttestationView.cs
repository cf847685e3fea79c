/*
 * Runs a real-name verification form: a name field, an ID-code field, a submit button and a reward
 * line. Value-changed handlers filter the code as it is typed and swap the real submit button with
 * its disabled twin. End-edit handlers store the field values, decide the code's format verdict
 * and set the ok and error icons. Submit re-runs both end-edit handlers, checks the network, and
 * sends name and code to RealNameVerifiedMgr only when the verdict holds. Closing either logs out
 * or closes the window, depending on flags held by RealNameVerifiedMgr and LobbyMgr. It then hands
 * the outcome to the manager's stored callback.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIAttestationView : UIAniBaseView
    {
        const string topwin03 = "ContentRoot/Content_03";
        private GameObject ViewWin03;
        private Button maskButton;
        private Button v3CloseButton;
        private Button v3SubButton;
        private GameObject v3SubDisButton;

        private InputField v3nameInputtext;
        private Image v3nameStateokImg;
        private GameObject v3nameErrorImg;

        private InputField v3codeInputtext;
        private Image v3codeStateokImg;
        private GameObject v3codeErrorImg;

        private Text v3rewardtext;
        private Text v3titletext;

        /// <summary>
        /// namestr and codestr hold the values last read by the input handlers; codeisreal is the
        /// format verdict that decides whether submit sends anything.
        /// </summary>
        string namestr = "";
        string codestr = "";
        bool codeisreal;
        public override void initView()
        {
            ViewWin03 = transform.Find(topwin03).gameObject;
            maskButton = transform.Find("BgRoot/Mask").GetComponent<Button>();
            // The background mask closes through the same handler as the close button.
            maskButton.onClick.AddListener(CloseViewReportHandler);

            v3CloseButton = transform.Find("ContentRoot/Content_03/UIWindowMiddleBg/bg/btn_close").GetComponent<Button>();
            v3SubButton = transform.Find("ContentRoot/Content_03/submitbtn").GetComponent<Button>();
            v3nameInputtext = transform.Find("ContentRoot/Content_03/nameinput/InputField").GetComponent<InputField>();
            v3nameStateokImg = transform.Find("ContentRoot/Content_03/nameinput/stateok").GetComponent<Image>();
            v3nameErrorImg = transform.Find("ContentRoot/Content_03/nameinput/stateerror").gameObject;
            v3codeInputtext = transform.Find("ContentRoot/Content_03/numinput/NumInputField").GetComponent<InputField>();
            v3codeStateokImg = transform.Find("ContentRoot/Content_03/numinput/numstatueok").GetComponent<Image>();
            v3codeErrorImg = transform.Find("ContentRoot/Content_03/numinput/numstatueerror").gameObject;
            v3SubDisButton = transform.Find("ContentRoot/Content_03/submitdisbtn").gameObject;
            v3rewardtext = transform.Find("ContentRoot/Content_03/bg/qipao/rewardtext").GetComponent<Text>();
            v3titletext = transform.Find("ContentRoot/Content_03/bg/Text").GetComponent<Text>();

            v3CloseButton.onClick.AddListener(CloseViewReportHandler);
            v3SubButton.onClick.AddListener(SubmitrealNameVerified);
            // End-edit handlers validate and set the state icons; value-changed handlers refresh
            // the submit button, and the code handler also rewrites the text.
            v3nameInputtext.onEndEdit.AddListener((a => NameInputEndHandler(v3nameInputtext)));
            v3codeInputtext.onEndEdit.AddListener((a => CodeInputEndHandler(v3codeInputtext)));
            v3nameInputtext.onValueChanged.AddListener((a => NameInputChangeHandler(v3nameInputtext)));
            v3codeInputtext.onValueChanged.AddListener((a => CodeInputChangeHandler(v3codeInputtext)));
        }
        protected override void OnEnable()
        {
            // The reward and title texts are refilled on each enable, so they reflect the
            // manager's state at the moment the window opens.
            ViewWin03.SetActive(true);
            updateButton();
            getRewardtextFunc();
            v3titletext.text = Singleton<RealNameVerifiedMgr>.Instance.tipTitle;
            // The close button is hidden, leaving the mask and the tip after a successful submit
            // as the close paths wired here.
            v3CloseButton.gameObject.SetActive(false);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            //应该写在onclose里 -- 关闭时还需要读，所以写在disable
            Singleton<RealNameVerifiedMgr>.Instance.tipTitle = "";
        }
        void CloseViewReportHandler()
        {
            CloseViewHandler();
        }
        void CloseViewHandler()
        {
            // Logout happens only when closeToLogin is set, no LoadingMgr instance exists and the
            // login window is not active; this branch does not close the window, and the callback
            // receives false.
            if (Singleton<RealNameVerifiedMgr>.Instance.closeToLogin && null == LoadingMgr.Instance && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILoginView>())
            {// 作用是从登录界面到房间时，需要重新登录
                Singleton<RealNameVerifiedMgr>.Instance.closeToLogin = false;
                MonoSingleton<EvmeTia.LORSANEXManager>.Instance.LoginOutFun("CloseViewHandler");
                Singleton<RealNameVerifiedMgr>.Instance._viewCallBack?.Invoke(false);
                Singleton<RealNameVerifiedMgr>.Instance._viewCallBack = null;
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIAttestationView>();
                // Guidance runs only when the window was opened over loading or login and the
                // new-user auto-table flag is off; with the flag on, the callback below hands
                // control back instead.
                if (null != LoadingMgr.Instance || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILoginView>())
                {
                    //进入房间的引导
                    if (!LobbyMgr.Instance._isNewUserAutoGoTable)
                    {
                        showGuild();
                    }
                }

                if (LobbyMgr.Instance._isNewUserAutoGoTable)
                {// 新人自动
                    //进房间和引导都时要用 关掉信息界面后，调回调函数，让调用的方法有权进行下一步操作
                    Singleton<RealNameVerifiedMgr>.Instance._viewCallBack?.Invoke(true);
                    Singleton<RealNameVerifiedMgr>.Instance._viewCallBack = null;
                }
            }
            // The close sound plays on both branches.
            SoundMgr.Instance.PlayVoice("effect_btn_close");
        }
        public void showGuild()
        {
            //新人用户
            //调到当前目的地
            if (Singleton<Login>.Instance.NewUserGuideReward != null) // 新用户
            {
                MonoSingleton<GuideMgr>.Instance.ShowGuideNewPlayerWindow();
            }
            else if (MonoSingleton<GuideMgr>.Instance.isShowGuideMainView())
            {
                MonoSingleton<CoroutineMgr>.Instance.StartSomeCoroutine(MonoSingleton<GuideMgr>.Instance.LoadGuideWindow());
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_LOGIN_WINDOW_JUMPTOGAME);
        }
        void SubmitrealNameVerified()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Re-running both end-edit handlers reads the current text into namestr, codestr and
            // codeisreal, so a click made before a field loses focus still validates the latest
            // input.
            NameInputEndHandler(v3nameInputtext);
            CodeInputEndHandler(v3codeInputtext);
            // When not connected, both the tip's confirm button and its second callback log out,
            // and nothing is submitted.
            if ((QMsgService.Instance.netState != NetStateEnum.Conneted))
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "无法连接网络，是否继续尝试重连", "确认", () =>
                {
                    MonoSingleton<EvmeTia.LORSANEXManager>.Instance.LoginOutFun("SubmitrealNameVerified");
                }
               , () =>
            {
                MonoSingleton<EvmeTia.LORSANEXManager>.Instance.LoginOutFun("SubmitrealNameVerified");
            });
                return;

            }
            // An invalid code sends nothing; the error icon has already been set by
            // CodeInputEndHandler above.
            if (codeisreal)
            {
                Singleton<RealNameVerifiedMgr>.Instance.sendRealNameVerified(namestr, codestr, (bool ok) =>
                {
                    if (ok)
                    {
                        // Clearing closeToLogin first makes CloseViewHandler take the closing
                        // branch rather than the logout branch, whichever tip callback fires.
                        Singleton<RealNameVerifiedMgr>.Instance.closeToLogin = false;
                        MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "您已完成认证！", "确定", CloseViewHandler, CloseViewHandler);
                    }
                    else
                    {
                        // A rejected submission clears the verdict and both ok icons, so the code
                        // must be edited again before a submit will send.
                        codeisreal = false;
                        v3nameStateokImg.gameObject.SetActive(false);
                        v3codeStateokImg.gameObject.SetActive(false);
                        updateButton();
                    }
                });
            }
        }

        void NameInputEndHandler(InputField inputtxt)
        {
            namestr = inputtxt.text;
            // The name is checked only for emptiness; the error icon is hidden in both branches.
            if (namestr == "")
            {
                v3nameErrorImg.gameObject.SetActive(false);
                v3nameStateokImg.gameObject.SetActive(false);
            }
            else
            {
                v3nameErrorImg.gameObject.SetActive(false);
                v3nameStateokImg.gameObject.SetActive(true);
            }
            updateButton();
        }
        void NameInputChangeHandler(InputField inputtxt)
        {
            updateButton();
        }
        void CodeInputChangeHandler(InputField inputtxt)
        {
            // The filter runs on every change. For example, "12a3" (shorter than 18) keeps only
            // the leading digits "12". Text starting with a non-digit becomes empty, because the
            // first match, at index 0, is zero-length.
            codestr = inputtxt.text.Trim();

            if (codestr.Length < 18)
            {
                codestr = Regex.Match(codestr, @"\d{0,17}").ToString();
            }
            else
            {
                // The pattern is not anchored, so any 15 consecutive digits count as a match; text
                // of 18 or more characters with no match is cut to its first 17 characters.
                if (!Regex.IsMatch(codestr, @"\d{17}[\d|x|X]|\d{15}"))
                {
                    codestr = codestr.Substring(0, 17);
                }
            }
            inputtxt.text = codestr;

            // For example, fifteen digits, or seventeen digits followed by x, give true; fourteen
            // digits give false.
            codeisreal = Regex.IsMatch(codestr, @"\d{17}[\d|x|X]|\d{15}");
            updateButton();
        }
        void CodeInputEndHandler(InputField inputtxt)
        {
            // This reads the raw, untrimmed text, and only lengths 15 and 18 can pass.
            codestr = inputtxt.text;
            // 只限制长度
            if (codestr.Length == 15 || codestr.Length == 18)
            {
                codeisreal = Regex.IsMatch(codestr, @"\d{17}[\d|x|X]|\d{15}");
                //是否符合身份证号规则
                //15位号码应全为数字
                //18位号码除最后一位外，应全为数字，最后一位可以是数字或字母x(校验位)
                // \d是一个转义序列，表示一个数字（等价于[0-9])
            }
            else
            {
                codeisreal = false;
            }

            // Empty input shows neither icon; non-empty input shows exactly one of ok or error,
            // according to codeisreal.
            if (codestr == "")
            {
                v3codeErrorImg.gameObject.SetActive(false);
                v3codeStateokImg.gameObject.SetActive(false);
            }
            else
            {
                if (codeisreal)
                {
                    v3codeErrorImg.gameObject.SetActive(false);
                    v3codeStateokImg.gameObject.SetActive(true);
                }
                else
                {
                    v3codeErrorImg.gameObject.SetActive(true);
                    v3codeStateokImg.gameObject.SetActive(false);
                }
            }
            updateButton();
        }

        void updateButton()
        {
            // The real and disabled submit buttons are swapped by non-emptiness alone, so a
            // visible submit button can still send nothing when codeisreal is false.
            if (v3nameInputtext.text != "" && v3codeInputtext.text != "")
            {
                //按钮状态设置
                v3SubButton.gameObject.SetActive(true);
                v3SubDisButton.SetActive(false);
            }
            else
            {
                v3SubButton.gameObject.SetActive(false);
                v3SubDisButton.SetActive(true);
            }
        }

        void getRewardtextFunc()
        {
            // Each of the three lists grows by exactly one entry per reward, which keeps index i
            // aligned for the join below.
            List<string> rewardcountlist = new List<string>();
            List<string> rewarddesclist = new List<string>();
            List<string> rewardalllist = new List<string>();

            int rwdlen = Singleton<RealNameVerifiedMgr>.Instance.verifyGroupinfo.rewards.Count;
            for (int i = 0; i < rwdlen; i++)
            {
                // Counts of 10000 or more are shown in units of 万: a count of 50000 with
                // description D gives "5万D".
                if (Singleton<RealNameVerifiedMgr>.Instance.verifyGroupinfo.rewards[i].count / 10000 > 0)
                {
                    rewardcountlist.Add((Singleton<RealNameVerifiedMgr>.Instance.verifyGroupinfo.rewards[i].count / 10000).ToString());
                    rewarddesclist.Add("万" + Singleton<RealNameVerifiedMgr>.Instance.verifyGroupinfo.rewards[i].desc);
                }
                else
                {
                    // 道具名字为记牌器时，文字显示”记牌器(局)x“加个数
                    if (Singleton<RealNameVerifiedMgr>.Instance.verifyGroupinfo.rewards[i].desc == "记牌器(局)")
                    {
                        rewardcountlist.Add("记牌器(局)" + "x");
                        rewarddesclist.Add(Singleton<RealNameVerifiedMgr>.Instance.verifyGroupinfo.rewards[i].count.ToString());
                    }
                    else
                    {
                        rewardcountlist.Add(Singleton<RealNameVerifiedMgr>.Instance.verifyGroupinfo.rewards[i].count.ToString());
                        rewarddesclist.Add(Singleton<RealNameVerifiedMgr>.Instance.verifyGroupinfo.rewards[i].desc);
                    }
                }
                // Example: rewards of 50000 D and 3 记牌器(局) produce "5万D+记牌器(局)x3". The first
                // reward overwrites whatever text was there, and an empty reward list leaves the
                // text unchanged.
                rewardalllist.Add(rewardcountlist[i] + rewarddesclist[i]);
                if (i == 0)
                    v3rewardtext.text = rewardalllist[0];
                else
                    v3rewardtext.text += "+" + rewardalllist[i];
            }
        }

    }
}
