/*
 * Runs a three-tab window. The left toggles choose which right-side panel is shown, and a header
 * label counts down the time left in the activity. initView binds the controls, sets the red
 * points and turns the first tab on. Each toggle handler loads its panel prefab asynchronously
 * under rightRoot the first time its tab is chosen, and later only reactivates that instance. When
 * a toggle turns off, its handler greys the label and hides that tab's panel and header image.
 * curActiveToggle holds the last tab switched on, so a repeated true callback for that tab is
 * ignored, and registerFlag keeps the red-point event from being registered twice.
 */
using UnityEngine.UI;
using UnityEngine;
using DDZ.UI;

namespace DDZ.UI
{
 //------------------代码生成工具自动生成的代码--------------------------
public class UIUserBackActivityView: UIAniBaseView
{
        /// <summary>
        /// Prefab paths for the three right-side panels; each is loaded on demand by the matching
        /// toggle handler.
        /// </summary>
        private const string USER_BACK_SINGIN_PANEL = "UI/Prefabs/View/activity/loginpanel.prefab";
        private const string USER_BACK_TASK_PANEL = "UI/Prefabs/View/activity/chongcipanel.prefab";
        private const string USER_BACK_CHANG_WAN_KA_PANEL = "UI/Prefabs/View/activity/changwankapanel.prefab";
        /// <summary>
        /// Event id that triggers OnUserBackRedPointRefresh; it is registered and unregistered
        /// through registerFlag.
        /// </summary>
        private const int USER_BACK_REDPOINT_REFRESH_EVENT = 5808;
        private Button btn_close;//关闭按钮
        public Toggle loginRewardTogg;
        private Toggle quanlichongciTogg;
        private Toggle changwankaTogg;
        private Text loginRewardText;
        private Text quanlichongciText;
        private Text changwankaText;
        private Text countDownText;
 
        private Transform rightRoot;
        private GameObject img_text1;
        private GameObject img_text2;
        private GameObject img_text3;
        private ToggleGroup toggleGroup;
        private GameObject loginPanel;
        private UIUserBackLoginPanel loginScr;
        private GameObject loginRed;
        private GameObject taskRed;
        private GameObject changwankaRed;
        private GameObject taskPanel;
        private GameObject changwankaPanel;
        private UIUserBackChangwankaPanel changwankaScr;
        /// <summary>
        /// Tab last switched on: 0 before any tab, 1 login, 2 chongci, 3 changwanka. It is only set
        /// in the true branches and is never reset when a tab turns off.
        /// </summary>
        private int curActiveToggle = 0;
        /// <summary>
        /// Seconds left at the moment initView ran. It starts at -1 so that Update stays idle
        /// before initView computes it.
        /// </summary>
        private double endDistance = -1;
        /// <summary>
        /// True while OnUserBackRedPointRefresh is registered with EventCenter. Both initView and
        /// OnEnable call RegisterEventHandler, and this flag turns the second call into a no-op.
        /// </summary>
        private bool registerFlag = false;
        /// <summary>
        /// Label colour for tabs that are not selected; the selected tab's label is set to white
        /// instead.
        /// </summary>
        Color grey = new Color(1, 0.8f, 0.8f);

        public override void initView()
        {
            base.initView();
            InitVars();
            RegisterBtnClickHandler();
            RegisterEventHandler();
            OnUserBackRedPointRefresh();
            // Setting isOn raises onValueChanged only when the value actually changes, so no
            // handler runs if the toggle is already on in the prefab. The explicit call below
            // covers that case. When the listener did run, curActiveToggle is already 1 and the
            // call returns at once.
            loginRewardTogg.isOn = true;
            OnLoginToggleValueChange(true);
            // remainTime is used as an end timestamp, so subtracting the current timestamp gives
            // the seconds left. This value is computed only once, here.
            endDistance = MonoSingleton<UIUserBackActivityMgr>.Instance.homepageResult.remainTime - GlobalFunc.GetTimeStamp(true);
            // With a day or more left the label shows whole days. For example, 200000 s gives
            // Floor(2.31) = 2 days.
            if (endDistance >= 86400)
            {
                countDownText.text = "活动剩余: " + Mathf.Floor((float)endDistance / 86400).ToString() + "天";
            }
            else
            {
                // With less than a day left the label shows the formatted remaining time, and
                // Update keeps refreshing it every frame.
                int userbackEndTimeLeft = MonoSingleton<UIUserBackActivityMgr>.Instance.homepageResult.remainTime - (int)GlobalFunc.GetTimeStamp(true);
                countDownText.text = "活动剩余: " + GameUtils.GetLastTimeStrSpJustDay(userbackEndTimeLeft);
            } 
        }

