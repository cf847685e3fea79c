/*
 * Plays a coin-burst animation for each entry queued in UIRewardPopupsMgr.coinEffectShowList, one
 * entry at a time. Each UI_COINEFFECT_SHOW event starts a coroutine that waits for any effect
 * still playing, dequeues one entry and picks an animator state by its totalCoinCount.
 * UI_COINEFFECT_CLEAR empties the queue, so waiting coroutines then find nothing to play.
 */
using DDZ;
using DDZ.UI;
using System.Collections;
using UnityEngine;

namespace DDZ.UI
{
public class UICoinEffView : UIBaseView
{
    private Transform m_comtent;
    private Animator m_animator;

    /// <summary>
    /// Seconds the content stays visible per effect. OnEnable sets it to 2, replacing this initial
    /// 5.
    /// </summary>
    private float animatorTime = 5;

    /// <summary>
    /// Set while an effect is showing; queued coroutines wait on it to take their turn.
    /// </summary>
    bool isPlaying = false;

    protected override void Awake()
    {
        base.Awake();
        m_comtent = this.transform.Find("Content");
        m_animator = m_comtent.GetComponent<Animator>();
    }

    #region 绑定事件监听
    public override void OnAddListener()
    {
        EventCenter.Instance.Register(UIEventType.UI_COINEFFECT_SHOW, ShowEffect);
        EventCenter.Instance.Register(UIEventType.UI_COINEFFECT_CLEAR, ClearEffect);

    }
    public override void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(UIEventType.UI_COINEFFECT_SHOW, ShowEffect);
        EventCenter.Instance.Unregister(UIEventType.UI_COINEFFECT_CLEAR, ClearEffect);
    }
    #endregion
    protected override void OnEnable()
    {
        base.OnEnable();
        animatorTime = 2;
        isPlaying = false;
        m_comtent.gameObject.SetActive(false);


    }
    void Update()
    {
    }
  

    private void ShowEffect()
    {
        StartCoroutine(StartPlay());
    }
    private void ClearEffect()
    {
        UIRewardPopupsMgr.Instance.coinEffectShowList.Clear();
    }
    private IEnumerator StartPlay()
    {
        yield return new WaitWhile(() => { return isPlaying; });
        if (UIRewardPopupsMgr.Instance.coinEffectShowList.Count > 0)
        {
            isPlaying = true;
            m_comtent.gameObject.SetActiveEx(true);
            long totalCoinCount = UIRewardPopupsMgr.Instance.coinEffectShowList.Dequeue().totalCoinCount;
            // Below 1,000,000, and at exactly 108,000,000, no range matches. No state is played,
            // but the content is still shown for animatorTime.
            if (totalCoinCount >= 1000000 && totalCoinCount < 54000000)
            {
                m_animator.Play("UICoinEff_01");
            }
            else if (totalCoinCount >= 54000000 && totalCoinCount < 108000000)
            {
                m_animator.Play("UICoinEff_02");
            }
            else if (totalCoinCount > 108000000)
            {
                m_animator.Play("UICoinEff_Max");
            }
            yield return new WaitForSeconds(animatorTime);
            isPlaying = false;
            m_comtent.gameObject.SetActive(false);

        }

    }

}
}
