/*
 * Shows a floating score label for a seat in the dark-card game: a "+" win amount or a "-" lose
 * amount that pops in, slides, waits and fades out. Init caches the child texts, images and effect
 * and records the starting position, so it must run before FlyWinNumber or FlyLoseNumber. Each fly
 * call kills the previous animation, writes the text, rebuilds its layout to measure its width,
 * and shifts the object from the recorded base by seat side. It then builds a new DOTween sequence
 * through DoAniGenerate that ends by hiding the text. For wins, the room's chip level picks one of
 * up to four styled texts and, above level C, a particle effect sized by FitEffectParams.
 */
using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DDZ.UI {
    public class DarkCardFlyScore : DDZMonoBehaviour {
        const string scoreIconPath = "UI/Atlas/FansMatch/score.png";
        RectTransform Content;
        CanvasGroup ContentGroup;
        Text winText;
        Text winTextC;
        Text winTextB;
        Text winTextA;
        Text winTextS;
        Text loseText;
        /// <summary>
        /// Shared by both fly methods, so whichever runs next can kill the previous run, including
        /// its pending hide callback.
        /// </summary>
        Sequence seq;
        Transform effect;
        Vector3 basePosition;
        Image winImageC;
        Image winImageB;
        Image winImageA;
        Image winImageS;
        Image loseImage;
        public void Init(){
            // Stored once so that later fly calls add their offset to this base and never build on
            // an earlier offset.
            basePosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            GameCommon.ColorDebug("lumen say init basePosition.x:" + basePosition.x);

            Content = transform.Find("Content").GetComponent<RectTransform>();
            ContentGroup = Content.GetComponent<CanvasGroup>();
            winTextC = Content.Find("winText").GetComponent<Text>();
            winTextB = Content.Find("winText_B")?.GetComponent<Text>();
            winTextA = Content.Find("winText_A")?.GetComponent<Text>();
            winTextS = Content.Find("winText_S")?.GetComponent<Text>();
            // winText always points at the tier text currently in use, and starts on the C text.
            winText = winTextC;
            loseText = Content.Find("loseText").GetComponent<Text>();
            effect = Content.Find("Effect");

            // Created here so the first fly call has a sequence to kill.
            seq = DOTween.Sequence();
            winText.transform.localScale = Vector3.zero;
            loseText.transform.localScale = Vector3.zero;

            // In fans-match mode all four tier texts and the lose text get the score icon in place
            // of their coin images.
            if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                winImageC = winTextC.transform.Find("coinimg1").GetComponent<Image>();
                winImageB = winTextB.transform.Find("coinimg1").GetComponent<Image>();
                winImageA = winTextA.transform.Find("coinimg1").GetComponent<Image>();
                winImageS = winTextS.transform.Find("coinimg1").GetComponent<Image>();
                loseImage = loseText.transform.Find("coinimg2").GetComponent<Image>();
                GameCommon.LoadImage(winImageC, scoreIconPath, ImageSizeType.NativeSize);
                GameCommon.LoadImage(winImageB, scoreIconPath, ImageSizeType.NativeSize);
                GameCommon.LoadImage(winImageA, scoreIconPath, ImageSizeType.NativeSize);
                GameCommon.LoadImage(winImageS, scoreIconPath, ImageSizeType.NativeSize);
                GameCommon.LoadImage(loseImage, scoreIconPath, ImageSizeType.NativeSize);
            }
        }
        public void FlyWinNumber(long number, bool isMax, int seatId){
            // Hides the text picked by the previous call before switching, so an earlier tier's
            // label does not stay visible.
            winText.transform.localScale = Vector3.zero;
            winText = winTextC;
            var winTextWidth = 400f;
            var level = MonoSingleton<RoomMgr>.Instance.GetRoomChipLevel(MonoSingleton<RoomMgr>.Instance.curRoomId, number);
            // The tier texts are used only when all three exist. Otherwise the C text and the 400
            // reference width are kept for every level.
            if (winTextB != null && winTextA != null && winTextS != null){
                if (level == "B"){
                    winText = winTextB;
                    winTextWidth = 368;
                }
                else if (level == "A"){
                    winText = winTextA;
                    winTextWidth = 368;
                }
                else if (level == "S"){
                    winText = winTextS;
                    winTextWidth = 200;
                }
            }




            Content.localPosition = Vector3.zero;
            loseText.transform.localScale = Vector3.zero;
            winText.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            var shiny = winText.transform.GetComponentInChildren<UIShiny>();
            if (shiny != null)
            {
                shiny.Play(true);
            }
            // The pop-in and move tweens in DoAniGenerate are started outside seq, so killing seq
            // alone would not stop them. The DOKill calls cover those tweens.
            seq.Kill();
            Content.DOKill();
            loseText.DOKill();
            winText.DOKill();

            
            var canBull = isMax? "(封顶)":"";
            winText.text = "+" +  GameCommon.ConvertLongNum2DisplayStrNew(number)+ canBull;

            var winTextRect = winText.GetComponent<RectTransform>();
            // Forces layout now so sizeDelta reflects the new text rather than the old one until
            // the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(winTextRect);
            GameCommon.ColorDebug("lumen say winTextRect.x:" + winTextRect.sizeDelta.x);
            // Left and right seats shift by half the scaled width difference from the reference
            // width, and other seats keep only the base -35. For example, a text 460 wide against
            // 400 on the left seat gives -35 + 60*0.7/2 = -14, and on the right seat -35 - 21 =
            // -56.
            var offsetX_1 = -35f;
            if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                var offsetX = winTextRect.sizeDelta.x - winTextWidth;
                offsetX_1 += offsetX* 0.7f / 2;
            }else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                var offsetX = winTextWidth - winTextRect.sizeDelta.x;
                offsetX_1 += offsetX * 0.7f / 2;
            }
            transform.localPosition = new Vector3(basePosition.x + offsetX_1, basePosition.y, basePosition.z);
            GameCommon.ColorDebug("lumen say win basePosition.x:" + basePosition.x);
            var intervalTime = 2f;
            // A null or empty level, or level C, gets no effect, and the effect stays as the last
            // fly call or the end callback left it.
            if (level!="C" && !string.IsNullOrEmpty(level) && effect!=null)
            {
                // The effect is moved to a marker inside the chosen tier text, so that text must
                // contain an "Image/pos" child.
                var child = winText.transform.Find("Image/pos");
                effect.position = child.position;
                effect.gameObject.SetActive(true);
                FitEffectParams(effect, winText.text.Length, level);
            }

            seq = DOTween.Sequence();
            DoAniGenerate(seq, intervalTime);
            // Runs only if seq finishes. A later fly call kills seq first, so this never hides the
            // newer text.
            seq.AppendCallback(() => {
                winText.transform.localScale = Vector3.zero;
                if (effect != null)
                {
                    effect.gameObject.SetActive(false);
                }
            });
        }


        public void FlyLoseNumber(long number, bool isMax, int seatId)
        {
            var loseTextWidth = 400f;
            Content.localPosition = Vector3.zero;
            loseText.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            // Hides whichever win tier text was last shown.
            winText.transform.localScale = Vector3.zero;
            seq.Kill();
            if (effect != null)
            {
                effect.gameObject.SetActive(false);
            }
            Content.DOKill();
            loseText.DOKill();
            winText.DOKill();

            var canBull = isMax ? "(封顶)" : "";
            // Math.Abs means the same "-" label appears whether the caller passes the loss as
            // positive or negative.
            loseText.text = "-" + GameCommon.ConvertLongNum2DisplayStrNew(Math.Abs(number))+ canBull;
            var loseTextRect = loseText.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(loseTextRect);
            GameCommon.ColorDebug("lumen say loseTextRect.x:" + loseTextRect.sizeDelta.x);

            var offsetX_1 = -35f;
            if (seatId == MonoSingleton<DarkCardManager>.Instance.leftSeatId)
            {
                var offsetX = loseTextRect.sizeDelta.x - loseTextWidth;
                offsetX_1 += offsetX * 0.7f / 2;
            }
            else if (seatId == MonoSingleton<DarkCardManager>.Instance.rightSeatId)
            {
                var offsetX = loseTextWidth - loseTextRect.sizeDelta.x;
                offsetX_1 += offsetX * 0.7f / 2;
            }
            transform.localPosition = new Vector3(basePosition.x + offsetX_1, basePosition.y, basePosition.z);
            GameCommon.ColorDebug("lumen say lose basePosition.x:" + basePosition.x);

            var intervalTime = 2f;
            seq = DOTween.Sequence();
            DoAniGenerate(seq, intervalTime);
            seq.AppendCallback(() => {
                loseText.transform.localScale = Vector3.zero;
            });
        }

        /// <summary>
        /// The scale-up and fade-in over 0.1s and the slide to x=50 over 0.5s run on their own
        /// tweens. Only the wait and the final shrink-and-fade are put into seq, after which the
        /// caller appends its hide step.
        /// </summary>
        void DoAniGenerate(Sequence seq, float intervalTime) {
            Content.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            if (ContentGroup != null) {
                ContentGroup.alpha = 0;
            }
            Content.DOScale(Vector3.one, 0.1f);
            if (ContentGroup != null) {
                ContentGroup.DOFade(1, 0.1f);
            }

            Content.DOLocalMove(new Vector3(50, 0, 0), 0.5f).SetEase(Ease.OutQuint);

            seq.AppendInterval(intervalTime);
            // Shrinking back to 0.7 and fading to 0 happen together because Join attaches the fade
            // to the scale step.
            seq.Append(Content.DOScale(0.7f, 0.1f));
            if (ContentGroup != null) {
                seq.Join(ContentGroup.DOFade(0, 0.1f));
            }
        }

        /// <summary>
        /// The transform parameter is the effect passed in, not this component's transform.
        /// </summary>
        void FitEffectParams(Transform transform, int txtNum, string level = "A"){
            // t = (txtNum-4)/10, with txtNum raised to at least 4, and Mathf.Lerp clamps t to
            // 0..1, so texts of 4 or fewer characters use the low end and 14 or more use the high
            // end. For example, 9 characters give t=0.5: a gold rate of 20 for A or B and 100 for
            // S.
            txtNum = Mathf.Max(4, txtNum);
            var thisTr = transform.Find("gold");
            var thisTr1 = transform.Find("bottom_particle");
            var particle = thisTr.GetComponent<ParticleSystem>();
            var particle1 = thisTr1.GetComponent<ParticleSystem>();
            var particleRate = particle.emission;
            particleRate.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(level == "S" ? 50 : 10, level == "S" ? 150 : 30, (txtNum - 4) / 10f));
            var particleShape = particle.shape;
            particleShape.radius = Mathf.Lerp(level == "S" ? 16 : 5, level == "S" ? 30 : 40, (txtNum - 4) / 10f);
            particleRate = particle1.emission;
            // The bottom_particle emission range of 30 to 150 is the same for every level, and
            // only its radius depends on S.
            particleRate.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(30, 150, (txtNum - 4) / 10f));
            particleShape = particle1.shape;
            particleShape.radius = Mathf.Lerp(level == "S" ? 22 : 10, level == "S" ? 42 : 31, (txtNum - 4) / 10f);

            if (level == "S"){
                // gold_bottom is switched on only here and is switched off for every other level.
                var thisTr2 = transform.Find("gold_bottom");
                thisTr2.gameObject.SetActive(true);
                particle = thisTr2.GetComponent<ParticleSystem>();
                particleRate = particle.emission;
                particleRate.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(40, 120, (txtNum - 4) / 10f));
                particleShape = particle.shape;
                particleShape.radius = Mathf.Lerp(20, 40, (txtNum - 4) / 10f);
            }
            else
            {
                transform.Find("gold_bottom")?.gameObject.SetActive(false);
            }
        }
    }
}
