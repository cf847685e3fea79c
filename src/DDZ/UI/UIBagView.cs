using System.Collections;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Newtonsoft.Json.Linq;
using EvmeTia;

namespace DDZ.UI
{
	public class UIBagView : UIBaseView
    {
        private GameObject contentRoot;

        private Transform tab;
        private Button btnTotal;
        private GameObject btnSelectedTotal;
        private GameObject btnRedPointTotal;
        private Button btnExchange;
        private GameObject btnSelectedExchange;
        private GameObject btnRedPointExchange;
        private Button btnItem;
        private GameObject btnSelectedItem;
        private GameObject btnRedPointItem;
        private Button btnTicket;
        private GameObject btnSelectedTicket;
        private GameObject btnRedPointTicket;
        


        private GameObject totalScrollView;
        private GameObject totalScrollViewContent;

        private GameObject exchangeScrollView;
        private GameObject exchangeScrollViewContent;

        private GameObject itemScrollView;
        private GameObject itemScrollViewContent;

        private GameObject ticketScrollView;
        private GameObject ticketScrollViewContent;

        private GameObject emptyItem;
        private Button btnEmptyItem;

        private GameObject emptyExchange;
        private Button btnEmptyExchange;

        private GameObject emptyTicket;
        private Button btnEmptyTicket;

        private UnityEngine.Object bagThingObj;
        private string bagThingObjPath = "UI/Prefabs/View/bag/bag_thing.prefab";

        private bool isEmptyTotal;
        private bool isEmptyItem;
        private bool isEmptyExchange;
        private bool isEmptyTicket;
        private bool isEmptyExperience;

        private long currentTimestamps;

        public int startShowTabIndex = 0;

        public void Awake()
        {
			this.contentRoot = this.gameObject;

            
            this.tab = this.contentRoot.transform.Find("tab");
            this.tab.gameObject.SetActive(true);
            this.btnTotal = this.tab.Find("btn_total").GetComponent<Button>();
            this.btnSelectedTotal = this.tab.Find("btn_total/selected").gameObject;
            this.btnRedPointTotal = this.tab.Find("btn_total/redpoint").gameObject;
            this.btnExchange = this.tab.Find("btn_exchange").GetComponent<Button>();
            this.btnSelectedExchange = this.tab.Find("btn_exchange/selected").gameObject;
            this.btnRedPointExchange = this.tab.Find("btn_exchange/redpoint").gameObject;
            this.btnItem = this.tab.Find("btn_item").GetComponent<Button>();
            this.btnSelectedItem = this.tab.Find("btn_item/selected").gameObject;
            this.btnRedPointItem = this.tab.Find("btn_item/redpoint").gameObject;
            this.btnTicket = this.tab.Find("btn_ticket").GetComponent<Button>();
            this.btnSelectedTicket = this.tab.Find("btn_ticket/selected").gameObject;
            this.btnRedPointTicket = this.tab.Find("btn_ticket/redpoint").gameObject;
            

            this.totalScrollView = this.contentRoot.transform.Find("totalScrollView").gameObject;
            this.totalScrollViewContent = this.totalScrollView.transform.Find("Viewport/Content").gameObject;

            this.exchangeScrollView = this.contentRoot.transform.Find("exchangeScrollView").gameObject;
            this.exchangeScrollViewContent = this.exchangeScrollView.transform.Find("Viewport/Content").gameObject;

            this.itemScrollView = this.contentRoot.transform.Find("itemScrollView").gameObject;
            this.itemScrollViewContent = this.itemScrollView.transform.Find("Viewport/Content").gameObject;

            this.ticketScrollView = this.contentRoot.transform.Find("ticketScrollView").gameObject;
            this.ticketScrollViewContent = this.ticketScrollView.transform.Find("Viewport/Content").gameObject;

            this.emptyItem = this.contentRoot.transform.Find("empty_item").gameObject;
            this.btnEmptyItem = this.emptyItem.transform.Find("btn_empty").GetComponent<Button>();

            this.emptyExchange = this.contentRoot.transform.Find("empty_exchange").gameObject;
            this.btnEmptyExchange = this.emptyExchange.transform.Find("btn_empty").GetComponent<Button>();
            this.btnEmptyExchange.gameObject.SetActive(false);

            this.emptyTicket = this.contentRoot.transform.Find("empty_ticket").gameObject;
            this.btnEmptyTicket = this.emptyTicket.transform.Find("btn_empty").GetComponent<Button>();
            this.btnEmptyTicket.gameObject.SetActive(false);

            this.isEmptyTotal = true;
            this.isEmptyItem = true;
            this.isEmptyExchange = true;
            this.isEmptyTicket = true;
            this.isEmptyExperience = true;

            btnTotal.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                this.BtnTotalOnClick();
            });
            btnExchange.onClick.AddListener(this.BtnExchangeOnClick);
            btnItem.onClick.AddListener(this.BtnItemOnClick);
            btnTicket.onClick.AddListener(this.BtnTicketOnClick);
            btnEmptyItem.onClick.AddListener(this.BtnEmptyItemOnClick);
            btnEmptyExchange.onClick.AddListener(this.BtnEmptyExchangeOnClick);
            btnEmptyTicket.onClick.AddListener(this.BtnEmptyTicketOnClick);

