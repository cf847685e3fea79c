/*
 * Value type holding one public string, channelName, which is null by default.
 */
using UnityEngine;
using DDZ;

namespace Hall
{
    public struct LoginChannelConfig
    {
        public string channelName;
    }
}
