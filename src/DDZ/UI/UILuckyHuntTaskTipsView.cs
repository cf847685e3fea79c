/*
 * Shows a short-lived tip for a finished lucky-hunt task, taking its text and key item icon from
 * UILuckyHuntMgr.luckyHuntTaskResult. Awake builds it through InitView, which calls ShowEff, and
 * wires buttons in the same way as the select view. The root slides to local y 300, holds, then
 * slides to y 430, after which the result is cleared and the window closes itself. Each result is
 * therefore shown once and needs no user input.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
// Generate Id:ddb7f0bb-57ed-4b4f-8967-338e39dfc3ae
public class UILuckyHuntTaskTipsView : UIBaseView
{
	public UnityEngine.UI.Image m_pic_Image;
	public UnityEngine.UI.Text m_tip_Text;
	public RectTransform m_root_RectTransform;


#region 按钮统一管理
    private List<MButton> ButtonList = new List<MButton>();
#endregion

#region Variables
#endregion

#region Property

#endregion

	//遍历器
	public override void initView()
	{
        base.initView();
        InitUi();
    }
	/// <summary>
    /// 遍历器
    /// </summary>
    public void InitUi()
    {
 		UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_pic_Image = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            m_tip_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_root_RectTransform = uiRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
	}

#region 按钮方法

    /// <summary>
    /// 添加按钮监听
    /// </summary>
    private void RegisterButton()
    {
        UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
        // Shares the component's list object, so the Clear in UnRegisterButton empties that list
        // as well.
        ButtonList = uiRuntimeComponents.ButtonList;
        for (int i = ButtonList.Count - 1; i >= 0; i--)
        {
            MButton mButton = ButtonList[i];
            AddButtonListener(mButton);
        }
    }

    /// <summary>
    /// 移除按钮监听
    /// </summary>
    private void UnRegisterButton()
    {
        // Walks backward because RemoveButtonListener removes each button from ButtonList during
        // the loop.
        for (int i = ButtonList.Count - 1; i >= 0; i--)
        {
            MButton mButton = ButtonList[i];
            RemoveButtonListener(mButton);
        }
        ButtonList.Clear();
        ButtonList.TrimExcess();
    }

    /// <summary>
    /// 添加单个按钮监听
    /// </summary>
    public void AddButtonListener(MButton mButton)
    {
        if (mButton != null)
        {
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }
    }

    /// <summary>
    /// 移除单个按钮监听
    /// </summary>
    public void RemoveButtonListener(MButton mButton)
    {
        if (mButton != null)
        {
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }
    }

	#endregion

#region LifeCyclePart

    protected override void Awake()
    {
        base.Awake();
        // ShowEff runs from here, so the animation starts once per instance when it wakes;
        // OnEnable does not replay it.
        InitView();
        RegisterButton();
    }

    public void RegisterEventHandler()
    {
    }

	public void UnRegisterEventHandler()
    {
    }

	protected override void OnEnable()
    {
        base.OnEnable();
    }

	protected override void OnDisable()
    {
        base.OnDisable();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        UnRegisterButton();
    }
#endregion

#region Listener
    public override void OnAddListener()
    {
    }

    public override void OnRemoveListener()
    {
    }
#endregion

#region InitView
    public void InitView()
    {
        ShowEff();
    }
#endregion

#region SetView
    public void SetView()
    {
    }
#endregion

#region OnButtonClick
    public void ShowEff() {
        LuckyHuntTaskFinishResult luckyHuntTaskResult = MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntTaskResult;
        // With no result, nothing is shown and no close is scheduled, so the window stays open.
        if (luckyHuntTaskResult == null) {
            return;
        }
        m_tip_Text.text = luckyHuntTaskResult.txt;
        GameCommon.LoadImageByItemId(m_pic_Image, "item", luckyHuntTaskResult.keyItemId, "imagePath");
        // Timeline: a 0.6 s linear move to y 300, a 1 s pause, a 0.6 s linear move to y 430, then
        // the callback at about 2.2 s.
        Sequence seq = DOTween.Sequence();
        seq.Append(m_root_RectTransform.DOLocalMoveY(300, 0.6f).SetEase(Ease.Linear));
        seq.AppendInterval(1);
        seq.Append(m_root_RectTransform.DOLocalMoveY(430, 0.6f).SetEase(Ease.Linear));
        seq.AppendCallback(() => {
            // Clearing the result before closing keeps a later instance from replaying the same
            // tip.
            MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntTaskResult = null;
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyHuntTaskTipsView>();
            // Kills the sequence once its final callback has run.
            seq.Kill();
        });
    }
#endregion
}
}