            winType = WinType.WithWrongTip;
        }

        protected void OnEnable() {
            base.OnEnable();

            #if UNITY_IOS
                MonoSingleton<GAManager>.Instance.track("UIBagViewOpen");
            #endif
            
            RefreshDecorationRed();

            AniFinsh();
        }

        protected void AniFinsh()
        {
            // 如果有旧的数据显示，则先清空数据重新刷新
            if (this.totalScrollViewContent.transform.childCount > 0)
            {
                this.ClearViewData();
            }

            if (MonoSingleton<BagMgr>.Instance.toUpdateBag)
            {
                MonoSingleton<BagMgr>.Instance.SendItemListWithTabsReqMsg();
                return;
            }

            BagInitShow();
        }

        private void BagInitShow()
        {
            RemoveWrongTipTimer();
            MonoSingleton<BagMgr>.Instance.UpdateLoaclIdList();
            this.UpdateUIBagView();
            SwitchTab(startShowTabIndex);
            ShowbagWindow();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
        }

        protected override void RegisteWrongTipButtonOnClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>(true, null);
            base.RegisteWrongTipButtonOnClicked();
        }

		protected override void OnDisable()
		{
			base.OnDisable();

            #if UNITY_IOS
                MonoSingleton<GAManager>.Instance.track("UIBagViewClose");
            #endif
            this.ClearViewData();
            MonoSingleton<BagMgr>.Instance.ClearAllNewLabel();
        }

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(DDZEvent.assetsBagComplete, AniFinsh);
            EventCenter.Instance.Register(DDZEvent.bagUpdate, BagInitShow);
            EventCenter.Instance.Register(DDZEvent.updateDecorationRed, RefreshDecorationRed);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(DDZEvent.assetsBagComplete, AniFinsh);
            EventCenter.Instance.Unregister(DDZEvent.bagUpdate, BagInitShow);
            EventCenter.Instance.Unregister(DDZEvent.updateDecorationRed, RefreshDecorationRed);
        }



        public void ClearViewData()
        {
            this.btnSelectedTotal.SetActive(true);
            this.btnRedPointTotal.SetActive(false);
            this.btnSelectedExchange.SetActive(false);
            this.btnRedPointExchange.SetActive(false);
            this.btnSelectedItem.SetActive(false);
            this.btnRedPointItem.SetActive(false);
            this.btnSelectedTicket.SetActive(false);
            this.btnRedPointTicket.SetActive(false);

            this.totalScrollView.SetActive(false);
            this.exchangeScrollView.SetActive(false);
            this.itemScrollView.SetActive(false);
            this.ticketScrollView.SetActive(false);

            this.emptyItem.SetActive(false);
            this.emptyExchange.SetActive(false);
            this.emptyTicket.SetActive(false);


            this.isEmptyTotal = true;
            this.isEmptyItem = true;
            this.isEmptyExchange = true;
            this.isEmptyTicket = true;
            this.isEmptyExperience = true;

            this.currentTimestamps = 0;

            for (int i = this.totalScrollViewContent.transform.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(this.totalScrollViewContent.transform.GetChild(i).gameObject);
            }

            for (int i = this.itemScrollViewContent.transform.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(this.itemScrollViewContent.transform.GetChild(i).gameObject);
            }

            for (int i = this.exchangeScrollViewContent.transform.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(this.exchangeScrollViewContent.transform.GetChild(i).gameObject);
            }

            for (int i = this.ticketScrollViewContent.transform.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(this.ticketScrollViewContent.transform.GetChild(i).gameObject);
            }
        }
        

        protected void UpdateUIBagView()
        { 
            if (MonoSingleton<BagMgr>.Instance.itemList == null || MonoSingleton<BagMgr>.Instance.itemList.Count == 0)
            {
                this.isEmptyItem = true;
            }
            else
            {
                this.isEmptyItem = false;
            }
            if (MonoSingleton<BagMgr>.Instance.exchangeList == null || MonoSingleton<BagMgr>.Instance.exchangeList.Count == 0)
            {
                this.isEmptyExchange = true;
            }
            else
            {
                this.isEmptyExchange = false;
            }
            if (MonoSingleton<BagMgr>.Instance.ticketList == null || MonoSingleton<BagMgr>.Instance.ticketList.Count == 0)
            {
                this.isEmptyTicket = true;
            }
            else
            {
                this.isEmptyTicket = false;
            }
            if (MonoSingleton<BagMgr>.Instance.experienceList == null || MonoSingleton<BagMgr>.Instance.experienceList.Count == 0)
            {
                this.isEmptyExperience = true;
            }
            else
            {
                this.isEmptyExperience = false;
            }

            if (this.isEmptyItem && this.isEmptyExchange && this.isEmptyTicket && this.isEmptyExperience)
            {
                this.isEmptyTotal = true;
            }
            else
            {
                this.isEmptyTotal = false;
            }

            if (MonoSingleton<BagMgr>.Instance.itemRedPoint)
            {
                this.btnRedPointItem.SetActive(true);
            }
            if (MonoSingleton<BagMgr>.Instance.exchangeRedPoint)
            {
                this.btnRedPointExchange.SetActive(true);
            }
            if (MonoSingleton<BagMgr>.Instance.ticketRedPoint)
            {
                this.btnRedPointTicket.SetActive(true);
            }
            if (MonoSingleton<BagMgr>.Instance.totalRedPoint)
            {
                this.btnRedPointTotal.SetActive(true);
            }

            StartCoroutine(this.UpdateUIBagData());
        }

        private void RefreshDecorationRed(){
           
        }

        protected IEnumerator UpdateUIBagData()
        {
            if (this.bagThingObj == null)
            {
                QDebug.Log("UpdateUIBagView-->加载背包子预制体");
                yield return DDZ.MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(bagThingObjPath, typeof(GameObject), (UnityEngine.Object pref) =>
                {
                    this.bagThingObj = pref;
                });
            }

            this.currentTimestamps = GlobalFunc.GetTimeStamp(true);


            yield return this.UpdateExchangeData();
            yield return this.UpdateItemData();
            yield return this.UpdateTicketData();

            //summary中物品数据等从其它子tab刷新，需要Scrollview重置滑动条，复位顶部
            this.totalScrollView.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);
        }

        private IEnumerator UpdateItemData()
        {
            if (MonoSingleton<BagMgr>.Instance.itemList == null)
            {
                yield break;
            }

            for (int i = 0; i < MonoSingleton<BagMgr>.Instance.itemList.Count; i++)
            {
                var bagData = MonoSingleton<BagMgr>.Instance.itemList[i];
                var bagThingGO = Instantiate(this.bagThingObj, this.itemScrollViewContent.transform) as GameObject;
                bagThingGO.transform.Find("name").GetComponent<Text>().text = bagData.name;

                if(bagData.isNew) {
                    bagThingGO.transform.Find("new").gameObject.SetActive(true);
                }else {
                    bagThingGO.transform.Find("new").gameObject.SetActive(false);
                }

                this.LoadItemPicFromLocalOrWeb(bagThingGO, bagData);

                var txt = bagThingGO.transform.Find("count").gameObject;
                if (bagData.count > 1 && bagData.units != "天")
                {
                    txt.GetComponent<Text>().text = GetCount(bagData);                  
                }
                else if (bagData.units == "天" || bagData.units == "分钟")
                {
                    StartCoroutine(getRemainTime(txt.GetComponent<Text>(), bagData, bagThingGO));
                }

                bagThingGO.transform.Find("btn_action/to_use").gameObject.SetActive(true);
                bagThingGO.transform.Find("btn_action/to_sign_up").gameObject.SetActive(false);
                bagThingGO.transform.Find("btn_action/to_exchange").gameObject.SetActive(false);


                var bagThingGOTotal = Instantiate(this.bagThingObj, this.totalScrollViewContent.transform) as GameObject;
                bagThingGOTotal.transform.Find("name").GetComponent<Text>().text = bagData.name;
                if(bagData.isNew) {
                    bagThingGOTotal.transform.Find("new").gameObject.SetActive(true);
                }else {
                    bagThingGOTotal.transform.Find("new").gameObject.SetActive(false);
                }
                this.LoadItemPicFromLocalOrWeb(bagThingGOTotal, bagData);

                var txtTotal = bagThingGOTotal.transform.Find("count").gameObject;
                if (bagData.count > 1 && bagData.units != "天")
                {
                    txtTotal.GetComponent<Text>().text = GetCount(bagData);
                }
                else if (bagData.units == "天" || bagData.units == "分钟")
                {
                    StartCoroutine(getRemainTime(txtTotal.GetComponent<Text>(), bagData, bagThingGOTotal));
                }

                bagThingGOTotal.transform.Find("btn_action/to_use").gameObject.SetActive(true);
                bagThingGOTotal.transform.Find("btn_action/to_sign_up").gameObject.SetActive(false);
                bagThingGOTotal.transform.Find("btn_action/to_exchange").gameObject.SetActive(false);

                bagThingGO.transform.Find("btn_img").GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    DetailInfoMgr.Instance.ShowDetailInfoView(bagData);
                    MonoSingleton<BagMgr>.Instance.isClickItem = bagData.kindId;
                });

                var toUse = bagThingGO.transform.Find("btn_action").GetComponent<Button>();
                toUse.onClick.RemoveAllListeners();
                toUse.onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ToUseBtnOnClick(bagData);
                    
                });

                bagThingGOTotal.transform.Find("btn_img").GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    DetailInfoMgr.Instance.ShowDetailInfoView(bagData);
                    MonoSingleton<BagMgr>.Instance.isClickItem = bagData.kindId;
                });

                var toUseTotal = bagThingGOTotal.transform.Find("btn_action").GetComponent<Button>();
                toUseTotal.onClick.RemoveAllListeners();
                toUseTotal.onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ToUseBtnOnClick(bagData);
                   
                });

                yield return 0;
            }
        }
        private string GetCount(BagListTabItem data)
        {
            string countStr = string.Format("x {0}", data.count);
            if (data.kindId.ToString() == "6666")
            {
                countStr = string.Format("x {0}", GameCommon.ConvertLongNum2DisplayStr(data.count));
            }
            else if (data.count > 99)
            {
                countStr = "x 99+";
            }
            return countStr;
        }
        private IEnumerator UpdateExchangeData()
        {
            if (MonoSingleton<BagMgr>.Instance.exchangeList == null)
            {
                yield break;
            }

            for (int i = 0; i < MonoSingleton<BagMgr>.Instance.exchangeList.Count; i++)
            {
                var bagData = MonoSingleton<BagMgr>.Instance.exchangeList[i];
                var bagThingGO = Instantiate(this.bagThingObj, this.exchangeScrollViewContent.transform) as GameObject;
                bagThingGO.transform.Find("name").GetComponent<Text>().text = bagData.name;

                if(bagData.isNew) {
                    bagThingGO.transform.Find("new").gameObject.SetActive(true);
                }else {
                    bagThingGO.transform.Find("new").gameObject.SetActive(false);
                }
                this.LoadItemPicFromLocalOrWeb(bagThingGO, bagData);

                var txt = bagThingGO.transform.Find("count").gameObject;
                if (bagData.count > 1 && bagData.units != "天")
                {
                    txt.GetComponent<Text>().text = "x " + bagData.count.ToString();
                    if (bagData.count > 99)
                    {
                        txt.GetComponent<Text>().text = "x 99+";
                    }
                }
                else if (bagData.units == "天" || bagData.units == "分钟")
                {
                    StartCoroutine(getRemainTime(txt.GetComponent<Text>(), bagData, bagThingGO));
                }

                bagThingGO.transform.Find("btn_action/to_use").gameObject.SetActive(false);
                bagThingGO.transform.Find("btn_action/to_sign_up").gameObject.SetActive(false);
                bagThingGO.transform.Find("btn_action/to_exchange").gameObject.SetActive(true);


                var bagThingGOTotal = Instantiate(this.bagThingObj, this.totalScrollViewContent.transform) as GameObject;
                bagThingGOTotal.transform.Find("name").GetComponent<Text>().text = bagData.name;
                if(bagData.isNew) {
                    bagThingGOTotal.transform.Find("new").gameObject.SetActive(true);
                }else {
                    bagThingGOTotal.transform.Find("new").gameObject.SetActive(false);
                }
                this.LoadItemPicFromLocalOrWeb(bagThingGOTotal, bagData);

                var txtTotal = bagThingGOTotal.transform.Find("count").gameObject;
                if (bagData.count > 1 && bagData.units != "天")
                {
                    txtTotal.GetComponent<Text>().text = "x " + bagData.count.ToString();
                    if (bagData.count > 99)
                    {
                        txtTotal.GetComponent<Text>().text = "x 99+";
                    }
                }
                else if (bagData.units == "天" || bagData.units == "分钟")
                {
                    StartCoroutine(getRemainTime(txtTotal.GetComponent<Text>(), bagData, bagThingGOTotal));
                }

                bagThingGOTotal.transform.Find("btn_action/to_use").gameObject.SetActive(false);
                bagThingGOTotal.transform.Find("btn_action/to_sign_up").gameObject.SetActive(false);
                bagThingGOTotal.transform.Find("btn_action/to_exchange").gameObject.SetActive(true);

                bagThingGO.transform.Find("btn_img").GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    DetailInfoMgr.Instance.ShowDetailInfoView(bagData);
                });

                var toExchange = bagThingGO.transform.Find("btn_action").GetComponent<Button>();
                toExchange.onClick.RemoveAllListeners();
                toExchange.onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    this.ToExchangeBtnOnClick(bagData);

                });

                bagThingGOTotal.transform.Find("btn_img").GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    DetailInfoMgr.Instance.ShowDetailInfoView(bagData);
                });

                var toExchangeTotal = bagThingGOTotal.transform.Find("btn_action").GetComponent<Button>();
                toExchangeTotal.onClick.RemoveAllListeners();
                toExchangeTotal.onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    this.ToExchangeBtnOnClick(bagData);

                });
                yield return 0;
            }
        }

        private IEnumerator UpdateTicketData()
        {
            if (MonoSingleton<BagMgr>.Instance.ticketList == null)
            {
                yield break;
            }

            for (int i = 0; i < MonoSingleton<BagMgr>.Instance.ticketList.Count; i++)
            {
                var bagData = MonoSingleton<BagMgr>.Instance.ticketList[i];
                var bagThingGO = Instantiate(this.bagThingObj, this.ticketScrollViewContent.transform) as GameObject;
                bagThingGO.transform.Find("name").GetComponent<Text>().text = bagData.name;

                if(bagData.isNew) {
                    bagThingGO.transform.Find("new").gameObject.SetActive(true);
                }else {
                    bagThingGO.transform.Find("new").gameObject.SetActive(false);
                }
                this.LoadItemPicFromLocalOrWeb(bagThingGO, bagData);

                var txt = bagThingGO.transform.Find("count").gameObject;
                if (bagData.count > 1 && bagData.units != "天")
                {
                    txt.GetComponent<Text>().text = "x " + bagData.count.ToString();
                    if (bagData.count > 99)
                    {
                        txt.GetComponent<Text>().text = "x 99+";
                    }
                }
                else if (bagData.units == "天" || bagData.units == "分钟")
                {
                    StartCoroutine(getRemainTime(txt.GetComponent<Text>(), bagData, bagThingGO));
                }

                bagThingGO.transform.Find("btn_action/to_use").gameObject.SetActive(true);
                bagThingGO.transform.Find("btn_action/to_sign_up").gameObject.SetActive(false);
                bagThingGO.transform.Find("btn_action/to_exchange").gameObject.SetActive(false);


                var bagThingGOTotal = Instantiate(this.bagThingObj, this.totalScrollViewContent.transform) as GameObject;
                bagThingGOTotal.transform.Find("name").GetComponent<Text>().text = bagData.name;
                if(bagData.isNew) {
                    bagThingGOTotal.transform.Find("new").gameObject.SetActive(true);
                }else {
                    bagThingGOTotal.transform.Find("new").gameObject.SetActive(false);
                }
                this.LoadItemPicFromLocalOrWeb(bagThingGOTotal, bagData);

                var txtTotal = bagThingGOTotal.transform.Find("count").gameObject;
                if (bagData.count > 1 && bagData.units != "天")
                {
                    txtTotal.GetComponent<Text>().text = "x " + bagData.count.ToString();
                    if (bagData.count > 99)
                    {
                        txtTotal.GetComponent<Text>().text = "x 99+";
                    }
                }
                else if (bagData.units == "天" || bagData.units == "分钟")
                {
                    StartCoroutine(getRemainTime(txtTotal.GetComponent<Text>(), bagData, bagThingGOTotal));
                }

                bagThingGOTotal.transform.Find("btn_action/to_use").gameObject.SetActive(true);
                bagThingGOTotal.transform.Find("btn_action/to_sign_up").gameObject.SetActive(false);
                bagThingGOTotal.transform.Find("btn_action/to_exchange").gameObject.SetActive(false);


                bagThingGO.transform.Find("btn_img").GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    DetailInfoMgr.Instance.ShowDetailInfoView(bagData);
                });

                var toSignUp = bagThingGO.transform.Find("btn_action").GetComponent<Button>();
                toSignUp.onClick.RemoveAllListeners();
                toSignUp.onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    if (bagData.desc.Contains("门票"))
                    {
                        this.ToSignUpBtnOnClick(bagData);
                    }
                });

                bagThingGOTotal.transform.Find("btn_img").GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    DetailInfoMgr.Instance.ShowDetailInfoView(bagData);
                });

                var toSignUpTotal = bagThingGOTotal.transform.Find("btn_action").GetComponent<Button>();
                toSignUpTotal.onClick.RemoveAllListeners();
                toSignUpTotal.onClick.AddListener(() =>
                {
                    this.ClearNewLabelForOneItem(bagThingGO, bagData);
                    this.ClearNewLabelForOneItem(bagThingGOTotal, bagData);
                    if (bagData.desc.Contains("门票"))
                    {
                        this.ToSignUpBtnOnClick(bagData);
                    }

                });

                yield return 0;
            }
        }

        private IEnumerator UpdateExperienceData()
        {
            yield break;
        }

        private void LoadItemPicFromLocalOrWeb(GameObject bagThingGO, BagListTabItem bagData)
        {
            string imgPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(bagData.kindId.ToString(), 1);
            var localScale = new Vector3(0.65f, 0.65f, 0.65f);

            string configKey = string.Format("item:{0}", bagData.kindId);
            string configImagePath;
            if (ConfigFormMgr.Instance.TryGetString("item", out configImagePath, new string[] { configKey, "imagePath" }))
            {
                GameCommon.LoadRawImage(bagThingGO.transform.Find("btn_img/pic").GetComponent<RawImage>(), configImagePath, ImageSizeType.None, null, false);
                return;
            }

            if (imgPath != "")
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), imgSp => {

                    if (bagThingGO != null)
                    {
                        if (imgSp != null)
                        {
                            //显示本地图片
                            var localImage = bagThingGO.transform.Find("btn_img/localpic").GetComponent<Image>();

                            localImage.sprite = imgSp as Sprite;
                            localImage.SetNativeSize();
                            localImage.transform.localScale = localScale;
                        }
                        else
                        {
                            Debug.LogWarning("There is no local pic for itemId=" + bagData.kindId + ", path=" + imgPath);
                            bagThingGO.transform.Find("btn_img/pic").GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                            bagThingGO.transform.Find("btn_img/pic").GetComponent<URLRawImage>().ImgUrl = bagData.pic;
                            bagThingGO.transform.Find("btn_img/pic").transform.localScale = localScale;
                        }

                    }

                });
            }else {
                Debug.LogWarning("There is no local pic for itemId=" + bagData.kindId + ", path=" + imgPath);
                bagThingGO.transform.Find("btn_img/pic").GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                bagThingGO.transform.Find("btn_img/pic").GetComponent<URLRawImage>().ImgUrl = bagData.pic;
                bagThingGO.transform.Find("btn_img/pic").transform.localScale = localScale;
            }
         
        }

        // 显示界面
        protected void ShowbagWindow()
        {
           
            this.contentRoot.SetActive(true);

        }


        private void BtnTotalOnClick()
        {
            this.btnSelectedTotal.SetActive(true);
            this.btnSelectedExchange.SetActive(false);
            this.btnSelectedItem.SetActive(false);
            this.btnSelectedTicket.SetActive(false);

            this.btnRedPointTotal.SetActive(false);
            MonoSingleton<BagMgr>.Instance.totalRedPoint = false;

            if (this.isEmptyTotal)
            {
                this.emptyItem.SetActive(true);
            }
            else
            {
                this.totalScrollView.SetActive(true);
            }

            this.exchangeScrollView.SetActive(false);
            this.itemScrollView.SetActive(false);
            this.ticketScrollView.SetActive(false);
            this.emptyExchange.SetActive(false);
            this.emptyTicket.SetActive(false);
        }

        private void BtnExchangeOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            this.btnSelectedTotal.SetActive(false);
            this.btnSelectedExchange.SetActive(true);
            this.btnSelectedItem.SetActive(false);
            this.btnSelectedTicket.SetActive(false);

            this.btnRedPointExchange.SetActive(false);
            MonoSingleton<BagMgr>.Instance.exchangeRedPoint = false;

            if (this.isEmptyExchange)
            {
                this.emptyExchange.SetActive(true);
            }
            else
            {
                this.exchangeScrollView.SetActive(true);
            }

            this.totalScrollView.SetActive(false);
            this.itemScrollView.SetActive(false);
            this.ticketScrollView.SetActive(false);
            this.emptyItem.SetActive(false);
            this.emptyTicket.SetActive(false);
        }

        private void BtnItemOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            this.btnSelectedTotal.SetActive(false);
            this.btnSelectedExchange.SetActive(false);
            this.btnSelectedItem.SetActive(true);
            this.btnSelectedTicket.SetActive(false);

            this.btnRedPointItem.SetActive(false);
            MonoSingleton<BagMgr>.Instance.itemRedPoint = false;

            if (this.isEmptyItem)
            {
                this.emptyItem.SetActive(true);
            }
            else
            {
                this.itemScrollView.SetActive(true);
            }

            this.totalScrollView.SetActive(false);
            this.exchangeScrollView.SetActive(false);
            this.ticketScrollView.SetActive(false);
            this.emptyExchange.SetActive(false);
            this.emptyTicket.SetActive(false);
        }

        private void BtnTicketOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            this.btnSelectedTotal.SetActive(false);
            this.btnSelectedExchange.SetActive(false);
            this.btnSelectedItem.SetActive(false);
            this.btnSelectedTicket.SetActive(true);

            this.btnRedPointTicket.SetActive(false);
            MonoSingleton<BagMgr>.Instance.ticketRedPoint = false;

            if (this.isEmptyTicket)
            {
                this.emptyTicket.SetActive(true);
            }
            else
            {
                this.ticketScrollView.SetActive(true);
            }

            this.totalScrollView.SetActive(false);
            this.exchangeScrollView.SetActive(false);
            this.itemScrollView.SetActive(false);
            this.emptyExchange.SetActive(false);
            this.emptyItem.SetActive(false);
        }

        private void OnClickDecorationBtn()
        {
            //头像框页点击
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            this.btnSelectedTotal.SetActive(false);
            this.btnSelectedExchange.SetActive(false);
            this.btnSelectedItem.SetActive(false);
            this.btnSelectedTicket.SetActive(false);
            this.itemScrollView.SetActive(false);
            this.totalScrollView.SetActive(false);
            this.exchangeScrollView.SetActive(false);
            this.ticketScrollView.SetActive(false);
            this.emptyExchange.SetActive(false);
            this.emptyTicket.SetActive(false);
            this.emptyItem.SetActive(false);
        }

        private void BtnExperienceOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            this.btnSelectedTotal.SetActive(false);
            this.btnSelectedExchange.SetActive(false);
            this.btnSelectedItem.SetActive(false);
            this.btnSelectedTicket.SetActive(false);

            MonoSingleton<BagMgr>.Instance.experienceRedPoint = false;

            this.totalScrollView.SetActive(false);
            this.exchangeScrollView.SetActive(false);
            this.itemScrollView.SetActive(false);
            this.ticketScrollView.SetActive(false);
            this.emptyExchange.SetActive(false);
            this.emptyTicket.SetActive(false);
            this.emptyItem.SetActive(false);
        }

        protected void BtnEmptyItemOnClick()
        {
            
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                GameCommon.ShowTips("您正在对局中，无法跳转，等对局结束即可跳转");
                return;
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>(true, null);
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("item", StoreReturnView.Lobby);
        }

        protected void BtnEmptyExchangeOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (UserData.Instance.unLockMode.daJiangUnlock)
            {
                if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                {
                    GameCommon.ShowTips("您正在对局中，无法跳转，等对局结束即可跳转");
                    return;
                }
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>(true, null);
            }
            else
            {
                GameCommon.ShowTips(LobbyMgr.Instance.count_dajiang + "局后即可解锁比赛场");
            }
        }

        protected void BtnEmptyTicketOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                GameCommon.ShowTips("您正在对局中，无法跳转，等对局结束即可跳转");
                return;
            }
            GameCommon.ShowTips("功能暂未开放");
        }

        protected void BtnEmptyExperienceOnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (UserData.Instance.unLockMode.paiWeiUnlock)
            {
                if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                {
                    GameCommon.ShowTips("您正在对局中，无法跳转，等对局结束即可跳转");
                    return;
                }
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>(true, null);
            }
            else
            {
                GameCommon.ShowTips("排位模式暂未解锁");
            }
        }

        protected void ToUseBtnOnClick(BagListTabItem bagData)
        {
            DDZ.SoundMgr.Instance.PlayVoice("effect_btn_click");
            QDebug.Log("ToUseBtnOnClick --->" + bagData.id);

            
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                GameCommon.ShowTips("您正在对局中，无法跳转，等对局结束即可跳转");
                return;
            }


            if (bagData.actions.Count > 0 && bagData.actions[0].action == "anchorCupMatchInfo")
            {
                AnchorCompetitionMgr.Instance.SendReqUseProp();
                return;
            }

            if (bagData.actions.Count > 0 && bagData.actions[0].action == "customer_service")
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip(bagData.actions[0].name, bagData.actions[0].message, "确定", null, null, true);
                return;
            }

            MonoSingleton<BagMgr>.Instance.SendItemCheckItemExpiresReqMsg(bagData.id);
        }

        protected void ToExchangeBtnOnClick(BagListTabItem bagData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            QDebug.Log("ToExchangeBtnOnClick --->" + bagData.id);


            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                GameCommon.ShowTips("您正在对局中，无法使用道具，等对局结束再试");
                return;
            }

            MonoSingleton<BagMgr>.Instance.SendItemCheckItemExpiresReqMsg(bagData.id);
        }

        protected void ToSignUpBtnOnClick(BagListTabItem bagData)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            QDebug.Log("ToSignUpBtnOnClick --->" + bagData.id);
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                GameCommon.ShowTips("您正在对局中，无法跳转，等对局结束即可跳转");
                return;
            }
            //报名所需参数value值由bagData.id提供，以备背包列表中多个报名活动时，可通过此value区分返回不同的window，value一样时需要做特殊处理
            MonoSingleton<BagMgr>.Instance.SendItemCheckItemExpiresReqMsg(bagData.id);
        }

        private void ClearNewLabelForOneItem(GameObject bagThing,BagListTabItem bagData){
            bagThing.transform.Find("new").gameObject.SetActive(false);
            bagData.isNew = false;
        }

         private IEnumerator getRemainTime(Text txt, BagListTabItem bagData, GameObject pre)
        {
            while (true)
            {
                if (bagData.expires < (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds)
                {
                    break;
                }

                if (MonoSingleton<BagMgr>.Instance.isClickItem == bagData.kindId)
                {
                    EventCenter.Instance.SendEvent(DDZEvent.detailInfoListExpiresUpdate, bagData.kindId);
                }

                if (txt != null)
                {
                    txt.text = UIBalloonMgr.Instance.BalloonPartyTimeLimitGet(bagData.expires);
                }

                yield return new WaitForSeconds(1);
            }

            Destroy(pre);
            DDZUIMgr.Instance.CloseWindow<UIDetailInfoView>();
        }


        public void SwitchTab(int tabIndex)
        {
            switch (tabIndex)
            {
                case 0:BtnTotalOnClick() ;break;
                case 1:BtnTicketOnClick() ;break;
                case 2:BtnItemOnClick();break;
                case 3:BtnExchangeOnClick();break;
                case 4:OnClickDecorationBtn();break;

                default:BtnTotalOnClick();break;
            }
        }

    }
}
