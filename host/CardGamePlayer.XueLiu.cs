// The card-games player at the xueliubabao table (see CardGamePlayer.cs): on its turn to discard it touches its lowest
// card twice (the first touch lifts it, the second discards it), noting the hand at its first turn, and the mirror's
// window and cards when the table shows them, and the treasure cards at the top; of the hundred flowers it picks the second; at the settlement it notes
// the chips the rows show and presses the window's return button.
using System;
using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public partial class CardGamePlayer
    {
        bool mirrorSeen, mirrorCardsSeen, handSeen, flowerChosen, treasureShowing, treasureSeen;

        /// <summary>The button to press at the xueliubabao table, or null when it is not open.</summary>
        Component NextAtXueLiuTable(DDZUIMgr ui)
        {
            if (ui.GetWindowActive<UIJiesuanXL>())
            {
                var window = ui.GetWindowView<UIJiesuanXL>().transform;
                if (!settled)
                {
                    settled = true;
                    var rows = window.Find("ContentRoot/jiesuanShow/playInfos");
                    var shown = Enumerable.Range(1, 4).Select(row => rows.Find($"PlayInfo{row}/Root/txt_chip").GetComponent<Text>().text);
                    Console.WriteLine($"[player] sees the settlement: {string.Join(", ", shown)}");
                }
                return leaving ? null : Shown(window, "return");
            }
            if (ui.GetWindowActive<UIXLMirrorView>() && !mirrorSeen)
            {
                mirrorSeen = true;
                Console.WriteLine("[player] sees the mirror");
            }
            if (ui.GetWindowActive<UIHundredFlowerExchangeNode>() && !flowerChosen)
            {
                // The hundred flowers: the second of the two offered, which the choice's close sends; pressed once (now, when
                // it is the button waited for and the reaction time has passed).
                var second = ui.GetWindowView<UIHundredFlowerExchangeNode>().GetComponent<UIRuntimeComponents>()?.ButtonList.FirstOrDefault(button => button != null && button.eventID == 2);
                flowerChosen = second != null && second == waitingFor && Time.time - seenAt >= ReactionTime;
                return second;
            }
            if (!ui.GetWindowActive<UITableXL>()) return null;
            // The mirror's cards beside the hand, once the table shows them.
            var mirror = ui.GetWindowView<UITableXL>().transform.Find("mirrorCardNode/cardNode");
            if (!mirrorCardsSeen && mirror.parent.gameObject.activeSelf && mirror.childCount > 0 && mirror.GetChild(0).Find("Text").GetComponent<Text>().text != "")
            {
                mirrorCardsSeen = true;
                Console.WriteLine($"[player] sees the mirror's cards: {string.Join(", ", Enumerable.Range(0, mirror.childCount).Select(i => mirror.GetChild(i).Find("Text").GetComponent<Text>().text))}");
            }
            // The treasure cards: shown in the middle, then at the top (their faces are missing art: the places shown, and
            // the cards the table holds).
            var table = ui.GetWindowView<UITableXL>().transform;
            treasureShowing |= table.Find("nodeDuobao").gameObject.activeSelf;
            if (treasureShowing && !treasureSeen && !table.Find("nodeDuobao").gameObject.activeSelf && table.Find("topDuobao").gameObject.activeSelf)
            {
                treasureSeen = true;
                int places = Enumerable.Range(0, 3).Count(i => table.Find($"topDuobao/cards/card{i}").gameObject.activeSelf);
                Console.WriteLine($"[player] sees {places} treasure cards at the top: {string.Join(", ", MonoSingleton<XLManager>.Instance.duobaoCards)}");
            }
            if (leaving || MonoSingleton<XLManager>.Instance.myState != XLTableState.S_SEND) return null;
            var cards = ui.GetWindowView<UITableXL>().myOperator.handCardComponents
                .Where(card => card.gameObject.activeInHierarchy && card.GetComponent<XLCardButton>() != null).ToArray();
            if (cards.Length == 0) return null;
            if (!handSeen)
            {
                // Its first turn: the hand as the table shows it.
                handSeen = true;
                Console.WriteLine($"[player] holds {string.Join(", ", cards.Select(card => card.ServerNum).OrderBy(n => n))}");
            }
            // The lifted card, or the lowest to lift.
            var lifted = cards.FirstOrDefault(card => card.isSelected);
            return (lifted ?? cards.OrderBy(card => card.ServerNum >= 52 ? card.ServerNum - 39 : (card.ServerNum % 13 + 11) % 13).First()).GetComponent<XLCardButton>();
        }
    }
}
