using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.EndGame;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The modes whose helpers read the card-game framework and the table managers.
    /// </summary>
    public partial class CardRulesTests
    {
        [Fact]
        public void ClassicJD()
        {
            var trio9 = Cards(C(9), C(9, 1), C(9, 2), C(3));
            var trio8 = Cards(C(8), C(8, 1), C(8, 2), C(4));
            Assert.Equal((int)poker_type.REQ_TYPE_SANDAI_1, DDZJDCardHelper.GetCardType(trio9, out int key, out _));
            Assert.Equal(9, key);
            Assert.True(DDZJDCardHelper.CanSend(trio9, trio8, 4, 4));
            Assert.False(DDZJDCardHelper.CanSend(trio8, trio9, 4, 4));
            // A bomb does not beat the joker pair.
            Assert.False(DDZJDCardHelper.CanSend(Bomb7, Cards(52, 53), DDZJDCardHelper.GetCardType(Bomb7, out _, out _), DDZJDCardHelper.GetCardType(Cards(52, 53), out _, out _)));
            Step(DDZJDCardHelperIE.Tips(Cards(C(3), C(9), C(9, 1), C(9, 2), C(11), C(13)), trio8, 4));
            Assert.Equal(Sorted(trio9), Sorted(DDZJDCardHelperIE.allTips.Single()));
        }

        [Fact]
        public void Normal4()
        {
            var run6 = Cards(C(6), C(7), C(8), C(9), C(10));
            var run5 = Cards(C(5), C(6, 1), C(7, 1), C(8, 1), C(9, 1));
            Assert.Equal(6, Normal4CardHelper.GetCardType(run6, out int key, out _));
            Assert.Equal(6, key);
            Assert.True(Normal4CardHelper.CanSend(run6, run5, 6, 6));
            Assert.False(Normal4CardHelper.CanSend(run5, run6, 6, 6));
            // A bomb does not beat the four jokers.
            Assert.False(Normal4CardHelper.CanSend(Bomb7, Cards(52, 52, 53, 53), Normal4CardHelper.GetCardType(Bomb7, out _, out _), Normal4CardHelper.GetCardType(Cards(52, 52, 53, 53), out _, out _)));
            Step(DDZNormal4CardHelperIE.Tips(Cards(C(3), C(6), C(7), C(8), C(9), C(10), C(13)), run5, 6));
            Assert.Equal(Sorted(run6), Sorted(DDZNormal4CardHelperIE.allTips.Single()));
        }

        /// <summary>
        /// Wild cards (54 and up) stand in for a missing card: the hint pairs one with a 6.
        /// CardUtil reads the selection the way the table validates a play.
        /// </summary>
        [Fact]
        public void TianDiLaizi()
        {
            var groups = CardUtil.GetAllValidCardGroupList(CardCommon.ConvertServerNumList2CardInfoList(Cards(C(6), C(6, 1))), CardCommon.ConvertServerNumList2CardInfoList(Pair5));
            Assert.Equal(CardGroupType.DOUBLE_CARD, groups.Single().GroupType);
            Assert.Empty(CardUtil.GetAllValidCardGroupList(CardCommon.ConvertServerNumList2CardInfoList(Cards(C(4), C(4, 1))), CardCommon.ConvertServerNumList2CardInfoList(Pair5)));
            Step(DDZTDLZCardHelperIE.Tips(Cards(C(3), C(6), C(8), 56), Pair5, 2));
            Assert.Contains(Cards(C(6), 56), DDZTDLZCardHelperIE.allTips);
            // In a sky-and-earth room the table validates a hinted play with its wild cards; a
            // wild card never stands for a joker, so no trio is made of a joker and two wilds.
            var rooms = MonoSingleton<DDZ.UI.RoomMgr>.Instance;
            rooms.session5 = new DDZ.UI.Sessions { playMode = "tiandi_laizi" };
            rooms.RoomToSessionStr[rooms.curRoomId = 5] = "tiandi_laizi";
            var trio5 = Cards(C(5), C(5, 1), C(5, 2), C(3, 1));
            Step(DDZTDLZCardHelperIE.Tips(Cards(C(4), C(8), C(8, 1), 52, 56, 60), trio5, 4));
            Assert.NotEmpty(DDZTDLZCardHelperIE.allTips);
            Assert.All(DDZTDLZCardHelperIE.allTips, tip => Assert.NotEmpty(CardUtil.GetAllValidCardGroupList(CardCommon.ConvertServerNumList2CardInfoList(tip), CardCommon.ConvertServerNumList2CardInfoList(trio5))));
        }

        /// <summary>
        /// Combo bombs with wild cards: the 2s and the jokers are wild (CardInfoGo reads the room's
        /// mode; 55 is a wild 2 as itself), and the table reads a selection through CardUtilGo.
        /// Eight wild 2s read as four with two pairs.
        /// </summary>
        [Fact]
        public void ComboBombLaizi()
        {
            var rooms = MonoSingleton<DDZ.UI.RoomMgr>.Instance;
            rooms.sessionGoLaizi = new DDZ.UI.Sessions { playMode = "combo_bomb_laizi" };
            rooms.RoomToSessionStr[rooms.curRoomId = 5] = "combo_bomb_laizi";
            var groups = CardUtilGo.GetAllValidCardGroupList(Enumerable.Repeat(55, 8).Select(c => new CardInfoGo(c)).ToList(), null);
            // The hint's level is the one the table reads from the same eight cards.
            Assert.Equal(CardGroupTypeGo.FOUR_WITH_TWO_PAIR, CardUtilGo.GetCardGroupGoType(Enumerable.Repeat(55, 8).Select(c => new CardInfoGo(c)).ToList(), 12, out int eightLv));
            Assert.Equal(eightLv, groups.Single(g => g.GroupType == CardGroupTypeGo.FOUR_WITH_TWO_PAIR).GroupLv);
            // Four wild 2s with pairs of 3s and 4s against four 8s with two pairs (type 12): the wild 2s as the four beat the 8s.
            List<CardInfoGo> GoCards(params int[] ids) => ids.Select(c => new CardInfoGo(c)).ToList();
            var last = GoCards(C(8), C(8, 1), C(8, 2), C(8, 3), C(5), C(5, 1), C(10), C(10, 1));
            Assert.Equal(CardGroupTypeGo.FOUR_WITH_TWO_PAIR, CardUtilGo.GetCardGroupGoType(last, 12, out int lastLv));
            groups = CardUtilGo.GetAllValidCardGroupList(GoCards(55, 55, 55, 55, C(3), C(3, 1), C(4), C(4, 1)), last, 12);
            var wildFours = groups.Where(g => g.CardList.Skip(4).Select(c => c.SortedNum).OrderBy(n => n).SequenceEqual(new[] { 1, 1, 2, 2 })).ToList();
            Assert.Equal(2, wildFours.Count);
            Assert.All(wildFours, g => Assert.True(g.GroupLv > lastLv));
        }

        [Fact]
        public void LongWangDou()
        {
            var plane6 = Cards(C(6), C(6, 1), C(6, 2), C(7), C(7, 1), C(7, 2));
            var plane5 = Cards(C(5), C(5, 1), C(5, 2), C(6, 3), C(6, 1), C(6, 2));
            Assert.Equal(8, DDZLongWangDouCardHelper.GetCardType(plane6, out int key, out _));
            Assert.Equal(6, key);
            Assert.True(DDZLongWangDouCardHelper.CanSend(plane6, plane5, 8, 8));
            Assert.False(DDZLongWangDouCardHelper.CanSend(plane5, plane6, 8, 8));
            Step(DDZLongWangDouCardHelperIE.Tips(Cards(C(3), C(6), C(6, 1), C(6, 2), C(7), C(7, 1), C(7, 2), C(11)), plane5, 8));
            Assert.Equal(Sorted(plane6), Sorted(DDZLongWangDouCardHelperIE.allTips.Single()));
        }

        /// <summary>
        /// The table keeps the last bomb's type in DDZBigBangManager.topBombTypeId, and CanSend
        /// reads it when the last play is a bomb.
        /// </summary>
        [Fact]
        public void BigBang()
        {
            var four9 = Cards(C(9), C(9, 1), C(9, 2), C(9, 3), C(3), C(12));
            var four8 = Cards(C(8), C(8, 1), C(8, 2), C(8, 3), C(5), C(10));
            DDZBigBangManager.Instance.topBombTypeId = 0;
            Assert.Equal(11, DDZBigBangCardHelper.GetCardType(four9, out int key, out _));
            Assert.Equal(9, key);
            Assert.True(DDZBigBangCardHelper.CanSend(four9, four8, 11, 11));
            Assert.False(DDZBigBangCardHelper.CanSend(four8, four9, 11, 11));
            DDZBigBangManager.Instance.topBombTypeId = DDZBigBangCardHelper.GetBombType(Bomb7, out _);
            Assert.True(DDZBigBangCardHelper.CanSend(four9.Take(4).ToList(), Bomb7, 13, 13));
            Assert.False(DDZBigBangCardHelper.CanSend(Cards(C(6), C(6, 1), C(6, 2), C(6, 3)), Bomb7, 13, 13));
            DDZBigBangManager.Instance.topBombTypeId = 0;
            Step(DDZBigBangCardHelperIE.Tips(four9.Concat(Cards(C(10, 1))).ToList(), four8, 11));
            Assert.Contains(Sorted(Cards(C(9), C(9, 1), C(9, 2), C(9, 3), C(3), C(10, 1))), DDZBigBangCardHelperIE.allTips.Select(Sorted));
            // The plane with singles that the hint offers is a play the table accepts.
            var plane5 = Cards(C(5), C(5, 1), C(5, 2), C(6), C(6, 1), C(6, 2), C(8), C(9));
            Step(DDZBigBangCardHelperIE.Tips(Cards(C(3), C(4), C(7), C(7, 1), C(7, 2), C(8, 1), C(8, 2), C(8, 3), C(12)), plane5, 9));
            var plane7 = DDZBigBangCardHelperIE.allTips.Single();
            Assert.Equal(9, DDZBigBangCardHelper.GetCardType(plane7, out _, out _));
            Assert.True(DDZBigBangCardHelper.CanSend(plane7, plane5, 9, 9));
            Assert.False(DDZBigBangCardHelper.CanSend(plane5, plane7, 9, 9));
            // Three As and three 2s against a plane of Qs and Ks: twos make no plane, so no plane is hinted.
            var planeQ = Cards(C(12), C(12, 1), C(12, 2), C(13), C(13, 1), C(13, 2));
            Assert.Empty(DDZBigBangCardHelper.Tips(Cards(C(14), C(14, 1), C(14, 2), C(15), C(15, 1), C(15, 2), C(3)), planeQ, DDZBigBangCardHelper.GetCardType(planeQ, out _, out _)));
        }

        /// <summary>
        /// Guandan: the level card of hearts (here the 2 of hearts) is wild, and the level rank
        /// ranks above A.
        /// </summary>
        [Fact]
        public void GuanEgg()
        {
            int level = MonoSingleton<DDZGuanEggManager>.Instance.fengRenPeiNum = C(15, 2);
            Assert.Equal(2, DDZGuanEggCardHelper.GetCardType(Cards(C(12), level), level, out int key));
            Assert.Equal(C(12), key);
            var full9 = Cards(C(9), C(9, 1), C(9, 2), C(6), C(6, 1));
            var full7 = Cards(C(7), C(7, 1), C(7, 2), C(4), C(4, 1));
            Assert.True(Send(full9, full7));
            Assert.False(Send(full7, full9));
            var hand = Cards(C(6), C(6, 1), C(9), C(9, 1), C(11));
            Step(DDZGuanEggCardHelperIE.Tips(hand, hand, new List<List<int>>(), Cards(C(7), C(7, 1)), 2, level, false));
            Assert.Contains(Cards(C(9), C(9, 1)), DDZGuanEggCardHelperIE.allTips);

            bool Send(List<int> cards, List<int> top)
            {
                int type = DDZGuanEggCardHelper.GetCardType(cards, level, out int value);
                int topType = DDZGuanEggCardHelper.GetCardType(top, level, out int topValue);
                return DDZGuanEggCardHelper.CanSend(cards, top, type, topType, value, topValue, level, out _);
            }
        }

        [Fact]
        public void SuperGuanEgg()
        {
            int level = MonoSingleton<DDZSuperGuanEggManager>.Instance.fengRenPeiNum = C(15, 2);
            var pair2 = Cards(C(15), C(15, 1));
            var pairA = Cards(C(14), C(14, 1));
            int type = DDZSuperGuanEggCardHelper.GetCardType(pair2, level, out int value);
            int topType = DDZSuperGuanEggCardHelper.GetCardType(pairA, level, out int topValue);
            Assert.Equal(2, type);
            Assert.True(DDZSuperGuanEggCardHelper.CanSend(pair2, pairA, type, topType, value, topValue, level, out _));
            Assert.False(DDZSuperGuanEggCardHelper.CanSend(pairA, pair2, topType, type, topValue, value, level, out _));
            Step(DDZSuperGuanEggCardHelperIE.Tips(Cards(C(6), C(15), C(15, 1), C(11)), new List<List<int>>(), pairA, 2, level, false));
            Assert.Contains(Sorted(pair2), DDZSuperGuanEggCardHelperIE.allTips.Select(Sorted));
        }

        [Fact]
        public void DarkCard()
        {
            Assert.Equal("shunzi", DarkCardHelper.GetCardType(Cards(C(5), C(6), C(7), C(8), C(9)), out _));
            Assert.Equal("duizi", DarkCardHelper.GetCardType(Pair5, out _));
            Assert.Equal(Cards(C(9), C(9, 1), C(9, 2)), Sorted(DarkCardHelper.Tips(Cards(C(6), C(6, 1), C(9), C(9, 1), C(9, 2), C(11))).Single()));
        }

        /// <summary>
        /// The endgame table checks a play on base ranks (3 = 2 ... K = 12, A = 13, 2 = 14) and asks
        /// the classic helper whether any play in the hand beats the robot's.
        /// </summary>
        [Fact]
        public void CanjuTable()
        {
            var trio9 = Cards(C(9), C(9, 1), C(9, 2), C(3));
            var trio8 = Cards(C(8), C(8, 1), C(8, 2), C(4));
            Assert.Equal(OutCardType.CARD_TYPE_SANDAI1, EndGameCardHelper.GetCardsType(EndGameCardHelper.ConvertToBase(trio9), out int key));
            Assert.Equal(8, key);
            Assert.True(EndGameCardHelper.CanSend(EndGameCardHelper.ConvertToBase(trio9), EndGameCardHelper.ConvertToBase(trio8)));
            Assert.False(EndGameCardHelper.CanSend(EndGameCardHelper.ConvertToBase(trio8), EndGameCardHelper.ConvertToBase(trio9)));
            var tips = DDZJDCardHelper.Tips(Cards(C(3), C(9), C(9, 1), C(9, 2), C(11), C(13)), trio8, 4);
            Assert.Equal(Sorted(trio9), Sorted(tips.Single()));
        }

        /// <summary>
        /// The live endgame table hands both hands to EndGameAI, which searches on a worker and
        /// answers with the robot's play in server cards. Holding a pair of 5s and a 3 against a
        /// lone K, only leading the pair wins; holding K and 3 against A and Q loses.
        /// </summary>
        [Fact]
        public void CanjuSolverFindsTheWinningLead()
        {
            var win = Solve(Cards(C(13)), Cards(C(3), C(5), C(5, 1)));
            Assert.Equal(EndGameAI.AIResultState.Out, win.state);
            Assert.Equal(Cards(C(5), C(5, 1)), win.outcards);
            Assert.True(win.isAIWin);
            Assert.False(Solve(Cards(C(14), C(12)), Cards(C(13), C(3))).isAIWin);

            static EndGameAI.AIResult Solve(List<int> player, List<int> robot)
            {
                var done = new System.Threading.Tasks.TaskCompletionSource<EndGameAI.AIResult>();
                EndGameAI.CalCulateCanJu(player, robot, new List<int>(), done.SetResult);
                Assert.True(done.Task.Wait(10000));
                return done.Task.Result;
            }
        }

        /// <summary>
        /// AIMgr's follow prompt (the TDLZ table's hint) runs over frames and leaves plays that
        /// beat the last one.
        /// </summary>
        [Fact]
        public void AiFollowPromptGivesLegalPlays()
        {
            var ai = MonoSingleton<AIMgr>.Instance;
            ai.AiTipResultList = null;
            var hand = Cards(C(3), C(4), C(6), C(6, 1), C(9), C(9, 1), C(9, 2), C(11), C(12), C(12, 1));
            ai.AI_promptCards(Pair5, hand, 0);
            Engine.RunUntil(() => ai.AiTipResultList != null, 10);
            Assert.NotEmpty(ai.AiTipResultList);
            foreach (var tip in ai.AiTipResultList)
            {
                Assert.True(DDZJDCardHelper.CanSend(tip, Pair5, DDZJDCardHelper.GetCardType(tip, out _, out _), 2), string.Join(",", tip));
            }
        }
    }
}
