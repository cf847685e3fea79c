/*
 * Static timing log: callers set startTime, and each AddTime call appends the milliseconds since
 * then to the shared timeSpentList. startTime is not reset, so repeated calls give running totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace DDZ
{
    public class TimeRecorder
    {
        public static List<double> timeSpentList = new List<double>();
        public static DateTime startTime;

        public static void AddTime(int i)
        {
            double timeSpent = (DateTime.Now - startTime).TotalMilliseconds;
            timeSpentList.Add(timeSpent);
        }
    }
}
