/*
 * Drives the left-hand detail panel of the decoration store. A show event carries a
 * DecorationShowItem: ShowView activates the panel and SetDate runs Init once, then fills in the
 * name, description, price, picture and extras for the item's type. BagMgr.bagOrStoreCurType, the
 * current tab, decides which sub-nodes appear, how the picture is scaled and placed, and which
 * analytics label a purchase sends. Effect items are instantiated, cached by kind id, drawn by an
 * offscreen camera into a RenderTexture and replayed by a chain of coroutines. OnDisable and
 * OnDestroy stop the loops, tweens and listeners and release the texture.
 */
using DG.Tweening;
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
 
namespace DDZ.UI
{
    /// <summary>
    /// 道具商店左侧物品详情
    /// </summary>
    public class UIStoreDecorationItemDetail : MonoBehaviour
    {
        /// <summary>
        /// Scales and positions applied to the picture once the short delay in SetDate ends, chosen
        /// by tab. Pendants get 0.4 at (50,80), scenes 0.16, user heads 1.3 and every other tab 1;
        /// all except pendants sit at (0,30).
        /// </summary>
        private Vector3 normalScale = Vector3.one; 
        private Vector3 pandantScale = new Vector3(0.4f,0.4f,1);          
        private Vector3 sceneScale = new Vector3(0.16f,0.16f,1);          
        private Vector3 headScale = new Vector3(1.3f,1.3f,1);          
        private Vector3 normalPosition = new Vector3(0,30,0);          
        private Vector3 pandantPosition = new Vector3(50,80,0);          

        /// <summary>
        /// 计时器父节点
        /// </summary>
        public GameObject commonObj;
        /// <summary>
        /// 倒计时节点
        /// </summary>
        public GameObject limitNode;
        /// <summary>
        /// 计时器文本显示
        /// </summary>
        public Text limitTime;
        /// <summary>
        /// 气泡框父节点
        /// </summary>
        public GameObject clolcOrBubble;
        /// <summary>
        /// 气泡框父节点
        /// </summary>
        public Text txt_inPic;
        /// <summary>
        /// 节点
        /// </summary>
        public GameObject multiProduct;
        /// <summary>
        /// 节点oneProduct
        /// </summary>
        public GameObject oneProduct;
        /// <summary>
        /// 跳转场景节点
        /// </summary>
        public GameObject sceneObj;
        /// <summary>
        /// 描述
        /// </summary>
        public Text txt_desc;
        /// <summary>
        /// 标题
        /// </summary>
        public Text txt_name;
        /// <summary>
        /// 头像URL
        /// </summary>
        public RawImage pic_RawImage;
        /// <summary>
        /// 头像URL
        /// </summary>
        public URLRawImage headPic;
        /// <summary>
        /// 图片URL
        /// </summary>
        public URLRawImage pic_Url;
        /// <summary>
        /// 购买按钮
        /// </summary>
        public Button btn_productBuy;
        /// <summary>
        /// 跳转场景按钮
        /// </summary>
        public Button scene_btn;
        /// <summary>
        /// 价格
        /// </summary>
        public Text costCountTxt;
        /// <summary>
        /// 单位
        /// </summary>
        public Text units;
        /// <summary>
        /// 选项1
        /// </summary>
        public Toggle toggle_product1;
        /// <summary>
        /// 选项2
        /// </summary>
        public Toggle toggle_product2;
        /// <summary>
        /// 特效节点
        /// </summary>
        public Transform effectNode;
        /// <summary>
        /// 特效相机
        /// </summary>
        public Camera effectCamera;
        /// <summary>
        /// 特效渲染节点输出
        /// </summary>
        public Transform effectShowNode;
        /// <summary>
        /// 特效渲染输出图
        /// </summary>
        public RawImage effectShow;

        /// <summary>
        /// 声音直邮UI父节点
        /// </summary>
        public RectTransform voiceNode;
        /// <summary>
        /// 声音触发按钮
        /// </summary>
        public Button voiceBtn;
        /// <summary>
        /// 声音直邮的语言文本内容
        /// </summary>
        public Text voice_text;
        /// <summary>
        /// 商品数据
        /// </summary>
        public DecorationShowItem itemData;
        /// <summary>
        /// 选项1/2的数值
        /// </summary>
        public int selectProduct;
        /// <summary>
        /// 循环播放效果
        /// </summary>
        public bool loopPlayEffect;
        /// <summary>
        /// 初始化阈
        /// </summary>
        public bool initFinish;

