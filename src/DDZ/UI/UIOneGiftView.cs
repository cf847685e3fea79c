/*
 * Shows gift packs as a carousel, one pack at a time, and slides between them with DOTween tweens.
 * It also wires each pack's buy button to the store. initView collects the item objects that match
 * the product count held by UIOneGiftMgr, then calls showview. showview opens on the first
 * product's slot and shows its buy or gray button according to canBuy. The left and right buttons
 * move a shared index and animate the outgoing and incoming items, and every shown item is
 * reported through track. A buy click stores the product's id and price so that
 * SdkPayResultHandler can report a successful payment for it.
 */
namespace DDZ.UI
{
    using EvmeTia;
    using UnityEngine.UI;
    using DG;
    using DG.Tweening;
    using System.Collections.Generic;
    using UnityEngine;

    public class UIOneGiftView : UIBaseView
    {
        private const string btn_left_path = "ContentRoot/btn/btn_left";
        private Button btn_left;
        private const string btn_right_path = "ContentRoot/btn/btn_right";
        private Button btn_right;
        private const string btn_x_path = "ContentRoot/btn/btn_x";
        private Button btn_x;

        private const string clicktip_path = "ContentRoot/clicktip";
        private GameObject clicktip;

        private const string rewardlistitem_path = "ContentRoot/RewardListItem";
        //礼包
        private GameObject RewardListRoot;
        //礼包子物体
        private List<GameObject> RewardListItem;
        //当前展示的礼包index
        private int index = 0;
        /// <summary>
        /// Id and price of the product whose buy button was clicked last; SdkPayResultHandler
        /// reports success against these, so they stay null until a buy click happens.
        /// </summary>
        private string _curProductId;
        private string _curProductPrice;
        public override void initView()
        {
            base.initView();

            btn_left = transform.Find(btn_left_path).GetComponent<Button>();
            btn_right = transform.Find(btn_right_path).GetComponent<Button>();
            btn_x = transform.Find(btn_x_path).GetComponent<Button>();
            clicktip = transform.Find(clicktip_path).gameObject;

            RewardListRoot = transform.Find(rewardlistitem_path).gameObject;
            RewardListItem = new List<GameObject>();
            // The product count decides which child items become slots: with 4 products item0 to
            // item3 are used in order; with 3, item1 is left out so positions 0, 1, 2 hold item0,
            // item2, item3, matching getindex; with any other count the list stays empty.
            if(Singleton<UIOneGiftMgr>.Instance.onegiftinfo.productInfoList.Count == 4){
                for (int i = 0; i <=3; i++)
                {
                    RewardListItem.Add(RewardListRoot.transform.Find("item" + i).gameObject);
                }
            }else if(Singleton<UIOneGiftMgr>.Instance.onegiftinfo.productInfoList.Count == 3){
                RewardListItem.Add(RewardListRoot.transform.Find("item" + 0).gameObject);
                RewardListItem.Add(RewardListRoot.transform.Find("item" + 2).gameObject);
                RewardListItem.Add(RewardListRoot.transform.Find("item" + 3).gameObject);
            }

            clicktip.SetActive(true);


            // Listeners are cleared before adding so that a repeated initView does not stack
            // duplicate handlers.
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                DDZUIMgr.Instance.CloseWindow<UIOneGiftView>();
                GAManager.Instance.track("ClickOneGiftClose");
            });
            btn_left.onClick.RemoveAllListeners();
            btn_left.onClick.AddListener(btnLeftFunc);
            btn_right.onClick.RemoveAllListeners();
            btn_right.onClick.AddListener(btnRightFunc);

