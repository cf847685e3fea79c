/*
 * Shows the per-round results popup with two tabs, a detail panel and a rule panel, switched by
 * tab buttons. The chosen tab is stored in
 * FriendTableJiesuanManager.gameWinShowRoundJiesuanTabDetail, and InitShow reads it together with
 * gameWinShowRoundJiesuan to decide which tab opens, so the last chosen tab comes back the next
 * time the view opens.
 */
using DG.Tweening;
using DDZ.Table;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFriendJiesuanRoundView : UIBaseView
    {

        private Button closeBtn;

        private Button detaileBtn;
        private Button ruleBtn;
        private GameObject detailPanel;
        private GameObject rulePanel;
        private Transform tabParentTrans;

        private DetailPanel detailPanelScr;
        private RulePanel rulePanelScr;

        FtGetRoundsInfoResult getRoundsInfoResult;


        public override void initView()
        {
            getRoundsInfoResult = Singleton<FriendTableManager>.Instance.ftGetRoundsInfoResult;

            tabParentTrans = transform.Find("ContentRoot/LeftTab/Viewport/tabitemPanel");

            closeBtn = transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>();
            // After closing, the jump to the hall table page is sent only when
            // gameWinShowRoundJiesuan is set.
            closeBtn.onClick.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFriendJiesuanRoundView>();
                if (MonoSingleton<FriendTableJiesuanManager>.Instance.gameWinShowRoundJiesuan)
                {
                    EventCenter.Instance.SendEvent((uint)LobbyConst.EventKey.JUMP_UIHALLTABLEPAGEVIEW);
                }
                SoundMgr.Instance.PlayVoice("btn_click_negative");
            });

            detaileBtn = tabParentTrans.Find("detaileBtn").GetComponent<Button>();
            detaileBtn.onClick.AddListener(() =>
            {
                ChangePanelShow(true);
                MonoSingleton<FriendTableJiesuanManager>.Instance.gameWinShowRoundJiesuanTabDetail = true;
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });

            ruleBtn = tabParentTrans.Find("ruleBtn").GetComponent<Button>();
            ruleBtn.onClick.AddListener(() =>
            {
                ChangePanelShow(false);
                MonoSingleton<FriendTableJiesuanManager>.Instance.gameWinShowRoundJiesuanTabDetail = false;
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });

            detailPanel = transform.Find("ContentRoot/RightContent/DetailPanel").gameObject;
            // The DetailPanel and RulePanel scripts are added at runtime onto the existing panel
            // objects.
            detailPanelScr = detailPanel.AddComponent<DetailPanel>();

            rulePanel = transform.Find("ContentRoot/RightContent/RulePanel").gameObject;
            rulePanelScr = rulePanel.AddComponent<RulePanel>();

            // Must run after both panels and both tab buttons are found, since ChangePanelShow
            // uses all of them.
            InitShow();
        }

        /// <summary>
        /// Shows exactly one of the two panels and highlights its tab.
        /// </summary>
        private void ChangePanelShow(bool showDetail)
        {
            detailPanel.SetActive(showDetail);
            rulePanel.SetActive(!showDetail);
            if (showDetail)
            {
                SelectBtn(detaileBtn.transform);
            }
            else
            {
                SelectBtn(ruleBtn.transform);
            }
        }

        /// <summary>
        /// Walks every child of the tab parent, so each child must have select and unselect nodes;
        /// the matching child shows select and every other child shows unselect.
        /// </summary>
        private void SelectBtn(Transform select)
        {
            for (int i = 0; i < tabParentTrans.childCount; i++)
            {
                if (tabParentTrans.GetChild(i).transform == select)
                {
                    tabParentTrans.GetChild(i).Find("select").gameObject.SetActive(true);
                    tabParentTrans.GetChild(i).Find("unselect").gameObject.SetActive(false);
                }
                else
                {
                    tabParentTrans.GetChild(i).Find("select").gameObject.SetActive(false);
                    tabParentTrans.GetChild(i).Find("unselect").gameObject.SetActive(true);
                }
            }
        }

        private void InitShow()
        {
            // The detail tab opens if either flag is set; the rule tab opens only when both are
            // false.
            if (MonoSingleton<FriendTableJiesuanManager>.Instance.gameWinShowRoundJiesuan ||
                MonoSingleton<FriendTableJiesuanManager>.Instance.gameWinShowRoundJiesuanTabDetail)
            {
                ChangePanelShow(true);
            }
            else
            {
                ChangePanelShow(false);
            }
        }
    }
}
