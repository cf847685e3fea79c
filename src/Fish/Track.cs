/*
 * Loads fish wave schedules. Config "0" lists track names one per line, each named config is read,
 * and every line after its first becomes a Wave holding fish id, enter time, exit time and path
 * id. The lists are cached by track name for GetWaves, and since Init clears the cache first,
 * Reload rebuilds it.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    public class Track
    {
        public class Wave
        {
            public int fishResId;
            public float enterTime;
            public float exitTime;
            public int pathId;
        }        

        static Dictionary<string, List<Wave>> waves = new Dictionary<string, List<Wave>>();

        public static void Init()
        {
            waves.Clear();
            string[] datas0 = Asset.LoadText("0", "Config").Replace("\r","").Split('\n');
            foreach (var track in datas0)
            {
                string[] datas = Asset.LoadText(track, "Config").Replace("\r", "").Split('\n');                
                List<Wave> wavelist = new List<Wave>();
                // Starting at 1 skips the first line of each track file.
                for (int i = 1; i < datas.Length; ++i)
                {
                    string line = datas[i];
                    if (!string.IsNullOrWhiteSpace(line))
                    {                        
                        string[] strs = line.Split('|');
                        Wave wave = new Wave();
                        wave.fishResId = int.Parse(strs[0]);
                        wave.enterTime = float.Parse(strs[1], CultureInfo.InvariantCulture);
                        wave.exitTime = float.Parse(strs[2], CultureInfo.InvariantCulture); ;
                        wave.pathId = int.Parse(strs[3]);                                                
                        wavelist.Add(wave);
                    }
                }
                // A track name listed twice keeps the later file's list.
                waves[track] = wavelist;
            }
        }

        public static void Reload()
        {
            Init();            
        }

        public static List<Wave> GetWaves(string trackName)
        {
            // Returns the cached list itself, so changes a caller makes show in later calls.
            // Unknown names give null.
            if (waves.ContainsKey(trackName))
            {
                return waves[trackName];
            }
            return null;
        }
    }
}
