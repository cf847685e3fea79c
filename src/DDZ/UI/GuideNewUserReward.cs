/*
 * Shows a new-user reward window with a fixed coin amount and closes it after ten seconds or when
 * either button is pressed. Awake fills the text, starts the timeout coroutine and then wires the
 * buttons. The timeout and the button path both open GuideMain next when the guide data has
 * stepOne entries. OnDestroy stops the timeout and unregisters the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GuideNewUserReward : UIAniBaseView
    {
        /// <summary>
        /// Matched against each button's eventID in OnButtonClick; both ids close the window.
        /// </summary>
        enum MButtonEventID
        {
            ImageBtn = 1,
            getReward = 2,
        }
        
    public Text m_leftText_Text;
    public MButton m_ImageBtn_MButton;
    public MButton m_getReward_MButton;
    public Image m_title_Image;
    public GameObject m_left_GameObject;
    public GameObject m_mid_GameObject;
    public GameObject m_right_GameObject;
    public Text m_midText_Text;
    public Image m_icon_Image;
    

    private List<MButton> ButtonList = new List<MButton>();
    private Coroutine _coroutine;

    public override void initView()
    {
        base.initView();
        InitUi();
    }

    /// <summary>
    /// 自动生成变量赋值
    /// </summary>
    public void InitUi()
    {
        // The fields are filled by consecutive CurrentObject calls after Reset, so this order must
        // match the stored component order.
        UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
        uIRuntimeComponents.Reset();
        m_leftText_Text = uIRuntimeComponents.CurrentObject() as Text;
        m_ImageBtn_MButton = uIRuntimeComponents.CurrentObject() as MButton;
        m_getReward_MButton = uIRuntimeComponents.CurrentObject() as MButton;
        m_title_Image = uIRuntimeComponents.CurrentObject() as Image;
        m_left_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
        m_mid_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
        m_right_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
        m_midText_Text = uIRuntimeComponents.CurrentObject() as Text;
        m_icon_Image = uIRuntimeComponents.CurrentObject() as Image;
       
    }


    //绑定事件
    private void RegisterButton()
    {
        UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
        // Takes the component's list object itself, so UnRegisterButton's Clear also empties the
        // list held by UIRuntimeComponents.
        ButtonList = uIRuntimeComponents.ButtonList;
        for (int i = ButtonList.Count - 1; i >= 0; --i)
        {
            MButton mButton = ButtonList[i];
            AddButtonListener(mButton);
        }
    }

    //取消事件绑定
    private void UnRegisterButton()
    {
        // Walks from the end because RemoveButtonListener removes entries from ButtonList during
        // the loop.
        for (int i = ButtonList.Count - 1; i >= 0; --i)
        {
            MButton mButton = ButtonList[i];
            RemoveButtonListener(mButton);
        }

        ButtonList.Clear();
        ButtonList.TrimExcess();
    }

    //添加按钮事件
    public void AddButtonListener(MButton mButton)
    {
        if (mButton != null)
        {
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }

            // Clearing first leaves one OnButtonClick handler per button even if this runs more
            // than once.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }
    }

    //删除按钮事件
    public void RemoveButtonListener(MButton mButton)
    {
        if (mButton != null)
        {
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }
    }

    /// <summary>
    /// Returns for a null button, and also after base.OnButtonClick when HasBeenClicked reports
    /// true. An eventID outside the enum matches no case and does nothing.
    /// </summary>
    public override void OnButtonClick(MButton mButton)
    {
        if (mButton == null)
        {
            return;
        }

        base.OnButtonClick(mButton);

        if (mButton.HasBeenClicked())
        {
            return;
        }

        MButtonEventID buttonEventID = (MButtonEventID) mButton.eventID;
        ;

        //保留预留事件
        switch (buttonEventID)
        {
            case MButtonEventID.ImageBtn:
                CloseView();
                break;
            case MButtonEventID.getReward:
                CloseView();
                break;
        }
    }

    /// <summary>
    /// InitView starts the ten-second timeout before the buttons are wired.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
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
        // Stops the timeout so it cannot close this window or open GuideMain after the view is
        // destroyed.
        StopCoroutine(_coroutine);
        UnRegisterButton();
    }

    #region 外部事件

    /// <summary>
    /// 监听窗体开启关闭完成时间
    /// </summary>
    public override void OnAddListener()
    {
    }

    /// <summary>
    /// 解除窗体开启关闭完成事件监听
    /// </summary>
    public override void OnRemoveListener()
    {
    }

    #endregion

    //初始化组件
    public void InitView()
    {
        // The amount is the constant 500000, formatted by ConvertLongNum2DisplayStr and followed
        // by the coin label.
        m_leftText_Text.text = string.Format("{0}金币", GameCommon.ConvertLongNum2DisplayStr(500000));
        _coroutine = StartCoroutine(CloseWindow());
    }

    IEnumerator CloseWindow()
    {
        // After ten seconds this has the same effect as a button press.
        yield return new WaitForSeconds(10);
        DDZUIMgr.Instance.CloseWindow<GuideNewUserReward>();
        if (GuideMgr.Instance.guideResult?.stepOne.Count > 0)
        {
            DDZUIMgr.Instance.OpenWindow<GuideMain>();
        }
    }


    public void SetView()
    {
    }
        // 关闭界面
        private void CloseView()
        {
            // Opens GuideMain only when guideResult exists and stepOne has at least one entry;
            // otherwise the window just closes.
            DDZUIMgr.Instance.CloseWindow<GuideNewUserReward>();
            if (GuideMgr.Instance.guideResult?.stepOne.Count > 0)
            {
                DDZUIMgr.Instance.OpenWindow<GuideMain>();
            }
        }

    }
}
