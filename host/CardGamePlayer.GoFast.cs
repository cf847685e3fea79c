// The card-games player at the racing tables (see CardGamePlayer.cs): in the racing hall the button of its mode (the
// match's or the chip room's), at the table the sign-in choice's first button, then on each turn its lowest card and
// the play button on a lead, the pass button when it cannot catch; at the settlement it notes the change the window
// shows (the chip room's: each seat's row) and presses its return button, after the match's the racing hall's close
// button.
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
        /// <summary>The button to press in the racing hall or at a racing table, or null when none is open.</summary>
        Component NextAtGoFast(DDZUIMgr ui)
        {
            if (ui.GetWindowActive<UIJiesuanGoFast>())
                return GoFastSettlement(ui.GetWindowView<UIJiesuanGoFast>(), view => view.m_txt_chip_win_Text, view => view.m_txt_chip_lose_Text);
            if (ui.GetWindowActive<UIJiesuanGoFastChip>())
            {
                // The chip room's settlement: a row for each seat, its return button.
                var window = ui.GetWindowView<UIJiesuanGoFastChip>().transform;
                if (!settled)
                {
                    settled = true;
                    var rows = window.Find("ContentRoot/jiesuanShow/playInfos");
                    var shown = Enumerable.Range(1, 4).Select(row => rows.Find($"PlayInfo{row}/Root/txt_chip").GetComponent<Text>().text);
                    Console.WriteLine($"[player] sees the settlement: {string.Join(", ", shown)}");
                }
                leaving = true;
                return Shown(window, "return");
            }
            Transform table = ui.GetWindowActive<UITableGoFast>() ? ui.GetWindowView<UITableGoFast>().transform
                : ui.GetWindowActive<UITableGoFastChip>() ? ui.GetWindowView<UITableGoFastChip>().transform : null;
            if (table != null && !leaving)
            {
                // The sign-in choice: the match's first choice, the chip room's start button.
                Transform choice = table.Find("GoFastSelectChipObj");
                MButton start = ui.GetWindowActive<UITableGoFast>() ? choice.GetComponent<GoFastSelectChipComment>().btnLeft : choice.Find("MButton").GetComponent<MButton>();
                if (choice.gameObject.activeInHierarchy && start.gameObject.activeInHierarchy) return start;
                Transform ops = table.Find("Operatings/MyPlayer/OpParent");
                if (Active(ops, "CantAffordOp")) return Child(ops.Find("CantAffordOp"), "BtnPass");
                if (!Active(ops, "PlayCardCanNotPassOp")) return null;
                var cards = table.Find("MyHandCard").GetComponentsInChildren<GoFastCardEndgameClickable>();
                if (cards.Length > 0 && !cards.Any(card => card.IsSelected()))
                    cards.OrderBy(card => card.cardnum >= 52 ? card.cardnum - 39 : (card.cardnum % 13 + 11) % 13).First().SetSelected(true);
                return Child(ops.Find("PlayCardCanNotPassOp"), "BtnPlayCard");
            }
            if (!ui.GetWindowActive<UIGoFastMain>() || table != null) return null;
            // A mode's guide, shown on its first entry: its next button up to its last page, which enters the room.
            if (ui.GetWindowActive<UITableGameGuidelView>())
                return ui.GetWindowView<UITableGameGuidelView>().GetComponent<UIRuntimeComponents>()?.ButtonList.FirstOrDefault(button => button != null && button.eventID == 1);
            // The hall's buttons: close (event 1), the match (6), the chip room (8).
            int eventId = leaving ? 1 : GoFastContrlMgr.Instance.goFastEnterRoomResult != null ? 0 : PlayMode == "chip_bdk" ? 8 : 6;
            return ui.GetWindowView<UIGoFastMain>().GetComponent<UIRuntimeComponents>()?.ButtonList.FirstOrDefault(button => button != null && button.eventID == eventId);
        }

        /// <summary>At a racing settlement: notes the change it shows, then its return button (event 5).</summary>
        Component GoFastSettlement<T>(T view, Func<T, Text> win, Func<T, Text> lose) where T : UIBaseView
        {
            if (!settled)
            {
                settled = true;
                Text shown = new[] { win(view), lose(view) }.FirstOrDefault(text => text != null && text.gameObject.activeInHierarchy);
                Console.WriteLine($"[player] sees the settlement: {shown?.text}");
            }
            leaving = true;
            return view.GetComponent<UIRuntimeComponents>()?.ButtonList.FirstOrDefault(button => button != null && button.eventID == 5);
        }
    }
}
