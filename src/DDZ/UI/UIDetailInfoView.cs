/*
 * Fills and shows a popup with the details of one bag item held in DetailInfoMgr.Instance.data:
 * picture, name, description, and either an owned count or a remaining time. Each time the view is
 * enabled it repaints from that shared data, subscribes to the item-expiry event and rebinds the
 * exchange button. On disable it undoes both and resets BagMgr.Instance.isClickItem to 0. The
 * picture comes from a configured image path first, then a local picture path, and only then from
 * the item's web URL.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using EvmeTia;
using Newtonsoft.Json.Linq;

namespace DDZ.UI
{
    /// <summary>
    /// 点击道具Item 查看道具详细信息界面
    /// </summary>
    public class UIDetailInfoView : UIAniBaseView
    {
        private GameObject mask;
        private GameObject detailInfoWindow;
        private GameObject picGO;
        private Text nameTxt;
        private Text withCountDescTxt;
        private Text withoutCountDescTxt;
        private Text countTxt;
        Image pic_local;
        Transform pic_www;
        UISoundButton cellBtn;

        public override void initView()
        {
            detailInfoWindow = transform.Find("ContentRoot/bg").gameObject;
            mask = transform.Find("BgRoot/mask").gameObject;

            mask.GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDetailInfoView>();
            });

            picGO = detailInfoWindow.transform.Find("picGO").gameObject;
            nameTxt = detailInfoWindow.transform.Find("name").GetComponent<Text>();
            withCountDescTxt = detailInfoWindow.transform.Find("withCountShow/descTxt").GetComponent<Text>();
            countTxt = detailInfoWindow.transform.Find("withCountShow/countTxt").GetComponent<Text>();
            withoutCountDescTxt = detailInfoWindow.transform.Find("descTxt").GetComponent<Text>();
            pic_local = picGO.transform.Find("pic_local").GetComponent<Image>();
            pic_www = picGO.transform.Find("pic");
            cellBtn = transform.Find("ContentRoot/bg/cellBtn").GetComponent<UISoundButton>();
        }

        protected override void OnEnable()
        {
            // Repainting runs before the base enable call, so the widgets already show the current
            // item by the time it runs.
            UpdateUIDetailInfoView();
            base.OnEnable();
            RegisterEvent();
            // Clearing first keeps listeners from piling up across repeated enables. The handler
            // opens the exchange window before closing this one.
            cellBtn.RemoveAllListeners();
            cellBtn.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIExchangeItemToCoin>();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDetailInfoView>();
            },true,true);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
            // Resets the click marker on BagMgr whenever the popup hides, whichever button or mask
            // closed it.
            BagMgr.Instance.isClickItem = 0;
            cellBtn.RemoveAllListeners();
        }

        void RegisterEvent()
        {
            // Registered here from OnEnable and removed in OnDisable, so the handler is subscribed
            // only while the popup is shown.
            EventCenter.Instance.Register(EventEnumDefined.ItemExpireRefresh, UpdateExpire);
        }

        void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventEnumDefined.ItemExpireRefresh, UpdateExpire);
        }


        protected void UpdateUIDetailInfoView()
        {
            LoadItemPicFromLocalOrWeb(picGO, DetailInfoMgr.Instance.data);
            nameTxt.text = DetailInfoMgr.Instance.data.name;
            withCountDescTxt.gameObject.SetActive(true);
            countTxt.gameObject.SetActive(true);
            // The view always uses the with-count layout. withoutCountDescTxt is hidden on every
            // refresh, and the count text is cleared before one of the two formats below fills it.
            countTxt.text = "";
            withoutCountDescTxt.gameObject.SetActive(false);
            withCountDescTxt.text = DetailInfoMgr.Instance.data.desc;
            // Items measured in days or minutes are timed. For example, units "天" shows the
            // remaining time computed from expires, while any other unit shows the owned count
            // from data.count.
            if (DetailInfoMgr.Instance.data.units != "天" && DetailInfoMgr.Instance.data.units != "分钟")
            {
                countTxt.text = string.Format("已有：<color=#FF5E4E>{0}</color>", DetailInfoMgr.Instance.data.count);
            }
            else
            {
                countTxt.text = string.Format("剩余：<color=#FF5E4E>{0}</color>", UIBalloonMgr.Instance.BalloonPartyTimeLimitGet(DetailInfoMgr.Instance.data.expires));
            }
        }
        void LoadItemPicFromLocalOrWeb(GameObject picGo, BagListTabItem bagData)
        {
            Vector3 zoomOut = new Vector3(0.6f, 0.6f, 0.6f);
            // For kindId 1001 the lookup reads the item table with keys "item:1001" and then
            // "imagePath".
            string id = string.Format("item:{0}", bagData.kindId);
            var imagePath_keys = new string[] { id, "imagePath" };
            string imagePath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, imagePath_keys))
            {
                // Each branch activates exactly one of the two image objects, so the previous
                // item's picture does not stay visible beside the new one.
                pic_local.gameObject.SetActive(true);
                pic_www.gameObject.SetActive(false);
                GameCommon.LoadImage(pic_local, imagePath, ImageSizeType.NativeSizeScale);
            }
            else
            {
                // Falls back to a local picture path. An empty result means no local file, which
                // sends the item to the web image below.
                string picFullName = PlayerConfigDataMgr.Instance.GetLocalPicPath(bagData.kindId.ToString(), 1);
                if (picFullName != "")
                {
                    pic_local.gameObject.SetActive(true);
                    pic_www.gameObject.SetActive(false);
                    GameCommon.LoadImage(pic_local, picFullName, ImageSizeType.NativeSizeScale);
                }
                else
                {
                    QDebug.Log("There is no local pic for itemId=" + bagData.kindId + ", path=" + picFullName);
                    // The web image loads at native size and is then scaled to 0.6 on every axis,
                    // whereas local images load with NativeSizeScale.
                    pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                    pic_www.GetComponent<URLRawImage>().ImgUrl = bagData.pic;
                    pic_www.transform.localScale = zoomOut;

                    pic_local.gameObject.SetActive(false);
                    pic_www.gameObject.SetActive(true);
                }
            }
        }    

        void UpdateExpire(int kindid)
        {
            if (DetailInfoMgr.Instance.data.units == "天")
            {
                int itemKindId = DetailInfoMgr.Instance.data.kindId;
            }
        }
    }
}
