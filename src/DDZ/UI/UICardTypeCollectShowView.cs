/*
 * Shows the collected card-type screen: a horizontally scrolling list of collected entries, a
 * stats panel for the selected one, and its effect animation drawn off-screen into a RawImage.
 * initView binds the controls and then loads the effect rig asynchronously. RefreshUI builds the
 * cells and jumps to the selected entry only after that rig, its camera and its render texture
 * exist. A selection runs through OnUpdateSelected, which fills the stats and starts a coroutine
 * that plays the cached effect or loads it first. It also schedules a DOTween timer that swaps the
 * render back for the replay button once the effect's show time has passed.
 */
using DDZ.PostProcessCustom;
using DG.Tweening;
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UICardTypeCollectShowView : UIBaseView
    {
        private Transform ui_Image;
        private Transform ui_Image1;
        private Text ui_huCount;
        private Text ui_hubeishu;
        private Text ui_shenglv;
        private Text ui_yingqu;
        private Transform ui_Content;
        private UISoundButton ui_btn_close;
        private UISoundButton ui_btn_play;
        private GameObject effectParent;
        private Transform effectCanvas;
        private Camera effectCamera;
        private RawImage effectShow;
        /// <summary>
        /// Temporary texture from Unity's pool that the effect camera draws into and effectShow
        /// displays; it is released in OnDestroy.
        /// </summary>
        private RenderTexture renderTexture;
        /// <summary>
        /// Pending timer that brings the replay button back after an effect's show time. It is
        /// killed before each new selection so an older timer cannot hide a newer render.
        /// </summary>
        private Sequence playEffectSeq;
        /// <summary>
        /// Index of the "UI2" layer, resolved in initView. The effect canvas and every object in
        /// each effect clone are moved onto it.
        /// </summary>
        private int LayerUI;
        /// <summary>
        /// Static cache of instantiated effect clones, keyed by effect path and shared by all
        /// instances. OnDestroy sets it to null and initView recreates it, so a reopened view
        /// starts with an empty cache.
        /// </summary>
        private static Dictionary<string, GameObject> effectDict;
        private string cellPath = "UI/Prefabs/View/CardTypeCollect/UICardTypeCollectShowCell.prefab";
        private string effectPath = "UI/Prefabs/View/CardTypeCollect/UICardTypeCollectEffect.prefab";

        public override void initView()
        {
            LayerUI = LayerMask.NameToLayer("UI2");

            ui_Image = transform.Find("ContentRoot/ui_Image");
            ui_Image1 = transform.Find("ContentRoot/ui_Image/ui_Image1");
            ui_huCount = transform.Find("ContentRoot/Image_1/titleContent/ui_huCount").GetComponent<Text>();
            ui_hubeishu = transform.Find("ContentRoot/Image_1/titleContent/ui_hubeishu").GetComponent<Text>();
            ui_shenglv = transform.Find("ContentRoot/Image_1/titleContent/ui_shenglv").GetComponent<Text>();
            ui_yingqu = transform.Find("ContentRoot/Image_1/titleContent/ui_yingqu").GetComponent<Text>();
            ui_Content = transform.Find("ContentRoot/ScrollView/Viewport/ui_Content");
            ui_btn_close = transform.Find("ContentRoot/ui_btn_close").GetComponent<UISoundButton>();
            ui_btn_play = transform.Find("ContentRoot/ui_btn_play").GetComponent<UISoundButton>();
            ui_btn_close.AddListener(OnBtnClose, "btn_click_negative");
            ui_btn_play.AddListener(OnBtnPlay);
            effectShow = transform.Find("ContentRoot/ui_Image/ui_RawImage").GetComponent<RawImage>();            
            // The render view stays hidden until UpdateCollectInfo shows it for a selected entry.
            effectShow.gameObject.SetActiveEx(false);
            // The cache is created only when none exists, so clones cached by another live
            // instance are kept.
            if (effectDict == null)
            {
                effectDict = new Dictionary<string, GameObject>();
            }
            // 特效所在摄像机
            SetEffectCamera();                       
        }

        private void SetEffectCamera()
        {
            // Loads the effect rig prefab asynchronously; all the setup below, including building
            // the list, waits for this callback.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(effectPath, typeof(GameObject), (UnityEngine.Object obj) => {
                // The this == null test uses Unity's destroyed-object check, so a view that closed
                // before loading finished does nothing.
                if (obj == null || this == null) { return; }
                GameObject ddzUIMgr = GameObject.Find("DDZUIManager");
                // The rig is parented to the object named DDZUIManager, not to this view, which is
                // why OnDestroy destroys it explicitly.
                effectParent = GameObject.Instantiate((obj as GameObject), ddzUIMgr.transform);
                effectCanvas = effectParent.transform.Find("Canvas");
                effectCanvas.gameObject.layer = LayerUI;
                effectCamera = effectParent.transform.Find("Camera").GetComponent<Camera>();
                effectCamera.transform.GetComponent<PostProcessCustom.PostProcessCustom>().enabled = false;
                // 画质需要特殊设置,否则画面显示不全
                effectCamera.allowHDR = MonoSingleton<UISettingMgr>.Instance.Quality < 2;
                // Quality values below 2 get an HDR texture and an HDR camera; all other values
                // get an ARGB32 texture. Both textures are 980 by 452.
                if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                {
                    // 图片宽高比~15:7                    
                    RenderTextureDescriptor renderTextureDes = new RenderTextureDescriptor(980, 452, RenderTextureFormat.DefaultHDR);
                    renderTexture = RenderTexture.GetTemporary(renderTextureDes);
                }
                else
                {
                    // 图片宽高比~15:7                    
                    RenderTextureDescriptor renderTextureDes = new RenderTextureDescriptor(980, 452, RenderTextureFormat.ARGB32);
                    renderTexture = RenderTexture.GetTemporary(renderTextureDes);
                }
                // The camera draws into the texture instead of the screen, and effectShow displays
                // that texture at its native 980 by 452 size.
                effectCamera.targetTexture = renderTexture;
                // 只在此处主动调用一次相机渲染
                effectCamera.Render();
                // The clear flags and background are set after the one explicit Render call, so
                // that first frame still uses the prefab's own camera settings.
                effectCamera.clearFlags = CameraClearFlags.SolidColor;
                effectCamera.backgroundColor = new Color(0,0,0,1);

                effectShow.texture = renderTexture;
                effectShow.SetNativeSize();
                // The list is built only here, after the rig exists, because selecting an entry
                // plays effects under effectCanvas.
                RefreshUI();
            }, false);
        }

        /// <summary>
        /// Fills the stats panel for the entry whose fan equals key and starts its effect. The
        /// replay button and ui_Image1 are hidden and the render is shown while the effect plays;
        /// the timer in OnUpdateSelected reverses this.
        /// </summary>
        private void UpdateCollectInfo(string key)
        {
            // 播放按钮
            ui_btn_play.gameObject.SetActiveEx(false);
            ui_Image1.gameObject.SetActiveEx(false);
            // 渲染画面
            effectShow.gameObject.SetActiveEx(true);

            // A key that matches no entry gives index 0, so the first entry's stats are shown.
            int index = GetEffectIndex(key);
            CardTypeCollectItem info = MonoSingleton<UICardTypeCollectMgr>.Instance.collectedInfos[index];
            ui_huCount.text = string.Format("胡牌局数:{0}次", info.pc);
            // The maximum-multiplier line is shown only when the manager's play mode counts as a
            // XueLiu room.
            if (MonoSingleton<RoomMgr>.Instance.isXueLiuRoom(MonoSingleton<UICardTypeCollectMgr>.Instance.playMode))
            {
                ui_hubeishu.gameObject.SetActiveEx(true);
                ui_hubeishu.text = string.Format("最大倍数:{0}倍", info.mm);
            }
            else
            {
                ui_hubeishu.gameObject.SetActiveEx(false);
            }                
            // wr is a fraction, so a value of 0.45 is shown as 45%.
            ui_shenglv.text = string.Format("牌型胜率:{0}%", info.wr * 100);
            ui_yingqu.text = "最大赢取:" + GameCommon.ConvertLongNum2DisplayStrNew(info.mw);
            // 当前牌型特效路径
            string fxPath;
            FxName.CardTypeCollectEffect.TryGetValue(info.fan, out fxPath);
            // When no effect path is mapped, the stats are still updated but no effect starts.
            if (string.IsNullOrEmpty(fxPath))
            {
                return;
            }
            // Stops any earlier effect coroutine so its pending wait cannot hide the newly shown
            // effect.
            StopAllCoroutines();
            // 启动yield动态加载
            StartCoroutine(PlayEffectFromPool(fxPath));
            PlayMusic();
        }

        private void PlayMusic()
        {
        }

        /// <summary>
        /// 加载Resource动态加载
        /// </summary>
        /// <param name="path"></param>
        private void LoadEffect(string path)
        {
            // If the path is already cached, any running effect coroutine is stopped and playback
            // restarts from the cache without issuing a load.
            if (effectDict.ContainsKey(path))
            {
                // 关闭迭代
                StopAllCoroutines();
                StartCoroutine(PlayEffectFromPool(path));
                return;
            }
            // Loads asynchronously; the callback adds a hidden clone under effectCanvas to the
            // cache.
            MonoSingleton<ResourceMgr>.Instance.LoadEffCardCollect<GameObject>(path, (GameObject go) => {
                // These checks skip the clone when the view has been torn down (canvas gone, or
                // cache nulled by OnDestroy) or when another load for the same path finished
                // first.
                if (effectCanvas != null && go != null && effectDict != null && !effectDict.ContainsKey(path))
                {
                    var clone = GameObject.Instantiate(go, effectCanvas);
                    Set3DeffectLayer(clone.transform);
                    clone.SetActive(false);
                    if (effectDict != null)
                    {
                        if (clone != null)
                        {
                            // A second load of the same path is skipped above, so the key is
                            // new here.
                            effectDict.Add(path, clone);
                        }
                    }
                    string curPath;
                    FxName.CardTypeCollectEffect.TryGetValue(MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo.fan, out curPath);
                    // The clone is played only if the current selection still maps to this path;
                    // otherwise it just stays cached and hidden.
                    if (curPath == path)
                    {
                        StartCoroutine(PlayEffectFromPool(path));
                    }
                }
            }, false);
        }
        /// <summary>
        /// 设置3d渲染图层
        /// </summary>
        /// <param name="parent"></param>
        private void Set3DeffectLayer(Transform parent)
        {
            // Passing true includes inactive children and the root itself, so every object in the
            // clone ends up on LayerUI.
            Transform[] childTrans = parent.GetComponentsInChildren<Transform>(true);
            for (int i = 0, length = childTrans.Length; i < length; i++)
            {
                childTrans[i].gameObject.layer = LayerUI;
            }
        }
        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="effectName"></param>
        private IEnumerator PlayEffectFromPool(string effectName)
        {
            // 隐藏所有
            foreach(var item in effectDict.Values)
            {
                // Hides every cached clone first so only one effect is visible at a time.
                item.SetActiveEx(false);
            }
            // For a cached effect, this resets its transform, replays its Animator state and Spine
            // animations from the start, plays its voice, and hides it after the show time. For an
            // uncached effect, it starts a load that runs this coroutine again when done.
            if (effectDict.ContainsKey(effectName))
            {
                GameObject obj = effectDict[effectName];
                obj.transform.localPosition = Vector3.zero;
                // On every play the effect is placed at the canvas origin and scaled to 0.7.
                obj.transform.localScale = Vector3.one * 0.7f;
                obj.SetActive(true);
                string aniName = GetAnimatorName(effectName);
                // Only paths listed in GetAnimatorName have an Animator state to replay; other
                // effects rely on their Spine components alone.
                if (aniName != "")
                {
                    Animator animator = obj.GetComponent<Animator>();
                    if (animator != null)
                    {
                        // Layer 0 at normalized time 0 restarts the state even if it is already
                        // playing.
                        animator.Play(aniName, 0, 0);
                    }
                    else
                    {
                        Debug.LogError("no ani");
                    }
                }
                DealSkeletonGraphicAndAnimation(obj);
                string key = MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo.fan;
                // The show time and voice come from the current selection's fan, not from
                // effectName. A missing time entry gives 0, so the effect hides almost at once.
                FxName.CardTypeCollectTime.TryGetValue(key, out var showTime);
                FxName.CardTypeCollectVoice.TryGetValue(key, out var audioName);
                SoundMgr.Instance.PlayVoiceForCardCollect(audioName);
                yield return new WaitForSeconds(showTime);
                obj.SetActive(false);
            }
            else
            {
                // The effect is not cached yet, so LoadEffect plays it once loaded if it is still
                // the selected effect.
                LoadEffect(effectName);
                yield break;
            }
        }

        /// <summary>
        /// Restarts every Spine component in the clone, inactive ones included. UI SkeletonGraphic
        /// and scene SkeletonAnimation components are handled separately because their animation
        /// data is reached differently.
        /// </summary>
        private void DealSkeletonGraphicAndAnimation(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            // skeletongrphic -- ui用
            // 横竖版播放
            SkeletonGraphic[] skeleton = obj.GetComponentsInChildren<SkeletonGraphic>(true);
            for (int i = 0; i < skeleton.Length; i++)
            {
                DealSkeletonGraphic(skeleton[i]);
            }
            // skeletonanimation --场景3D用
            // 横竖版播放
            SkeletonAnimation[] skeletonAni = obj.GetComponentsInChildren<SkeletonAnimation>(true);
            for (int i = 0; i < skeletonAni.Length; i++)
            {
                DealSkeletonAnimation(skeletonAni[i]);
            }
        }

        /// <summary>
        /// Sets track 0 to a non-looping animation. With exactly one animation it plays that one.
        /// Otherwise it checks the first two and plays the first whose name lacks "pad"; for
        /// example, [A_pad, A] plays A. If both names contain "pad", the track is left as it was.
        /// </summary>
        private void DealSkeletonGraphic(SkeletonGraphic skeleton)
        {
            if (skeleton == null)
            {
                return;
            }
            // The wanted variant is fixed to the non-pad one.
            string aspectRatioStr = "normal_ani";
            if (skeleton!= null)
            {
                var anis = skeleton.SkeletonData.Animations.Items;
                if (anis.Length == 1)
                {
                    skeleton.AnimationState.SetAnimation(0, anis[0], false);
                }
                else {
                    for (int j = 0; j < 2; j++)
                    {
                        var ConAni = anis[j];
                        string aniAspect;
                        if (ConAni.Name.Contains("pad"))
                        {
                            aniAspect = "pad_ani";
                        }
                        else
                        {
                            aniAspect = "normal_ani";
                        }
                        if (aniAspect.Equals(aspectRatioStr))
                        {
                            skeleton.AnimationState.SetAnimation(0, anis[j], false);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the same choice as DealSkeletonGraphic for SkeletonAnimation, but scans the whole
        /// list and plays the first animation whose name lacks "pad". With exactly one animation,
        /// that one plays whatever its name.
        /// </summary>
        private void DealSkeletonAnimation(SkeletonAnimation skeAni)
        {
            if (skeAni == null)
            {
                return;
            }
            if (skeAni!=null)
            {
                string aspectRatioStr = "normal_ani";
                ExposedList<Spine.Animation> animationList = skeAni.skeleton.Data.Animations;
                if (animationList.Count == 1) {
                    string aniName = "";
                    // The ExposedList is enumerated only to reach its single item.
                    foreach (var item in animationList)
                    {
                        aniName = item.Name;
                    }
                    skeAni.AnimationState.SetAnimation(0, aniName, false);
                    return;
                }
                foreach (var ani in animationList)
                {                    
                    string aniAspect;
                    if (ani.Name.Contains("pad"))
                    {
                        aniAspect = "pad_ani";
                    }
                    else
                    {
                        aniAspect = "normal_ani";
                    }
                    if (aniAspect.Equals(aspectRatioStr))
                    {
                        skeAni.AnimationState.SetAnimation(0, ani.Name, false);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Maps an effect path to the Animator state to replay, comparing paths case-insensitively.
        /// Any path not listed returns an empty string, which makes PlayEffectFromPool skip the
        /// Animator.
        /// </summary>
        private string GetAnimatorName(string name)
        {
            string aniName = "";
            if (name.Equals("DDZ_XL_QiXingGaoZhao/DDZ_XL_QiXingGaoZhao.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_XL_QiXingGaoZhao";
            }
            else if (name.Equals("DDZ_XL_BaWangZhiLuan/DDZ_XL_BaWangZhiLuan.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_XL_BaWangZhiLuan";
            }
            else if (name.Equals("DDZ_ShiQuanShiMei/DDZ_ShiQuanShiMei.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_ShiQuanShiMei_Ani1";
            }
            else if (name.Equals("DDZ_7_JiaoYangSiHuo/DDZ_7_JiaoYangSiHuo.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_XL_JiaoYangSiHuo";
            }
            else if(name.Equals("DDZ_XL_WuHuSiHai/DDZ_XL_WuHuSiHai.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_7_WuHuSiHai_An";
            }
            else if (name.Equals("DDZ_XL_dishunshuanglong/DDZ_XL_dishunshuanglong.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_XL_dishunshuanglong";
            }
            else if (name.Equals("DDZ_7_wuguangshise/DDZ_7_wuguangshise.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_7_wuguangshise_normal";
            }
            else if (name.Equals("DDZ_PaiXing_WeiZhenSiFang/DDZ_PaiXing_WeiZhenSiFang.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_PaiXing_WeiZhenSiFang_normal";
            }
            else if (name.Equals("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_PaiXing_Lang";
            }
            else if (name.Equals("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_bigbang_BaiHu_Animation";
            }
            else if (name.Equals("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_bigbang_Long_01";
            }
            else if (name.Equals("DDZ_xiyou_2lianzha/DDZ_xiyou_2lianzha.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_xiyou_2lianzha";
            }
            else if (name.Equals("DDZ_xiyou_3lianzha/DDZ_xiyou_3lianzha.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_xiyou_3lianzha";
            }
            else if (name.Equals("DDZ_xiyou_4lianzha/DDZ_xiyou_4lianzha.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_xiyou_4lianzha";
            }
            else if (name.Equals("DDZ_xiyou_5lianzha/DDZ_xiyou_5lianzha.prefab", System.StringComparison.OrdinalIgnoreCase))
            {
                aniName = "DDZ_xiyou_5lianzha";
            }
            return aniName;
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void RefreshUI()
        {
            // Sizes the scroll content to fit the cells, then loads one cell per collected entry.
            int length = MonoSingleton<UICardTypeCollectMgr>.Instance.collectedInfos.Count;
            // 宽度至少980,每个牌型占150
            int newWidth = Mathf.Max(980, 150 * length);
            // For example, 10 entries give a width of max(980, 1500) = 1500 and 5 entries give
            // 980. The height is kept as it was.
            float oldHeight = ui_Content.GetComponent<RectTransform>().sizeDelta.y;
            ui_Content.GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, oldHeight);
            for (int i = 0; i < length; ++i)
            {
                // Copies the loop variable so each callback reads its own entry.
                int index = i;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cellPath, typeof(GameObject), (UnityEngine.Object obj) => {
                    if (obj == null) { return; }
                    // If the content root is gone, the loaded object is destroyed with
                    // DestroyImmediate and no cell is made.
                    if (ui_Content == null)
                    {
                        DestroyImmediate(obj);
                        return;
                    }
                    // Instantiated with worldPositionStays set to true; position and scale are
                    // then reset so the cell is not left at a world-derived offset.
                    GameObject targetObj = GameObject.Instantiate(obj as GameObject,ui_Content,true);
                    targetObj.TryAddComponent<UICardTypeCollectShowCell>().InitCellData(MonoSingleton<UICardTypeCollectMgr>.Instance.collectedInfos[index]);
                    targetObj.transform.localPosition = Vector3.zero;
                    targetObj.transform.localScale = Vector3.one;
                }, false);
            }
            // 跳转到上次的位置
            JumpTo(MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo.fan);
        }
        /// <summary>
        /// 对应key的位置
        /// </summary>
        /// <param name="key"></param>
        private void JumpTo(string key)
        {
            // 左移i*150
            int index = GetEffectIndex(key);
            // Scrolls so the entry's 150-wide slot ends at the 980 right edge, never past 0. For
            // example, index 10 gives min(0, 980 - 1650) = -670, while index 3 gives min(0, 380) =
            // 0, so early entries leave the list unscrolled.
            int newX = Mathf.Min(0, 980 - 150 * (index + 1));
            Vector3 oldPos = ui_Content.localPosition;
            oldPos = new Vector3(newX, oldPos.y, oldPos.z);
            ui_Content.localPosition = oldPos;
            // Also plays the selected entry's effect.
            OnUpdateSelected();
        }

        /// <summary>
        /// Linear search by fan that returns the first match, or 0 when nothing matches or the list
        /// is empty.
        /// </summary>
        private int GetEffectIndex(string key)
        {
            int index = 0;
            for (int i = 0; i < MonoSingleton<UICardTypeCollectMgr>.Instance.collectedInfos.Count; i++)
            {
                if (key == MonoSingleton<UICardTypeCollectMgr>.Instance.collectedInfos[i].fan)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// 刷新选中对应的Item信息
        /// </summary>
        private void OnUpdateSelected()
        {
            // Reads the selection from the manager, so it behaves the same whether called directly
            // or through the UpdateCollectCardTypeShow event.
            string key = MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo.fan;
            string fxPath;
            FxName.CardTypeCollectEffect.TryGetValue(key, out fxPath);
            // An entry without an effect path changes nothing, not even the stats.
            if (string.IsNullOrEmpty(fxPath))
            {
                return;
            }
            // Killing the previous timer stops it from hiding the render of this new effect.
            if (playEffectSeq != null)
            {
                playEffectSeq.Kill();
            }
            // 加载读取牌型数据和播放特效
            UpdateCollectInfo(key);
            // Uses the same show time as the coroutine's wait, so the replay button comes back as
            // the effect hides; a missing entry means 0.
            FxName.CardTypeCollectTime.TryGetValue(key, out var showTime);
            playEffectSeq = DOTween.Sequence(); playEffectSeq.AppendInterval(showTime);
            playEffectSeq.AppendCallback(() => 
            {
                // 播放按钮
                if (ui_btn_play)
                {
                    // These implicit bool tests use Unity's destroyed-object check, in case the
                    // objects are gone when the timer fires.
                    ui_btn_play.gameObject.SetActiveEx(true);
                }
                if (ui_Image1)
                {
                    ui_Image1.gameObject.SetActiveEx(true);
                }
                if (effectShow)
                {
                    effectShow.gameObject.SetActiveEx(false);                    
                }
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDestroy()
        {
            // base.OnDestroy要在之前,否则报错
            MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo = null;
            // The coroutines and the timer are stopped before the cache and the rig go away, so
            // neither touches destroyed clones.
            StopAllCoroutines();
            if (playEffectSeq != null)
            {
                playEffectSeq.Kill();
            }
            // The cached clones are hidden and then the static cache is dropped. The clones live
            // under effectParent and are removed when it is destroyed.
            foreach (var item in effectDict.Values)
            {
                item.SetActiveEx(false);
            }            
            effectDict = null;
            if (effectParent != null)
            {
                DestroyImmediate(effectParent);
            }
            if (effectCamera != null)
            {
                // The camera is detached from the texture before the texture goes back to the
                // pool.
                effectCamera.targetTexture = null;
            }            
            // 把RenderTexture放进渲染池
            if (renderTexture != null)
            {
                RenderTexture.ReleaseTemporary(renderTexture);
                renderTexture = null;
            }
            base.OnDestroy();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void OnAddListener()
        {
            // Lets other code change the selection through this event; it is paired with the
            // Unregister in OnRemoveListener.
            EventCenter.Instance.Register(EventDefine.UpdateCollectCardTypeShow, OnUpdateSelected);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventDefine.UpdateCollectCardTypeShow, OnUpdateSelected);
        }
        private void OnBtnClose()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICardTypeCollectShowView>();
        }
        private void OnBtnPlay()
        {
            GameCommon.ColorDebug("tester say ui_btn_play");
            // Replays the effect for the current selection.
            OnUpdateSelected();
        }
    }
}
