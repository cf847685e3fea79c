/*
 * Drives an avatar-picking window that lists custom uploaded pictures, owned head items and
 * purchasable head products as cells in one scroll list, shows details for the selected cell, and
 * lets the player wear an item, switch to a custom picture, buy a product or open the upload
 * window. initView looks up widgets by path, wires the close button, registers event handlers and
 * builds the list through InitScrollView. InitScrollView rebuilds the cells from DecorationMgr and
 * PersonalInfoMgr data, then broadcasts EVENT_StoreIndexChange with the worn cell's index, which
 * RefreshSelect handles to fill the detail panel. RefreshSelect stores that index in headIndex,
 * and the wear, exchange and buy handlers turn it back into list positions. The layout depends on
 * customAvatarInfo.switchOn: when it is 1, cell 0 is the upload slot, followed by custom pictures,
 * items and products; otherwise only items and then products appear.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Window view whose widgets are resolved once in initView; all the private references below
    /// stay null until that runs.
    /// </summary>
    public class PersonalInfoSelectHead : UIAniBaseView
    {
        private Button btn_x;
        private Button btn_buy;
        private Button btn_change;

        private Text text_diemond;
        private Text text_name;
        private Text text_des;

        private URLRawImage head_Img;
        private GameObject kuang_Img;
        private URLRawImage guaJian_Img;

        /// <summary>
        /// Template node (PanelProduct) that InitScrollView clones into listContent whenever the
        /// list needs more cells than it already has.
        /// </summary>
        private Transform cellTras;
        private Transform listContent;

        /// <summary>
        /// Head data fetched from DecorationMgr on each InitScrollView; its products list is
        /// replaced there with a filtered list, so the item and product counts used for index math
        /// come from the last rebuild.
        /// </summary>
        private DecorationList headDecorationList;

        /// <summary>
        /// Cell index last passed to RefreshSelect; sendWore, CustomAvatarExchange and sendBuy
        /// convert it back to a URL, item or product position using the same layout InitScrollView
        /// built.
        /// </summary>
        private int headIndex = 0;

        /// <summary>
        /// Set when a wear or buy request is sent and cleared at the start of every InitScrollView,
        /// so repeat clicks return early until the list is rebuilt.
        /// </summary>
        private bool isClicking;

        private Transform panelDes;
        private Transform panelCustomAvatar;
        private Button btn_Go;
        private Button btn_CustomChange;
        private URLRawImage head_Img_Custom;
        private GameObject kuang_Img_Custom;
        private URLRawImage guaJian_Img_Custom;
        private Image defaultPic_Custom;
        private Text checkIning;
        private Text title_Custom;
        private URLRawImage pic_Custom;

        public override void initView()
        {
            // Each lookup depends on the prefab hierarchy matching these paths; if a node is
            // renamed, Find returns null and the GetComponent call on it throws.
            btn_x = transform.Find("ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close").GetComponent<Button>();
            btn_buy = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes/ButtonObtain").GetComponent<Button>();
            text_diemond = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes/ButtonObtain/count").GetComponent<Text>();
            btn_change = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes/ButtonChange").GetComponent<Button>();
            text_name = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes/nameText").GetComponent<Text>();
            head_Img = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            kuang_Img = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes/userAvatar/reward_kuang").gameObject;
            guaJian_Img = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes/userAvatar/guajian").GetComponent<URLRawImage>();
            text_des = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes/desText").GetComponent<Text>();

            panelDes = transform.Find("ContentRoot/pre_UIStoreItem/PanelDes");
            panelCustomAvatar = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar");
            btn_Go = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/btnGo").GetComponent<Button>();
            btn_CustomChange = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/btnChange").GetComponent<Button>();
            head_Img_Custom = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            pic_Custom = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/userAvatar/reward_kuang/pic").GetComponent<URLRawImage>();
            kuang_Img_Custom = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/userAvatar/reward_kuang").gameObject;
            guaJian_Img_Custom = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/userAvatar/guajian").GetComponent<URLRawImage>();
            defaultPic_Custom = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/defaultPic").GetComponent<Image>();
            checkIning = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/checkIning").GetComponent<Text>();
            title_Custom = transform.Find("ContentRoot/pre_UIStoreItem/PanelCustomAvatar/title").GetComponent<Text>();

            cellTras = transform.Find("ContentRoot/pre_UIStoreItem/PanelProduct");
            listContent = transform.Find("ContentRoot/pre_UIStoreItem/node_scrollviewProduct/Viewport/node_content");


            // Listeners are removed first so that running initView again does not stack a second
            // close handler.
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<PersonalInfoSelectHead>();
            });

            // Registration here is undone in OnDisable; InitScrollView has to run after the
            // lookups above because it reads listContent, cellTras and the buttons.
            RegisterEvent();

            InitScrollView();
        }
        public void RegisterEvent()
        {
            EventCenter.Instance.Register(GameEvent.EVENT_StoreIndexChange, RefreshSelect);
            EventCenter.Instance.Register(GameEvent.EVENT_UpdateDecorationData, InitScrollView);
            EventCenter.Instance.Register(GameEvent.Event_OnRefresh_Decoration_ScrollView, InitScrollView);
            EventCenter.Instance.Register(GameEvent.Event_OnRefresh_Decoration_ScrollView2, InitScrollView);
            EventCenter.Instance.Register(GameEvent.Event_OnRefresh_Decoration_ScrollView3, InitScrollView);
            EventCenter.Instance.Register(GameEvent.Event_OnCloseJuheConfirm, UpdateUserDataInfo);
        }
        public void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(GameEvent.EVENT_StoreIndexChange, RefreshSelect);
            EventCenter.Instance.Unregister(GameEvent.EVENT_UpdateDecorationData, InitScrollView);
            EventCenter.Instance.Unregister(GameEvent.Event_OnRefresh_Decoration_ScrollView, InitScrollView);
            EventCenter.Instance.Unregister(GameEvent.Event_OnRefresh_Decoration_ScrollView2, InitScrollView);
            EventCenter.Instance.Unregister(GameEvent.Event_OnRefresh_Decoration_ScrollView3, InitScrollView);
            EventCenter.Instance.Unregister(GameEvent.Event_OnCloseJuheConfirm, UpdateUserDataInfo);
        }
        /// <summary>
        /// Fills the detail area for the cell at _index. With switchOn 1 the index is split into
        /// ranges: 0 is the upload slot, 1..N are the N custom pictures, then owned items, then
        /// products. Otherwise items start at 0 and products follow them.
        /// </summary>
        private void RefreshSelect(int _index)
        {
            headIndex = _index;
            int switchOn = PersonalInfoMgr.Instance.customAvatarInfo.switchOn;
            int wearIndex = PersonalInfoMgr.Instance.customAvatarInfo.wearIndex;
            // 多平台的情开关情况
            if (switchOn == 1)
            {
                int customHeadLength = PersonalInfoMgr.Instance.customAvatarInfo.avatarUrlList.Length;
                int verifyState = PersonalInfoMgr.Instance.customAvatarInfo.verifyState;
                // For example, with 2 custom pictures and 3 items: 0 is the upload slot, 1-2 are
                // pictures, 3-5 are items, and 6 and above are products.
                if (_index == 0)
                {
                    panelCustomAvatar.gameObject.SetActive(true);
                    panelDes.gameObject.SetActive(false);
                    defaultPic_Custom.gameObject.SetActive(true);
                    head_Img_Custom.gameObject.SetActive(false);
                    title_Custom.gameObject.SetActive(true);
                    // Only verifyState 0 and 1 change the buttons: 0 offers the upload button and
                    // 1 shows the under-review text. Any other value leaves the buttons as the
                    // previous selection set them.
                    if (verifyState == 0)
                    {
                        btn_Go.gameObject.SetActive(true);
                        btn_CustomChange.gameObject.SetActive(false);
                        checkIning.gameObject.SetActive(false);
                    }
                    else if (verifyState == 1)
                    {
                        btn_Go.gameObject.SetActive(false);
                        btn_CustomChange.gameObject.SetActive(false);
                        checkIning.gameObject.SetActive(true);
                    }
                }
                else if (_index > 0 && _index <= customHeadLength)
                {
                    // Shifts to a 0-based position in avatarUrlList, so cell 1 shows the first
                    // URL; wearIndex is compared against this shifted value.
                    _index -= 1;
                    panelCustomAvatar.gameObject.SetActive(true);
                    panelDes.gameObject.SetActive(false);
                    defaultPic_Custom.gameObject.SetActive(false);
                    head_Img_Custom.gameObject.SetActive(true);
                    btn_Go.gameObject.SetActive(false);
                    checkIning.gameObject.SetActive(false);
                    btn_CustomChange.gameObject.SetActive(true);
                    title_Custom.gameObject.SetActive(false);
                    head_Img_Custom.ImgUrl = PersonalInfoMgr.Instance.customAvatarInfo.avatarUrlList[_index];
                    // Hides the change button when this picture is the one already worn.
                    if ((wearIndex != -1) && (wearIndex == _index))
                    {
                        btn_CustomChange.gameObject.SetActive(false);
                    }
                }
                else if (_index > customHeadLength && _index <= customHeadLength + headDecorationList.items.Count)
                {
                    panelCustomAvatar.gameObject.SetActive(false);
                    panelDes.gameObject.SetActive(true);
                    // With 2 custom pictures, cell 4 maps to items[4 - 1 - 2] = items[1].
                    _index = _index - 1 - customHeadLength;
                    DecorationItem headData = headDecorationList.items[_index];
                    text_des.text = headData.desc;
                    text_name.text = headData.displayName;
                    string _urlKey = string.Format("item:{0}", headData.kindId);
                    GameCommon.SetHeadAvatar(head_Img, headData.pic, _urlKey);
                    // While no custom picture is worn, the button follows the item's isWore flag.
                    // Once a custom picture is worn, every item can be switched to, even the one
                    // flagged as worn.
                    if (wearIndex == -1)
                    {
                        btn_change.gameObject.SetActive(headData.isWore == 1 ? false : true);
                    }
                    else
                    {
                        btn_change.gameObject.SetActive(true);
                    }
                    btn_buy.gameObject.SetActive(false);
                }
                else if (_index > customHeadLength + headDecorationList.items.Count)
                {
                    panelCustomAvatar.gameObject.SetActive(false);
                    panelDes.gameObject.SetActive(true);
                    // With 2 pictures and 3 items, cell 7 maps to products[7 - 1 - 2 - 3] =
                    // products[1].
                    _index = _index - 1 - customHeadLength - headDecorationList.items.Count;
                    DecorationProduct productData = headDecorationList.products[_index];
                    text_des.text = productData.desc;
                    text_name.text = productData.displayName;
                    string _urlKey = string.Format("item:{0}", productData.kindId);
                    GameCommon.SetHeadAvatar(head_Img, productData.pic, _urlKey);
                    btn_change.gameObject.SetActive(false);
                    // The buy button and its cost count are set only for products whose buyType is
                    // exchange.
                    if (productData.buyType == "exchange")
                    {
                        btn_buy.gameObject.SetActive(true);
                        text_diemond.text = productData.cost.count.ToString();
                    }
                }
            }
            // 之前的开关情况
            else
            {
                headIndex = _index;
                panelCustomAvatar.gameObject.SetActive(false);
                panelDes.gameObject.SetActive(true);
                // Without the switch, cells are items then products: with 3 items, cell 4 is
                // products[4 - 3] = products[1].
                if (_index < headDecorationList.items.Count)
                {
                    DecorationItem headData = headDecorationList.items[_index];
                    text_des.text = headData.desc;
                    text_name.text = headData.displayName;
                    string _urlKey = string.Format("item:{0}", headData.kindId);
                    GameCommon.SetHeadAvatar(head_Img, headData.pic, _urlKey);
                    btn_change.gameObject.SetActive(headData.isWore == 1 ? false : true);
                    btn_buy.gameObject.SetActive(false);
                }
                else
                {
                    DecorationProduct productData = headDecorationList.products[_index - headDecorationList.items.Count];
                    text_des.text = productData.desc;
                    text_name.text = productData.displayName;
                    string _urlKey = string.Format("item:{0}", productData.kindId);
                    GameCommon.SetHeadAvatar(head_Img, productData.pic, _urlKey);
                    btn_change.gameObject.SetActive(false);
                    if (productData.buyType == "exchange")
                    {
                        btn_buy.gameObject.SetActive(true);
                        text_diemond.text = productData.cost.count.ToString();
                    }
                }
            }

        }
        /// <summary>
        /// Wears the owned item behind headIndex by setting ClickIngameItem to the item id and then
        /// asking DecorationMgr to wear it. Afterwards wearIndex is reset to -1 so no custom
        /// picture counts as worn, and the list is rebuilt.
        /// </summary>
        public void sendWore()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (isClicking)
            {
                return;
            }
            if(PersonalInfoMgr.Instance.customAvatarInfo.switchOn  == 1)
            {
                int customHeadLength = PersonalInfoMgr.Instance.customAvatarInfo.avatarUrlList.Length;
                // headIndex - N - 1 skips the upload slot and the N custom cells; with 2 pictures,
                // cell 3 is items[0].
                if(headDecorationList.items[headIndex - customHeadLength - 1] != null)
                {
                    DecorationItem itemDate = headDecorationList.items[headIndex - customHeadLength - 1];
                    isClicking = true;
                    DecorationMgr.Instance.ClickIngameItem = itemDate.id;
                    DecorationMgr.Instance.SetDecorationWearByItemID(itemDate.id);
                }
            }
            else
            {
                // In this branch the request is sent only for an item not already worn; the
                // wearIndex reset and the rebuild below still run.
                if (headDecorationList.items[headIndex] != null)
                {
                    DecorationItem itemDate = headDecorationList.items[headIndex];
                    if (itemDate.isWore == 0)
                    {
                        isClicking = true;
                        DecorationMgr.Instance.ClickIngameItem = itemDate.id;
                        DecorationMgr.Instance.SetDecorationWearByItemID(itemDate.id);
                    }
                }
            }
            PersonalInfoMgr.Instance.customAvatarInfo.wearIndex = -1;
            // InitScrollView clears isClicking and re-broadcasts the selected index computed by
            // GetSelectHeadIndex.
            InitScrollView();
        }
        /// <summary>
        /// Switches to the custom picture at position headIndex - 1 in avatarUrlList. The request
        /// is sent and wearIndex is set locally at once, so the rebuild that follows already
        /// selects that picture's cell through GetSelectHeadIndex.
        /// </summary>
        public void CustomAvatarExchange()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (isClicking)
            {
                return;
            }
            PersonalInfoMgr.Instance.SendReqUseCustomAvatar(headIndex - 1);
            PersonalInfoMgr.Instance.customAvatarInfo.wearIndex = headIndex - 1;
            InitScrollView();
        }
        /// <summary>
        /// Buys the product behind headIndex after checking its cost against UserData.glory; if the
        /// player has too little, a tip shows and nothing is sent. isClicking stays set until
        /// InitScrollView runs again, for example from one of the refresh events registered in
        /// RegisterEvent.
        /// </summary>
        public void sendBuy()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (isClicking)
            {
                return;
            }
            if (PersonalInfoMgr.Instance.customAvatarInfo.switchOn == 1)
            {
                int customHeadLength = PersonalInfoMgr.Instance.customAvatarInfo.avatarUrlList.Length;
                // The index skips the upload slot, the N custom cells and the owned items; with 2
                // pictures and 3 items, cell 6 is products[0].
                if(headDecorationList.products[headIndex - headDecorationList.items.Count - customHeadLength - 1] != null)
                {
                    var product = headDecorationList.products[headIndex - headDecorationList.items.Count - customHeadLength - 1];
                    int needDiamond = product.cost.count;
                    if (needDiamond > UserData.Instance.glory)
                    {
                        GameCommon.ShowTips(string.Format("星豆不足 {0} 个", needDiamond));
                        return;
                    }
                    isClicking = true;
                    MonoSingleton<GAHelper>.Instance.TrackExchangeSuccess("zbheadbuy", product.productId);
                    DecorationMgr.Instance.BuyDecorationItem(product.productId, product.cost.count, product.cost.itemId);
                }
            }
            else
            {
                // Without the switch, only the owned items come before products: with 3 items,
                // cell 3 is products[0].
                if (headDecorationList.products[headIndex - headDecorationList.items.Count] != null)
                {
                    var product = headDecorationList.products[headIndex - headDecorationList.items.Count];
                    int needDiamond = product.cost.count;
                    if (needDiamond > UserData.Instance.glory)
                    {
                        GameCommon.ShowTips(string.Format("星豆不足 {0} 个", needDiamond));
                        return;
                    }
                    isClicking = true;
                    MonoSingleton<GAHelper>.Instance.TrackExchangeSuccess("zbheadbuy", product.productId);
                    DecorationMgr.Instance.BuyDecorationItem(product.productId, product.cost.count, product.cost.itemId);
                }
            }
        }
        /// <summary>
        /// Handles Event_OnCloseJuheConfirm by sending EVENT_UpdateDecorationData, which this view
        /// also listens to, so the list is rebuilt through InitScrollView.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            EventCenter.Instance.SendEvent(GameEvent.EVENT_UpdateDecorationData);
        }
        /// <summary>
        /// Rebuilds the list in place. Existing children of listContent are reused by position, and
        /// cellTras is cloned only when the list is longer than before, so cell order must match
        /// the index ranges that RefreshSelect and the send handlers decode. It then hides leftover
        /// cells, broadcasts the worn cell's index, rebinds the action buttons and redraws the
        /// frame and pendant.
        /// </summary>
        private void InitScrollView()
        {
            isClicking = false;
            headDecorationList = DecorationMgr.Instance.decorationList[(int)DecorationType.UserHead];
            // Drops every product whose kindId matches an owned item, so a head already owned is
            // not offered again; owned kinds {5, 7} and products of kinds {5, 9} leave only the
            // kind-9 product.
            headDecorationList.products = headDecorationList.products.Where(p2 => !headDecorationList.items.Any(p1 => p1.kindId == p2.kindId)).ToList();

            int switchOn = PersonalInfoMgr.Instance.customAvatarInfo.switchOn;
            // 多平台的情开关情况
            if (switchOn == 1)
            {
                HeadItem noUri;
                // Cell 0 is the upload slot; it is created only when the list is empty, and
                // otherwise the existing first child is reused.
                if (listContent.childCount == 0)
                {
                    GameObject firstCell = Instantiate(cellTras, listContent).gameObject;
                    noUri = firstCell.TryAddComponent<HeadItem>();
                    firstCell.name = "cell0";
                }
                else
                {
                    noUri = listContent.GetChild(0).gameObject.TryAddComponent<HeadItem>();
                }
                noUri.gameObject.SetActive(true);
                // A null URL list with index 0 sets this cell up as the upload slot.
                noUri.SetCustomAvatar(null, 0);

                int customHeadLength = PersonalInfoMgr.Instance.customAvatarInfo.avatarUrlList.Length;
                // Custom pictures take cells 1..N, each given the whole URL list and its cell
                // index.
                for(int i = 1; i <= customHeadLength; i++)
                {
                    HeadItem customItem = i < listContent.childCount
                         ? listContent.GetChild(i).gameObject.TryAddComponent<HeadItem>()
                         : Instantiate(cellTras, listContent).gameObject.TryAddComponent<HeadItem>();
                    customItem.gameObject.SetActive(true);
                    customItem.SetCustomAvatar(PersonalInfoMgr.Instance.customAvatarInfo.avatarUrlList, i);
                }
                if (headDecorationList.items != null)
                {
                    for (int i = 1; i <= headDecorationList.items.Count; i++)
                    {
                        DecorationItem item = headDecorationList.items[i - 1];
                        // Items follow the custom pictures at cells N+1..N+Count, matching the
                        // ranges decoded in RefreshSelect.
                        HeadItem cell = customHeadLength + i < listContent.childCount
                            ? listContent.GetChild(customHeadLength + i).gameObject.TryAddComponent<HeadItem>()
                            : Instantiate(cellTras, listContent).gameObject.TryAddComponent<HeadItem>();
                        cell.gameObject.SetActive(true);
                        cell.SetDate(item, customHeadLength + i);
                    }
                }

                if (headDecorationList.products != null)
                {
                    for (int i = 1; i <= headDecorationList.products.Count; i++)
                    {
                        DecorationProduct item = headDecorationList.products[i - 1];
                        // Products start right after the last item cell.
                        HeadItem cellProduct = customHeadLength + headDecorationList.items.Count + i < listContent.childCount
                            ? listContent.GetChild(customHeadLength + headDecorationList.items.Count + i).gameObject.TryAddComponent<HeadItem>()
                            : Instantiate(cellTras, listContent).gameObject.TryAddComponent<HeadItem>();
                        cellProduct.gameObject.SetActive(true);
                        cellProduct.SetDateProduct(item, (customHeadLength + headDecorationList.items.Count) + i);
                    }
                }
            }
            // 之前的开关情况
            else
            {
                if (headDecorationList.items != null)
                {
                    // Without the switch there is no upload slot and there are no custom pictures:
                    // items take cells 0..Count-1 and products continue from Count.
                    for (int i = 0; i < headDecorationList.items.Count; i++)
                    {
                        DecorationItem item = headDecorationList.items[i];
                        HeadItem cell = i < listContent.childCount
                            ? listContent.GetChild(i).gameObject.TryAddComponent<HeadItem>()
                            : Instantiate(cellTras, listContent).gameObject.TryAddComponent<HeadItem>();
                        cell.gameObject.SetActive(true);
                        cell.SetDate(item, i);
                    }
                }
                if (headDecorationList.products != null)
                {
                    for (int i = 0; i < headDecorationList.products.Count; i++)
                    {
                        DecorationProduct item = headDecorationList.products[i];
                        HeadItem cell = (headDecorationList.items.Count + i) < listContent.childCount
                            ? listContent.GetChild(headDecorationList.items.Count + i).gameObject.TryAddComponent<HeadItem>()
                            : Instantiate(cellTras, listContent).gameObject.TryAddComponent<HeadItem>();
                        cell.gameObject.SetActive(true);
                        cell.SetDateProduct(item, headDecorationList.items.Count + i);
                    }
                }
            }

            // Counts the cells in use so that extra children left from a longer earlier list are
            // hidden rather than destroyed. With the switch on, 2 pictures, 3 items and 4 products
            // give 1 + 2 + 3 + 4 = 10, so children 10 and up are deactivated.
            int usedCount = (headDecorationList.items != null ? headDecorationList.items.Count : 0) + (headDecorationList.products != null ? headDecorationList.products.Count : 0);
            if (switchOn == 1)
            {
                usedCount += 1 + PersonalInfoMgr.Instance.customAvatarInfo.avatarUrlList.Length;
            }
            for (int i = usedCount; i < listContent.childCount; i++)
            {
                listContent.GetChild(i).gameObject.SetActive(false);
            }
            // RefreshSelect is registered for this event, so after each rebuild the detail panel
            // is refilled for the cell that GetSelectHeadIndex reports as worn.
            EventCenter.Instance.SendEvent(GameEvent.EVENT_StoreIndexChange, GetSelectHeadIndex());
            // Listeners are cleared before adding because InitScrollView runs on every refresh
            // event; otherwise each rebuild would add another handler and one click would send
            // several requests.
            btn_change.onClick.RemoveAllListeners();
            btn_change.onClick.AddListener(sendWore);
            btn_CustomChange.onClick.RemoveAllListeners();
            btn_CustomChange.onClick.AddListener(CustomAvatarExchange);
            btn_buy.onClick.RemoveAllListeners();
            btn_buy.onClick.AddListener(sendBuy);
            btn_Go.onClick.RemoveAllListeners();
            btn_Go.onClick.AddListener(UpLoad);
            DecorationRewardData headKuangData;
            // The player's frame data comes back through the out parameter and is drawn into
            // kuang_Img, and also into the custom preview frame when the switch is on.
            DecorationMgr.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out headKuangData);
            SetSelfGuajianShow(guaJian_Img);
            // After SetSelfGuajianShow has set the pendant canvas order, this adds a further 100
            // on top of the value already on that canvas.
            var canvas = guaJian_Img.GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.sortingOrder += 100;
            }
            LoadItemPicFromLocalOrWebForLobby(kuang_Img, headKuangData);
            if (switchOn == 1)
            {
                LoadItemPicFromLocalOrWebForLobby(kuang_Img_Custom, headKuangData);
                SetSelfGuajianShow(guaJian_Img_Custom);
                var canvasCustom = guaJian_Img_Custom.GetComponent<Canvas>();
                if (canvasCustom != null)
                {
                    // The custom preview's pendant canvas is pinned to a fixed order of 3200
                    // instead of one derived from the layer canvas.
                    canvasCustom.overrideSorting = true;
                    canvasCustom.sortingOrder = 3200;
                }
            }
        }
        private void UpLoad()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<PersonalInfoUpload>();
        }
        /// <summary>
        /// Destroys every cell under listContent, walking from the last child back to the first.
        /// </summary>
        private void clearnScrollView()
        {
            for (int i = listContent.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(listContent.GetChild(i).gameObject);
            }
        }
        /// <summary>
        /// Draws a frame decoration into the pic child of rewardGO, trying sources in order: an
        /// effect prefab path from the item config, then a configured image path, then a local
        /// picture path from PlayerConfigDataMgr, and finally the picture URL in rewardData. Any
        /// earlier effect under pic is cleared first so that a frame change does not leave the old
        /// one showing.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForLobby(GameObject rewardGO, DecorationRewardData rewardData)
        {
            GameObject PicGO = rewardGO.transform.Find("pic").gameObject;
            Transform PicParent = PicGO.transform;

            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(PicParent);
            // Config rows are keyed as item:<kindId>, the same form as the avatar URL keys built
            // in RefreshSelect.
            string _kindId = "item:" + rewardData.kindId;
            // 特效图片
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string url, _kindId, "prefabPath"))
            {
                // The effect is sorted 100 above the canvas of the enclosing UICanvasLayer.
                int _sortingOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder + 100;
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(_sortingOrder, PicParent, System.Convert.ToInt32(rewardData.kindId), url);
                // The URL image is cleared so that only the effect is shown.
                PicGO.GetComponent<URLRawImage>().ClearImgUrl();
            }
            else
            {
                PicGO.GetComponent<URLRawImage>().ClearImgUrl();
                // 本地图片
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out url, _kindId, "imagePath"))
                {
                    GameCommon.LoadRawImage(PicGO.GetComponent<RawImage>(), url);
                }
                else
                {
                    string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId);
                    // An empty path means no local picture, so the web URL is used and displayed
                    // at native size.
                    if (localPicPath != "")
                    {
                        GameCommon.LoadRawImage(PicGO.GetComponent<RawImage>(), localPicPath);
                    }
                    else
                    {
                        // 网络图片
                        PicGO.GetComponent<URLRawImage>().ClearImgUrl();
                        PicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                        PicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                    }
                }
            }
        }
        /// <summary>
        /// Shows the player's worn pendant on GuajianImg, or hides the image when
        /// isWoreDecorationTabDic has no tab6 entry. A missing pendant record keeps the image
        /// active but fully transparent. Otherwise the image gets its own override canvas, and the
        /// picture comes from an effect prefab, a configured image path or the web URL, in that
        /// order.
        /// </summary>
        public void SetSelfGuajianShow(URLRawImage GuajianImg)
        {
            if (DecorationMgr.Instance.isWoreDecorationTabDic.ContainsKey("tab6"))
            {
                GuajianImg.gameObject.SetActive(true);
                DecorationRewardData rewardData;
                DecorationMgr.Instance.SetSelfDecorationShow((int)DecorationType.Pendant, out rewardData);
                if (rewardData == null)
                {
                    GuajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                }
                else
                {
                    Transform parent = GuajianImg.transform;
                    MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parent);
                    // The base order is the enclosing UICanvasLayer canvas plus 100. The effect
                    // uses this value and the pendant canvas sits 4 above it, so a layer at 10
                    // gives 110 for the effect and 114 for the canvas.
                    int _sortingOrder = GuajianImg.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder + 100;
                    Canvas canvas = parent.gameObject.TryAddComponent<Canvas>();
                    parent.gameObject.SetActiveEx(true);
                    canvas.pixelPerfect = false;
                    canvas.overrideSorting = true;
                    canvas.sortingOrder = _sortingOrder + 4;

                    string _kindId = "item:" + rewardData.kindId;
                    // 特效图片
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string url, _kindId, "prefabPath"))
                    {

                        // With an effect, the raw image is disabled and made transparent so only
                        // the effect is visible.
                        GuajianImg.enabled = false;
                        GuajianImg.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                        MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(_sortingOrder, parent, System.Convert.ToInt32(rewardData.kindId), url);
                    }
                    else
                    {
                        // 本地图片
                        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out url, _kindId, "imagePath"))
                        {
                            GameCommon.LoadRawImage(GuajianImg.GetComponent<RawImage>(), url, ImageSizeType.NativeSize);
                        }
                        else
                        {
                            // 网络图片
                            GuajianImg.enabled = true;
                            // Re-enables the image and resets its color to white, undoing the
                            // hidden state that the effect and no-pendant branches set on this
                            // same image.
                            GuajianImg.ImgUrl = rewardData != null ? rewardData.picUrl : null;
                            GuajianImg.imgSizeType = ImageSizeType.NativeSize;
                            GuajianImg.GetComponent<Graphic>().color = Color.white;
                        }
                    }
                }
            }
            else
            {
                GuajianImg.gameObject.SetActive(false);
            }
        }
        void Start()
        {
        }
        protected override void OnEnable()
        {
            base.OnEnable();

        }
        /// <summary>
        /// Removes the handlers added through RegisterEvent in initView, pairing each Register with
        /// its Unregister.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEvent();
        }
        /// <summary>
        /// Returns a cell index in the current layout. A worn custom picture wins over a worn
        /// item. For example, with switchOn 1, 2 custom pictures and items[1] worn, it returns 4.
        /// Returning 0 means nothing is found worn, which with switchOn 1 selects the upload cell.
        /// </summary>
        public int GetSelectHeadIndex()
        {
            int customHeadLength = PersonalInfoMgr.Instance.customAvatarInfo.avatarUrlList.Length;
            // 自定义头像
            for (int j = 0; j < customHeadLength; j++)
            {
                if (PersonalInfoMgr.Instance.customAvatarInfo.wearIndex == j)
                {
                    return j + 1;
                }
            }
            // Only owned items are searched, so a product cell is never returned.
            var headItems = DecorationMgr.Instance.decorationList[(int)DecorationType.UserHead].items;
            // 默认头像库的头像
            for (int i = 0; i < headItems.Count; i++)
            {
                if (headItems[i].isWore == 1)
                {
                    return PersonalInfoMgr.Instance.customAvatarInfo.switchOn == 1 ? i + 1 + customHeadLength : i;
                }
            }
            return 0;
        }
    }
}
