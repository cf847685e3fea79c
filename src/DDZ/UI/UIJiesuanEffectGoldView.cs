/*
 * Plays the end-of-round gold effect for whichever card-table window is active. initView binds the
 * counter Text, the CanvasGroup and two spine objects, then UpdateData reads the local player's
 * chip change, a bonus percentage and whether the local seat matches dizhuSeatId from that mode's
 * manager. A positive change animates the counter, the matching spine is shown and a coin sound
 * starts. CloseWindow then waits, fades the view out, closes it and hands off to that mode's
 * settlement display, checking table windows in the same order UpdateData does.
 */
using System;
using System.Collections;
using DG.Tweening;
using DDZ.Table;
using DG.Tweening.Core;

using EvmeTia;

namespace DDZ.UI
{
    public class UIJiesuanEffectGoldView : UIBaseView
    {
        UnityEngine.UI.Text _countText;
        /// <summary>
        /// CLOSETIME is the wait before the 0.5 s fade begins and TEXTINCRTIME the counter tween
        /// length, so the count settles about 0.5 s before fading starts.
        /// </summary>
        const float CLOSETIME = 3.0f;
        const float TEXTINCRTIME = 2.5f;
        /// <summary>
        /// Chip change for the local player; _incrPercent sets where the counter starts as a
        /// percentage of it.
        /// </summary>
        long _deltaChipCount;
        int _incrPercent;
        UnityEngine.CanvasGroup _canvasGroup;
        /// <summary>
        /// Chooses which of the two spine objects is shown.
        /// </summary>
        bool _isDizhu;
        UnityEngine.GameObject _spineDizhu;
        UnityEngine.GameObject _spineNongMin;
        public override void initView()
        {

            // These lookups rely on the prefab keeping these exact child paths.
            _canvasGroup = transform.GetComponent<UnityEngine.CanvasGroup>();
            _countText = transform.Find("ContentRoot/Image/Text").GetComponent<UnityEngine.UI.Text>();
            _spineDizhu = transform.Find("ContentRoot/spine_dizhu").gameObject;
            _spineNongMin = transform.Find("ContentRoot/spine_nongmin").gameObject;

            // Must run before the checks below, which read the fields it sets.
            UpdateData();
            // A zero or negative change skips the counter, leaving the Text as the prefab set it.
            if(_deltaChipCount>0)
            {
                // Integer math: a change of 5000 at 20 percent starts the counter at 5000 × 20 /
                // 100 = 1000 and counts up to 5000; a percent of 0 starts it from 0.
                long showValue = _deltaChipCount * _incrPercent / 100L;

                var seq = DG.Tweening.DOTween.Sequence();
                // Auto-kill off keeps the finished sequence alive instead of letting DOTween
                // dispose of it on completion.
                DG.Tweening.TweenSettingsExtensions.SetAutoKill(seq, false);


      
                DG.Tweening.TweenSettingsExtensions.Append(seq, DG.Tweening.DOTween.To(new DG.Tweening.Core.DOSetter<float>((float value) =>
                {
                    // The tweened float is floored before formatting, so every frame shows a whole
                    // number with a leading plus sign.
                    var str = GameCommon.ConvertLongNum2DisplayStrNew((long)System.Math.Floor(value));
                    _countText.text = string.Format("+{0}", str);
                    return; 
                }), showValue, _deltaChipCount, TEXTINCRTIME));
                
            }


            // Exactly one of the two spine objects ends up active.
            _spineDizhu.SetActive(_isDizhu);
            _spineNongMin.SetActive(!_isDizhu);


            SoundMgr.Instance.PlayVoice("jiesuan_effect_sa_coin");
            // Starts the timed close, running alongside the counter tween.
            StartCoroutine(CloseWindow());
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// No events are registered; the view is driven only by initView and its close coroutine.
        /// </summary>
        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        void UpdateData()
        {
            // Defaults are reset first, so no active table, an unmapped seat or missing effect
            // data gives no counter, a zero percent and the non-dizhu spine.
            _deltaChipCount = 0;
            _incrPercent = 0;
            _isDizhu = false;
            // Branches are tried in a fixed order and the first active table window decides which
            // manager supplies the data.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                // Seats 1 to 3 map to seat1 to seat3, taking element 0 as the chip change; any
                // other seat id leaves the change at 0.
                switch (MonoSingleton<JingdianManager>.Instance.mySeatId)
                {
                    case 1:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<JingdianManager>.Instance.gameWinData.seat1[0]);
                            break;
                        }

                    case 2:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<JingdianManager>.Instance.gameWinData.seat2[0]);
                            break;
                        }
                    case 3:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<JingdianManager>.Instance.gameWinData.seat3[0]);
                            break;
                        }
                }

                // The percentage is taken only when both showEffects and its gold entry exist;
                // otherwise the counter starts at 0.
                if (MonoSingleton<JingdianManager>.Instance.gameWinData.showEffects != null &&
                    MonoSingleton<JingdianManager>.Instance.gameWinData.showEffects.gold != null)
                {
                    _incrPercent = MonoSingleton<JingdianManager>.Instance.gameWinData.showEffects.gold.incrPercent;
                }

                // True when the local seat is the dizhu seat.
                _isDizhu = MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
            {
                switch (MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                {
                    case 1:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.seat1[0]);
                            break;
                        }

                    case 2:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.seat2[0]);
                            break;
                        }
                    case 3:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<WuWangZhaManager>.Instance.gameWinData.seat3[0]);
                            break;
                        }
                }

                if (MonoSingleton<WuWangZhaManager>.Instance.gameWinData.showEffects != null &&
                    MonoSingleton<WuWangZhaManager>.Instance.gameWinData.showEffects.gold != null)
                {
                    _incrPercent = MonoSingleton<WuWangZhaManager>.Instance.gameWinData.showEffects.gold.incrPercent;
                }

                _isDizhu = MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
            {
                // This mode reads pdkGameWin instead of gameWinData.
                switch (MonoSingleton<PaodekuaiManager>.Instance.mySeatId)
                {
                    case 1:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat1[0]);
                            break;
                        }

                    case 2:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat2[0]);
                            break;
                        }
                    case 3:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.seat3[0]);
                            break;
                        }
                }

                if (MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.showEffects != null &&
                    MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.showEffects.gold != null)
                {
                    _incrPercent = MonoSingleton<PaodekuaiManager>.Instance.pdkGameWin.showEffects.gold.incrPercent;
                }

                // This mode always shows the dizhu spine.
                _isDizhu = true;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                switch (MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                {
                    case 1:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<TiandilaiziManager>.Instance.gameWinData.seat1[0]);
                            break;
                        }

                    case 2:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<TiandilaiziManager>.Instance.gameWinData.seat2[0]);
                            break;
                        }
                    case 3:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<TiandilaiziManager>.Instance.gameWinData.seat3[0]);
                            break;
                        }
                }

                if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.showEffects != null &&
                    MonoSingleton<TiandilaiziManager>.Instance.gameWinData.showEffects.gold != null)
                {
                    _incrPercent = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.showEffects.gold.incrPercent;
                }

                _isDizhu = MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                // Four-seat mode: seat 4 also maps, to seat4.
                switch (MonoSingleton<DDZBigBangManager>.Instance.mySeatId)
                {
                    case 1:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<DDZBigBangManager>.Instance.gameWinData.seat1[0]);
                            break;
                        }

                    case 2:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<DDZBigBangManager>.Instance.gameWinData.seat2[0]);
                            break;
                        }
                    case 3:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<DDZBigBangManager>.Instance.gameWinData.seat3[0]);
                            break;
                        }

                    case 4:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<DDZBigBangManager>.Instance.gameWinData.seat4[0]);
                            break;
                        }
                }

                if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.showEffects != null &&
                    MonoSingleton<DDZBigBangManager>.Instance.gameWinData.showEffects.gold != null)
                {
                    _incrPercent = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.showEffects.gold.incrPercent;
                }

                _isDizhu = MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId == MonoSingleton<DDZBigBangManager>.Instance.mySeatId;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                // Also four seats, with the same mapping as the previous branch.
                switch (MonoSingleton<Normal4Manager>.Instance.mySeatId)
                {
                    case 1:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<Normal4Manager>.Instance.gameWinData.seat1[0]);
                            break;
                        }

                    case 2:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<Normal4Manager>.Instance.gameWinData.seat2[0]);
                            break;
                        }
                    case 3:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<Normal4Manager>.Instance.gameWinData.seat3[0]);
                            break;
                        }

                    case 4:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<Normal4Manager>.Instance.gameWinData.seat4[0]);
                            break;
                        }
                }

                if (MonoSingleton<Normal4Manager>.Instance.gameWinData.showEffects != null &&
                    MonoSingleton<Normal4Manager>.Instance.gameWinData.showEffects.gold != null)
                {
                    _incrPercent = MonoSingleton<Normal4Manager>.Instance.gameWinData.showEffects.gold.incrPercent;
                }

                _isDizhu = MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.mySeatId;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                // Two-seat mode: only seats 1 and 2 are mapped; any other id leaves the change at
                // 0.
                switch (MonoSingleton<ErDouManager>.Instance.mySeatId)
                {
                    case 1:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<ErDouManager>.Instance.gameWinData.seat1[0]);
                            break;
                        }

                    case 2:
                        {
                            _deltaChipCount = Convert.ToInt64(MonoSingleton<ErDouManager>.Instance.gameWinData.seat2[0]);
                            break;
                        }
                }

                if (MonoSingleton<ErDouManager>.Instance.gameWinData.showEffects != null &&
                    MonoSingleton<ErDouManager>.Instance.gameWinData.showEffects.gold != null)
                {
                    _incrPercent = MonoSingleton<ErDouManager>.Instance.gameWinData.showEffects.gold.incrPercent;
                }

                _isDizhu = MonoSingleton<ErDouManager>.Instance.dizhuSeatId == MonoSingleton<ErDouManager>.Instance.mySeatId;
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
            {
                // Finds the local player by userId rather than by seat and takes deltaChips
                // directly; no match leaves the change at 0.
                foreach (XLPlayOverPlayerInfo v in MonoSingleton<XLManager>.Instance.playOverInfo.players)
                {
                    if (v.userId == UserData.Instance.userId)
                    {
                        _deltaChipCount = v.deltaChips;
                        break;
                    }
                }

                if (MonoSingleton<XLManager>.Instance.playOverInfo.showEffects != null &&
                    MonoSingleton<XLManager>.Instance.playOverInfo.showEffects.gold != null)
                {
                    _incrPercent = MonoSingleton<XLManager>.Instance.playOverInfo.showEffects.gold.incrPercent;
                }

                // Like the Run branch, always shows the dizhu spine.
                _isDizhu = true;
            }
        }

        IEnumerator CloseWindow()
        {
            // Waits CLOSETIME seconds from the end of initView before fading.
            yield return new UnityEngine.WaitForSeconds(CLOSETIME);
            var seq = DG.Tweening.DOTween.Sequence();
            // Fades CanvasGroup alpha from its current value to 0 over 0.5 s; the appended
            // callback runs only once the fade completes.
            DG.Tweening.TweenSettingsExtensions.Append(seq, DG.Tweening.DOTween.To(new DG.Tweening.Core.DOGetter<float>(() => { return _canvasGroup.alpha; }),
            (float v) =>
            {
                _canvasGroup.alpha = v;
            }, 0.0f, 0.5f));

            // Stops the coin sound and closes this window before starting the settlement display.
            DG.Tweening.TweenSettingsExtensions.AppendCallback(seq, () =>
            {

                SoundMgr.Instance.StopVoice("jiesuan_effect_sa_coin");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanEffectGoldView>();
                // Uses the same table order as UpdateData, so the handoff goes to the mode the
                // gold data came from, provided the active table windows have not changed in
                // between.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
                {
                    MonoSingleton<JDJiesuanMgr>.Instance.PlayShowJiesuan();
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
                {
                    MonoSingleton<WuWangZhaJiesuanMgr>.Instance.PlayShowJiesuan();
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
                {
                    MonoSingleton<PaodekuaiJiesuanManager>.Instance.PlayShowJiesuan();
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
                {
                    MonoSingleton<TDLZJiesuanMgr>.Instance.PlayShowJiesuan();
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
                {
                    // This manager is reached through its own Instance rather than MonoSingleton.
                    DDZBigBangJiesuanMgr.Instance.PlayShowJiesuan();
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
                {
                    MonoSingleton<Normal4JiesuanMgr>.Instance.PlayShowJiesuan();
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
                {
                    MonoSingleton<ErDouJiesuanMgr>.Instance.PlayShowJiesuan();
                }
                else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableXL>())
                {
                    // For this mode the settlement display is started by XLManager itself.
                    MonoSingleton<XLManager>.Instance.PlayShowJiesuan();
                }
            });
        }
    }
}
