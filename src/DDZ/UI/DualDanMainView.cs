/*
 * Shows an activity hub: a header with the activity period and firework count, and a row of
 * buttons that each open one sub-activity. InitUi, called from initView, looks up the header
 * widgets by path. Awake collects each child of Center/Btns into three index-aligned lists of
 * button, red dot and shiny effect, and hides them. On each enable the view refreshes from
 * DualDanMainMgr, reveals the buttons and shine one by one with coroutines, and starts its music.
 * The UI_DUALDANHALL_UPDATEINFO event re-runs the same refresh.
 */
using System.Collections;
using System.Collections.Generic;
using Coffee.UIExtensions;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DualDanMainView : UIBaseView
    {
        #region Param

        private Text txtDate;
        private Text txtFireworkNum;
        private UISoundButton btnClose;
        private UISoundButton btnHelp;
        
        private Transform transBtns;
        private List<UISoundButton> btns=new List<UISoundButton>();
        private List<GameObject> redPoints=new List<GameObject>();
        private List<UIShiny> effShiny=new List<UIShiny>();

        private Transform contentRoot;
        #endregion

        public override void initView(){
            base.initView();
            InitUi();
        }

        public void InitUi(){
            txtDate=transform.Find("ContentRoot/Top/txtDate").GetComponent<Text>();
            txtFireworkNum=transform.Find("ContentRoot/Top/objCount/num").GetComponent<Text>();
            btnClose=transform.Find("ContentRoot/Top/btnClose").GetComponent<UISoundButton>();
            btnClose.AddListener(OnbtnCloseClicked, true, true);
            btnHelp=transform.Find("ContentRoot/Top/btnHelp").GetComponent<UISoundButton>();
            btnHelp.AddListener(OnbtnHelpClicked, true, true);

            transBtns=transform.Find("ContentRoot/Center/Btns");
        }

        /// <summary>
        /// Relies on transBtns already being set by InitUi. Entry i in btns, redPoints and effShiny
        /// all come from the i-th child, and that child index is what OnbtnsClicked and UpdateInfo
        /// use.
        /// </summary>
        protected override void Awake(){
            base.Awake();
            for (int i = 0; i < transBtns.childCount; i++){
                Transform item=transBtns.GetChild(i);
                btns.Add(item.GetComponent<UISoundButton>());
                redPoints.Add(item.Find("root/redPoint").gameObject);
                effShiny.Add(item.Find("root/imgbg").GetComponent<UIShiny>());
                // Captures a per-iteration copy, because a lambda capturing the loop variable i
                // would see its final value on every button.
                int index=i;
                btns[i].AddListener(()=>OnbtnsClicked(index), true, true);
            }
            foreach (var item in btns)
            {
                item.gameObject.SetActiveEx(false);
            }
            foreach (var item in effShiny)
            {
                item.enabled=false;
            }
        }

        protected override void OnEnable(){
            base.OnEnable();
            UpdateInfo();
            ShowBtnsAni();
            SoundMgr.Instance.PlayBGAudio("bgm_dualdan", false, true);
        }

        /// <summary>
        /// Clears the timers held by DualDanMainMgr when the view is hidden.
        /// </summary>
        protected override void OnDisable(){
            base.OnDisable();
            Singleton<DualDanMainMgr>.Instance.ClearTimeEvent();
        }

        protected override void OnDestroy(){
            base.OnDestroy();
        }

        public override void OnAddListener(){
            EventCenter.Instance.Register(UIEventType.UI_DUALDANHALL_UPDATEINFO,UpdateInfo);
        }

        public override void OnRemoveListener(){
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANHALL_UPDATEINFO,UpdateInfo);
        }

        /// <summary>
        /// Red dots are fixed by position: children 0 to 5 map to puzzle, sprint, chargeCharacter,
        /// turntable, tasks and firePass, and each dot shows when its count is above zero. With
        /// fewer than six children these indexes throw.
        /// </summary>
        private void UpdateInfo(){
            txtDate.text="活动时间："+Singleton<DualDanMainMgr>.Instance.startTime+" - "+Singleton<DualDanMainMgr>.Instance.endTime;
            txtFireworkNum.text=Singleton<DualDanMainMgr>.Instance.fireworkCount.ToString();
            var redState=Singleton<DualDanMainMgr>.Instance.redPointState;
            redPoints[0].SetActiveEx(redState.puzzle>0);
            redPoints[1].SetActiveEx(redState.sprint>0);
            redPoints[2].SetActiveEx(redState.chargeCharacter>0);
            redPoints[3].SetActiveEx(redState.turntable>0);
            redPoints[4].SetActiveEx(redState.tasks>0);
            redPoints[5].SetActiveEx(redState.firePass>0);
        }

        /// <summary>
        /// Both coroutines run side by side. Buttons appear 0.1 s apart and shine effects switch on
        /// 0.5 s apart, so with six children the last button shows at 0.5 s and the last shine at
        /// 2.5 s.
        /// </summary>
        private void ShowBtnsAni(){
            StartCoroutine(IEShowBtns());
            StartCoroutine(IEShowShiny());
        }

        IEnumerator IEShowBtns(){
            foreach (var item in btns)
            {
                item.gameObject.SetActiveEx(true);
                yield return new WaitForSeconds(0.1f);
            }
        }

        IEnumerator IEShowShiny(){
            foreach (var item in effShiny)
            {
                item.enabled=true;
                yield return new WaitForSeconds(0.5f);
            }
        }

        private void OnbtnCloseClicked(){
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        private void OnbtnHelpClicked(){
            Singleton<DualDanMainMgr>.Instance.OpenRuleView("newYear");
        }

        /// <summary>
        /// The inSubgame flag is set before the request goes out, so later taps are ignored until
        /// the flag is reset; nothing in this view resets it. Each case sends the matching
        /// manager's request, and cases 2 and 3 send no tracking event.
        /// </summary>
        private void OnbtnsClicked(int index){
            if(Singleton<DualDanMainMgr>.Instance.inSubgame)return;
            Singleton<DualDanMainMgr>.Instance.inSubgame=true;
            switch (index)
            {
                default:break;
                case 0:
                    Singleton<DualDanPuzzleMgr>.Instance.SendDualDanPuzzleInfoVo();
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "new_year_main",new string[]{"card1","puzzle"});
                break;
                case 1:
                    Singleton<DualDanSprintMgr>.Instance.SendDualDanSprintInfoVo();
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "new_year_main",new string[]{"card1","run"});
                break;
                case 2:
                    MonoSingleton<ChargeCharacterGiftMgr>.Instance.SendBaseReqInfo();
                break;
                case 3:
                    Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableInfo(1);
                break;
                case 4:
                    Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskInfoVo();
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "new_year_main",new string[]{"card1","challenge"});
                break;
                case 5:
                    MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "new_year_main",new string[]{"card1","fireworks"});
                break;
            }
        }

        /// <summary>
        /// Finds ContentRoot lazily on first use. Showing by scale leaves the GameObject active, so
        /// OnEnable and OnDisable do not fire.
        /// </summary>
        public void ScaleNormal(){
            if (!contentRoot) contentRoot = transform.Find("ContentRoot");
            contentRoot.localScale = Vector3.one;
        }

        /// <summary>
        /// Scale zero hides the content without deactivating it.
        /// </summary>
        public void ScaleHide(){
            if (!contentRoot) contentRoot = transform.Find("ContentRoot");
            contentRoot.localScale = Vector3.zero;
        }

        void Update()
        {
            
        }
    }
}
