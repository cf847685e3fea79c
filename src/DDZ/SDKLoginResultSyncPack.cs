/*
 * Holds an SDK login response: a track string and a result with the user id, creation flag, name,
 * heartbeat value, author code, two tokens and a TCP server ip and port.
 */
using UnityEngine;
using QFramework;
using DDZ.UI;
using UnityEngine.SceneManagement;
using DDZ;

namespace DDZ
{
    public class SdkLoginResultVo
    {
        public string track { get; set; }
        public SdkLoginResultResult result { get; set; }
    }
    public class SdkLoginResultResult
    {
        public int userId { get; set; }
        public int isCreate { get; set; }
        public string userName { get; set; }
        public int heartBeat { get; set; }
        public string authorCode { get; set; }
        public string token { get; set; }
        public string jwttoken { get; set; }
        public Tcpsrv tcpsrv { get; set; }
    }
    public class Tcpsrv
    {
        public string ip { get; set; }
        public int port { get; set; }
    }

}
