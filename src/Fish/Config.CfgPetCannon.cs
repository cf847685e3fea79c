/*
 * Loads the ct_shenwei_cannon table into DataPetCannon objects keyed by cannon_id and returns them
 * by id. LoadData clears _dataPetCannon, then parses each raw row: ints with Int32.Parse, vectors
 * with StringToVector3, floats with the invariant culture and the skill2Consume list with
 * ParseConsumes. Only the idleShowRandomTime parse catches FormatException. Any other malformed
 * cell throws out of LoadData, and only the rows added before it are kept. GetList reads the
 * dictionary directly, so LoadData has to run first.
 */
using QFramework;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Fish
{
    public partial class Config
    {
        #region 数据库配置表CfgPetCannon
        public class CfgPetCannon
        {
            public static void LoadData()
            {
                if (_dataPetCannon == null)
                    _dataPetCannon = new Dictionary<int, DataPetCannon>();

                var dict = LoadRawTable("ct_shenwei_cannon", "Config");
                // Clearing before the loop means a repeated LoadData replaces the data instead of
                // hitting duplicate keys in the Add below.
                _dataPetCannon.Clear();
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    DataPetCannon conFig = new DataPetCannon();
                    conFig.cannon_id = Int32.Parse(row["cannon_id"]);
                    conFig.attack_frame = row["attack_frame"];
                    conFig.buffer_frame = row["buffer_frame"];
                    conFig.bullet_frame = row["bullet_frame"];
                    conFig.audioType = Int32.Parse(row["audioType"]);
                    conFig.isRotateNet = Int32.Parse(row["isRotateNet"]);
                    conFig.normalFireMode = Int32.Parse(row["normalFireMode"]);
                    // Kept as text here and split into idleShowTimeLow and idleShowTimeHigh
                    // further down.
                    var idleShowRandomTime = row["idleShowRandomTime"];
                    conFig.skill2cd = Int32.Parse(row["skill2cd"]);
                    conFig.skill2MaxEnergy = Int32.Parse(row["skill2energyMax"]);

                    // Columns IdleEulerSeat1 to IdleEulerSeat4 go to IdleEulers[0] to
                    // IdleEulers[3]. The bound 4 matches the array created in DataPetCannon.
                    for (int i = 0; i < 4; i++)
                    {
                        conFig.IdleEulers[i] = StringToVector3(row[$"IdleEulerSeat{i + 1}"]);
                    }
                    conFig.AttackEuler = StringToVector3(row["AttackEuler"]);
                    conFig.IdlePos = StringToVector3(row["IdlePos"]);
                    conFig.AttackScale = float.Parse(row["AttackScale"], CultureInfo.InvariantCulture);
                    conFig.SymmetryType = int.Parse(row["SymmetryType"]);
                    // The range is written as low-high, so "3-8.5" gives low 3 and high 8.5. Any
                    // other part count leaves both fields at 0 with no log. For example, "5" has
                    // one part, and "-1-2" splits into three: "", "1" and "2".
                    string[] parts = idleShowRandomTime.Split('-');
                    if (parts.Length == 2)
                    {
                        // Both bounds are parsed before either is assigned. A bad value in either
                        // half therefore leaves both at 0 and only logs.
                        try
                        {
                            float low = float.Parse(parts[0], CultureInfo.InvariantCulture);
                            float high = float.Parse(parts[1], CultureInfo.InvariantCulture);
                            conFig.idleShowTimeLow = low;
                            conFig.idleShowTimeHigh = high;
                        }
                        catch (FormatException)
                        {
                            Debug.LogError("内容不是数字");
                        }
                    }
                    string consumes = row["skill2Consume"];
                    conFig.dataPetConsumes = ParseConsumes(consumes);
                    // Dictionary.Add throws ArgumentException if two rows share a cannon_id.
                    _dataPetCannon.Add(conFig.cannon_id, conFig);
                }
            }

            /// <summary>
            /// Turns "x,y,z" into a Vector3; each part is trimmed, so " 0, 90 ,0" gives (0, 90, 0).
            /// Blank input, or a part count other than three, logs an error and returns
            /// Vector3.zero. A non-numeric part still throws FormatException from float.Parse.
            /// </summary>
            public static Vector3 StringToVector3(string str)
            {
                if (string.IsNullOrWhiteSpace(str))
                {
                    Debug.LogError("StringToVector3  Input string is null or empty.");
                    return Vector3.zero;
                }

                string[] parts = str.Split(',');

                if (parts.Length != 3)
                {
                    Debug.LogError("Input string does not contain exactly 3 parts.");
                    return Vector3.zero;
                }

                float x = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture); // 使用Trim()来去除可能的空格
                float y = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                float z = float.Parse(parts[2].Trim(), CultureInfo.InvariantCulture);

                return new Vector3(x, y, z);
            }

            /// <summary>
            /// Reads comma-separated itemId:getEnergy pairs; "1001:50,1002:80" becomes the two
            /// entries (1001, 50) and (1002, 80). An empty string splits into one empty part, so
            /// int.Parse throws. A pair without ':' throws IndexOutOfRangeException on parts[1].
            /// </summary>
            public static List<DataPetConsume> ParseConsumes(string consumes)
            {
                List<DataPetConsume> petConsumes = new List<DataPetConsume>();
                string[] consumeParts = consumes.Split(',');
                foreach (string consume in consumeParts)
                {
                    DataPetConsume cfgPetConsume = new DataPetConsume();
                    string[] parts = consume.Split(':');
                    cfgPetConsume.itemId = int.Parse(parts[0]);
                    cfgPetConsume.getEnergy = int.Parse(parts[1]);
                    petConsumes.Add(cfgPetConsume);
                }
                return petConsumes;
            }


            /// <summary>
            /// Plain dictionary indexer: an unknown cannon_id throws KeyNotFoundException instead
            /// of returning null.
            /// </summary>
            public static DataPetCannon GetList(int cannon_id)
            {
                return _dataPetCannon[cannon_id];
            }

            public static Dictionary<int, DataPetCannon> _dataPetCannon = new Dictionary<int, DataPetCannon>();

            public class DataPetConsume
            {
                public int itemId;
                public int getEnergy;
                /// <summary>
                /// ParseConsumes never sets this, so every parsed entry keeps 1.
                /// </summary>
                public int consumeNum = 1;
            }

            public class DataPetCannon
            {
                public int cannon_id;
                public string attack_frame;
                public string buffer_frame;
                public string bullet_frame;
                public int audioType;
                public int isRotateNet;
                public int normalFireMode;
                public float idleShowTimeLow;
                public float idleShowTimeHigh;
                public int skill2cd;
                public int skill2MaxEnergy;
                /// <summary>
                /// Allocated per instance so LoadData can fill the four seats by index.
                /// </summary>
                public Vector3[] IdleEulers = new Vector3[4];
                public Vector3 AttackEuler;
                public Vector3 IdlePos;
                public float AttackScale;
                public int SymmetryType;
                public List<DataPetConsume> dataPetConsumes = new List<DataPetConsume>();
            }
            #endregion
        }
    }
}
