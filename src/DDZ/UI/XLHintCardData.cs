/*
 * Plain data holders for hint display: a per-tile entry with multiple and remaining count, a
 * card-type entry that adds a tile list, and a bomb entry with a type string, tile and number
 * list. The constructors only copy their arguments into the properties.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class XLHintCardData
    {
        public long multiple;
        public int remaining;
        public int tile;
    }

    public class XLHintCardTypeData
    {
        public long multiple { get; set; }
        public int remaining { get; set; }
        public int realTile { get; set; }
        public List<int> tiles { get; set; }

        /// <summary>
        /// The tiles list is stored by reference, not copied, so later changes the caller makes to
        /// that list show through this object.
        /// </summary>
        public XLHintCardTypeData(int realTile, long multiple, int remaining, List<int> tiles)
        {
            this.realTile = realTile;
            this.multiple = multiple;
            this.remaining = remaining;
            this.tiles = tiles;
        }
    }

    public class ZhaInfo
    {
        public string zhaType { get; set; }
        public int bombTile { get; set; }
        public List<int> bombNums { get; set; }
        public ZhaInfo(string zhaType, int bombTile, List<int> bombNums)
        {
            this.zhaType = zhaType;
            this.bombTile = bombTile;
            this.bombNums = bombNums;
        }
    }
}
