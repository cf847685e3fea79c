/*
 * Builds the rules tab from GloryRoadMgr's config by cloning template rows. Init takes the main
 * view, caches the containers and templates, and starts a coroutine. The coroutine fills the basic
 * rule texts, then after one frame makes the view visible and marks the main view ready, and only
 * after that adds one grade row per frame. SetThisVisible hides the view through CanvasGroup alpha
 * and raycast blocking, so the object stays active and the coroutine keeps running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace DDZ.UI
{
    public class GloryRoadRuleView : MonoBehaviour
    {
        private Transform _part1Content;
        private GameObject _part1CellTemp;
        private Transform _part2Content;
        private GameObject _part2CellTemp;
        private Transform _part3Content;
        private GameObject _part3CellTemp;
        private CanvasGroup _thisCanvasGroup;

        private UIGloryRoadMainView _mainControl;

        public void Init(UIGloryRoadMainView mainControl)
        {
            // Each call starts SetUIData again, which adds another set of rows to the same
            // containers.
            _mainControl = mainControl;
            _thisCanvasGroup = transform.GetComponent<CanvasGroup>();
            _part1Content = transform.Find("Viewport/Content/part1Content");
            // Each template sits inside its own container and is cloned there, so it stays in the
            // hierarchy; clones are set active explicitly whatever the template's state.
            _part1CellTemp = _part1Content.Find("tempItem").gameObject;
            _part2Content = transform.Find("Viewport/Content/part2Content");
            _part2CellTemp = _part2Content.Find("tempItem").gameObject;
            _part3Content = transform.Find("Viewport/Content/part3Content");
            _part3CellTemp = _part3Content.Find("tempItem").gameObject;

            StartCoroutine(SetUIData());
        }

        public void SetThisVisible(bool isVisible)
        {
            _thisCanvasGroup.alpha = isVisible ? 1 : 0;
            _thisCanvasGroup.blocksRaycasts = isVisible;
        }

        private IEnumerator SetUIData()
        {
            // Zero rules, e.g. while the feature is off, creates no rows, but the view is still
            // made visible afterwards.
            int part1DataLength = GloryRoadMgr.Instance.GetBasicRuleListCount();
            for (int i = 0; i < part1DataLength; i++)
            {
                Transform tempCell = GameObject.Instantiate(_part1CellTemp, _part1Content).transform;
                tempCell.name = "cell" + i;
                tempCell.gameObject.SetActiveEx(true);
                tempCell.GetComponent<Text>().text = GloryRoadMgr.Instance.GetBasicRuleStrByIndex(i);
            }
            // The view is shown and isRuleDataInitOver is set only after this step, before any
            // grade row is added.
            yield return StartCoroutine(RebuildRect());

            string tempFloorPicBasePath = GloryRoadMgr.Instance.GetGradeFloorPicBasePath();
            int part2DataLength = GloryRoadMgr.Instance.GetGradesCount();
            // Grade 0 gets no row. Example: with 5 grades, rows are built for indices 1 to 4.
            for (int i = 1; i < part2DataLength; i++)//从第二条开始
            {
                // The index stays below GetGradesCount, so itemInfo is not null here.
                GloryRoadGradeInfo itemInfo = GloryRoadMgr.Instance.GetGradeInfoByIndex(i);
                Transform tempCell = GameObject.Instantiate(_part2CellTemp, _part2Content).transform;
                tempCell.name = "cell" + i;
                tempCell.gameObject.SetActiveEx(true);
                URLRawImage tempImg = tempCell.Find("icon").GetComponent<URLRawImage>();
                tempImg.ImgUrl = string.Format("{0}{1}", tempFloorPicBasePath, itemInfo.floorPic);
                tempImg.imgSizeType = ImageSizeType.NativeSize;
                tempCell.Find("icon/name").GetComponent<Text>().text = itemInfo.name;

                if (i == part2DataLength - 1)//最后一条
                {
                    // The last grade row shows a fixed text instead of a score.
                    tempCell.Find("score").GetComponent<Text>().text = "静待开放!";
                }
                else
                {
                    tempCell.Find("score").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrStore(itemInfo.score);
                }

                GameObject reward1 = tempCell.Find("reward1").gameObject;
                GameObject reward2 = tempCell.Find("reward2").gameObject;
                GameObject reward3 = tempCell.Find("reward3").gameObject;
                // One reward uses slot 1, and two rewards use slots 2 and 3; any other count
                // leaves all three slots as cloned. rewards must not be null, since Count is read
                // directly.
                if (itemInfo.rewards.Count == 1)
                {
                    reward1.SetActiveEx(true);
                    reward2.SetActiveEx(false);
                    reward3.SetActiveEx(false);
                    reward1.transform.Find("icon").GetComponent<URLRawImage>().ImgUrl = itemInfo.rewards[0].pic;
                    // The label reads "<desc>x<count>", with the count formatted by
                    // ConvertLongNum2DisplayStrStore.
                    reward1.transform.Find("name").GetComponent<Text>().text = string.Format("{0}x{1}", itemInfo.rewards[0].desc, GameCommon.ConvertLongNum2DisplayStrStore(itemInfo.rewards[0].count));
                }
                else if (itemInfo.rewards.Count == 2)
                {
                    reward1.SetActiveEx(false);
                    reward2.SetActiveEx(true);
                    reward3.SetActiveEx(true);
                    reward2.transform.Find("icon").GetComponent<URLRawImage>().ImgUrl = itemInfo.rewards[0].pic;
                    reward2.transform.Find("name").GetComponent<Text>().text = string.Format("{0}x{1}", itemInfo.rewards[0].desc, GameCommon.ConvertLongNum2DisplayStrStore(itemInfo.rewards[0].count));
                    reward3.transform.Find("icon").GetComponent<URLRawImage>().ImgUrl = itemInfo.rewards[1].pic;
                    reward3.transform.Find("name").GetComponent<Text>().text = string.Format("{0}x{1}", itemInfo.rewards[1].desc, GameCommon.ConvertLongNum2DisplayStrStore(itemInfo.rewards[1].count));
                }
                if (i == part2DataLength - 1)//最后一条
                {
                    // Only the last row loses its separator line.
                    tempCell.Find("line").gameObject.SetActiveEx(false);
                }
                // Building one grade row per frame spreads the instantiation cost over several
                // frames.
                yield return null;
            }
            yield return null;
        }

        private IEnumerator RebuildRect()
        {
            // Waits one frame after the rule rows are created before showing the view.
            yield return null;
            SetThisVisible(true);
            _mainControl.isRuleDataInitOver = true;
        }
    }
}
