/*
 * Fills one decoration tile in the bag or store grid from a DecorationShowItem. Awake wires the
 * child widgets. SetDate sets the rarity art, name, worn mark, selection state, click handler and
 * red point, and reloads the picture only when the kindId differs from the previous call. The
 * picture goes through LoadItemPicFromLocalOrWeb, which picks a head avatar, an effect image, a
 * spawned effect prefab, a configured or local image, or a URL image, based on the tab and the
 * "item" config entries under "item:{kindId}". Awake must run before SetDate, because every method
 * reads the fields it fills.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 道具项目的图片 名字等信息
    /// </summary>
    public class DecorationInGameItem : MonoBehaviour
    {
        private Text txt_desc;
        private Text txt_name;
        private Text txt_btndesc;
        private URLRawImage pic_head;
        private URLRawImage pic_www;
        private RawImage pic_Design;

        private MButton btn_use;

        private Button voice_btn; //声音按钮

        private GameObject picGO;
        private GameObject redpoint;

        private GameObject m_prefab;
        private GameObject _toUseObj;
        private GameObject _useObj;
        private GameObject _useImage;
        private GameObject _bgS;
        private GameObject _imageS;

        private GameObject _selectGObj;
        public string lastVoiceName;
        /// <summary>
        /// Kind id shown by the previous SetDate; the picture is reloaded only when a new kindId
        /// differs from it, so a reused tile showing the same kind keeps its loaded image.
        /// </summary>
        public int lastKindId;

        public void Awake()
        {
            // Each CurrentObject call is matched to a field by position, so the order of these
            // assignments must match the order of the objects listed on UIRuntimeComponents; Reset
            // comes first so reading starts at the first entry.
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            _bgS = components.CurrentObject() as GameObject;
            pic_head = components.CurrentObject() as URLRawImage; //头像
            picGO = components.CurrentObject() as GameObject;
            pic_www = components.CurrentObject() as URLRawImage;
            txt_name = components.CurrentObject() as Text;
            txt_desc = components.CurrentObject() as Text;
            redpoint = components.CurrentObject() as GameObject;

            voice_btn = components.CurrentObject() as Button;

            _useImage = components.CurrentObject() as GameObject;
            btn_use = components.CurrentObject() as MButton;
            _selectGObj = components.CurrentObject() as GameObject;
            _imageS = components.CurrentObject() as GameObject;
            pic_Design = components.CurrentObject() as RawImage;
            
            // The tile's own object; SetDate renames it to the item's id.
            m_prefab = gameObject;
        }

        /// <summary>
        /// _isStoreOrBag only affects the red point: any value other than 0 keeps it hidden.
        /// </summary>
        public void SetDate(DecorationShowItem item, int _isStoreOrBag = 0)
        {
            //设置等级
            InitLevel(item);
            // The red point entry for this item's tab is looked up once here and captured by the
            // click handler below, so later changes to the red point list aren't seen until
            // SetDate runs again.
            var redInfo = MonoSingleton<RedPointMgr>.Instance.decorationRedInfo.Find(x => x.tabId == item.tabId);
            m_prefab.name = item.id.ToString();
            var nameConfigKey = $"item:{item.kindId}";
            // A configured "noUnitName" text takes priority over item.displayName.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var nameStr, nameConfigKey, "noUnitName"))
            {
                txt_name.text = nameStr;
            }
            else
            {
                txt_name.text = item.displayName;
            }

            GameObjectEx.SetActiveEx(_useImage, item.isWore == 1);

            // A tile rebuilt for an item that is already selected restores its highlight and
            // re-sends the select event and the shared show id, so the detail view still follows
            // the selection after the list scrolls.
            if (item.isSelected == true)
            {
                GameObjectEx.SetActiveEx(btn_use.selectShow, true);
                btn_use.HasBeenClicked();
                EventCenter.Instance.SendEvent(EventCenter.EventType.on_new_store_select_item_info_change, item.kindId);
                MonoSingleton<BagMgr>.Instance.bagOrStoreShowDecId = item.kindId;
            }
            else
            {
                GameObjectEx.SetActiveEx(btn_use.selectShow, false);
            }

            // Tiles are reused for other items, so the old listeners must be removed; otherwise
            // one click would also run handlers bound to items this tile showed before.
            btn_use.onClick.RemoveAllListeners();
            btn_use.onClick.AddListener(delegate
            {
                btn_use.HasBeenClicked();
                GameObjectEx.SetActiveEx(btn_use.selectShow, true);
                EventCenter.Instance.SendEvent(EventCenter.EventType.on_store_item_use_item_change);
                EventCenter.Instance.SendEvent(EventCenter.EventType.on_new_store_select_item_info_change, item.kindId);
                item.isSelected = true;
                MonoSingleton<BagMgr>.Instance.bagOrStoreShowDecId = item.kindId;
                // The item's new mark is cleared through DecorationMgr only when the red point
                // info lists this kindId, but the tile's red point is hidden in every case.
                if (redInfo != null && redInfo.kindIds.Contains(item.kindId))
                {
                    Singleton<DecorationMgr>.Instance.DecorationItemViewNew(item.tabId, item.kindId);
                }

                GameObjectEx.SetActiveEx(redpoint, false);
            });
            // For example, two calls with kindId 5 load the picture once, and a third call with
            // kindId 6 reloads it.
            if (lastKindId != item.kindId)
            {
                LoadItemPicFromLocalOrWeb(picGO, item);
            }

            lastKindId = item.kindId;
            redpoint.SetActive(redInfo != null && redInfo.kindIds.Contains(item.kindId) && _isStoreOrBag == 0);
        }

        /// <summary>
        /// Picks the background, the quality title art and the name color from levelType. A
        /// configured "levelType" overwrites the item's own value, and the item keeps that change.
        /// Empty and "C" share the art with index 0, while "B", "A" and "S" map to 1, 2 and 3. Any
        /// other value leaves both paths unset and keeps the default color.
        /// </summary>
        private void InitLevel(DecorationShowItem item)
        {
            string bgPath = "";
            string levelTitle = "";
            Color32 nameColor = new Color32(0, 18, 156, 255);


            //S: 金色 传说级
            //A：红色 史诗级
            //B：紫色 稀有级

            var nameConfigKey = $"item:{item.kindId}";
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var levelTypeStr, nameConfigKey, "levelType"))
            {
                item.levelType = levelTypeStr;
            }

            if (string.IsNullOrEmpty(item.levelType))
            {
                bgPath = "UI/Atlas/bag/bagItemBG0.png";
                levelTitle = "UI/Atlas/bag/NewBag_role_quality_title0.png";
                nameColor = new Color32(0, 18, 156, 255);
            }
            else if (item.levelType.Equals("S")) //金色 传说级
            {
                bgPath = "UI/Atlas/bag/bagItemBG3.png";
                levelTitle = "UI/Atlas/bag/NewBag_role_quality_title3.png";
                nameColor = new Color32(0, 18, 156, 255);
            }
            else if (item.levelType.Equals("A"))
            {
                bgPath = "UI/Atlas/bag/bagItemBG2.png";
                levelTitle = "UI/Atlas/bag/NewBag_role_quality_title2.png";
                nameColor = new Color32(125, 0, 0, 255);
            }
            else if (item.levelType.Equals("B"))
            {
                bgPath = "UI/Atlas/bag/bagItemBG1.png";
                levelTitle = "UI/Atlas/bag/NewBag_role_quality_title1.png";
                nameColor = new Color32(55, 0, 81, 255);
            }
            else if (item.levelType.Equals("C"))
            {
                bgPath = "UI/Atlas/bag/bagItemBG0.png";
                levelTitle = "UI/Atlas/bag/NewBag_role_quality_title0.png";
                nameColor = new Color32(0, 18, 156, 255);
            }
            
            txt_name.color = nameColor;

            GameCommon.LoadImage(_bgS.GetComponent<Image>(), bgPath);
            GameCommon.LoadImage(_imageS.GetComponent<Image>(), levelTitle);
        }

        
        private void LoadItemPicFromLocalOrWeb(GameObject picGo, DecorationShowItem item)
        {
            // The scale is zeroed here and set to itemScale at the end, so the old picture isn't
            // shown at the wrong size while the widgets are swapped.
            pic_www.transform.localScale = Vector3.zero;
            var itemConfigKey = $"item:{item.kindId}";
            // This runs first because GetItemScale also sets pic_www.imgSizeType; the Effect
            // branch below then overrides that with NativeSizeScale.
            Vector3 itemScale = GetItemScale(item.tabId, item.kindId);
            // Both image slots start hidden and each branch turns on only the slot it fills, so an
            // item that has nothing to show leaves the tile blank.
            pic_Design.gameObject.SetActive(false);
            pic_www.gameObject.SetActive(false);
            // Head items use the avatar image and hide the general picture holder.
            if (item.tabId == (int)DecorationType.UserHead)
            {
                GameCommon.SetHeadAvatar(pic_head, item.pic, itemConfigKey);
                GameObjectEx.SetActiveEx(pic_head.gameObject, true);
                GameObjectEx.SetActiveEx(picGo.gameObject, false);
            }
            else if (item.tabId == (int)DecorationType.Effect)
            {
                GameObjectEx.SetActiveEx(pic_head.gameObject, false);
                GameObjectEx.SetActiveEx(picGo.gameObject, true);
                picGo.GetComponent<RectMask2D>().enabled = item.tabId == (int)DecorationType.HeadFrame;

                Transform container = pic_www.transform;
                // Removes the effect prefabs that an earlier item spawned under pic_www; counting
                // down from the last child keeps each index valid while the loop destroys them.
                for (int i = container.childCount - 1; i >= 0; i--)
                {
                    UnityEngine.Object.Destroy(container.GetChild(i).gameObject);
                }

                pic_www.GetComponent<URLRawImage>().ClearImgUrl();
                // A configured "imagePath" is drawn in pic_Design; without one, the web image from
                // item.pic is used.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var ImagepathStr, itemConfigKey, "imagePath"))
                {
                    pic_Design.gameObject.SetActive(true);
                    // For this kindId the path is replaced by an entry from DarkCardsKingMgr's
                    // icon path list, indexed by the value that GetAnDouWangChengHaoIdxByRank
                    // returns for item.countAsLevel.
                    if (item.kindId == 18202)
                    {
                        var chenghao = MonoSingleton<DarkCardsKingMgr>.Instance.GetAnDouWangChengHaoIdxByRank(item.countAsLevel);
                        ImagepathStr = MonoSingleton<DarkCardsKingMgr>.Instance.chenghaoIconPathList[chenghao];
                    }
                    GameCommon.LoadRawImage(pic_Design, ImagepathStr, ImageSizeType.NativeSizeScale);
                }
                else
                {
                    pic_www.gameObject.SetActive(true);
                    pic_www.imgSizeType = ImageSizeType.NativeSizeScale;
                    pic_www.ImgUrl = item.pic;
                }
            }
            else
            {
                GameObjectEx.SetActiveEx(pic_head.gameObject, false);
                GameObjectEx.SetActiveEx(picGo.gameObject, true);
                picGo.GetComponent<RectMask2D>().enabled = item.tabId == (int)DecorationType.HeadFrame;
                // GetItemSizeDelta gives 150 by 150 for every tab.
                pic_www.GetComponent<RectTransform>().sizeDelta = GetItemSizeDelta(item.tabId);

                Transform container = pic_www.transform;
                // Same child cleanup as in the Effect branch, for prefabs spawned by an earlier
                // item.
                for (int i = container.childCount - 1; i >= 0; i--)
                {
                    UnityEngine.Object.Destroy(container.GetChild(i).gameObject);
                }

                pic_www.GetComponent<URLRawImage>().ClearImgUrl();
                // A configured painting is used only for default table decorations. Other items
                // fall through to a prefab, a configured image, a local file and finally a URL, in
                // that order.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var PicstrValue, itemConfigKey, "paintingPath") && MonoSingleton<TableManager>.Instance.IsDefaultTableDecoration(item.kindId))
                {
                    pic_www.gameObject.SetActive(true);
                    GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), PicstrValue, ImageSizeType.NativeSize);
                }
                else
                {
                    // Tabs excluded here are never shown as prefabs, even when they have a
                    // "prefabPath". GetItemScale uses the same list plus Effect to choose its 0.75
                    // scale, so the two lists must change together.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabStrValue, itemConfigKey, "prefabPath")
                        && item.tabId != (int)DecorationType.Bubble && item.tabId != (int)DecorationType.Treasure
                        && item.tabId != (int)DecorationType.Designation && item.tabId != (int)DecorationType.HeadFrame && item.tabId != (int)DecorationType.xinling_jiban)
                    {//用装饰管理器读出prefab，然后载入
                        pic_www.gameObject.SetActiveEx(false);
                        // The effect gets the sortingOrder of the Canvas on the nearest parent
                        // UICanvasLayer, so it draws within that layer.
                        int sortLayer = this.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                        MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortLayer, container, Convert.ToInt32(item.kindId), prefabStrValue);
                    }
                    else
                    {//不是特效直接载入图片（目前就聊天框没载入图片）
                        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var PicstrValue2, itemConfigKey, "imagePath"))
                        {
                            // Head frames and heads load at native size, titles at scaled native
                            // size, and other tabs with the default size type.
                            if (item.tabId == (int)DecorationType.HeadFrame || item.tabId == (int)DecorationType.UserHead)
                                GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), PicstrValue2, ImageSizeType.NativeSize);
                            else if (item.tabId == (int)DecorationType.Designation)
                                GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), PicstrValue2, ImageSizeType.NativeSizeScale);
                            else
                                GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), PicstrValue2);
                            pic_www.gameObject.SetActive(true);
                        }
                        else
                        {
                            // When GetLocalPicPath returns an empty string, the code moves on to
                            // the URL fallback.
                            string localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(item.kindId.ToString(), 1);
                            if (localPath != "")
                            {
                                if (item.tabId == (int)DecorationType.HeadFrame || item.tabId == (int)DecorationType.UserHead)
                                    GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), localPath, ImageSizeType.NativeSize);
                                else
                                    GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), localPath);
                                pic_www.gameObject.SetActive(true);
                            }
                            else if (Enum.IsDefined(typeof(DecorationType), item.tabId))
                            {
                                if (item.tabId == (int)DecorationType.LUDAN)
                                {
                                    pic_www.GetComponent<URLRawImage>().ImgUrl = item.pic_yuan;
                                }
                                else
                                {
                                    pic_www.GetComponent<URLRawImage>().ImgUrl = item.pic;
                                }
                                pic_www.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
            pic_www.transform.localScale = itemScale;
        }

        /// <summary>
        /// Three rules run in order, and a later match overrides an earlier one: a base scale per
        /// tab, then 0.85 for default table decorations (0.75 for TableCloth), then 0.75 for items
        /// with a "prefabPath" outside the excluded tabs. For example, a Role item starts at 0.6
        /// but becomes 0.75 when it has a prefab path. It also sets pic_www's size type: NativeSize
        /// for head frames, heads and roles, None for other tabs except Effect, which it leaves
        /// unchanged.
        /// </summary>
        private Vector3 GetItemScale(int tabId, int kindId)
        {
            var itemScale = Vector3.one;
            var ItemConfigKey = $"item:{kindId}";
            if (tabId == (int)DecorationType.HeadFrame)
            {
                itemScale = new Vector3(0.11f, 0.14f, 0.2f);
                pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            }
            else if (tabId == (int)DecorationType.UserHead)
            {
                itemScale = new Vector3(0.12f, 0.16f, 0.2f);
                pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            }
            else if (tabId == (int)DecorationType.Role)
            {
                itemScale = new Vector3(0.6f, 0.6f, 0.6f);
                pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            }
            else if (tabId == (int)DecorationType.Effect)
            {
                itemScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                itemScale = new Vector3(1f, 1f, 1f);
                pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.None;
            }

            if (MonoSingleton<TableManager>.Instance.IsDefaultTableDecoration(kindId))
            {
                itemScale = new Vector3(0.85f, 0.85f, 0.2f);
                if (tabId == (int)DecorationType.TableCloth)
                {
                    itemScale = new Vector3(0.75f, 0.75f, 0.2f);
                }
            }

            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabStrValue, ItemConfigKey, "prefabPath")
                      && tabId != (int)DecorationType.Effect
                      && tabId != (int)DecorationType.Bubble && tabId != (int)DecorationType.Treasure
                      && tabId != (int)DecorationType.Designation && tabId != (int)DecorationType.HeadFrame
                      && tabId != (int)DecorationType.xinling_jiban)
            {
                itemScale = new Vector3(0.75f, 0.75f, 0.2f);
            }

            return itemScale;
        }
        /// <summary>
        /// Ignores tabId and returns 150 by 150.
        /// </summary>
        private Vector2 GetItemSizeDelta(int tabId)
        {
            return new Vector2(150f, 150f);
        }
    }
}
