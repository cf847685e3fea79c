/*
 * Drives one scroller cell that shows a store decoration entry: a rarity background, a coloured
 * name, its price, an optional tip, and a picture, image or effect taken from the item config,
 * sized by the current bag/store type. Awake caches child references, fills the rarity colour
 * table and starts loading the head material, so SetDate must run after Awake because it uses bg_*
 * and pic. A click marks as selected only the entries across StoreMgr's decoration_showInfo lists
 * whose kindId matches, then sends events so the list can redraw. UpDateSelectState updates only
 * the selection marker.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIStoreDecorationItem : EnhancedScrollerCellView
    {
        public Button itemButton;
        public GameObject bg_S;
        public GameObject bg_A;
        public GameObject bg_B;
        public GameObject bg_C;
        public GameObject selected;
        public Transform tipNode;
        public Text tipText;
        public Text name;
        public Text costCount;
        public URLRawImage pic;
        public RawImage pic_RawImage;
        public Material headMaterial;
        /// <summary>
        /// Maps a rarity letter to the hex colour used in the name's rich-text tag; lookups use the
        /// dictionary's default case-sensitive comparer, unlike the case-insensitive background
        /// checks in SetDate.
        /// </summary>
        public Dictionary<string, string> fontColor = new Dictionary<string, string>();
        private DecorationShowItem curItemData;
        private Vector3 normalScale = Vector3.one;
        private Vector3 pandantScale = new Vector3(0.8f, 0.8f, 1);
        private Vector3 sceneScale = new Vector3(0.12f, 0.12f, 1f);
        private Vector3 HeadFrame = new Vector3(0.8f, 0.8f, 1f);
        private Vector3 normalPosition = new Vector3(0, 30, 0);
        private Vector3 pandantPosition = new Vector3(50, 80, 0);

        #region  Unity回调

        /// <summary>
        /// Resolves children by path, so the cell prefab must contain these exact child names;
        /// Clear runs first so Add cannot throw on a key that is already present.
        /// </summary>
        public void Awake()
        {
            itemButton = transform.GetComponent<Button>();
            bg_S = transform.Find("bg_S").gameObject;
            bg_A = transform.Find("bg_A").gameObject;
            bg_B = transform.Find("bg_B").gameObject;
            bg_C = transform.Find("bg_C").gameObject;
            selected = transform.Find("selected").gameObject;
            tipText = transform.Find("tip/tipText").GetComponent<Text>();
            name = transform.Find("name").GetComponent<Text>();
            costCount = transform.Find("costNode/costCount").GetComponent<Text>();
            pic = transform.Find("pic").GetComponent<URLRawImage>();
            pic_RawImage = pic.GetComponent<RawImage>();
            fontColor.Clear();
            fontColor.Add("S", "#CB4249");
            fontColor.Add("A", "#984EC8");
            fontColor.Add("B", "#417BDA");
            fontColor.Add("C", "#27A28F");
            LoadHeadMetarial();
        }
        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        private void RegisterButtonsEvent()
        {
        }

        private void UnRegisterButtonsEvent()
        {
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// Rebinds a possibly recycled cell to a new item, resetting the picture, effect, material,
        /// listeners and selection left over from the previous binding.
        /// </summary>
        public void SetDate(DecorationShowItem item)
        {
            curItemData = item;
            // A missing level is written back to the shared item as "C", so the item itself
            // changes, not just this cell's display.
            if (item.levelType == null)
            {
                item.levelType = "C";
            }
            // Zero scale hides the picture until the delayed callback below sets its final scale.
            pic.transform.localScale = Vector3.zero;
            tipNode = transform.Find("tip");
            tipText = transform.Find("tip/tipText").GetComponent<Text>();
            name = transform.Find("name").GetComponent<Text>();
            costCount = transform.Find("costNode/costCount").GetComponent<Text>();
            bg_S.SetActiveEx(string.Equals(item.levelType, "S", StringComparison.OrdinalIgnoreCase));
            bg_A.SetActiveEx(string.Equals(item.levelType, "A", StringComparison.OrdinalIgnoreCase));
            bg_B.SetActiveEx(string.Equals(item.levelType, "B", StringComparison.OrdinalIgnoreCase));
            bg_C.SetActiveEx(string.Equals(item.levelType, "C", StringComparison.OrdinalIgnoreCase));
            string color;
            // If levelType is not an uppercase key such as "S", color stays null and the name tag
            // gets an empty colour.
            fontColor.TryGetValue(item.levelType, out color);
            tipNode.gameObject.SetActiveEx(!string.IsNullOrEmpty(item.tips));
            tipText.text = item.tips;
            costCount.text = GameCommon.ConvertLongNum2DisplayStr(item.cost.count);
            // Resets the tint before SetHeadMetarial, which for type 8 may make it transparent
            // until the material is ready.
            pic.GetComponent<Graphic>().color = Color.white;
            SetHeadMetarial();
            Transform picTras = pic.transform;
            // Removes any effect that a previous binding left on this recycled picture.
            DecorationEffectManager.Instance.ClearEffect(picTras);
            // Types 1 and 8 keep the image's native size; every other type forces a 150x150 box.
            if (BagMgr.Instance.bagOrStoreCurType == 1 || BagMgr.Instance.bagOrStoreCurType == 8)
                pic.imgSizeType = ImageSizeType.NativeSize;
            else
            {
                pic.imgSizeType = ImageSizeType.None;
                pic.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
            }
            pic.ClearImgUrl();
           // The config key is built from the kind id, e.g. kindId 1001 gives "item:1001".
           string key = string.Format("item:{0}", item.kindId);
            BaseConfigItem record;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out record, key))
            {
                if (record.TryGetString(out var strValue, "noUnitName"))
                {
                    name.text = "<color=" + color + ">" + strValue + "</color>";
                }
                // A prefabPath is shown as an effect unless the item is on tab 9; otherwise
                // imagePath is loaded as a plain image, and with neither the picture is left as it
                // is.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var strValue2, key, "prefabPath")
                    && item.tabId != 9)
                {
                    pic.gameObject.SetActiveEx(true);
                    // The enclosing canvas layer's sorting order is passed so the effect can be
                    // sorted against this UI.
                    int status = base.gameObject.GetComponentInParent<UICanvasLayer>().GetComponent<Canvas>().sortingOrder;
                    DecorationEffectManager.Instance.SetEffectShow(status, picTras, item.kindId, strValue2);
                }
                else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var strValue3, key, "imagePath"))
                {
                    pic.gameObject.SetActiveEx(true);
                    if (BagMgr.Instance.bagOrStoreCurType == 1 || BagMgr.Instance.bagOrStoreCurType == 8)
                        GameCommon.LoadRawImage(pic.transform.GetComponent<RawImage>(), strValue3, ImageSizeType.NativeSize);
                    else
                        GameCommon.LoadRawImage(pic.transform.GetComponent<RawImage>(), strValue3, ImageSizeType.None);
                }
            }
            else
            {
                // Items with no config entry use displayName, then a local picture for the kind
                // id, and only then a URL, preferring pic_yuan over pic.
                name.text = "<color=" + color + ">" + item.displayName + "</color>";
                pic.gameObject.SetActiveEx(true);
                string path = PlayerConfigDataMgr.Instance.GetLocalPicPath(item.kindId.ToString(), 1);
                if (!String.IsNullOrEmpty(path))
                {
                    GameCommon.LoadRawImage(pic.transform.GetComponent<RawImage>(), path, ImageSizeType.None);
                }
                else
                {
                    if (string.IsNullOrEmpty(item.pic_yuan))
                    {
                        pic.ImgUrl = item.pic;
                    }
                    else
                    {
                        pic.ImgUrl = item.pic_yuan;
                    }
                }
            }
            //延迟加载尺寸，防止加载带位置比例的图片时位置偏移
            float lerpValue = 0.0f;
            // The tweened value is never read; the 0.05 s tween acts only as a timer whose
            // OnComplete applies the scale.
            DOTween.To(() => { return lerpValue; },
            x => { lerpValue = x; }, 10f, 0.05f).OnComplete(() =>
            {
                // Scale by type: 1 gives 0.12, 3 and 6 give 0.8, 2, 4, 8, 9 and 10 give 1, and any
                // other type gives 0.8.
                if (BagMgr.Instance.bagOrStoreCurType == 1)
                {
                    pic.transform.localScale = sceneScale;
                }
                else if (BagMgr.Instance.bagOrStoreCurType == 3)
                {
                    pic.transform.localScale = HeadFrame;
                }
                else if (BagMgr.Instance.bagOrStoreCurType == 6)
                {
                    pic.transform.localScale = pandantScale;
                }
                else if (BagMgr.Instance.bagOrStoreCurType == 8 || BagMgr.Instance.bagOrStoreCurType == 2 || BagMgr.Instance.bagOrStoreCurType == 4 || BagMgr.Instance.bagOrStoreCurType == 9 || BagMgr.Instance.bagOrStoreCurType == 10)
                {
                    pic.transform.localScale = normalScale;
                }
                else
                {
                    pic.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }

                // Items with a pic_dynamic_v2 override the scale above; the Vector2 converts to a
                // Vector3 with z set to 0.
                if (!string.IsNullOrEmpty(item?.pic_dynamic_v2))
                {
                    if (BagMgr.Instance.bagOrStoreCurType == 3)
                    {
                        pic.transform.localScale = new Vector2(0.6f, 0.6f);
                    }
                    else
                    {
                        pic.transform.localScale = new Vector2(0.8f, 0.8f);
                    }
                }

            });

            // Clearing first keeps a recycled cell from firing one click handler per past binding.
            itemButton.onClick.RemoveAllListeners();
            itemButton.onClick.AddListener(() =>
            {
                OnItemBtnClick();
            });
            selected.SetActiveEx(item.isSelected);
        }

        /// <summary>
        /// Refreshes only the selection marker, without reloading the picture or text.
        /// </summary>
        public void UpDateSelectState(DecorationShowItem item)
        {
            selected.SetActiveEx(item.isSelected);
        }
        /// <summary>
        /// Caches the material asynchronously; until the callback runs, headMaterial is null and
        /// SetHeadMetarial loads it itself.
        /// </summary>
        public void LoadHeadMetarial()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/uiavatar/lobbyavatar.mat", typeof(Material), delegate (UnityEngine.Object material)
            {
                if (material != null)
                {
                    headMaterial = material as Material;
                }
            });
        }

        /// <summary>
        /// For type 8 the picture stays transparent until the material is applied, using the cached
        /// one at once when present; other types clear the material so recycled cells drop it.
        /// </summary>
        public void SetHeadMetarial()
        {
            if (BagMgr.Instance.bagOrStoreCurType == 8)
            {
                pic.GetComponent<Graphic>().color = new Color(0, 0, 0, 0);
                if (headMaterial != null)
                {
                    pic_RawImage.material = headMaterial;
                    pic.GetComponent<Graphic>().color = Color.white;
                    return;
                }
                MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/uiavatar/lobbyavatar.mat", typeof(Material), delegate (UnityEngine.Object material)
                {
                    if (material != null)
                    {
                        headMaterial = material as Material;
                        pic_RawImage.material = headMaterial;
                        pic.GetComponent<Graphic>().color = Color.white;
                    }
                });
            }
            else
            {
                pic_RawImage.material = null;
            }
        }
        /// <summary>
        /// The click sound plays even when the item is already selected, in which case nothing else
        /// happens.
        /// </summary>
        private void OnItemBtnClick()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (curItemData.isSelected)
                return;

            foreach (List<DecorationShowItem> tempList in MonoSingleton<StoreMgr>.Instance.decoration_showInfo)
            {
                foreach (DecorationShowItem tempInfo in tempList)
                {
                    // Every entry in every list is set, true only for a matching kindId, so
                    // entries sharing that kind id all become selected.
                    tempInfo.isSelected = tempInfo.kindId == curItemData.kindId;
                }
            }
            // This is true after the loop only if curItemData is itself in one of the lists, so
            // the detail event may be skipped while the refresh event is always sent.
            if (curItemData.isSelected)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_DETAIL_SHOW, curItemData);
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_STORE_DECORATION_REFRESH);
        }
        #endregion
    }
}
