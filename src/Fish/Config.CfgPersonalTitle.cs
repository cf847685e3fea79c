/*
 * Loads the ct_personal_title configuration table into typed rows and serves lookups by id.
 * LoadData gets the raw rows from LoadRawTable and converts each named column through
 * StringConvert.StringToValue into a Table object. It then appends that object to the shared
 * static list _titleTables. GetTable only scans that list, so an id is found only after LoadData
 * has added its row. The rows hold resource names as plain strings, and nothing here loads or
 * checks the assets they name.
 */
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;
using UniFramework.Event;

namespace Fish
{
    public partial class Config
    {
        #region 数据库配置表CfgPersonalTitle
        /// <summary>
        /// Container for the personal title table: the row type, the loader and the id lookup. All
        /// of its members are static, so one copy of the data is shared by every caller.
        /// </summary>
        public class CfgPersonalTitle
        {
            /// <summary>
            /// One row of ct_personal_title. Every field except Id and Ring2D keeps the string
            /// converted from its column.
            /// </summary>
            public class Table
            {
                public int Id; //ＩＤ
                public string TitleIcon; //称号图标
                public string Bg; //背景
                public string TitleEnterAudio; //称号入场音效
                public string Card; //展示卡片
                public string CardIcon; //展示卡片小图标
                public string CardEffect; //展示卡片特效
                public string CardEffectSmall; //展示卡片背景粒子特效
                public string RingIcon; //炮台圈
                public string RingAnim; //炮圈动画
                public bool Ring2D; //是否2d动画
                public string BroadCastIcon; //广播图标
                public string BroadCastAnim; //广播动画
                public string GunLevelIcon; //升级弹窗图标
                public string GunLevel;
                public string BoliqiuIcon;//剥离球图标
                public string BoliqiuEffectPreview;//剥离球预览特效
                public string BoliqiuEffect;//剥离球森林瀑布场景特效
                public string CannonEffect;//渔场场景炮台解锁开场动画
                public string CannonAudio;
                public string EntershowAnimation;//入场播放动画
                public string XinxikuangIcon;//信息框图标
                public string XinxikuangLeft;//信息框左侧图片
                public string XinxikuangRight;//信息框右侧图片
            }

            //----------------------------------------------------------------------------------------------
            public static void LoadData()
            {
                //清空数据
                if (_titleTables == null)
                    _titleTables = new List<Table>(30);

                // Each entry's Value is one row indexed by column name. The dictionary's keys are
                // not used here.
                var dict = LoadRawTable("ct_personal_title", "Config");
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    Table table = new Table();
                    // Columns are read by fixed names that must match the table header exactly.
                    // Field names do not always follow the column names: for example,
                    // ring_animation fills RingAnim and xinxikuang_left fills XinxikuangLeft.
                    table.Id = StringConvert.StringToValue<int>(row["id"]);
                    table.TitleIcon = StringConvert.StringToValue<string>(row["title_icon"]);
                    table.Bg = StringConvert.StringToValue<string>(row["bg"]);
                    table.TitleEnterAudio = StringConvert.StringToValue<string>(row["title_enter_audio"]);
                    table.Card = StringConvert.StringToValue<string>(row["card"]);
                    table.CardIcon = StringConvert.StringToValue<string>(row["card_icon"]);
                    table.CardEffect = StringConvert.StringToValue<string>(row["card_effect"]);
                    table.CardEffectSmall = StringConvert.StringToValue<string>(row["card_effect_small"]);
                    table.RingIcon = StringConvert.StringToValue<string>(row["ring_icon"]);
                    table.RingAnim = StringConvert.StringToValue<string>(row["ring_animation"]);
                    // ring_2d is read as an int, and only the value 1 counts as true. A cell of 0,
                    // 2 or any other number gives false.
                    table.Ring2D = StringConvert.StringToValue<int>(row["ring_2d"]) == 1;
                    table.BroadCastIcon = StringConvert.StringToValue<string>(row["broadcast_icon"]);
                    table.BroadCastAnim = StringConvert.StringToValue<string>(row["broadcast_animation"]);
                    table.GunLevelIcon = StringConvert.StringToValue<string>(row["gunlevel_icon"]);
                    table.GunLevel = StringConvert.StringToValue<string>(row["gunlevel"]);
                    table.BoliqiuIcon = StringConvert.StringToValue<string>(row["boliqiu_icon"]);
                    table.BoliqiuEffectPreview = StringConvert.StringToValue<string>(row["boliqiu_effect_preview"]);
                    table.BoliqiuEffect = StringConvert.StringToValue<string>(row["boliqiu_effect"]);
                    table.CannonEffect = StringConvert.StringToValue<string>(row["cannon_effect"]);
                    table.CannonAudio = StringConvert.StringToValue<string>(row["cannon_audio"]);
                    table.EntershowAnimation = StringConvert.StringToValue<string>(row["entershow_animation"]);
                    table.XinxikuangIcon = StringConvert.StringToValue<string>(row["xinxikuang_icon"]);
                    table.XinxikuangLeft = StringConvert.StringToValue<string>(row["xinxikuang_left"]);
                    table.XinxikuangRight = StringConvert.StringToValue<string>(row["xinxikuang_right"]);
                    //添加到列表
                    _titleTables.Add(table);
                }
            }

            /// <summary>
            /// Shared store filled by LoadData and read by GetTable. It is public, so other code
            /// can change it too. The capacity of 30 only presizes the list.
            /// </summary>
            public static List<Table> _titleTables = new List<Table>(30);
            public static Table GetTable(int id)
            {
                // Linear search in load order. If two rows share an Id, the row added first is
                // returned.
                for (int i = 0; i < _titleTables.Count; i++)
                {
                    if (_titleTables[i].Id == id)
                        return _titleTables[i];
                }

                // A miss is logged as an error and yields null, so callers must check the result
                // before using it.
                Debug.LogError($"can not find CfgPersonalTitle {id}");
                return null;
            }
        }
        #endregion
    }
}
