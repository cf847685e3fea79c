/*
 * Holds five item-id string constants that all share the "fakeItem:stove" prefix.
 */
namespace DDZ
{
    public class LingDanType
    {
        public const string Fire    = "fakeItem:stoveFire";
        public const string Gold    = "fakeItem:stoveGold";
        public const string Thunder = "fakeItem:stoveThunder";
        public const string Water   = "fakeItem:stoveWater";
        public const string Wood    = "fakeItem:stoveWood";
    }
}
