// The card-games player at the BigBang table (see CardGamePlayer.cs): before the play, the identity round's reveal
// button when it shows, in the exchange round the hint button (the table picks four cards) and the confirm button,
// in the discard round the button that takes the cards the table marks of those passed to it; then the play and the
// settlement as at the other landlord tables.
using System.Reflection;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public partial class CardGamePlayer
    {
        bool swapHinted;

        /// <summary>The BigBang table's button before the play, or null.</summary>
        Component NextAtBigBang(DDZUIMgr ui)
        {
            if (!ui.GetWindowActive<UITableBigBang>() || leaving) return null;
            Transform table = ui.GetWindowView<UITableBigBang>().transform;
            if (Shown(table, "BtnBright") is { } reveal) return reveal;
            var swap = (Component)typeof(UITableBigBang).GetField("swapCardsComment", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table.GetComponent<UITableBigBang>());
            if (swap == null || !swap.gameObject.activeInHierarchy) return null;
            if (Shown(swap.transform, "btn_confirm") is { } confirm) return confirm;
            if (!swapHinted && Shown(swap.transform, "btn_hint") is { } hint) return hint;
            return Shown(swap.transform, "btn_getCards");
        }

        partial void PressingAtBigBang(Component button)
        {
            if (button.name == "btn_hint") swapHinted = true;
            if (button.name == "btn_confirm") swapHinted = false;
        }
    }
}
