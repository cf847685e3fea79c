/*
 * Renders one competition entry in a list and turns a tap on it into a details request. initView
 * must run first: it caches the child texts and images and wires the button. InitData then fills
 * them from a PreSystemCompetitionInfo and keeps its id, which the click handler sends to
 * NewYearCompetitionMgr. While the cell is enabled it listens for the hide-share event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{ 
    public class UINewYearCompetitionMainCell : MonoBehaviour
    {
        Text textState;
        Text textName;
        Text textLevel;
        Text textDes;
        URLRawImage cupImg;
        Image cupImgBg;
        GameObject selectedObj;
        GameObject ddzGo;
        GameObject qxGo;
        string id;

        /// <summary>
        /// Every child path must exist in the prefab, since Find returns null for a missing one and
        /// the chained call then throws.
        /// </summary>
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
        

            GameCommon.RegisterButtonClickEvent(this.transform.Find("Button").GetComponent<Button>(), CupBtnFunc);
            gameObject.SetActive(true);
            
        }

        /// <summary>
        /// Broadcasts the hide event first, then requests details for the id stored by InitData;
        /// before InitData has run, that id is null.
        /// </summary>
        private void CupBtnFunc()
        {
            EventCenter.Instance.SendEvent(EventEnum.TABLE_HIDE_BATTLE_SHARE);
            NewYearCompetitionMgr.Instance.SendReqGetPreComDetails(id);
        }

        /// <summary>
        /// States 2 and 4 show the signing-up label and states 3 and 5 the in-match label; any
        /// other state shows the raw signUpStartTime string.
        /// </summary>
        public void InitData(PreSystemCompetitionInfo info)
        {
            
            //报名中
            if (info.state==2 || info.state == 4)
            {
                textState.text = "报名中";
            }
            //进行中
            else if (info.state==3 || info.state == 5)
            {
                textState.text = "比赛中";
            }
            else
            {
                textState.text = info.signUpStartTime;
            }
           
            // The background is chosen by level, e.g. level 3 loads the bg3 sprite. The load is
            // asynchronous, so the callback's null check covers an image destroyed before the load
            // finishes.
            string iconBgName= string.Format("UI/Atlas/newYearCompetition/ddz_newYear_comMain_bg{0}.png", info.level);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconBgName, typeof(Sprite),
                imgSp =>
                {

                    if (imgSp != null)
                    {
                        if (cupImgBg!=null)
                        {
                            cupImgBg.sprite = imgSp as Sprite;
                            cupImgBg.SetNativeSize();
                        }                      
                    }
                });
            id = info.id;
            textName.text = info.name;
            textLevel.text = string.Format("{0}级赛", info.level);
            textDes.text = info.championReward;
            cupImg.ImgUrl = info.icon;
            // A playType that matches neither value hides both game icons.
            qxGo.SetActiveEx(info.playType == "qixing");
            ddzGo.SetActiveEx(info.playType == "dizhu");
        }

        /// <summary>
        /// Replaces only the state label set by InitData; the other fields are left untouched.
        /// </summary>
        public void RefrashState(string state)
        {
            textState.text = state;
        }

        private void HideSelecteImg()
        {
        }
 
        protected void OnEnable()
        {
            EventCenter.Instance.Register(EventEnum.TABLE_HIDE_BATTLE_SHARE, HideSelecteImg);
        }

       

        protected void OnDisable()
        {
            EventCenter.Instance.Unregister(EventEnum.TABLE_HIDE_BATTLE_SHARE, HideSelecteImg);
        }


    }


}