        /// <summary>
        /// 缓存已加载气泡框特效预制体
        /// </summary>
        private Dictionary<int, GameObject> bbEffectDict;
        private string effectPath;
        /// <summary>
        /// A 256x256 temporary texture the effect camera draws into. SetEffectCamera requests it
        /// and OnDestroy releases it.
        /// </summary>
        public RenderTexture renderTexture;
        /// <summary>
        /// Kind id of the latest effect load request. LoadEffectFromPool returns early when the
        /// same id is requested again before its prefab is cached, so repeated selections don't
        /// start a second load.
        /// </summary>
        public int lastLoadId;
        private Coroutine _coroutine;
        /// <summary>
        /// Random source for UpdateFontTexture. It calls rd.Next(1, 3), which yields only 1 or 2 as
        /// the index into fontImgs.
        /// </summary>
        System.Random rd = new System.Random();
        public string[] fontImgs = new string[] {
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_2.png",
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_3.png",
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi257.png"
        };
        private int rdIndex = 1;
        /// <summary>
        /// Checked by UpdateFontTexture for a texture at the chosen index before it starts an
        /// asynchronous load.
        /// </summary>
        private Dictionary<int, Texture> fontTextureDict;
        /// <summary>
        /// Taken from the first matching effect and kept. Because it is a shared material, a
        /// texture set on it shows on every renderer that uses it.
        /// </summary>
        private Material fontSharedMaterial;
        /// <summary>
        /// When false, SelectProduct skips the click sound. SetDate clears it around its own change
        /// to the toggle, so resetting the option stays silent.
        /// </summary>
        public bool IsPlayToggleVoice = false;
        /// <summary>
        /// 缓存的头像材质
        /// </summary>
        public Material headMaterial;

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void Init()
        {
            // Every child is located by a fixed hierarchy path. If a child is renamed, Find
            // returns null and the following .gameObject or GetComponent call throws, so these
            // paths must match the prefab.
            commonObj = transform.Find("common").gameObject;
             
            //倒计时节点
            limitNode = transform.Find("common/limitNode").gameObject;
            //倒计时文本显示
            limitTime = transform.Find("common/limitNode/limitTime").GetComponent<Text>();
            //头像URL
            pic_RawImage = transform.Find("common/pic").GetComponent<RawImage>();
            //头像URL
            pic_Url = transform.Find("common/pic").GetComponent<URLRawImage>();
            //描述
            txt_desc = transform.Find("common/desc").GetComponent<Text>();
            //标题
            txt_name = transform.Find("common/name").GetComponent<Text>();
            //购买按钮
            btn_productBuy = transform.Find("common/btn_productBuy").GetComponent<Button>();
            //价格
            costCountTxt = transform.Find("common/btn_productBuy/costCountTxt").GetComponent<Text>();

            //节点
            multiProduct = transform.Find("common/multiProduct").gameObject;
            //选项1
            toggle_product1 = transform.Find("common/multiProduct/toggle_product1").GetComponent<Toggle>();
            //选项2
            toggle_product2 = transform.Find("common/multiProduct/toggle_product2").GetComponent<Toggle>();
            //节点oneProduct
            oneProduct = transform.Find("common/oneProduct").gameObject;
            //单位
            units = transform.Find("common/oneProduct/units").GetComponent<Text>();

            //头像URL
            headPic = transform.Find("common/headPic").GetComponent<URLRawImage>();

            //气泡
            clolcOrBubble = transform.Find("clolcOrBubble").gameObject;
            //气泡框父节点
            txt_inPic = transform.Find("clolcOrBubble/txt_inPic").GetComponent<Text>();

            //跳转场景节点
            sceneObj = transform.Find("scene").gameObject;
            //跳转场景按钮
            scene_btn = transform.Find("scene/scene_btn").GetComponent<Button>();


            //特效节点
            effectNode = transform.Find("effect");
            //特效相机
            effectCamera = effectNode.GetComponent<Camera>();
            //特效渲染节点输出
            effectShowNode = transform.Find("effectShowNode");
            // Shows the effect camera's render texture inside the UI.
            effectShow = transform.Find("effectShowNode/effectShow").GetComponent<RawImage>();

            //声音直邮UI父节点
            voiceNode = transform.Find("voiceNode").GetComponent<RectTransform>();
            //声音触发按钮
            voiceBtn = transform.Find("voiceNode/voice_btn").GetComponent<Button>();
            //声音直邮的语言文本内容
            voice_text = transform.Find("voiceNode/voice_text").GetComponent<Text>();

            // These run once because SetDate guards Init with initFinish, so listeners are never
            // added twice. SetEffectCamera depends on effectCamera and effectShow, which are found
            // above.
            RegisterButtonsEvent();
            RegisterEventHandler();
            LoadHeadMetarial();
            SetEffectCamera();
        }

