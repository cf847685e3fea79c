/*
 * Shows one reward task as a row of a recycled scroll list: Awake caches child widgets by path,
 * and SetData fills them from the RewardIntegrateItem that UIRewardIntegrateMgr returns for a tab
 * and row index.
 */
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine.Events;
using Coffee.UIExtensions;
using DG.Tweening;

namespace DDZ.UI
{
	public class RewardIntegrateItemView : EnhancedScrollerCellView
{
    private Image imgTask;
    private Text txtTitle;
    private Text txtContent;
    private Image imgBtnBg;
    private Image imgBtnGo;
    private Button btnGo;
    private GameObject goNoTask;
    private GameObject redPointGo;

	private void Awake()
    {
        imgTask = transform.Find("img_task").GetComponent<Image>();
        txtTitle = transform.Find("txt_title").GetComponent<Text>();
        txtContent = transform.Find("txt_content").GetComponent<Text>();
        imgBtnBg = transform.Find("btn_go").GetComponent<Image>();
        imgBtnGo = transform.Find("btn_go/go").GetComponent<Image>();
        btnGo = transform.Find("btn_go").GetComponent<Button>();
        goNoTask = transform.Find("no_task").gameObject;
        redPointGo = transform.Find("redPointSimple").gameObject;
    }

    /// <summary>
    /// Zeroing the size first hides the old sprite while the asynchronous load runs; the callback
    /// sets the new sprite and restores its native size.
    /// </summary>
    private void LoadLocalImage(string imgPath, Image image)
    {
        image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0.0f);
        image.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0.0f);
        MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), (imgSp) =>
        {
            image.sprite = imgSp as Sprite;
            image.SetNativeSize();
        });
    }

    public void SetData(int selectedTabIndex, int index)
    {
        var reItem = Singleton<UIRewardIntegrateMgr>.Instance.GetTask(selectedTabIndex, index);
        LoadLocalImage(reItem.taskPicPath, imgTask);
        txtTitle.text = reItem.txtTitle;
        txtContent.text = reItem.txtContent + reItem.countDesc;

        // Cleared first because the same view is filled again for other rows; otherwise a click
        // would also run earlier rows' actions.
        btnGo.onClick.RemoveAllListeners();
        // Rows without remaining times show the no-task marker instead of the button and get no
        // click action.
        btnGo.gameObject.SetActive(reItem.hasTimes);
        goNoTask.SetActive(!reItem.hasTimes);
        if (reItem.hasTimes)
        {
            btnGo.onClick.AddListener(() =>
            {
                // Per click: record it locally for the red point, play a sound, run the row's
                // action, close the window if the item asks, then report the title.
                MonoSingleton<RedPointMgr>.Instance.UpdateRewardIntegrateLocalData(reItem.moduleName, reItem.category, 1);
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                reItem.clickFunc.Invoke();
                if (reItem.closeWindowWhenClickFunc)
                {
                    Singleton<UIRewardIntegrateMgr>.Instance.CloseWindow();
                }
                Singleton<UIRewardIntegrateMgr>.Instance.ClickGetButtonReport(reItem.txtTitle);
            });
        }
        redPointGo.SetActive(reItem.showRedPoint);

    }
}

/// <summary>
/// countDesc is appended to txtContent in SetData, and closeWindowWhenClickFunc defaults to true,
/// so a click closes the window unless an item sets it false.
/// </summary>
public class RewardIntegrateItem
{
    public string taskPicPath;
    public string txtTitle;
    public string txtContent;
    public bool hasTimes;
    public string moduleName = "";
    public int category = -1;
    public UnityAction clickFunc;
    //任务次数文本
    public string countDesc = "";
    public bool showRedPoint;
    public bool closeWindowWhenClickFunc = true;
    
}
}
