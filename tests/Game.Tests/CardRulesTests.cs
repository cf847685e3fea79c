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
    /// One test per table mode: the helper its table calls classifies a play, lets a higher play
    /// beat the last one and refuses a lower one, and hints a play that beats it.
    /// Cards use the server numbering: id % 13 + 1 is the rank (1 = A, 2 = 2), id / 13 the suit,
    /// 52 and 53 the small and big joker.
    /// </summary>
    public partial class CardRulesTests : EngineTest
    {
        // rank 3..13, 14 = A, 15 = 2; suit 0..3
        static int C(int rank, int suit = 0) => (rank >= 14 ? rank - 14 : rank - 1) + 13 * suit;
        static List<int> Cards(params int[] ids) => ids.ToList();
        static List<int> Sorted(IEnumerable<int> cards) => cards.OrderBy(c => c).ToList();
        // The tables run the hint coroutines; here they are stepped until the worker is done.
        static void Step(IEnumerator hint) { while (hint.MoveNext()) { } }

        static readonly List<int> Pair5 = Cards(C(5), C(5, 1));
        static readonly List<int> Bomb7 = Cards(C(7), C(7, 1), C(7, 2), C(7, 3));

        [Fact]
        public void GoFast()
        {
            var hand = Cards(C(6), C(6, 1), C(9), C(9, 1), C(9, 2), C(9, 3), C(11));
            Assert.Equal(2, GoFastCardHelper.GetCardType(Cards(C(6), C(6, 1)), out int key, out _));
            Assert.Equal(6, key);
            Assert.True(GoFastCardHelper.CanSend(Cards(C(6), C(6, 1)), Pair5, hand));
            Assert.False(GoFastCardHelper.CanSend(Cards(C(6), C(6, 1)), Cards(C(7), C(7, 1)), hand));
            var tips = GoFastCardHelper.Tips(hand, Pair5);
            Assert.Equal(Cards(C(6), C(6, 1)), Sorted(tips[0]));
        }

        [Fact]
        public void Run()
        {
            var hand = Cards(C(6), C(6, 1), C(7), C(7, 1), C(12), C(13));
            Assert.Equal(PDKCardHelper.ERDUICARD, PDKCardHelper.GetCardType(Cards(C(6), C(6, 1), C(7), C(7, 1)), out _, out _));
            Assert.True(PDKCardHelper.CanSend(Cards(C(6), C(6, 1), C(7), C(7, 1)), Cards(C(4), C(4, 1), C(5), C(5, 1)), hand));
            Assert.False(PDKCardHelper.CanSend(Cards(C(6), C(6, 1), C(7), C(7, 1)), Cards(C(8), C(8, 1), C(9), C(9, 1)), hand));
            var tips = PDKCardHelper.Tips(hand, Cards(C(4), C(4, 1), C(5), C(5, 1)));
            Assert.Equal(Sorted(Cards(C(6), C(6, 1), C(7), C(7, 1))), Sorted(tips[0]));
        }
        [Fact]
        public void BoomGo()
        {
            var bomb9 = Cards(C(9), C(9, 1), C(9, 2), C(9, 3));
            Assert.Equal(13, DDZBoomGoCardHelper.GetCardType(bomb9, out int key, out _));
            Assert.Equal(9, key);
            Assert.True(DDZBoomGoCardHelper.CanSend(bomb9, Bomb7, 13, 13));
            Assert.False(DDZBoomGoCardHelper.CanSend(Cards(C(6), C(6, 1), C(6, 2), C(6, 3)), Bomb7, 13, 13));
            // Two decks: five of a rank is a bomb too.
            Assert.Equal(13, DDZBoomGoCardHelper.GetCardType(Cards(C(9), C(9, 1), C(9, 2), C(9, 3), C(9)), out _, out _));
            Step(DDZJDCardHelperIE.Tips(Cards(C(3), C(9), C(9, 1), C(9, 2), C(9, 3), C(11), 52, 53), Bomb7, 13, true));
            Assert.Equal(new[] { Sorted(bomb9), Cards(52, 53) }, DDZJDCardHelperIE.allTips.Select(Sorted));
        }

        [Fact]
        public void WuWangZha()
        {
            var pairs6 = Cards(C(6), C(6, 1), C(7), C(7, 1), C(8), C(8, 1));
            var pairs5 = Cards(C(5), C(5, 1), C(6, 2), C(6, 3), C(7, 2), C(7, 3));
            Assert.Equal(7, DDZWuWangZhaCardHelper.GetCardType(pairs6, out int key, out _));
            Assert.Equal(6, key);
            Assert.True(DDZWuWangZhaCardHelper.CanSend(pairs6, pairs5, 7, 7));
            Assert.False(DDZWuWangZhaCardHelper.CanSend(pairs5, pairs6, 7, 7));
            Step(DDZWuWangZhaCardHelperIE.Tips(Cards(C(3), C(6), C(6, 1), C(7), C(7, 1), C(8), C(8, 1), C(11)), pairs5, 7));
            Assert.Equal(Sorted(pairs6), Sorted(DDZWuWangZhaCardHelperIE.allTips.Single()));
        }

        /// <summary>
        /// Gan Deng Yan: the table reads a play with the wild cards the server sent (kept in
        /// GDYManager.allWildSet); a pair beats only the pair one rank below it.
        /// </summary>
        [Fact]
        public void GanDengYan()
        {
            var wilds = new HashSet<int>(Cards(C(3), C(3, 1), C(3, 2), C(3, 3), C(4), C(4, 1), C(4, 2), C(4, 3), 52, 53));
            var withWild = GDYCardAnalyser.GetPattern(Cards(C(6), C(3)), wilds);
            Assert.IsType<PairPattern>(withWild);
            Assert.Equal(6, withWild.Point);
            Assert.True(GDYCardAnalyser.IsGreater(withWild, Cards(C(6), C(3)), 10, Pair5, -1, wilds));
            var pair7 = Cards(C(7), C(7, 1));
            Assert.False(GDYCardAnalyser.IsGreater(GDYCardAnalyser.GetPattern(pair7, wilds), pair7, 10, Pair5, -1, wilds));
        }

        /// <summary>
        /// Qi Wang Wu Er San ranks 7 over the jokers, 5 and 2, so a pair of 7s beats a pair of 2s
        /// and a pair of 6s does not beat a pair of 5s.
        /// </summary>
        [Fact]
        public void QiWangWuErSan()
        {
            var wilds = new HashSet<int>(Cards(C(3), C(3, 1), C(3, 2), C(3, 3)));
            var pair7 = Cards(C(7), C(7, 1));
            var pattern = TALVARIOCardAnalyser.GetPattern(pair7, wilds);
            Assert.IsType<TALVARIOPairPattern>(pattern);
            Assert.True(TALVARIOCardAnalyser.IsGreater(pattern, pair7, 10, Cards(C(15), C(15, 1)), -1, wilds));
            var pair6 = Cards(C(6), C(6, 1));
            Assert.False(TALVARIOCardAnalyser.IsGreater(TALVARIOCardAnalyser.GetPattern(pair6, wilds), pair6, 10, Pair5, -1, wilds));
        }

    }
}
