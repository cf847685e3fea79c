/*
 * Fills one news list entry from VillageOfAnchorNewData and sends its button to a feature screen.
 * Awake finds the child widgets and registers GoBtnFunc on the activeNode button. InitData must
 * run afterwards to set the time, the message and which panel shows, and it stores the link that
 * GoBtnFunc later reads.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class UIVillageOfAnchorMainNewItemView: MonoBehaviour
    {
        private Text time;
        private Text desInfo;
        private Text desActive;
        private Transform activeNode;
        private string newsType;
        private string btnType;//跳转类型 juji:icon狙击 baowei:icon保卫 zhubosai:icon自建赛
        public void Awake()
        {
            this.time = transform.Find("Image/time").GetComponent<Text>();
            this.desInfo = transform.Find("infoDes").GetComponent<Text>();
            this.activeNode = transform.Find("activeNode");
            this.desActive = this.activeNode.Find("des").GetComponent<Text>();
            GameCommon.RegisterButtonClickEvent(this.activeNode.Find("btn").GetComponent<Button>(), GoBtnFunc, true, true);
        }
        public void InitData(VillageOfAnchorNewData data)
        {
            // data.time is converted to a DateTime and shown as month.day hour:minute, without the
            // year.
            time.text = data.time.ConvertIntDatetime().ToString("MM.dd HH:mm");

            newsType = data.type;//消息类型:info type
            btnType = data.link;//跳转类型 juji:icon狙击 baowei:icon保卫 zhubosai:icon自建赛
            
            // Only the types info and activity are handled; any other type leaves both panels as
            // they were and sets no message.
            if(newsType == "info")//普通消息
            {
                activeNode.gameObject.SetActiveEx(false);
                desInfo.gameObject.SetActiveEx(true);
                desInfo.text = data.msg;
            }
            else if(newsType == "activity")//活动消息
            {
                activeNode.gameObject.SetActiveEx(true);
                desInfo.gameObject.SetActiveEx(false);
                desActive.text = data.msg;
            }
        }

        private void GoBtnFunc()
        {
            // This call runs on every click, before the link is checked; a link that matches none
            // of the three values does nothing else.
            Singleton<VillageOfAnchorMgr>.Instance.GABtnClick(3);
            //狙击
            if (btnType == "juji")
            {
                Singleton<SniperAnchorMgr>.Instance.SendReqAnchorList();
            }
            //保卫
            else if(btnType == "baowei")
            {
                Singleton<DefendingAnchorMgr>.Instance.SendAnchorList2();   
            }
            //主播赛
            else if(btnType == "zhubosai")
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISelfBuiltComAnchorCode>(null, null);
            }
        }
    }
}