        /// <summary>
        /// 添加按钮事件
        /// </summary>
        private void RegisterButtonsEvent()
        {
            scene_btn.onClick.AddListener(OpenSceneView);
            voiceBtn.onClick.AddListener(PlayVoiceText);
            btn_productBuy.onClick.AddListener(() =>
            {
                OnBtnClick();
            });
            // Each toggle passes itself so SelectProduct can tell which option turned on. When one
            // toggle switches on, the other's off event is ignored there.
            toggle_product1.onValueChanged.AddListener((isOn) =>
            {
                SelectProduct(toggle_product1, isOn);
            });
            toggle_product2.onValueChanged.AddListener((isOn) =>
            {
                SelectProduct(toggle_product2, isOn);
            });
        }

        /// <summary>
        /// Called from OnDestroy. It clears every runtime listener on these controls, not only the
        /// ones added in RegisterButtonsEvent.
        /// </summary>
        private void UnRegisterButtonsEvent()
        {
            scene_btn.onClick.RemoveAllListeners();
            voiceBtn.onClick.RemoveAllListeners();
            btn_productBuy.onClick.RemoveAllListeners();
            toggle_product1.onValueChanged.RemoveAllListeners();
            toggle_product2.onValueChanged.RemoveAllListeners();
        }

        /// <summary>
        /// Registration happens in Init rather than OnEnable, so the handlers stay subscribed while
        /// the panel is hidden and can reactivate it. ShowView takes the item as its argument.
        /// </summary>
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_STORE_DECORATION_DETAIL_SHOW, ShowView);
            EventCenter.Instance.Register(UIEventType.UI_STORE_DECORATION_DETAIL_HIDE, HideView);
        }

        /// <summary>
        /// Passes the same method groups that were registered, so EventCenter can match and remove
        /// them. This runs only from OnDestroy.
        /// </summary>
        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_DECORATION_DETAIL_SHOW, ShowView);
            EventCenter.Instance.Unregister(UIEventType.UI_STORE_DECORATION_DETAIL_HIDE, HideView);

        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="item"></param>
        public void SetDate(DecorationShowItem item)
        {
            // Lazy initialisation: the first SetDate call finds the nodes and wires events, so a
            // show event works even if Init was never called from outside.
            if (!initFinish)
            {
                initFinish = true;
                Init();
            }

            // itemData has to be set before toggle_product1.isOn is changed below. That change
            // calls SelectProduct synchronously, and SelectProduct reads itemData.cost. The
            // picture's scale is also reset to zero here, which keeps it hidden until the delayed
            // tween applies the tab's scale.
            itemData = item;
            //重置上一次的缩放
            pic_Url.transform.localScale = Vector3.zero;
            //价格
            costCountTxt.text = GameCommon.ConvertLongNum2DisplayStr(item.cost.count);
            //是否有其他选项
            multiProduct.SetActiveEx(item.otherProduct != null);
            oneProduct.SetActiveEx(item.otherProduct == null);
            // A two-option item shows both toggles, each labelled with its own units.
            if (item.otherProduct != null)
            {
                //其他选项单位转化
                toggle_product1.transform.Find("Label").GetComponent<Text>().text = item.units;
                toggle_product2.transform.Find("Label").GetComponent<Text>().text = item.otherProduct.units;
                // Assigning isOn raises onValueChanged only when the value actually changes. If
                // toggle_product1 is already on, no event fires, and selectProduct keeps its
                // earlier value.
                IsPlayToggleVoice = false;
                toggle_product1.isOn = true;
                IsPlayToggleVoice = true;
            }
            else
            {
                // A single-option item always buys option 1.
                selectProduct = 1;
            }
            //单位转化
            units.text = item.units;
            //计时器节点显示
            limitNode.SetActive(!string.IsNullOrEmpty(item.timeLimitDesc));
            //倒计时限制
            limitTime.text = "限时售卖 " + item.timeLimitDesc;
            //图片链接
            Transform decorateTr = pic_Url.transform;
            // Removes any dynamic effect a previous item attached to the picture before a new one
            // may be added.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(decorateTr);
            //设置头像图片大小，玩家道具
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene || MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.UserHead)
            {
               // Scene and user-head pictures keep their native size. Every other tab uses a fixed
               // 200x200 box.
               pic_Url.imgSizeType = ImageSizeType.NativeSize;
            }
            else
            {
               pic_Url.imgSizeType = ImageSizeType.None;
               pic_Url.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
            }
            // Clears the previous URL so an image from the last item isn't left showing when this
            // item has no picture source.
            pic_Url.ClearImgUrl();
            //优先使用资源配置表的数据
            string key = string.Format("item:{0}", item.kindId);
            // Config items are keyed by kind id, for example kindId 1005 looks up "item:1005". If
            // the entry exists but lacks noUnitName or desc, that text keeps the previous item's
            // value.
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out BaseConfigItem item_info, key))
            {   //道具显示名称
                if (item_info.TryGetString(out string item_name, "noUnitName"))
                {
                    txt_name.text = item_name;
                }
                //道具描述信息
                if (item_info.TryGetString(out string item_desc, "desc"))
                {
                    txt_desc.text = item_desc;
                }
                //动态资源
                if (item_info.TryGetString(out string prefabPath, "prefabPath") && item.tabId != (int)DecorationType.Prop)
                {
                    // An item with a prefabPath plays an animated effect. The sortingOrder of the
                    // Canvas on the nearest UICanvasLayer ancestor is passed along, and that
                    // ancestor must exist or the lookup throws.
                    pic_Url.gameObject.SetActiveEx(true);
                    int layer = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                    MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(layer, decorateTr, item.kindId, prefabPath);
                }
                //静态资源
                else if (item_info.TryGetString(out string imagePath, "imagePath"))
                {
                    // This branch also runs when a prefabPath exists but the item is a Prop, so
                    // props always use their static imagePath.
                    pic_Url.gameObject.SetActiveEx(true);
                    GameCommon.LoadRawImage(pic_Url.transform.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize);
                }
            }
            else//没有在资源配置表中优先取odin配置的或者fds配置的图片
            {
                // Items without a config entry fall back to the display data carried by the item
                // itself.
                txt_desc.text = item.desc;
                txt_name.text = item.displayName;
                pic_Url.gameObject.SetActiveEx(true);
                //服务器更新的odin的pic优先,没有则用fds上传的图片
                //获取小类图片
                string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(
                    item.kindId.ToString());
                // A locally stored picture for the kind id takes priority over any URL.
                if (!string.IsNullOrEmpty(localPicPath))
                {
                    GameCommon.LoadRawImage(pic_Url.transform.GetComponent<RawImage>(), localPicPath, ImageSizeType.None);
                }
                else
                {
                    // pic_yuan is used when it is non-empty; otherwise pic is used.
                    pic_Url.ImgUrl = string.IsNullOrEmpty(item.pic_yuan) ? item.pic : item.pic_yuan;
                }

            }

            // The player's own avatar, loaded from their URL, appears only on the emoji and
            // pendant tabs.
            headPic.gameObject.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Emoji
                || MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Pendant);
            headPic.ImgUrl = UserData.Instance.purl;


            // The tween animates a throwaway value from 0 to 10 and acts only as a 0.05-second
            // timer. Its OnComplete sets the picture's scale and position from the tab at
            // completion time, not at call time. If SetDate runs twice within that window, both
            // completions fire.
            var startValue = 0f;
            DOTween.To(() => startValue,
                    (x) => startValue = x, 10, 0.05f)
                .OnComplete(() =>
                {
                    if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Pendant)
                    {
                        pic_Url.transform.localScale = pandantScale;
                        pic_Url.transform.localPosition = pandantPosition;
                    }
                    else if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene)
                    {
                        pic_Url.transform.localScale = sceneScale;
                        pic_Url.transform.localPosition = normalPosition;
                    }
                    else if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.UserHead)
                    {
                        pic_Url.transform.localScale = headScale;
                        pic_Url.transform.localPosition = normalPosition;
                    }
                    else
                    {
                        pic_Url.transform.localScale = normalScale;
                        pic_Url.transform.localPosition = normalPosition;
                    }
                });

            // Clock and bubble tabs show sample text inside the picture, then DecorationMgr
            // applies the item's text colour for its kind id.
            clolcOrBubble.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Clock
                || MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Bubble
                );
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Clock)
            {
                // Clock sample text is 40pt. Its y offset is 28, or 32 when pic_dynamic_v2 is set.
                txt_inPic.text = "哈喽";
                Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(txt_inPic, item.textColor,item.kindId);
                txt_inPic.transform.localPosition = new Vector2(0, string.IsNullOrEmpty(item?.pic_dynamic_v2)?28:32);
                txt_inPic.fontSize = 40;
            }
            else if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Bubble)
            {
                // Bubble sample text is 46pt at a fixed y offset of 28.
                txt_inPic.text = "08";
                Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(txt_inPic, item.textColor,item.kindId);
                txt_inPic.transform.localPosition = new Vector2(0, 28);
                txt_inPic.fontSize = 46;
            }

            // The scene-preview button serves both the 2D and the 3D scene tabs.
            sceneObj.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene || MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Scene3d);

            // 特效
            effectNode.gameObject.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Effect);
            // SetEffectShow below sets these two nodes again using the same condition.
            effectShowNode.gameObject.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Effect);

            // 声音指令
            voiceNode.gameObject.SetActiveEx(MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Voice);
            voice_text = transform.Find("voiceNode/voice_text").GetComponent<Text>();  //voice文本

            // These three depend on itemData being assigned above. SetEffectShow reads kindId, and
            // SetVoiceShow reads voiceInfo on voice tabs.
            SetEffectShow();
            SetVoiceShow();
            SetHeadMetarial();
        }
        /// <summary>
        /// 设置特效相机输出属性
        /// </summary>
        public void SetEffectCamera()
        {   //创建特效相机输出
            // Called once from Init. The initial Render gives the RawImage content straight away;
            // afterwards the enabled camera keeps drawing into the texture. SetNativeSize sizes
            // effectShow to 256x256.
            renderTexture = RenderTexture.GetTemporary(256, 256, 0);
            effectCamera.targetTexture = renderTexture;
            effectCamera.Render();
            effectShow.texture = renderTexture;
            effectShow.SetNativeSize();
            RenderTexture.active = renderTexture;
        }

        /// <summary>
        /// 显示特效
        /// </summary>
        public void SetEffectShow()
        {
            // 先停掉协程

            StopAllCoroutines();
            // StopAllCoroutines ends the loop started for the previous item before every cached
            // effect is hidden. This way only the current item's effect is visible.
            if (null == bbEffectDict)
            {
                bbEffectDict = new Dictionary<int, GameObject>();
            }
            // 先全部关闭，再显示当前使用的效果
            foreach (var item in bbEffectDict)
            {
                item.Value.SetActiveEx(false);
            }

            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Effect)
            {
                // The prefab load callback reads loopPlayEffect to decide whether to start looping
                // when the prefab arrives.
                loopPlayEffect = true;
                int id = itemData.kindId;
                LoadEffectFromPool(id);
                effectNode.gameObject.SetActiveEx(true);
                effectShowNode.gameObject.SetActiveEx(true);
            }
            else
            {
                loopPlayEffect = false;
                effectNode.gameObject.SetActiveEx(false);
                effectShowNode.gameObject.SetActiveEx(false);
            }
        }

        public void LoadEffectFromPool(int id)
        {
            // A cached effect starts looping at once. Otherwise the prefab path is read from
            // config and loaded asynchronously.
            if (bbEffectDict.ContainsKey(id))
            {
                _coroutine = StartCoroutine(LoopPlayEffect(bbEffectDict[id]));
            }
            else
            {
                // Blocks a second load while the same id is still pending. lastLoadId is updated
                // even when config has no prefabPath.
                if (lastLoadId == id)
                    return;
                lastLoadId = id;
                string key = string.Format("item:{0}", id);
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prafabPath, key, "prefabPath"))
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadItem<GameObject>(prafabPath, go =>
                    {
                        // The callback may arrive after the panel is gone, so it checks both the
                        // loaded asset and effectNode.
                        if (go != null && effectNode != null)
                        {
                            GameObject itemEffect = Instantiate(go, effectNode);
                            if (itemEffect != null)
                            {
                                //设置特效层级只能渲染到UI2层
                                var trans = itemEffect.GetComponentsInChildren<Transform>(true);
                                if (trans != null)
                                {
                                    for (int i = 0; i < trans.Length; i++)
                                    {
                                        trans[i].gameObject.layer = LayerMask.NameToLayer("UI2");
                                    }
                                }

                                // Fixed scale and offset for every effect under effectNode.
                                itemEffect.transform.localScale = Vector3.one * 1.2f;
                                itemEffect.transform.localPosition = new Vector3(0, -50, 500);
                                itemEffect.layer = LayerMask.NameToLayer("UI2");

                                if (null != bbEffectDict)
                                {
                                    // The effect is cached whether or not it plays now, so
                                    // selecting the same kind again reuses it.
                                    if (!bbEffectDict.ContainsKey(id))
                                    {
                                        bbEffectDict.Add(id, itemEffect);
                                    }
                                }
                                // The effect plays only if its item is still selected. For
                                // example, select kind 7 and then kind 9 before 7 finishes
                                // loading: 7 is cached and hidden, and 9 plays when it arrives.
                                if (loopPlayEffect && itemData != null && itemData.kindId == id)
                                {
                                    _coroutine = StartCoroutine(LoopPlayEffect(itemEffect));
                                }
                                else
                                {
                                    itemEffect.SetActiveEx(false);
                                }
                            }
                        }
                    }, false);
                }
            }
        }

        /// <summary>
        /// One cycle: possibly swap the font texture, show the effect for 2 seconds, hide it, then
        /// start a fresh copy of this coroutine. The chain only ends through StopAllCoroutines in
        /// SetEffectShow or OnDisable.
        /// </summary>
        private IEnumerator LoopPlayEffect(GameObject effect)
        {
            yield return StartCoroutine(UpdateFontTexture(effect));
            effect.SetActiveEx(true);
            yield return new WaitForSeconds(2f);
            effect.SetActiveEx(false);
            _coroutine = StartCoroutine(LoopPlayEffect(effect));
        }

        /// <summary>
        /// Only effects whose name contains the marker get a random font texture, at index 1 or 2.
        /// A cached texture is applied at once. Otherwise the load callback applies it later,
        /// possibly after the effect is already shown. The final yield delays the caller by one
        /// frame.
        /// </summary>
        public IEnumerator UpdateFontTexture(GameObject effect)
        {
            rdIndex = rd.Next(1, 3);
            if (effect.transform.name.Contains("2023_newyear"))
            {
                if (fontSharedMaterial == null)
                {
                    // Found by a fixed child path inside the effect, so a differently built prefab
                    // with the marker in its name would throw here.
                    fontSharedMaterial = effect.transform.Find("juanzhou_Ani/juanzhou_zi/zi").GetComponent<MeshRenderer>().sharedMaterial;
                }
                if (null == fontTextureDict)
                {
                    fontTextureDict = new Dictionary<int, Texture>();
                }

                var mainTex = Shader.PropertyToID("_MainTex");

                if (fontTextureDict.ContainsKey(rdIndex))
                {
                    fontSharedMaterial.SetTexture(mainTex, fontTextureDict[rdIndex]);
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(fontImgs[rdIndex], typeof(Texture), (loadImage) =>
                    {
                        if (loadImage != null)
                        {
                            fontSharedMaterial.SetTexture(mainTex, loadImage as Texture);
                        }
                    });
                }
            }

            yield return null;
        }

        public void LoadHeadMetarial()
        {
            // Preloads the avatar material at Init so SetHeadMetarial can usually apply it without
            // waiting.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/uiavatar/lobbyavatar.mat", typeof(Material), (material) =>
            {
                if (material != null)
                {
                    headMaterial = (Material)material;
                }
            });
        }

        /// <summary>
        /// 设置头像材质
        /// </summary>
        public void SetHeadMetarial()
        {
            // Only the user-head tab gets the avatar material. Every other tab sets it back to
            // null, the RawImage default.
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.UserHead) //头像
            {
                if (headMaterial != null)
                {
                    pic_RawImage.material = headMaterial;
                }
                else
                {
                    // Used if the preload hasn't finished yet; the callback stores the material
                    // and also applies it.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/uiavatar/lobbyavatar.mat", typeof(Material), (material) =>
                    {
                        if (material != null)
                        {
                            headMaterial = (Material)material;
                            pic_RawImage.material = headMaterial;
                        }
                    });
                }
            }
            else
            {
                pic_RawImage.material = null;
            }
        }

        public bool isPlayVoice;
        /// <summary>
        /// 设置语音直邮的显示
        /// </summary>
        public float voice_text_lenth;
        /// <summary>
        /// Cleared by SetVoiceShow, OnDisable and OnDestroy.
        /// </summary>
        public Tweener voiceTwenner;
        /// <summary>
        /// The clip started by PlayVoiceText. SetVoiceShow stops it when the next item is shown.
        /// </summary>
        public string lastVoiceName;
        public void SetVoiceShow()
        {
            // Stops the previous item's scroll and sound before showing the new item.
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

            // Hidden first, then shown again only on the voice tab, with the button visible and
            // the text waiting for a press. voiceInfo must be present on voice items.
            voiceNode.gameObject.SetActiveEx(false);
            if (MonoSingleton<BagMgr>.Instance.bagOrStoreCurType == (int)DecorationType.Voice) //语音直邮
            {
                voiceNode.gameObject.SetActiveEx(true);
                voiceBtn.gameObject.SetActiveEx(true);
                voice_text.gameObject.SetActiveEx(false);
                voice_text.text = itemData.voiceInfo.ledMsg;
            }
        }
        /// <summary>
        /// 语音触发按钮的点击事件
        /// </summary>
        public void PlayVoiceText()
        {
            // The button stays hidden while the voice plays. SetLayoutHorizontal resizes the text
            // to its content immediately, and the text is placed at the node's right edge, at x
            // equal to the node's width and y 200.
            voiceBtn.gameObject.SetActiveEx(false);
            voice_text.gameObject.SetActiveEx(true);
            voice_text.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            voice_text.GetComponent<RectTransform>().anchoredPosition = new Vector2(voiceNode.rect.width, 200);
            // After 0.1 seconds the clip name is built from the integer returned for voiceIdx; for
            // example, 12 gives "table_voice_all_0_chat_12". The width is measured again, and the
            // text slides linearly over 1.5 seconds from the right edge to minus its own width. A
            // 600-wide node and 300-wide text moves from 600 to -300. The button returns when the
            // slide completes.
            GameCommon.DelayExecute(0.1f, obj =>
            {
                int voiceIdx = CommonTools.GetIntFromStringEnding(itemData.voiceInfo.voiceIdx);
                string voiceName = $"table_voice_all_0_chat_{voiceIdx}";
                if (!string.IsNullOrEmpty(voiceName))
                {
                    SoundMgr.Instance.PlayVoice(voiceName);
                    lastVoiceName = voiceName;
                }
                voice_text_lenth = voice_text.GetComponent<RectTransform>().rect.width;
                voice_text.GetComponent<RectTransform>().anchoredPosition = new Vector2(voiceNode.rect.width, 200);
                voiceTwenner = voice_text.GetComponent<RectTransform>().DOAnchorPosX(-voice_text_lenth, 1.5f).SetEase(Ease.Linear);
                voiceTwenner.onComplete += () =>
                {
                    voiceBtn.gameObject.SetActiveEx(true);
                };
            });
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public void ShowView(object param)
        {
            // A null argument hides the panel. An argument of any other type fails the cast and
            // throws.
            DecorationShowItem item = (DecorationShowItem)param;
            if (item == null)
            {
                HideView();
            }
            else
            {
                gameObject.SetActiveEx(true);
                SetDate(item);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void HideView()
        {
            // Deactivating triggers OnDisable, which stops the effect loop and the voice scroll.
            gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Purchase label chosen per tab in OnBtnClick and sent with TrackExchangeSuccess. A tab
        /// not listed in the switch keeps the label from the previous click.
        /// </summary>
        private string type="";
        private GAHelper.GAEventName enumType;
        //选项点击事件
        private void SelectProduct(Toggle toogle, bool isOn)
        {
            // The click sound plays only for user changes; see IsPlayToggleVoice.
            if(IsPlayToggleVoice)
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Only "on" events act. The choice is mirrored into StoreMgr.decoration_selectProduct,
            // and the price text switches to that option's cost.
            if (toogle == toggle_product1 && isOn)
            {
                selectProduct = 1;
                MonoSingleton<StoreMgr>.Instance.decoration_selectProduct = 1;
                costCountTxt.text = GameCommon.ConvertLongNum2DisplayStr(itemData.cost.count);
            }
            else if (toogle == toggle_product2 && isOn)
            {
                selectProduct = 2;
                MonoSingleton<StoreMgr>.Instance.decoration_selectProduct = 2;
                // Option 2 needs otherProduct, and its toggle is shown only when otherProduct
                // exists.
                costCountTxt.text = GameCommon.ConvertLongNum2DisplayStr(itemData.otherProduct.cost.count);
            }
        }

        /// <summary>
        /// 兑换按钮点击
        /// </summary>
        private void OnBtnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Each tab sets its own analytics label and tracking event. Scene and Scene3d share
            // the same label.
            switch ((DecorationType)MonoSingleton<BagMgr>.Instance.bagOrStoreCurType)
            {
                case DecorationType.Clock:
                    type = "zbclockbuy";
                    enumType = GAHelper.GAEventName.zbclockget;
                    MonoSingleton<GAManager>.Instance.track("DecorationClockTabBuy"); 
                    break;
                case DecorationType.HeadFrame:
                    enumType = GAHelper.GAEventName.zbframeget;
                    type = "zbframebuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationAvatarBoxTabBuy");
                    break;
                case DecorationType.Bubble:
                    enumType = GAHelper.GAEventName.zbdialogboxget;
                    type = "zbdialogboxbuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationBubbleTabBuy");

                    break;
                case DecorationType.Emoji:
                    enumType = GAHelper.GAEventName.zbemojiget;
                    type = "zbemojibuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationMagicTabBuy");

                    break;
                case DecorationType.Pendant:
                    enumType = GAHelper.GAEventName.zbaccessoryget;
                    type = "zbaccessorybuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationMagicTabBuy");

                    break;
                case DecorationType.UserHead:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbheadbuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationHeadTabBuy");

                    break;
                case DecorationType.Effect:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbeffectbuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationEffectTabBuy");

                    break;
                case DecorationType.Voice:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbvoicebuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationVoiceTabBuy");

                    break;
                case DecorationType.Scene:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbscenebuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationSceneTabBuy");

                    break;
                case DecorationType.Scene3d:
                    enumType = GAHelper.GAEventName.zbheadget;
                    type = "zbscenebuy";
                    MonoSingleton<GAManager>.Instance.track("DecorationSceneTabBuy");

                    break;
            }
            //兑换点击埋点(装饰)
            MonoSingleton<GAHelper>.Instance.TrackExchangeClick(itemData.productId);
            if (itemData != null)
            {
                // The chosen option's price is checked against UserData.glory. For a cost of 500
                // with 300 glory, the jump window opens and nothing is bought; an exact match is
                // allowed. The ?. check only guards against a missing cost object.
                if (selectProduct == 1 && itemData.cost?.count != null)
                {
                    int bCount = itemData.cost.count;
                    if (bCount > UserData.Instance.glory)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreToolsJump>();
                        return;
                    }
                    //兑换成功埋点(装饰)
                    MonoSingleton<GAHelper>.Instance.TrackExchangeSuccess(type, itemData.productId);
                    // The purchase is sent with the option's product id, its price and the item id
                    // of the currency it costs.
                    Singleton<DecorationMgr>.Instance.BuyDecorationItem(itemData.productId, bCount, itemData.cost.itemId);

                }
                else if (selectProduct == 2 && itemData.otherProduct?.cost?.count != null)
                {
                    // The second option uses otherProduct's own product id, price and currency.
                    int bCount = itemData.otherProduct.cost.count;
                    if (bCount > UserData.Instance.glory)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreToolsJump>();
                        return;
                    }
                    //兑换成功埋点(装饰)
                    MonoSingleton<GAHelper>.Instance.TrackExchangeSuccess(type, itemData.otherProduct.productId);
                    Singleton<DecorationMgr>.Instance.BuyDecorationItem(itemData.otherProduct.productId, bCount, itemData.otherProduct.cost.itemId);

                }
            }
            else
            {
                // Logs the tab and the item serialised as JSON.
                Debug.LogError("ERROR " + System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " : 可购买的物品没有 productId : " + MonoSingleton<BagMgr>.Instance.bagOrStoreCurType + " : " + LitJson.JsonMapper.ToJson(itemData));
            }
        }


        /// <summary>
        /// Tracks the preview, stores the kind id on DecorationMgr, then opens the scene preview
        /// window.
        /// </summary>
        public void OpenSceneView()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<GAHelper>.Instance.TrackExchangeShow("zbscenebuy3");
            Singleton<DecorationMgr>.Instance.ClickInStoreScenceKindid = itemData.kindId;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISenceProductShowView>();
        }

        private void OnEnable()
        {

        }
        private void OnDisable()
        {
            // Ends the effect loop; a later SetEffectShow restarts it. Killing the tween before it
            // completes skips its onComplete, so voiceBtn stays hidden until SetVoiceShow shows it
            // again.
            StopAllCoroutines();
            if (voiceTwenner != null)
            {
                voiceTwenner.Kill();
                voiceTwenner = null;
            }
        }

        void OnDestroy()
        {
            UnRegisterButtonsEvent();
            UnRegisterEventHandler();
            // The camera is detached from its target before the temporary texture is released, so
            // it no longer draws into a returned texture.
            if (effectCamera != null)
            {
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
    }

}
