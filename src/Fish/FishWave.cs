/*
 * One wave entry naming the fish resource, fish id and path, the entry and frozen times in
 * milliseconds, the last-wave flag and a Spine track name.
 */
namespace Fish
{
    //单波鱼的信息
    public class FishWave
    {
        //鱼资源ID
        public int fishResId;

        //鱼ID
        public int fishId;

        //路径ID
        public int pathId;

        //入场时间（单位：毫秒）
        public double enterTime;

        //冰冻时间（单位：毫秒）
        public double frozenTime;

        //是否是最后一波
        public bool isLastWave;

        //皮肤名称(鱼的皮肤有时是用spine解析的，这样来控制指定皮肤名称)
        public string trackName;

        /// <summary>
        /// Stores each argument unchanged; nothing is validated, so a null trackName stays null.
        /// </summary>
        public FishWave(int fishResId, int fishId, int pathId, double enterTime, double frozenTime, bool isLastWave, string trackName)
        {
            this.fishResId = fishResId;
            this.fishId = fishId;
            this.pathId = pathId;
            this.enterTime = enterTime;
            this.frozenTime = frozenTime;
            this.isLastWave = isLastWave;
            this.trackName = trackName;
        }
    }
}
