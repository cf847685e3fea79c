// The card-games player at the four-seat team tables (see CardGamePlayer.cs): on each turn it touches its lowest card
// of the hand the table holds and presses the play button (the pass button when it cannot lead); at the settlement it
// notes the chips the rows show, then presses the window's return button and the table's.
using System;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public partial class CardGamePlayer
    {
        /// <summary>The button to press at a team table, or null when none is open.</summary>
        Component NextAtTeamTable(DDZUIMgr ui)
        {
            bool super = ui.GetWindowActive<UIJiesuanSuperGuanEgg>() || ui.GetWindowActive<UITableSuperGuanEgg>();
            if (ui.GetWindowActive<UIJiesuanGuanEgg>() || ui.GetWindowActive<UIJiesuanSuperGuanEgg>())
            {
                var window = super ? ui.GetWindowView<UIJiesuanSuperGuanEgg>().transform : ui.GetWindowView<UIJiesuanGuanEgg>().transform;
                return SettledFourRows(window);
            }
            if (!ui.GetWindowActive<UITableGuanEgg>() && !super) return null;
            Component view = super ? ui.GetWindowView<UITableSuperGuanEgg>() : ui.GetWindowView<UITableGuanEgg>();
            var table = view.transform;
            if (leaving) return Shown(table, "BtnReturn");
            // The player's buttons (they move above the hand on its turn) and the hand the table holds (its last lock message).
            Transform ops = ((Component)view.GetType().GetField("myoperaCom", Hidden).GetValue(view))?.transform.Find("OpParent");
            if (ops == null) return null;
            if (Active(ops, "CantAffordOp")) return Child(ops.Find("CantAffordOp"), "BtnPass");
            if (Active(ops, "PlayCardCanPassOp")) return Child(ops.Find("PlayCardCanPassOp"), "BtnPass");
            if (!Active(ops, "PlayCardCanNotPassOp")) return null;
            var hand = (List<int>)view.GetType().GetField("unLockCards", Hidden).GetValue(view);
            var cards = super
                ? table.Find("MyHandCardVertical").GetComponentsInChildren<SuperGuanEggCardEndgameClickable>().Select(card => ((Component)card, card.cardnum, selecting: card.IsSelecting()))
                : table.Find("MyHandCardVertical").GetComponentsInChildren<GuanEggCardEndgameClickable>().Select(card => ((Component)card, card.cardnum, selecting: card.IsSelecting()));
            cards = cards.Where(card => card.Item1.gameObject.activeInHierarchy && hand.Contains(card.cardnum)).ToArray();
            if (cards.Any() && !cards.Any(card => card.selecting))
            {
                // The player touches its lowest card.
                var lowest = cards.OrderBy(card => card.cardnum >= 52 ? card.cardnum - 39 : (card.cardnum % 13 + 11) % 13).First().Item1;
                var touch = EventTriggerListener.GetListener(lowest.gameObject);
                touch.OnPointerDown(new PointerEventData(EventSystem.current));
                touch.OnPointerUp(new PointerEventData(EventSystem.current));
            }
            return Child(ops.Find("PlayCardCanNotPassOp"), "BtnPlayCard");
        }

        /// <summary>At a four-seat settlement: the chips its rows show noted once, then its return button.</summary>
        Button SettledFourRows(Transform window)
        {
            if (!settled)
            {
                settled = true;
                var rows = window.Find("ContentRoot/jiesuanShow/playInfos");
                var shown = Enumerable.Range(1, 4).Select(row => rows.Find($"PlayInfo{row}/Root/txt_chip").GetComponent<Text>().text);
                Console.WriteLine($"[player] sees the settlement: {string.Join(", ", shown)}");
            }
            return Shown(window, "return");
        }

        /// <summary>At the dark-cards table: when its play opens, its lowest card touched and the play button; at the
        /// settlement the chips its rows show noted, then its return button and the table's.</summary>
        Component NextAtDarkCards(DDZUIMgr ui)
        {
            if (ui.GetWindowActive<UIJiesuanDarkCard>())
            {
                var window = ui.GetWindowView<UIJiesuanDarkCard>().transform;
                return SettledFourRows(window);
            }
            if (!ui.GetWindowActive<UITableDarkCard>()) return null;
            var view = ui.GetWindowView<UITableDarkCard>();
            if (leaving) return Shown(view.transform, "BtnReturn");
            Button play = view.myOperator == null ? null : Shown(view.myOperator.transform, "BtnPlayCard");
            if (play == null) return null;
            // The dealt cards come into the hand as each one's flight ends: the player waits for the whole hand.
            var cards = view.myOperator.handCardComponents.ToArray();
            if (cards.Any(card => card == null || !card.transform.Find("Panel").gameObject.activeInHierarchy)) return null;
            if (cards.Length > 0 && !cards.Any(card => card.IsSelected()))
            {
                var lowest = cards.OrderBy(card => card.GetCardNum() % 10000 >= 52 ? card.GetCardNum() % 10000 - 39 : (card.GetCardNum() % 13 + 11) % 13).First();
                var touch = EventTriggerListener.GetListener(lowest.gameObject);
                touch.OnPointerDown(new PointerEventData(EventSystem.current));
                touch.OnPointerUp(new PointerEventData(EventSystem.current));
            }
            return play;
        }

        const System.Reflection.BindingFlags Hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        bool settled;
    }
}
