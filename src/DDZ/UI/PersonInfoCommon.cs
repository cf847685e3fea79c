/*
 * Runs a personal info panel that shows a player's avatar, frame and pendant decorations, name,
 * ID, coins, rank, VIP badge and gender. It has two modes: a lobby mode built from the local
 * UserData, and a table mode built from the seat of the player being inspected. Awake binds the
 * widgets from UIRuntimeComponents in a fixed order, fills each section through InitView, then
 * subscribes to server messages and EventCenter events and wires the buttons; OnDestroy undoes
 * both. Gender clicks only change UserData and set a flag, and OnDisable sends the final value to
 * the server once. The kind ids of the last shown frame and pendant are cached, so a refresh skips
 * reloading a decoration that has not changed.
 */
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine.UI;
using UnityEngine.Rendering;
using DDZ.Table;
using EvmeTia;

namespace DDZ.UI
{
    public class PersonInfoCommon : UIBaseView
    {
        /// <summary>
        /// Widget references, filled by InitUi in exactly this sequence; each `as` cast gives null
        /// if the serialized object at that position has another type.
        /// </summary>
        public URLRawImage m_guajian_URLRawImage;
        public  Image m_icon_Image;
        public  GameObject m_redPoint_GameObject;
        public  Text m_userName_Text;
        public  GameObject m_change_name_GameObject;
        public  GameObject m_coin_GameObject;
        public  Text m_coin_num_Text;
        public  GameObject m_gender_GameObject;
        public  Toggle m_toggle_man_Toggle;
        public  Toggle m_toggle_woman_Toggle;
        public  Text m_duanweiName_Text;
        public  URLRawImage m_flagIcon_URLRawImage;
        public  GameObject m_idInfo_GameObject;
        public  Text m_id_Text;
        public  GameObject m_reward_kuang_GameObject;
        public  URLRawImage m_pic_URLRawImage;
        public  GameObject m_vip_GameObject;
        public  URLRawImage m_userAvatar_URLRawImage;
        public  GameObject m_dangqianduanwei_GameObject;
        public  ContentSizeFitter m_userInfo_ContentSizeFitter;
        public  GameObject m_selectBtn_GameObject;
        public  ContentSizeFitter m_userName_ContentSizeFitter;
        public  GameObject m_man_GameObject;
        public  GameObject m_woman_GameObject;
        public  RectTransform m_userInfo_RectTransform;

        /// <summary>
        /// Set only by the gender buttons, and read and cleared in OnDisable, so at most one sex
        /// change request goes out each time the panel is disabled.
        /// </summary>
        private bool sexChange;//是否在自己头像页发生了性别转变
        /// <summary>
        /// Compared with the worn pendant's kindId in SetDecorationInTable_HeadPendant, where the
        /// pendant is rebuilt only when they differ; because it starts at 0, a first pendant whose
        /// kindId is 0 is not rebuilt.
        /// </summary>
        public int lastPandantKindId;//上次更改的时候，头像挂件的Id
        /// <summary>
        /// Starts as null, so the first LoadItemPicFromLocalOrWebForPersonalInfo call loads the
        /// frame unless the reward's kindId is itself null.
        /// </summary>
        public string lastFrameKindId;//上次更改的时候，头像框的Id

