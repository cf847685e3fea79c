/*
 * Holds a card group's type, bomb type and value, with TongHuaColor set to -1 until
 * SetTongHuaColor assigns it.
 */
namespace DDZ
{
    public class SuoPaiCardGroup {

        public int CardType;
        public int BombType;
        public int CardValue;
        public int TongHuaColor;

        public SuoPaiCardGroup(int cardType,int bombType,int cardValue)
        {
            CardType = cardType;
            BombType = bombType;
            CardValue = cardValue;
            TongHuaColor = -1;
        }

        public void SetTongHuaColor(int tongHuaColor) {

            TongHuaColor = tongHuaColor;
        }
    }
}
