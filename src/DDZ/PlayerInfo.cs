/*
 * Plain data record for one player: id, name, role, gold, head icon, title grade, medals and sex.
 */
namespace DDZ
{

    public class PlayerInfo
    {
        public int uid;
        public string name;
        public int role;
        public long gold;
        public string headIcon;
        public int titleGrade;
        public int medals;
        public int sex;
        public PlayerInfo()
        {
        }
    }
}
