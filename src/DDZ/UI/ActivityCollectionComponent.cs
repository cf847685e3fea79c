/*
 * Builds the activity collection screen from the shared state in ActivityCollectionMgr. Awake
 * finds the child widgets, wires the top buttons, fills the layout table, switches the 3D scene
 * and music, and closes the three new-player book windows. Every OnEnable then rebuilds one
 * ButtonItem per shown activity, places the items by count, reveals them in a staggered sequence
 * and replays any pending open request. An activity button opens its activity at once if its
 * assets are present, or else downloads them with progress on the button and opens only if it is
 * still the last one clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Coffee.UIExtensions;
using Object = UnityEngine.Object;

namespace DDZ.UI
{
    public class ActivityCollectionComponent : DDZMonoBehaviour
    {
        private Text            txtDate;
        private Text            txtFireworkNum;
        private UISoundButton   btnClose;
        private UISoundButton   btnHelp;
        private UnityEngine.UI.Button      btnCumulative;
        private Transform       btnNode;
        
        /// <summary>
        /// Position sets indexed by button count minus one: entry 0 holds one position and entry 5
        /// holds six, filled by InitLayout.
        /// </summary>
        private List<Vector3[]> layouts = new List<Vector3[]>();
        private List<ButtonItem> buttonItems = new List<ButtonItem>();

        /// <summary>
        /// Activity index of the button whose download should open its activity when it finishes;
        /// -1 means none.
        /// </summary>
        private int lastClicked = -1;
        /// <summary>
        /// Set false after an immediate open and restored by Update about half a second later, so
        /// rapid repeat clicks are ignored.
        /// </summary>
        private bool canClick = true;
        private float timeBuffer = 0;

        #region Mono
        public void initView()
        {
            InitUi();
        }

        /// <summary>
        /// Child paths must match the prefab hierarchy; a missing node makes Find return null and
        /// the following GetComponent call throws.
        /// </summary>
        public void InitUi()
        {
            txtDate = transform.Find("ContentRoot/Top/txtDate").GetComponent<Text>();
            txtFireworkNum = transform.Find("ContentRoot/Top/objCount/num").GetComponent<Text>();
            
            btnClose = transform.Find("ContentRoot/Top/btnClose").GetComponent<UISoundButton>();
            btnClose.AddListener(OnbtnCloseClicked, true, true);
            btnHelp = transform.Find("ContentRoot/Top/btnHelp").GetComponent<UISoundButton>();
            btnHelp.AddListener(OnbtnHelpClicked, true, true);
            
            btnCumulative = transform.Find("ContentRoot/Top/btn_cumulativeRecharge").GetComponent<UnityEngine.UI.Button>();
            btnCumulative.onClick.AddListener(OnbtnCumulativeClicked);
            
            btnNode = transform.Find("ContentRoot/Center/Btns/btn");
        }

        /// <summary>
        /// Unity runs Awake before OnEnable on the same component, so the widgets and layout table
        /// exist before SetView first reads them.
        /// </summary>
        protected void Awake()
        {
            initView();
            InitLayout();
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_OVER);
            MonoSingleton<DaFuWengMgr>.Instance.SendRedPointInfo();
            SoundMgr.Instance.StopAllVoice();

            Singleton<DDZ3DMgr>.Instance.EnterActivityCollection();
            SoundMgr.Instance.PlayBGAudio(Singleton<ActivityCollectionMgr>.Instance.bgmPath, false, true);
            
            CloseOther();
        }

        private void CloseOther()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookLiuMangXingView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookLiuMangXingView>(true, null);
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookDalleLorView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookDalleLorView>(true, null);
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookFuXingView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookFuXingView>(true, null);
            }
        }
        
        /// <summary>
        /// Makes buttonItems exactly as long as the list of shown activities and binds each item to
        /// its activity index. For example, showState [1,0,1] gives activeStates [0,2], so two
        /// items are kept, pointing at activities 0 and 2.
        /// </summary>
        private void RefreshBtns()
        {
            var info = Singleton<ActivityCollectionMgr>.Instance.collectionInfo;
            if(info.activeActivities == null)
                return;
            
            // Indices into info.activeActivities whose show state is positive; showState is read
            // at the same index, so it must be at least as long.
            var activeStates = new List<int>();
            for (int i = 0; i < info.activeActivities.Count; i++)
            {
                if (info.showState[i] > 0)
                {
                    activeStates.Add(i);
                }
            }
            
            if (buttonItems.Count < activeStates.Count)
            {
                var count = activeStates.Count - buttonItems.Count;
                for (int i = 0; i < count; i++)
                {
                    // New items are cloned from the template button under the same parent, with
                    // the appear effect and animator off until ShowBtnsAni turns them on.
                    ButtonItem item = new ButtonItem(Instantiate(btnNode.gameObject, btnNode.parent));
                    item.SetEffActive(false);
                    item.SetAniEnable(false);
                    buttonItems.Add(item);
                }
            }
            else
            {
                // The i--,i++ pair leaves i unchanged, so each pass removes the item at index
                // activeStates.Count until the list has shrunk to that length.
                for (int i = activeStates.Count; i < buttonItems.Count; i--,i++)
                {
                    var item = buttonItems[i];
                    buttonItems.RemoveAt(i);
                    Destroy(item.resGo);
                }
            }
            
            for (int i = 0; i < activeStates.Count; i++)
            {
                var index = activeStates[i];

                var item = buttonItems[i];
                item.index = index;
                item.AddListener(() =>
                {
                    OnbtnsClicked(item);
                });
                item.SetShiny(false);
                item.SetActive(true);
                // The icon path is built from the current period id and the activity's entry in
                // activeActivities, and is loaded asynchronously.
                item.SetIcon($"UI/Atlas/ActivityCollection/{Singleton<ActivityCollectionMgr>.Instance.periodId}/pack/{info.activeActivities[index]}.png");
            }
            // Shine is turned on one button at a time, half a second apart.
            StartCoroutine(IEShowShiny());
        }
        
        /// <summary>
        /// Offsets are in the parent's local space; two to three buttons sit on one row, four to
        /// six alternate between an upper row at y 150 and a lower row at y -182.
        /// </summary>
        private void InitLayout()
        {
            layouts.Add(new Vector3[]
            {
                new Vector3(50, 30, 0)
            });
            layouts.Add(new Vector3[]
            {
                new Vector3(-200, 30, 0),
                new Vector3(350, 30, 0)
            });
            layouts.Add(new Vector3[]
            {
                new Vector3(-350, 30, 0),
                new Vector3(50, 30, 0),
                new Vector3(450, 30, 0)
            });
            layouts.Add(new Vector3[]
            {
                new Vector3(-200, 150, 0),
                new Vector3(-200, -182, 0),
                new Vector3(350, 150, 0),
                new Vector3(350, -182, 0)
            });
            layouts.Add(new Vector3[]
            {
                new Vector3(-335, 150, 0),
                new Vector3(-150, -182, 0),
                new Vector3(65, 150, 0),
                new Vector3(300, -182, 0),
                new Vector3(465, 150, 0)
            });
            layouts.Add(new Vector3[]
            {
                new Vector3(-400, 150, 0),
                new Vector3(-320, -182, 0),
                new Vector3(0, 150, 0),
                new Vector3(60, -182, 0),
                new Vector3(400, 150, 0),
                new Vector3(440, -182, 0)
            });
        }

        protected void OnEnable()
        {
            SetView();
        }

        private void SetView()
        {
            UpdateInfo();
            ShowBtnsAni();
            CheckOpenType();
        }

        
        /// <summary>
        /// Clearing lastClicked means a download that finishes while the screen is hidden will not
        /// open its activity.
        /// </summary>
        protected void OnDisable()
        {
            lastClicked = -1;
        }

        protected void OnDestroy()
        {
        }

        /// <summary>
        /// With canClick false, frame time accumulates; once it passes 0.5 s the buffer resets and
        /// clicks are accepted again.
        /// </summary>
        private void Update()
        {
            if (canClick == false)
            {
                timeBuffer += Time.deltaTime;
                if (timeBuffer > 0.5f)
                {
                    timeBuffer = 0;
                    canClick = true;
                }
            }
        }

        #endregion

        #region Listeners
        public void OnAddListener()
        {
            
        }

        public void OnRemoveListener()
        {
        }
        /// <summary>
        /// Refreshes the date text, the firework count and the buttons, then places each item and
        /// sets its red point. With three items every item takes its position from layouts[2], so
        /// item i goes to the i-th of its three positions. The red point is read by the item's
        /// activity index, not by its place in the list.
        /// </summary>
        public void UpdateInfo()
        {
            var info = Singleton<ActivityCollectionMgr>.Instance.collectionInfo;
            txtDate.text = "活动时间：" + info.startTime  + " - " + info.endTime;
            txtFireworkNum.text = info.battlePassExp.ToString();
            
            RefreshBtns();
            var layoutCount = buttonItems.Count;
            for (int i = 0; i < layoutCount; i++)
            {
                buttonItems[i].SetLocalPosition(layouts[layoutCount-1][i]);
                buttonItems[i].SetRedPoint(info.redPointState[buttonItems[i].index] > 0);
            }
        }

        /// <summary>
        /// Every item is hidden and its effect and animator are enabled, so that IEShowBtns can
        /// bring the items back with their appear animation.
        /// </summary>
        private void ShowBtnsAni()
        {
            foreach (ButtonItem item in buttonItems)
            {
                item.SetActive(false);
                item.SetEffActive(true);
                item.SetAniEnable(true);
            }
            StartCoroutine(IEShowBtns());
        }

        /// <summary>
        /// Shows items in list order, one every 0.1 s.
        /// </summary>
        IEnumerator IEShowBtns()
        {
            for (int i = 0; i < buttonItems.Count; i++)
            {
                buttonItems[i].SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
        }
        
        IEnumerator IEShowShiny()
        {
            for (int i = 0; i < buttonItems.Count; i++)
            {
                buttonItems[i].SetShiny(true);
                yield return new WaitForSeconds(0.5f);
            }
        }
        
        private void HideAllShiny()
        {
            foreach (var buttonItem in buttonItems)
            {
                buttonItem.SetShiny(false);
            }
        }
        
        /// <summary>
        /// Closes the owning view and asks the lobby to refresh all activity icons; the red point
        /// query and leaving the 3D scene are skipped while the bag window is open. Hall music is
        /// restored in both cases.
        /// </summary>
        private void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityCollectionView>(true, null);
            MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("all");
            
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBagMain>())
            {
                MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
                Singleton<DDZ3DMgr>.Instance.ExitActivityCollection();
            }
            SoundMgr.Instance.PlayBGAudio("bgm_hall", true, true);
        }

        private void OnbtnHelpClicked()
        {
            Singleton<ActivityCollectionMgr>.Instance.OpenRuleView(ActivityConfig.ActivityRuleIdDic[Singleton<ActivityCollectionMgr>.Instance.periodId]);
        }

        private void OnbtnCumulativeClicked()
        {
            MonoSingleton<CumulativeRechargeMgr>.Instance.SendBaseReqWithParam("very_high");
        }
        
        /// <summary>
        /// If the activity's assets are present, opens it only while canClick is true and then
        /// blocks clicks for the debounce period. Otherwise it starts a download unless this item
        /// is already loading and records the item's activity index. When the download ends, the
        /// activity opens only if no other button was clicked since then and the screen was not
        /// disabled, because either one changes lastClicked.
        /// </summary>
        private void OnbtnsClicked(ButtonItem item)
        {
            var info = Singleton<ActivityCollectionMgr>.Instance.collectionInfo;
            var type = ActivityConfig.ActivityTypeDic[info.activeActivities[item.index]];
            if (Singleton<ActivityCollectionMgr>.Instance.CheckAssets(type))
            {
                if (canClick)
                {
                    ActivityConfig.ActivityAction[type].Invoke();
                    HideAllShiny();
                    lastClicked = -1;
                    canClick = false;
                }
            }
            else
            {
                if (item.isLoading == true)
                {
                    return;
                }
                lastClicked = item.index;
                item.StartDownload();
                Singleton<ActivityCollectionMgr>.Instance.LoadAssets(type, val =>
                {
                    item.UpdateProgress(val);
                }, obj =>
                {
                    item.EndDownload();
                    if (item.index == lastClicked)
                    {
                        ActivityConfig.ActivityAction[type].Invoke();
                        HideAllShiny();
                        lastClicked = -1;
                    }
                });
            }
        }
        
        /// <summary>
        /// A pending open type set on the manager counts only if the current period's table lists
        /// it. The matching button, if any, is clicked through OnbtnsClicked, and openType is then
        /// reset to None so the next enable does not repeat it.
        /// </summary>
        private void CheckOpenType()
        {
            var type = Singleton<ActivityCollectionMgr>.Instance.openType;
            if (ActivityConfig.PeriodDic[Singleton<ActivityCollectionMgr>.Instance.periodId].ContainsKey(type))
            {
                var info = Singleton<ActivityCollectionMgr>.Instance.collectionInfo;
                var btn = buttonItems.Find(i => ActivityConfig.ActivityTypeDic[info.activeActivities[i.index]] == type);
                if (btn != null)
                {
                    OnbtnsClicked(btn);
                }
                Singleton<ActivityCollectionMgr>.Instance.openType = ActivityType.None;
            }
        }
        
        #endregion

        /// <summary>
        /// Wraps one cloned activity button and looks up its child widgets by fixed paths; index is
        /// the activity's position in collectionInfo.activeActivities, and isLoading blocks a
        /// second download of the same item.
        /// </summary>
        public class ButtonItem
        {
            public bool isLoading = false;
            public GameObject resGo;
            public int index;
            
            private UISoundButton btn;
            private Image imgIcon;
            private Image imgMask;
            private Text txtLoading;
            private Image imgLoading;
            private GameObject redPoint;
            private UIShiny shiny;
            private GameObject objEff;
            private Animator aniRoot;


            public ButtonItem(GameObject obj)
            {
                resGo = obj;
                btn = obj.GetComponent<UISoundButton>();
                imgIcon = obj.transform.Find("root/imgbg").GetComponent<Image>();
                imgMask = obj.transform.Find("root/imgmask").GetComponent<Image>();
                txtLoading = obj.transform.Find("root/imgmask/loading").GetComponent<Text>();
                imgLoading = obj.transform.Find("root/imgmask/icon/icon1").GetComponent<Image>();
                redPoint = obj.transform.Find("root/redPoint").gameObject;
                shiny = obj.transform.Find("root/imgbg").GetComponent<UIShiny>();
                objEff = obj.transform.Find("TuBiao_chuxian").gameObject;
                aniRoot = obj.transform.Find("root").GetComponent<Animator>();
            }

            /// <summary>
            /// The callback runs after the load attempt even when no sprite comes back; the icon
            /// and mask images then keep their old sprite.
            /// </summary>
            public void SetIcon(string path, Action callback = null)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path,typeof(Sprite), obj =>
                {
                    if (obj)
                    {
                        var icon = obj as Sprite;
                        imgIcon.sprite = icon;
                        imgMask.sprite = icon;
                    }
                    
                    callback?.Invoke();
                }, false, false);
            }

            public void SetEffActive(bool active)
            {
                objEff.SetActiveEx(active);
            }
            
            public void SetAniEnable(bool active)
            {
                aniRoot.enabled = active;
            }

            public void AddListener(UnityAction action)
            {
                btn.AddListener(action, true, true);
            }

            public void SetLocalPosition(Vector3 pos)
            {
                resGo.transform.localPosition = pos;
            }
            
            public void SetRedPoint(bool hasRed)
            {
                redPoint.SetActiveEx(hasRed);
            }

            public void SetActive(bool active)
            {
                resGo.SetActiveEx(active);
            }

            /// <summary>
            /// Disabling also resets effectFactor to 0, so the shine does not stay frozen partway
            /// through.
            /// </summary>
            public void SetShiny(bool enable)
            {
                shiny.enabled = enable;
                if (enable == false)
                {
                    shiny.effectFactor = 0;
                }
            }

            public void StartDownload()
            {
                isLoading = true;
                if(imgMask && txtLoading && imgLoading)
                {
                    imgMask.gameObject.SetActiveEx(true);
                    txtLoading.text = "加载中… 0%";
                    // Spins the loading icon a full turn every 2 s with endless loops until
                    // EndDownload kills the tween.
                    imgLoading.transform.DORotate(new Vector3(0, 0, -360), 2, RotateMode.FastBeyond360).SetLoops(-1);
                }
            }

            public void EndDownload()
            {
                isLoading = false;
                if(imgMask && txtLoading && imgLoading)
                {
                    imgMask.gameObject.SetActiveEx(false);
                    txtLoading.text = "";
                    imgLoading.transform.DOKill();
                }
            }

            /// <summary>
            /// val is a fraction of progress; 0.5 shows as "50.00%" because of the F2 format.
            /// </summary>
            public void UpdateProgress(float val)
            {
                if(txtLoading)
                {
                    txtLoading.text = "加载中… " + (val * 100).ToString("F2") + "%";
                }
            }
        }
    }
}
