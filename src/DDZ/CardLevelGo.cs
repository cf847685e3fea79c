/*
 * Go-mode level constants: rocket 6000 and bomb 1000.
 */
namespace DDZ
{
    public class CardLevelGo
    {
        public const int ROCKET = 6000;
        public const int BOMB = 1000;
    }
}
