/*
 * Plays the floating win or loss amount shown over a player after a hand. Init must run once
 * first, because it caches the child texts, the icon, the optional effect and a starting tween
 * sequence. Each Fly method stops any running display, picks the text to use, writes the signed
 * amount with a suffix tag, and builds a new sequence. DoAniGenerate supplies the shared rise,
 * hold and fade, and the caller's closing callback then hides the text again. Win displays above
 * tier C also get a longer hold and a particle effect sized by FitEffectParams.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using Coffee.UIExtensions;

namespace DDZ.UI
{
    public class FlyScore : MonoBehaviour
    {
        //自身的物体
        private Transform Selftrans;
        private RectTransform Content;
        private CanvasGroup ContentGroup;
        private Text winText;
        private Text winTextC;
        private Text winTextB;
        private Text winTextA;
        private Text winTextS;
        private Text loseText;
        /// <summary>
        /// Shared by all Fly methods; each call kills it and builds a new one, so only the latest
        /// display's hide callback runs.
        /// </summary>
        private Sequence seq;
        private Image lingjiIcon;
        private Transform effect;
        /// <summary>
        /// Must be called before any Fly method, since they all use these cached references and the
        /// sequence created here without null checks.
        /// </summary>
        public void Init()
        {
            Selftrans = transform;
            Content = Selftrans.Find("Content").GetComponent<RectTransform>();
            ContentGroup = Content.GetComponent<CanvasGroup>();

            lingjiIcon = Content.Find("lingjiIcon").GetComponent<Image>();
            winTextC = Content.Find("winText").GetComponent<Text>();
            // The B, A and S texts are looked up with ?. because they may be absent, and then stay
            // null; only the C text is required.
            winTextB = Content.Find("winText_B")?.GetComponent<Text>();
            winTextA = Content.Find("winText_A")?.GetComponent<Text>();
            winTextS = Content.Find("winText_S")?.GetComponent<Text>();//金币场才有, 棋牌乐场没有
            winText = winTextC;

            loseText = Content.Find("loseText").GetComponent<Text>();
            effect = Content.Find("Effect");
            // Creates an empty sequence so that the first Fly call's seq.Kill() has a valid
            // target.
            seq = DOTween.Sequence();


            // Both texts start at scale zero, which keeps them invisible until a Fly method scales
            // one to 0.7.
            winText.transform.localScale = Vector3.zero;
            loseText.transform.localScale = Vector3.zero;
            lingjiIcon.gameObject.SetActiveEx(false);
        }

        public void FlyWinNumber(long number, bool isMax, int burstCount = 0)
        {
            // Hides the text chosen by the previous win before winText is reassigned, since the
            // tier can change between calls.
            winText.transform.localScale = Vector3.zero;
            winText = winTextC;
            // The room's chip level for this amount decides the tier text, the hold time and
            // whether the effect plays.
            var level = MonoSingleton<RoomMgr>.Instance.GetRoomChipLevel(MonoSingleton<RoomMgr>.Instance.curRoomId, number);

            // The tier texts are used only when all three exist; otherwise the C text stays
            // selected even when level is B, A or S.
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

            Content.localPosition = Vector3.zero;
            loseText.transform.localScale = Vector3.zero;
            winText.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

            var shiny = winText.transform.GetComponentInChildren<UIShiny>();
            
            if (shiny != null)
            {
                shiny.Play(true);
            }

            // The intro scale, fade and move tweens are not part of seq, so killing seq alone
            // would leave them running; DOKill(false) stops them without jumping to their end
            // values.
            seq.Kill();
            lingjiIcon.gameObject.SetActiveEx(false);
            
            //kill all tween
            Content.DOKill(false);
            loseText.DOKill(false);
            winText.DOKill(false);



            // The burst count is shown only when the amount is not capped and is above zero; when
            // isMax is true only the cap suffix is added, and with burstCount 0 neither is added.
            var tips = !isMax && burstCount > 0 ? $"({burstCount}星)" : "";
            var tips2 = isMax ? "(封顶)" : "";
            winText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(number) + tips + tips2;

            float intervalTime = 1f;
            // A null, empty or "C" level keeps the 1 s hold; any other level doubles it to 2 s.
            if (!string.IsNullOrEmpty(level) && level != "C")
            {
                intervalTime = 2f;
                if (effect != null)
                {
                    // Forces the layout to update for the new text, so the Image/pos child sits at
                    // its new width before the effect is placed on it.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(winText.GetComponent<RectTransform>());
                    var pos = winText.transform.Find("Image/pos");
                    effect.position = pos.position;
                    effect.gameObject.SetActive(true);
                    // Effect size scales with the character count of the full text, suffixes
                    // included.
                    FitEffectParams(effect, winText.text.Length, level);
                }
            }

            seq = DOTween.Sequence();

            DoAniGenerate(seq, intervalTime);
            // Appended after DoAniGenerate, so it runs only once the fade-out has finished.
            seq.AppendCallback(() =>
            {
                winText.transform.localScale = Vector3.zero;
                if (effect != null)
                {
                    effect.gameObject.SetActive(false);
                }
            });
        }

        /// <summary>
        /// Losses always use the 1 s hold and never play the effect, so any effect left from an
        /// earlier win is hidden here.
        /// </summary>
        public void FlyLoseNumber(long number, bool isMax)
        {
            Content.localPosition = Vector3.zero;
            loseText.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            winText.transform.localScale = Vector3.zero;
            seq.Kill();
            lingjiIcon.gameObject.SetActiveEx(false);
            if (effect != null)
            {
                effect.gameObject.SetActive(false);
            }
            
            //kill all tween
            Content.DOKill(false);
            loseText.DOKill(false);
            winText.DOKill(false);
            var tips = isMax ? "(封顶)" : "";
            // Math.Abs with the fixed "-" prefix shows a single minus sign whether the caller
            // passes a negative or a positive amount.
            loseText.text = "-" + GameCommon.ConvertLongNum2DisplayStrNew(Math.Abs(number)) + tips;
            seq = DOTween.Sequence();
            DoAniGenerate(seq, 1f);
            seq.AppendCallback(() =>
            {
                loseText.transform.localScale = Vector3.zero;
            });

        }
        /// <summary>
        /// 灵机达到上限时的飘字
        /// </summary>
        /// <param name="number"></param>
        public void FlyWinNumberLingji(long number, int mode)
        {

            // As in FlyWinNumber, the previous tier text is zeroed before switching.
            winText.transform.localScale = Vector3.zero;
            winText = winTextC;
            var level = MonoSingleton<RoomMgr>.Instance.GetRoomChipLevel(MonoSingleton<RoomMgr>.Instance.curRoomId, number);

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

            Content.localPosition = Vector3.zero;
            loseText.transform.localScale = Vector3.zero;
            winText.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

            // The icon marks this kind of display; the closing callback hides it again.
            lingjiIcon.gameObject.SetActiveEx(true);
            var shiny = winText.transform.GetComponentInChildren<UIShiny>();
            if (shiny != null)
            {
                shiny.Play(true);
            }
            seq.Kill();
            
            //kill all tween
            Content.DOKill(false);
            loseText.DOKill(false);
            winText.DOKill(false);
            var tips = "";
            // Modes 1, 2 and 3 each pick their own suffix; any other mode adds no suffix.
            if (mode == 1)
            {
                tips = "(封顶)";
            }
            else if (mode == 2)
            {
                tips = "(破产)";
            }
            else if (mode == 3)
            {
                tips = "(破封)";
            }

            winText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(number) + tips;

            float intervalTime = 1f;
            if (!string.IsNullOrEmpty(level) && level != "C")
            {
                intervalTime = 2f;
                if (effect != null)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(winText.GetComponent<RectTransform>());
                    var pos = winText.transform.Find("Image/pos");
                    effect.position = pos.position;
                    effect.gameObject.SetActive(true);
                    FitEffectParams(effect, winText.text.Length, level);
                }
            }
            seq = DOTween.Sequence();
            DoAniGenerate(seq, intervalTime);
            // Runs after the hold and fade, and clears the text, the icon and the effect together.
            seq.AppendCallback(() =>
            {
                winText.transform.localScale = Vector3.zero;
                lingjiIcon.gameObject.SetActiveEx(false);
                if (effect != null)
                {
                    effect.gameObject.SetActive(false);
                }
            });

        }

        /// <summary>
        /// 灵机达到上限时的飘字
        /// </summary>
        /// <param name="number"></param>
        public void FlyLoseNumberLingji(long number, int mode)
        {
            Content.localPosition = Vector3.zero;
            loseText.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            winText.transform.localScale = Vector3.zero;
            // The icon is hidden again only by the callback at the end of the 0.5 s sequence
            // below.
            lingjiIcon.gameObject.SetActiveEx(true);
            seq.Kill();

            //kill all tween
            Content.DOKill(false);
            loseText.DOKill(false);
            winText.DOKill(false);

            var tips = "";
            if (mode == 1)
            {
                tips = "(封顶)";
            }
            else if (mode == 2)
            {
                tips = "(破产)";
            }
            else if (mode == 3)
            {
                tips = "(破封)";
            }
            loseText.text = "-" + GameCommon.ConvertLongNum2DisplayStrNew(Math.Abs(number)) + tips;
            // This uses a short 0.5s hold with no scale or fade-in, unlike the shared rise
            // animation. Content's scale and alpha are set straight to fully shown.
            Content.localScale = Vector3.one;
            if (ContentGroup != null)
            {
                ContentGroup.alpha = 1f;
            }
            float intervalTime = 0.5f;
            Content.DOLocalMove(new Vector3(50, 0, 0), 0.5f).SetEase(Ease.OutQuint);
            seq = DOTween.Sequence();
            seq.AppendInterval(intervalTime);
            seq.AppendCallback(() =>
            {
                loseText.transform.localScale = Vector3.zero;
                lingjiIcon.gameObject.SetActiveEx(false);
            });

        }

        /// <summary>
        /// The seq parameter shadows the field. The 0.1 s scale and fade-in and the 0.5 s move
        /// start at once outside the sequence, while the hold and the 0.1 s fade-out are appended
        /// to it. The whole sequence lasts intervalTime plus 0.1 s, and callers append their hide
        /// callback after that.
        /// </summary>
        private void DoAniGenerate(Sequence seq, float intervalTime)
        {
            //上升
            Content.localScale = new Vector3(.7f, .7f, .7f);
            if (ContentGroup != null)
            {
                ContentGroup.alpha = 0f;
            }

            // These intro tweens are not added to seq, so they finish on their own even if the
            // sequence is killed.
            Content.DOScale(Vector3.one, 0.1f);
            if (ContentGroup != null)
            {
                ContentGroup.DOFade(1, 0.1f);
            }

            // Content is placed at the origin by the caller and slides 50 units right with a
            // fast-then-slow ease.
            Content.DOLocalMove(new Vector3(50, 0, 0), 0.5f).SetEase(Ease.OutQuint);

            //间隔时间
            seq.AppendInterval(intervalTime);

            //消失
            seq.Append(Content.DOScale(0.7f, 0.1f));
            // Without a CanvasGroup, only the shrink to 0.7 plays at the end.
            if (ContentGroup != null)
            {
                seq.Join(ContentGroup.DOFade(0f, 0.1f));
            }
        }

        /// <summary>
        /// 调整输赢动画参数
        /// </summary>
        private void FitEffectParams(Transform transform, int txtNum, string level = "A")
        {
            // Lengths below 4 are raised to 4, so t = (txtNum - 4) / 10 starts at 0. Mathf.Lerp
            // clamps t to 1, so any length of 14 or more gives the maximum values.
            txtNum = Mathf.Max(4, txtNum);
            var goldTrans = transform.Find("gold");
            var gTrans = transform.Find("bottom_particle");
            var particle = goldTrans.GetComponent<ParticleSystem>();
            var particle2 = gTrans.GetComponent<ParticleSystem>();
            //金币喷射率
            var emissionModule = particle.emission;
            // Particle modules are structs, but setting properties on this copy still changes the
            // particle system. Example for length 9 (t = 0.5): levels other than S give a rate of
            // Lerp(10, 30, 0.5) = 20, while S gives Lerp(50, 150, 0.5) = 100.
            emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(level == "S" ? 50 : 10, level == "S" ? 150 : 30, ((txtNum - 4) / (14f - 4f))));
            //金币喷射范围
            var shapeModule = particle.shape;
            // At t = 0.5 the radius is 22.5 for levels other than S and 23 for S.
            shapeModule.radius = Mathf.Lerp(level == "S" ? 16 : 5, level == "S" ? 30 : 40, ((txtNum - 4) / (14f - 4f)));
            //背后光喷射
            emissionModule = particle2.emission;
            emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(30, 150, ((txtNum - 4) / (14f - 4f))));
            //背后光喷射范围
            shapeModule = particle2.shape;
            shapeModule.radius = Mathf.Lerp(level == "S" ? 22 : 10, level == "S" ? 42 : 31, ((txtNum - 4) / (14f - 4f)));

            // The gold_bottom child is switched on and tuned only for the S level; for length 9 it
            // gets a rate of 80 and a radius of 30.
            if (level == "S")
            {
                var gTrans2 = transform.Find("gold_bottom");
                gTrans2.gameObject.SetActive(true);
                var particle3 = gTrans2.GetComponent<ParticleSystem>();
                var emissionModule2 = particle3.emission;
                emissionModule2.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(40, 120, ((txtNum - 4) / (14f - 4f))));
                var shapeModule2 = particle3.shape;
                shapeModule2.radius = Mathf.Lerp(20, 40, ((txtNum - 4) / (14f - 4f)));
            }
        }
    }
}
