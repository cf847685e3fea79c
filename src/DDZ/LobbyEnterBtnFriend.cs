using DDZ;

namespace DDZ
{
    public class LobbyEnterBtnFriend : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            Singleton<FriendTableManager>.Instance.SendMsg_GetFtConfig();
        }
    }
}
