namespace DDZ.UI
{
    /// <summary>
    /// Bag and decoration tabs that the in-game decoration view leaves out, by the server's tab ids.
    /// Title is the designation tab; the others take numbers after the last tab DecorationType numbers.
    /// </summary>
    public enum BagOrDecorationTabType
    {
        Title = DecorationType.Designation,
        friendShip = DecorationType.LegendWish + 1,
        challenge,
        disconnectVideo,
        disconnectAvatar,
        disconnectHeadFrame,
    }
}
