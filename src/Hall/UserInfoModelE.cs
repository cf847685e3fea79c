/*
 * Singleton that keeps the current user. InitAsync waits for base init and then subscribes to user
 * info messages. Each message replaces CurrentUser with a new UserData built from the reply and
 * raises EventUserInfoUpdate.
 */
using System.Collections;
using Core;
using QFramework;
using UnityEngine;

namespace Hall
{
    public class EventUserInfoUpdate
    {
        
    }

    public class UserData
    {
        public int userId;
        public string loc;
        public UserInfo userInfo;
    }

    public class UserInfoModel : Singleton<UserInfoModel>
    {
        /// <summary>
        /// Starts as an empty UserData, so userId reads 0 and userInfo is null before the first
        /// reply.
        /// </summary>
        public UserData CurrentUser { get; set; } = new UserData();
        
        private UserInfoModel() { }

        public override void OnSingletonInit() {
            base.OnSingletonInit();
        }

        public override IEnumerator InitAsync()
        {
            yield return base.InitAsync();
            NetManager.Instance.RegisterMsg<UserInfoResult>(OnUserInfoUpdate);
        }

        void OnUserInfoUpdate(MsgResultBase baseMsg)
        {
            var result = baseMsg as UserInfoResult;
            CurrentUser = new UserData()
            {
                userId = result.userInfoData.userId,
                loc = result.userInfoData.loc,
                userInfo = result.userInfoData.udata
            };
            Core.DLog.Log("userInfo更新", CurrentUser.userId);
            TypeEventSystem.Global.Send<EventUserInfoUpdate>();
        }
    }
}
