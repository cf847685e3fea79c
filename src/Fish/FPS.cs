/*
 * Measures frame rate over roughly the last second (fps1) and the last 30 seconds (fps2) from
 * unscaled frame times. Both results are static fields for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FPS:MonoBehaviour
    {
        private List<float> frames1 = new List<float>();
        private List<float> frames2 = new List<float>();

        public static float fps1 = 0, fps2 = 0;



        //最近1秒的帧数
        private const float t1 = 1f;
        //最近30秒的帧数
        private const float t2 = 30f;

        private float times1 = 0;
        private float times2 = 0;


        private void Update()
        {
            // Unscaled time keeps slow motion or a paused timeScale from distorting the rate.
            float dt = Time.unscaledDeltaTime;

            if (times1 >= t1)
            {
                times1 -= frames1[0];
                frames1.RemoveAt(0);
            }

            frames1.Add(dt);
            times1 += dt;

            while (times2 >= t2)
            {
                times2 -= frames2[0];
                frames2.RemoveAt(0);
            }

            frames2.Add(dt);
            times2 += dt;

            // The rate is frames divided by their total time; for example, 60 samples summing to
            // 1.0 s give 60.
            fps1 = frames1.Count / times1;
            fps2 = frames2.Count / times2;
        }
    }
}
