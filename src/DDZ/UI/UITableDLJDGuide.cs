/*
 * Guide window whose close actions record the Bomb_ShuangDiZhu flag in PlayerPrefs; the base close
 * path either starts the bomb_shuangdizhu table guide or closes the window and hands over to quick
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITableDLJDGuide : UIBaseGuide
    {
        private UISoundButton btn_x;
        public override void initView()
        {
            base.initView();
            btn_x  = transform.Find("ContentRoot/buttons/btn_x").GetComponent<UISoundButton>();
            // Listeners are cleared first so that repeated initView calls leave a single close
            // handler.
            btn_x.RemoveAllListeners();
            btn_x.AddListener(CloseClickByColseBtn, true, false);
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        private void CloseClickByColseBtn()
        {
            PlayerPrefs.SetInt("Bomb_ShuangDiZhu", 1);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableDLJDGuide>();
        }

        protected override void CloseClickEvent(Button btn = null)
        {
            PlayerPrefs.SetInt("Bomb_ShuangDiZhu", 1);
            // While the table guide is unfinished, it starts from its JSON config and this branch
            // does not close the window. Otherwise, quick start is triggered only when
            // UITableJD_DoubleLandlord is not active.
            if (!MonoSingleton<GuideMgr>.Instance.TableGuideIsFinish("bomb_shuangdizhu"))
            {
                MonoSingleton<GuideManager>.Instance.GuideTable("bomb_shuangdizhu", "Config/Guide/bomb_shuangdizhu.json");
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableDLJDGuide>();
                QuickStartLogicCtrl.Instance.goToFakeTable = false;
                QuickStartLogicCtrl.Instance.isQuickStartEnter = true;
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
                {
                    QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
                }
            }
        }
    }
}
