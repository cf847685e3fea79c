/*
 * Shows the reward window for a finished glory-road grade. UpdateData uses the fields cached by
 * InitVars, so initView has to run before the view is enabled. Each enable wires both close
 * buttons, sets the title from the final grade and, after 0.2 seconds, fills the grade picture and
 * up to two reward entries from GloryRoadMgr. OnEnable starts a GameMgr smooth call that OnDisable
 * clears again.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
public class UIGloryRoadJiesuanRewardView : UIAniBaseView
{

    private Transform _rewardItem1;
    private Transform _rewardItem2;
    private Button _btnOk;
    private Button _btnBg;
    private URLRawImage _gradePic;
    private Text _titleText;

    public override void initView()
    {
        base.initView();
        InitVars();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each enable starts the fill again, so the contents follow GloryRoadMgr's current result
        // every time the window opens.
        StartCoroutine(UpdateData());
		SoundMgr.Instance.PlayVoice("common_reward_interface");
		MonoSingleton<GameMgr>.Instance.SmoothStartFun(1.4f);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
		MonoSingleton<GameMgr>.Instance.ClearSmoothFun();
    }

    private void InitVars()
    {
        Transform content = transform.Find("ContentRoot");
        _btnOk = content.Find("Buttons/btn_ok").GetComponent<Button>();
        _btnBg = transform.Find("BgRoot/Image").GetComponent<Button>();

        _rewardItem1 = transform.Find("ContentRoot/rewardPanel/item1");
        _rewardItem2 = transform.Find("ContentRoot/rewardPanel/item2");
        
        _gradePic =  content.Find("gloryroadRoot/bg/pic").GetComponent<URLRawImage>();
        _titleText = content.Find("UIBackground_02/ConText/ConText1").GetComponent<Text>();
    }

    private System.Collections.IEnumerator UpdateData()
    {
        SetButton();
        
        var grade = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanFinalGrade();
        _titleText.text = MonoSingleton<GloryRoadMgr>.Instance.GetGradeName(grade);

        // The reward entries are filled 0.2 seconds after the title.
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(SetRewardItems());
        
    }

    private System.Collections.IEnumerator SetRewardItems()
    {
        var baseUrl = MonoSingleton<GloryRoadMgr>.Instance.GetBundleBaseUrl();
        var curGrade = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanFinalGrade();
        _gradePic.ImgUrl = $"{baseUrl}{MonoSingleton<GloryRoadMgr>.Instance.GetBundlePic(curGrade)}";
        
        var upRewards = MonoSingleton<GloryRoadMgr>.Instance.GetJiesuanUpdateGradeRewards();
        // Only the first two rewards are shown. item2 is visible only when there are exactly two,
        // so three or more hide it, and a null or empty list leaves both items as they were.
        if (upRewards != null && upRewards.Count > 0)
        {
            var rw = upRewards[0];
            _rewardItem1.Find("RewardBG/img_reward").GetComponent<URLRawImage>().ImgUrl = rw.pic;
            SetRewardCount(_rewardItem1 , rw.count,rw.itemId);
            SetRewardDesc(_rewardItem1, rw.desc);
            // Yielding a frame between items spreads the image loads and text updates over frames.
            yield return null;

            if (upRewards.Count == 2)
            {
                _rewardItem2.gameObject.SetActiveEx(true);
                var rw2 = upRewards[1]; 
                _rewardItem2.Find("RewardBG/img_reward").GetComponent<URLRawImage>().ImgUrl = rw2.pic;
                SetRewardCount(_rewardItem2, rw2.count, rw2.itemId);
                SetRewardDesc(_rewardItem2, rw2.desc);
                yield return null;
            }
            else
            {
                _rewardItem2.gameObject.SetActiveEx(false);
            }

            yield return new WaitForSeconds(0.2f);
        }
        

    }

    private void SetRewardCount(Transform rewardItem, long count, string itemId)
    {
        var countText = rewardItem.Find("RewardBG/txt_count").GetComponent<Text>();
        // This item type shows no count at all.
        if (itemId == "user:dizhuPrivilegeExp")
        {
	        countText.gameObject.SetActive(false);
	        return;
        }
        countText.gameObject.SetActive(true);
        countText.text = "x" + GameCommon.ConvertLongNum2DisplayStrStore(count);
    }

    private void SetRewardDesc(Transform rewardItem, string desc)
    {
        var txtDesc = rewardItem.Find("RewardBG/txt_desc").GetComponent<Text>();
        txtDesc.text = desc;
    }

    private void SetButton()
    {
        _btnBg.enabled = true;
        // SetButton runs on every enable, so old listeners are removed first. Otherwise one click
        // would stack up several close calls.
        _btnBg.onClick.RemoveAllListeners();
        _btnBg.onClick.AddListener(() =>
        {
	        SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGloryRoadJiesuanRewardView>();
        }); 
        _btnOk.onClick.RemoveAllListeners();
        _btnOk.onClick.AddListener(() =>
        {
	        SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGloryRoadJiesuanRewardView>();
        });
    }
}
}
