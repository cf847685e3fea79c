/*
 * Drives one preview panel that shows a single decoration or bag item, its name, its description
 * line and a use button, with a different picture, effect or voice presentation for each tab id.
 * Awake binds the serialized widgets and buttons. The first SetDate call runs Init, which
 * subscribes to the show/hide, role-position and role-detail events, preloads the avatar material
 * and creates the render texture for the effect camera. Each later SetDate or show event clears
 * the previous item's effect, tween and voice, then rebuilds everything from the new
 * DecorationShowItem. OnDisable and OnDestroy stop the coroutines and tweens and release the
 * camera texture, the detached effect root and the subscriptions.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIBagOrDecorationPreview_bag : DDZMonoBehaviour
    {
        public GameObject m_commonGObj_GameObject;
        public URLRawImage m_headPic_URLRawImage;
        public URLRawImage m_pic_URLRawImage;
        public GameObject m_touse_GameObject;
        public Text m_Text;
        public Text m_txt_desc_Text;
        public Text m_txt_name_Text;
        public URLRawImage m_onePic_URLRawImage;
        public GameObject m_clolcOrBubble_GameObject;
        public GameObject m_voiceNode_GameObject;
        public GameObject m_effectGObj_GameObject;
        public GameObject m_effect_GameObject;
        public GameObject m_effectShowNode_GameObject;
        public GameObject m_effectShow_GameObject;
        public MButton m_btn_use_MButton;
        public Text m_txt_inPic_Text;
        public Text m_voice_text_Text;
        public Button m_voice_btn_Button;
        public GameObject m_use_GameObject;
        public GameObject m_Image_GameObject;
        public MButton m_checkBtn_MButton;
        public Text m_txt_level_Text;

        /// <summary>
        /// Starts empty and is replaced in RegisterButton by the same list object that
        /// UIRuntimeComponents owns, so UnRegisterButton clearing it also empties that component's
        /// list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        private enum MButtonEventID
        {
            btn_use = 1,
            checkBtn = 2,
        }

        /// <summary>
        /// Only the first tab-13 item shown hides the common block, which stays hidden until a
        /// LOBBY_ROLE_POS_UPDATE event places it over the 3D role and shows it.
        /// </summary>
        private bool isRoleInitFirst = true;//角色是否第一次初始化
        public void InitUi()
        {
            // After Reset, each CurrentObject call is matched to the next field in turn, so the
            // order of these assignments is tied to the order the component hands objects out.
            // Swapping two lines binds the wrong object, and because of the `as` casts a type
            // mismatch gives null instead of throwing.
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_commonGObj_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_headPic_URLRawImage = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_pic_URLRawImage = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_touse_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt_desc_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt_name_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_onePic_URLRawImage = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_clolcOrBubble_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_voiceNode_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_effectGObj_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_effect_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_effectShowNode_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_effectShow_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_btn_use_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_txt_inPic_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_voice_text_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_voice_btn_Button = uiRuntimeComponents.CurrentObject() as Button;
            m_use_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_Image_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_checkBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_txt_level_Text = uiRuntimeComponents.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Walks the list backwards so an entry added or removed during the pass does not shift
            // the entries still to be visited.
            this.ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                this.AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                this.RemoveButtonListener(mButton);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // Adds the button only if it is absent, so registering twice does not duplicate it,
            // and then clears any listeners the button already has.
            if (!this.ButtonList.Contains(mButton))
            {
                this.ButtonList.Add(mButton);
            }
            mButton.RemoveAllListeners();
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // Unlike AddButtonListener, this clears the onClick event directly and also drops the
            // button from ButtonList.
            mButton.onClick.RemoveAllListeners();
            this.ButtonList.Remove(mButton);
        }

        protected void Awake()
        {
            // Widgets must be bound before RegisterButton and before any Show call dereferences
            // them, which is why InitUi runs first.
            InitUi();
            RegisterButton();
        }

        private string type;//行为字符串
        private GAHelper.GAEventName enumType;

        /// <summary>
        /// 展示通用数据-背景、按钮、提示语、称号信息
        /// </summary>
        /// <param name="item">道具数据</param>
        public void ShowCommonData(DecorationShowItem item)
        {
            // The item is stored before showButtonState and InitCommonObjPos run, because
            // InitCommonObjPos reads curItem.tabId rather than taking a parameter.
            curItem = item;

            // The check button is visible only for tab 18, and its click handler below opens a
            // window only when the item's config row has a prefabPath.
            GameObjectEx.SetActiveEx(m_checkBtn_MButton.gameObject, item.tabId == 18);
            showButtonState(item);
            InitCommonObjPos();
            // The first tab-13 item keeps the common block hidden; every later call, including
            // other tab-13 items, shows it again.
            if (isRoleInitFirst && curItem.tabId == 13)
            {
                isRoleInitFirst = false;
                GameObjectEx.SetActiveEx(m_commonGObj_GameObject, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_commonGObj_GameObject, true);
            }

            if (item.tabId == 13)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_JIJIACHOUJIANG_BAG_BTN_UPDATE, item.kindId);
            }


            // Config rows are keyed as "item:<kindId>", for example kind 18202 becomes
            // "item:18202"; the same key format is used again in SetDate and LoadEffectFromPool.
            string itemKey = string.Format("item:{0}", item.kindId);

            // Units containing the day character mark a time-limited item whose expires field
            // holds Unix seconds. For example, expires equal to now plus 86400 leaves a positive
            // remainder and is formatted by DecorationMgr, while expires equal to now gives 0 and
            // shows the expired label.
            if (item.units.Contains("天"))
            {
                //剩余天数反倒计时
                TimeSpan sp = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
                int curTime = (int)sp.TotalSeconds;
                int homeEndTiem = item.expires;

                //时间到了
                if (homeEndTiem - curTime <= 0)
                {
                    m_txt_desc_Text.text = "已过期";
                }
                else
                {
                    //时间处理
                    m_txt_desc_Text.text = Singleton<DecorationMgr>.Instance.DecorationInGameTimeLimitGet(homeEndTiem);
                }

            }
            else if (item.countAsLevel > 0)
            {
                // Items with countAsLevel above zero but with a kind other than the four listed
                // here do not assign the description text in this branch.
                if (item.kindId == 19458 || item.kindId == 19459 || item.kindId == 19477)
                {
                    m_txt_desc_Text.text = $"{item.count}{item.units}";
                }
                else if (item.kindId == 18202)
                {
                    // Ranks 1, 2 and 3 are replaced by their named labels; any other rank, for
                    // example 5, keeps the "第5名" form. SetDate repeats the same mapping for the
                    // title prefab's own texts.
                    string rankStr = string.Format("第{0}名", item.countAsLevel);
                    if (item.countAsLevel == 1)
                    {
                        rankStr = "冠军";
                    }
                    if (item.countAsLevel == 2)
                    {
                        rankStr = "亚军";
                    }
                    if (item.countAsLevel == 3)
                    {
                        rankStr = "季军";
                    }
                    m_txt_desc_Text.text = rankStr;
                }
            }
            else
            {
                m_txt_desc_Text.text = item.units;
            }

            // A noUnitName entry in the item config takes priority over the server-sent
            // displayName.
            if (ConfigFormMgr.Instance.TryGetString("item", out string noUnitName, itemKey, "noUnitName"))
            {
                m_txt_name_Text.text = noUnitName;
            }
            else
            {
                m_txt_name_Text.text = item.displayName;
            }

            // The decorative image is hidden for tabs 13 and 9 and shown for every other tab.
            GameObjectEx.SetActiveEx(m_Image_GameObject, item.tabId != 13 && !(item.tabId == 9));

            // Listeners are cleared before adding so a reused panel never stacks handlers, and so
            // each closure captures only the item now shown.
            m_checkBtn_MButton.onClick.RemoveAllListeners();
            m_checkBtn_MButton.onClick.AddListener(() =>
            {
                string itemKey = string.Format("item:{0}", item.kindId);
                if (ConfigFormMgr.Instance.TryGetConfigItem("item", out BaseConfigItem itemConfig, itemKey) &&
                    itemConfig.TryGetString(out string prefabPath, "prefabPath"))
                {
                    UIStoreDecorationTableAniData data = new UIStoreDecorationTableAniData();
                    data.kindId = item.kindId;
                    DDZUIMgr.Instance.OpenWindow<UIStoreDecorationTableAni>(null, data);
                }
            });

            m_btn_use_MButton.onClick.RemoveAllListeners();
            m_btn_use_MButton.onClick.AddListener(() =>
            {
                // A worn tab-18 or tab-7 item makes this button a take-off button, matching the
                // label showButtonState gives it, and it returns before the refresh guard below.
                if ((item.tabId == 18 || item.tabId == 7) && item.isWore == 1)
                {
                    Singleton<DecorationMgr>.Instance.SetDecorationUnWear(item.id);
                    return;
                }
                // The red-point entry is looked up before the guard; it is used only to clear the
                // "new" mark when this item's kindId is listed for its tab.
                DecorationRedInfo info = RedPointMgr.Instance.decorationRedInfo.Find(x => x.tabId == item.tabId);
                //替换中不在发消息 另外装扮列表的 红点处理需要在界面正式数据回来后才可以显示
                if (Singleton<DecorationMgr>.Instance.isRefreshing)
                {
                    // While DecorationMgr is refreshing, any further click is ignored. The flag is
                    // set to true here before the wear request, and this method never resets it.
                    return;
                }
                Singleton<DecorationMgr>.Instance.isRefreshing = true;
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                // The worn tab and clicked item id are recorded on DecorationMgr before
                // SetDecorationWearByItemID is called.
                Singleton<DecorationMgr>.Instance.weartab = item.tabId;
                MonoSingleton<GAHelper>.Instance.TrackClickIntegrationClick(GAHelper.GAEventName.zbdressupclick, item.id);
                Singleton<DecorationMgr>.Instance.ClickIngameItem = item.id;
                Singleton<DecorationMgr>.Instance.SetDecorationWearByItemID(item.id);
                if (info != null && Array.Exists(info.kindIds, s => s == item.kindId))
                {
                    Singleton<DecorationMgr>.Instance.DecorationItemViewNew(item.tabId, item.kindId);
                }
                string[] para_str = { "card1", item.kindId.ToString() };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "use_decoration", para_str);
            });
        }

        private DecorationShowItem curItem;

        /// <summary>
        /// The use button stays enabled only for items not worn, except that worn tab-7 and tab-18
        /// items are re-enabled by the last block.
        /// </summary>
        private void showButtonState(DecorationShowItem data)
        {
            bool isWear = data.isWore == 1;
            m_btn_use_MButton.enabled = !isWear;
            m_touse_GameObject.SetActive(!isWear);
            if (isWear)
            {
                //已使用
                m_Text.text = "使用中";
                m_Text.color = Color.white;
            }
            else
            {
                //使用 
                m_Text.text = "去使用";
                // Tab 13 shows "更换" instead of "去使用" on the same unworn, brown-text button.
                if (data.tabId == 13)
                {
                    m_Text.text = "更换";
                }
                m_Text.color = new Color(0.6745098f, 0.2901961f, 0.08627451f);
            }
            // This runs after the worn branch and overrides it: for example, a worn tab-7 item
            // first gets a disabled button with white text, then ends with an enabled button, a
            // visible icon and "取消使用" in the brown color.
            if ((data.tabId == 7 || data.tabId == 18) && isWear)
            {
                //已使用
                m_btn_use_MButton.enabled = isWear;
                m_touse_GameObject.SetActive(isWear);
                m_Text.text = "取消使用";
                m_Text.color = new Color(0.6745098f, 0.2901961f, 0.08627451f);
            }
        }


        //道具类型的展示和图片类型的展示

        //相关参数------------start

        //使用到的一些变量
        public Camera effectCamera;
        /// <summary>
        /// Filled by LoadHeadMetarial or lazily by SetHeadMetarial, and used only for tab 8
        /// pictures.
        /// </summary>
        public Material headMaterial;

        /// <summary>
        /// Per-tab transforms applied by the delayed tween in SetDate: tab 6 uses pandantScale and
        /// pandantPosition, tab 8 uses headScale, and all others use normalScale, always with
        /// normalPosition except for tab 6.
        /// </summary>
        Vector3 normalScale = Vector3.one;
        Vector3 pandantScale = new Vector3(0.4f, 0.4f, 1);
        Vector3 headScale = new Vector3(1.3f, 1.3f, 1);

        Vector3 normalPosition = new Vector3(0f, -23f, 0);
        Vector3 pandantPosition = new Vector3(50f, 30f, 0);

        /// <summary>
        /// Set by SetDate after ShowCommonData has stored the same item in curItem; the effect,
        /// voice, material and role-level code all read this field.
        /// </summary>
        public DecorationShowItem itemData;
        public int selectProduct;

        /// <summary>
        /// Set to true for tab 9 and false otherwise by SetEffectShow; the shown loop coroutine
        /// does not read it.
        /// </summary>
        public bool loopPlayEffect;//特效是否循环播放
        public bool initFinish;//初始化是否完成

        public bool IsPlayToggleVoice;//表达切换播放
        /// <summary>
        /// Caches one instantiated effect per kindId under m_effect_GameObject, so switching back
        /// to an already loaded tab-9 item reuses its instance instead of loading it again.
        /// </summary>
        Dictionary<int, GameObject> bbEffectDict;//泡泡特效字典
        private string effectPath;

        /// <summary>
        /// UpdateFontTexture draws indices from this generator with rd.Next(1, 3), which returns 1
        /// or 2, so only the second and third paths of fontImgs are used.
        /// </summary>
        System.Random rd = new System.Random();
        int rdIndex = 1;
        public string[] fontImgs = new string[]
        {
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_2.png",
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_3.png",
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi257.png",
        };

        public RenderTexture renderTexture;
        /// <summary>
        /// Holds the last kindId whose effect load began; LoadEffectFromPool returns early when
        /// asked again for that id and the id is not in the cache.
        /// </summary>
        public int lastLoadId = 0;
        private Coroutine _coroutine;
        Dictionary<int, Texture> fontTextureDict;
        Material fontSharedMaterial;
        //相关参数------------end

        //初始化
        public void Init()
        {
            // The camera is taken from m_effect_GameObject, so that object must carry a Camera
            // before SetEffectCamera assigns it a target texture.
            effectCamera = m_effect_GameObject.GetComponent<Camera>();
            RegisterButtonsEvent();
            // The event subscriptions start here, and Init runs only from SetDate, so show/hide
            // events are handled only after SetDate has run once directly.
            RegisterEventHandler();
            LoadHeadMetarial();
            SetEffectCamera();
        }

        //注册按钮事件
        private void RegisterButtonsEvent()
        {
            // Added once, guarded by initFinish, and cleared with RemoveAllListeners in OnDestroy.
            m_voice_btn_Button.onClick.AddListener(PlayVoiceText);
        }

        private void UnRegisterButtonsEvent()
        {
            m_voice_btn_Button.onClick.RemoveAllListeners();
        }


        //注册消息
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_STORE_DECORATION_DETAIL_SHOW, ShowView);
            EventCenter.Instance.Register(UIEventType.UI_STORE_DECORATION_DETAIL_HIDE, HideView);
            // SetCommonObjRolePos takes an int flag from the event, and HideCommonGObj takes no
            // argument.
            EventCenter.Instance.Register(UIEventType.LOBBY_ROLE_POS_UPDATE, SetCommonObjRolePos);
            EventCenter.Instance.Register(UIEventType.UI_JIJIACHOUJIANG_HIDE_COMMONGOBJ, HideCommonGObj);
            EventCenter.Instance.Register(UIEventType.UI_ROLEDETAIL_CLOSEVIEW, ChangeCurRoleData);//当前角色发生变化
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_DECORATION_DETAIL_SHOW, ShowView);
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_DECORATION_DETAIL_HIDE, HideView);
            EventCenter.Instance.Unregister(UIEventType.LOBBY_ROLE_POS_UPDATE, SetCommonObjRolePos);
            EventCenter.Instance.Unregister(UIEventType.UI_JIJIACHOUJIANG_HIDE_COMMONGOBJ, HideCommonGObj);
            EventCenter.Instance.Unregister(UIEventType.UI_ROLEDETAIL_CLOSEVIEW, ChangeCurRoleData);
        }

        //设置数据
        public void SetDate(DecorationShowItem item)
        {
            // initFinish makes Init run only on the first call, so cameras, listeners and
            // subscriptions are set up once per panel instance.
            if (!initFinish)
            {
                initFinish = true;
                Init();
            }

            // ShowCommonData runs before itemData is assigned, so the code it runs reads curItem,
            // not this field.
            ShowCommonData(item);

            // Scale zero hides the picture until the delayed tween below restores a per-tab scale,
            // so the image and its size set below stay invisible until then.
            itemData = item;

            //先缩小为0
            m_pic_URLRawImage.transform.localScale = Vector3.zero;

            // Starts at 0.16 and is raised to one only when a tab-1 item loads a prefab effect.
            // The completion lambda reads this local after the change, because closures capture
            // the variable and not its value.
            Vector3 sceneScale = new Vector3(0.16f, 0.16f, 1);

            //等级初始化隐藏
            GameObjectEx.SetActiveEx(m_txt_level_Text.gameObject, false);
            // The level line is hidden by default and shown only for items whose roleInfo has
            // showLevel set.
            if (item.roleInfo != null)
            {
                if (item.roleInfo.showLevel)
                {
                    GameObjectEx.SetActiveEx(m_txt_level_Text.gameObject, true);
                    m_txt_level_Text.text = string.Format("{0}级", item.roleInfo.level);
                }
            }

            //这里要先把特效进行移除，防止复用面板
            Transform parTrans = m_pic_URLRawImage.transform;
            // A reused panel may still hold the previous item's effect under the picture, so it is
            // cleared before any new one is attached.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(parTrans);

            // Tabs 1, 8 and 7 keep the picture at its native size; every other tab gets a fixed
            // 200 by 200 box.
            if (itemData.tabId == 1 || itemData.tabId == 8 || itemData.tabId == 7)
            {
                m_pic_URLRawImage.imgSizeType = ImageSizeType.NativeSize;
            }
            else
            {
                m_pic_URLRawImage.imgSizeType = ImageSizeType.None;
                m_pic_URLRawImage.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
            }
            m_pic_URLRawImage.ClearImgUrl();

            string itemKey = string.Format("item:{0}", item.kindId);
            // The picture starts hidden each time; tab 13, and tab 9 when a config row exists,
            // never reach a branch that shows it.
            GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, false);
            if (item.tabId != 13)
            {
                if (ConfigFormMgr.Instance.TryGetConfigItem("item", out BaseConfigItem itemConfig, itemKey))
                {
                    // A config prefabPath is used as a live effect for every tab except 9, 19 and
                    // 18. Those tabs, and rows without a prefabPath, fall through to the
                    // static-image branch, which tab 9 also skips.
                    if (itemConfig.TryGetString(out string prefabPath, "prefabPath") && item.tabId != 9 && item.tabId != 19 && item.tabId != 18)
                    {
                        GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, true);
                        // The effect is given the parent canvas's sorting order so it draws in the
                        // same layer as this UI; the call assumes a UICanvasLayer exists above
                        // this object.
                        Canvas canvas = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>();
                        int parOrder = canvas.sortingOrder;
                        if (item.tabId == 1)
                        {
                            sceneScale = Vector3.one;
                        }
                        if (item.kindId == 18202)//特殊配置一下道具表的 暗斗王称号
                        {
                            // For kind 18202 the config prefab path is replaced by the title
                            // prefab DarkCardsKingMgr picks for the item's rank held in
                            // countAsLevel.
                            int darkKingTitleIdx = MonoSingleton<DarkCardsKingMgr>.Instance.GetAnDouWangChengHaoIdxByRank(item.countAsLevel);
                            prefabPath = MonoSingleton<DarkCardsKingMgr>.Instance.chenghaoPrefabPathList[darkKingTitleIdx];
                            MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(parOrder, parTrans, item.kindId, prefabPath, true, (obj) =>
                            {
                                // These child paths are looked up by name, so renaming them in the
                                // title prefab breaks this callback.
                                Text rankTxt1 = obj.transform.Find("Image/mingci_Text/di_text").GetComponent<Text>();
                                Text rankTxt2 = obj.transform.Find("Image/mingci_Text/rank_Text").GetComponent<Text>();
                                string rankStr = string.Format("第{0}名", item.countAsLevel);
                                if (item.countAsLevel == 1)
                                {
                                    rankStr = "冠军";
                                }
                                if (item.countAsLevel == 2)
                                {
                                    rankStr = "亚军";
                                }
                                if (item.countAsLevel == 3)
                                {
                                    rankStr = "季军";
                                }
                                rankTxt1.text = rankStr;
                                rankTxt2.text = rankStr;
                                // The idle state is played explicitly so the title rests in its
                                // idle animation after loading.
                                obj.GetComponent<Animator>().Play("ddz_chenghao_adw_Idle");
                            });
                        }
                        else
                        {
                            MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(parOrder, parTrans, item.kindId, prefabPath, true, null);
                        }

                    }
                    else if (item.tabId != 9)
                    {
                        // Order of picture sources: a config imagePath first, then a local picture
                        // found by kindId, and last the server URL, where pic_yuan is preferred
                        // over pic when it is non-empty.
                        if (itemConfig.TryGetString(out string imagePath, "imagePath"))
                        {
                            GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, true);
                            GameCommon.LoadRawImage(m_pic_URLRawImage.transform.GetComponent<UnityEngine.UI.RawImage>(), imagePath, ImageSizeType.NativeSize);
                        }
                        else
                        {
                            GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, true);
                            string localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(item.kindId.ToString());
                            if (!string.IsNullOrEmpty(localPath))
                            {
                                GameCommon.LoadRawImage(m_pic_URLRawImage.transform.GetComponent<UnityEngine.UI.RawImage>(), localPath, ImageSizeType.None);
                            }
                            else
                            {
                                m_pic_URLRawImage.ImgUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                            }
                        }
                    }
                }
                else
                {
                    // With no config row the server displayName replaces any name ShowCommonData
                    // may have set, and the picture comes from the local path or the URL.
                    m_txt_name_Text.text = item.displayName;
                    GameObjectEx.SetActiveEx(m_pic_URLRawImage.gameObject, true);
                    string localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(item.kindId.ToString());
                    if (!string.IsNullOrEmpty(localPath))
                    {
                        GameCommon.LoadRawImage(m_pic_URLRawImage.transform.GetComponent<UnityEngine.UI.RawImage>(), localPath, ImageSizeType.None);
                    }
                    else
                    {
                        m_pic_URLRawImage.ImgUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                    }
                }


            }


            //那张小图
            GameObjectEx.SetActiveEx(m_headPic_URLRawImage.gameObject, itemData.tabId == 3 || itemData.tabId == 6);

            // The small picture always gets the current user's avatar, keyed as
            // "item:<headKindId>", even though it is visible only for tabs 3 and 6.
            itemKey = string.Format("item:{0}", UserData.Instance.headKindId);
            GameCommon.SetHeadAvatar(m_headPic_URLRawImage, UserData.Instance.purl, itemKey, 1, true);


            //开启移动
            float startValue = 0;
            // The tween only counts a throwaway local from 0 to 10 over 0.05 seconds; its
            // OnComplete callback is what sets the picture's final scale and position.
            DOTween.To(() => startValue, x => startValue = x, 10, 0.05f).OnComplete(() =>
            {
                if (itemData.tabId == 6)
                {
                    m_pic_URLRawImage.transform.localScale = pandantScale;
                    m_pic_URLRawImage.transform.localPosition = pandantPosition;
                }
                else if (itemData.tabId == 1)
                {
                    m_pic_URLRawImage.transform.localScale = sceneScale;
                    m_pic_URLRawImage.transform.localPosition = normalPosition;
                }
                else if (itemData.tabId == 8)
                {
                    m_pic_URLRawImage.transform.localScale = headScale;
                    m_pic_URLRawImage.transform.localPosition = normalPosition;
                }
                else
                {
                    m_pic_URLRawImage.transform.localScale = normalScale;
                    m_pic_URLRawImage.transform.localPosition = normalPosition;
                }
            });

            // Tabs 4 and 2 show sample text over the picture, "哈喽" for tab 4 and "08" for tab 2,
            // colored through DecorationMgr using the item's textColor.
            GameObjectEx.SetActiveEx(m_clolcOrBubble_GameObject, itemData.tabId == 4 || itemData.tabId == 2);
            if (itemData.tabId == 4)
            {
                m_txt_inPic_Text.text = "哈喽";
                Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(m_txt_inPic_Text, item.textColor, item.kindId);
                // Tab-4 items with a pic_dynamic_v2 value put the text at height 32 instead of 28.
                m_txt_inPic_Text.transform.localPosition = new Vector2(0, string.IsNullOrEmpty(item?.pic_dynamic_v2) ? 28 : 32);
                m_txt_inPic_Text.fontSize = 40;
            }
            else if (itemData.tabId == 2)
            {
                m_txt_inPic_Text.text = "08";
                Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(m_txt_inPic_Text, item.textColor, item.kindId);
                m_txt_inPic_Text.transform.localPosition = new Vector2(0, 28);
                m_txt_inPic_Text.fontSize = 46;
            }
            // These toggles repeat what SetEffectShow and SetVoiceShow do below.
            GameObjectEx.SetActiveEx(m_effect_GameObject, itemData.tabId == 9);
            GameObjectEx.SetActiveEx(m_effectShowNode_GameObject, itemData.tabId == 9);
            GameObjectEx.SetActiveEx(m_voiceNode_GameObject, itemData.tabId == 10);
            SetEffectShow();
            SetVoiceShow();
            // Runs last so the material matches the tab set by the steps above.
            SetHeadMetarial();
        }

        public void SetHeadMetarial()
        {
            // Non-tab-8 items clear the material so a reused picture does not keep the avatar
            // material.
            if (itemData.tabId == 8)
            {
                if (headMaterial != null)
                {
                    m_pic_URLRawImage.GetComponent<UnityEngine.UI.RawImage>().material = headMaterial;
                }
                else
                {
                    // LoadHeadMetarial starts the same load at Init; if that has not finished yet,
                    // this loads again and applies the material when it arrives.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/uiavatar/lobbyavatar.mat", typeof(Material), (material) =>
                    {
                        if (material != null)
                        {
                            headMaterial = material as Material;
                            m_pic_URLRawImage.GetComponent<UnityEngine.UI.RawImage>().material = headMaterial;
                        }
                    });
                }
            }
            else
            {
                m_pic_URLRawImage.GetComponent<UnityEngine.UI.RawImage>().material = null;
            }
        }

        public void SetEffectCamera()
        {
            // Creates a 330 by 330 temporary texture with a 24-bit depth buffer. The effect camera
            // draws into it and the RawImage shows it at native size, so the tab-9 effect is seen
            // as a flat UI image. The texture is released in OnDestroy.
            RenderTexture temporary = RenderTexture.GetTemporary(330, 330, 24);
            renderTexture = temporary;
            effectCamera.targetTexture = temporary;
            effectCamera.Render();
            m_effectShow_GameObject.GetComponent<RawImage>().texture = temporary;
            m_effectShow_GameObject.GetComponent<RawImage>().SetNativeSize();
            RenderTexture.active = temporary;
        }

        /// <summary>
        /// 设置特效显示
        /// </summary>
        public void SetEffectShow()
        {
            // Stopping every coroutine ends the loop of the previous effect before any new one
            // starts, so at most one LoopPlayEffect chain stays running.
            StopAllCoroutines();
            if (bbEffectDict == null)
            {
                bbEffectDict = new Dictionary<int, GameObject>();
            }
            //关闭已有特效
            foreach (var dicData in bbEffectDict)
            {
                // Every cached effect is hidden first; LoopPlayEffect shows the current one again.
                GameObjectEx.SetActiveEx(dicData.Value, false);
            }
            if (itemData.tabId == 9)//道具为泡泡效果类型
            {
                loopPlayEffect = true;
                // Effects are cached and loaded by the item's kindId.
                int id = itemData.kindId;
                //加载且显示特效 ，新加载之前需要将已经加载的泡泡特效组件进行隐藏处理
                LoadEffectFromPool(id);
                GameObjectEx.SetActiveEx(m_effect_GameObject, true);
                GameObjectEx.SetActiveEx(m_effectShowNode_GameObject, true);
            }
            else
            {
                loopPlayEffect = false;
                GameObjectEx.SetActiveEx(m_effect_GameObject, false);
                GameObjectEx.SetActiveEx(m_effectShowNode_GameObject, false);
            }
        }

        public void LoadEffectFromPool(int id)
        {
            // The effect root is detached from this panel's hierarchy. For that reason OnDestroy
            // has to destroy it explicitly, since it is no longer destroyed with the panel.
            m_effect_GameObject.transform.parent = null;
            if (bbEffectDict.ContainsKey(id))
            {
                _coroutine = StartCoroutine(LoopPlayEffect(bbEffectDict[id]));
            }
            else
            {
                // Only uncached ids reach this check, so asking again for the id whose load was
                // already started does not start a second load.
                if (lastLoadId == id)
                {
                    return;
                }

                lastLoadId = id;
                string key = string.Format("item:{0}", id);
                if (ConfigFormMgr.Instance.TryGetString("item", out string bbEffectPath, key, "prefabPath"))
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadItem<GameObject>(bbEffectPath, (go) =>
                    {
                        if (go != null && m_effect_GameObject != null)
                        {
                            // The instance is parented under the detached effect root, whose
                            // camera renders it into renderTexture.
                            GameObject obj = GameObject.Instantiate(go, m_effect_GameObject.transform);
                            if (obj != null)
                            {
                                // Every canvas inside the prefab, including inactive ones, is
                                // pointed at the effect camera so it renders into the texture and
                                // not onto the main UI.
                                Canvas[] canvas = obj.GetComponentsInChildren<Canvas>(true);
                                foreach (var can in canvas)
                                {
                                    can.worldCamera = effectCamera;
                                }
                                //设置特效排序层级
                                Transform[] tfs = obj.GetComponentsInChildren<Transform>(true);
                                if (tfs != null)
                                {
                                    for (int i = 0; i < tfs.Length; i++)
                                    {
                                        // Each transform's whole tree is moved to the UI2 layer;
                                        // the effect camera's culling mask is set elsewhere.
                                        tfs[i].gameObject.layer = LayerMask.NameToLayer("UI2");
                                    }
                                }
                                //位置设置
                                obj.transform.localScale = Vector3.one * 1.5f;
                                // Scaled by 1.5 and placed at (0, -50, 2000) relative to the
                                // effect root.
                                obj.transform.localPosition = new Vector3(0, -50, 2000);
                                obj.layer = LayerMask.NameToLayer("UI2");
                                //加载后缓存
                                if (bbEffectDict != null && !bbEffectDict.ContainsKey(id))
                                {
                                    // The cache check is repeated because the dictionary may have
                                    // changed while the asset was loading.
                                    bbEffectDict.Add(id, obj);
                                }
                                //等待加载后再播放
                                _coroutine = StartCoroutine(LoopPlayEffect(obj));
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 循环播放
        /// </summary>
        /// <param name="effect"></param>
        /// <returns></returns>
        private IEnumerator LoopPlayEffect(GameObject effect)
        {
            // Each cycle first lets UpdateFontTexture swap the text texture, then shows the effect
            // for 2 seconds, hides it, and starts a fresh copy of itself. StopAllCoroutines,
            // called in SetEffectShow and OnDisable, is what ends the chain.
            yield return StartCoroutine(UpdateFontTexture(effect));
            GameObjectEx.SetActiveEx(effect, true);
            yield return new WaitForSeconds(2);
            GameObjectEx.SetActiveEx(effect, false);
            _coroutine = StartCoroutine(LoopPlayEffect(effect));
        }

        public IEnumerator UpdateFontTexture(GameObject effect)
        {
            //若分配在特效上 则随机分配几种特效替换
            rdIndex = rd.Next(1, 3);
            // Only effects whose name contains "2023_newyear" get their text texture swapped; for
            // any other effect this coroutine just waits one frame.
            if (effect.transform.name.Contains("2023_newyear"))
            {
                if (fontSharedMaterial == null)
                {
                    MeshRenderer meshRenderer = effect.transform.Find("juanzhou_Ani/juanzhou_zi/zi").GetComponent<MeshRenderer>();
                    // Because the shared material is changed, the swapped texture shows on every
                    // renderer that uses this material, not only on this instance. The material is
                    // taken once from the first matching effect and then reused.
                    fontSharedMaterial = meshRenderer.sharedMaterial;
                }
                if (fontTextureDict == null)
                {
                    fontTextureDict = new Dictionary<int, Texture>();
                }
                int Main_Tex = Shader.PropertyToID("_MainTex");//shader主贴图变量
                // When the picked index is not cached the texture is loaded asynchronously, so the
                // effect may appear before its new text texture is applied.
                if (fontTextureDict.ContainsKey(rdIndex))
                {
                    fontSharedMaterial.SetTexture(Main_Tex, fontTextureDict[rdIndex]);
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(fontImgs[rdIndex], typeof(Texture), (loadImage) =>
                    {
                        if (loadImage != null)
                        {
                            fontSharedMaterial.SetTexture(Main_Tex, loadImage as Texture);
                        }
                    });
                }
            }
            yield return null;
        }

        public void LoadHeadMetarial()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/uiavatar/lobbyavatar.mat", typeof(Material), (material) =>
            {
                if (material != null)
                {
                    headMaterial = material as Material;
                }
            });
        }

        /// <summary>
        /// 设置语音动画
        /// </summary>
        public void SetVoiceShow()
        {
            // Any running marquee tween and any voice still playing from the previous item are
            // stopped first, so switching items never leaves the old text sliding or the old sound
            // playing.
            if (voiceTwenner != null)
            {
                voiceTwenner.Kill();
                voiceTwenner = null;
            }
            if (!string.IsNullOrEmpty(lastVoiceName))
            {
                SoundMgr.Instance.StopVoice(lastVoiceName);
                lastVoiceName = "";
            }
            GameObjectEx.SetActiveEx(m_voiceNode_GameObject, false);
            if (itemData.tabId == 10)
            {
                // The play button shows first and the text stays hidden until PlayVoiceText runs.
                GameObjectEx.SetActiveEx(m_voiceNode_GameObject, true);//动画展示节点
                GameObjectEx.SetActiveEx(m_voice_btn_Button.gameObject, true);//播放按钮
                GameObjectEx.SetActiveEx(m_voice_text_Text.gameObject, false);//文本
                m_voice_text_Text.text = itemData.voiceInfo.ledMsg;
            }
        }

        /// <summary>
        /// 播放语音播报文字动画
        /// </summary>
        public void PlayVoiceText()
        {
            // The button is hidden for the whole run and is shown again only by the tween's
            // completion callback.
            GameObjectEx.SetActiveEx(m_voice_btn_Button.gameObject, false);
            GameObjectEx.SetActiveEx(m_voice_text_Text.gameObject, true);//播放状态下显示文本
                                                                         //强制刷新
            m_voice_text_Text.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            //赋初始值
            (m_voice_text_Text.GetComponent<RectTransform>()).anchoredPosition =
                new Vector2(m_voiceNode_GameObject.GetComponent<RectTransform>().rect.width, 200);
            // The 0.1-second delay lets the forced layout settle before the text width is read
            // inside the callback.
            GameCommon.DelayExecute(0.1f, (o) =>
            {
                // The clip name ends with the number CommonTools takes from voiceIdx, for example
                // "table_voice_all_0_chat_3" for a result of 3.
                int voicer = CommonTools.GetIntFromStringEnding(itemData.voiceInfo.voiceIdx);
                string voiceName = string.Format("table_voice_all_0_chat_{0}", voicer);
                if (!string.IsNullOrEmpty(voiceName))
                {
                    SoundMgr.Instance.PlayVoice(voiceName);
                    // Stored so SetVoiceShow can stop this clip when the next item is shown.
                    lastVoiceName = voiceName;
                }
                //播放
                GameObjectEx.SetActiveEx(m_voice_text_Text.gameObject, true);
                voice_text_lenth = (m_voice_text_Text.GetComponent<RectTransform>()).rect.width;//强制更新之后获取长度
                                                                                                //赋初始值
                (m_voice_text_Text.GetComponent<RectTransform>()).anchoredPosition =
                    new Vector2(m_voiceNode_GameObject.GetComponent<RectTransform>().rect.width, 200);
                // Slides the text left from x equal to the node's width to x equal to minus the
                // text's width in 1.5 seconds at constant speed. For example, a 600-wide node and
                // a 400-wide text move 1000 units.
                voiceTwenner = DOTweenModuleUI.DOAnchorPosX(m_voice_text_Text.GetComponent<RectTransform>(), -voice_text_lenth, 1.5f).SetEase(Ease.Linear);
                voiceTwenner.onComplete = () =>
                {
                    GameObjectEx.SetActiveEx(m_voice_text_Text.gameObject, false);//播放完成后隐藏文本 显示播放按钮
                    GameObjectEx.SetActiveEx(m_voice_btn_Button.gameObject, true);
                };

            });
        }


        //播放语音的相关变量
        public bool isPlayVoice;
        public float voice_text_lenth;
        public Tweener voiceTwenner;

        public string lastVoiceName;

        ///设置位置
        Vector3 originalPos = new Vector3(275, 0, 0);
        /// <summary>
        /// Tab 13 keeps the position SetCommonObjRolePos gave it; all other tabs reset to (275, 0,
        /// 0).
        /// </summary>
        private void InitCommonObjPos()
        {
            if (curItem.tabId != 13)
            {
                m_commonGObj_GameObject.transform.localPosition = originalPos;
            }
        }

        public void SetCommonObjRolePos(int isDoTween)
        {
            // The role's 3D position is projected to screen space with the 3D camera and then back
            // into UI world space with the UI camera, giving the role's on-screen location in UI
            // coordinates.
            Vector3 rolePos3dToscreen = Singleton<DDZ3DMgr>.Instance.Get3dCamera().WorldToScreenPoint(Singleton<DDZ3DMgr>.Instance.GetRolePosition());
            Vector3 rolePos3dToUIpos = DDZUIMgr.Instance.uicamera.ScreenToWorldPoint(rolePos3dToscreen);
            // A flag of 1 moves the block at once; any other value waits 0.15 seconds. Only x is
            // changed, so the block keeps its own height and depth.
            GameCommon.DelayExecute(isDoTween == 1 ? 0 : 0.15f, (o) =>
            {
                Vector3 oPos = m_commonGObj_GameObject.transform.position;
                m_commonGObj_GameObject.transform.position = new Vector3(rolePos3dToUIpos.x, oPos.y, oPos.z);
            });
            // The block is shown at once, before the delayed move runs.
            GameObjectEx.SetActiveEx(m_commonGObj_GameObject, true);
        }

        private void HideCommonGObj()
        {
            GameObjectEx.SetActiveEx(m_commonGObj_GameObject, false);
        }

        public void ShowView(object param)
        {
            DecorationShowItem data = (DecorationShowItem)param;
            // A null payload hides the panel instead of updating it.
            if (data == null)
            {
                HideView();
                return;
            }
            GameObjectEx.SetActiveEx(gameObject, true);
            SetDate(data);
        }

        public void HideView()
        {
            GameObjectEx.SetActiveEx(gameObject, false);
        }


        private void OnDisable()
        {
            //特效播放可能需要额外停止
            StopAllCoroutines();
            // Disabling ends the effect loop and voice tween; the effect resumes only when
            // SetEffectShow runs again through SetDate.
            if (voiceTwenner != null)
            {
                voiceTwenner.Kill();
                voiceTwenner = null;
            }
        }

        protected void OnDestroy()
        {
            // The effect root was detached in LoadEffectFromPool, so it must be destroyed here
            // explicitly.
            GameObject.Destroy(m_effect_GameObject);
            UnRegisterButton();
            UnRegisterButtonsEvent();
            UnRegisterEventHandler();
            if (effectCamera != null)
            {
                // The camera is detached from the texture before the texture goes back to the
                // temporary pool.
                effectCamera.targetTexture = null;
            }
            if (renderTexture != null)
            {
                RenderTexture.ReleaseTemporary(renderTexture);
                renderTexture = null;
            }
            if (voiceTwenner != null)
            {
                voiceTwenner.Kill();
                voiceTwenner = null;
            }
        }

        private void ChangeCurRoleData(object _info)
        {
            RoleInfo roleInfo = _info as RoleInfo;
            // Runs only when the closed role detail belongs to the role shown here; the level is
            // then copied into every tab-13 item of DecorationMgr with the same roleItemId and
            // showLevel set.
            if (itemData.roleInfo != null)
            {
                if (roleInfo.roleItemId.Equals(itemData.roleInfo.roleItemId))
                {
                    foreach (var item in Singleton<DecorationMgr>.Instance.decorationList[13].items)
                    {
                        if (item.roleInfo != null)
                        {
                            if (roleInfo.roleItemId.Equals(item.roleInfo.roleItemId))
                            {
                                if (item.roleInfo != null)
                                {
                                    if (item.roleInfo.showLevel)
                                    {
                                        item.roleInfo.level = roleInfo.level;
                                        // Clears the role's detail red point and refreshes the
                                        // shown level text with the copied value.
                                        item.roleInfo.detailRedPoint = false;
                                        m_txt_level_Text.text = string.Format("{0}级", item.roleInfo.level);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
