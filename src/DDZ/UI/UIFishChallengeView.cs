using System.Collections.Generic;

namespace DDZ.UI
{
    /// <summary>
    /// The fishing challenge window. It keeps the page state that UIFishChallengeMgr hands it (on
    /// opening, the manager's openPageInfo), the hook and ticket counts from the bag and the rewards
    /// of the last catch; its art and layout come with its prefab.
    /// </summary>
    public class UIFishChallengeView : UIBaseView
    {
        public FishChallengeResultBase pageInfo;
        public List<Reward> lastReward;
        public bool fishHookRedPoint = true;
        public int fishHookNum;
        public int fishTicketNum;
        public int rustedFishHookNum;

        protected override void initData()
        {
            SetView(MonoSingleton<UIFishChallengeMgr>.Instance.openPageInfo);
        }

        public void SetView(FishChallengeResultBase data)
        {
            pageInfo = data;
        }

        public void ShowReward(List<Reward> reward)
        {
            lastReward = reward;
        }

        public void HideFishHookRedPoint()
        {
            fishHookRedPoint = false;
        }

        public void UpdateFishHookNum(int num)
        {
            fishHookNum = num;
        }

        public void UpdateFishTichetNum(int num)
        {
            fishTicketNum = num;
        }

        public void UpdateRustedFishHookNum(int num)
        {
            rustedFishHookNum = num;
        }
    }
}
