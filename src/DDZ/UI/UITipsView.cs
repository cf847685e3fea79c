/*
 * Shows short fading text tips in response to UI events. Four tip kinds clone a hidden NormalTip
 * template, size it to its text, then fade and destroy the clone after a delay set per kind, so
 * several can be on screen at once. The advanced tip reuses one Text instead, restarting its
 * rise-and-fade animation on each call. initView must run before any tip is shown, since it finds
 * the template, the advanced tip and the text fade color. The handlers are added in OnAddListener
 * and removed in OnRemoveListener.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using QFramework;

namespace DDZ.UI
{
public class UITipsView : UIBaseView
{
    public override void initView()
    {
        Transform contentRoot = transform.Find("ContentRoot");
        _normalTipParent = contentRoot.Find("NormalTip").GetComponent<RectTransform>();
        Text text = _normalTipParent.Find("Content").GetComponent<Text>();
        // Fade target for tip text: the template text's own color with alpha 0, so only opacity
        // changes.
        TEXT_END_COLOR = new Color(text.color.r, text.color.g, text.color.b, 0f);
        _normalTipParent.gameObject.SetActive(false);

        _advancedTip = contentRoot.Find("AdvancedTip").GetComponent<Text>();
        _advancedTip.gameObject.SetActive(false);
        // Each advanced tip animation starts from and returns to this position.
        _advancedDefaultPos = _advancedTip.transform.localPosition;
    }

    /// <summary>
    /// Fade target for tip backgrounds: white with alpha 0.
    /// </summary>
    private Color RECT_END_COLOR = new Color(1, 1, 1, 0);
    private Color TEXT_END_COLOR;
    private RectTransform _normalTipParent;
    private Text _advancedTip;
    private Tween _advancedTween;
    private Vector3 _advancedDefaultPos;

    public override void OnAddListener()
    {
        EventCenter.Instance.Register(UIEventID.SHOW_NORMAL_TIP, ShowNormalTips);
        EventCenter.Instance.Register(UIEventID.SHOW_DEFENDING_ANCHOR_TIP, ShowDefendingAnchorTips);
        EventCenter.Instance.Register(UIEventID.SHOW_ADVANCED_TIP, ShowAdvancedTips);
        EventCenter.Instance.Register(UIEventID.SHOW_HANDS_CARD_TIP, ShowHandsCardTips);
        EventCenter.Instance.Register(UIEventID.SHOW_TARGET_TASK_TIP, ShowTargetTaskTips);
    }

    public override void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(UIEventID.SHOW_NORMAL_TIP, ShowNormalTips);
        EventCenter.Instance.Unregister(UIEventID.SHOW_DEFENDING_ANCHOR_TIP, ShowDefendingAnchorTips);
        EventCenter.Instance.Unregister(UIEventID.SHOW_ADVANCED_TIP, ShowAdvancedTips);
        EventCenter.Instance.Unregister(UIEventID.SHOW_HANDS_CARD_TIP, ShowHandsCardTips);
        EventCenter.Instance.Unregister(UIEventID.SHOW_TARGET_TASK_TIP, ShowTargetTaskTips);
    }

    private void ShowNormalTips(string str)
    {
        // Empty or null text shows nothing.
        if (str == "" || str == null) return;
        // The clone is made under the template's parent and activated. The template itself stays
        // hidden for later copies.
        RectTransform copyRect = GameObject.Instantiate(_normalTipParent, _normalTipParent.parent);
        copyRect.localPosition = _normalTipParent.localPosition;
        Text contentText = copyRect.Find("Content").GetComponent<Text>();
        Image imgBg = copyRect.GetComponent<Image>();
        contentText.text = str;
        copyRect.gameObject.SetActive(true);

        var padding = 28; //上下间距
        // Height is the text's preferred height plus 28, so 40 units of text give a 68-unit box.
        copyRect.sizeDelta = new Vector2(copyRect.sizeDelta.x, contentText.preferredHeight + padding);
        var pos = copyRect.localPosition;
        // Moves the clone to y 0 in its parent, keeping x and z.
        copyRect.localPosition = new Vector3(pos.x, 0f, pos.z);

        // After a 1 s wait the background and text fade over 0.2 s. The clone is destroyed when
        // the background fade completes, about 1.2 s after the call.
        imgBg.DOColor(RECT_END_COLOR, 0.2f).SetDelay(1f).onComplete = () => { GameObject.Destroy(copyRect.gameObject); };
        contentText.DOColor(TEXT_END_COLOR, 0.2f).SetDelay(1f);
    }

    private void ShowDefendingAnchorTips(string str)
    {
        if (str == "" || str == null) return;
        RectTransform copyRect = GameObject.Instantiate(_normalTipParent, _normalTipParent.parent);
        copyRect.localPosition = _normalTipParent.localPosition;
        Text contentText = copyRect.Find("Content").GetComponent<Text>();
        Image imgBg = copyRect.GetComponent<Image>();
        contentText.text = str;
        copyRect.gameObject.SetActive(true);

        var padding = 28; //上下间距
        copyRect.sizeDelta = new Vector2(copyRect.sizeDelta.x, contentText.preferredHeight + padding);
        var pos = copyRect.localPosition;
        copyRect.localPosition = new Vector3(pos.x, 0f, pos.z);

        // Same as ShowNormalTips, but the tip stays 3 s before fading, about 3.2 s in all.
        imgBg.DOColor(RECT_END_COLOR, 0.2f).SetDelay(3f).onComplete = () => { GameObject.Destroy(copyRect.gameObject); };
        contentText.DOColor(TEXT_END_COLOR, 0.2f).SetDelay(3f);
    }
    
    private void ShowTargetTaskTips(string str)
    {
        if (str == "" || str == null) return;
        RectTransform copyRect = GameObject.Instantiate(_normalTipParent, _normalTipParent.parent);
        copyRect.localPosition = _normalTipParent.localPosition;
        Text contentText = copyRect.Find("Content").GetComponent<Text>();
        Image imgBg = copyRect.GetComponent<Image>();
        contentText.text = str;
        copyRect.gameObject.SetActive(true);

        var padding = 28; //上下间距
        copyRect.sizeDelta = new Vector2(copyRect.sizeDelta.x, contentText.preferredHeight + padding);
        var pos = copyRect.localPosition;
        copyRect.localPosition = new Vector3(pos.x, 0f, pos.z);

        // Waits 1.8 s before the 0.2 s fade.
        imgBg.DOColor(RECT_END_COLOR, 0.2f).SetDelay(1.8f).onComplete = () => { GameObject.Destroy(copyRect.gameObject); };
        contentText.DOColor(TEXT_END_COLOR, 0.2f).SetDelay(1.8f);
    }

    private void ShowHandsCardTips(string str)
    {
        if (str == "" || str == null) return;
        var time = 2f;
        RectTransform copyRect = GameObject.Instantiate(_normalTipParent, _normalTipParent.parent);
        copyRect.localPosition = _normalTipParent.localPosition;
        Text contentText = copyRect.Find("Content").GetComponent<Text>();
        Image imgBg = copyRect.GetComponent<Image>();
        contentText.text = str;
        copyRect.gameObject.SetActive(true);

        var padding = 28; //上下间距
        // Unlike the other kinds, the clone is not moved to y 0 and stays at the template's
        // position. It waits 2 s before fading.
        copyRect.sizeDelta = new Vector2(copyRect.sizeDelta.x, contentText.preferredHeight + padding);

        imgBg.DOColor(RECT_END_COLOR, 0.2f).SetDelay(time).onComplete = () => { GameObject.Destroy(copyRect.gameObject); };
        contentText.DOColor(TEXT_END_COLOR, 0.2f).SetDelay(time);
    }

    private void ShowAdvancedTips(string str)
    {
        // A running animation is stopped and the tip is hidden and reset to its default position,
        // so the new text starts fresh.
        if (_advancedTween != null)
        {
            _advancedTween.Kill();
            _advancedTip.gameObject.SetActive(false);
            _advancedTip.transform.localPosition = _advancedDefaultPos;
        }

        _advancedTip.gameObject.SetActive(true);
        _advancedTip.text = str;
        // Fades in to opaque white over 0.3 s while rising 10 units.
        _advancedTip.DOColor(new Color(1, 1, 1, 1), 0.3f);

        _advancedTween = _advancedTip.transform.DOLocalMoveY(_advancedDefaultPos.y + 10, 0.3f);
        // After the rise, _advancedTween becomes the fade-out tween, so a new call during the hold
        // or fade stops that tween instead. The fade-out waits 1 s and lasts 0.1 s, then hides the
        // tip and restores its position.
        _advancedTween.onComplete = () =>
        {
            _advancedTween = _advancedTip.DOColor(new Color(1, 1, 1, 0), 0.1f);
            _advancedTween.SetDelay(1f).onComplete = () =>
            {
                _advancedTip.gameObject.SetActive(false);
                _advancedTip.transform.localPosition = _advancedDefaultPos;
            };
        };
    }
}
}
