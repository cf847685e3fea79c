/*
 * Request parameters carrying the room id and mix id for a game-win video request.
 */
using DDZ;
using UnityEngine;

namespace DDZ
{
    public class GameWinVideoVo: BaseSendActionVo
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
    }
}
