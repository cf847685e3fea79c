/*
 * Binds one decoration item to a card: a quality frame and name colour chosen by levelType, a name
 * and painting looked up in config by kindId, and owned, worn, new and red-dot markers. Awake must
 * run first, because SetDate only uses the references it caches. A selected item records its
 * kindId in BagMgr, broadcasts a refresh event and asks DDZ3DMgr to show the matching role, and
 * the card's click handler does the same when the user taps. The _isStoreOrBag flag (0 bag, 1
 * store) controls three things: whether the red dot shows, whether a tap clears it through
 * DecorationMgr, and whether ChangeRole on the selected path gets a completion callback.
 */
using System;
using UnityEngine;
using System.Linq;
using TMPro;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class BagOrStoreRoleItem : MonoBehaviour
    {
        /// <summary>
        /// 名称文本
        /// </summary>
        Text txt_name;
        /// <summary>
        /// 使用/预览按钮
        /// </summary>
        MButton btn_use;
        /// <summary>
        /// 图片
        /// </summary>
        URLRawImage pic_www;
        /// <summary>
        /// 红点
        /// </summary>
        GameObject redpoint;
        /// <summary>
        /// 自身
        /// </summary>
        GameObject m_prefab;
        /// <summary>
        /// 使用中标记
        /// </summary>
        GameObject _usingImage;
        /// <summary>
        /// 背景
        /// </summary>
        GameObject _bgS;
        /// <summary>
        /// InitLevel loads the quality title sprite into this object's Image, and loads the
        /// matching frame into _bgS.
        /// </summary>
        GameObject _imageS;
        GameObject picGo;
        /// <summary>
        /// 已拥有
        /// </summary>
        GameObject haveGObj;

        GameObject m_new;

        public void Awake()
        {
            // Reset is called before the run of CurrentObject calls, and each call returns a
            // different reference, so the fields are filled in call order. Reordering these lines
            // hands a field the wrong object, and the as cast then turns it into null when the
            // type differs.
            UIRuntimeComponents _RuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            _RuntimeComponents.Reset();
            pic_www = _RuntimeComponents.CurrentObject() as URLRawImage;
            txt_name = _RuntimeComponents.CurrentObject() as Text;
            btn_use = _RuntimeComponents.CurrentObject() as MButton;
            redpoint = _RuntimeComponents.CurrentObject() as GameObject;
            _usingImage = _RuntimeComponents.CurrentObject() as GameObject;
            _bgS = _RuntimeComponents.CurrentObject() as GameObject;
            haveGObj = _RuntimeComponents.CurrentObject() as GameObject;
            _imageS = _RuntimeComponents.CurrentObject() as GameObject;
            m_new = _RuntimeComponents.CurrentObject() as GameObject;
            // The card's own GameObject, which SetDate renames to the item id.
            m_prefab = this.gameObject;
        }
        public string lastVoiceName;

        /// <summary>
        /// Holds the kindId from the previous SetDate. The painting is reloaded only when a later
        /// call brings a different kindId, so binding the same item to a reused card again skips
        /// the reload.
        /// </summary>
        public int lastKindId;
        /// <summary>
        /// 设置界面数据
        /// </summary>
        /// <param name="item"></param>
        public void SetDate(DecorationShowItem item,int _isStoreOrBag = 0)
        {

            #region 品质框及圈边颜色显示
            InitLevel(item);
            #endregion
            // The red-dot entry for the item's tab, or null. The tap handler captures this same
            // entry and reads it again when the tap happens.
            DecorationRedInfo redItem = MonoSingleton<RedPointMgr>.Instance.decorationRedInfo.Find(x => x.tabId == item.tabId);
            // For example, an item with id 5012 renames the card to "5012".
            m_prefab.name = item.id.ToString();


            haveGObj.SetActiveEx(item.own == 1);//已拥有

            // The dot can only appear in bag mode (0), and only when the tab's red entry lists
            // this kindId; in store mode (1) it is always hidden.
            redpoint.SetActive(redItem != null && redItem.kindIds.Contains(item.kindId) && _isStoreOrBag == 0);

            m_new.SetActiveEx(item.isNew);

            // The key is built from kindId, e.g. kindId 1203 gives "item:1203". The same string is
            // passed to ChangeRole as the role to show, and the painting lookup builds an
            // identical key.
            var _key = $"item:{item.kindId}";
            // When the config has no string for this key, the name falls back to item.displayName.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var _name, _key, "noUnitName"))
            {
                txt_name.text = _name;
            }
            else
            {
                txt_name.text = item.displayName;
            }


            // The worn marker shows only when isWore equals 1.
            _usingImage.SetActiveEx(item.isWore == 1);
            #region 选中状态
            // Only a card bound to a selected item runs this. As a side effect, binding a list
            // that holds a selected item changes the shown 3D role and BagMgr's selected id.
            if (item.isSelected)
            {
                // 使用按钮标记
                MonoSingleton<BagMgr>.Instance.bagOrStoreShowDecId = item.kindId;
                btn_use.HasBeenClicked();
                EventCenter.Instance.SendEvent(EventEnum.EVENT_BAG_OR_STORE_REFRESH_ROLE_ITEM, item.kindId);
                // In the store the role change is given ChangeRoleEnd as its callback, which plays
                // the show; the bag changes role with no callback.
                if (_isStoreOrBag == 1)
                {
                    Singleton<DDZ3DMgr>.Instance.ChangeRole(_key, ChangeRoleEnd);
                }
                else
                {
                    Singleton<DDZ3DMgr>.Instance.ChangeRole(_key);
                }
            }
            else
            {
                // An unselected card hides its selection highlight, which clears any highlight
                // left on a reused card.
                btn_use.selectShow.SetActiveEx(false);
            }
            #endregion

            #region 按钮回调
            // Cards are bound again each time their row is reused, so old listeners are removed
            // first. Without this, one tap would run the handler of every item this card ever
            // showed.
            btn_use.onClick.RemoveAllListeners();
            // The lambda captures item, _key, redItem and _isStoreOrBag as they were in this
            // SetDate call.
            btn_use.onClick.AddListener(() => {

                // 使用按钮标记
                btn_use.HasBeenClicked();
                btn_use.selectShow.SetActiveEx(true);
                item.isSelected = true;
                MonoSingleton<BagMgr>.Instance.bagOrStoreShowDecId = item.kindId;
                // 停止上一个语音
                SoundMgr.Instance.StopAllVoice();
                // A tap always calls ChangeRole without the callback, in both modes, so the
                // store's PlayShow step follows only the selected-item path above.
                Singleton<DDZ3DMgr>.Instance.ChangeRole(_key);
                EventCenter.Instance.SendEvent(EventEnum.EVENT_BAG_OR_STORE_USE_BTN_CHANGE_SELECTED);
                EventCenter.Instance.SendEvent(EventEnum.EVENT_BAG_OR_STORE_REFRESH_ROLE_ITEM, item.kindId);
                item.isSelected = true;
                // Only a bag tap on an item listed in the red entry reports it as viewed through
                // DecorationItemViewNew. The local dot is hidden on every tap either way.
                if (redItem != null && redItem.kindIds.Contains(item.kindId) && _isStoreOrBag == 0)
                {
                    Singleton<DecorationMgr>.Instance.DecorationItemViewNew(item.tabId, item.kindId);
                }
                redpoint.SetActiveEx(false);
            });

            if (lastKindId != item.kindId)
            {
                LoadItemPicFromLocalOrWeb(item);
			}

			

			lastKindId = item.kindId;
            #endregion
        }

		//角色播放完毕
		private void ChangeRoleEnd()
		{
			// Runs as the ChangeRole callback, which is passed only on the store's selected path.
			Singleton<DDZ3DMgr>.Instance.PlayShow(true);
		}

		#region 品质框
		/// <summary>
		/// Maps levelType to a frame sprite, a title sprite and a name colour. Null or empty and
		/// "C" share the bg0/title0 pair, "B" uses bg1/title1, "A" bg2/title2 and "S" bg3/title3.
		/// Any other value matches no branch, so both paths keep their initial values, the colour
		/// stays at its starting value, and LoadImage still runs with them.
		/// </summary>
		void InitLevel(DecorationShowItem item)
        {
            Color32 clrs = new Color32(0x00, 0x12, 0x9c, 0xff);
            string bdPath = "";
            string titlePath = "";
            // This test comes first because the later branches call levelType.Equals, which would
            // throw on null.
            if (string.IsNullOrEmpty(item.levelType))
            {
                bdPath = "UI/Atlas/bag/NewBag_role_quality_bg0.png";
                titlePath = "UI/Atlas/bag/NewBag_role_quality_title0.png";
                clrs = new Color32(0x00, 0x12, 0x9c, 0xff);

            }
            else if (item.levelType.Equals("S"))
            {
                bdPath = "UI/Atlas/bag/NewBag_role_quality_bg3.png";
                titlePath = "UI/Atlas/bag/NewBag_role_quality_title3.png";
                clrs = new Color32(0x00, 0x12, 0x9c, 0xff);
            }
            else if (item.levelType.Equals("A"))
            {
                bdPath = "UI/Atlas/bag/NewBag_role_quality_bg2.png";
                titlePath = "UI/Atlas/bag/NewBag_role_quality_title2.png";
                clrs = new Color32(0x7d,0x00,0x00,0xff);
            }
            else if (item.levelType.Equals("B"))
            {
                bdPath = "UI/Atlas/bag/NewBag_role_quality_bg1.png";
                titlePath = "UI/Atlas/bag/NewBag_role_quality_title1.png";
                clrs = new Color32(0x37,0x00,0x51,0xff);
            }
            else if (item.levelType.Equals("C"))
            {
                bdPath = "UI/Atlas/bag/NewBag_role_quality_bg0.png";
                titlePath = "UI/Atlas/bag/NewBag_role_quality_title0.png";
                clrs = new Color32(0x00, 0x12, 0x9c, 0xff);
            }

            txt_name.color = clrs;

            GameCommon.LoadImage(_bgS.GetComponent<Image>(), bdPath, ImageSizeType.None, null, false);
            GameCommon.LoadImage(_imageS.GetComponent<Image>(), titlePath, ImageSizeType.None, null, false);

        }
        #endregion

        /// <summary>
        /// rawImage网络下载图片设置
        /// </summary>
        /// <param name="item"></param>
        void LoadItemPicFromLocalOrWeb(DecorationShowItem item)
        {
            // The old URL is cleared before the lookup, so the card does not keep the previous
            // item's image URL when the new kindId has no paintingPath entry.
            pic_www.ClearImgUrl();

            string _key = $"item:{item.kindId}";
            // If the lookup fails, nothing is loaded and the object's active state is left as it
            // was.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var relativePath, _key, "paintingPath"))
            {
                GameCommon.LoadRawImage(pic_www.GetComponent<RawImage>(), relativePath, ImageSizeType.None, null, false);
                pic_www.gameObject.SetActive(true);
            }
        }
    }
}
