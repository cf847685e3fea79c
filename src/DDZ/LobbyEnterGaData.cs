/*
 * Plain data holder for three settable click-type strings, with no logic of its own.
 */
using EvmeTia;
using UnityEngine;

namespace DDZ
{
    public class LobbyEnterGaData
    {
        public string LobbyClickType { get; set; }    // 大厅的入口
        public string ModeClickType { get; set; }     // 二级页面的类型
        public string MixClickType { get; set; }      // 组合后的类型
    }
}