        void Update()
        {
            // Only ticks when the window opened with less than a day left. endDistance is never
            // recomputed, so a window opened at 90000 s keeps showing its "1 day" label.
            if (endDistance < 86400 && endDistance != -1)
            {
                int userbackEndTimeLeft = MonoSingleton<UIUserBackActivityMgr>.Instance.homepageResult.remainTime - (int)GlobalFunc.GetTimeStamp(true);
                // Once the time is used up, the label is pinned to zero instead of formatting a
                // negative value.
                if (userbackEndTimeLeft > 0)
                {
                    countDownText.text = "活动剩余: " + GameUtils.GetLastTimeStrSpJustDay(userbackEndTimeLeft);
                }
                else
                {
                    countDownText.text = "活动剩余: " + "0时0分0秒";
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Re-registers the red-point event after a disable; registerFlag makes calls from here
            // and from initView register at most once.
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Unregistering also clears registerFlag, so the next OnEnable registers again.
            UnRegisterEventHandler();
        }

        protected override void OnDestroy()
        {
            UnRegisterEventHandler();
        }

        private void InitVars()
        {
            // Every lookup uses a fixed child path. If a node is renamed or missing, Find returns
            // null and the following GetComponent or gameObject access throws.
            rightRoot = transform.Find("ContentRoot/right");
            toggleGroup = transform.Find("ContentRoot/left").GetComponent<ToggleGroup>();
            loginRewardTogg = transform.Find("ContentRoot/left/loginReward").GetComponent<Toggle>();
            quanlichongciTogg = transform.Find("ContentRoot/left/chongci").GetComponent<Toggle>();
            changwankaTogg = transform.Find("ContentRoot/left/changwanka").GetComponent<Toggle>();
            loginRewardText = transform.Find("ContentRoot/left/loginReward/Text").GetComponent<Text>();
            quanlichongciText = transform.Find("ContentRoot/left/chongci/Text").GetComponent<Text>();
            changwankaText = transform.Find("ContentRoot/left/changwanka/Text").GetComponent<Text>();
            countDownText = transform.Find("ContentRoot/BackGround/countDown").GetComponent<Text>();
            btn_close = transform.Find("ContentRoot/BackGround/btn_close").GetComponent<Button>();
            loginRed = transform.Find("ContentRoot/left/loginReward/redPoint").gameObject;
            taskRed = transform.Find("ContentRoot/left/chongci/redPoint").gameObject;
            changwankaRed = transform.Find("ContentRoot/left/changwanka/redPoint").gameObject;
            img_text1 = transform.Find("ContentRoot/BackGround/Image_text1").gameObject;
            img_text2 = transform.Find("ContentRoot/BackGround/Image_text2").gameObject;
            img_text3 = transform.Find("ContentRoot/BackGround/Image_text3").gameObject;
        }

        private void RegisterBtnClickHandler()
        {
            // Close plays the negative click sound, asks the manager to close the window and
            // records the click.
            btn_close.onClick.AddListener(delegate
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<UIUserBackActivityMgr>.Instance.CloseWindow();
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("", "close");
            });
            loginRewardTogg.onValueChanged.AddListener(OnLoginToggleValueChange);
            quanlichongciTogg.onValueChanged.AddListener(OnChongCiToggleValueChange);
            changwankaTogg.onValueChanged.AddListener(OnChangWanKaToggleValueChange);
        }

        private void RegisterEventHandler()
        {
            if (registerFlag)
            {
                return;
            }
            EventCenter.Instance.Register(USER_BACK_REDPOINT_REFRESH_EVENT, OnUserBackRedPointRefresh);
            registerFlag = true;
        }

        private void UnRegisterEventHandler()
        {
            registerFlag = false;
            EventCenter.Instance.Unregister(USER_BACK_REDPOINT_REFRESH_EVENT, OnUserBackRedPointRefresh);
        }

        private void RegisterMsgHandler()
        {

        }

        private void UnRegisterMsgHandler()
        {

        }


        //刷新红点
        private void OnUserBackRedPointRefresh()
        {
            // goBackBundleRedTab slots 0, 1 and 2 drive the login, chongci and changwanka red
            // points; any value above 0 shows the dot.
            loginRed.SetActiveEx(MonoSingleton<RedPointMgr>.Instance.goBackBundleRedTab[0] > 0);
            taskRed.SetActiveEx(MonoSingleton<RedPointMgr>.Instance.goBackBundleRedTab[1] > 0);
            changwankaRed.SetActiveEx(MonoSingleton<RedPointMgr>.Instance.goBackBundleRedTab[2] > 0);
        }

        //切换登录奖励
        private void OnLoginToggleValueChange(bool b)
        {
            // Ignores a repeated on-callback for the tab that is already active, so the panel is
            // not loaded again and the click is not logged twice.
            if(curActiveToggle == 1 && b == true)
            {
                return;
            }

            if (b)
            {
                // The tab is marked active before the async load finishes, so the guard above
                // already applies while the prefab is loading.
                curActiveToggle = 1;
                loginRewardText.color = Color.white;
                if (loginPanel == null)
                {
                    // The callback parents the new instance under rightRoot, adds and initialises
                    // UIUserBackLoginPanel, and then asks the manager for the homepage info.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(USER_BACK_SINGIN_PANEL, typeof(GameObject), delegate (Object singin)
                    {
                        loginPanel = Instantiate<GameObject>(singin as GameObject, rightRoot);
                        loginScr = loginPanel.AddComponent<UIUserBackLoginPanel>();
                        loginScr.InitView();
                        MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackHomepageInfo();
                    }, true, false);
                }
                else
                {
                    // Later selections only reactivate the instance created by the first load.
                    loginPanel.gameObject.SetActiveEx(true);
                }
                img_text1.SetActiveEx(true);
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("","login");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }
            else
            {
                // Deselecting greys the label and hides the panel and header image, while
                // curActiveToggle keeps its value.
                loginRewardText.color = grey;

                // The panel is null while its async load is still pending.
                if (loginPanel != null)
                    loginPanel.gameObject.SetActiveEx(false);
                img_text1.SetActiveEx(false);
            }
        }

