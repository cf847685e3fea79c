/*
 * Lets the player page through scene decorations one at a time and buy the one shown. initView
 * caches UI nodes, picks the product list and the mode (flat image or 3D scene) from the bag
 * manager's current type, and for 3D scenes points a camera at a temporary render texture.
 * OnEnable builds the first page and wires buttons and events. Each page change locks input
 * through isCanChangeMove and asks SetItemList to place the target page next to the current one.
 * Once that content is ready, moveTrans slides one page width; when the slide ends, the title, buy
 * button and list refresh and the old page is cleared.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public class UISenceProductShowView : UIBaseView
    {
        /// <summary>
        /// initView resolves these paths under this view's transform. If a node is missing, Find
        /// returns null and the GetComponent call on it throws.
        /// </summary>
        private const string txt_title_path = "BgRoot/top/txt_title";
        private const string btn_diamond_path = "BgRoot/top/btn_diamond";
        private const string txt_userdiamond_path = "BgRoot/top/btn_diamond/txtDiamond";
        private const string btn_back_path = "BgRoot/top/btn_back";

        private const string btn_left_path = "ContentRoot/middle/btn_left";
        private const string btn_leftclick_path = "ContentRoot/btn/btn_leftclick";
        private const string btn_rightclick_path = "ContentRoot/btn/btn_rightclick";

        private const string imgList_path = "ContentRoot/imgList";
        private const string imgprefab_path = "ContentRoot/Image";
        private const string bottom_path = "ContentRoot/bottom";

        private Text txt_title;
        private Button btn_diamond;
        private Text txt_userdiamond;
        private Button btn_back;

        private Button btn_left;
        private Button btn_leftclick;
        private Button btn_rightclick;
        private Transform imgList;
        private GameObject imgprefab;
        private GameObject bottom;

        /// <summary>
        /// scene3dNode is active only in Scene3d mode; scene3d_ListNode is the parent of the loaded
        /// 3D models and is what slides in that mode.
        /// </summary>
        private Transform scene3dNode;
        private Transform scene3d_ListNode;
        /// <summary>
        /// In Scene3d mode this camera renders into renderTexture, and a RawImage under imgList
        /// shows that texture.
        /// </summary>
        public Camera effectCamera;

        /// <summary>
        /// Fallback titles taken from each product's displayName, indexed like sceneProduct and
        /// used when no item config is found.
        /// </summary>
        private List<string> titleList = new List<string>();

        /// <summary>
        /// tabid is the sceneProduct index of the page being shown or moved to. FirstShow sets both
        /// imgnum and productcount to sceneProduct.Count.
        /// </summary>
        private int tabid;
        private int imgnum;
        private int productcount;

        /// <summary>
        /// UpdateInfo reports a nonzero value once to tracking, then resets it to zero.
        /// </summary>
        private int clickUsing;

        private ScenceItemData ScenceItemList;
        private float targetScale;
        /// <summary>
        /// curLocPos_X is moveTrans's x at rest. Each slide goes one prefWitdh away from it, and it
        /// is read back from moveTrans once the tween ends.
        /// </summary>
        private float curLocPos_X;
        private float initLocPox_X;
        /// <summary>
        /// In Scene mode these are the page size scaled by targetScale. In Scene3d they are fixed
        /// units: 15 is the step between models and 45 is their y.
        /// </summary>
        private float prefWitdh;
        private float prefHeight;

        private String sencePath;
        /// <summary>
        /// One slot per product in each array; null means no page object exists yet for that index.
        /// </summary>
        private URLRawImage[] rawList;
        private GameObject[] itemList_3d;
        private GameObject tempObj;

        /// <summary>
        /// imgList in Scene mode, scene3d_ListNode in Scene3d mode; this is the transform the
        /// paging tween moves.
        /// </summary>
        private Transform moveTrans;
        /// <summary>
        /// Index of a page whose image object SetItemList may recycle for the incoming page. A
        /// value outside 0..productcount-1, such as the initial -1, means none.
        /// </summary>
        private int itemMoveIndex = -1;
        private int moveItemSpace = 1;
        private int lastTabId = 0;
        /// <summary>
        /// +1 in Scene mode and -1 in Scene3d. It flips the slide sign because SetItemList lays out
        /// later 3D models toward negative x, while later images go toward positive x.
        /// </summary>
        private int moveDirection = 1;
        /// <summary>
        /// Cleared when a page change starts and set again only in the tween's onComplete, so page
        /// requests made during a slide are ignored.
        /// </summary>
        private bool isCanChangeMove = true;

        public List<DecorationProduct> sceneProduct;

        /// <summary>
        /// Taken with RenderTexture.GetTemporary in SetEffectCamera and given back with
        /// ReleaseTemporary in OnDestroy.
        /// </summary>
        public RenderTexture renderTexture;

        /// <summary>
        /// 初始化View
        /// </summary>
        public override void initView()
        {
            base.initView();
            txt_title = transform.Find(txt_title_path).GetComponent<Text>();
            btn_diamond = transform.Find(btn_diamond_path).GetComponent<Button>();
            txt_userdiamond = transform.Find(txt_userdiamond_path).GetComponent<Text>();
            btn_back = transform.Find(btn_back_path).GetComponent<Button>();

            btn_left = transform.Find(btn_left_path).GetComponent<Button>();
            btn_leftclick = transform.Find(btn_leftclick_path).GetComponent<Button>();
            btn_rightclick = transform.Find(btn_rightclick_path).GetComponent<Button>();
            imgprefab = transform.Find(imgprefab_path).gameObject;
            imgList = transform.Find(imgList_path);
            // Stays hidden until middleshowButton fills in the price for the shown product.
            btn_left.gameObject.SetActive(false);

            bottom = transform.Find(bottom_path).gameObject;
            scene3dNode = transform.Find("ContentRoot/scene3d");
            effectCamera = transform.Find("ContentRoot/scene3d/Camera").GetComponent<Camera>();
            scene3d_ListNode = transform.Find("ContentRoot/scene3d/itemList");

            // The list component is added at runtime and must be initialised here, before
            // middleshowButton uses its scroller.
            ScenceItemList = bottom.AddComponent<ScenceItemData>();
            ScenceItemList.InitView();

            // Runs after effectCamera is assigned, because ResolutionFit may move that camera.
            ResolutionFit(imgprefab.transform);

            // For any other bag type, sceneProduct keeps whatever value it already had.
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene)
            {
                sceneProduct = Singleton<DecorationMgr>.Instance.SenceInfoList.products;
            }else if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene3d)
            {
                sceneProduct = Singleton<DecorationMgr>.Instance.decorationList[(int)DecorationType.Scene3d].products;

                SetEffectCamera();
            }
            
            scene3dNode.gameObject.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene3d);
            
        }

        /// <summary>
        /// Sets targetScale so the prefab covers its parent while keeping its aspect ratio.
        /// Example: a 1600x900 prefab (1.78) in a 1200x900 parent (1.33) takes the first branch, so
        /// the scale is 900/900 = 1 and the width overflows the parent.
        /// </summary>
        private void ResolutionFit(Transform prefab)
        {
            Rect preRect = prefab.GetComponent<RectTransform>().rect;
            float preWH = preRect.width / preRect.height;
            Rect conRect = prefab.transform.parent.GetComponent<RectTransform>().rect;
            float conWH = conRect.width / conRect.height;
            if (preWH > conWH)
            {
                targetScale = conRect.height / preRect.height;
            }
            else
            {
                targetScale = conRect.width / preRect.width;
            }

            if (conWH < 1.44f)
            {
                //机型16:10的，摄像机offsetZ=10.5，和比例两者控制加载的3D图片和产品按键对齐
                effectCamera.transform.localPosition = new Vector3(0, 33, 10.5f);
            }
        }

        /// <summary>
        /// Order matters: FirstShow needs the fields from initView, and buttons and events are
        /// wired only after the first page exists. Because this runs on every enable, OnDisable
        /// must undo RegisterEvent.
        /// </summary>
        protected override void OnEnable()
        {
           
            MonoSingleton<GAHelper>.Instance.TrackExchangeShow("zbscenebuy3");
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.zbsceneactivity);
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.zbsceneclick3);
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.zbscenediamond);
            base.OnEnable();
            UpdateuserDiamondcount();
            FirstShow();
            BtnClickListener();
            RegisterEvent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The texture is detached from the camera before release so the camera stops rendering
            // into a texture that has been returned to the pool.
            if (effectCamera != null)
            {
                effectCamera.targetTexture = null;
            }

            if (renderTexture != null)
            {
                RenderTexture.ReleaseTemporary(renderTexture);
                renderTexture = null;
            }
        }


        /// <summary>
        /// Each registration here is matched by an Unregister with the same id and handler in
        /// UnregisterEvent.
        /// </summary>
        private void RegisterEvent()
        {
            EventCenter.Instance.Register(1100, UpdateuserDiamondcount);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_CURRENT_TAB_WEAR_END, UpdateInfo);
            EventCenter.Instance.Register(CommEventId.HEG_DECORATION_SUCCESS, UpdateInfo);
            EventCenter.Instance.Register(CommEventId.ON_CLICK_MIDDLE_BTN_CHANGE, ChangeShow);
        }

        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(1100, UpdateuserDiamondcount);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_CURRENT_TAB_WEAR_END, UpdateInfo);
            EventCenter.Instance.Unregister(CommEventId.HEG_DECORATION_SUCCESS, UpdateInfo);
            EventCenter.Instance.Unregister(CommEventId.ON_CLICK_MIDDLE_BTN_CHANGE, ChangeShow);


        }

        /// <summary>
        /// id is a page index. Whatever the jump distance, the view slides only one width, because
        /// SetItemList places the new page right beside the current one. Example in Scene mode:
        /// curLocPos_X 0, prefWitdh 1000, lastTabId 2, id 4 gives moveX = 0 - 1000*1 = -1000.
        /// </summary>
        private void ChangeShow(int id)
        {
            if (!isCanChangeMove)
            {
                return;
            }

            if (tabid == id)
            {
                return;
            }

            isCanChangeMove = false;
            tabid = id;

            //判断移动方向，前进还是后退
            float moveX;
            if (tabid < lastTabId)
            {
                moveX = curLocPos_X + prefWitdh*moveDirection;
            }
            else
            {
                moveX = curLocPos_X - prefWitdh*moveDirection;
            }

            //点击移动的时候，设置当前页的下一页（移动方向）和前一页（移动方向反方向）
            for (int i = 0; i < productcount; i++)
            {
                if (i == lastTabId || i == tabid)
                {
                    continue;
                }
                if (rawList[i] != null)
                {
                    itemMoveIndex = i;
                    break;
                }
            }
            SetItemList(() =>
            {
                moveTrans.DOLocalMoveX(moveX, 0.3f).SetEase(Ease.Linear).onComplete += () =>
                {
                    isCanChangeMove = true;
                    string configItemKey = $"item:{sceneProduct[tabid].kindId}";
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem configItem,configItemKey))
                    {
                        if (configItem.TryGetString(out string productName, "name"))
                        {
                            txt_title.text = productName;
                        }
                    }
                    else
                    {
                        txt_title.text = titleList[tabid];
                    }

                    middleshowButton(sceneProduct[tabid], true,tabid);
                    curLocPos_X = moveTrans.localPosition.x;
                    ClearRawImage(lastTabId);
                    lastTabId = tabid;
                };
            });
            // The edge buttons hide at the first and last page.
            btn_leftclick.gameObject.SetActive(tabid == 0 ? false : true);
            btn_rightclick.gameObject.SetActive(tabid == imgnum - 1 ? false : true);
        }

        /// <summary>
        /// Builds the first page without a slide. tabid starts at the product whose kindId matches
        /// DecorationMgr.ClickInStoreScenceKindid; if none matches, tabid and lastTabId keep their
        /// previous values.
        /// </summary>
        private void FirstShow()
        {
           
            productcount = sceneProduct.Count;
            imgnum = productcount;
            titleList.Clear();
            rawList = new URLRawImage[productcount];
            itemList_3d = new GameObject[productcount];
          
            for (var i = 0; i < productcount; i++)
            {
                if (sceneProduct[i].kindId == Singleton<DecorationMgr>.Instance.ClickInStoreScenceKindid)
                {
                    tabid = i;
                    lastTabId = i;
                    break;
                }
            }

            for (var i = 0; i < imgnum; i++)
            {
                titleList.Add(sceneProduct[i].displayName);
            }

            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene)
            {
                initLocPox_X =    (Screen.width - prefWitdh) / 2 - Screen.width / 2;
                prefWitdh = targetScale * 1336; //原图长宽
                prefHeight = targetScale * 752;
                moveTrans = imgList;
                moveDirection = 1;
            }
            else if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene3d)
            {
                initLocPox_X =0;
                prefWitdh = 15;
                prefHeight = 45;
                moveTrans = scene3d_ListNode;
                moveDirection = -1;
            }
            
            // On this first call tabid equals lastTabId, so SetItemList puts the page at
            // -initLocPox_X, which cancels the list's own offset.
            curLocPos_X = initLocPox_X;
            SetItemList();
            imgList.localPosition = new Vector3(curLocPos_X,imgList.localPosition.y,imgList.localPosition.z);
            curLocPos_X = moveTrans.localPosition.x;

          
          
            // The name in item config "item:<kindId>" wins. If that config exists but has no name,
            // the title keeps its old text; only when the config is missing is displayName used.
            string configItemKey = $"item:{sceneProduct[tabid].kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem configItem, configItemKey))
            {
                if (configItem.TryGetString(out string productName, "name"))
                {
                    txt_title.text = productName;
                }
            }
            else
            {
                txt_title.text = titleList[tabid];
            }


            btn_leftclick.gameObject.SetActive(tabid == 0 ? false : true);
            btn_rightclick.gameObject.SetActive(tabid == imgnum - 1 ? false : true);

            // isRefresh false makes the list reload and scroll to this tab instead of just
            // refreshing its cells.
            middleshowButton(sceneProduct[tabid],false,tabid);
        }

        /// <summary>
        /// Places the page for selectTabId beside lastTabId's page and loads its content. callBack
        /// runs once the content is ready, either an image load or an instantiated 3D model, and
        /// callers start the slide there. Passing -1 selects the current tabid.
        /// </summary>
        public void SetItemList(Action callBack=null, int selectTabId = -1)
        {
            
            if (selectTabId == -1)
            {
                selectTabId = tabid;
            }

            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene)
            {
                //列表切换时，先把产品图片位置移动到当前页面图片位置，然后相对当前位置轻微移动，形成左右动画效果（图片移动到墙壁下）
                if (itemMoveIndex >= 0 && itemMoveIndex < productcount && rawList[itemMoveIndex] != null)
                {
                    tempObj = rawList[itemMoveIndex].gameObject;
                    rawList[itemMoveIndex] = null;
                    
                }
                else if (rawList[selectTabId] != null)
                {
                    tempObj = rawList[selectTabId].gameObject;
                }
                else
                {
                    tempObj = Instantiate(imgprefab, imgList);
                }

                tempObj.name = $"img{selectTabId}";
                // Later pages go one width to the right of the previous page, earlier ones one
                // width to the left. Example: lastTabId's image at x 500 with prefWitdh 1000 puts
                // a later page at 1500.
                if (selectTabId == lastTabId)
                {
                    tempObj.transform.localPosition = new Vector3(-initLocPox_X, 0, 0);
                }
                else if (lastTabId < selectTabId)
                {
                    tempObj.transform.localPosition = new Vector3(
                        rawList[lastTabId].transform.localPosition.x + prefWitdh, 0,
                        0);
                }
                else
                {
                    tempObj.transform.localPosition = new Vector3(
                        rawList[lastTabId].transform.localPosition.x - prefWitdh, 0,
                        0);
                }

                
                // Moves the page to the end of its parent's child order so it is drawn over
                // siblings.
                tempObj.transform.SetAsLastSibling();
                rawList[selectTabId] = tempObj.GetComponent<URLRawImage>();

                // With an item config, the image comes from its imagePath through
                // GameCommon.LoadRawImage. Without one, it falls back to the product's pic URL,
                // with callBack handed over as fishCallBack.
                string configItemKey = $"item:{sceneProduct[selectTabId].kindId}";
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem configItem,configItemKey))
                {
                    rawList[selectTabId].ClearImgUrl();
                    if (configItem.TryGetString(out string imagePath, "imagePath"))
                    {
                        GameCommon.LoadRawImage(rawList[selectTabId].GetComponent<RawImage>(), imagePath, ImageSizeType.None, callBack);
                    }

                }
                else
                {
                    rawList[selectTabId].ImgUrl = sceneProduct[selectTabId].pic;
                    rawList[selectTabId].fishCallBack = callBack;
                }
              
            }
            else if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene3d)
            {
                // In 3D mode a single RawImage showing the camera's target texture is created
                // once, the first time imgList has no children.
                if (imgList.childCount == 0)
                {
                    tempObj = Instantiate(imgprefab, imgList);
                    tempObj.transform.localPosition = new Vector3(-initLocPox_X, 0, 0);
                    tempObj.GetComponent<RawImage>().texture = effectCamera.targetTexture;
                }
                // A model is loaded only once per index; later visits reuse it and take the
                // synchronous path below.
                if (itemList_3d[selectTabId] == null)
                {
                    FxName.Scene3D.TryGetValue(sceneProduct[tabid].kindId, out sencePath);
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(sencePath, typeof(GameObject), (go) =>
                    {
                        if (go != null)
                        {
                            GameObject junk = Instantiate(go as GameObject, scene3d_ListNode);
                            Transform[] objs = junk.GetComponentsInChildren<Transform>(true);
                            if (objs != null)
                            {
                                for (int i = 0; i < objs.Length; i++)
                                {
                                    // Passing true to GetComponentsInChildren includes inactive
                                    // children, so the whole hierarchy goes onto the UI2 layer.
                                    objs[i].gameObject.layer = LayerMask.NameToLayer("UI2");
                                }
                            }
                            junk.name = sceneProduct[tabid].kindId.ToString();

                            junk.transform.localScale = Vector3.one * 10;
                            if (selectTabId == lastTabId)
                            {
                                junk.transform.localPosition = new Vector3(-initLocPox_X, prefHeight, 0);
                            }
                            else if (lastTabId < selectTabId)
                            {
                                // 3D layout is mirrored. Example: previous model at x 0 with step
                                // 15 puts a later model at -15; moveDirection -1 then slides the
                                // list by +15, which brings that model to 0.
                                junk.transform.localPosition = new Vector3(itemList_3d[lastTabId].transform.localPosition.x - prefWitdh, prefHeight, 0);
                            }
                            else
                            {
                                junk.transform.localPosition =
                                    new Vector3(itemList_3d[lastTabId].transform.localPosition.x + prefWitdh, prefHeight, 0);
                            }

                            junk.transform.localRotation = Quaternion.Euler(-15, 0, 0);
                            junk.layer = LayerMask.NameToLayer("UI2");

                            itemList_3d[selectTabId] = junk;


                            // Only the current and target models stay active; every other loaded
                            // model is hidden.
                            for (var i = 0; i < itemList_3d.Length; i++)
                            {
                                var goIns = itemList_3d[i];
                                if (goIns == null)
                                {
                                    continue;
                                }

                                goIns.SetActiveEx(i == lastTabId || i == selectTabId);
                            }
                            callBack?.Invoke();
                           
                        }
                    });
                    // In this branch callBack fires from the load callback, not here.
                    return;
                }

                // The model is already loaded, so it is repositioned and callBack runs straight
                // away.
                if (selectTabId == lastTabId)
                {
                    itemList_3d[selectTabId].transform.localPosition = new Vector3(-initLocPox_X,prefHeight,0);
                }
                else if (lastTabId<selectTabId)
                {
                    itemList_3d[selectTabId].transform.localPosition = new Vector3(itemList_3d[lastTabId].transform.localPosition.x - prefWitdh, prefHeight, 0);
                }
                else
                {
                    itemList_3d[selectTabId].transform.localPosition = new Vector3(itemList_3d[lastTabId].transform.localPosition.x + prefWitdh, prefHeight, 0);
                }
                
                for (var i = 0; i < itemList_3d.Length; i++)
                {
                    var goIns = itemList_3d[i];
                    if (goIns == null)
                    {
                        continue;
                    }

                    goIns.SetActiveEx(i == lastTabId || i == selectTabId);
                }
                callBack?.Invoke();
            }
        }

        /// <summary>
        /// Called after a slide on the page left behind. It clears the page's image URL but keeps
        /// the object in rawList so it can be reused.
        /// </summary>
        private void ClearRawImage(int itemIndex)
        {
            if (rawList[itemIndex] != null)
            {
                rawList[itemIndex].ClearImgUrl();
            }
        }

        /// <summary>
        /// Shows UserData's glory formatted for display; event 1100 also triggers this refresh.
        /// </summary>
        private void UpdateuserDiamondcount()
        {
            txt_userdiamond.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
        }

        /// <summary>
        /// The price shown is item.cost.count when decoration_selectProduct is 1, otherwise
        /// otherProduct.cost.count.
        /// </summary>
        private void middleshowButton(DecorationProduct item,bool isRefresh = false,int tabId = 0)
        {
            btn_left.transform.Find("buy/txt_count").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<StoreMgr>.Instance.decoration_selectProduct==1?item.cost.count:item.otherProduct.cost.count);
             btn_left.gameObject.SetActive(true);

            // Old listeners are removed first so each click buys only the product currently shown.
            btn_left.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(btn_left, () =>
            {
                MonoSingleton<GAHelper>.Instance.TrackExchangeClick(item.productId);
                // Affordability is checked against item.cost.count. If glory is enough, it buys;
                // otherwise it records a failure and opens UIStoreToolsJump.
                if (UserData.Instance.glory >= item.cost.count)
                {
                    Singleton<DecorationMgr>.Instance.BuyDecorationItem(item.productId,item.cost.count, item.cost.itemId);
                    MonoSingleton<GAHelper>.Instance.TrackExchangeSuccess("zbscenebuy3",item.productId);
                }
                else
                {
                    MonoSingleton<GAHelper>.Instance.TrackExchangeFailure(item.productId);
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreToolsJump>();
                }
            });
            // Stores the shown kindId; FirstShow reads it to decide which page to open on next
            // time.
            Singleton<DecorationMgr>.Instance.ClickInStoreScenceKindid = sceneProduct[tabid].kindId;
            if (isRefresh)
            {
                ScenceItemList.scroller.RefreshActiveCellViews();
            }
            else
            {
                // The scroll position is normalised to 0..1. Example: tab 2 of 5 products gives
                // 2/4 = 0.5.
                ScenceItemList.scroller.ReloadData((float) tabId / (sceneProduct.Count - 1));
            }
        }

        /// <summary>
        /// Listeners are removed before each registration because OnEnable calls this every time
        /// the view is shown.
        /// </summary>
        private void BtnClickListener()
        {
            btn_back.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(btn_back, () => { MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISenceProductShowView>(); }, true, false);

            btn_leftclick.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(btn_leftclick, () =>
            {
                if (!isCanChangeMove)
                {
                    return;
                }

                isCanChangeMove = false;

          
                // Step back one page and recycle the object two pages ahead, which is off screen
                // after the move. Example: at tab 3, tabid becomes 2 and index 4 is reused.
                tabid--;
                itemMoveIndex = tabid + 2;
                SetItemList(() =>
                {
                    // Slides by +prefWitdh*moveDirection, the opposite of the right button's
                    // slide.
                    moveTrans.DOLocalMoveX(curLocPos_X + prefWitdh*moveDirection, 0.3f).SetEase(Ease.Linear).onComplete += () =>
                    {
                        isCanChangeMove = true;
                        string configItemKey = $"item:{sceneProduct[tabid].kindId}";
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem configItem,configItemKey))
                        {
                            if (configItem.TryGetString(out string productName, "name"))
                            {
                                txt_title.text = productName;
                            }
                           
                        }
                        else
                        {
                            txt_title.text = titleList[tabid];
                        }
                        middleshowButton(sceneProduct[tabid], true,tabid);
                        curLocPos_X = moveTrans.localPosition.x;
                        ClearRawImage(lastTabId);
                        lastTabId = tabid;
                    };
                });
                btn_leftclick.gameObject.SetActive(tabid == 0 ? false : true);
                btn_rightclick.gameObject.SetActive(tabid == imgnum - 1 ? false : true);
            });

            btn_rightclick.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(btn_rightclick, () =>
            {
                if (!isCanChangeMove)
                {
                    return;
                }

                isCanChangeMove = false;

             
                // Step forward one page and recycle the object two pages behind. Example: at tab
                // 3, tabid becomes 4 and index 2 is reused.
                tabid++;
                itemMoveIndex = tabid - 2;
                SetItemList(() =>
                {
                    moveTrans.DOLocalMoveX(curLocPos_X - prefWitdh*moveDirection, 0.3f).SetEase(Ease.Linear)
                        .onComplete += () =>
                    {
                        isCanChangeMove = true;
                        string configItemKey = $"item:{sceneProduct[tabid].kindId}";
                        if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem configItem,configItemKey))
                        {
                            if (configItem.TryGetString(out string productName, "name"))
                            {
                                txt_title.text = productName;
                            }
                           
                        }
                        else
                        {
                            txt_title.text = titleList[tabid];
                        }
                        middleshowButton(sceneProduct[tabid], true,tabid);
                        curLocPos_X = moveTrans.localPosition.x;
                        ClearRawImage(lastTabId);
                        lastTabId = tabid;
                    };
                });
                btn_leftclick.gameObject.SetActive(tabid == 0 ? false : true);
                btn_rightclick.gameObject.SetActive(tabid == imgnum - 1 ? false : true);
            });

            btn_diamond.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(btn_diamond, () =>
            {
               MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.zbscenediamond);
                // Stores "decoration" as the store state type before closing this view.
                DataCenter.setValue("ui.UIStore.STATE.type", new JsonData("decoration"));
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISenceProductShowView>();
            });
        }

        private void UpdateInfo()
        {
            if (clickUsing != 0)
            {
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationSuccess(GAHelper.GAEventName.zbsceneclick3,
                    clickUsing);
                clickUsing = 0;
            }
          
        }

        /// <summary>
        /// Takes a 1280x720 temporary texture with no depth buffer, renders the camera into it once
        /// straight away, and makes it the active render texture. It must be released in OnDestroy.
        /// </summary>
        public void SetEffectCamera()
        {
            renderTexture = RenderTexture.GetTemporary(1280, 720, 0);
            effectCamera.targetTexture = renderTexture;
         
            effectCamera.Render();
            RenderTexture.active = renderTexture;
        }
    }
}
