/*
 * Defines the arena response shapes: an envelope with action, error code and message that wraps a
 * result holding one picture string.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class ActivityArenaOBResp
    {
        public string action { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public ArenaOBResp result { get; set; }
    }
    public class ArenaOBResp
    {
        public string pic { get; set; }
    }
}
