using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MarblesBoardTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, a player of their own: the marbles board's turntable, with no turn, refuses its spin
        /// and asks nothing; the pass shows its first tier not reached, with no claim. The middle launcher's ball hits the
        /// mid target, whose one hit gives a turn; the prize window's close opens the turntable, whose spin uses the turn for
        /// a prize, paid. The pass then pays its first tier once and offers no other claim, and the rank ranks the player by
        /// the hole's coins.
        /// </summary>
        [Fact]
        public void TheMarblesMidTargetGivesATurnOfTheTurntableAndThePassPaysItsTierOnce()
        {
            EndgameTests.StartSignedIn("marbles-board");
            var marbles = Singleton<ActivityBalinkoMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            FeatureActivityTests.PressIcon("marblesGame");
            UIBalinkoView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIBalinkoView>()) != null && view.gameObject.activeInHierarchy, 5, paced: true));
            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));

            Press(view.transform, "bg/anchor/normal/ui_center/ui_ball_38/ui_turn_table");
            UIBalinkoTurntableView table = Window<UIBalinkoTurntableView>();
            Press(table.transform, "ui_turntable/turntable/ui_free_play");
            Assert.Equal("次数不足", tip);
            Assert.Equal(0, Sent("marbles_turn"));
            Press(table.transform, "ui_btn_close");
            Press(view.transform, "bg/anchor/normal/left/ui_icon_all/ui_zhanling");
            UIBalinkoZhanlingView pass = Window<UIBalinkoZhanlingView>();
            Assert.Equal(2, marbles.battleRwsInfo.normalRewards[0].state);
            Assert.False(pass.transform.Find("bg/Image3/ui_btn_ok").gameObject.activeSelf);
            Press(pass.transform, "bg/ui_btn_close");

            // The middle launcher's ball hits the mid target on its way into a hole.
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(view.transform, "bg/anchor/normal/ui_btn_group/ui_btn_start_3");
            UIBalinkoShowRewardsView prize = Window<UIBalinkoShowRewardsView>(20);
            Assert.Equal(1, marbles.marblesInfo.turn);
            long hole = marbles.marblesDraw.rewards.Single().count;
            Press(prize.transform, "root/image/ui_btn_ok");
            table = Window<UIBalinkoTurntableView>();
            table.transform.Find("ui_toggle").GetComponent<Toggle>().isOn = true;
            Press(table.transform, "ui_turntable/turntable/ui_free_play");
            RewardShown();
            long turn = UIRewardPopupsMgr.Instance.rewardList.Single().count;
            Assert.Contains(turn, CardGameServer.MarblesTurnPrizes);
            Assert.Equal(0, marbles.marblesInfo.turn);
            Press(DDZUIMgr.Instance.GetWindowView<UIRewardPopupsView>().transform, "ContentRoot/Buttons/btn_ok");
            Press(table.transform, "ui_btn_close");
            Assert.Equal(chips + hole + turn, FeatureMailTests.Chips());

            // The pass: its first tier, reached by the marble used, is paid once.
            Press(view.transform, "bg/anchor/normal/left/ui_icon_all/ui_zhanling");
            pass = Window<UIBalinkoZhanlingView>();
            Assert.True(Engine.RunUntil(() => pass.transform.Find("bg/Image3/ui_btn_ok").gameObject.activeSelf, 5, paced: true));
            Press(pass.transform, "bg/Image3/ui_btn_ok");
            RewardShown();
            Assert.Equal(CardGameServer.MarblesPassTiers[0].coins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.True(Engine.RunUntil(() => marbles.battleRwsInfo.normalRewards[0].state == 0 && !pass.transform.Find("bg/Image3/ui_btn_ok").gameObject.activeSelf, 5, paced: true));
            Assert.Equal(chips + hole + turn + CardGameServer.MarblesPassTiers[0].coins, FeatureMailTests.Chips());
            Press(DDZUIMgr.Instance.GetWindowView<UIRewardPopupsView>().transform, "ContentRoot/Buttons/btn_ok");
            Press(pass.transform, "bg/ui_btn_close");

            Press(view.transform, "bg/anchor/normal/left/ui_icon_all/ui_btn_rank");
            Window<UIBalinkoRankView>();
            MarblesRankItem own = marbles.rankInfo.rankinfo.myRank.rank;
            Assert.Equal(hole, own.luckyScore);
            Assert.Equal(own.userId, marbles.rankInfo.rankinfo.ranks[own.rank - 1].userId);
        }

        /// <summary>The player presses the button at that path under the window.</summary>
        static void Press(Transform window, string path) => window.Find(path).GetComponent<Button>().onClick.Invoke();

        /// <summary>The reward popup, shown with its buttons (as its rewards' items come).</summary>
        static void RewardShown()
            => Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowView<UIRewardPopupsView>()?.transform.Find("ContentRoot/Buttons/btn_ok").gameObject.activeInHierarchy == true, 5, paced: true));

        /// <summary>The window of that kind, once it shows.</summary>
        static T Window<T>(float seconds = 5) where T : UIBaseView
        {
            T window = null;
            Assert.True(Engine.RunUntil(() => (window = DDZUIMgr.Instance.GetWindowView<T>()) != null && window.gameObject.activeInHierarchy, seconds, paced: true), typeof(T).Name);
            return window;
        }

        /// <summary>The requests of that action the server has had.</summary>
        static int Sent(string action) => Host.CardGameStandIns.Server.Requests.Count(r => r.Contains($"\"{action}\""));
    }
}
