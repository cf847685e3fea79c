/*
 * Fixed default display values for a table seat: an avatar url, coin, grade, bgNum and nameNum.
 */
namespace DDZ
{
    public class XLTableSeat
    {
        public string purl = "http://avatar.cardgame.example/avatar/head_eagle.png";
        public int coin = 10;
        public int grade = 10;
        public int bgNum = 1;
        public int nameNum = 2;

    }
}