        //切换充次得
        private void OnChongCiToggleValueChange(bool b)
        {
            if (curActiveToggle == 2 && b == true)
            {
                return;
            }

            if (b)
            {
                curActiveToggle = 2;
                quanlichongciText.color = Color.white;
                if (taskPanel == null)
                {
                    // Unlike the other two tabs, this instance gets no panel script and no request
                    // is sent after it loads.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(USER_BACK_TASK_PANEL, typeof(GameObject), delegate (Object task)
                    {
                        taskPanel = Instantiate<GameObject>(task as GameObject, rightRoot);
                    }, true, false);
                }
                else
                {
                    taskPanel.gameObject.SetActiveEx(true);
                    int temp = MonoSingleton<UIUserBackActivityMgr>.Instance.needRefreshSigninRewardIdx;
                    // On this tab the positive click sound plays only when an existing panel is
                    // reactivated, not on the first load.
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }
                img_text2.SetActiveEx(true);
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("","do_task");
            }
            else
            {
                quanlichongciText.color = grey;

                if (taskPanel != null)
                    taskPanel.gameObject.SetActiveEx(false);
                img_text2.SetActiveEx(false);
            }
        }

        //切换畅玩卡
        private void OnChangWanKaToggleValueChange(bool b)
        {
            if (curActiveToggle == 3 && b == true)
            {
                return;
            }

            if (b)
            {
                curActiveToggle = 3;
                changwankaText.color = Color.white;
                if (changwankaPanel == null)
                {
                    // The callback adds UIUserBackChangwankaPanel and calls its InitView before
                    // asking the manager for the changwanka info.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(USER_BACK_CHANG_WAN_KA_PANEL, typeof(GameObject), delegate (Object changwanka)
                    {
                        changwankaPanel = Instantiate<GameObject>(changwanka as GameObject, rightRoot);
                        changwankaScr = changwankaPanel.AddComponent<UIUserBackChangwankaPanel>();
                        changwankaScr.InitView();
                        MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackChangwankaInfo();
                    }, true, false);
                }
                else
                {
                    changwankaPanel.gameObject.SetActiveEx(true);
                }
                // Here the positive sound plays on every selection, including the one that starts
                // the first load.
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                img_text3.SetActiveEx(true);
                MonoSingleton<UIUserBackActivityMgr>.Instance.WinClickGA("", "infinite_fun");
            }
            else
            {
                changwankaText.color = grey;

                if (changwankaPanel != null)
                    changwankaPanel.gameObject.SetActiveEx(false);
                img_text3.SetActiveEx(false);
            }
        }
    }
}
