/*
 * Pairs each room id, stored as a string, with nested string lists of chips to show.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
public class RoomChipShowInfo
{
    public List<RoomChipShowItem> chipShowList { get; set; }
}

public class RoomChipShowItem
{
    public string roomId;
    public List<List<string>> showChip;
}
}
