/*
 * Implements one selectable cell in the card-type list: it shows a CardTypeCollectItem's icon and
 * name and marks whether that item is the manager's current selection. The owner calls
 * InitCellData, which stores the item and redraws the cell. A click writes the item into
 * curShowItemInfo and broadcasts UI_CARDTYPECOLLECT_SHOW_SELECT. Every enabled cell listens for
 * that event and redraws only its selection state. Registration follows OnEnable and OnDisable, so
 * a disabled cell misses selection changes until it is refreshed again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 番型收集界面 选项cell
    /// </summary>
    public class UICardTypeCollectShowCell : MonoBehaviour
    {
        private Transform ui_scale;
        private UISoundButton ui_btn;
        private Image ui_icon;
        private Transform ui_kuang_h;
        private Transform ui_kuang_lan;
        private Transform ui_selected;
        private Text ui_name_h;
        private Transform ui_kuang_h_1;
        private Text ui_name_lan;
        private Transform ui_count;
        private Transform ui_kuang_lan_1;
        
        /// <summary>
        /// Set by InitCellData; RefreshUI and RefreshSelectUI both read it, so InitCellData must
        /// run before either is called.
        /// </summary>
        private CardTypeCollectItem _itemInfo;

        private void Awake()
        {
            this.ui_scale = transform.Find("ui_scale");
            this.ui_btn = transform.Find("ui_scale/ui_btn").GetComponent<UISoundButton>();
            this.ui_icon = transform.Find("ui_scale/ui_icon").GetComponent<Image>();
            this.ui_kuang_h = transform.Find("ui_scale/ui_kuang_h");
            this.ui_name_h = transform.Find("ui_scale/ui_kuang_h/ui_name_h").GetComponent<Text>();
            this.ui_kuang_h_1 = transform.Find("ui_scale/ui_kuang_h/ui_kuang_h_1");
            this.ui_kuang_lan = transform.Find("ui_scale/ui_kuang_lan");
            this.ui_name_lan = transform.Find("ui_scale/ui_kuang_lan/ui_name_lan").GetComponent<Text>();
            this.ui_count = transform.Find("ui_scale/ui_kuang_lan/ui_count");
            this.ui_kuang_lan_1 = transform.Find("ui_scale/ui_kuang_lan/ui_kuang_lan_1");
            this.ui_selected = transform.Find("ui_scale/ui_selected");
            this.ui_btn.AddListener(OnSelected, true, true);
        }

        public void InitCellData(CardTypeCollectItem itemInfo)
        {
            _itemInfo = itemInfo;
            RefreshUI();
        }

        public void RefreshUI()
        {
            string img;
            FxName.CardTypeCollectImg.TryGetValue(_itemInfo.fan, out img);
            // With no image name the icon keeps the sprite the prefab already had; a null load
            // result likewise leaves it unchanged.
            if (!string.IsNullOrEmpty(img))
            {
                var imgPath = Singleton<ThemeMgr>.Instance.GetImgPathForCardTypeCollect(img, "cardTypeCollect/FanXingShouJiUI/");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), (obj =>
                {
                    if (obj == null)
                    {
                        return;
                    }

                    ui_icon.sprite = obj as Sprite;
                }), false, false);
            }

            string str;
            FxName.CardTypeCollectName.TryGetValue(_itemInfo.fan, out str);
            ui_name_lan.text = str;
            // Both frames get the same name because only one of them is shown at a time.
            ui_name_h.text = str;
            // ui_kuang_h is shown only when both lu and lug are positive. Every other case, e.g.
            // lu = 2 with lug = 0, or lu = 0, shows ui_kuang_lan instead.
            if (_itemInfo.lu > 0)
            {
                if (_itemInfo.lug > 0)
                {
                    ui_kuang_h.gameObject.SetActiveEx(true);
                    ui_kuang_lan.gameObject.SetActiveEx(false);
                }
                else
                {
                    ui_kuang_h.gameObject.SetActiveEx(false);
                    ui_kuang_lan.gameObject.SetActiveEx(true);
                }
            }
            else
            {
                ui_kuang_h.gameObject.SetActiveEx(false);
                ui_kuang_lan.gameObject.SetActiveEx(true);
            }
            RefreshSelectUI();
        }

        private void RefreshSelectUI()
        {
            // This check compares by fan, not by reference, so any item object with the same fan
            // counts as selected. curShowItemInfo is dereferenced here and must not be null.
            if (MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo.fan == _itemInfo.fan)
            {
                ui_selected.gameObject.SetActiveEx(true);
                ui_scale.localScale = Vector3.one;
            }
            else
            {
                ui_selected.gameObject.SetActiveEx(false);
                // Unselected cells shrink to 95%, so the selected cell is the only one at full
                // size.
                ui_scale.localScale = Vector3.one * 0.95f;
            }
        }

        /// <summary>
        /// Pairing registration with OnEnable and OnDisable means only active cells react to the
        /// selection broadcast, and no handler stays registered after a cell is disabled.
        /// </summary>
        protected void OnEnable()
        {
            this.OnAddListener();
        }

        protected void OnDisable()
        {
            this.OnRemoveListener();
        }

        public void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_CARDTYPECOLLECT_SHOW_SELECT, OnUpdateSelected);
        }

        public void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CARDTYPECOLLECT_SHOW_SELECT, OnUpdateSelected);
        }

        private void OnSelected()
        {
            // This is a reference comparison, unlike the fan comparison in RefreshSelectUI.
            // Clicking the object that is already selected sends no event.
            if (_itemInfo == MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo)
            {
                return;
            }
            MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo = _itemInfo;
            // If this cell is enabled it also receives the event, so its own highlight is updated
            // through OnUpdateSelected along with the others.
            EventCenter.Instance.SendEvent(UIEventType.UI_CARDTYPECOLLECT_SHOW_SELECT);
        }
        
        private void OnUpdateSelected()
        {
            this.RefreshSelectUI();     
        }
    }
}
