/*
 * Picks and shows the game table background. It chooses between a 3D table, a texture loaded from
 * resources, a texture downloaded from a URL, and a built-in default table texture, based on the
 * decoration currently selected in DecorationMgr. Awake caches the default texture and runs
 * RefreshTableBg once. After that the view reacts only to EventCenter events, which are registered
 * in OnEnable and removed in OnDisable. Most paths end in RefreshTableBg or ShowDefaultBg, which
 * write to the single RawImage imageBg and set its colour to white. A sliding transition with
 * effect prefabs plays when the table cloth changes, and a lock stops a second run from starting
 * while one is still moving.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
namespace DDZ.UI
{
    /// <summary>
    /// Needs a child named imgBg that holds both a RawImage and a URLRawImage, and a child named
    /// imgBg_local that holds an Image. If either is missing, Awake or the refresh paths throw a
    /// NullReferenceException.
    /// </summary>
    public class UIBackgroundView : UIBaseView
    {
        private const string PATH_TABLE_BG_01 = "Extend/Item/Icon/Table/table_D.png";

        private const string PATH_TABLE_BG_DefendingAnchor = "UI/Atlas/backgrounds/table_bg_defendAnchor.jpg";
        /// <summary>
        /// Cached textures, where null means not loaded yet. OnDisable clears both, so after
        /// re-enabling they are loaded again when first needed.
        /// </summary>
        private Texture table_bg_01;
        private Texture table_bg_defendingAnchor;

        private Image localimgBg;
        /// <summary>
        /// Every background texture in this class is written to this RawImage; localimgBg is only
        /// shown or hidden.
        /// </summary>
        private RawImage imageBg;
        //是否需要重设为桌子
        private bool _changeToTable = false;

        protected override void Awake()
        {
            imageBg = transform.Find("imgBg").GetComponent<RawImage>();
            imageBg.TryAddComponent<UIViewFixRatioResize>();
            // The RawImage starts hidden and becomes visible only through the ShowMatchingBG,
            // Set2DTableVisible or share-temp paths.
            imageBg.gameObject.SetActiveEx(false);
            localimgBg = transform.Find("imgBg_local").GetComponent<Image>();
            localimgBg.gameObject.TryAddComponent<UIViewFixRatioResize>();

            // With no target, the texture is only cached and not displayed; RefreshTableBg right
            // after decides what is shown.
            LoadTableBg01(null, null);
            this.RefreshTableBg();
        }
        /// <summary>
        /// Does nothing when the texture is already cached. A non-null imgBg works only as a
        /// switch: the loaded texture is applied to the imageBg field, not to the argument.
        /// callBack runs after table_bg_01 has been assigned.
        /// </summary>
        private void LoadTableBg01(RawImage imgBg = null, System.Action callBack = null)
        {
            if (table_bg_01 == null)
            {
                ResourceMgr.Instance.LoadAsync(PATH_TABLE_BG_01, typeof(Texture), delegate (UnityEngine.Object loadImage)
                {
                    table_bg_01 = loadImage as Texture;
                    if (imgBg != null)
                    {
                        imageBg.texture = table_bg_01;
                    }
                    if (callBack != null)
                    {
                        callBack();
                    }
                }, false, true);
            }
        }
        /// <summary>
        /// Same pattern as LoadTableBg01 but without a callback; it is used only by
        /// ChangeBgToDefendingAnchorTable.
        /// </summary>
        private void LoadTableBgDef(RawImage imgBg = null)
        {
            if (table_bg_defendingAnchor == null)
            {
                ResourceMgr.Instance.LoadAsync(PATH_TABLE_BG_DefendingAnchor, typeof(Texture), delegate (UnityEngine.Object loadImage)
                {
                    table_bg_defendingAnchor = loadImage as Texture;
                    if (imgBg != null)
                    {
                        imageBg.texture = table_bg_defendingAnchor;
                    }
                }, true);
            }
        }


        /// <summary>
        /// Each of the eleven events registered here is unregistered in OnDisable with the same
        /// method, so a disabled view handles none of them.
        /// </summary>
        protected override void OnEnable()
        {
            EventCenter.Instance.Register(GameEventType.TableBgChanged, SwitchTableToTable);
            EventCenter.Instance.Register(GameEventType.SwitchTableBg, SwitchBgToTable);
            EventCenter.Instance.Register(GameEventType.RefreshTableBg, RefreshTableBg);

            EventCenter.Instance.Register(GameEventType.LeaveMatching, UpdateBackImg);

            EventCenter.Instance.Register(GameEventType.TableCloth, PlayTableClothEffect);
            EventCenter.Instance.Register(GameEventType.TableClothOver, PlayTableClothEffectOver);

            EventCenter.Instance.Register(GameEventType.ShowMatchingBG, MatchingShowTableBG);
            EventCenter.Instance.Register(GameEventType.ShowMatchingLocalBG, MatchingShowTableLocalBG);
            EventCenter.Instance.Register(GameEventType.ChangeBgFromShareTemp, ChangeBgFromShareTemp);

            EventCenter.Instance.Register(GameEventType.ClearBgKindId, ClearBgKindId);
            EventCenter.Instance.Register(GameEventType.Set2DTableVisible, CheckHide2DTable);
        }

        protected override void OnDisable()
        {
            EventCenter.Instance.Unregister(GameEventType.TableBgChanged, SwitchTableToTable);
            EventCenter.Instance.Unregister(GameEventType.SwitchTableBg, SwitchBgToTable);
            EventCenter.Instance.Unregister(GameEventType.RefreshTableBg, RefreshTableBg);

            EventCenter.Instance.Unregister(GameEventType.LeaveMatching, UpdateBackImg);

            EventCenter.Instance.Unregister(GameEventType.TableCloth, PlayTableClothEffect);
            EventCenter.Instance.Unregister(GameEventType.TableClothOver, PlayTableClothEffectOver);

            EventCenter.Instance.Unregister(GameEventType.ShowMatchingBG, MatchingShowTableBG);
            EventCenter.Instance.Unregister(GameEventType.ShowMatchingLocalBG, MatchingShowTableLocalBG);
            EventCenter.Instance.Unregister(GameEventType.ChangeBgFromShareTemp, ChangeBgFromShareTemp);

            EventCenter.Instance.Unregister(GameEventType.ClearBgKindId, ClearBgKindId);
            // Dropping the cached textures makes the next ShowDefaultBg or
            // ChangeBgToDefendingAnchorTable load them from resources again.
            table_bg_01 = null;
            table_bg_defendingAnchor = null;
            EventCenter.Instance.Unregister(GameEventType.Set2DTableVisible, CheckHide2DTable);
        }

        private void UpdateBackImg()
        {
            GameCommon.ColorDebug("ChangeBG: UpdateBackImg lastKindId:" + lastKindId, null);
            // Setting the flag first keeps ChangeBgToTable from returning early, so this call
            // always rebuilds the background from the current decoration.
            this._changeToTable = true;
            ChangeBgToTable();
            ///更改背景以后，将weartab设置为-1，让下次打开装饰界面的时候，进入到桌子界面。
            DecorationMgr.Instance.weartab = -1;
        }

        private void MatchingShowTableBG(object ob)
        {
            // The event argument must be a boxed bool; any other type throws InvalidCastException
            // here.
            bool is3DTable = (bool)ob;
            imageBg.gameObject.SetActiveEx(is3DTable);
        }

        private void MatchingShowTableLocalBG(object ob)
        {
            bool isOpend = (bool)ob;
            localimgBg.gameObject.SetActiveEx(isOpend);
        }

        /// <summary>
        /// SwitchBgToTable and SwitchTableToTable behave the same; the flag they set is set again
        /// inside UpdateBackImg.
        /// </summary>
        private void SwitchBgToTable()
        {
            _changeToTable = true;
            UpdateBackImg();
        }

        private void SwitchTableToTable()
        {
            _changeToTable = true;
            UpdateBackImg();
        }

        /// <summary>
        /// Works once per request: the flag is cleared before any work, so a second call without a
        /// new UpdateBackImg does nothing. If the default texture is not cached yet, RefreshTableBg
        /// runs as the load callback instead of immediately.
        /// </summary>
        public void ChangeBgToTable()
        {
            if (!_changeToTable)
            {
                return;
            }
            _changeToTable = false;
            if (table_bg_01 == null)
            {
                LoadTableBg01(imageBg, this.RefreshTableBg);
                return;
            }
            this.RefreshTableBg();
        }

        /// <summary>
        /// Checks run in order and the first match wins. They are: no decoration, then a 3D table,
        /// then the default decoration, then an item whose config has an imagePath, then an item
        /// with a pic URL. Anything else falls back to ShowDefaultBg.
        /// </summary>
        private void RefreshTableBg()
        {
            GameCommon.ColorDebug("ChangeBG: RefreshTableBg", null);
            if (DecorationMgr.Instance.BackgroundPicIngame != null)
            {
                // The key has the form item:<kindId>, so kindId 305 gives "item:305". It is used
                // both as the 3D table name and as the config row whose imagePath is read below.
                string key = string.Format("item:{0}", DecorationMgr.Instance.BackgroundPicIngame.kindId);
                // When the 3D table applies, both 2D images are hidden and none of the texture
                // branches run. Otherwise the 3D table is switched off before a 2D texture is
                // chosen.
                if (DDZ3DTableMgr.Instance.CheckIs3DTable())
                {
                    DDZ3DTableMgr.Instance.Set3DTable(key);
                    MatchingShowTableBG(false);
                    MatchingShowTableLocalBG(false);
                    return;
                }
                else
                {
                    DDZ3DTableMgr.Instance.SetTableActive(0);
                }
                string text;
                if (TableManager.Instance.IsDefaultTableDecoration(DecorationMgr.Instance.BackgroundPicIngame.kindId))
                {
                    // During the guide the built-in texture is always used, even if TableManager
                    // has a default path.
                    if (GuideManager.Instance.isGuide)
                    {
                        this.ShowDefaultBg();
                        return;
                    }
                    lastKindId = DecorationMgr.Instance.BackgroundPicIngame.kindId;
                    // Each resource-loading branch clears the URL on URLRawImage, while the URL
                    // branch below sets ImgUrl instead.
                    imageBg.GetComponent<URLRawImage>().ClearImgUrl();
                    string defaultTableBgPath = TableManager.Instance.GetDefaultTableBgPath();
                    if (!string.IsNullOrEmpty(defaultTableBgPath))
                    {
                        ResourceMgr.Instance.LoadAsync(defaultTableBgPath, typeof(Texture), delegate (UnityEngine.Object ob)
                        {
                            // A null result, or an object that is not a Texture, falls back to
                            // ShowDefaultBg, so a failed load still leaves a table visible.
                            if (imageBg.GetComponent<RawImage>() != null && ob != null)
                            {
                                Texture texture = ob as Texture;
                                if (texture != null)
                                {
                                    imageBg.GetComponent<RawImage>().texture = texture;
                                    imageBg.GetComponent<RawImage>().color = Color.white;
                                    return;
                                }
                                this.ShowDefaultBg();
                                return;
                            }
                            else
                            {
                                this.ShowDefaultBg();
                            }
                        }, true);
                        return;
                    }
                    this.ShowDefaultBg();
                    return;
                }
                else if (DDZ.Singleton<ConfigFormMgr>.Instance.TryGetString("item", out text, new string[]
                {
                key,
                "imagePath"
                }))
                {
                    // This branch runs only when the item config has an imagePath for the key.
                    // That path is loaded as a Texture resource, with the same fallbacks as the
                    // default-decoration branch.
                    lastKindId = DecorationMgr.Instance.BackgroundPicIngame.kindId;
                    imageBg.transform.GetComponent<URLRawImage>().ClearImgUrl();
                    ResourceMgr.Instance.LoadAsync(text, typeof(Texture), delegate (UnityEngine.Object ob)
                    {
                        if (imageBg.GetComponent<RawImage>() != null && ob != null)
                        {
                            Texture texture = ob as Texture;
                            if (texture != null)
                            {
                                imageBg.GetComponent<RawImage>().texture = texture;
                                imageBg.GetComponent<RawImage>().color = Color.white;
                                return;
                            }
                            this.ShowDefaultBg();
                            return;
                        }
                        else
                        {
                            this.ShowDefaultBg();
                        }
                    }, true);
                    return;
                }
                else
                {
                    // Otherwise the item's pic is treated as a web address. The downloaded texture
                    // is shown at full colour once it arrives.
                    if (!string.IsNullOrEmpty(DecorationMgr.Instance.BackgroundPicIngame.pic))
                    {
                        string url = DecorationMgr.Instance.BackgroundPicIngame.pic;
                        var tmpurlimg = imageBg.transform.GetComponent<URLRawImage>();
                        tmpurlimg.ImgUrl = url;
                        // lastKindId is updated before the download finishes.
                        lastKindId = DecorationMgr.Instance.BackgroundPicIngame.kindId;
                        // The callback only resets the tint to white; the texture itself is
                        // applied by URLRawImage.
                        tmpurlimg.fishCallBack = () =>
                        {
                            imageBg.GetComponent<RawImage>().color = Color.white;
                        };
                    }else
                        this.ShowDefaultBg();
                }
                return;
            }
            // Reached only when no in-game background decoration is selected.
            this.ShowDefaultBg();
        }

        /// <summary>
        /// With the texture cached, it is applied at once. Without it, the URL is cleared and the
        /// texture is loaded, then applied, cached, and lastKindId reset to -1. The cached branch
        /// leaves lastKindId and the URL unchanged.
        /// </summary>
        public void ShowDefaultBg()
        {
            if (table_bg_01 == null)
            {
                imageBg.GetComponent<URLRawImage>().ClearImgUrl();
                ResourceMgr.Instance.LoadAsync(PATH_TABLE_BG_01, typeof(Texture), delegate (UnityEngine.Object loadImage)
                {
                    this.lastKindId = -1;
                    this.imageBg.texture = (loadImage as Texture);
                    this.imageBg.GetComponent<RawImage>().color = Color.white;
                    table_bg_01 = (loadImage as Texture);
                }, true);
                return;
            }
            imageBg.texture = table_bg_01;
            imageBg.GetComponent<RawImage>().color = Color.white;
        }

        /// <summary>
        /// Ids of zero or below are ignored, and an id with no imagePath in the config does
        /// nothing. There is no ShowDefaultBg fallback here. On success the RawImage is shown and
        /// the local Image hidden, which RefreshTableBg does not do on its 2D paths.
        /// </summary>
        public void ChangeBgFromShareTemp(int itemId)
        {
            if (itemId <= 0)
            {
                return;
            }
            string key = string.Format("item:{0}", itemId);
            string text;
            if (DDZ.Singleton<ConfigFormMgr>.Instance.TryGetString("item", out text, new string[]
            {
            key,
            "imagePath"
            }))
            {
                imageBg.GetComponent<URLRawImage>().ClearImgUrl();
                ResourceMgr.Instance.LoadAsync(text, typeof (Texture), delegate (UnityEngine.Object ob)
                {
                    if (imageBg.GetComponent<RawImage>() != null && ob != null)
                    {
                        this.lastKindId = itemId;
                        imageBg.GetComponent<RawImage>().texture = (ob as Texture);
                        imageBg.GetComponent<RawImage>().color = Color.white;
                        imageBg.gameObject.SetActiveEx(true);
                        localimgBg.gameObject.SetActiveEx(false);
                    }
                }, true);
                return;
            }
        }

        /// <summary>
        /// Uses the cached texture if there is one, otherwise loads and applies it. Unlike the
        /// other paths, it does not reset the colour to white.
        /// </summary>
        public void ChangeBgToDefendingAnchorTable()
        {
            GameCommon.ColorDebug("ChangeBG: ChangeBgToDefendingAnchorTable", null);
            if (table_bg_defendingAnchor != null)
            {
                imageBg.texture = table_bg_defendingAnchor;
                return;
            }
            this.LoadTableBgDef(imageBg);
        }

        /// <summary>
        /// -1 stands for the built-in table. Each branch that applies a decoration writes the
        /// kindId here, and ShowDefaultBg (uncached path) and ClearBgKindId reset it.
        /// </summary>
        private int lastKindId = -1;

        /// <summary>
        /// Held from the start of PlayTableClothEffect until its slide tween completes; calls made
        /// in between return at once.
        /// </summary>
        private bool changeTableClothLock = false;

        //切换桌布动效关键节点，存放动态桌布
        private Transform effectNode;
        private const int PATH_TABLE_BG_01_KINDID = -1;

        /// <summary>
        /// Prefab names for the text effect shown after the cloth slide.
        /// </summary>
        List<string> list = new List<string>();

        GameObject effectsGo;
        /// <summary>
        /// Slides a copy of the background in from the left while the original slides out to the
        /// right, then shows a randomly chosen text effect. The transition prefab is loaded at the
        /// same time and removed when the slide ends.
        /// </summary>
        private void PlayTableClothEffect()
        {
            if (changeTableClothLock)
                return;

            changeTableClothLock = true;
            #region 桌布特效

            // The five names are appended on every run, so the list grows by five each time. The
            // random index below only reaches the first five entries.
            list.Add("DDZ_huanzhuo_ziti_chuandaoqiaotouziranzhi");
            list.Add("DDZ_huanzhuo_ziti_liuanhuamingyouyicun");
            list.Add("DDZ_huanzhuo_ziti_renshengzizaichangruci");
            list.Add("DDZ_huanzhuo_ziti_tiaotiaodalutongchenggong");
            list.Add("DDZ_huanzhuo_ziti_yunsehuaxiangziqixin");
            #endregion
            effectNode = imageBg.transform.Find("effectNode");
            GameObject effectGo = null;
            // effectGo is a local captured by both callbacks, so the tween's completion can
            // destroy whatever the load has created under effectNode.
            StartCoroutine(ResourceMgr.Instance.CoLoadAsync("EffPref/DDZ_paizhuo_zhuanchang/DDZ_paizhuo_zhuanchang.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
            {
                if (pref == null)
                {
                    return;
                }
                GameObject prefabGO = pref as GameObject;
                effectGo = UnityEngine.Object.Instantiate(prefabGO, effectNode);

            }));

            // The clone is parented to this view and placed one width to the left, then drawn on
            // top as the last sibling. For a width of 1920, the clone starts at x -1920 and the
            // original at 0. After 0.5 s the clone is at 0 and the original at 1920.
            RawImage imageClone = UnityEngine.Object.Instantiate(imageBg, transform).GetComponent<RawImage>();
            imageClone.transform.localPosition = new Vector3(-imageBg.GetComponent<RectTransform>().rect.width, 0, 0);
            imageClone.transform.SetAsLastSibling();

            imageBg.transform.DOLocalMoveX(imageBg.GetComponent<RectTransform>().rect.width, 0.5f).SetEase(DG.Tweening.Ease.Linear);
            // On completion the original snaps back to 0 and the clone is destroyed, so one
            // imageBg remains; the lock is then released.
            imageClone.transform.DOLocalMoveX(0, 0.5f).SetEase(DG.Tweening.Ease.Linear).onComplete += () =>
            {
                imageBg.transform.localPosition = new Vector3(0, 0, 0);
                Destroy(imageClone.gameObject);
                imageClone = null;
                changeTableClothLock = false;
                //展示桌布的粒子特效
                int fontIndex = UnityEngine.Random.Range(0, 5);
                // Random.Range with int arguments excludes the upper bound, so the index is 0 to
                // 4.
                StartCoroutine(ResourceMgr.Instance.CoLoadAsync($"EffPref/DDZ_huanzhuo_ziti/{list[fontIndex]}.prefab", typeof(GameObject), delegate (UnityEngine.Object pref)
                {
                    if (pref == null)
                    {
                        return;
                    }
                    GameObject prefabGO = pref as GameObject;
                    // Only the most recent text effect is kept here, and PlayTableClothEffectOver
                    // destroys that one.
                    effectsGo = UnityEngine.Object.Instantiate(prefabGO, transform);

                }));

                // If the transition prefab has not been delivered yet, effectGo is still null and
                // nothing is destroyed here.
                if (effectGo)
                {
                    Destroy(effectGo.gameObject);
                    effectGo = null;
                }
            };
        }

        /// <summary>
        /// Removes the text effect from the last cloth change, if any; calling it again is
        /// harmless.
        /// </summary>
        private void PlayTableClothEffectOver()
        {
            if (effectsGo)
            {
                GameObject.Destroy(effectsGo);
                effectsGo = null;
            }
        }

        /// <summary>
        /// Resets to the built-in table marker without changing what is displayed.
        /// </summary>
        private void ClearBgKindId()
        {
            lastKindId = -1;
        }

        private void CheckHide2DTable()
        {
            // The 2D images and the 3D table are always set in opposite states: the 3D table shows
            // with both 2D images hidden, or hides with both shown.
            if (DDZ3DTableMgr.Instance.CheckIs3DTable())
            {
                MatchingShowTableLocalBG(false);
                MatchingShowTableBG(false);
                DDZ3DTableMgr.Instance.SetTableActive(1);//显示3D桌子
            }
            else
            {
                DDZ3DTableMgr.Instance.SetTableActive(0);//隐藏3D桌子
                MatchingShowTableLocalBG(true);
                MatchingShowTableBG(true);
            }
        }
    }

}
