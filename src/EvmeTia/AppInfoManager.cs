/*
 * Holds game-wide ids, version numbers and server addresses as static fields, and client id and
 * channel values on a singleton instance. Init replaces the built-in client id defaults with
 * values from GamePluginInfo, and the getters and isNeededChannel read what is stored.
 */
using GamePlugin;
using UnityEngine;
using System;
using DDZ;

namespace EvmeTia
{
	public class AppInfoManager :  DDZ.Singleton<AppInfoManager>
	{
	    public const string userinfotitleinfourl = "https://api.cardgame.example/v2/game/dizhu/getUserTitleInfo";

        // 斗地主 DDZ
        public static int HallId = 9999;
        public static int GD_GameId = 20666 ;
        public static int GameId = 6 ; // 斗地主 DDZ
        public static int CloudId = 96;

        public static double Version = 6.319;


        public static int ChildPackageVersion = 28300;
        public static double apiVersion = 5.85;

        public static  string ServerAddr = "https://api.cardgame.example";
        /// <summary>
        /// Computed once, when the type is first used, by joining Unity's persistent data folder
        /// with a fixed file name.
        /// </summary>
        public static readonly string saveFilePath = Application.persistentDataPath + "/myInfo";

        public string GetServerAddr
        {
	        get
	        {
                 // Returns the static ServerAddr; debugServerAddr below is never read by this
                 // getter.
                 return ServerAddr;

            }
	    }
	    private int _intClientId = 27899;
	    private string _channelName = "";
	    private string _clientId = "Android_5.1_tyGuest,belmeFen.alipay.0-hall6.kuaishou.fhddzapp";

	    /// <summary>
	    /// Both client ids are overwritten here, so the literal defaults above only matter for
	    /// reads made before Init runs.
	    /// </summary>
	    protected override void Init()
	    {
	            _clientId = GamePluginInfo.DDZClientId;
	            _intClientId = GamePluginInfo.DDZIntClientId;
            }

	    public string GetFriendRoomid()
	    {
		    return "";
	    }

	    public string GetClientId()
        {
            return _clientId;
        }
	    public int  GetIntClientId()
	    {
		    return _intClientId;
	    }
	    public string GetChannelName()
	    {
		    return _channelName;
	    }
        // 判断是否需要执行此channel对应的方法
        public bool isNeededChannel(params string[] args)
        {
            // Passing no arguments always gives false; otherwise each argument is compared with
            // the stored channel name using an ordinal, case-insensitive match.
            if(args.Length==0){
                return false;
            }

            foreach(string arg in args){
               if(_channelName.Equals(arg,StringComparison.OrdinalIgnoreCase)){
                    return true;
               }
            }
            return false;
        }

	    public static string GetVersionIntStr()
	    {
		   
		    // Scales Version by 100000, so the current 6.319 comes out as the text 631900.
		    return (Version*100000).ToString();
	    }

	    public string debugServerAddr = "https://test.cardgame.example";
    }
}
