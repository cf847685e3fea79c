/*
 * Shows one card-type collection entry: icon, name, and either a fragment mask with up to nine
 * pieces or, once unlocked, a gold progress count with a blue or gold frame. It listens to three
 * events sent from the collection view's animation chain, each carrying an entry key, and reacts
 * only when the key matches its own entry. Animations update the entry's vi or lug and call
 * RefreshUI to redraw. Clicking opens the detail window when any fragment is held, otherwise a
 * tip.
 */
namespace DDZ.UI
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class UICardTypeCollectCell : MonoBehaviour
    {
        private UISoundButton ui_btn;
        private Image ui_icon;
        private Transform ui_kuang_h;
        private Transform ui_kuang_h_1;
        private Text ui_name_h;
        private Transform ui_kuang_lan;
        private Transform ui_kuang_lan_1;
        private Text ui_name_lan;
        private Text ui_count;
        private Transform ui_mask;
        private Transform ui_shank;
        private Transform ui_bianjin;

        /// <summary>
        /// Set by InitCellData; every other method reads it, so InitCellData must run before any
        /// refresh or click.
        /// </summary>
        private CardTypeCollectItem _itemInfo;

        private void Awake()
        {
            this.ui_btn = transform.Find("ui_btn").GetComponent<UISoundButton>();
            this.ui_icon = transform.Find("ui_icon").GetComponent<Image>();
            this.ui_kuang_h = transform.Find("ui_kuang_h");
            this.ui_kuang_h_1 = transform.Find("ui_kuang_h/ui_kuang_h_1");
            this.ui_name_h = transform.Find("ui_kuang_h/ui_name_h").GetComponent<Text>();
            this.ui_kuang_lan = transform.Find("ui_kuang_lan");
            this.ui_kuang_lan_1 = transform.Find("ui_kuang_lan/ui_kuang_lan_1");
            this.ui_name_lan = transform.Find("ui_kuang_lan/ui_name_lan").GetComponent<Text>();
            this.ui_count = transform.Find("ui_kuang_lan/ui_count").GetComponent<Text>();
            this.ui_mask = transform.Find("ui_kuang_lan/ui_mask");
            // The shine pieces live under the fragment mask, so they are shown only while that
            // mask is visible.
            this.ui_shank = ui_mask.Find("ui_shank");
            this.ui_bianjin = transform.Find("ui_bianjin");

            this.ui_btn.AddListener(OnClickSelect);
        }
        private void OnClickSelect()
        {
            // A count of zero means nothing is collected yet, so a tip is shown instead of the
            // detail window.
            if (_itemInfo.c > 0)
            {
                MonoSingleton<UICardTypeCollectMgr>.Instance.curShowItemInfo = this._itemInfo;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICardTypeCollectShowView>();
            }
            else
            {
                GameCommon.ShowTips("快去对局收集碎片吧");
            }
        }

        /// <summary>
        /// 初始化牌型收集数据
        /// </summary>
        /// <param name="itemInfo"></param>
        public void InitCellData(CardTypeCollectItem itemInfo)
        {
            this._itemInfo = itemInfo;
            this.RefreshUI();
        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        public void RefreshUI()
        {
            // Entries with no image name keep the prefab's icon; the sprite arrives later from the
            // async load.
            FxName.CardTypeCollectImg.TryGetValue(_itemInfo.fan, out string value);
            if (!string.IsNullOrEmpty(value))
            {
                string iconUrl = Singleton<ThemeMgr>.Instance.GetImgPathForCardTypeCollect(value, "cardTypeCollect/FanXingShouJiUI/");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconUrl, typeof(Sprite), (obj) =>
                {
                    if (obj == null)
                        return;

                    this.ui_icon.sprite = obj as Sprite;
                    this.ui_icon.SetNativeSize();
                }, false);
            }
            FxName.CardTypeCollectName.TryGetValue(this._itemInfo.fan, out string value1);
            this.ui_name_lan.text = value1;
            this.ui_name_h.text = value1;
            // Cleared first so a locked cell does not keep a count left from earlier data when the
            // cell is reused.
            this.ui_count.text = "";

            // An lu above 0 means unlocked: mask off and gold progress shown, e.g. cg 3 with a
            // need of 10 reads "3 / 10"; lug above 1 switches to the gold frame, otherwise the
            // blue one.
            if (this._itemInfo.lu > 0)
            {
                this.ui_mask.gameObject.SetActiveEx(false);
                GameCommon.ColorDebug("UICardTypeCollectMgr.Instance.goldNeedCount:" + MonoSingleton<UICardTypeCollectMgr>.Instance.goldNeedCount);
                this.ui_count.text = string.Format("{0} / {1}", this._itemInfo.cg, MonoSingleton<UICardTypeCollectMgr>.Instance.goldNeedCount);
                if (_itemInfo.lug > 1)
                {
                    this.ui_kuang_h.gameObject.SetActiveEx(true); this.ui_kuang_lan.gameObject.SetActiveEx(false);
                }
                else
                {
                    this.ui_kuang_lan.gameObject.SetActiveEx(true);
                    this.ui_kuang_h.gameObject.SetActiveEx(false);
                }
            }
            else
            {
                this.ui_kuang_lan.gameObject.SetActiveEx(true);
                this.ui_kuang_h.gameObject.SetActiveEx(false);
                this.ui_mask.gameObject.SetActiveEx(true);
                // Fragments are revealed only once vi is past 1: with c = 4, mask pieces 1 to 4
                // are hidden and 5 to 9 stay; while vi is 1 or lower all nine pieces cover the
                // icon.
                if (this._itemInfo.vi > 1)
                {
                    for (int i = 0; i < 9; i++)
                    {
                        this.ui_mask.Find(string.Format("ui_mask_{0}", i + 1)).gameObject.SetActiveEx(i >= this._itemInfo.c);
                    }
                }
                else
                {
                    for (int i = 0; i < 9; i++)
                    {
                        this.ui_mask.Find(string.Format("ui_mask_{0}", i + 1)).gameObject.SetActiveEx(true);
                    }
                }
            }

        }

        /// <summary>
        /// Listeners follow the enabled state, so cells in an inactive scroll view do not react to
        /// the view's events.
        /// </summary>
        protected void OnEnable()
        {
            OnAddListener();
        }
        protected void OnDisable()
        {
            OnRemoveListener();
        }

        public void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_CARDTYPECOLLECT_BIANJIN, this.OnBianJin);
            EventCenter.Instance.Register(UIEventType.UI_CARDTYPECOLLECT_DIANLIANG, this.OnDianLiang);
            EventCenter.Instance.Register(UIEventType.UI_CARDTYPECOLLECT_DIANLIANG_SUIPIAN, this.OnDianLiangSuiPian);
        }

        public void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CARDTYPECOLLECT_BIANJIN, this.OnBianJin);
            EventCenter.Instance.Unregister(UIEventType.UI_CARDTYPECOLLECT_DIANLIANG, this.OnDianLiang);
            EventCenter.Instance.Unregister(UIEventType.UI_CARDTYPECOLLECT_DIANLIANG_SUIPIAN, this.OnDianLiangSuiPian);
        }

        private void OnBianJin(string key)
        {
            if (string.Equals(this._itemInfo.fan, key))
            {
                // After 0.5s the sound plays, lug becomes 2 and RefreshUI switches to the gold
                // frame while the gold effect shows; 1.8s later the effect is hidden.
                DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice("FanXingShouJiBianJin", null);

                    this._itemInfo.lug = 2;
                    this.ui_bianjin.gameObject.SetActiveEx(true);
                    this.RefreshUI();
                }).AppendInterval(1.8f).AppendCallback(() =>
                {
                    this.ui_bianjin.gameObject.SetActiveEx(false);
                });


            }
        }

        private void OnDianLiang(string key)
        {
            if (string.Equals(this._itemInfo.fan, key))
            {
                GameCommon.ColorDebug("fenrovia say 播放激活动画");
                // The manager gets the cell's world position and entry before the window opens, so
                // the new window can read where and what to show.
                MonoSingleton<UICardTypeCollectMgr>.Instance.showHuoDePos = this.transform.position;
                MonoSingleton<UICardTypeCollectMgr>.Instance.showHuoDeInfo = this._itemInfo;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICardTypeCollectHuoDe>();
            }
        }

        private void OnDianLiangSuiPian(string key)
        {
            if (string.Equals(this._itemInfo.fan, key))
            {
                // At 0.1s the sound plays and one shine per held fragment appears; at 0.13s vi
                // becomes 2 and RefreshUI uncovers those fragments; after another 1.03s the shines
                // are hidden.
                DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice("FanXingShouJiBianJin", null);

                    for (int i = 0; i < this._itemInfo.c; i++)
                    {
                        this.ui_shank.Find(string.Format("ui_shank{0}", i + 1)).gameObject.SetActiveEx(true);
                    }
                }).AppendInterval(0.03f).AppendCallback(() =>
                {
                    this._itemInfo.vi = 2;
                    this.RefreshUI();
                }).AppendInterval(1.03f).AppendCallback(() =>
                {
                    for (int i = 0; i < this._itemInfo.c; i++)
                    {
                        this.ui_shank.Find(string.Format("ui_shank{0}", i + 1)).gameObject.SetActiveEx(false);
                    }
                });
            }
        }

    }
}
