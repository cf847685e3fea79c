// Stands in for the player of the card games (no device here), as HallPlayer does for the hall. Each press comes
// ReactionTime after its button shows: in the lobby the entry of the play mode DDZ_PLAY_MODE (default "123", the
// classic), in the secondary hall its first room; at the table the highest call (and once after it the bawang call
// where the table offers it), then on each turn the hint button and
// the play button (the pass button when the hint selects nothing, its lowest card when it leads and the hint selects
// nothing); at the settlement the continue button once, so that
// a second hand is played; after the second settlement its return button, then the table's to leave, the secondary
// hall's back button, and in the lobby its exit button, which returns to the app shell when the card games were
// entered from it.
using System;
using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public partial class CardGamePlayer : MonoBehaviour
    {
        const float ReactionTime = 0.5f;
        static string PlayMode => Environment.GetEnvironmentVariable("DDZ_PLAY_MODE") is { Length: > 0 } mode ? mode : "123";

        Component waitingFor;
        float seenAt, tabPressedAt = -2;
        int settlements;
        bool entered, leaving, hinted, exited, called;

        void Update()
        {
            Component next = Next();
            if (next != waitingFor)
            {
                waitingFor = next;
                seenAt = Time.time;
                return;
            }
            if (next == null || Time.time - seenAt < ReactionTime) return;
            waitingFor = null;
            Press(next);
        }

        /// <summary>The button the player presses next, or null while there is nothing to press.</summary>
        Component Next()
        {
            var ui = FindObjectOfType<DDZUIMgr>();
            if (ui == null) return null;
            if (NextAtGuide(ui) is { } atGuide) return atGuide;
            if (NextAtPlayTable(ui) is { } atPlayTable) return atPlayTable;
            if (NextAtTeamTable(ui) is { } atTeamTable) return atTeamTable;
            if (NextAtGoFast(ui) is { } atGoFast) return atGoFast;
            if (NextAtBigBang(ui) is { } atBigBang) return atBigBang;
            if (NextAtDarkCards(ui) is { } atDarkCards) return atDarkCards;
            if (NextAtXueLiuTable(ui) is { } atXueLiuTable) return atXueLiuTable;
            if (OpenOf(ui, LandlordSettlements) is { } settlement)
                return Shown(settlement, settlements == 0 ? "btn_jiesuan_continueGame" : "return");
            if (OpenOf(ui, LandlordTables.Select(table => table.Table).ToArray()) is { } table)
            {
                if (leaving) return Shown(table, "BtnReturn");
                if (called && Shown(table, "BtnBawangCall") is { } bawang) return bawang;
                Transform ops = table.Find("Operatings/MyPlayer/OpParent");
                if (Active(ops, "CallScoreOp")) return ops.Find("CallScoreOp/BtnScore_3").GetComponent<Button>();
                if (Active(ops, "CallDizhuOp") && !ui.GetWindowActive<UITableBigBang>()) return ops.Find("CallDizhuOp/BtnCallDizhu").GetComponent<Button>();
                foreach (string op in new[] { "PlayCardCanPassOp", "PlayCardCanNotPassOp", "PlayCardCanPassNotHintOp", "PlayCardCanNotPassNotHintOp", "CantAffordOp" })
                {
                    if (!Active(ops, op)) continue;
                    Transform buttons = ops.Find(op);
                    Button hint = Child(buttons, "BtnHint"), pass = Child(buttons, "BtnPass");
                    if (!hinted && hint != null) return hint;
                    var cards = HandCards(table);
                    if (pass == null && cards.Length > 0 && !cards.Any(card => card.IsSelected()))
                        // A lead that the hint leaves open: the player touches its lowest card.
                        cards.OrderBy(card => card.cardnum >= 52 ? card.cardnum - 39 : (card.cardnum % 13 + 11) % 13).First().SetSelected(true);
                    return cards.Any(card => card.IsSelected()) || pass == null ? Child(buttons, "BtnPlayCard") : pass;
                }
                hinted = false;
                return null;
            }
            if (ui.GetWindowActive<UISecondaryHallView>() && leaving && !ui.GetWindowActive<UILobbyView>())
                // The table's return leads back to the secondary hall: its back button (event 2) to the lobby.
                return ui.GetWindowView<UISecondaryHallView>().GetComponent<UIRuntimeComponents>()?.ButtonList.FirstOrDefault(button => button != null && button.eventID == 2);
            if (ui.GetWindowActive<UISecondaryHallView>() && !entered)
            {
                if (ModeTab(ui.GetWindowView<UISecondaryHallView>()) is { } tab) return tab;
                // The rooms of a tab just chosen come after its fade, after the rooms shown first.
                if (Time.time - tabPressedAt < 2) return null;
                // The mode's own room where the tab lists another's too, else the last.
                var items = ui.GetWindowView<UISecondaryHallView>().GetComponentsInChildren<SecondaryHallItem>();
                var item = items.FirstOrDefault(room => room.m_title_Text?.text == PlayMode) ?? items.LastOrDefault();
                return item?.GetComponent<UIRuntimeComponents>()?.ButtonList.FirstOrDefault(button => button != null && button.eventID == 1);
            }
            if (ui.GetWindowActive<UILobbyView>())
            {
                var lobby = ui.GetWindowView<UILobbyView>();
                if (leaving && !exited)
                    return lobby.GetComponentsInChildren<Button>().FirstOrDefault(button => button.name == "btn_exit" && button.transform.parent.name.StartsWith("ddz_exit_btn"));
                if (!entered)
                    return lobby.GetComponentsInChildren<LobbyEnterBtn>().FirstOrDefault(entry => entry.PlayMode == HallMode)?.GetComponent<Button>();
            }
            return null;
        }

        /// <summary>The lobby entry the mode is played from: its own, or that of the hall whose tab it is.</summary>
        static string HallMode => GameServer.CardGameServer.HallOf.TryGetValue(PlayMode, out string hall) || GameServer.CardGameServer.RoomVariants.TryGetValue(PlayMode, out hall) ? hall : PlayMode;

        /// <summary>The secondary hall's tab of the mode when another tab is highlighted, else null.</summary>
        static MButton ModeTab(UISecondaryHallView hall)
        {
            var layout = SecondaryHallMgr.Instance.RoomLayoutResult;
            int index = layout?.tabInfo?.FindIndex(tab => tab.playMode == PlayMode) ?? -1;
            if (index < 0 || index == layout.highlightTabIndex || index >= hall.m_TabList_RectTransform.childCount) return null;
            return hall.m_TabList_RectTransform.GetChild(index).GetComponent<MButton>();
        }

        partial void PressingAtPlayTable(Component button);
        partial void PressingAtBigBang(Component button);

        void Press(Component button)
        {
            Console.WriteLine($"[player] presses {button.name}");
            PressingAtPlayTable(button);
            PressingAtBigBang(button);
            // The chips the table shows at the player's seat, as a hand starts and at its settlement.
            if (button.name == "BtnScore_3" || button.name == "btn_jiesuan_continueGame" || button.name == "btn_hint")
            {
                Console.WriteLine($"[player] has {MyChips(FindObjectOfType<DDZUIMgr>())} chips");
            }
            switch (button.name)
            {
                case "btn_jiesuan_continueGame":
                    settlements++;
                    break;
                case "return":
                    // After the second hand the settlement closes, and the table's return button takes the player out.
                    leaving = true;
                    break;
                case "btn_exit":
                    exited = true;
                    break;
                case "BtnScore_3":
                    called = true;
                    break;
                case "BtnBawangCall":
                    // Once a hand, after the player's call.
                    called = false;
                    break;
                case "BtnHint":
                    hinted = true;
                    break;
                case "BtnPlayCard":
                case "BtnPass":
                    hinted = false;
                    break;
            }
            if (button is SecondaryHallItem || button is MButton && button.transform.parent != FindObjectOfType<DDZUIMgr>().GetWindowView<UISecondaryHallView>()?.m_TabList_RectTransform
                && button.GetComponentInParent<UITableGameGuidelView>() == null) entered = true;
            else if (button is MButton) tabPressedAt = Time.time;
            if (button is MButton mButton) mButton.OnPointerClick(new PointerEventData(EventSystem.current));
            else ((Button)button).onClick.Invoke();
        }

        /// <summary>The button of that name among parent's children (not made on demand), or null.</summary>
        static Button Child(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
                if (parent.GetChild(i).name == name) return parent.GetChild(i).GetComponent<Button>();
            return null;
        }

        static bool Active(Transform parent, string name) => parent.Find(name) is { } child && child.gameObject.activeInHierarchy;

        /// <summary>The named button under root when it shows, else null.</summary>
        static Button Shown(Transform root, string name) =>
            root.GetComponentsInChildren<Button>().FirstOrDefault(button => button.name == name && button.gameObject.activeInHierarchy);
    }
}
