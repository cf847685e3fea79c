/*
 * Shows floating coin gain and loss numbers. Init caches a template child and hides its parts, and
 * FlyNumberHandler clones that template once per entry. Each clone shows either a win row or a
 * loss row with a suffix label; it pops in, slides right, then shrinks, fades and destroys itself.
 * Wins whose chip level is set and not C use a per-level text root at double scale, with a shine
 * and a particle effect tuned to the text length. Those wins also widen the spacing of the
 * vertical layout that stacks the clones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniFramework.Event;
using Coffee.UIExtensions;

namespace DDZ.UI
{
    public class ZhuLuFlyScore : MonoBehaviour
    {
        Transform Selftrans;
        VerticalLayoutGroup SelfTransLayout;

        RectTransform Content;

        Transform winTextRoot;
        Text winText;
        Text winTextZengshang;

        Transform loseTextRoot;
        Text loseText;
        Text loseTextZengshang;

        Image lingjiIcon;
        public void Init()
        {
            Selftrans = this.transform;
            Selftrans.TryGetComponent<VerticalLayoutGroup>(out SelfTransLayout);
            Content = Selftrans.Find("Content").GetComponent<RectTransform>();

            lingjiIcon = Content.Find("lingjiIcon").GetComponent<Image>();

            winTextRoot = Content.Find("coinimg1");
            winText = Content.Find("coinimg1/winTextRoot/winText").GetComponent<Text>();
            winTextZengshang = Content.Find("coinimg1/winTextRoot/winTextZengshang").GetComponent<Text>();

            loseTextRoot = Content.Find("coinimg2");
            loseText = Content.Find("coinimg2/loseTextRoot/loseText").GetComponent<Text>();
            loseTextZengshang = Content.Find("coinimg2/loseTextRoot/loseTextZengshang").GetComponent<Text>();
            // Both rows of the template start at zero scale and the icon starts off, so each copy
            // begins hidden until a Fly method scales up one row.
            winTextRoot.transform.localScale = Vector3.zero;
            loseTextRoot.transform.localScale = Vector3.zero;
            lingjiIcon.gameObject.SetActiveEx(false);
        }

        public void FlyNumberHandler(List<List<long>> info)
        {
            // Spacing resets to 0 for each batch; a leveled win in the batch may then raise it to
            // 30, or to 50 for S.
            if (SelfTransLayout != null)
                SelfTransLayout.spacing = 0;

            for (int i = 0; i < info.Count; i++)
            {
                RectTransform content = Instantiate(Content, Selftrans);
                var item = info[i];
                // Each entry is read as amount, mode and percentage. Amounts of 0 or less take the
                // loss path, which prints the absolute value after a minus sign.
                if (item[0] > 0)
                {
                    FlyWinNumber(item[0], item[1], content, item[2]);
                }
                else
                {
                    FlyLoseNumber(item[0], item[1], content, item[2]);
                }
            }
        }

        /// <summary>
        /// 动画
        /// </summary>
        /// <param name="mode">1封顶2破产3破封</param>
        public void FlyWinNumber(long number, long mode, RectTransform parent, long upOrLow = 0)
        {
            parent.localPosition = Vector3.zero;
            CanvasGroup canvasGroup = parent.GetComponent<CanvasGroup>();
            Transform loseTextTrans = parent.Find("coinimg2");
            Transform content = parent.Find("coinimg1");
            Text winText = content.Find("winTextRoot/winText").GetComponent<Text>();
            Text winTextZengshang = content.Find("winTextRoot/winTextZengshang").GetComponent<Text>();
            // The loss row is hidden and every child of the win row is zeroed, so only the root
            // chosen below becomes visible.
            loseTextTrans.localScale = Vector3.zero;
            content.localScale = new Vector3(0.7f, 0.7f, 1f);
            ScaleZeroChild(content);
            string level = MonoSingleton<RoomMgr>.Instance.GetRoomChipLevel(MonoSingleton<RoomMgr>.Instance.curRoomId, number);

            // A level that is set and not C switches to the texts under winTextRoot_<level>/Bg and
            // scales that root to 2. If those texts are missing, the plain root is used and level
            // is cleared, so the later level checks take the plain path.
            if (!string.IsNullOrEmpty(level) && level != "C")
            {
                Transform winTextTrans = content.Find("winTextRoot_" + level + "/Bg/winText");
                Transform winTextZengshangTrans = content.Find("winTextRoot_" + level + "/Bg/winTextZengshang");
                if (winTextTrans != null && winTextZengshangTrans != null)
                {
                    winText = winTextTrans.GetComponent<Text>();
                    winTextZengshang = winTextZengshangTrans.GetComponent<Text>();

                    winText.transform.parent.parent.localScale = Vector3.one * 2;
                    if (SelfTransLayout != null)
                    {
                        SelfTransLayout.spacing = 30;
                        if (level == "S")
                            SelfTransLayout.spacing = 50;
                    }


                    UIShiny winTextShiny = winText.transform.parent.parent.GetComponentInChildren<UIShiny>();
                    if (winTextShiny != null)
                        winTextShiny.Play(true);
                }
                else
                {
                    winText.transform.parent.localScale = Vector3.one;
                    level = "";
                }
            }
            else
            {
                // winText is still the plain text here, so its parent is winTextRoot.
                winText.transform.parent.localScale = Vector3.one;
            }


            // Stops any tweens still running on these transforms before new ones start.
            parent.DOKill();
            loseTextTrans.DOKill();
            content.DOKill();
            var tarScore = "";
            // Suffix by mode: 1 and 2 both get the cap label here and 3 gets the broken-cap label.
            // Modes 4 and 5 print the upOrLow percentage, and any other mode leaves the suffix
            // empty.
            if (mode == 1)
            {
                tarScore = "(封顶)";
            }
            if (mode == 2)
            {
                tarScore = "(封顶)";
            }
            if (mode == 3)
            {
                tarScore = "(破封)";
            }
            if (mode == 4)
            {
                tarScore = $"(减伤{upOrLow}%)";
            }
            if (mode == 5)
            {
                tarScore = $"(增伤{upOrLow}%)";
            }
            winText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(number);
            winTextZengshang.text = tarScore;
            // The layout is rebuilt at once, so the text root has its final size before the effect
            // is sized and the animation starts.
            if (!string.IsNullOrEmpty(level) && level != "C")
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(content.Find("winTextRoot_" + level).GetComponent<RectTransform>());
            }
            else
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(content.Find("winTextRoot").GetComponent<RectTransform>());
            }
            float aniTime = 1f;
            // Leveled wins stay on screen for 2 s instead of 1 s, and their effect is scaled by
            // the combined length of the amount and the label.
            if (!string.IsNullOrEmpty(level) && level != "C")
            {
                aniTime = 2;
                Transform effect = content.Find("winTextRoot_" + level + "/Effect/Effect");
                
                if(effect != null)
                {
                    effect.gameObject.SetActive(true);
                    FitEffectParams(effect,winText.text.Length + winTextZengshang.text.Length, level);
                }
                    
            }

            // The copy is destroyed when the sequence ends, about aniTime plus 0.1 s after it
            // starts.
            var seq = DOTween.Sequence();
            DoAniGenerate(seq, aniTime, parent, content, canvasGroup);
            seq.AppendCallback(() =>
            {
                DestroyImmediate(parent.gameObject);
            });
        }
        public void FlyLoseNumber(long number, long mode, RectTransform parent, long upOrLow = 0)
        {
            parent.localPosition = Vector3.zero;
            CanvasGroup canvasGroup = parent.GetComponent<CanvasGroup>();
            Transform loseTextTrans = parent.Find("coinimg2");
            Transform content = parent.Find("coinimg1");
            Text loseText = loseTextTrans.Find("loseTextRoot/loseText").GetComponent<Text>();
            Text loseTextZengshang = loseTextTrans.Find("loseTextRoot/loseTextZengshang").GetComponent<Text>();
            // Mirrors the win path: the win row is hidden, the loss row starts at 0.7, and there
            // is no level handling.
            content.transform.localScale = Vector3.zero;
            loseTextTrans.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            parent.DOKill();
            loseTextTrans.DOKill();
            content.DOKill();
            var tarScore = "";
            if (mode == 1)
            {
                tarScore = "(封顶)";
            }
            if (mode == 2)
            {
                // Unlike the win path, mode 2 shows the bankruptcy label here.
                tarScore = "(破产)";
            }
            if (mode == 3)
            {
                tarScore = "(破封)";
            }
            if (mode == 4)
            {
                tarScore = $"(减伤{upOrLow}%)";
            }
            if (mode == 5)
            {
                tarScore = $"(增伤{upOrLow}%)";
            }
            // Math.Abs keeps the sign from doubling, so -500 shows as a minus followed by the
            // formatted 500.
            loseText.text = "-" + GameCommon.ConvertLongNum2DisplayStrNew(Math.Abs(number));
            loseTextZengshang.text = tarScore;
            LayoutRebuilder.ForceRebuildLayoutImmediate(loseTextTrans.Find("loseTextRoot").GetComponent<RectTransform>());

            var seq = DOTween.Sequence();
            // Losses always hold for 1 s.
            DoAniGenerate(seq, 1f, parent, loseTextTrans, canvasGroup);
            seq.AppendCallback(() =>
            {
                DestroyImmediate(parent.gameObject);
            });
        }

        private void ScaleZeroChild(Transform parent)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                parent.GetChild(i).localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// 动画生成
        /// </summary>
        private void DoAniGenerate(Sequence seq, float intervalTime, Transform content, Transform moveObj, CanvasGroup canvasGroup = null)
        {

            // The pop-in scale, the fade-in and the 50-unit slide run as separate tweens outside
            // seq. seq only times the hold and then the 0.1 s shrink and fade-out, which run
            // together.
            content.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            if (canvasGroup != null)
                canvasGroup.alpha = 0;
            content.DOScale(Vector3.one, 0.1f);
            if (canvasGroup != null)
                canvasGroup.DOFade(1, 0.1f);
            moveObj.DOLocalMoveX(moveObj.localPosition.x + 50, 0.5f).SetEase(Ease.OutQuint);
            seq.AppendInterval(intervalTime);
            seq.Append(content.DOScale(0.7f, 0.1f));
            if (canvasGroup != null)
                seq.Join(canvasGroup.DOFade(0, 0.1f));
        }

        private void FitEffectParams(Transform transform, int txtNum, string level = "A")
        {
            // The text length is raised to at least 7. Mathf.Lerp clamps its factor to 0..1, so
            // each value peaks at length 17 for factors based on 7, or at 14 for factors based on
            // 4.
            txtNum = Mathf.Max(7, txtNum);
            Transform goldTrans = transform.Find("gold");
            Transform bottomTrans = transform.Find("bottom_particle");

            ParticleSystem goldParticle = goldTrans.GetComponent<ParticleSystem>();
            ParticleSystem bottomParticle = bottomTrans.GetComponent<ParticleSystem>();

            ParticleSystem.EmissionModule emission = goldParticle.emission;
            // The gold rate runs from 10 to 30, or from 30 to 150 for S. Length 9 gives factor
            // 0.5, so a rate of 20, or 90 for S, while the radius below comes out at 10.
            emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(level == "S" ? 30 : 10, level == "S" ? 150:30, (txtNum - 4) / 10f));
            ParticleSystem.ShapeModule shape = goldParticle.shape;
            shape.radius = Mathf.Lerp(5, 30, (txtNum - 7) / 10f);


            emission = bottomParticle.emission;
            // The bottom particles use the 7-based factor: length 12 gives a rate of 90 and a
            // radius of 20.5.
            emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(30, 150, (txtNum - 7) / 10f));
            shape = bottomParticle.shape;
            shape.radius = Mathf.Lerp(10, 31, (txtNum - 7) / 10f);

            if(level == "S")
            {
                // S level also turns on the gold_bottom particles and sizes them with the 4-based
                // factor.
                var bottomTrans2 = transform.Find("gold_bottom");
                bottomTrans2.gameObject.SetActive(true);
                goldParticle = bottomTrans2.GetComponent<ParticleSystem>();
                emission = goldParticle.emission;
                emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(30, 150, (txtNum - 4) / 10f));
                
                shape = goldParticle.shape;
                shape.radius = Mathf.Lerp(10, 31, (txtNum - 4) / 10f);
            }
        }
    }

}
