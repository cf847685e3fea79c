/*
 * Shows a floating win or lose score with a short tween, in one of two modes chosen at Init. In
 * normal mode the text pops in at 0.7 scale, drifts right and fades out. Large wins pick a B, A or
 * S styled text and a gold particle effect sized to the text. In final mode the content slides in
 * from the left at 0.4 scale and is hidden after 2 seconds. Init must be called before any fly
 * method, since it caches the child texts and creates the first sequence, and each fly call kills
 * the running sequence and tweens before starting its own.
 */
using System;
using System.Collections;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class TALVARIOFlyScore : MonoBehaviour
    {
        private Transform Selftrans;
        private RectTransform Content;
        private CanvasGroup ContentGroup;

        private Text winText;
        private Text winTextC;
        private Text winTextB;
        private Text winTextA;
        private Text winTextS;

        private Text loseText;

        private Transform effect;
        public void Init(bool isFinalWinLose = false)
        {
            Selftrans = transform;

            Content = Selftrans.Find("Content").GetComponent<RectTransform>();
            ContentGroup = Content.GetComponent<CanvasGroup>();

            winTextC = Content.Find("winText").GetComponent<Text>();
            // The level-styled texts are optional; they are used only when all three are found.
            winTextB = Content.Find("winText_B")?.GetComponent<Text>();
            winTextA = Content.Find("winText_A")?.GetComponent<Text>();
            winTextS = Content.Find("winText_S")?.GetComponent<Text>();
            // winText always points at the text currently in use, starting with the C-level one.
            winText = winTextC;

            loseText = Content.Find("loseText").GetComponent<Text>();

            seq = DG.Tweening.DOTween.Sequence();

            winText.transform.localScale = Vector3.zero;
            loseText.transform.localScale = Vector3.zero;

            effect = Content.Find("Effect");

            _isFinalWinLose = isFinalWinLose;
        }


        public void Clear()
        {
            // Only final mode resets the texts here. In normal mode the sequence callbacks hide
            // them.
            if (_isFinalWinLose)
            {
                winText.transform.localScale = Vector3.zero;
                loseText.transform.localScale = Vector3.zero;
            }
        }

        public void FlyWinNumber(long number, bool isMax, int burstCount = 0)
        {
            // The text shown last time is hidden before winText is switched, since a different
            // level text may still be on screen.
            winText.transform.localScale = Vector3.zero;
            winText = winTextC;
            // 从大到小
            string level = MonoSingleton<RoomMgr>.Instance.GetRoomChipLevel(MonoSingleton<RoomMgr>.Instance.curRoomInfo.id, number);
            // The level comes from the room's chip level for this amount. Any level other than B,
            // A or S, or a missing styled text, keeps the C text.
            if (winTextB != null && winTextA != null && winTextS != null)
            {
                if (level == "B")
                {
                    winText = winTextB;
                }
                else if (level == "A")
                {
                    winText = winTextA;
                }
                else if (level == "S")
                {
                    winText = winTextS;
                }
            }
            if (_isFinalWinLose)
            {
                Content.localPosition = new Vector3(-100f, 0, 0);
                winText.transform.localScale = new Vector3(0.4f, 0.4f, 1);

            }
            else
            {
                Content.localPosition = Vector3.zero;
                winText.transform.localScale = new Vector3(0.7f, 0.7f, 1);

                var ani = winText.transform.GetComponentInChildren<Coffee.UIExtensions.UIShiny>();
                if (ani != null)
                {
                    ani.Play(true);
                }

            }
            loseText.transform.localScale = Vector3.zero;
            // Killing without completing drops the old sequence's hide callback, so it cannot hide
            // the text set up below.
            seq.Kill(false);
            // 杀死动画
            Content.DOKill(false);
            loseText.DOKill(false);
            winText.DOKill(false);
            // With burstCount 3 and isMax false, the formatted number is followed by (3星). isMax
            // drops the star count and appends (封顶) instead.
            string burstStr = !isMax && burstCount > 0 ? $"({burstCount}星)" : "";
            string maxStr = isMax ? $"(封顶)" : "";
            winText.text = $"+" + GameCommon.ConvertLongNum2DisplayStrNew(number) + burstStr + maxStr;
            seq = DG.Tweening.DOTween.Sequence();
            if (_isFinalWinLose)
            {
                // 预备越跳更大只会持续1秒
                Content.DOLocalMove(new Vector3(0, 0, 0), 1f, false).SetEase(DG.Tweening.Ease.OutQuint);
                seq.AppendInterval(2f);
                seq.AppendCallback(() =>
                {
                    winText.transform.localScale = Vector3.zero;
                });
            }
            else
            {
                float aniDuration = 1;
                // B, A and S wins stay 2 seconds and show the particle effect. A C or empty level
                // keeps the 1 second hold.
                if (!string.IsNullOrEmpty(level) && level != "C")
                {
                    aniDuration = 2;
                    if (effect != null)
                    {
                        // The layout is rebuilt first, so the pos marker under the text reflects
                        // the new text width before the effect is moved onto it.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(winText.GetComponent<RectTransform>());
                        var pos = winText.transform.Find("Image/pos");
                        effect.position = pos.position;
                        effect.gameObject.SetActive(true);
                        FitEffectParams(effect, winText.text.Length, level);
                    }
                }
                DoAniGenerate(seq, aniDuration);
                seq.AppendCallback(() =>
                {
                    winText.transform.localScale = Vector3.zero;
                    if (effect != null)
                    {
                        effect.gameObject.SetActive(false);
                    }
                });
            }
        }

        public void FlyLoseNumber(long number, bool isMax)
        {
            if (_isFinalWinLose)
            {
                Content.localPosition = new Vector3(-100f, 0, 0);
                loseText.transform.localScale = new Vector3(0.4f, 0.4f, 1);

            }
            else
            {
                Content.localPosition = Vector3.zero;
                loseText.transform.localScale = new Vector3(0.7f, 0.7f, 1);

            }
            // winText is hidden as it is, without being reset to the C text.
            winText.transform.localScale = Vector3.zero;

            seq.Kill(false);
            if (effect != null)
            {
                effect.gameObject.SetActive(false);
            }
            // 杀死动画
            Content.DOKill(false);
            loseText.DOKill(false);
            winText.DOKill(false);
            string maxStr = isMax ? $"(封顶)" : "";
            // Math.Abs plus the added "-" keeps a single minus, so -500 shows as "-" followed by
            // the formatted 500.
            loseText.text = "-" + GameCommon.ConvertLongNum2DisplayStrNew(Math.Abs(number)) + maxStr;
            seq = DG.Tweening.DOTween.Sequence();
            if (_isFinalWinLose)
            {
                // 预备越跳更大只会持续1秒
                Content.DOLocalMove(new Vector3(0, 0, 0), 1f, false).SetEase(DG.Tweening.Ease.OutQuint);
                seq.AppendInterval(2f);
                seq.AppendCallback(() =>
                {
                    loseText.transform.localScale = Vector3.zero;
                });
            }
            else
            {
                DoAniGenerate(seq, 1);
                seq.AppendCallback(() =>
                {
                    loseText.transform.localScale = Vector3.zero;
                });
            }
        }

        /// <summary>
        /// 飞分
        /// </summary>
        /// <returns></returns>
        public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0)
        {
            // A zero score shows nothing. The coroutine yields one frame either way.
            if (num > 0)
            {
                FlyWinNumber(num, isMax, burstCount);
            }
            else if (num < 0)
            {
                FlyLoseNumber(num, isMax);
            }
            yield return null;
        }

        /// <summary>
        /// Set at Init. Final mode changes position, scale and timing in both fly methods, and it
        /// is the only mode in which Clear has an effect.
        /// </summary>
        private bool _isFinalWinLose;

        private DG.Tweening.Sequence seq;

        /// <summary>
        /// 动画生成
        /// </summary>
        /// <param name="seq"></param>
        /// <param name="intervalTime"></param>
        private void DoAniGenerate(DG.Tweening.Sequence seq, float intervalTime)
        {
            // These tweens run alongside seq, not inside it. In 0.1 s Content grows from 0.7 to 1
            // and fades in, and over 0.5 s it slides to x 50. seq then holds for intervalTime and
            // shrinks and fades out together in 0.1 s.
            Content.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            if (ContentGroup != null) ContentGroup.alpha = 0;
            Content.DOScale(Vector3.one, 0.1f);
            if (ContentGroup != null) ContentGroup.DOFade(1, 0.1f);
            Content.DOLocalMove(new Vector3(50, 0, 0), 0.5f, false).SetEase(DG.Tweening.Ease.OutQuint);
            seq.AppendInterval(intervalTime);
            seq.Append(Content.DOScale(0.7f, 0.1f));
            if (ContentGroup != null) seq.Join(ContentGroup.DOFade(0, 0.1f));
        }

        // 计算特效的参数
        private void FitEffectParams(Transform transform, int txtNum, string level = "A")
        {
            // The length is clamped to at least 4, and each Lerp uses (length - 4) / 10, which
            // Mathf.Lerp clamps to 0..1. Texts of 14 or more characters therefore get the maximum
            // values.
            txtNum = Mathf.Max(4, txtNum);
            var gold = transform.Find("gold");
            var gold_bottom = transform.Find("bottom_particle");
            var goldParticle = gold.GetComponent<ParticleSystem>();
            var gold_bottomParticle = gold_bottom.GetComponent<ParticleSystem>();

            // 金币粒子
            var emission = goldParticle.emission;
            // Level S uses larger ranges, and every other level, B included, uses the A values.
            // For an A text of 9 characters, t = 0.5 gives the gold emitter a rate of 20 and a
            // radius of 22.5, and the bottom emitter a rate of 90 and a radius of 20.5.
            float sRate = level == "S" ? 150f : 30;
            float aRate = level == "S" ? 50 : 10;
            float sShape = level == "S" ? 30 : 40;
            float aShape = level == "S" ? 16 : 5;
            emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(aRate, sRate, (txtNum - 4) / 10f));
            var shape = goldParticle.shape;
            shape.radius = Mathf.Lerp(aShape, sShape, (txtNum - 4) / 10f);
            // 底部粒子
            emission = gold_bottomParticle.emission;
            emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(30, 150, (txtNum - 4) / 10f));
            shape = gold_bottomParticle.shape;
            float sShape2 = level == "S" ? 42 : 31;
            float aShape2 = level == "S" ? 22 : 10;
            shape.radius = Mathf.Lerp(aShape2, sShape2, (txtNum - 4) / 10f);
            if (level == "S")
            {
                // Level S also enables the gold_bottom emitter and tunes it from 40 to 120 per
                // second, with a radius from 20 to 40.
                var gold_bottom2 = transform.Find("gold_bottom");
                gold_bottom2.gameObject.SetActive(true);
                gold_bottomParticle = gold_bottom2.GetComponent<ParticleSystem>();
                emission = gold_bottomParticle.emission;
                emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(40, 120, (txtNum - 4) / 10f));
                shape = gold_bottomParticle.shape;
                shape.radius = Mathf.Lerp(20, 40, (txtNum - 4) / 10f);
            }
        }
    }
}
