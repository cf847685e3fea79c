/*
 * One list cell for a system competition cup. initView caches the child widgets and hooks up the
 * cell's button. InitData fills the widgets from a PreSystemCompetitionInfo and keeps its id. A
 * click broadcasts AnchorCupReselected, which makes every enabled cell hide its selection mark;
 * this cell then shows its own mark and requests details for the stored id. Cells listen for the
 * event only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComSystemCupCell : MonoBehaviour
    {
        private Text textState;
        private Text textName;
        private Text textLevel;
        
        private Text textDes;
        private URLRawImage cupImg;
        private Image cupImgBg;
        private GameObject selectedObj;
        private GameObject ddzGo;
        private GameObject qxGo;
        /// <summary>
        /// Match id stored by InitData and sent when the cell is clicked.
        /// </summary>
        string id;

        public void initView()
        {
            textState = transform.Find("TextState").GetComponent<Text>();
            textName = transform.Find("TextName").GetComponent<Text>();
            textLevel = transform.Find("TextLevel").GetComponent<Text>();
            textDes = transform.Find("TextDes").GetComponent<Text>();
            cupImg = transform.Find("cupImg").GetComponent<URLRawImage>();
            selectedObj = transform.Find("seletedImg").gameObject;
            cupImgBg = transform.Find("ImageBg").GetComponent<Image>();
            ddzGo = transform.Find("ddzImg").gameObject;
            qxGo = transform.Find("qxpImg").gameObject;
            var btn = transform.Find("Button").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btn, CupBtnFunc);

            gameObject.SetActive(true);
        }
        
        private void CupBtnFunc()
        {
            // The event has to go first: this cell hears it too and hides its own mark, which the
            // next lines then show again.
            EventCenter.Instance.SendEvent(EventDefine.AnchorCupReselected);
            if (selectedObj != null){
                selectedObj.SetActiveEx(true);
            }
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(id);
        }
        
        public void InitData(PreSystemCompetitionInfo info)
        {
            // States 2 and 4 show the sign-up text and states 3 and 5 the in-progress text. Any
            // other state shows the raw signUpStartTime string.
            if (info.state == 2 || info.state == 4) {
                textState.text = "报名中";
            }
            else if (info.state == 3 || info.state == 5) {
                textState.text = "比赛中";
            }
            else {
                textState.text = info.signUpStartTime;
            }
            // The background sprite is chosen by level, e.g. level 3 loads
            // "ddz_system_comMain_bg3.png". The callback checks cupImgBg because the cell may be
            // destroyed before the load finishes.
            string url = $"UI/Atlas/systemCompetition/ddz_system_comMain_bg{info.level}.png";
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(url, typeof(Sprite), (imgSp) => {
                if(imgSp != null && cupImgBg != null) {
                    cupImgBg.sprite = imgSp as Sprite;
                    cupImgBg.SetNativeSize();
                }
            });
            id = info.id;
            textName.text = info.name;
            textLevel.text = $"{info.level}级赛";
            textDes.text = GameCommon.ConvertLongNum2DisplayStr(info.championStarBean);
            cupImg.ImgUrl = info.icon;
            // "qixing" and "dizhu" each switch on one mark; any other playType hides both.
            qxGo.SetActiveEx(info.playType == "qixing");
            ddzGo.SetActiveEx(info.playType == "dizhu");
        }

        public void RefrashState(string state) {
            textState.text = state;
        }
        
        private void HideSelecteImg()
        {
            selectedObj.SetActive(false);
        }
        
        protected void OnEnable()
        {
            EventCenter.Instance.Register(EventDefine.AnchorCupReselected, HideSelecteImg);
        }

        protected void OnDisable()
        {
            EventCenter.Instance.Unregister(EventDefine.AnchorCupReselected, HideSelecteImg);
        }
    }
}
