/*
 * Shows a floating "+amount" or "-amount" score label that pops in, holds and shrinks away, driven
 * by DOTween. Init must run first: it caches the children under "Content", creates the shared
 * sequence and hides both labels, and every later call relies on those fields. FlyWinNumber picks
 * one of up to four win labels from the room's chip level for the amount, and for levels other
 * than C places and tunes a particle effect on the label; FlyLoseNumber always uses the one lose
 * label. Both kill the running sequence and tweens before building new ones, so a new score
 * replaces one still on screen. In final win/lose mode the label instead slides in from the left,
 * holds two seconds and hides, with no pop animation, shine or effect.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using Coffee.UIExtensions;

namespace DDZ.UI {
public class GoFastFlyScore : MonoBehaviour {

    Transform Selftrans;
    RectTransform Content;
    CanvasGroup ContentGroup;
    private Text winText;
    Text winTextC;
    Text winTextB;
    Text winTextA;
    Text winTextS;
    Text loseText;
    Transform effect;

    /// <summary>
    /// The one sequence per instance. Each Fly call kills it and builds a new one, so only the
    /// latest score's hide callback runs.
    /// </summary>
    Sequence seq;

    /// <summary>
    /// Set by Init. It selects the slide-in layout at 0.4 scale instead of the pop animation at 0.7
    /// scale, and it is the only case in which Clear does anything.
    /// </summary>
    private bool _isFinalWinLose;

    public void Init(bool isFinalWinLose = false) {
        Selftrans = transform;
        Content = Selftrans.Find("Content").GetComponent<RectTransform>();
        ContentGroup = Content.GetComponent<CanvasGroup>();
        winTextC = Content.Find("winText").GetComponent<Text>();
        // The B, A and S labels are optional. Level-based switching happens only when all three
        // are found; otherwise the C label is used for every win.
        winTextB = Content.Find("winText_B")?.GetComponent<Text>();
        winTextA = Content.Find("winText_A")?.GetComponent<Text>();
        winTextS = Content.Find("winText_S")?.GetComponent<Text>();
        winText = winTextC;
        loseText = Content.Find("loseText").GetComponent<Text>();
        effect = Content.Find("Effect");
        // Creating the sequence here gives the Fly methods an existing sequence to kill on their
        // first call.
        seq = DOTween.Sequence();
        winText.transform.localScale = Vector3.zero;
        loseText.transform.localScale = Vector3.zero;
        _isFinalWinLose = isFinalWinLose;
	}

    /// <summary>
    /// Normal mode needs no reset here because each sequence hides its label in its final callback.
    /// </summary>
    public void Clear() {
	    if (_isFinalWinLose) {
		    winText.transform.localScale = Vector3.zero;
		    loseText.transform.localScale = Vector3.zero;
	    }
    }

    public void FlyWinNumber(long number, bool isMax, int burstCount = 0)
    {
	    // This hides the label used last time before winText is repointed, because the new amount
	    // may map to a different level label and the old one would stay visible.
	    winText.transform.localScale = Vector3.zero;
	    winText = winTextC;

	    // The level comes from the current room and the amount. Any value other than "B", "A" or
	    // "S", including null, keeps the C label.
	    var level = MonoSingleton<RoomMgr>.Instance.GetRoomChipLevel(MonoSingleton<RoomMgr>.Instance.curRoomInfo.id, number);
	    if (winTextB != null && winTextA != null && winTextS != null) {
		    if (level == "B") {
			    winText = winTextB;
		    }
		    else if (level == "A") { 
			    winText = winTextA;
		    }
		    else if (level == "S") { 
			    winText = winTextS;
		    }
	    }

	    if (_isFinalWinLose) {
		    Content.localPosition = new Vector3(-100, 0, 0);
		    winText.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
	    } else {
		    Content.localPosition = Vector3.zero;
		    winText.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		    var shiny = winText.transform.GetComponentInChildren<UIShiny>();
		    if (shiny != null)
		    {
			    shiny.Play(true);
		    }
	    }

        loseText.transform.localScale = Vector3.zero;
        // Old tweens are killed before new positions and scales are set, so a half-finished
        // animation cannot drag the new label.
        seq.Kill();
        Content.DOKill();
        loseText.DOKill();
        winText.DOKill();
        // The burst suffix appears only when the amount is not capped and burstCount is above 1.
        // For example, burstCount 3 with isMax false gives "+<amount>(3倍)", while isMax true gives
        // "+<amount>(封顶)" and drops the burst part.
        var burstStr = !isMax && burstCount > 1 ? $"({burstCount}倍)" : "";
        var maxStr = isMax ? "(封顶)" : "";
        winText.text = "+" + GameCommon.ConvertLongNum2DisplayStrNew(number) + burstStr + maxStr;
        seq = DOTween.Sequence();

        if (_isFinalWinLose) {
	        // This move is not part of seq, so it is stopped by Content.DOKill on the next call,
	        // not by seq.Kill.
	        Content.DOLocalMove(new Vector3(0, 0, 0), 0.8f).SetEase(Ease.OutQuint);
	        seq.AppendInterval(2f);
	        seq.AppendCallback(() => {
		        winText.transform.localScale = Vector3.zero;
	        });
        } else {
	        // The label is held for 1 second by default and for 2 seconds when the level is
	        // non-empty and not C.
	        var intervalTime = 1f;
	        if (!string.IsNullOrEmpty(level) && level != "C") {
		        intervalTime = 2f;
                if (effect != null) {
                    // The layout is rebuilt so that the "Image/pos" child already sits where the
                    // new text puts it before the effect is moved there. Without it, the effect
                    // would follow the previous text's layout.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(winText.GetComponent<RectTransform>());
		            var pos = winText.transform.Find("Image/pos");
                    effect.position = pos.position;
                    effect.gameObject.SetActive(true);
		            // The length counts the sign and any suffix as well as the digits, so suffixes
		            // also widen the effect.
		            FitEffectParams(effect, winText.text.Length, level);
                }
	        }
	        
	        DoAniGenerate(seq, intervalTime);
	        
	        // This runs after the shrink and fade, hiding the label and switching the effect off
	        // until the next high-level win.
	        seq.AppendCallback(() => {
		        winText.transform.localScale = Vector3.zero;
                if (effect != null) {
                    effect.gameObject.SetActive(false);
                }
	        });
        }
    }

    /// <summary>
    /// The sign is always "-" and the magnitude comes from Math.Abs, so -500 and 500 both display
    /// as "-" followed by the formatted 500.
    /// </summary>
    public void FlyLoseNumber(long number, bool isMax, int burstCount = 0)
    {
        // 显示负数
	    if (_isFinalWinLose) {
		    Content.localPosition = new Vector3(-100, 0, 0);
		    loseText.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
	    } else {
		    Content.localPosition = Vector3.zero;
		    loseText.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
	    }
	    
	    // A lose replaces any win in progress, so the current win label and the effect are hidden
	    // at once.
	    winText.transform.localScale = Vector3.zero;
	    seq.Kill();
	    if (effect != null) {
		    effect.gameObject.SetActive(false);
	    }
	    Content.DOKill();
	    loseText.DOKill();
	    winText.DOKill();
	    var burstStr = !isMax && burstCount > 1 ? $"({burstCount}倍)" : "";
	    var maxStr = isMax ? "(封顶)" : "";
	    loseText.text = "-" + GameCommon.ConvertLongNum2DisplayStrNew(System.Math.Abs(number)) + burstStr + maxStr;
	    seq = DOTween.Sequence();
	    if (_isFinalWinLose) {
		    Content.DOLocalMove(new Vector3(0, 0, 0), 0.8f).SetEase(Ease.OutQuint);
		    seq.AppendInterval(2f);
		    seq.AppendCallback(() => {
			    loseText.transform.localScale = Vector3.zero;
		    });
	    } else {
		    DoAniGenerate(seq, 1f);
		    seq.AppendCallback(() => {
			    loseText.transform.localScale = Vector3.zero;
		    });
	    }
    }

    /// <summary>
    /// Starts the animation and yields a single frame. The animation keeps running on DOTween after
    /// the coroutine has ended.
    /// </summary>
    public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0, bool win = false)
    {
        if (win)
        {
            FlyWinNumber(num, isMax);
        }
        else
        {
            FlyLoseNumber(num, isMax, burstCount);
        }
        yield return null;
    }

    /// <summary>
    /// The pop-in tweens (scale 0.7 to 1 and fade 0 to 1 over 0.1s, move to x=50 over 0.5s) run on
    /// their own. Only the hold and the 0.1s shrink with fade-out go into seq, and the caller
    /// appends its hide callback after them.
    /// </summary>
    private void DoAniGenerate(Sequence seq, float intervalTime)
    {
        Content.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        if (ContentGroup != null) {
            ContentGroup.alpha = 0f;
        }
        Content.DOScale(Vector3.one, 0.1f);
        if (ContentGroup != null) {
            ContentGroup.DOFade(1f, 0.1f);
        }
        Content.DOLocalMove(new Vector3(50, 0, 0), 0.5f).SetEase(Ease.OutQuint);
        seq.AppendInterval(intervalTime);
        seq.Append(Content.DOScale(0.7f, 0.1f));
        if (ContentGroup != null) {
            seq.Join(ContentGroup.DOFade(0, 0.1f));
        }
    }

    /// <summary>
    /// Scales particle rate and radius with the text length, using t = (max(4, length) - 4) / 10.
    /// Mathf.Lerp clamps t to 0..1, so lengths up to 4 get the minimums and 14 or more the
    /// maximums. For example, length 9 at level A gives t = 0.5, a gold rate of Lerp(10, 30, 0.5) =
    /// 20 and a radius of Lerp(5, 40, 0.5) = 22.5. The parameter named transform is the effect root
    /// passed in, not this component's own transform.
    /// </summary>
    private void FitEffectParams(Transform transform, int length, string level = "A") {
	    var tLength = Mathf.Max(4, length);
        var spGold = transform.Find("gold");
        var particleGold = spGold.GetComponent<ParticleSystem>();
        var emission = particleGold.emission;
        // Level S uses higher rates and its own radius ranges; every other level uses the 10 to 30
        // rate range.
        emission.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp((level == "S" ? 50 : 10), (level == "S" ? 150 : 30), ((tLength - 4) / 10f)));
        var shape = particleGold.shape;
        shape.radius = Mathf.Lerp((level == "S" ? 16 : 5), (level == "S" ? 30 : 40), ((tLength - 4) / 10f));
        var spGoldBottom = transform.Find("bottom_particle");
        var particleGoldBottom = spGoldBottom.GetComponent<ParticleSystem>();
        var emission2 = particleGoldBottom.emission;
        emission2.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(30, 150, ((tLength - 4) / 10f)));
        var shape2 = particleGoldBottom.shape;
        shape2.radius = Mathf.Lerp((level == "S" ? 22 : 10), (level == "S" ? 42 : 31), ((tLength - 4) / 10f));

        // The extra "gold_bottom" layer is switched on and sized only for level S.
        if (level == "S") {
            var spGoldBottomC = transform.Find("gold_bottom");
            spGoldBottomC.gameObject.SetActive(true);
            var particleGoldBottomC = spGoldBottomC.GetComponent<ParticleSystem>();
            var emission3 = particleGoldBottomC.emission;
            emission3.rateOverTime = new ParticleSystem.MinMaxCurve(Mathf.Lerp(40, 120, ((tLength - 4) / 10f)));
            var shape3 = particleGoldBottomC.shape;
            shape3.radius = Mathf.Lerp(20, 40, ((tLength - 4) / 10f));
        }
    }
}
}
