/*
 * Loads the ct_skin table into SkinTable rows and appends them to _skinTables. LoadData converts
 * most columns with StringConvert.StringToValue, builds vectors with ParseStrToVec3 and builds the
 * portrait adjustment list with ParasePortraitModelAdjust. Several columns are checked with
 * ContainsKey and get a default or stay unset when absent. The other columns are read directly, so
 * every row must provide them.
 */
using QFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;
using UniFramework.Event;

namespace Fish
{
    public partial class Config
    {
        #region 数据库配置表CfgSkin
        public partial class CfgSkin
        {
            //----------------------------------------------------------------------------------------------
            public static void LoadData()
            {
                //清空数据
                if (_skinTables == null)
                    _skinTables = new List<SkinTable>(1000);

                var dict = LoadRawTable("ct_skin", "Config");
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    SkinTable table = new SkinTable();
                    table.SkinID = StringConvert.StringToValue<int>(row["SkinID"]);
                    table.Name = row["Name"];
                    // The theme column fills both Theme and skinThemeIcon.
                    table.Theme = row["theme"];
                    table.previewAtlas = row["previewAtlas"];
                    table.ShowTime = StringConvert.StringToValue<float>(row["showTime"]);
                    table.isNew = StringConvert.StringToValue<int>(row["isNew"]) == 1;
                    table.skinThemeIcon = row["theme"];
                    // rotation counts any non-zero value as true, while isNew above requires
                    // exactly 1. A cell of 2 therefore gives canRotation true but isNew false.
                    table.canRotation = StringConvert.StringToValue<int>(row["rotation"]) != 0;
                    table.SkinType = StringConvert.StringToValue<int>(row["type"]);
                    table.bgm = row["bgm"];
                    table.SdsType = row["skin_type"];
                    table.SourceInfos = ParaseSource(row["source"]);
                    table.CannonID1 = StringConvert.StringToValue<int>(row["cannon_id1"]);
                    table.CannonID2 = StringConvert.StringToValue<int>(row["cannon_id2"]);
                    table.SpecialProperty = row["special_property"];
                    table.GiftIconName = row["gift_jump"];
                    table.MaxScale = StringConvert.StringToValue<float>(row["max_scale"]);
                    table.DefaultScale = StringConvert.StringToValue<float>(row["default_size"]);
                    table.MaxPostion = ParseStrToVec3(row["max_position"]);
                    table.MaxRotationRoot = ParseStrToVec3(row["root_rotation"]);
                    table.MaxRotationRole = ParseStrToVec3(row["role_rotation"]);
                    // model follows the same non-zero rule: 0 makes IsDoubleSkin false, and any
                    // other number makes it true.
                    table.IsDoubleSkin = StringConvert.StringToValue<int>(row["model"]) != 0;
                    table.DressFragmentsNumber = StringConvert.StringToValue<int>(row["dress_fragments_number"]);
                    // Optional column: when the row has no crossfade, CrossFade defaults to 1.
                    if (row.ContainsKey("crossfade"))
                    {
                        table.CrossFade = StringConvert.StringToValue<int>(row["crossfade"]);
                    }
                    else
                    {
                        table.CrossFade = 1;
                    }
                    
                    // When skip_enter_anim is missing, SkipEnterAnim defaults to 0.
                    if (row.ContainsKey("skip_enter_anim"))
                    {
                        table.SkipEnterAnim = StringConvert.StringToValue<int>(row["skip_enter_anim"]);
                    }
                    else
                    {
                        table.SkipEnterAnim = 0;
                    }

                    // Without showUITime, ShowUITime copies ShowTime. This step must stay after
                    // ShowTime is set above.
                    if (row.ContainsKey("showUITime"))
                    {
                        table.ShowUITime = StringConvert.StringToValue<float>(row["showUITime"]);
                    }
                    else
                    {
                        table.ShowUITime = table.ShowTime;
                    }
                    
                    // When absent, PersonalOffsetX and PersonalRotateY are not assigned and keep
                    // whatever value SkinTable starts with.
                    if (row.ContainsKey("personal_offset_x"))
                    {
                        table.PersonalOffsetX = StringConvert.StringToValue<float>(row["personal_offset_x"]);
                    }

                    if (row.ContainsKey("personal_rotate_y")) {
                        table.PersonalRotateY = StringConvert.StringToValue<float>(row["personal_rotate_y"]);
                    }

                    // An empty portrait_position yields six zeros from ParasePortraitModelAdjust.
                    table.modelAdjustPortrait = ParasePortraitModelAdjust(row["portrait_position"]);

                    // SwitchState is set only when the column exists, and only the value 1 makes
                    // it true.
                    if (row.ContainsKey("switch_state")) {
                        table.SwitchState = StringConvert.StringToValue<int>(row["switch_state"]) == 1;
                    }

                    table.BombVideo = row["bomb_video"];
                    // These columns are read without a ContainsKey check. An empty cell falls back
                    // to 0f instead of going through the converter.
                    if (!string.IsNullOrEmpty(row["portrait_rotation_offset_x"]))
                    {
                        table.PortraitRotationOffsetX = StringConvert.StringToValue<float>(row["portrait_rotation_offset_x"]);
                    }
                    else
                    {
                        table.PortraitRotationOffsetX = 0f;
                    }
                    if (!string.IsNullOrEmpty(row["portrait_rotation_offset_y"]))
                    {
                        table.PortraitRotationOffsetY = StringConvert.StringToValue<float>(row["portrait_rotation_offset_y"]);
                    }
                    else
                    {
                        table.PortraitRotationOffsetY = 0f;
                    }
                    //添加到列表
                    _skinTables.Add(table);
                }
            }
            /// <summary>
            /// Expects "x,y,z" with no checks; fewer than three parts throws, and parsing uses
            /// the invariant culture.
            /// </summary>
            public static Vector3 ParseStrToVec3(string str)
            {
                string[] parts = str.Split(',');
                var culture = System.Globalization.CultureInfo.InvariantCulture;
                // Parts after the third are ignored, so "1,2,3,4" gives (1, 2, 3).
                return new Vector3(float.Parse(parts[0], culture), float.Parse(parts[1], culture), float.Parse(parts[2], culture));
            }

            /// <summary>
            /// Splits the cell on '|' and parses each part with float.TryParse in the current
            /// culture, unlike the invariant culture in ParseStrToVec3. A part that fails to parse
            /// adds 0, so with '.' as the decimal point "1.5|abc|2" gives [1.5, 0, 2]. The result
            /// has one item per part, so only the empty case always returns exactly six values.
            /// </summary>
            public static List<float> ParasePortraitModelAdjust(string content)
            {

                if (string.IsNullOrEmpty(content))
                {
                    List<float> basePos = new List<float>();
                    basePos.Add(0);
                    basePos.Add(0);
                    basePos.Add(0);

                    basePos.Add(0);
                    basePos.Add(0);
                    basePos.Add(0);

                    return basePos;
                }
                
                List<float> floatList = new List<float>();
                string[] stringParts = content.Split('|');
                foreach (string part in stringParts)
                {
                    float f;
                    float.TryParse(part, out f);
                    floatList.Add(f);
                }
                return floatList;

            }
        }
        #endregion
    }
}
