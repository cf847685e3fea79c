/*
 * Shows a floating win or lose amount with DOTween. Init caches the child texts and must run
 * before any fly call. FlyWinNumber and FlyLoseNumber each kill the previous sequence and tweens,
 * set the label and position, and build a new sequence that ends by hiding the text. A win picks a
 * text variant from the room's chip level and, for levels above C, shows a particle effect sized
 * to the label length. In final win/lose mode the content slides in from the left and holds for 2
 * s; otherwise DoAniGenerate pops it in, nudges it and shrinks it out.
 */
using System.Collections;
using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GDYFlyScore : MonoBehaviour
    {
        private Transform Selftrans;
        private RectTransform Content;
        private CanvasGroup ContentGroup;
        private Text winText;
        private Text winTextC, winTextB, winTextA, winTextS;
        private Text loseText;
        private Transform effect;
        
        private Sequence seq;
        private bool _isFinalWinLose;

        public void Init(bool isFinalWinLose = false)
        {
            Selftrans = this.transform;
            Content = Selftrans.Find("Content").GetComponent<RectTransform>();
            ContentGroup = Content.GetComponent<CanvasGroup>();
            winTextC = Content.Find("winText").GetComponent<Text>();
            // The level variants are optional; FlyWinNumber uses them only when all three exist,
            // otherwise winTextC serves every level.
            winTextB = Content.Find("winText_B")?.GetComponent<Text>();
            winTextA = Content.Find("winText_A")?.GetComponent<Text>();
            winTextS = Content.Find("winText_S")?.GetComponent<Text>();
            winText = winTextC;
            loseText = Content.Find("loseText").GetComponent<Text>();
            effect = Content.Find("Effect");

            // An empty sequence is created so the first fly call has something to Kill.
            seq = DOTween.Sequence();

            winText.transform.localScale = Vector3.zero;
            loseText.transform.localScale = Vector3.zero;
            _isFinalWinLose = isFinalWinLose;
        }

        public void Clear()
        {
            if (_isFinalWinLose)
            {
                winText.transform.localScale = Vector3.zero;
                loseText.transform.localScale = Vector3.zero;
            }
        }

        public void FlyWinNumber(long number, bool isMax, int burstCount = 0)
        {
            // The text shown by the previous call is hidden before winText is switched, so a level
            // change does not leave the old variant visible.
            winText.transform.localScale = Vector3.zero;
            winText = winTextC;
            string level = MonoSingleton<RoomMgr>.Instance.GetRoomChipLevel(MonoSingleton<RoomMgr>.Instance.curRoomInfo.id, number);
            // Level B, A or S picks the matching variant; C, an empty level or any other value
            // keeps winTextC.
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
                else  if (level == "S")
                {
                    winText = winTextS;
                }
            }
            
            if (_isFinalWinLose)
            {
                Content.localPosition = new Vector3(-100f, 0, 0);
                winText.transform.localScale = new Vector3(0.4f, 0.4f, 1f); 
            }
            else
            {
                Content.localPosition = Vector3.zero;
                winText.transform.localScale = new Vector3(0.7f, 0.7f, 1f); 
                var shiny = winText.transform.GetComponentInChildren<UIShiny>();
                if (shiny != null)
                {
                    shiny.Play(true);
                }
            }
            loseText.transform.localScale = Vector3.zero;

            seq.Kill();
            Content.DOKill();
            loseText.transform.DOKill();
            winText.transform.DOKill();
            // The burst suffix appears only when the win is not capped and burstCount is positive;
            // a capped win gets the cap suffix instead, so the two never appear together.
            var burstDesc = !isMax && burstCount > 0 ? $"({burstCount}星)" : "";
            var isMaxDesc = isMax ? "(封顶)" : "";
            winText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(number) + burstDesc + isMaxDesc;
            seq = DOTween.Sequence();
            if (_isFinalWinLose)
            {
                // This move runs outside seq, so it is stopped by Content.DOKill on the next call
                // rather than by seq.Kill.
                Content.DOLocalMove(new Vector3(0f, 0, 0), 1).SetEase(Ease.OutCubic);
                seq.AppendInterval(2);
                seq.AppendCallback(() => { winText.transform.localScale = Vector3.zero; });
            }
            else
            {
                float intervalTime = 1f;
                // Levels other than C hold for 2 s instead of 1 s and show the effect.
                if (!string.IsNullOrEmpty(level) && level != "C")
                {
                    intervalTime = 2f;
                    if (effect != null)
                    {
                        // The label is already set, so rebuilding the layout now lets the pos
                        // marker reflect the new text width before the effect is placed on it.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(winText.GetComponent<RectTransform>());

                        Transform posTrans = winText.transform.Find("Image/pos");
                        effect.position = posTrans.position;
                        effect.gameObject.SetActive(true);

                        // FitEffectParams receives the full label length, sign and suffixes
                        // included.
                        FitEffectParams(effect, winText.text.Length, level);
                    }
                }

                DoAniGenerate(seq, intervalTime);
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
                loseText.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            }
            else
            {
                Content.localPosition = Vector3.zero;
                loseText.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            }
            winText.transform.localScale = Vector3.zero;

            seq.Kill();
            // The effect is only used for wins, so a lose call hides it in case a previous win
            // left it showing.
            if (effect != null)
            {
                effect.gameObject.SetActive(false);
            }
            Content.DOKill();
            loseText.transform.DOKill();
            winText.transform.DOKill();

            var isMaxDesc = isMax ? "(封顶)" : "";
            // Math.Abs makes the label a minus sign plus the magnitude, whatever sign number has.
            loseText.text = "-" + GameCommon.ConvertLongNum2DisplayStrNew(System.Math.Abs(number)) + isMaxDesc;
            seq = DOTween.Sequence();
            if (_isFinalWinLose)
            {
                Content.DOLocalMove(new Vector3(0f, 0, 0), 1).SetEase(Ease.OutCubic);
                seq.AppendInterval(2);
                seq.AppendCallback(() => { loseText.transform.localScale = Vector3.zero; });
            }
            else
            {
                DoAniGenerate(seq, 1);
                seq.AppendCallback(() => { loseText.transform.localScale = Vector3.zero; });
            }
        }

        public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0)
        {
            // Zero shows nothing; the coroutine yields one frame either way.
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
        /// The pop-in happens outside seq: scale goes from 0.7 to 1 and alpha fades in over 0.1 s,
        /// and the content moves to x = 50 over 0.5 s. Only the tail goes into seq, which waits
        /// intervalTime, then shrinks back to 0.7 while fading out over 0.1 s. Since the caller has
        /// just set Content to x = 0, the text drifts 50 units to the right.
        /// </summary>
        void DoAniGenerate(Sequence seq, float intervalTime)
        {
            Content.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            if (ContentGroup != null)
            {
                ContentGroup.alpha = 0f;
            }
            Content.DOScale(Vector3.one, 0.1f);
            if (ContentGroup != null)
            {
                ContentGroup.DOFade(1, 0.1f);
            }
            Content.DOLocalMove(new Vector3(50f, 0, 0), 0.5f).SetEase(Ease.OutCubic);
            seq.AppendInterval(intervalTime);
            seq.Append(Content.DOScale(0.7f, 0.1f));
            if (ContentGroup != null)
            {
                seq.Join(ContentGroup.DOFade(0, 0.1f));
            }
        }

        /// <summary>
        /// Effect strength follows label length through t = (txtNum − 4) / 10, with txtNum raised
        /// to at least 4 and Mathf.Lerp clamping t at 1 from 14 characters up. Example: a
        /// 9-character label gives t = 0.5, so the gold emission rate is 20 for A or B and 100 for
        /// S, and the bottom rate is 90.
        /// </summary>
        private void FitEffectParams(Transform transform, int txtNum, string level = "A")
        {
            // 调参数范围为 4~14个字符
            txtNum = Mathf.Max(4, txtNum);

            // 如果为大额，在底部增加拖尾特效
            Transform bg = transform.Find("gold");
            Transform bgBtm = transform.Find("bottom_particle");
            ParticleSystem particle = bg.GetComponent<ParticleSystem>();
            ParticleSystem particleBtm = bgBtm.GetComponent<ParticleSystem>();
            ParticleSystem.EmissionModule emitModule = particle.emission;
            emitModule.rateOverTime = new ParticleSystem.MinMaxCurve(
                Mathf.Lerp(level == "S" ? 50 : 10, level == "S" ? 150 : 30, (txtNum - 4) / 10f)
            );
            ParticleSystem.ShapeModule shape = particle.shape;
            // With t = 0.5 the gold radius is 22.5 for A or B and 23 for S; every level other than
            // S uses the same non-S ranges.
            shape.radius = Mathf.Lerp(level == "S" ? 16 : 5, level == "S" ? 30 : 40, (txtNum - 4) / 10f);

            emitModule = particleBtm.emission;
            emitModule.rateOverTime = new ParticleSystem.MinMaxCurve(
                Mathf.Lerp(30f, 150f, (txtNum - 4) / 10f)
            );
            shape = particleBtm.shape;
            shape.radius = Mathf.Lerp(level == "S" ? 22 : 10, level == "S" ? 42 : 31, (txtNum - 4) / 10f);

            // Only level S turns on the extra gold_bottom emitter and tunes it with the same t.
            if (level == "S")
            {
                var bottom = transform.Find("gold_bottom");
                bottom.gameObject.SetActive(true);

                particle = bottom.GetComponent<ParticleSystem>();
                emitModule = particle.emission;
                emitModule.rateOverTime = new ParticleSystem.MinMaxCurve(
                    Mathf.Lerp(40f, 120f, (txtNum - 4) / 10f)
                );
                shape = particle.shape;
                shape.radius = Mathf.Lerp(20f, 40f, (txtNum - 4) / 10f);
            }
        }
    }
}
