/*
 * Holds a card group's type, bomb type and value, plus a TongHuaColor that stays -1 until
 * SetTongHuaColor sets it.
 */
using DDZ;

namespace DDZ
{
    public class SuperSuoPaiCardGroup
    {
        public int CardType;
        public int BombType;
        public int CardValue;
        public int TongHuaColor;
        public SuperSuoPaiCardGroup(int cardType, int bombType, int cardValue)
        {
            CardType = cardType;
            BombType = bombType;
            CardValue = cardValue;
            TongHuaColor = -1;
        }
        public void SetTongHuaColor(int tongHuaColor)
        {
            TongHuaColor = tongHuaColor;
        }
    }
}
