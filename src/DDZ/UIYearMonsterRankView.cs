/*
 * Hosts two ranking tabs: two left tab buttons and a right area into which each content prefab is
 * loaded the first time its tab is selected. Init builds the tabs, selects the first one and
 * starts loading the first content. Switching tabs updates the selection, loads the content if
 * needed, shows only the selected content and asks YearMonsterMgr to refresh its data. The flags
 * set after each load gate tab switches, and OnEnable re-requests data for the selected tab once
 * its content has loaded.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.Events;

namespace DDZ
{
    /// <summary>
    /// 年兽大作战-排行
    /// </summary>
    public class UIYearMonsterRankView : MonoBehaviour
    {
        private const string Tab1Pref = "UI/Prefabs/View/YearMonster/UIYearMonsterRankHigh.prefab";
        private const string Tab2Pref = "UI/Prefabs/View/YearMonster/UIYearMonsterRankTotal.prefab";
        private List<UIYearMonsterLeftTab> _leftTabs;
        private List<UnityAction> _actions;

        private Transform _rightRoot;
        private UIYearMonsterRankContent1 _content1;
        private UIYearMonsterRankContent2 _content2;

        private int _selectIndex;

        //标识view是否初始化完成
        private bool _isContent2InitOver;
        public void Init()
        {
            InitLeft();
            InitRight();
        }

        public void SetVisibile(bool isVisible)
        {
            this.gameObject.SetActiveEx(isVisible);
        }

        private void InitLeft()
        {
            _leftTabs = new List<UIYearMonsterLeftTab>();
            _actions = new List<UnityAction>();
            _actions.Add(OnClickTab1);
            _actions.Add(OnClickTab2);

            // Expects exactly two children, named tab1 and tab2, under LeftTab, paired by index
            // with the two callbacks in _actions.
            for (int i = 0; i < 2; i++)
            {
                UIYearMonsterLeftTab tab = transform.Find("LeftTab/tab" + (i + 1)).gameObject
                    .TryAddComponent<UIYearMonsterLeftTab>();
                tab.Init();
                tab.SetOnClickCallback(_actions[i]);
                _leftTabs.Add(tab);
            }

            SetLeftTabSelect(0);
        }

        private void InitRight(int index = 0)
        {
            if (_rightRoot == null)
            {
                _rightRoot = transform.Find("RightContent");
            }
            // Loading starts only when that content is missing. SetRightVisible below touches only
            // contents that already exist, so a content still loading is skipped here and its own
            // Init makes the first data request.
            if (index == 0 && _content1 == null)
            {
                StartCoroutine(LoadContent1());
            }
            else if (index == 1 && _content2 == null)
            {
                StartCoroutine(LoadContent2());
            }

            SetRightVisible(index);
        }

        private void SetRightVisible(int index)
        {
            if (_content1 != null)
            {
                _content1.SetVisibile(index == 0);
                if (index == 0)
                {
                    // The re-request uses the issue stored by the first content, so returning to
                    // this tab shows the last selected issue rather than the current one.
                    MonoSingleton<YearMonsterMgr>.Instance.RequestRankInfo1(YearMonsterRankInfoType.Total, MonoSingleton<YearMonsterMgr>.Instance.RankType1CurSelectIssueNum);
                }
            }
            if (_content2 != null)
            {
                _content2.SetVisibile(index == 1);
                if (index == 1)
                {
                    MonoSingleton<YearMonsterMgr>.Instance.RequestRankInfo2(YearMonsterRankInfoType.Total);
                }
            }
        }

        private void SetLeftTabSelect(int index)
        {
            _selectIndex = index;
            for (int i = 0; i < 2; i++)
            {
                _leftTabs[i].SetSelectState(i == index);
            }
            // Sends the same event the contents send when a drag starts on their lists.
            EventCenter.Instance.SendEvent(EventID.YEARMONSTER_RANK_VIEW_DRAG);
        }

        private void OnClickTab1()
        {
            // Ignored while tab 1 is already selected, or while tab 2 is selected and its content
            // has not finished loading.
            if (_selectIndex == 0 || (_selectIndex == 1 && !_isContent2InitOver))
                return;

            SetLeftTabSelect(0);
            InitRight(0);
        }

        private void OnClickTab2()
        {
            // Ignored while tab 2 is already selected, or while tab 1 is selected and the
            // manager's IsViewRankInitOver is still false; LoadContent1 sets that flag.
            if (_selectIndex == 1 || (_selectIndex == 0 && !MonoSingleton<YearMonsterMgr>.Instance.IsViewRankInitOver))
                return;

            SetLeftTabSelect(1);
            InitRight(1);
        }

        private IEnumerator LoadContent1()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Tab1Pref, typeof(GameObject), pref =>
            {
                GameObject go = GameObject.Instantiate(pref as GameObject, _rightRoot);
                _content1 = go.TryAddComponent<UIYearMonsterRankContent1>();
                _content1.Init();
            });
            // Waits one more frame after the load before setting the flag that allows switching to
            // tab 2.
            yield return null;
            MonoSingleton<YearMonsterMgr>.Instance.IsViewRankInitOver = true;
        }

        private IEnumerator LoadContent2()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Tab2Pref, typeof(GameObject), pref =>
            {
                GameObject go = GameObject.Instantiate(pref as GameObject, _rightRoot);
                _content2 = go.TryAddComponent<UIYearMonsterRankContent2>();
                _content2.Init();
            });
            yield return null;
            _isContent2InitOver = true;
        }

        private void OnEnable()
        {
            // Only the selected tab re-requests, and only after its content has finished loading.
            if (MonoSingleton<YearMonsterMgr>.Instance.IsViewRankInitOver && _selectIndex == 0)
            {
                MonoSingleton<YearMonsterMgr>.Instance.RequestRankInfo1(YearMonsterRankInfoType.Total, MonoSingleton<YearMonsterMgr>.Instance.RankType1CurSelectIssueNum);
            }
            else if(_isContent2InitOver && _selectIndex == 1)
            {
                MonoSingleton<YearMonsterMgr>.Instance.RequestRankInfo2(YearMonsterRankInfoType.Total);
            }
        }

        private void OnDisable()
        {
        }
    }
}
