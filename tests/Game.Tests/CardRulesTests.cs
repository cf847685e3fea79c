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
    }
}
