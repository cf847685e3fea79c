/*
 * Runs a two-tab window whose left tabs switch the right side between rule and rank content. Each
 * content prefab is loaded on demand into RightContent, loaded only once, and shown or hidden
 * afterwards. initView wires the buttons and opens the tab chosen by
 * GloryRoadMgr.showRuleOrRankTag. _selectedTab lets a rank load that finishes late hide itself if
 * the user has moved to the rule tab. Clicks on the rank tab are ignored while the public
 * isRuleDataInitOver flag is false.
 */
using DDZ.UI;
using UnityEngine;


namespace DDZ.UI {
public class UIGloryRoadMainView : UIAniBaseView {
    private Transform _rightContent;
    private UnityEngine.UI.Button _closeBtn;
    private Transform _leftItemRule;
    private Transform _leftItemRank;

    private GloryRoadRuleView _gloryRoadRule;
    public bool isRuleDataInitOver = false;
    private GloryRoadRankView _gloryRoadRank;
    /// <summary>
    /// This is reset on disable because deactivating the object stops the load coroutine before its
    /// callback can clear the flag, which would otherwise block every later rule load.
    /// </summary>
    private bool _ruleLoading = false;
    /// <summary>
    /// 0 is the rule tab and 1 is the rank tab.
    /// </summary>
    private int _selectedTab = 0;

    protected override void OnEnable() {
        base.OnEnable();
    }
    protected override void OnDisable() { 
        base.OnDisable();
        _ruleLoading = false;
    }
    protected override void AniFinsh()
    {
        base.AniFinsh();
    }

    public override void initView() {
        qwt = transform.Find("ContentRoot");
        _rightContent = qwt.Find("RightContent");
        _leftItemRule = qwt.Find("LeftTab/Viewport/Content").GetChild(0);
        // The tab order is taken from child order: child 0 is the rule tab and child 1 is the rank
        // tab.
        _leftItemRule.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(LeftRuleClick);
        _leftItemRank = qwt.Find("LeftTab/Viewport/Content").GetChild(1);
        _leftItemRank.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(LeftRankClick);
        _closeBtn = qwt.Find("UIWindowBigBg/bg/btn_close").GetComponent<UnityEngine.UI.Button>();
        GameCommon.RegisterButtonClickEvent(_closeBtn, CloseClick);
        // A tag of 1 opens the rank tab and any other value opens the rule tab. This direct call
        // does not go through the isRuleDataInitOver check in LeftRankClick.
        if (MonoSingleton<GloryRoadMgr>.Instance.showRuleOrRankTag == 1)
        {
            ShowRankContent();
        }
        else
        {
            ShowRuleContent();
        }
    }

    private void CloseClick(UnityEngine.UI.Button btn) {
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIGloryRoadMainView>();
    }

    private void LeftRuleClick() {
	    SoundMgr.Instance.PlayVoice("btn_click_positive");
        ShowRuleContent();
        MonoSingleton<GloryRoadMgr>.Instance.DoClickGa("rules_btn");
    }

    private void LeftRankClick() {
	    if (!isRuleDataInitOver) return;
	    SoundMgr.Instance.PlayVoice("btn_click_positive");
        ShowRankContent();
        MonoSingleton<GloryRoadMgr>.Instance.DoClickGa("rank_btn");
    } 

    /// <summary>
    /// Index 0 selects the rule tab and any other index selects the rank tab. Each tab shows
    /// exactly one of its "selected" and "unselected" children.
    /// </summary>
    private void SelectLeftTab(int index) {
        Transform selectedItem, unselectedItem;
        _selectedTab = index;
        if (index == 0) {
            selectedItem = _leftItemRule;
            unselectedItem = _leftItemRank;
        } else {
            selectedItem = _leftItemRank;
            unselectedItem = _leftItemRule;
        }
        GameObjectEx.SetActiveEx(selectedItem.Find("selected").gameObject, true);
        GameObjectEx.SetActiveEx(selectedItem.Find("unselected").gameObject, false);
        GameObjectEx.SetActiveEx(unselectedItem.Find("selected").gameObject, false);
        GameObjectEx.SetActiveEx(unselectedItem.Find("unselected").gameObject, true);
    }

    private System.Collections.IEnumerator LoadResRule() {
        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/View/gloryRoad/GloryRuleContent.prefab", typeof(GameObject), (pref) => {
            // The flag is cleared before the null checks, so a failed load still lets the next
            // click try again.
            _ruleLoading = false;
            // _rightContent is checked because the window may have been torn down before the load
            // completed.
            if (pref == null || _rightContent == null) 
                return;
            var go = Instantiate(pref as GameObject, _rightContent);
            _gloryRoadRule = GameObjectEx.TryAddComponent<GloryRoadRuleView>(go);
            _gloryRoadRule.Init(this);
        });
    }
    
    private System.Collections.IEnumerator LoadResRank() {
        yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/View/gloryRoad/GloryRankContent.prefab", typeof(GameObject), (pref) => {
            if (pref == null || _rightContent == null) 
                return;
            var go = Instantiate(pref as GameObject, _rightContent);
            _gloryRoadRank = GameObjectEx.TryAddComponent<GloryRoadRankView>(go);
            _gloryRoadRank.Init();
            // The user may have switched tabs while this was loading, so the new content starts
            // hidden unless the rank tab is still selected.
            if (_selectedTab != 1) {
                _gloryRoadRank.SetThisVisible(false);
            }
        });
    }

    private void ShowRuleContent() {
        SelectLeftTab(0);
        // A second click before the load finishes does not start a second load, because the
        // loading flag is set until the callback runs.
        if (_gloryRoadRule == null) {
            if (!_ruleLoading) {
                _ruleLoading = true;
                StartCoroutine(LoadResRule());
            }
        } else {
            _gloryRoadRule.SetThisVisible(true);
        }
        // The other tab's content is hidden here if it has already been loaded; one that is still
        // loading is hidden when it finishes.
        if (_gloryRoadRank != null) {
            _gloryRoadRank.SetThisVisible(false);
        }
    }

    /// <summary>
    /// Mirrors ShowRuleContent for the rank tab: it loads the content on first use, shows it once
    /// loaded and hides the rule content.
    /// </summary>
    private void ShowRankContent() {
        SelectLeftTab(1);
        if (_gloryRoadRank == null) {
            StartCoroutine(LoadResRank());
        } else {
            _gloryRoadRank.SetThisVisible(true);
        }
        if (_gloryRoadRule != null) {
            _gloryRoadRule.SetThisVisible(false);
        }
    }

}
}
