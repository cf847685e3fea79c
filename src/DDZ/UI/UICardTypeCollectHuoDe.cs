/*
 * Plays a one-off "obtained" card animation for the entry held in the collect manager's
 * showHuoDeInfo, then closes itself. initView caches child transforms, stretches the view for two
 * play modes and calls RefreshUI. RefreshUI hides and centres both groups, fills the name, starts
 * a sprite load and hands off to StartPlay. StartPlay's DOTween sequence moves the card to the
 * manager's showHuoDePos, swaps it for the ui_dianliang group there, then clears showHuoDePos and
 * showHuoDeInfo and closes the window. Those manager fields must therefore be set before the view
 * opens, and each opening uses them up.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 番型收集界面 获得番型
    /// </summary>
    public class UICardTypeCollectHuoDe : UIBaseView
    {
        private Transform ui_dianliang;
        private Transform ui_huode;
        private Image ui_icon;
        private Text ui_name_lan;
        public override void initView()
        {
            // For the two combo bomb modes the view is stretched 1.7 by 2, and the glow is scaled
            // down so it stays near its base size: 0.59 × 1.7 ≈ 1.0 and 0.5 × 2 = 1.0.
            if (MonoSingleton<UICardTypeCollectMgr>.Instance.playMode == "combo_bomb" || MonoSingleton<UICardTypeCollectMgr>.Instance.playMode == "combo_bomb_laizi")
            {
                transform.localScale = new Vector3(1.7f, 2f, 1);
                transform.Find("ContentRoot/ui_huode/glow").localScale = new Vector3(0.59f, 0.5f, 1f);
            }
            this.ui_dianliang = this.transform.Find("ContentRoot/ui_dianliang");
            this.ui_huode = this.transform.Find("ContentRoot/ui_huode");

            this.ui_icon = this.transform.Find("ContentRoot/ui_huode/card/Front/ui_icon").GetComponent<Image>();
            this.ui_name_lan = this.transform.Find("ContentRoot/ui_huode/card/Front/ui_kuang_lan/ui_name_lan").GetComponent<Text>();

            this.RefreshUI();
        }

        private void RefreshUI()
        {
            // Both groups start hidden and centred; StartPlay reveals ui_huode first, and
            // ui_dianliang only appears after the move finishes.
            ui_dianliang.gameObject.SetActiveEx(false);
            ui_huode.gameObject.SetActiveEx(false);
            ui_dianliang.localPosition = Vector3.zero;
            ui_huode.localPosition = Vector3.zero;
            
            string str;
            // When fan has no entry, TryGetValue leaves str null, and that null is what gets
            // assigned to the label.
            FxName.CardTypeCollectName.TryGetValue(MonoSingleton<UICardTypeCollectMgr>.Instance.showHuoDeInfo.fan, out str);
            ui_name_lan.text = str;

            string img;
            FxName.CardTypeCollectImg.TryGetValue(MonoSingleton<UICardTypeCollectMgr>.Instance.showHuoDeInfo.fan, out img);
            // With no image name the icon keeps the sprite the prefab already had.
            if (!string.IsNullOrEmpty(img))
            {
                var imgPath = Singleton<ThemeMgr>.Instance.GetImgPathForCardTypeCollect(img, "cardTypeCollect/FanXingShouJiUI/");
                // The load is asynchronous and StartPlay does not wait for it, so the animation
                // can begin before the sprite arrives; a null result leaves the icon unchanged.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), (obj =>
                {
                    if (obj == null)
                    {
                        return;
                    }

                    ui_icon.sprite = obj as Sprite;
                }), false, false);
            }
            StartPlay();
        }

        private void StartPlay()
        {
            ui_huode.gameObject.SetActiveEx(true);
            SoundMgr.Instance.PlayVoice("FanXingShouJiDianLiang", null);
            // Timeline: 0.91 s wait, event, 0.79 s wait, 0.1 s move, swap, 0.5 s wait, close,
            // about 2.3 s in total.
            var sequence = DOTween.Sequence();
            sequence.AppendInterval(0.91f);
            sequence.AppendCallback(() => //番型高亮
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CARDTYPECOLLECT_ZHENDONG);
            });
            sequence.AppendInterval(0.79f);
            // DOMove targets a world position, the same space used when ui_dianliang.position is
            // set in the next callback, so both groups land on the same spot.
            sequence.Append(ui_huode.transform.DOMove(MonoSingleton<UICardTypeCollectMgr>.Instance.showHuoDePos, 0.1f));
            sequence.AppendCallback(() =>
            {
                // Unity's null checks skip either group if it has been destroyed before this
                // callback fires.
                if (ui_huode)
                {
                    ui_huode.gameObject.SetActiveEx(false);
                }

                if (ui_dianliang)
                {
                    ui_dianliang.gameObject.SetActiveEx(true);
                    ui_dianliang.position = MonoSingleton<UICardTypeCollectMgr>.Instance.showHuoDePos;
                    SoundMgr.Instance.PlayVoice("FanXingShouJiBianJin", null);
                }
            });
            sequence.AppendInterval(0.5f);
            sequence.AppendCallback(() =>
            {
                // Clearing the manager fields before closing means a later opening needs freshly
                // set values.
                MonoSingleton<UICardTypeCollectMgr>.Instance.showHuoDePos = Vector3.zero;
                MonoSingleton<UICardTypeCollectMgr>.Instance.showHuoDeInfo = null;
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICardTypeCollectHuoDe>(true, null);
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
