namespace Protocol_Common
{
    public static class DDZcomm
    {
        /// <summary>
        /// The room states that the GuanEgg table passes to its tip panel: 10 before the round,
        /// 99 while matching, 20 once the round has started, 199 after it has ended.
        /// </summary>
        public enum RoomStatus
        {
            people_ready = 10,
            diandizhu = 20,
            didringjiabing = 99,
            gameover = 199,
        }
    }
}
