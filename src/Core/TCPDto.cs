/*
 * Shared types for the TCP layer: connection states, the pooling contract, and serializable
 * command objects that TcpConnection turns into JSON. It also holds the handler record and result
 * base class NetManager uses to route and build replies. MsgResultBase fills its own public fields
 * by reflection from JSON.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Core
{
    public enum TCPState
    {
        None,
        Connecting,
        Connected,
        Reconnecting,
        Disconnect,
        Error
    }


    public enum TCPMsgType
    {
        CmdBase,
        HallCmd,
        SRSCmd
    }

    public interface IPoolObject
    {
        void Create();
        void Clear();
    }

    public interface ICmd
    {
    }

    [Serializable]
    public class CmdBase : ICmd
    {
        public string cmd;
    }

    [Serializable]
    public class HallCmd : CmdBase
    {
        public string action;
        public int appId;

        public HallCmd()
        {
            // Every HallCmd carries the numeric app id, so an AppId of "9999" is serialized as
            // appId 9999.
            appId = SystemInfo.AppId.ToInt();
        }
    }

    /// <summary>
    /// One registered handler: cmd and action select messages, and type is the MsgResultBase
    /// subtype created for each matching message.
    /// </summary>
    public class MsgResultContext
    {
        public string cmd;
        public string action;
        public Action<MsgResultBase> callback;
        public Type type;
    }

    public class MsgResultBase
    {
        public Type instanceType;

        public virtual void ParseResult(string json)
        {
            // Unity's JsonUtility parses into a separate object of instanceType, then every public
            // field value is copied onto this; instanceType must be set first, as NetManager does
            // before calling.
            var jsonObj = JsonUtility.FromJson(json, instanceType);
            var fields = instanceType.GetFields();
            foreach (var field in fields)
            {
                var value = field.GetValue(jsonObj);
                field.SetValue(this, value);
            }
        }
    }
}
