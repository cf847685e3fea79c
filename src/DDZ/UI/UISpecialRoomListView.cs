/*
 * Plain data holders: SpecialRoomData carries a room's number, name, Id and image URL list, and
 * RoomChipShowCfgItem pairs a Min–Max long range with a Level string.
 */
using System.Collections.Generic;
using DG.Tweening;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace DDZ.UI{
public class SpecialRoomData
{
    public int number;
    public string name;
    public int Id;
    public List<string> imgUrlList { get; set; }
}

public class RoomChipShowCfgItem
{
    public long Min;
    public long Max;
    public string Level;
}
}