            showview();
            GAHelper.Instance.TrackPayShow("pushgb");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEvent();
        }
        private void RegisterEvent()
        {
            // showonegiftview reruns showview, resetting the shown item and rebinding the buy
            // buttons; GooglePayResult delivers the payment result string.
            EventCenter.Instance.Register(EventEnum.showonegiftview, showview);
            EventCenter.Instance.Register(EventEnum.GooglePayResult, SdkPayResultHandler);
        }
        private void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(EventEnum.showonegiftview, showview);
            EventCenter.Instance.Unregister(EventEnum.GooglePayResult, SdkPayResultHandler);
        }


        /// <summary>
        /// Handlers are attached only while the view is enabled; after removing them,
        /// UIOneGiftViewclose is sent so that listeners learn the view has gone.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnregisterEvent();
            EventCenter.Instance.SendEvent(EventEnum.UIOneGiftViewclose);
        }

        private void btnLeftFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // j is the slot shown before this click. Because C# % keeps the sign of the dividend,
            // index can be negative, so it is folded into 0..Count-1 by adding Count; for example,
            // Count 3 and index -1 give j = 2.
            int j = ((this.index < 0) ? (this.RewardListItem.Count + this.index) : this.index);
            this.clicktip.SetActive(false);
            // From 0 with Count 3 this gives -1 % 3 = -1, and from -2 it gives -3 % 3 = 0, so
            // index stays within -(Count-1)..Count-1.
            this.index = (this.index - 1) % this.RewardListItem.Count;
            for (int i = 0; i < this.RewardListItem.Count; i++)
            {
                // Pausing the tweens tagged size and scale halts any slide still running from an
                // earlier click before new tweens with the same ids start.
                DG.Tweening.DOTween.Pause("size");
                DG.Tweening.DOTween.Pause("scale");
                if (i != j)
                {
                    // Every item except the outgoing one is parked to the left at scale zero,
                    // ready to enter from that side.
                    this.RewardListItem[i].transform.localPosition = new Vector3(-600f, 0f, 0f);
                    this.RewardListItem[i].transform.localScale = new Vector3(0f, 0f, 0f);
                }
            }
            // The outgoing item slides to x 600 and shrinks over one second. It is never
            // deactivated, only scaled to zero; anishow(-1) then brings the new item in from the
            // left.
            this.RewardListItem[j].transform.DOLocalMoveX(600f, 1f, false).SetId("size");
            this.RewardListItem[j].transform.DOScale(new Vector3(0f, 0f, 1f), 1f).SetId("scale");
            this.anishow(-1);
            GAManager.Instance.track("ClickOneGiftLeft");
        }

        private void btnRightFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            int j = ((this.index < 0) ? (this.RewardListItem.Count + this.index) : this.index);
            this.clicktip.SetActive(false);
            // Mirror of btnLeftFunc: the index advances, the other items are parked at x 600, and
            // the outgoing item slides to x -600 while the new one enters from the right.
            this.index = (this.index + 1) % this.RewardListItem.Count;
            for (int i = 0; i < this.RewardListItem.Count; i++)
            {
                DG.Tweening.DOTween.Pause("size");
                DG.Tweening.DOTween.Pause("scale");
                if (i != j)
                {
                    this.RewardListItem[i].transform.localPosition = new Vector3(600f, 0f, 0f);
                    this.RewardListItem[i].transform.localScale = new Vector3(0f, 0f, 0f);
                }
            }
            this.RewardListItem[j].transform.DOLocalMoveX(-600f, 1f, false).SetId("size");
            this.RewardListItem[j].transform.DOScale(new Vector3(0f, 0f, 1f), 1f).SetId("scale");
            this.anishow(1);
            GAManager.Instance.track("ClickOneGiftRight");
        }
        private void SdkPayResultHandler(string param)
        {
            // param is split on '#'. Field 0 must be an integer code, because int.Parse throws
            // otherwise, and field 1 is read for the log, so at least two fields are expected.
            // Only code 0 is reported as a success.
            string[] results = param.Split('#');
            int code = int.Parse(results[0]);

            QDebug.Log("PochanSdkPayResultHandler------>in! code=" + code + " result1=" + results[1]);
            if (code == 0)
            {
                GAHelper.Instance.GAGiftChargeSuccess("operate_activity", _curProductId, _curProductPrice);
            }
        }

        private void anishow(int n)
        {
            // index has already been moved by the caller, so j here is the incoming slot.
            int j = ((this.index < 0) ? (this.RewardListItem.Count + this.index) : this.index);

            for (int i = 0; i < this.RewardListItem.Count; i++)
            {

                if (i == j)
                {
                    this.RewardListItem[i].SetActive(true);
                    // n picks the side the item enters from: -1 starts it at x -600 and 1 at x
                    // 600. Both tween to x 4 and full scale in one second, the resting place
                    // showItem also uses; any other n only activates the item.
                    if (n == -1)
                    {
                        this.RewardListItem[i].transform.localPosition = new Vector3(-600f, 0f, 0f);
                        this.RewardListItem[i].transform.localScale = new Vector3(0f, 0f, 0f);
                        this.RewardListItem[j].transform.DOLocalMoveX(4f, 1f, false).SetId("size");
                        this.RewardListItem[j].transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetId("scale");
                    }
                    else if (n == 1)
                    {
                        this.RewardListItem[i].transform.localPosition = new Vector3(600f, 0f, 0f);
                        this.RewardListItem[i].transform.localScale = new Vector3(0f, 0f, 0f);
                        this.RewardListItem[j].transform.DOLocalMoveX(4f, 1f, false).SetId("size");
                        this.RewardListItem[j].transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetId("scale");
                    }
                }
            }
            string name = this.RewardListItem[j].name;
            track(name);
        }

        private void showItem()
        {
            // Places the current slot at rest without animation and deactivates all others, unlike
            // anishow, which leaves earlier items active at scale zero.
            int j = this.index;
            if (this.index < 0)
            {
                j = this.RewardListItem.Count + this.index;
            }
            for (int i = 0; i < this.RewardListItem.Count; i++)
            {
                if (i == j)
                {
                    this.RewardListItem[i].SetActive(true);
                    this.RewardListItem[i].transform.localPosition = new Vector3(4f, 0f, 0f);
                    this.RewardListItem[i].transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    this.RewardListItem[i].SetActive(false);
                }
            }
            string name = this.RewardListItem[j].name;
            track(name);
        }

        //重新获取显示位置index
        private int getindex(int num)
        {
            int result = 0;
            if(Singleton<UIOneGiftMgr>.Instance.onegiftinfo.productInfoList.Count == 3){
                switch(num){
                    case 0:
                        result = 0;
                        break;
                    case 2:
                        result = 1;
                        break;
                    case 3:
                        result = 2;
                        break;
                }
            }else if(Singleton<UIOneGiftMgr>.Instance.onegiftinfo.productInfoList.Count == 4){
                switch(num){
                    case 0:
                        result = 0;
                        break;
                    case 1:
                        result = 1;
                        break;
                    case 2:
                        result = 2;
                        break;
                    case 3:
                        result = 3;
                        break;
                }
            }
            return result;
        }






        private void showview()
        {

            // The first product in the list decides the opening slot; for example, with 3 products
            // and showType 3 the carousel opens on item3 at index 2.
            index = getindex(Singleton<UIOneGiftMgr>.Instance.onegiftinfo.productInfoList[0].showType);
            showItem();
            foreach (ProductInfoList info in Singleton<UIOneGiftMgr>.Instance.onegiftinfo.productInfoList)
            {
                // Each product reaches its slot through getindex, and both of its buttons are
                // looked up there by child name.
                Button btn_buy = RewardListItem[getindex(info.showType)].transform.Find("btn_buy").GetComponent<Button>();
                Button btn_gray = RewardListItem[getindex(info.showType)].transform.Find("btn_gray").GetComponent<Button>();
                // canBuy 1 shows the buy button; any other value shows the gray button, whose
                // click only shows a tip saying the pack was already bought this week.
                if (info.canBuy == 1)
                {
                    btn_buy.gameObject.SetActive(true);
                    btn_gray.gameObject.SetActive(false);
                }
                else
                {
                    btn_buy.gameObject.SetActive(false);
                    btn_gray.gameObject.SetActive(true);
                }

                btn_buy.onClick.RemoveAllListeners();
                // The lambda captures this iteration's info, so each button buys its own product.
                // The id and price are saved first so that a later GooglePayResult can be reported
                // against them.
                btn_buy.onClick.AddListener(()=>
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    _curProductId = info.id;
                    _curProductPrice = info.price;

                    StoreMgr.Instance.BuyProduct(info.buy_type, info.id,info.price,info.content[0].displayName,"1","", SKProductType.XYNormal);
                    GAHelper.Instance.GAGiftChargeClick("operate_activity", info.id, info.price);

                });
                GAHelper.Instance.GAGiftShow("operate_activity", info.id, info.price);
                btn_gray.onClick.RemoveAllListeners();
                btn_gray.onClick.AddListener(()=>
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    GameCommon.ShowTips("本周已购买");
                });
            }
        }

        private void track(string name)
        {
            // Maps the shown item's GameObject name to an analytics event; names other than item0
            // to item3 send nothing.
            switch (name)
            {
                case "item0":
                    GAManager.Instance.track("OneGiftShowJipaoqi");
                    return;
                case "item1":
                    GAManager.Instance.track("OneGiftShowKandipai");
                    return;
                case "item2":
                    GAManager.Instance.track("OneGiftShowChaojijiabei");
                    return;
                case "item3":
                    GAManager.Instance.track("OneGiftShowDiamond");
                    return;
                default:
                    return;
            }
        }

    }
}
