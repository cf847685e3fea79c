/*
 * Runs a treasure store tab. The first SetView finds its UI nodes by path, plus a sibling
 * "TreasureVideo" node, wires up the buttons and plays an intro video sequence. The reward list
 * and buy button appear after that sequence. SetView fills each reward slot from the DecorationMgr
 * treasure product, loading a configured prefab, a configured image path or a URL picture, and
 * hides the slots it doesn't use. Playback runs PlayJinLongVideo → PreparePlayVideo → Prepared →
 * PlayBegin; when the first clip ends, PlayFinish hands off to a second player that was prepared
 * in the meantime. Update fades the content in 4.5 seconds after the sequence starts unless
 * skipping is on, and a PlayerPrefs flag remembers the skip choice.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Debug = UnityEngine.Debug;
using UnityEngine.EventSystems;
using Coffee.UIExtensions;

namespace DDZ
{
    public class UIStoreDecorationTreasure : MonoBehaviour
    {
        
        
        /// <summary>
        /// Key is the child index under itemList, filled in child order by InitView, so key i is
        /// the slot for treasureProduct.rewards[i] in both SetView and ShowItemDetail.
        /// </summary>
        public Dictionary<int, Transform> itemTransDict = new Dictionary<int, Transform>();
        
        /// <summary>
        /// SetView sets this just before InitView runs. SetShowState and OnDisable check it, so
        /// nothing touches the video players before InitView has looked them up.
        /// </summary>
        public bool initFinish;
        
        /// <summary>
        /// Found under this object's grandparent rather than under this transform, so the video
        /// view lives outside the tab's own hierarchy.
        /// </summary>
        private Transform videoNode;
        
        public CanvasGroup contentRoot_canvasGroup;
        public CanvasGroup videoNode_canvasGroup;
        
        public Transform itemList;
        
        public Transform buyNode;
        
        public Text costCountTxt;
        
        public Button btn_productBuy;
        public Button btn_productHave;
        public Button tipMaskBtn;
        public Toggle jumpToggle;
        public GameObject tipNode;
        public CanvasGroup tipNode_Group;
        
        public URLRawImage tipPic;
        public Text tipName;
        public Text tipDesc;
        public Text tip_txt_inPic;
        /// <summary>
        /// ShowItemDetail rebuilds the tip only when the index differs from this value; starting at
        /// -1 lets any valid slot index through.
        /// </summary>
        public int lastSelectIndex = -1;
        public CanvasGroup btn_productBuy_canvasGroup;
        public CanvasGroup jumpToggle_canvasGroup;
        
        private RawImage rawImg;
        private RawImage rawImg2;
        
        private VideoPlayer videoPlayer1;
        private VideoPlayer videoPlayer2;
        
        private AudioSource audioSource;
        
        /// <summary>
        /// First-frame image on the video node, shown while a clip prepares unless PreparePlayVideo
        /// is called with isAuto.
        /// </summary>
        private URLRawImage _rawImage;
        
        /// <summary>
        /// Player that PlayBegin starts. Update also waits for it to be non-null, which happens
        /// only after a clip finishes preparing.
        /// </summary>
        private VideoPlayer _vPlayer;
        /// <summary>
        /// One texture shared as the render target of both players and shown by both raw images. It
        /// is created in InitView and released in OnDestroy.
        /// </summary>
        private RenderTexture videoRender;
        /// <summary>
        /// Held false while InitView sets jumpToggle.isOn from PlayerPrefs. The listener is already
        /// registered, so this keeps that programmatic change from playing the click sound.
        /// </summary>
        public bool IsPlayToggleVoice;
        
        /// <summary>
        /// One-time setup, and its order matters. itemTransDict must be filled before
        /// RegisterButtonsEvent iterates it, and the toggle listener must exist before isOn is set.
        /// videoRender must exist before SetShowState reaches InitPlayer, which assigns it as the
        /// target texture.
        /// </summary>
        private void InitView()
        {
        
            contentRoot_canvasGroup = transform.GetComponent<CanvasGroup>();
            
            itemList = transform.Find("ContentRoot/itemList");
            
            costCountTxt = transform.Find("ContentRoot/buyNode/btn_productBuy/costCountTxt").GetComponent<Text>();
            buyNode = transform.Find("ContentRoot/buyNode");
            btn_productBuy = transform.Find("ContentRoot/buyNode/btn_productBuy").GetComponent<Button>();
            btn_productHave = transform.Find("ContentRoot/buyNode/btn_productHave").GetComponent<Button>();
            jumpToggle = transform.Find("ContentRoot/jumpToggle").GetComponent<Toggle>();
            
            tipNode = transform.Find("ContentRoot/tipNode").gameObject;
            tipNode_Group = tipNode.GetComponent<CanvasGroup>();
            tipPic = transform.Find("ContentRoot/tipNode/tipPic").GetComponent<URLRawImage>();
            tipName = transform.Find("ContentRoot/tipNode/tipName").GetComponent<Text>();
            tipDesc = transform.Find("ContentRoot/tipNode/tipDesc").GetComponent<Text>();
            tip_txt_inPic = transform.Find("ContentRoot/tipNode/clolcOrBubble/txt_inPic").GetComponent<Text>();
            tipMaskBtn = transform.Find("ContentRoot/tipMaskBtn").GetComponent<Button>();
            btn_productBuy_canvasGroup = transform.Find("ContentRoot/buyNode").GetComponent<CanvasGroup>();
            jumpToggle_canvasGroup = jumpToggle.GetComponent<CanvasGroup>();

            effectNode = transform.Find("ContentRoot/effect");
            effectCamera = effectNode.GetComponent<Camera>();
            // The effect camera node starts hidden.
            effectNode.gameObject.SetActiveEx(false);
            itemTransDict.Clear();
            for (int i = 0; i < itemList.childCount; i++)
            {
                // Slot count comes from the scene: with 6 children under itemList, keys 0 to 5 are
                // added.
                itemTransDict.Add(i, itemList.GetChild(i));
            }

            // Expects a "TreasureVideo" node two levels up; Find returns null if the hierarchy
            // differs.
            videoNode = transform.parent.parent.Find("TreasureVideo");
            
            videoNode_canvasGroup = videoNode.GetComponent<CanvasGroup>();

            rawImg = videoNode.Find("ContentRoot/PlayView").gameObject.GetComponent<RawImage>();
            rawImg2 = videoNode.Find("ContentRoot/PlayView2").gameObject.GetComponent<RawImage>();
            
            videoPlayer1 = videoNode.Find("ContentRoot/Video1/VideoPlayer").gameObject.GetComponent<VideoPlayer>();
            videoPlayer2 = videoNode.Find("ContentRoot/Video2/VideoPlayer").gameObject.GetComponent<VideoPlayer>();
            
            audioSource = videoNode.Find("ContentRoot/AudioSource").gameObject.GetComponent<AudioSource>();
            
            _rawImage = videoNode.Find("ContentRoot/videoFirstFrame").gameObject.GetComponent<URLRawImage>();
            
            audioSource.gameObject.SetActive(false);

            RegisterButtonsEvent();
            RegisterEventHandler();

           
            // A stored 1 means skip the first clip; no stored value defaults to 0, so the first
            // clip plays.
            isSkipJinLongVideo =  PlayerPrefs.GetInt("decoration_skipAni", 0) == 1;
            IsPlayToggleVoice = false;
            jumpToggle.isOn = isSkipJinLongVideo;
            IsPlayToggleVoice = true;
            // Temporary 1944x720 render texture that both video players draw into.
            videoRender = RenderTexture.GetTemporary(1944, 720); 
            // Cleared so the SetShowState call below isn't stopped by its early return; initFinish
            // is already true here, so playback starts.
            isStartPlayVideo = false;
            SetShowState();
        }

        /// <summary>
        /// Each item lambda captures its own foreach element, so every slot button opens the detail
        /// for its own key.
        /// </summary>
        private void RegisterButtonsEvent()
        {
            btn_productBuy.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                OnBtnClick();
            });

            jumpToggle.onValueChanged.AddListener((isOn) =>
            {
                if (IsPlayToggleVoice)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }
                JumpToggle(isOn);
            });

            tipMaskBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                tipNode.gameObject.SetActiveEx(false);
                tipMaskBtn.gameObject.SetActiveEx(false);
                // Also stops the LoopPlayEffect coroutine that a tabId 9 tip prefab may have
                // started.
                StopAllCoroutines();
            });

            foreach (var itemTrans in itemTransDict)
            {
                itemTrans.Value.GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    ShowItemDetail(itemTrans.Key);
                });
            }
        }

        /// <summary>
        /// Removes the listeners added for the buy button, the toggle and the item buttons in
        /// RegisterButtonsEvent.
        /// </summary>
        private void UnRegisterButtonsEvent()
        {
            btn_productBuy.onClick.RemoveAllListeners();
            jumpToggle.onValueChanged.RemoveAllListeners();
            foreach (var itemTrans in itemTransDict)
            {
                itemTrans.Value.GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }

        private void RegisterEventHandler()
        {
        }

        private void UnRegisterEventHandler()
        {
        }

        void OnEnable()
        {
            SoundMgr.Instance.PlayBGAudio("bgm_treasure");
        }

        /// <summary>
        /// Restores the hall music and clears isStartPlayVideo so the next SetView replays the
        /// sequence. Removing the handlers matters because InitPlayer and InitPlayer2 add them
        /// again on every play; without this a player would fire each callback once per earlier
        /// play.
        /// </summary>
        protected void OnDisable()
        {
            SoundMgr.Instance.PlayBGAudio("bgm_hall");
            isStartPlayVideo = false;

            if (initFinish)
            {
                videoNode_canvasGroup.alpha = 0;
                videoPlayer1.Stop();
                videoPlayer1.prepareCompleted -= Prepared;
                videoPlayer1.errorReceived -= errorReceived;
                videoPlayer1.loopPointReached -= PlayFinish;
                
                videoPlayer2.Stop();
                videoPlayer2.prepareCompleted -= Prepared2;
                videoPlayer2.errorReceived -= errorReceived2;
                videoPlayer2.loopPointReached -= PlayFinish2;
            }
        }

        /// <summary>
        /// Detaches listeners and hands back the temporary render textures.
        /// </summary>
        private void OnDestroy()
        {
            UnRegisterButtonsEvent();
            UnRegisterEventHandler();
            
            RenderTexture.ReleaseTemporary(videoRender);
            videoRender = null;
            Destroy(videoRender);

            if (effectCamera != null)
            {
                // The camera's target is cleared before renderTexture is released below.
                effectCamera.targetTexture = null;
            }

            if (renderTexture != null)
            {
                RenderTexture.ReleaseTemporary(renderTexture);
                renderTexture = null;
                Destroy(renderTexture);
            }
        }

        /// <summary>
        /// Starts the video sequence at most once per enable cycle. isStartPlayVideo blocks repeats
        /// until OnDisable clears it, and nothing happens before InitView has run.
        /// </summary>
        public void SetShowState()
        {
            if (isStartPlayVideo)
            {
                return;
            }

            if (initFinish)
            {
                PlayJinLongVideo();
                isStartPlayVideo = true;
            }
        }

        /// <summary>
        /// The first call runs InitView, which ends in SetShowState; later calls call SetShowState
        /// directly, so the sequence starts on every path. The slot contents are then rebuilt from
        /// the current treasure product.
        /// </summary>
        public void SetView()
        {
            
            
            if (!initFinish)
            {
                initFinish = true;
                InitView();
            }
            else
            {
                SetShowState();
            }
            
            tipNode.gameObject.SetActiveEx(false);
            tipMaskBtn.gameObject.SetActiveEx(false);
            
            // Hidden before the null check, so with no product the buy button stays hidden and the
            // slots keep whatever they showed before.
            btn_productBuy.gameObject.SetActiveEx(false);
            
            treasureProduct = Singleton<DecorationMgr>.Instance.treasureProduct;
            if (treasureProduct == null)
            {
                return;
            }
            
            // Shown at once only when skipping or already owned. For example, with skip off and
            // isHave false the list and buy node stay hidden until Update reveals them after 4.5
            // seconds.
            itemList.gameObject.SetActiveEx(isSkipJinLongVideo || treasureProduct.isHave);
            
            buyNode.gameObject.SetActiveEx(isSkipJinLongVideo || treasureProduct.isHave);
            costCountTxt.text = GameCommon.ConvertLongNum2DisplayStr(treasureProduct.cost.count);
            
            btn_productBuy.gameObject.SetActiveEx(!treasureProduct.isHave);
            btn_productHave.gameObject.SetActiveEx(treasureProduct.isHave);

            // Only as many rewards as there are slots are shown: with 5 rewards and 4 slots,
            // rewards 0 to 3 fill the slots and reward 4 isn't displayed.
            for (int i = 0; i < treasureProduct.rewards.Count; i++)
            {
                if (i < itemTransDict.Count)
                {
                    Transform itemTrans = itemTransDict[i];
                    URLRawImage icon = itemTrans.Find("pic").GetComponent<URLRawImage>();
                    
                    Text titleTxt = itemTrans.Find("clolcOrBubble/txt_inPic").GetComponent<Text>();

                    Transform effectNode = itemTrans.Find("effectShowNode");

                    TreasureRewards rewards = treasureProduct.rewards[i];

                    // Only tabId 4 and 2 get coloured overlay text with their own position and
                    // size; other tabs clear it, so a reused slot doesn't keep text from an
                    // earlier product.
                    if (rewards.tabId == 4)
                    {
                        titleTxt.text = "<color=" + rewards.textColor + ">" + "哈喽" + "</color>";
                        titleTxt.transform.localPosition = new Vector2(0, 0);
                        titleTxt.fontSize = 36;
                    }
                    else if (rewards.tabId == 2)
                    {
                        titleTxt.text = "<color=" + rewards.textColor + ">" + "08" + "</color>";
                        titleTxt.transform.localPosition = new Vector2(0, -2);
                        titleTxt.fontSize = 50;
                    }
                    else
                    {
                        titleTxt.text = "";
                    }
                    
                    Transform iconTransform = icon.transform;
                    
                    // Clears the effect from a previous fill, so repeated SetView calls don't
                    // stack prefabs on the icon.
                    MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(iconTransform);
                    
                    var itemKey = string.Format("item:{0}", rewards.kindId);

                    // A configured prefab wins unless tabId is 9; tabId 9 falls through to the
                    // configured image path or the reward's URL picture.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, itemKey, "prefabPath")
                        && rewards.tabId != 9
                        )
                    {
                        GameCommon.LoadPrefab(iconTransform, prefabPath, callBack: (go) =>
                        {
                            // Runs after the prefab has loaded and refreshes the parent canvas
                            // ordering so the new content sorts correctly.
                            UICanvas uICanvas = gameObject.GetComponentInParent<UICanvas>();
                            if (uICanvas != null)
                            {
                                uICanvas.ResetOrderArrayAfterInitView();
                            }
                        });
                    }
                    else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, itemKey, "imagePath"))
                    {
                        GameCommon.LoadRawImage(icon.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSize);
                    }
                    else
                    {
                        icon.ImgUrl = rewards.pic;
                        icon.imgSizeType = ImageSizeType.NativeSize;
                        
                        //预览状态下运行时加载需要这个设置
                        icon.GetComponent<Graphic>().color = Color.white;
                    }

                    // Icon scale depends on the tab: 0.07/0.08 for tab 1, 0.6 for tab 11, 0.9 for
                    // tab 2 with a dynamic picture, otherwise 0.7.
                    if (rewards.tabId == 1)
                    {
                        icon.transform.localScale = new Vector3(0.07f, 0.08f, 0f);
                    }
                    else if (rewards.tabId == 11)
                    {
                        icon.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
                    }
                    else if (rewards.tabId == 2 && !string.IsNullOrEmpty(rewards?.pic_dynamic_v2))
                    {
                        icon.transform.localScale = Vector3.one * 0.9f;
                    }
                    else
                    {
                        icon.transform.localScale = Vector3.one * 0.7f;
                    }

                    // The slot's effectShowNode is hidden each time the slot is filled.
                    effectNode.gameObject.SetActiveEx(false);

                    itemTrans.gameObject.SetActiveEx(true);
                }
            }

            // Hides the slots past the reward count: with 3 rewards and 6 slots, slots 3 to 5 are
            // hidden.
            for (int i = treasureProduct.rewards.Count; i < itemTransDict.Count; i++)
            {
                itemTransDict[i].gameObject.SetActiveEx(false);
            }
        }

        //跳过动画
        public void JumpToggle(bool isOn)
        {
            // Saved so InitView restores the choice on the next setup. The new value also takes
            // effect wherever the flag is read next: Update, Prepared2, the PlayBegin tween and
            // later SetView calls.
            PlayerPrefs.SetInt("decoration_skipAni", isOn ? 1 : 0);
            isSkipJinLongVideo = isOn;
        }

        /// <summary>
        /// Records analytics, checks the glory balance, then asks DecorationMgr to buy the product
        /// and refresh the treasure data.
        /// </summary>
        private void OnBtnClick()
        {
            type = "zbclockbuy";
            enumType = GAHelper.GAEventName.zbtreasureget;
            
            MonoSingleton<EvmeTia.GAManager>.Instance.track("DecorationTreasureTabBuy");
            //记录zbtreasureget事件
            MonoSingleton<GAHelper>.Instance.TrackExchangeClick(treasureProduct.productId);
            
            if (treasureProduct != null)
            {
                if (treasureProduct.cost != null)
                {
                    var count = treasureProduct.cost.count;
                    // The cost must not exceed glory: a cost of 500 against 300 glory opens
                    // UIStoreToolsJump and stops here, while an equal amount goes on to buy.
                    if (count > UserData.Instance.glory)
                    {
                        MonoSingleton<UI.DDZUIMgr>.Instance.OpenWindow<UI.UIStoreToolsJump>();
                        return;
                    }

                    // The success event is sent once the balance check passes, before the purchase
                    // request is made.
                    MonoSingleton<GAHelper>.Instance.TrackExchangeSuccess(type, treasureProduct.productId);

                    // The purchase goes first, then GetDecorationTreasure asks for the treasure
                    // data again.
                    Singleton<DecorationMgr>.Instance.BuyDecorationTreasureItem(treasureProduct.productId, count);
                    Singleton<DecorationMgr>.Instance.GetDecorationTreasure();
                }
            }
            else
            {
                Debug.LogError("ERROR " + System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.FullName + " -> " + 
                               new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + " : 可购买的物品没有 productId : " + MonoSingleton<BagMgr>.Instance.bagOrStoreCurType + " : " +  JsonMapper.ToJson(treasureProduct));
            }
          
        }

        /// <summary>
        /// Moves the shared tip node under the chosen slot, 230 units above it, and fills it from
        /// that reward. A prefab, the configured image path or the URL picture is used, with config
        /// text overriding the reward's own name and description. Unlike SetView, a configured
        /// prefab is used here for tabId 9 too.
        /// </summary>
        public void ShowItemDetail(int index)
        {
          
            if (lastSelectIndex != index)
            {
                StopAllCoroutines();
                
                tipPic.transform.localScale = Vector3.one;
                
                // Only one tip node exists, so selecting another slot moves it rather than
                // creating a new one.
                tipNode.transform.SetParent(itemTransDict[index]);
                tipNode.transform.localPosition = new Vector3(0f, 230, 0f);

                var rewardData = treasureProduct.rewards[index];
                Transform iconTransform = tipPic.transform;

                // Removes any prefab loaded for an earlier tip and clears its URL image before the
                // new content loads.
                GameCommon.DestroyAllChild(iconTransform);
                tipPic.ClearImgUrl();
                var itemKey = $"item:{rewardData.kindId}";
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, itemKey, "prefabPath"))
                {
                    tipPic.gameObject.SetActiveEx(true);
                    GameCommon.LoadPrefab(iconTransform, prefabPath, callBack: (go) =>
                    {
                        UICanvas uICanvas = gameObject.GetComponentInParent<UICanvas>();
                        if (uICanvas != null)
                        {
                            uICanvas.ResetOrderArrayAfterInitView();
                        }
                        
                        // For tabId 9 the loaded prefab's "xia_baozha/BG_an" child is hidden if
                        // present, and the prefab is toggled in a loop.
                        if (rewardData.tabId == 9)
                        {
                            Transform parent = go.transform.Find("xia_baozha/BG_an");
                            if (parent != null)
                            {
                                parent.gameObject.SetActiveEx(false);
                            }
                            StartCoroutine(LoopPlayEffect(go));
                        }
                    });
                }
                else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, itemKey, "imagePath"))
                {
                    tipPic.gameObject.SetActiveEx(true);
                    GameCommon.LoadRawImage(tipPic.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSizeScale);
                }
                else
                {
                    tipPic.gameObject.SetActiveEx(true);
                    tipPic.ImgUrl = rewardData.pic;
                    tipPic.imgSizeType = ImageSizeType.NativeSize;
                }

                // A configured noUnitName replaces the reward's displayName, and a configured desc
                // likewise replaces its desc.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var noUnitName, itemKey, "noUnitName"))
                {
                    tipName.text = noUnitName;
                }
                else
                {
                    tipName.text = rewardData.displayName;
                }
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var desc, itemKey, "desc"))
                {
                    tipDesc.text = desc;
                }
                else
                {
                    tipDesc.text = rewardData.desc;
                }
                
                // Same overlay rules as the slot in SetView, but with larger font sizes (50 and 56
                // instead of 36 and 50).
                if (rewardData.tabId == 4)
                {
                    tip_txt_inPic.text = "<color=" + rewardData.textColor + ">" + "哈喽" + "</color>";
                    tip_txt_inPic.transform.localPosition = new Vector2(0, 0);
                    tip_txt_inPic.fontSize = 50;
                }
                else if (rewardData.tabId == 2)
                {
                    tip_txt_inPic.text = "<color=" + rewardData.textColor + ">" + "08" + "</color>";
                    tip_txt_inPic.transform.localPosition = new Vector2(0, -2);
                    tip_txt_inPic.fontSize = 56;
                }
                else
                {
                    tip_txt_inPic.text = "";
                }
               
                
                tipNode_Group.alpha = 1;

                // tabId 9 tips are drawn at 0.6 scale; every other tab keeps the full scale set at
                // the start of this method.
                if (treasureProduct.rewards[index].tabId == 9)
                {
                    tipPic.transform.localScale = Vector3.one * 0.6f;
                }
                else
                {
                    tipPic.transform.localScale = Vector3.one;
                }

                tipMaskBtn.gameObject.SetActiveEx(true);
                tipNode.gameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Shows the effect for 2 seconds, hides it, then starts a new run. StartCoroutine runs the
        /// new run up to its first yield at once, so the object is re-enabled in the same frame.
        /// This repeats until StopAllCoroutines is called.
        /// </summary>
        IEnumerator LoopPlayEffect(GameObject effect)
        {
            effect.SetActiveEx(true);
            yield return new WaitForSeconds(2f);
            effect.SetActiveEx(false);
            StartCoroutine(LoopPlayEffect(effect));
        }


        /// <summary>
        /// Hooks the first clip's callbacks, routes audio track 0 to the shared AudioSource and
        /// renders into videoRender. PlayJinLongVideo calls it on each non-skip play, and OnDisable
        /// removes the handlers.
        /// </summary>
        private void InitPlayer(VideoPlayer videoPlayer)
        {
            videoPlayer.prepareCompleted += Prepared;
            videoPlayer.errorReceived += errorReceived;
            videoPlayer.loopPointReached += PlayFinish;
            videoPlayer.source = VideoSource.Url;
            videoPlayer.waitForFirstFrame = false;
            videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
            videoPlayer.SetTargetAudioSource(0, audioSource);

            videoPlayer.targetTexture = videoRender;
            
            Debug.Log("=============================>InitPlayer");
        }

        /// <summary>
        /// Once the first clip is ready, the second clip starts preparing while the first plays, so
        /// it can take over when PlayFinish fires.
        /// </summary>
        private void Prepared(VideoPlayer videoPlayer)
        {
            Debug.Log("=============================>Prepared Complete  " + videoPlayer.transform.parent.name);
            InitPlayer2(videoPlayer2);
            PreparePlayVideo(videoPlayer2, Application.streamingAssetsPath + "/Video/jinlong2.mp4", "");
            _vPlayer = videoPlayer;
            PlayBegin();
        }

        /// <summary>
        /// Switches to the second player when the first clip reaches its end. rawImg2 shows its
        /// texture and becomes opaque; playback starts directly rather than through PlayBegin.
        /// </summary>
        private void PlayFinish(VideoPlayer source)
        {
            Debug.Log("=============================>PlayFinish "+ source.transform.parent.name);
            _vPlayer = videoPlayer2;
            rawImg2.texture = videoPlayer2.texture;
            rawImg2.color = new Color(1, 1, 1, 1);
            _vPlayer.Play();
        }

        void errorReceived(VideoPlayer source, string message)
        {
            QDebug.LogError("Error : " + message);
        }

        /// <summary>
        /// Same setup as InitPlayer, but with the second clip's handlers.
        /// </summary>
        private void InitPlayer2(VideoPlayer videoPlayer)
        {
            videoPlayer.prepareCompleted += Prepared2;
            videoPlayer.errorReceived += errorReceived2;
            videoPlayer.loopPointReached += PlayFinish2;
            videoPlayer.source = VideoSource.Url;
            videoPlayer.waitForFirstFrame = false;
            videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
            videoPlayer.SetTargetAudioSource(0, audioSource);

            videoPlayer.targetTexture = videoRender;
            
            Debug.Log("=============================>InitPlayer");
        }

        /// <summary>
        /// Starts the second clip only when skipping. Otherwise it stays prepared and waiting for
        /// PlayFinish.
        /// </summary>
        private void Prepared2(VideoPlayer videoPlayer)
        {
            Debug.Log("=============================>Prepared Complete  " + videoPlayer.transform.parent.name);
            if (isSkipJinLongVideo)
            {
                _vPlayer = videoPlayer;
                PlayBegin();
            }
        }

        private void PlayFinish2(VideoPlayer source)
        {
        }
        void errorReceived2(VideoPlayer source, string message)
        {
            QDebug.LogError("Error : " + message);
        }

        /// <summary>
        /// Resets the 4.5-second reveal timer and hides the video and all content. Without skip the
        /// first clip is prepared, which in turn prepares the second; with skip the second clip is
        /// prepared directly. firstTime is taken here, so Update's delay counts from this call, not
        /// from when playback starts.
        /// </summary>
        public void PlayJinLongVideo()
        {
            firstTime = Time.realtimeSinceStartup;
            uiInit = false;
            videoNode_canvasGroup.alpha = 0;
            rawImg.color = new Color(1, 1, 1, 0);
            rawImg2.color = new Color(1, 1, 1, 0);
            contentRoot_canvasGroup.alpha = 0;
            btn_productBuy_canvasGroup.alpha = 0;
            jumpToggle_canvasGroup.alpha = 0;
            if (!isSkipJinLongVideo)
            {
                InitPlayer(videoPlayer1);
                PreparePlayVideo(videoPlayer1, Application.streamingAssetsPath + "/Video/jinlong.mp4", "", true);
            }
            else
            {
                InitPlayer2(videoPlayer2);
                PreparePlayVideo(videoPlayer2, Application.streamingAssetsPath + "/Video/jinlong2.mp4", "");
            }
        }

        /// <summary>
        /// Sets the URL and starts asynchronous preparation; prepareCompleted later calls Prepared
        /// or Prepared2. The first-frame image shows only when isAuto is false. An empty firstFrame
        /// leaves its ImgUrl unchanged, and the AudioSource stays off until PlayBegin.
        /// </summary>
        public void PreparePlayVideo(VideoPlayer videoPlayer, string url, string firstFrame, bool isAuto = false)
        {
            Debug.Log("=============================>PreparePlayVideo");
            videoPlayer.url = url;
            _rawImage.gameObject.SetActive(!isAuto);
            audioSource.gameObject.SetActive(false);

            if (!string.IsNullOrEmpty(firstFrame))
            {
                _rawImage.ImgUrl = firstFrame;
            }

            videoPlayer.Prepare();
        }

        /// <summary>
        /// Needs _vPlayer to be set by a prepared callback. Release drops the shared texture's old
        /// contents before the new clip draws into it, and MarkRestoreExpected marks that loss of
        /// contents as expected.
        /// </summary>
        private void PlayBegin()
        {
            Debug.Log("=============================>PlayBegin");
            
            audioSource.gameObject.SetActive(true);
            rawImg.texture = videoRender;
            rawImg2.texture = videoRender;
            
            _vPlayer.targetTexture.Release();
            _vPlayer.targetTexture.MarkRestoreExpected();
            _vPlayer.Play();
            videoNode_canvasGroup.alpha = 1;

            SoundMgr.Instance.PlayVoice("treasureclip");

            float startValue = 0f;
            // The tween only serves as a 0.1 s delay before rawImg becomes visible. When skipping,
            // all content appears at that point as well; otherwise the content is left for Update
            // to reveal.
            DOTween.To(() => startValue, x => startValue = x, 10, 0.1f).OnComplete(() =>
            {
                if (isSkipJinLongVideo)
                {
                    rawImg.color = new Color(1, 1, 1, 1);
                    rawImg2.color = new Color(1, 1, 1, 0);
                    contentRoot_canvasGroup.alpha = 1;
                    btn_productBuy_canvasGroup.alpha = 1;
                    jumpToggle_canvasGroup.alpha = 1;
                }
                else
                {
                    rawImg.color = new Color(1, 1, 1, 1);
                    rawImg2.color = new Color(1, 1, 1, 0);
                }
            });
        }


        /// <summary>
        /// Reveals the content once per play, 4.5 seconds after PlayJinLongVideo, and only when not
        /// skipping and after a player has started. uiInit stops it from firing again.
        /// </summary>
        void Update()
        {
            if (_vPlayer != null && videoPlayer1 != null && !isSkipJinLongVideo && !uiInit)
            {
                if (Time.realtimeSinceStartup - firstTime > 4.5f)
                {
                    uiInit = true;
                    btn_productBuy_canvasGroup.alpha = 0;
                    jumpToggle_canvasGroup.alpha = 0;
                    itemList.gameObject.SetActiveEx(true);

                    buyNode.gameObject.SetActiveEx(true);
                    // The three fades run one after another, 0.5 s each, so content, buy button
                    // and toggle are fully shown 1.5 s after the reveal starts.
                    contentRoot_canvasGroup.DOFade(1, 0.5f).OnComplete(() =>
                    {
                        btn_productBuy_canvasGroup.DOFade(1, 0.5f).OnComplete(() =>
                        {
                            jumpToggle_canvasGroup.DOFade(1, 0.5f);
                        });
                    });
                }
            }
        }
        
        public Camera effectCamera;
        public RenderTexture renderTexture;
        

        public Transform effectNode;
        
        public bool isStartPlayVideo;
        public VideoPlayer lastVideoPlayer;
        private string type;
        private GAHelper.GAEventName enumType;

        /// <summary>
        /// Realtime stamp from PlayJinLongVideo that Update measures the 4.5-second reveal from.
        /// </summary>
        public float firstTime;
        public bool uiInit;
        public TreasureProduct treasureProduct;
        /// <summary>
        /// The default is replaced in InitView by the value stored in PlayerPrefs.
        /// </summary>
        public bool isSkipJinLongVideo = true;
    }
}
