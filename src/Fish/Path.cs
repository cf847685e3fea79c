/*
 * Builds fish swim paths from a line-based config in which each line gives an id, a name, key
 * points, Bezier control points, and per-segment speeds with optional actions. Init parses each
 * line, Calc samples every segment as a cubic Bezier and turns distances into cumulative times and
 * heading angles, and the finished Path is stored by id for Get and CheckTime. Stored points are
 * relative to the view centre. The config file is picked by orientation when Init runs, so loaded
 * paths stay as they are until Init or Reload runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

namespace Fish
{
    public class Path
    {
        public int pathId;
        /// <summary>
        /// Filled by Init. A later line with the same id replaces the earlier path.
        /// </summary>
        static Dictionary<int, Path> paths = new Dictionary<int, Path>();

        /// <summary>
        /// path, times and angles have one entry per sampled point and share indexes. times[k] is
        /// the seconds from the start to path[k], and angles[k] is the heading leaving that point.
        /// </summary>
        public List<Vector3> path = new List<Vector3>();
        public List<float> times = new List<float>();
        public List<float> angles = new List<float>();
        /// <summary>
        /// Each action carries the path time at which it applies. DoAction changes the fish
        /// transform.
        /// </summary>
        public List<Action> actions = new List<Action>();

        public class Action
        {
            public float time;
            public virtual void DoAction(Transform trans)
            {
                
            }
        }

        public class ActionRotate : Action
        {
            public float angle;
            public override void DoAction(Transform trans)
            {                
                // Sets an absolute z rotation rather than adding to the current one.
                trans.localEulerAngles = new Vector3(0, 0, angle);
            }
        }

        public class ActionSpecialAni : Action
        {
            public int AniNum;
            public override void DoAction(Transform trans)
            {
                // Sets the "state" integer on the first Animator found on the transform or its
                // children. If none exists, this fails with a null reference.
                trans.GetComponentInChildren<Animator>().SetInteger("state",AniNum);
            }
        }

        public static void Init()
        {
            Debug.Log(string.Format("FISH_PORTRAIT    Path     Init       View.IsPortrait:{0}", View.IsPortrait));
            paths.Clear();                                    
            // CR is removed before splitting on LF, so both line-ending styles work. Fields are
            // separated by '|' in the order id|name|points|controls|speeds.
            string[] datas = Asset.LoadText(View.IsPortrait ?  "path_portrait":"path" , "Config").Replace("\r","").Split('\n');
            foreach (var line in datas)
            {
                if (!string.IsNullOrWhiteSpace(line))
                {
                    string[] strs = line.Split('|');
                    List<Vector3> points = Str2Vec3Array(strs[2]);
                    List<Vector4> ctrlPoints = Str2Vec4Array(strs[3]);
                    // Calc centres paths whose name field contains "_portrait" on the portrait
                    // width.
                    bool isPortraitPath = strs[1].Contains("_portrait");
                    List<float> speeds = new List<float>();
                    List<string> actions = new List<string>();
                    SpeedAndAction(strs[4], speeds, actions);

                    Path path = new Path();
                    // Bad text makes this parse, or the float parses before it, throw, which ends
                    // the load with the earlier paths already stored.
                    path.pathId = int.Parse(strs[0]);
                    path.Calc(points, ctrlPoints, speeds, actions,isPortraitPath);
                    paths[path.pathId] = path;
                }
            }
        }

        public static void Reload()
        {
            Init();            
        }

        /// <summary>
        /// Finds the first sample index i of at least 1 whose time is past curTime and returns true
        /// if one exists, which is the same as curTime being below the final time. With times 0, 1
        /// and 2.5, curTime 2 stops at i = 2 and gives true, while curTime 3 runs to i = 3 and
        /// gives false. A single-point path and an unknown id both give false.
        /// </summary>
        public static bool CheckTime(int pathId,double enterTime,double frozenTime)
        {
            Path path = Get(pathId);
            if(path == null)
            {
                return false;                
            }
            float lastTime = (float)Utils.GetServerTimeElapse(frozenTime);
            float curTime = (float)(enterTime - lastTime);
            int i = 1;
            while (i < path.times.Count && path.times[i] <= curTime)
            {
                ++i;
            }
            return i < path.times.Count;
        }

        public static Path Get(int pathId)
        {
            if (paths.ContainsKey(pathId))
            {
                return paths[pathId];
            }
            return null;
        }

        /// <summary>
        /// For segment i, the outgoing control comes from the z,w of ctrls[i] and the incoming
        /// control from the x,y of ctrls[i+1]. So ctrls needs one entry per point, and speeds and
        /// actionStrings need one per segment. Each step's travel time is its distance divided by
        /// the segment speed, and the times add up along the path.
        /// </summary>
        private void Calc(List<Vector3> points, List<Vector4> ctrls, List<float> speeds, List<string> actionStrings,bool isPortraitPath)
        {
            List<Vector3> viewpaths = new List<Vector3>();
            viewpaths.Clear();
            times.Clear();
            viewpaths.Add(points[0]);
            times.Add(0f);
            float totalTime = 0;
            List<Vector3> points2 = new List<Vector3>();
            for (int i = 0; i < points.Count - 1; ++i)
            {
                Vector2 ctrl1 = new Vector2(ctrls[i].z, ctrls[i].w);
                Vector2 ctrl2 = new Vector2(ctrls[i + 1].x, ctrls[i + 1].y);
                points2.Clear();
				Utils.GetCubicBezierVertices(points[i], ctrl1, ctrl2, points[i + 1], 10, points2);
                // Sample 0 is skipped so that viewpaths gains exactly one entry per step, matching
                // the one time added per step below.
                viewpaths.AddRange(points2.GetRange(1, points2.Count - 1));
                // Actions are stamped with the time at the start of the segment, which is when the
                // fish reaches points[i].
                ParseActions(actionStrings[i], totalTime);
                float speed = speeds[i];
                for (int j = 0; j < points2.Count - 1;j++ )
                {
                    // Samples are converted with Position.View2Design before measuring, so speed
                    // is counted in that space rather than in view units.
                    Vector2 p1 = Position.View2Design(points2[j]);
                    Vector2 p2 = Position.View2Design(points2[j + 1]);
                    float elapse = Vector2.Distance(p1, p2) / speed;
                    totalTime += elapse;
                    times.Add(totalTime);

                    // The heading is the negated signed angle to Vector2.left. Moving left gives
                    // 0, and moving up (0,1) gives SignedAngle 90, stored as -90.
                    float angle = Vector2.SignedAngle(p2-p1, Vector2.left);
                    angles.Add(-angle);
                }
            }
            // The last point repeats the final heading so that angles has as many entries as
            // times.
            angles.Add(angles[angles.Count - 1]);

            for (int i = 0,n = viewpaths.Count; i < n; ++i)
            {
                Vector3 vec = viewpaths[i];
                float x = vec.x - Position.halfViewWidth;
                float y = vec.y - Position.halfViewHeight;
                // In portrait, paths not marked portrait are centred as if the view were 1136/640
                // times its width. With viewWidth 640 the offset is 568 rather than 320.
                if (View.IsPortrait)// 竖屏
                {
                    if (isPortraitPath)
                    {
                        x = vec.x - Position.viewWidth / 2;
                    }
                    else
                    {
                        x = vec.x - (Position.viewWidth / 640f) *1136/2;
                    }
                    y = vec.y - Position.halfViewHeight;
                }
                else
                {
                    x = vec.x - Position.halfViewWidth;
                    y = vec.y - Position.halfViewHeight;
                }
                path.Add(new Vector3(x, y, vec.z));
            }
        }

        /// <summary>
        /// Only "rotate_&lt;angle&gt;" and "Animation_&lt;n&gt;" are recognised. An empty string or
        /// any other prefix adds nothing, and text after a second '_' is ignored.
        /// </summary>
        private void ParseActions(string actionString, float totalTime)
        {
            if (actionString.Length == 0)
                return;

            string[] ss = actionString.Split('_');
            switch (ss[0])
            {
                case "rotate":
                    {
                        ActionRotate action = new ActionRotate();
                        action.time = totalTime;
                        action.angle = float.Parse(ss[1], CultureInfo.InvariantCulture);
                        actions.Add(action);
                        break;
                    }
                case "Animation":
                    {
                        ActionSpecialAni action = new ActionSpecialAni();
                        action.time = totalTime;
                        action.AniNum = int.Parse(ss[1]);
                        actions.Add(action);
                        break;
                    }
            }
        }

        /// <summary>
        /// Each ';' slice becomes one speed and one action string, which keeps the two lists
        /// index-aligned. "2.5,rotate_90" gives 2.5 and "rotate_90", and "3" gives 3 with an empty
        /// action. Empty slices, such as the one after a trailing ';', are skipped.
        /// </summary>
        private static void SpeedAndAction(string str, List<float> speeds, List<string> actions)
        {
            foreach (var slice in str.Split(';'))
            {
                if (slice.Length > 0)
                {
                    string[] cols = slice.Split(',');
                    if (cols.Length > 1)
                    {
                        speeds.Add(float.Parse(cols[0], CultureInfo.InvariantCulture));
                        actions.Add(cols[1]);
                    }
                    else
                    {
                        speeds.Add(float.Parse(slice, CultureInfo.InvariantCulture));
                        actions.Add("");
                    }
                }
            }
        }

        /// <summary>
        /// Empty slices are skipped, so a trailing ';' adds no point.
        /// </summary>
        private static List<Vector3> Str2Vec3Array(string str)
        {            
            List<Vector3> result = new List<Vector3>();
            foreach (var slice in str.Split(';'))
            {
                if (slice.Length > 0)
                {
                    result.Add(Str2Vec3(slice));
                }
            }
            return result;
        }

        private static List<Vector4> Str2Vec4Array(string str)
        {
            List<Vector4> result = new List<Vector4>();
            foreach (var slice in str.Split(';'))
            {
                if (slice.Length > 0)
                {
                    result.Add(Str2Vec4(slice));
                }
            }
            return result;
        }

        /// <summary>
        /// x and y go through Position.Design2View, while z is kept unchanged.
        /// </summary>
        private static Vector3 Str2Vec3(string str)
        {            
            string[] ss = str.Split(',');
            float x = float.Parse(ss[0], CultureInfo.InvariantCulture);
            float y = float.Parse(ss[1], CultureInfo.InvariantCulture);
            float z = float.Parse(ss[2], CultureInfo.InvariantCulture);
            Vector2 vec = Position.Design2View(new Vector2(x, y));
            return new Vector3(vec.x, vec.y, z);
        }

        /// <summary>
        /// Four fields give x, y, x1, y1. Any other count takes x1 and y1 from fields 3 and 4 and
        /// ignores field 2, so fewer than four fields make the index throw.
        /// </summary>
        private static Vector4 Str2Vec4(string str)
        {            
            string[] ss = str.Split(',');
            float x = float.Parse(ss[0], CultureInfo.InvariantCulture);
            float y = float.Parse(ss[1], CultureInfo.InvariantCulture);
            float x1, y1;
            if (ss.Length == 4)
            {
                x1 = float.Parse(ss[2], CultureInfo.InvariantCulture);
                y1 = float.Parse(ss[3], CultureInfo.InvariantCulture);
            }
            else
            {
                x1 = float.Parse(ss[3], CultureInfo.InvariantCulture);
                y1 = float.Parse(ss[4], CultureInfo.InvariantCulture);
            }
            Vector2 vec = Position.Design2View(new Vector2(x, y));
            Vector2 vec1 = Position.Design2View(new Vector2(x1, y1));
            return new Vector4(vec.x, vec.y, vec1.x, vec1.y);
        }

        /// <summary>
        /// Stretches design y by 1136/640 and leaves x alone, so the design point (100, 320)
        /// becomes (100, 568).
        /// </summary>
        public static List<Vector3> DrawH(List<Vector3> points)
        {
            List<Vector3> ret = new List<Vector3>();
            foreach (var point in points)
            {
                Vector2 p = Position.View2Design(point);
                float x = p.x;
                float y = p.y * Const.DESIGN_WIDTH / Const.DESIGN_HEIGHT;
                Vector2 vec = Position.Design2View(new Vector2(x, y));
                ret.Add(new Vector3(vec.x, vec.y, point.z));
            }            
            return ret;
        }

        /// <summary>
        /// Applies the same stretch to both control points of each entry.
        /// </summary>
        public static List<Vector4> DrawH(List<Vector4> points)
		{
            List<Vector4> ret = new List<Vector4>();
            foreach (var p in points)
            {
                Vector2 p1 = Position.View2Design(new Vector2(p.x, p.y));
                Vector2 p2 = Position.View2Design(new Vector2(p.z, p.w));
                float x1 = p1.x;
                float y1 = p1.y * Const.DESIGN_WIDTH / Const.DESIGN_HEIGHT;
                float x2 = p2.x;
                float y2 = p2.y * Const.DESIGN_WIDTH / Const.DESIGN_HEIGHT;
                Vector2 v1 = Position.Design2View(new Vector2(x1, y1));
                Vector2 v2 = Position.Design2View(new Vector2(x2, y2));
                Vector4 v = new Vector4(v1.x,v1.y,v2.x,v2.y);
                ret.Add(v);
            }
            return ret;
		}

        // 转化到 豪华版涨潮模式
        public static List<Vector3> DrawWH(List<Vector3> points)
        {
            // Scales design x by 1440/1136 and y by 1136/640, so (568, 320) becomes (720, 568).
            List<Vector3> ret = new List<Vector3>();
            foreach (var point in points)
            {
                Vector2 p = Position.View2Design(new Vector2(point.x, point.y));
                float x = p.x / Const.DESIGN_WIDTH * 1440;
                float y = p.y / Const.DESIGN_HEIGHT * Const.DESIGN_WIDTH;
                Vector2 vec = Position.Design2View(new Vector2(x, y));
                ret.Add(new Vector3(vec.x, vec.y, point.z));
            }            
            return ret;
        }

        // 转化到 豪华版涨潮模式
        public static List<Vector4> DrawWH(List<Vector4> points)
        {
            // Applies the same scaling to both control points of each entry.
            List<Vector4> ret = new List<Vector4>();
            foreach (var p in points)
            {
                Vector2 p1 = Position.View2Design(new Vector2(p.x, p.y));
                Vector2 p2 = Position.View2Design(new Vector2(p.z, p.w));
                float x1 = p1.x / Const.DESIGN_WIDTH * 1440;
                float y1 = p1.y / Const.DESIGN_HEIGHT * Const.DESIGN_WIDTH;
                float x2 = p2.x / Const.DESIGN_WIDTH * 1440;
                float y2 = p2.y / Const.DESIGN_HEIGHT * Const.DESIGN_WIDTH;
                Vector2 v1 = Position.Design2View(new Vector2(x1, y1));
                Vector2 v2 = Position.Design2View(new Vector2(x2, y2));
                Vector4 v = new Vector4(v1.x, v1.y, v2.x, v2.y);
                ret.Add(v);
            }
            return ret;
        }
    }
}
