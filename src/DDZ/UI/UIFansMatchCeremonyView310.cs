/*
 * Ceremony window that rebuilds its congratulation text each time it is enabled. The text comes
 * from FansMatchManager310's endResult.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 颁奖界面
    /// </summary>
    public class UIFansMatchCeremonyView310 : UIBaseView
    {
		private Text content;

		public override void initView()
		{
            base.initView();
            InitUi();
		}

        public void InitUi()
		{
			UIRuntimeComponents com = this.gameObject.GetComponent<UIRuntimeComponents>();
			com.Reset();

			content = com.CurrentObject() as Text;
		}

		protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnAddListener()
        {
            
        }

        public override void OnRemoveListener()
        {
           
        }

		#region 事件响应
		/// <summary>
		/// Uses only the first entry of topPlayers for the winner's name and reward, so endResult
		/// must hold at least one player before enabling. The name, anchor and reward are wrapped
		/// in orange rich-text colour tags, and the chip count is shortened with
		/// ConvertLongNum2DisplayStr.
		/// </summary>
		private void SetView()
		{
            FansMatchEndResult310 endResult = MonoSingleton<FansMatchManager310>.Instance.endResult;
            content.text = "恭喜<color=orange>" + endResult.topPlayers[0].nickname + "</color>在" +
                "<color=orange>主播" + endResult.anchorName + "</color>的水友赛中过关斩将夺得桂冠，获得<color=orange>" +
                GameCommon.ConvertLongNum2DisplayStr(endResult.topPlayers[0].rewardChip) + "</color>金币奖励！";

        }
        #endregion
    }
}
