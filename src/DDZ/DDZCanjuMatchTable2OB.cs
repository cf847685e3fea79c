/*
 * Observer table view that shows a second player's head as well as the watched one: the first
 * other user found in the match's user dictionary.
 */
using DDZ.UI;

namespace DDZ
{
    public class DDZCanjuMatchTable2OB : DDZCanjuMatchTableOB
    {
        
        private DDZCanjuMatchTableUser _user2;
        public override void initView()
        {
            // Must be created before base.initView, because the base call selects the first user
            // and calls the overridden RefreshUI, which uses _user2.
            _user2 = transform.Find("content/scaleNode/headsPanel/headUser2").gameObject.AddComponent<DDZCanjuMatchTableUser>();
            base.initView();
        }

        protected override void RefreshUI(int userId)
        {
            base.RefreshUI(userId);
            // Shows the first user in dictionary enumeration order whose id differs from the
            // watched player.
            foreach (var userInfo in DDZCanjuMatchMgr.Instance.UserInfos)
            {
                if(userInfo.Key == _curPlayer)continue;
                _user2.SetShow(userInfo.Value);
                break;
            }

            
        }
    }
}
