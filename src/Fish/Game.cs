/*
 * Holds global names and state: the three YooAsset package names used by the asset and download
 * code, plus static play state (playing flag, table id and seat id) that any code can read or
 * change.
 */
namespace Fish
{
    public class Game
    {
        #region Property

        public static string FishPackageName => "FishPackage";

        public static string BasePackageName => "BasePackage";

        public static string MiniGamesPackageName => "MiniPackage";

        #endregion

        #region Field

        public static bool playing = false;
        
        /// <summary>
        /// 当前表格桌Id
        /// </summary>
        public static long tableId = 0;

        /// <summary>
        /// 当前客户端玩家位置Id
        /// </summary>
        public static int seatId = 0;
        
        #endregion
    }
}
