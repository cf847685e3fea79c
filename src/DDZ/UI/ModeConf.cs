/*
 * Holds a list of play-mode strings and nothing else.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class ModeConf
    {
        public List<string> playMode { get; set; }
    }
}
