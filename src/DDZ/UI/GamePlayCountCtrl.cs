/*
 * Pairs a configured game count with the current count, both plain integers.
 */
namespace DDZ.UI
{
public class GamePlayCountCtrl
{
    public int gamePlayCountConf { get; set; }
    public int gamePlayCountCurrent { get; set; }
}
}
