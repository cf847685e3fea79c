/*
 * Shows an anniversary activity hub: a 3D background map with nine activity cards, plus UI buttons
 * and description labels placed over each card. Awake asks AmusementParkMgr for entrance info and
 * loads the background prefab. Once the prefab arrives, LoadBgEff builds the card wrappers, then
 * after an intro delay clones one button and one label per card and projects them onto the cards.
 * Server updates arrive through OnUpdate, which refreshes labels, red points, map lock state and
 * tips, and on its first call fills in the header through SetView. One slot index (0 to 8) runs
 * through activityIndexDic, heKaNames, actions, heKaItems, buttonItems and descItems, so all of
 * them must agree on slot order.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Readiness has two sources: the entrance info can arrive before or after the delayed item
    /// creation. The Update* methods and CheckOpenType therefore guard on both, and are called from
    /// each side.
    /// </summary>
    public class UIAmusementParkView : UIBaseView
    {
        #region
        /// <summary>
        /// Maps the manager's activity type to the string activity id that the server uses in
        /// entrance info. Only CheckOpenType reads it, to turn a requested open type into a slot.
        /// </summary>
        private Dictionary<APActType, string> activityTypeDic = new Dictionary<APActType, string>()
        {
            {APActType.Puzzle,"signIn" },
            {APActType.MonopolyZhounian,"monopoly" },
            {APActType.FuXingZP,"fuxingTurntable" },
            {APActType.BattlePass,"battlePass" },
            {APActType.Character,"chargeCharacter" },
            {APActType.MysteryShop,"mysteryShop" },
            {APActType.BajieZPV2,"bajieZPV2" },
            {APActType.FKLianDan,"stove" },
            {APActType.Mech,"mech" },
        };
        /// <summary>
        /// Activity id to slot index. Slot 0 to 4 are the left-map cards and slot 5 to 8 the
        /// right-map cards. The values must match the order of RegisterAction, because
        /// actions[slot] is the handler that gets run.
        /// </summary>
        private Dictionary<string, int> activityIndexDic = new Dictionary<string, int>()
        {
            {"signIn",0 },
            {"monopoly",2 },
            {"fuxingTurntable",1 },
            {"battlePass",3 },
            {"chargeCharacter",4 },
            {"mysteryShop",7 },
            {"bajieZPV2",6 },
            {"stove",5 },
            { "mech",8 }
        };
        /// <summary>
        /// Activity id to the prefab that must be local before the activity opens. An empty path
        /// means nothing has to be downloaded, so CheckAsset treats it as present.
        /// </summary>
        private Dictionary<string, string> assetDic = new Dictionary<string, string>()
        {
            {"signIn","Extend/Minigame/Puzzle316/Prefab/UIActivityPuzzleView316.prefab" },
            {"monopoly","Extend/Minigame/ZhouNianDaFuWeng/Prefab/UIZNDFWMainView.prefab" },
            {"fuxingTurntable","Extend/Minigame/XishenZP/Prefab/XishenZPView.prefab" },
            {"battlePass","Extend/Minigame/ZhouNianBattlePass316/Prefab/ZhouNianBattlePassView.prefab" },
            {"chargeCharacter","Extend/Minigame/ChargeCharacterGift/Prefab/UIChargeCharacterGiftView.prefab" },
            {"mysteryShop","" },
            {"bajieZPV2","Extend/Minigame/JinLongTurnTable/Prefab/UIJinLongTurnTableView.prefab" },
            {"stove","Extend/Minigame/NiuDanJi/Prefab/UINiuDanJiView.prefab" },
            {"mech","" }
        };
        private string bgPath = "DDZ_ZhouNianQing_11_UI_effect/DDZ_ZhouNianQing_11_UI_effect.prefab";
        /// <summary>
        /// Default label text per slot. UpdateDescItem uses it whenever the server sends an empty
        /// tip for that activity.
        /// </summary>
        private string[] heKaNames = new string[] { "每日签到奖", "至尊新角色", "金币大富翁", "游园通行证", "充值送角色", "龙王称号", "神龙特效", "神秘商店", "技能机甲" };
        /// <summary>
        /// Click handlers indexed by slot. RegisterAction fills it during Awake.
        /// </summary>
        private List<Action> actions = new List<Action>();
        #endregion
        #region uiobject
        private Camera bgCam;
        private Transform bgRoot;
        /// <summary>
        /// Card wrappers built from the background prefab. The order is left cards "01" to "05",
        /// then right cards "06" to "09", which is the slot order.
        /// </summary>
        private List<HeKaItem> heKaItems = new List<HeKaItem>();
        private List<ButtonItem> buttonItems = new List<ButtonItem>();
        private List<DescItem> descItems = new List<DescItem>();
        /// <summary>
        /// Renderers of the two map halves. LockMap and UnlockMap swap their first material's
        /// texture between the closed map image and the open one.
        /// </summary>
        private MeshRenderer mapL;
        private MeshRenderer mapR;
        /// <summary>
        /// Effect on the right map half. It is shown only while the map is unlocked.
        /// </summary>
        private GameObject effLiumangxing;
        #endregion

        #region 公用组件
        private UISoundButton btnBack;
        #endregion
        #region 模板组件
        private GameObject buttonTemp;
        private GameObject descTemp;
        #endregion
        #region 顶部组件
        private GameObject objTip;
        private Animator aniQiqiu;
        private GameObject objQiqiu2;
        private GameObject objQiqiu1;
        private Text txtQiqiuZi;
        private Text txtQiqiuDate;
        private UISoundButton btnQiqiu;
        private UISoundButton btnHelp;
        private Text txtDate;
        #endregion

        /// <summary>
        /// Reward button mode taken from entrance info. 1 and 2 pick one of two balloon styles, and
        /// any other value hides the balloon. OnReward moves it from 1 to 2 locally.
        /// </summary>
        private int rewardButtonType;
        private string rewardButtonTip;

        /// <summary>
        /// Click debounce. A direct activity open clears it, and Update sets it again after half a
        /// second.
        /// </summary>
        private bool canClick = true;
        private float timeBuffer = 0;
        /// <summary>
        /// Slot whose download finished should open its activity, or -1 for none. A newer click on
        /// another slot overwrites it, so only the most recent pending slot opens when its download
        /// completes.
        /// </summary>
        private int lastClicked = -1;
        /// <summary>
        /// False until the first entrance info has been applied by SetView. While false, OnUpdate
        /// animates the labels in.
        /// </summary>
        private bool hasInit = false;
        public override void initView()
        {
            base.initView();
            // Reset rewinds the component list. Each CurrentObject call then yields the next
            // entry, so the assignment order below must match the order of the list.
            UIRuntimeComponents uiRuntimeComponents = this.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            btnBack = uiRuntimeComponents.CurrentObject() as UISoundButton;

            buttonTemp = uiRuntimeComponents.CurrentObject() as GameObject;

            descTemp = uiRuntimeComponents.CurrentObject() as GameObject;

            objTip = uiRuntimeComponents.CurrentObject() as GameObject;
            aniQiqiu = uiRuntimeComponents.CurrentObject() as Animator;
            objQiqiu2 = uiRuntimeComponents.CurrentObject() as GameObject;
            objQiqiu1 = uiRuntimeComponents.CurrentObject() as GameObject;
            txtQiqiuZi = uiRuntimeComponents.CurrentObject() as Text;
            txtQiqiuDate = uiRuntimeComponents.CurrentObject() as Text;
            btnQiqiu = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnHelp = uiRuntimeComponents.CurrentObject() as UISoundButton;
            txtDate = uiRuntimeComponents.CurrentObject() as Text;


        }

        protected override void Awake()
        {
            base.Awake();
            // The icon buttons are not wired here. They are created later in LoadBgEff and forward
            // their clicks to OnIconClicked.
            btnBack.AddListener(OnbtnBackClicked);
            btnQiqiu.AddListener(OnbtnQiqiuClicked);
            txtDate.text = "";
            aniQiqiu.gameObject.SetActiveEx(false);
            // Fills actions before any icon button exists, so a slot index always has a handler
            // when clicked.
            RegisterAction();
            // The reply is read later from AmusementParkMgr.Instance.entranceInfo by OnUpdate and
            // the refresh methods. Until it arrives, they return early.
            AmusementParkMgr.Instance.ReqAmusementParkEntranceInfo();
            LoadBgEff();

            SoundMgr.Instance.PlayBGAudio(ActivityConfig.BgmDic["20240615"]);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        private void LoadBgEff()
        {
            // Leaving is blocked until the delayed callback below has built all icons and labels.
            btnBack.interactable = false;

            ResourceMgr.Instance.LoadEff<GameObject>(bgPath, (obj) =>
            {
                Transform transBg = Instantiate(obj, transform).transform;
                // Pushes the effect far along local z, so the 3D scene sits behind the UI drawn by
                // this view.
                transBg.localPosition = new Vector3(0, 0, 2000);//top obj
                Animator ani = transBg.GetComponent<Animator>();//top animation
                bgRoot = transBg.Find("root");//bgroot
                bgCam = transBg.Find("C/Camera").GetComponent<Camera>();//cam
                //left
                Transform mapLeftRootTrans = transBg.Find("root/KA/Y/Z/HeKa/HeKa_L");
                mapL = mapLeftRootTrans.GetComponent<MeshRenderer>();
                // Left half: cards "01" to "05" become slots 0 to 4.
                for (int i = 0; i < 5; i++)
                {
                    HeKaItem heKaItem = new HeKaItem(mapLeftRootTrans.Find($"0{i + 1}"));
                    heKaItems.Add(heKaItem);
                }
                //right
                Transform mapRightRootTrans = transBg.Find("root/KA/Y/Z/HeKa/HeKa_R");
                mapR = mapRightRootTrans.GetComponent<MeshRenderer>();
                effLiumangxing = mapRightRootTrans.Find("liumangxing_effect").gameObject;
                // Right half: i = 5..8 gives children "06" to "09", so these cards are slots 5 to
                // 8. These are the cards that LockMap and UnlockMap restyle.
                for (int i = 5; i < 9; i++)
                {
                    HeKaItem heKaItem = new HeKaItem(mapRightRootTrans.Find($"0{i + 1}"));
                    heKaItems.Add(heKaItem);
                }

                // Applies the lock state now that heKaItems exist, in case the entrance info
                // arrived before the prefab finished loading.
                UpdateMap();

                //animation
                float delaytime = 1.3f;
                // Stores the last day the full intro was shown. For example, on the first visit of
                // a day, "yyyy-MM-dd" differs from the stored value, so the long clip plays and
                // icons wait 2.5 s. A later visit the same day plays the short clip and waits 1.3
                // s.
                string date = PlayerPrefs.GetString("amusementPark");
                string nowStr = System.DateTime.Now.ToString("yyyy-MM-dd");
                if (date != nowStr)
                {
                    PlayerPrefs.SetString("amusementPark", nowStr);
                    delaytime = 2.5f;
                    ani.Play("DDZ_ZhouNianQing_11_UI_effect01");
                }
                else
                {
                    ani.Play("DDZ_ZhouNianQing_11_UI_effect02");
                }


                // Icons and labels appear only after the intro clip has had time to play. This
                // callback is the only place the item lists get filled.
                Timer.DelayCallBack(delaytime, (_) =>
                 {
                     for (int i = 0; i < heKaItems.Count; i++)
                     {
                         GameObject objButton = GameObject.Instantiate(buttonTemp, buttonTemp.transform.parent);
                         objButton.SetActiveEx(true);
                         ButtonItem buttonItem = new ButtonItem(objButton);
                         // Copies the loop variable, so each button's closure keeps its own slot
                         // instead of the final value of i.
                         int index = i;
                         buttonItem.onClick = () =>
                         {
                             this.OnIconClicked(index);
                         };
                         buttonItems.Add(buttonItem);

                         DescItem descItem = new DescItem(GameObject.Instantiate(descTemp, descTemp.transform.parent));
                         descItems.Add(descItem);

                     }
                     // Projection needs the cards' transforms, which exist by now. After this
                     // runs, later screen adjustments can reposition the items.
                     AdjustItems();

                     UpdateDescItem(true);
                     UpdateRedPoint();
                     UpdateTips();
                     // Handles an open request that was pending when the info arrived before the
                     // items existed. SetView covers the reverse order.
                     this.CheckOpenType();
                     btnBack.interactable = true;
                 });


                // First pass only sets the background scale. AdjustItems returns early here,
                // because the buttons are created later in the delayed callback.
                ScreenAdjust();

            });
        }

        private void CheckOpenType()
        {
            // Both the entrance info and the labels must exist. The method runs from both the
            // item-creation path and SetView, and only the call that finds both ready acts.
            AmusementParkEntranceInfoResult infoResult = AmusementParkMgr.Instance.entranceInfo;
            if (infoResult == null)
            {
                return;
            }
            if(descItems.Count == 0)
            {
                return;
            }
            if (activityTypeDic.ContainsKey(AmusementParkMgr.Instance.openType))
            {
                OnIconClicked(activityIndexDic[activityTypeDic[AmusementParkMgr.Instance.openType]]);
                // Clears the request so a later call from the other path does not open the
                // activity a second time.
                AmusementParkMgr.Instance.openType = APActType.None;
            }
        }
        //  初始化部分
        #region
        private void AdjustItems()
        {
            // Returns before the delayed callback has created items. The loop below indexes
            // buttonItems and descItems by card index, so those lists must be as long as
            // heKaItems.
            if(buttonItems.Count == 0)
            {
                return;
            }
            for (int i = 0; i < heKaItems.Count; i++)
            {
                ButtonItem buttonItem = buttonItems[i];
                // Card point goes from world to screen through the background camera.
                // ScreenPointToWorldPointInRectangle then maps that screen point back into the UI
                // plane through the UI camera, so the button lands over the card.
                Vector2 screenPos = bgCam.WorldToScreenPoint(heKaItems[i].GetCenetrPos());
                Vector3 worldPos;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(buttonTemp.transform.parent as RectTransform, screenPos, DDZUIMgr.Instance.uicamera, out worldPos);
                buttonItem.SetPos(worldPos);
                // The offset is applied after SetPos, in local space, so it shifts the button 15
                // units down from the projected centre.
                buttonItem.SetOffset(new Vector3(0, -15, 0));
                buttonItem.SetSize(new Vector2(150, 190));

                DescItem descItem = descItems[i];
                screenPos = bgCam.WorldToScreenPoint(heKaItems[i].GetBottomPos());
                RectTransformUtility.ScreenPointToWorldPointInRectangle(descTemp.transform.parent as RectTransform, screenPos, DDZUIMgr.Instance.uicamera, out worldPos);
                descItem.SetPos(worldPos);
            }
            // The tip is anchored under the card in slot 7 and then moved 100 local units to the
            // right.
            var dhk6 = heKaItems[7];
            var bottomPos = dhk6.GetBottomPos();
            var bs = bgCam.WorldToScreenPoint(bottomPos);
            Vector3 worldp;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, bs, DDZUIMgr.Instance.uicamera, out worldp);
            
            objTip.transform.position = worldp;
            objTip.transform.localPosition = objTip.transform.localPosition + new Vector3(100, 0, 0);
        }
        #endregion

        private void SetView()
        {
            // Set first, so OnUpdate's next calls stop animating labels and do not re-enter this
            // method.
            hasInit = true;
            AmusementParkEntranceInfoResult infoResult = AmusementParkMgr.Instance.entranceInfo;
            rewardButtonType = infoResult.rewardButtonType;
            rewardButtonTip = infoResult.rewardButtonTip;
            SetQiqiuState();
            txtDate.text = "活动时间：" + infoResult.startTime + " - " + infoResult.endTime;
            // Returns to the lobby after the server's remaining time in seconds. The wait is fixed
            // at this first call, and later updates do not restart it.
            StartCoroutine(IEKickout(infoResult.leftTime));
            // Covers the case where the items were built before the info arrived.
            this.CheckOpenType();
        }

        private void UpdateMap()
        {
            AmusementParkEntranceInfoResult infoResult = AmusementParkMgr.Instance.entranceInfo;
            if (infoResult == null)
            {
                return;
            }
            // The lock textures are applied to heKaItems[5..8], so there is nothing to update
            // until the background has loaded.
            if (heKaItems.Count == 0)
            {
                return;
            }
            // A non-empty showAllTip is the only signal for locking. The same test hides labels 5
            // to 8, shows the tip object, and blocks clicks on slots 5 to 8.
            if (!string.IsNullOrEmpty(infoResult.showAllTip))
            {
                this.LockMap();
            }
            else
            {
                this.UnlockMap();
            }
        }

        private void UpdateTips()
        {
            AmusementParkEntranceInfoResult infoResult = AmusementParkMgr.Instance.entranceInfo;
            if (infoResult == null)
            {
                return;
            }
            // objTip is null if initView found no matching component, and this guard returns in
            // that case.
            if(objTip == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(infoResult.showAllTip))
            {
                objTip.SetActiveEx(true);
            }
            else
            {
                objTip.SetActiveEx(false);
            }
        }
        /// <summary>
        /// 更新说明和状态
        /// </summary>
        private void UpdateDescItem(bool ani)
        {
            AmusementParkEntranceInfoResult infoResult = AmusementParkMgr.Instance.entranceInfo;
            if (infoResult == null)
            {
                return;
            }
            if (descItems.Count == 0)
            {
                return;
            }
            for (int i = 0; i < infoResult.activities.Count; i++)
            {
                // Each activity id from the server must be a key of activityIndexDic. The slot it
                // maps to selects the label, not the position of the activity in the list.
                int index = activityIndexDic[infoResult.activities[i].activityId];
                var descItem = descItems[index];
                descItem.SetState(infoResult.activities[i].state);
                // For example, activity "stove" (slot 5) with an empty tip shows heKaNames[5]. A
                // non-empty tip replaces the default text.
                descItem.SetData(string.IsNullOrEmpty(infoResult.activities[i].tip) ? heKaNames[index] : infoResult.activities[i].tip);
                // Right-side labels (slot 5 and up) stay hidden while the map is locked.
                if(index >= 5 && !string.IsNullOrEmpty(infoResult.showAllTip))
                {
                    descItem.Hide();
                }
                else
                {
                    // DoShow first resets the scale to zero. With ani false, it ends at full scale
                    // in the same call.
                    descItem.DoShow(ani);
                }
            }
        }
        /// <summary>
        /// 更新红点
        /// </summary>
        private void UpdateRedPoint()
        {
            AmusementParkEntranceInfoResult infoResult = AmusementParkMgr.Instance.entranceInfo;
            if (infoResult == null)
            {
                return;
            }
            if (descItems.Count == 0)
            {
                return;
            }
            for (int i = 0; i < infoResult.activities.Count; i++)
            {
                // Any redPoint count above zero shows the dot. Zero or a negative value hides it.
                var descItem = descItems[activityIndexDic[infoResult.activities[i].activityId]];
                descItem.SetRedPoint(infoResult.activities[i].redPoint > 0);
            }
        }

        #region update
        /// <summary>
        /// 设置奇球命名和显示
        /// </summary>
        private void SetQiqiuState()
        {
            // For example, type 1 shows the first balloon with "见面礼". Type 2 shows the second
            // balloon with "限定礼", plus the date text if a tip exists. Type 0 hides the whole
            // balloon.
            aniQiqiu.gameObject.SetActiveEx(rewardButtonType == 1 || rewardButtonType == 2);
            objQiqiu1.SetActiveEx(rewardButtonType == 1);
            objQiqiu2.SetActiveEx(rewardButtonType == 2);
            txtQiqiuZi.text = rewardButtonType == 1 ? "见面礼" : "限定礼";
            // The date line is tied to type 2 only. Type 1 never shows it, even if a tip is set.
            txtQiqiuDate.gameObject.SetActiveEx(rewardButtonType == 2 && !string.IsNullOrEmpty(rewardButtonTip));
            txtQiqiuDate.text = rewardButtonTip;
        }

        private void LockMap()
        {
            // Each texture loads independently and asynchronously, so the map halves and cards may
            // switch in any order. Each callback indexes heKaItems, which LoadBgEff fills before
            // calling UpdateMap.
            string mapTextureName = "DDZ_ZhouNianQing_11_UI_effect/Texture/ZhouNianQing_11_UI_ditu_closed.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(mapTextureName, (t2d) =>
            {
                mapL.materials[0].mainTexture = t2d;
                mapR.materials[0].mainTexture = t2d;
            });
            string ndjName = "DDZ_ZhouNianQing_11_UI_effect/Texture/btn_znq_ndj_closed.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(ndjName, (t2d) =>
            {
                // Locking keeps only the card's first material, and then gives it the closed
                // texture.
                heKaItems[5].SetState(true);
                heKaItems[5].SetMesh(t2d);
            });
            string jlzpName = "DDZ_ZhouNianQing_11_UI_effect/Texture/btn_znq_jlzp_closed.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(jlzpName, (t2d) =>
            {
                heKaItems[6].SetState(true);
                heKaItems[6].SetMesh(t2d);
            });
            string smsdName = "DDZ_ZhouNianQing_11_UI_effect/Texture/btn_znq_smsd_closed.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(smsdName, (t2d) =>
            {
                heKaItems[7].SetState(true);
                heKaItems[7].SetMesh(t2d);
            });
            string jjjlName = "DDZ_ZhouNianQing_11_UI_effect/Texture/btn_znq_jjjl_closed.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(jjjlName, (t2d) =>
            {
                heKaItems[8].SetState(true);
                heKaItems[8].SetMesh(t2d);
            });
            // Hidden here and re-enabled only by UnlockMap.
            effLiumangxing.SetActiveEx(false);
        }
        private void UnlockMap()
        {
            string mapTextureName = "DDZ_ZhouNianQing_11_UI_effect/Texture/ZhouNianQing_11_UI_ditu.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(mapTextureName, (t2d) =>
            {
                mapL.materials[0].mainTexture = t2d;
                mapR.materials[0].mainTexture = t2d;
            });
            string ndjName = "DDZ_ZhouNianQing_11_UI_effect/Texture/btn_znq_ndj.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(ndjName, (t2d) =>
            {
                heKaItems[5].SetState(false);
                heKaItems[5].SetMesh(t2d);
            });
            string jlzpName = "DDZ_ZhouNianQing_11_UI_effect/Texture/btn_znq_jlzp.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(jlzpName, (t2d) =>
            {
                heKaItems[6].SetState(false);
                heKaItems[6].SetMesh(t2d);
            });
            string smsdName = "DDZ_ZhouNianQing_11_UI_effect/Texture/btn_znq_smsd.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(smsdName, (t2d) =>
            {
                heKaItems[7].SetState(false);
                heKaItems[7].SetMesh(t2d);
            });
            string jjjlName = "DDZ_ZhouNianQing_11_UI_effect/Texture/btn_znq_jjjl.png";
            ResourceMgr.Instance.LoadEff<Texture2D>(jjjlName, (t2d) =>
            {
                heKaItems[8].SetState(false);
                heKaItems[8].SetMesh(t2d);
            });
            // Unlocking restores each card's two materials and the open textures, mirroring
            // LockMap.
            effLiumangxing.SetActiveEx(true);
        }
        #endregion
        #region action
        private void RegisterAction()
        {
            // The insertion order defines each slot's handler. It must match activityIndexDic: 0
            // signIn, 1 fuxingTurntable, 2 monopoly, 3 battlePass, 4 chargeCharacter, 5 stove, 6
            // bajieZPV2, 7 mysteryShop, 8 mech.
            actions.Add(OnbtnPuzzleClicked);
            actions.Add(OnbtnFuXingZPClicked);
            actions.Add(OnbtnMonopolyZhounianClicked);
            actions.Add(OnbtnBattlePassClicked);
            actions.Add(OnbtnCharacterClicked);
            actions.Add(OnbtnStoveClicked);
            actions.Add(OnbtnBajieZPV2Clicked);
            actions.Add(OnbtnMysteryShopClicked);
            actions.Add(OnbtnMechClicked);
        }
        #endregion
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Drops any pending download target, so a download that finishes while the view is
            // disabled does not open an activity.
            lastClicked = -1;
        }
        private void Update()
        {
            // Counts frame time after a direct open. At 60 fps about 31 frames pass before the
            // total exceeds 0.5 s and clicks are accepted again.
            if (!canClick)
            {
                timeBuffer += Time.deltaTime;
                if (timeBuffer > 0.5f)
                {
                    timeBuffer = 0;
                    canClick = true;
                }
            }
        }
        #region listen
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_AMUSEMENTPARK_ONREWARD, OnReward);
            EventCenter.Instance.Register(UIEventType.UI_AMUSEMENTPARK_ONUPDATE, OnUpdate);
            // A resize rescales the background and re-projects icons onto the cards.
            EventCenter.Instance.Register(UIEventType.UI_VIEWRESIZE_UPDATE, this.ScreenAdjust);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(UIEventType.UI_AMUSEMENTPARK_ONREWARD, OnReward);
            EventCenter.Instance.Unregister(UIEventType.UI_AMUSEMENTPARK_ONUPDATE, OnUpdate);
            EventCenter.Instance.Unregister(UIEventType.UI_VIEWRESIZE_UPDATE, this.ScreenAdjust);
        }
        #endregion
        private void OnUpdate()
        {
            // Labels animate only on the first update. Later updates redraw them at full scale.
            UpdateDescItem(!hasInit);
            UpdateRedPoint();
            UpdateMap();
            UpdateTips();
            // The first update also applies header data and starts the kick-out timer.
            if (!hasInit)
            {
                SetView();
            }
        }
        private void OnIconClicked(int index)
        {
            AmusementParkEntranceInfoResult infoResult = AmusementParkMgr.Instance.entranceInfo;
            // Finds the server entry whose id maps to the clicked slot. The request leaves info
            // and acInfo unchecked, so both must exist before this slot is opened.
            AmusementParkActivityInfo acInfo = infoResult.activities.Find((a) => activityIndexDic[a.activityId] == index);
            DescItem descItem = this.descItems[index];
            // Right-side slots ignore clicks while the map is locked. Left-side slots always go
            // through.
            if(index < 5 || string.IsNullOrEmpty(infoResult.showAllTip))
            {
                // A non-empty tip means the activity cannot be entered, so the tip is shown
                // instead.
                if (string.IsNullOrEmpty(acInfo.tip))
                {
                    if (this.CheckAsset(acInfo.activityId))
                    {
                        // Only the local-asset path is debounced. The download path below relies
                        // on isLoading instead.
                        if (canClick)
                        {
                            actions[index]();
                            // A direct open cancels any pending download target, so an earlier
                            // download will not open over this activity.
                            lastClicked = -1;
                            canClick = false;
                        }
                    }
                    else
                    {
                        // A second click on a slot that is still downloading starts nothing new.
                        // It also leaves lastClicked unchanged.
                        if (descItem.isLoading)
                        {
                            return;
                        }
                        // Marks this slot as the one to open when its download finishes. A click
                        // on another slot before completion replaces it.
                        lastClicked = index;
                        descItem.StartDownload();
                        this.LoadAssets(acInfo.activityId, (val) =>
                        {
                            descItem.UpdateProgress(val);
                        }, (obj) =>
                        {
                            descItem.EndDownload();
                            // Opens only if no later click retargeted lastClicked and the view was
                            // not disabled meanwhile.
                            if (index == lastClicked)
                            {
                                actions[index]();
                                lastClicked = -1;
                            }
                        });
                    }
                }
                else
                {
                    GameCommon.ShowTips(acInfo.tip);
                    // On this channel, two activities also open their rule view next to the tip.
                    if (AppInfoManager.Instance.GetChannelName().Equals("HONOR"))
                    {
                        if (acInfo.activityId == "stove")
                        {
                            ActivityCollectionMgr.Instance.OpenRuleView("liandanlu");
                        }
                        else if (acInfo.activityId == "bajieZPV2")
                        {
                            ActivityCollectionMgr.Instance.OpenRuleView("XianHeRule");
                        }
                    }
                }
            }
        }


        private bool CheckAsset(string activityId)
        {
            // The lookup throws for an id without an entry. Empty paths (mysteryShop and mech)
            // count as present, so those slots always open without a download.
            string path = assetDic[activityId];
            if (string.IsNullOrEmpty(path))
            {
                return true;
            }
            return ResourceMgr.Instance.HasInLocal(path);
        }
        private void LoadAssets(string activityId, Action<float> progressCallback, Action<UnityEngine.Object> completedCallBack)
        {

            ResourceMgr.Instance.LoadAsyncWithProgress(assetDic[activityId], typeof(GameObject), progressCallback, completedCallBack, false);
        }
        private void OnbtnBackClicked()
        {
            LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }
        private void OnbtnQiqiuClicked()
        {
            AmusementParkMgr.Instance.ReqAmusementParkEntranceReward(this.rewardButtonType);
        }

        //拼拼乐
        private void OnbtnPuzzleClicked()
        {
            ActivityPuzzleMgr.Instance.SendAcSignInInfoVo();

            string[] sendDatas = { "card1", "sign" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas);
        }

        //角色
        private void OnbtnCharacterClicked()
        {
            ChargeCharacterGiftMgr.Instance.SendBaseReqInfo();

            string[] sendDatas = { "card1", "star" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas);
        }

        //通行证
        private void OnbtnBattlePassClicked()
        {
            FireBattlePassMgr.Instance.SendReqFireBattlePassInfo();

            string[] sendDatas = { "card1", "passport" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas);
        }

        //大富翁
        private void OnbtnMonopolyZhounianClicked()
        {
            // Falls back to "normal" when no red point info has been received.
            string enterMapType = "normal";
            ZNDFWRedPointInfoResult redPointInfoResult = ZhouNianDaFuWengMgr.Instance.zndfwRedPointInfoResult;
            if (redPointInfoResult != null)
                enterMapType = redPointInfoResult.enterMap;

            ZhouNianDaFuWengMgr.Instance.SendMapInfo(enterMapType);

            string[] sendDatas = { "card1", "monopoly" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas);
        }

        //喜神转盘
        private void OnbtnFuXingZPClicked()
        {
            DualDanTurntableMgr.Instance.ReqDualDanTurntableInfo(1);

            string[] sendDatas = { "card1", "joyful" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas);
        }

        //神秘商店
        private void OnbtnMysteryShopClicked()
        {
            string[] sendDatas = { "card1", "youyuanhui" };
            GAManager.Instance.track(GAManager.EventType.game, "shenmi_btn", sendDatas);

            string[] sendDatas2 = { "card1", "secret" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas2);


            // Set before SendMsg, which comes after it.
            MysteryShopInfoMgr.Instance.enterType = 3;
            MysteryShopInfoMgr.Instance.SendMsg();
        }

        //神龙转盘
        private void OnbtnBajieZPV2Clicked()
        {
            XianHeTurnTableMgr.Instance.SendBaseReq();

            string[] sendDatas = { "card1", "golden" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas);
        }

        //锻炉计划
        private void OnbtnStoveClicked()
        {
            FKLianDanMgr.Instance.GetFKLianDanMsg();

            string[] sendDatas = { "card1", "goldmine" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas);
        }

        // 机甲主题
        private void OnbtnMechClicked()
        {
            // The tab is chosen before the store is opened.
            DecorationMgr.Instance.willShowTabInDecorationStore = 22;
            DecorationMgr.Instance.OpenDecorationStore(false);

            string[] sendDatas = { "card1", "enter", "card2", "party" };
            GAManager.Instance.track(GAManager.EventType.game, "jijia_mibao", sendDatas);

            string[] sendDatas2 = { "card1", "lottery" };
            GAManager.Instance.track(GAManager.EventType.game, "Garden_party_main", sendDatas2);
        }
        #region response
        private void OnReward()
        {
            AmusementParkEntranceRewardResult result = AmusementParkMgr.Instance.entranceReward;
            UIRewardPopupsMgr.Instance.OpenWindowNormal(result.rewards);
            // The end clip gets 0.4 s before the balloon changes.
            aniQiqiu.Play("ZhouNianQing_11_UI_qiqiu_btn_end");
            // After the first reward (type 1), the balloon switches to type 2 and plays its start
            // clip again. After a type 2 reward, it is hidden.
            Timer.DelayCallBack(0.4f, (_) => {
                if (rewardButtonType == 1)
                {
                    rewardButtonType = 2;
                    SetQiqiuState();
                    aniQiqiu.Play("ZhouNianQing_11_UI_qiqiu_btn_start");
                }
                else
                {
                    aniQiqiu.gameObject.SetActiveEx(false);
                }
            });
        }
        #endregion
        private void ScreenAdjust()
        {
            StartCoroutine(IEScreenAdjust());
        }
        private IEnumerator IEScreenAdjust()
        {
            // Scale steps down for narrower screens. For example, 1920x1080 gives 1.78 and full
            // scale, 2048x1536 gives 1.33 and 0.8, and a portrait screen below 0.99 gives 0.5.
            float aspectRatio = 1.0f * Screen.width / Screen.height;

            if (aspectRatio < 0.99)
            {
                bgRoot.localScale = Vector3.one * 0.5f;
            }
            else if (aspectRatio < 1.13)
            {
                bgRoot.localScale = Vector3.one * 0.6f;
            }
            else if (aspectRatio < 1.21)
            {
                bgRoot.localScale = Vector3.one * 0.7f;
            }
            else if (aspectRatio < 1.45)
            {
                bgRoot.localScale = Vector3.one * 0.8f;
            }
            else if (aspectRatio < 1.67f)
            {
                bgRoot.localScale = Vector3.one * 0.9f;
            }
            else
            {
                bgRoot.localScale = Vector3.one * 1f;
            }
            // Re-projects one frame after rescaling, so icons and labels follow the new card
            // positions.
            yield return null;
            AdjustItems();
        }

        #region kickout
        private IEnumerator IEKickout(long leftTime)
        {
            // leftTime is converted from long to float seconds. Zero or a negative value returns
            // to the lobby on the next frame.
            yield return new WaitForSeconds(leftTime);

            LobbyMgr.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);

        }
        #endregion
        /// <summary>
        /// Wraps one cloned icon button. The view assigns onClick after construction, and an unset
        /// onClick makes a click do nothing.
        /// </summary>
        public class ButtonItem
        {
            private GameObject resGo;
            private UISoundButton btn;
            public Action onClick;

            public ButtonItem(GameObject obj)
            {
                resGo = obj;
                btn = obj.GetComponent<UISoundButton>();
                // Listens through its own OnClick rather than the delegate, so onClick can be
                // assigned after construction.
                btn.AddListener(this.OnClick);
            }

            public void SetSize(Vector2 size)
            {
                (resGo.transform as RectTransform).sizeDelta = size;
            }

            public void SetPos(Vector3 pos)
            {
                resGo.transform.position = pos;
            }
            /// <summary>
            /// Adds to the current local position. Calling it twice doubles the shift, so it must
            /// follow each SetPos.
            /// </summary>
            public void SetOffset(Vector3 offset)
            {
                resGo.transform.localPosition += offset;
            }

            private void OnClick()
            {
                onClick?.Invoke();
            }
        }
        /// <summary>
        /// Wraps one cloned label with three state variants, a red dot and a download progress
        /// overlay. The view keeps the isLoading flag to avoid starting a second download for the
        /// same slot.
        /// </summary>
        public class DescItem
        {
            private GameObject resGo;
            private GameObject objNormal;
            private Text txtNormal;
            private GameObject objLocked;
            private Text txtLocked;
            private GameObject objExpired;
            private Text txtExpired;
            private GameObject objRedPoint;
            private GameObject objLoading;
            private Text txtProgress;
            public bool isLoading = false;
            public DescItem(GameObject obj)
            {
                this.resGo = obj;
                this.objNormal = obj.transform.Find("normal").gameObject;
                this.txtNormal = objNormal.transform.Find("desc").GetComponent<Text>();
                this.objLocked = obj.transform.Find("locked").gameObject;
                this.txtLocked = objLocked.transform.Find("desc").GetComponent<Text>();
                this.objExpired = obj.transform.Find("expired").gameObject;
                this.txtExpired = objExpired.transform.Find("desc").GetComponent<Text>();
                this.objRedPoint = obj.transform.Find("redpoint").gameObject;
                this.objLoading = obj.transform.Find("loading").gameObject;
                this.txtProgress = objLoading.transform.Find("progress").GetComponent<Text>();
            }
            public void SetPos(Vector3 pos)
            {
                resGo.transform.position = pos;
            }
            /// <summary>
            /// 0未解锁 1已解锁 2已过期
            /// </summary>
            /// <param name="state"></param>
            public void SetState(int state)
            {
                // A value outside 0 to 2 hides all three variants.
                objLocked.SetActiveEx(state == 0);
                objNormal.SetActiveEx(state == 1);
                objExpired.SetActiveEx(state == 2);
            }
            public void SetData(string desc)
            {
                // Writes the text into all three variants, so changing state later keeps the same
                // text.
                txtNormal.text = desc;
                txtLocked.text = desc;
                txtExpired.text = desc;
            }
            public void SetRedPoint(bool redPoint)
            {
                objRedPoint.SetActiveEx(redPoint);
            }
            public void Hide()
            {
                resGo.SetActiveEx(false);
            }
            public void DoShow(bool ani)
            {
                // Starting from zero scale makes the label pop in with the tween. Without ani, it
                // is set back to full size in this same call.
                resGo.transform.localScale = Vector3.zero;
                resGo.SetActiveEx(true);
                if (ani)
                {
                    resGo.transform.DOScale(Vector3.one, 0.5f);
                }
                else
                {
                    resGo.transform.localScale = Vector3.one;
                }
            }

            public void StartDownload()
            {
                // isLoading is set even if the overlay objects are missing, so the duplicate-click
                // guard still works.
                this.isLoading = true;
                if (objLoading && txtProgress)
                {
                    objLoading.SetActiveEx(true);
                    txtProgress.text = "加载中… 0%";
                }
            }

            public void EndDownload()
            {
                this.isLoading = false;
                if (objLoading && txtProgress)
                {
                    objLoading.SetActiveEx(false);
                    txtProgress.text = "";
                }
            }

            public void UpdateProgress(float val)
            {
                if (txtProgress)
                {
                    // val is a 0 to 1 fraction. For example, 0.4567 shows "加载中… 45.67%".
                    txtProgress.text = "加载中… " + (val * 100).ToString("F2") + "%";
                }
            }
        }
        /// <summary>
        /// Wraps one 3D card: the anchor points used to project UI onto it, and its mesh materials
        /// for the locked and unlocked looks.
        /// </summary>
        public class HeKaItem
        {
            private Transform centerPos;
            private Transform bottomPos;
            private Transform redpointPos;
            private MeshRenderer uiMesh;
            private Material[] materials;
            public HeKaItem(Transform trans)
            {
                centerPos = trans.Find("UI/Pos/center");
                bottomPos = trans.Find("UI/Pos/bottom");
                redpointPos = trans.Find("UI/Pos/redpoint");
                uiMesh = trans.Find("UI/UI").GetComponent<MeshRenderer>();
                // Caches the renderer's materials at construction, so SetState can rebuild either
                // the one-material or the two-material list later. Unlocking reads materials[1],
                // so the card mesh needs at least two materials.
                materials = new Material[uiMesh.materials.Length];
                for (int i = 0; i < materials.Length; i++)
                {
                    materials[i] = uiMesh.materials[i];
                }
            }
            public Vector3 GetCenetrPos()
            {
                return centerPos.position;
            }
            public Vector3 GetBottomPos()
            {
                return bottomPos.position;
            }
            public Vector3 GetRedPointPos()
            {
                return redpointPos.position;
            }

            public void SetMesh(Texture2D t2d)
            {
                // Writes the texture into whichever material is first at that time. SetState is
                // called before this in LockMap and UnlockMap, so the texture goes to the card's
                // first material.
                uiMesh.materials[0].mainTexture = t2d;
            }

            public void SetState(bool locked)
            {
                if (locked)
                {
                    // Locked cards render with only their first material. Unlocked cards get both
                    // cached materials back.
                    uiMesh.materials= new Material[] { materials[0] };
                }
                else
                {
                    uiMesh.materials = new Material[] { materials[0], materials[1] };
                }
            }
        }
    }
}