        /// <summary>
        /// Override of the base view's init hook: base setup runs first, then the same field
        /// binding that Awake also performs.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset followed by repeated CurrentObject calls hands out the serialized objects one
            // after another, so the order of the assignments below must match the component's
            // list; inserting or moving one line shifts every later binding.
            UIRuntimeComponents compnets = this.gameObject.GetComponent<UIRuntimeComponents>();
            compnets.Reset();
            m_guajian_URLRawImage = compnets.CurrentObject() as URLRawImage;
            m_icon_Image = compnets.CurrentObject() as Image;
            m_redPoint_GameObject = compnets.CurrentObject() as GameObject;
            m_userName_Text = compnets.CurrentObject() as Text;
            m_change_name_GameObject = compnets.CurrentObject() as GameObject;
            m_coin_GameObject = compnets.CurrentObject() as GameObject;
            m_coin_num_Text = compnets.CurrentObject() as Text;
            m_gender_GameObject = compnets.CurrentObject() as GameObject;
            m_toggle_man_Toggle = compnets.CurrentObject() as Toggle;
            m_toggle_woman_Toggle = compnets.CurrentObject() as Toggle;
            m_duanweiName_Text = compnets.CurrentObject() as Text;
            m_flagIcon_URLRawImage = compnets.CurrentObject() as URLRawImage;
            m_idInfo_GameObject = compnets.CurrentObject() as GameObject;
            m_id_Text = compnets.CurrentObject() as Text;
            m_reward_kuang_GameObject = compnets.CurrentObject() as GameObject;
            m_pic_URLRawImage = compnets.CurrentObject() as URLRawImage;
            m_vip_GameObject = compnets.CurrentObject() as GameObject;
            m_userAvatar_URLRawImage = compnets.CurrentObject() as URLRawImage;
            m_dangqianduanwei_GameObject = compnets.CurrentObject() as GameObject;
            m_userInfo_ContentSizeFitter = compnets.CurrentObject() as ContentSizeFitter;
            m_selectBtn_GameObject = compnets.CurrentObject() as GameObject;
            m_userName_ContentSizeFitter = compnets.CurrentObject() as ContentSizeFitter;
            m_man_GameObject = compnets.CurrentObject() as GameObject;
            m_woman_GameObject = compnets.CurrentObject() as GameObject;
            m_userInfo_RectTransform = compnets.CurrentObject() as RectTransform;
        }
        /// <summary>
        /// 按钮事件
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// These values are compared with MButton.eventID in OnButtonClick, so they must match
            /// the ids set on the buttons.
            /// </summary>
            selectBtn = 1,
            vip = 2,
            change_name = 3,
            btn_man = 4,
            btn_woman = 5,
            btn_copy = 6,
        }
        //按钮列表
        List<MButton> ButtonList = new List<MButton>();
        //按钮注册
        private void RegisterButton()
        {
            UIRuntimeComponents compnets = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList becomes the very list instance held by UIRuntimeComponents, so the
            // Contains check in AddButtonListener finds each button already present and only
            // rewires its listener.
            ButtonList = compnets.ButtonList;
            // Iterates from the end; AddButtonListener never adds here because each button is
            // already in the list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var item = ButtonList[i];
                this.AddButtonListener(item);
            }
        }
        //按钮取消
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the item from ButtonList inside
            // the loop; a forward loop would skip every other entry.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var item = ButtonList[i];
                this.RemoveButtonListener(item);
            }

            // ButtonList is the same instance as UIRuntimeComponents.ButtonList, so clearing it
            // empties that list too.
            ButtonList.Clear();
            ButtonList.TrimExcess();
            // After this, AddButtonListener would throw on ButtonList.Contains, so no button may
            // be registered after OnDestroy.
            ButtonList = null;
        }
        //按钮添加监听
        public void AddButtonListener(MButton mButton)
        {
            // Null buttons are ignored.
            if (mButton != null)
            {
                bool isFind = ButtonList.Contains(mButton);
                if (isFind == false)
                {
                    ButtonList.Add(mButton);
                }
                // Removing all listeners first means registering the same button again still
                // leaves exactly one OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        //按钮移除监听
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                //清理注册的UI事件
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        //按钮响应
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            // Clicks for which HasBeenClicked returns true are dropped before any action runs.
            if (mButton.HasBeenClicked())
                return;
            var clickIndex = mButton.eventID;
            switch (clickIndex)
            {
                case (int)MButtonEventID.btn_copy:
                    {
                        // Copies whatever the ID label shows; ShowID fills it with the local
                        // userId in the lobby and hides the row at the table.
                        GUIUtility.systemCopyBuffer = m_id_Text.text;
                        GameCommon.ShowTips("复制成功");
                    }
                    break;
                case (int)MButtonEventID.btn_man:
                    {
                        // Sex 0 is treated as male and 1 as female throughout this class; nothing
                        // happens when the value is already 0, so the flag stays unset and no
                        // event fires.
                        if (UserData.Instance.sex != 0)
                        {
                            sexChange = true;
                            UserData.Instance.sex = 0;
                            // The event reaches RefreshSexToggle here (and any other subscriber);
                            // the server learns of the change only later, in OnDisable.
                            EventCenter.Instance.SendEvent(EventType.PersonInfoCommon_RefreshSex);
                        }
                    }
                    break;
                case (int)MButtonEventID.btn_woman:
                    {
                        if (UserData.Instance.sex != 1)
                        {
                            sexChange = true;
                            UserData.Instance.sex = 1;
                            EventCenter.Instance.SendEvent(EventType.PersonInfoCommon_RefreshSex);
                        }
                    }
                    break;
                case (int)MButtonEventID.change_name:
                    {
                        // Only asks the server whether a rename is allowed; the reply comes back
                        // as the "check" action in HandleChangeNameMsg, which opens the rename
                        // window.
                        var package = QMessageTools.GetBaseSendPackage("changeName", "check");
                        QMsgService.Instance.SendMsg(package);
                    }
                    break;
                case (int)MButtonEventID.vip:
                    {
                        // The personal info window is closed before the analytics event is tracked
                        // and the privilege window opens.
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoView>();
                        MonoSingleton<GAManager>.Instance.track("VipPersonalEntrance");
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPrivilege>();
                    }
                    break;
                case (int)MButtonEventID.selectBtn:
                    {
                        // The chosen head comes back through the head-change events, which call
                        // UpdateUserHead.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<PersonalInfoSelectHead>();
                    }
                    break;
                default:
                    break;
            }
        }







        #region MV
        /// <summary>
        /// InitUi must run before InitView because every Update method reads the bound fields;
        /// InitView (capital I) is this class's fill routine, not the initView override.
        /// </summary>
        protected void Awake()
        {
            InitUi();

            InitView();
            RegisterEventHandler();
            RegisterButton();
        }

        #region  LayoutView
        public void RegisterEventHandler()
        {
            // Each registration here is mirrored in UnRegisterEventHandler with the same delegate,
            // so a new subscription needs a matching removal there; two separate head-change
            // events both lead to UpdateUserHead.
            QMsgService.Instance.RegisterMsg("changeName", HandleChangeNameMsg);
            EventCenter.Instance.Register(EventType.PersonInfoCommon_RefreshSex, RefreshSexToggle);
            EventCenter.Instance.Register(EventType.UPDATE_VIP_TIP, UpdateVipIcon);
            EventCenter.Instance.Register(EventType.PlayerInfoData_OnUserNickNameChange, UpdateUserName);
            EventCenter.Instance.Register(EventType.PlayerInfoData_OnUserHeadChange, UpdateUserHead);
            EventCenter.Instance.Register(EventType.TableEvent_OnUserHeadChange, UpdateUserHead);
            EventCenter.Instance.Register(EventType.OnDecorationChange, UpdateFramePendant);
        }

        public void UnRegisterEventHandler()
        {
            QMsgService.Instance.UnregisterMsg("changeName", HandleChangeNameMsg);
            EventCenter.Instance.Unregister(EventType.PersonInfoCommon_RefreshSex, RefreshSexToggle);
            EventCenter.Instance.Unregister(EventType.UPDATE_VIP_TIP, UpdateVipIcon);
            EventCenter.Instance.Unregister(EventType.PlayerInfoData_OnUserNickNameChange, UpdateUserName);
            EventCenter.Instance.Unregister(EventType.PlayerInfoData_OnUserHeadChange, UpdateUserHead);
            EventCenter.Instance.Unregister(EventType.TableEvent_OnUserHeadChange, UpdateUserHead);
            EventCenter.Instance.Unregister(EventType.OnDecorationChange, UpdateFramePendant);
        }

        protected void OnEnable()
        {
            SetView();
        }

        protected void OnDisable()
        {
            // Toggling gender several times while the panel is open sends only the final
            // UserData.sex value, once.
            if (sexChange)
            {
                // The package is typed with DizhuUserSexVo, so its params object is cast back to
                // set the sex field before sending.
                var package = QMessageTools.GetBaseSendPackage<DizhuUserSexVo>("dizhu", "userProfile_changeSex");
                (package.@params as DizhuUserSexVo).sex = UserData.Instance.sex;
                QMsgService.Instance.SendMsg(package);

                // Clearing the flag stops the same change from being sent again on the next
                // disable.
                sexChange = false;
            }
        }

        protected void OnDestroy()
        {
            // Events are removed before buttons; after this ButtonList is null.
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {
        }

        public void InitView()
        {
            // Each step checks IsInTableGame on its own, so the panel is built in either lobby or
            // table mode without shared state between steps.
            InitUserInfo();
            UpdateFramePendant();
            UpdateVipIcon();
            UpdateGender();
            UpdateDuanWei();
            UpdateCoin();
            UpdateChangeHeadBtn();
        }

        public void SetView()
        {
        }

        #region  EventHandler

        private void RefreshSexToggle()
        {
            // Both toggles are set from one value, so any sex other than 0 or 1 turns both off.
            m_toggle_man_Toggle.isOn = UserData.Instance.sex == 0;
            m_toggle_woman_Toggle.isOn = UserData.Instance.sex == 1;
        }

        private void HandleChangeNameMsg(TMsgBody netpackage)
        {
            // Only the "check" action is handled; other actions on the changeName message are
            // ignored.
            string actionName = netpackage.ActionName;
            switch (actionName)
            {
                case "check":
                    var checkPackage = (netpackage.registerObj as ChangeNameCheckPackage).result;
                    // A null result opens no window.
                    if (checkPackage != null)
                    {
                        QDebug.Log("open changeName window");

                        // The window is opened asynchronously; the check result's desc is passed
                        // to it in the callback once the view exists.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZChangeNameView>(view =>
                        {
                            if (view != null)
                            {
                                (view as DDZChangeNameView).SetShow(checkPackage.desc);
                            }
                        });
                    }
                    break;
            }
        }
        #endregion

        #endregion

        #region LayoutViewHandler

        private void UpdateVipIcon()
        {
            GameCommon.ColorDebug($"devlog say RedPointMgr.Instance.PrivilegeSwitch:{MonoSingleton<RedPointMgr>.Instance.PrivilegeSwitch}");
            // 是否显示特权
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // VIP图标显示
                GameObjectEx.SetActiveEx(m_vip_GameObject, false);
                // At the table the VIP badge is hidden and the user info block moves to x 241; in
                // the lobby the badge shows and the block sits at x 231. The y position is kept in
                // both cases.
                m_userInfo_RectTransform.anchoredPosition = new Vector2(241f, m_userInfo_RectTransform.anchoredPosition.y);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_vip_GameObject, true); 
                m_userInfo_RectTransform.anchoredPosition = new Vector2(231f, m_userInfo_RectTransform.anchoredPosition.y);
                // 红色角标
                GameObjectEx.SetActiveEx(m_redPoint_GameObject, MonoSingleton<RedPointMgr>.Instance.PrivilegeCount > 0);

                // The privilege level is put into the atlas path, e.g. level 3 loads
                // "UI/Atlas/privilege/vip_3.png".
                var level = MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync($"UI/Atlas/privilege/vip_{level}.png", typeof(Sprite), (obj) =>
                {
                    // The load is asynchronous and may finish after the panel is destroyed;
                    // Unity's null comparison on m_icon_Image covers a destroyed image, and the
                    // icon is only shown once a sprite has been set.
                    if (obj == null || m_icon_Image == null)
                    {
                        return;
                    }
                    m_icon_Image.sprite = obj as Sprite;
                    m_icon_Image.SetNativeSize();
                    GameObjectEx.SetActiveEx(m_icon_Image.gameObject, true);
                });
            }
        }

        private void UpdateFramePendant()
        {
            // Uses the seat-based decorations only when viewing someone else at the table; the
            // local user, and every lobby view, takes the self pendant plus the frame from
            // RealTimeDicWoreDecorationTab.
            var isSelf = GameCommon.IsSelf(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
            if (MonoSingleton<TableManager>.Instance.IsInTableGame() && !isSelf)
            {
                SetDecorationInTable_HeadFrame(Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition);
                SetDecorationInTable_HeadPendant(Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition);
            }
            else
            {
                //自己显示配置的挂件
                Singleton<DecorationMgr>.Instance.SetSelfGuajianShow(m_guajian_URLRawImage);

                DecorationRewardData decorationData;
                // decorationData comes back through the out parameter and goes to the same frame
                // loader used at the table, so the lastFrameKindId cache covers both modes.
                Singleton<DecorationMgr>.Instance.SetOtherDecorationShow(Singleton<PersonalInfoMgr>.Instance.RealTimeDicWoreDecorationTab, 3, out decorationData);
                LoadItemPicFromLocalOrWebForPersonalInfo(decorationData);
            }
        }

        private void InitUserInfo()
        {
            var isSelf = GameCommon.IsSelf(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                // When the seat is null the coin, avatar and name keep their previous values, but
                // the ID row is still hidden.
                var seat = Singleton<PersonalInfoMgr>.Instance.GetUserSeatInfo();
                if (seat != null)
                {
                    // Chips default to buyinChip, are recomputed by GetRealChip from chip, buy-in
                    // and subPlayMode when room info exists, and are finally replaced by
                    // userRealChip while either fans match table window is active.
                    long realChip = seat.buyinChip;
                    if (MonoSingleton<RoomMgr>.Instance.curRoomInfo != null)
                    {
                        realChip = GameCommon.GetRealChip(seat.chip, seat.buyinChip, MonoSingleton<RoomMgr>.Instance.curRoomInfo.subPlayMode);
                    }

                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
                        realChip = seat.userRealChip;

                    m_coin_num_Text.text = GameCommon.ConvertLongNum2DisplayStr(realChip);

                    // The avatar key is built from the kind id, e.g. headKindId 1001 gives
                    // "item:1001".
                    string itemKey = string.Format("item:{0}", seat.headKindId);
                    GameCommon.SetHeadAvatar(m_userAvatar_URLRawImage, seat.purl, itemKey);
                    // Long names are cut to 7 by ConvertLongStr2Short.
                    m_userName_Text.text = GameCommon.ConvertLongStr2Short(seat.name, 7);
                }
                ShowID(false);
            }
            else
            {
                m_coin_num_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
                m_userName_Text.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 7);

                string itemKey = string.Format("item:{0}", UserData.Instance.headKindId);
                GameCommon.SetHeadAvatar(m_userAvatar_URLRawImage, UserData.Instance.purl, itemKey);
                ShowID(true);
            }
            // Forces the horizontal fit after the name changes so the name and info blocks resize
            // at once rather than on the next layout pass.
            m_userName_ContentSizeFitter.SetLayoutHorizontal();
            m_userInfo_ContentSizeFitter.SetLayoutHorizontal();
        }

        private void SetDecorationInTable_HeadFrame(int seatPosition)
        {
            // With no worn frame the method logs and returns, leaving whatever frame was shown
            // before.
            var woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatPosition, DecorationType.HeadFrame);
            if (woreItemData == null)
            {
                QDebug.Log(CATEGORY.DDZ,$" SetDecorationInTable_HeadFrame ERROR, woreItemData is null");
                return;
            }

            //将装扮数据转换为装扮详情
            var rewardData = new DecorationRewardData();
            // Converting to DecorationRewardData lets the table frame go through the same loader
            // and cache as the lobby frame.
            Singleton<DecorationMgr>.Instance.WoreItemDataToDecorationRewardData(woreItemData, out rewardData);

            //头像框
            LoadItemPicFromLocalOrWebForPersonalInfo(rewardData);
        }

        private void SetDecorationInTable_HeadPendant(int seatPosition)
        {
            // With no worn pendant the image is made fully transparent rather than disabled; the
            // return also leaves lastPandantKindId unchanged.
            var woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatPosition, DecorationType.Pendant);
            if (woreItemData == null)
            {
                m_guajian_URLRawImage.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                return;
            }

            if (lastPandantKindId != woreItemData.kindId)
            {
                var keepFrom = m_guajian_URLRawImage.transform;
                // Effects left under the pendant node from an earlier pendant are cleared before
                // the new one is built.
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(keepFrom);

                // The pendant gets its own override-sorting Canvas four above the enclosing
                // UICanvasLayer, e.g. a layer order of 100 draws the pendant at 104.
                var canvasLayer = m_guajian_URLRawImage.gameObject.GetComponentInParent(typeof(UICanvasLayer));
                var sortingOrder = canvasLayer.GetComponent<Canvas>().sortingOrder;

                var canvas = keepFrom.gameObject.TryAddComponent<Canvas>();
                keepFrom.gameObject.SetActiveEx(true);
                canvas.pixelPerfect = false;
                canvas.overrideSorting = true;
                canvas.sortingOrder = sortingOrder + 4;

                string key = string.Format("item:{0}", woreItemData?.kindId);
                // Config lookup order: a prefabPath plays an effect, then an imagePath loads a
                // local image, and otherwise the web picture URL is used.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, key, "prefabPath")) 
                {
                    //隐藏掉原来的挂件图片
                    m_guajian_URLRawImage.enabled = false;
                    m_guajian_URLRawImage.GetComponent<Graphic>().color = new Color(1f, 1f, 1f, 0f);
                    MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, keepFrom, Convert.ToInt32(woreItemData.kindId), prefabPath);
                }
                else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath, key, "imagePath"))
                {
                    GameCommon.LoadRawImage(m_guajian_URLRawImage.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize);
                }
                else
                {
                    m_guajian_URLRawImage.ImgUrl = woreItemData.webPic;
                    m_guajian_URLRawImage.imgSizeType = ImageSizeType.NativeSize;
                }
            }
            lastPandantKindId = woreItemData.kindId;
        }

        /// <summary>
        /// 从本地或者网络加载个人信息的图片
        /// </summary>
        /// <param name="rewardData"></param>
        private void LoadItemPicFromLocalOrWebForPersonalInfo(DecorationRewardData rewardData)
        {
            // The frame is rebuilt only when its kindId differs from the cached one; otherwise the
            // current frame and effects are left as they are.
            if (lastFrameKindId != rewardData.kindId)
            {
                // 头像版面上的所有装饰物，必须挂在这个节点 keepFrom 之下
                var keepFrom = m_pic_URLRawImage.transform;
                MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(keepFrom);
                // The kind id is put into the key, e.g. kindId "2001" gives "item:2001".
                string key = "item:" + rewardData.kindId;
                
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabPath, key, "prefabPath"))
                {
                    // A prefab frame plays at the enclosing layer's own sorting order, and the URL
                    // image is cleared so the effect replaces it.
                    var canvasLayer = GetComponentInParent(typeof(UICanvasLayer));
                    var sortingOrder = canvasLayer.GetComponent<Canvas>().sortingOrder;
                    MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, keepFrom, Convert.ToInt32(rewardData.kindId), prefabPath);
                    m_pic_URLRawImage.ClearImgUrl();
                }
                else
                {
                    // The URL image is cleared before any static source loads, so a slower earlier
                    // download cannot overwrite it.
                    m_pic_URLRawImage.ClearImgUrl();
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath, key, "imagePath"))
                    {
                        GameCommon.LoadRawImage(m_pic_URLRawImage.GetComponent<RawImage>(), imagePath, ImageSizeType.None);
                    }
                    else if (string.IsNullOrEmpty(rewardData.picUrl))
                    {
                        // With neither a config image nor a picUrl, the frame comes from a local
                        // picture path; an empty path falls back to the fixed default frame id.
                        var localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1L);

                        if (localPath == "")// 本地没有
                        {
                            localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath("13636", 1L);// 默认头像框
                        }
                        GameCommon.LoadRawImage(m_pic_URLRawImage.GetComponent<RawImage>(), localPath, ImageSizeType.None);
                    }
                    else
                    {
                        // Web frames load at native size, while local frames above load with
                        // ImageSizeType.None.
                        m_pic_URLRawImage.ImgUrl = rewardData.picUrl;
                        m_pic_URLRawImage.imgSizeType = ImageSizeType.NativeSize;
                    }
                }
            }
            // The cache is updated even when nothing was reloaded.
            lastFrameKindId = rewardData.kindId;
        }

        private void ShowID(bool isShow)
        {
            if (isShow)
            {
                // Always shows the local user's userId, which is why the row is only shown in the
                // lobby.
                m_id_Text.text = UserData.Instance.userId.ToString();
                m_idInfo_GameObject.SetActiveEx(true);
                // Rebuilds the row's layout at once so its size is right in the same frame it is
                // activated.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_idInfo_GameObject.GetComponent<RectTransform>());
            }
            else
                m_idInfo_GameObject.SetActiveEx(false);
        }

        private void UpdateDuanWei()
        {
            var isInTable = MonoSingleton<TableManager>.Instance.IsInTableGame();
            // Rank is shown only when GloryRoadMgr is enabled and outside the table; the grade is
            // read once and used for both the picture and the name.
            if (MonoSingleton<GloryRoadMgr>.Instance.IsEnable() && !isInTable)
            {
                m_dangqianduanwei_GameObject.SetActiveEx(true);
                int grade = MonoSingleton<GloryRoadMgr>.Instance.GetCurGrade();
                m_flagIcon_URLRawImage.ImgUrl = MonoSingleton<GloryRoadMgr>.Instance.GetGradeFloorPic(grade);
                m_duanweiName_Text.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(grade);
            }
            else
            {
                m_dangqianduanwei_GameObject.SetActiveEx(false);
            }
        }

        private void UpdateCoin()
        {
            bool isInTable = MonoSingleton<TableManager>.Instance.IsInTableGame();
            bool showCoinIcon = false;
            // In a fast table window or fans match mode the coin row is hidden; otherwise it shows
            // only at the table, so in the lobby it is always hidden.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFast>()
                || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGoFastChip>()
                || MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                showCoinIcon = false;
            }
            else
            {
                showCoinIcon = isInTable;
            }
            m_coin_GameObject.SetActiveEx(showCoinIcon);
        }

        private void UpdateGender()
        {
            bool isSelf = GameCommon.IsSelf(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
            // At the table the editable toggles and rename entry are hidden and static icons show
            // the sex, from UserData for self or from the seat for others. A null seat leaves the
            // icons as they were.
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                m_gender_GameObject.SetActiveEx(false);
                m_change_name_GameObject.SetActiveEx(false);
                if (isSelf)
                {
                    m_man_GameObject.SetActiveEx(UserData.Instance.sex == 0);
                    m_woman_GameObject.SetActiveEx(UserData.Instance.sex == 1);
                }
                else
                {
                    // 性别
                    var seat = Singleton<PersonalInfoMgr>.Instance.GetUserSeatInfo();
                    if (seat != null)
                    {
                        m_man_GameObject.SetActiveEx(seat.sex == 0);
                        m_woman_GameObject.SetActiveEx(seat.sex ==1);
                    }
                }
            }
            else
            {
                // In the lobby the toggles are shown, the static icons are hidden, and the rename
                // entry follows LobbyMgr.showChangeNameIcon.
                m_gender_GameObject.SetActiveEx(true);
                m_change_name_GameObject.SetActiveEx(MonoSingleton<LobbyMgr>.Instance.showChangeNameIcon);
                m_man_GameObject.SetActiveEx(false);
                m_woman_GameObject.SetActiveEx(false);
                RefreshSexToggle();
            }
        }

        private void UpdateChangeHeadBtn()
        {
            // Head selection is never offered at the table; in the lobby it follows
            // LobbyMgr.isShowChangeHead.
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                m_selectBtn_GameObject.SetActiveEx(false);
            }
            else
            {
                m_selectBtn_GameObject.SetActiveEx(MonoSingleton<LobbyMgr>.Instance.isShowChangeHead);
            }
        }

        private void UpdateUserName()
        {
            // Name events are ignored at the table, where the name shown comes from the seat, not
            // UserData.
            if (MonoSingleton<TableManager>.Instance.IsInTableGame() == false)
            {
                m_userName_Text.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 7);

                m_userName_ContentSizeFitter.SetLayoutHorizontal();
                m_userInfo_ContentSizeFitter.SetLayoutHorizontal();
            }

        }

        private void UpdateUserHead()
        {
            // Always redraws from UserData's headKindId and purl, whichever of the two head-change
            // events called it and whatever the table mode.
            string itemKey = string.Format("item:{0}", UserData.Instance.headKindId);
            GameCommon.SetHeadAvatar(m_userAvatar_URLRawImage, UserData.Instance.purl, itemKey);
        }

        private void UpdateSelfDesignation()
        {
        }
        #endregion
        #endregion
    }
}
