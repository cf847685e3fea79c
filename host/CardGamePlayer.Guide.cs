// The card-games player as a new player (see CardGamePlayer.cs): a mode's tutorial that the game server offers it at
// the room (UIGuideStartPopupView) is skipped, its skip confirmed (UIGuideSkipPopupView), and the reward window that
// the skip brings is closed, which enters the mode's room; a mode's intro in the secondary hall is closed.
using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public partial class CardGamePlayer
    {
        bool skipped;

        /// <summary>The button to press on the new player's guide windows, or null when none is open.</summary>
        Component NextAtGuide(DDZUIMgr ui)
        {
            if (ui.GetWindowActive<UIGuideSkipPopupView>() || ui.GetWindowActive<UIGuideStartPopupView>())
            {
                skipped = true;
                Component popup = ui.GetWindowActive<UIGuideSkipPopupView>() ? ui.GetWindowView<UIGuideSkipPopupView>() : ui.GetWindowView<UIGuideStartPopupView>();
                return popup.GetComponentsInChildren<Button>().FirstOrDefault(button => button.name == "btnSkip");
            }
            if (skipped && ui.GetWindowActive<UIRewardPopupsView>())
                return ui.GetWindowView<UIRewardPopupsView>().GetComponentsInChildren<Button>().FirstOrDefault(button => button.name == "btn_ok");
            // The intro's close button (event 3); the racing hall's intro is paged to its end (CardGamePlayer.GoFast.cs).
            if (ui.GetWindowActive<UITableGameGuidelView>() && ui.GetWindowActive<UISecondaryHallView>() && !ui.GetWindowActive<UIGoFastMain>())
                return ui.GetWindowView<UITableGameGuidelView>().GetComponent<UIRuntimeComponents>()?.ButtonList.FirstOrDefault(button => button != null && button.eventID == 3);
            return null;
        }
    }
}
