/*
 * Request payload naming a puzzle by its integer id.
 */
using Newtonsoft.Json;
namespace DDZ
{
    public class PuzzleExchangeActionVo:BaseSendActionVo
    {
        public int puzzleId;
    }
}
