/*
 * Shows who a match paired the player with, together with the round number and remaining defender
 * count from DefendingAnchorMgr's _matchResult, then closes itself after a countdown. Enabling the
 * view runs Init, which fills the texts and avatars and starts TimeCountDown. When the countdown
 * ends, Over closes the window and sends EVT_DEFENDING_ANCHOR_CLOSE. The close button does the
 * same early and stops the countdown. initView must run before enable, because Init uses the Text,
 * Transform and URLRawImage fields it assigns.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorMatchingView : UIBaseView
    {
        Button btn_x;
        Text timeCount;
        Text title;
        Text defenderRemain;

        URLRawImage anchorIcon;
        URLRawImage defendIcon;
        Transform anchorItem;
        Transform defendItem;

        Text tips;
        int TOTAL_TIME = 3;

        Coroutine coroutime;

        public override void initView()
        {
            Transform contentRoot = transform.Find("ContentRoot");

            timeCount = contentRoot.Find("timeCount").GetComponent<Text>();
            title = contentRoot.Find("title").GetComponent<Text>();
            defenderRemain = contentRoot.Find("defenderRemain").GetComponent<Text>();

            tips = contentRoot.Find("chendi/Text").GetComponent<Text>();
            anchorItem = contentRoot.Find("layout/anchorItem");
            defendItem = contentRoot.Find("layout/defendItem");
            anchorIcon = contentRoot.Find("layout/anchorItem/anchorIcon").GetComponent<URLRawImage>();
            defendIcon = contentRoot.Find("layout/defendItem/defendIcon").GetComponent<URLRawImage>();

            btn_x = contentRoot.Find("btn_close").GetComponent<Button>();
            btn_x.onClick.RemoveAllListeners();
            // Clearing first keeps a repeated initView from adding a handler that would send the
            // close event twice.
            btn_x.onClick.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingView>();
                // coroutime is null if the button is pressed before Init has run.
                if (null != coroutime)
                {
                    StopCoroutine(coroutime);
                }
                EventCenter.Instance.SendEvent(EventID.EVT_DEFENDING_ANCHOR_CLOSE);
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Init();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        public void Init()
        {
            // The defender slot starts hidden and is shown again only when defenderList has two or
            // more entries.
            defendItem.gameObject.SetActive(false);
            title.text = string.Format("第{0}轮对局", Singleton<DefendingAnchorMgr>.Instance._matchResult.round);
            defenderRemain.text = string.Format("主播保卫团剩余{0}人", Singleton<DefendingAnchorMgr>.Instance._matchResult.defenderRemain);

            DefendingAnchorMatchResult vo = Singleton<DefendingAnchorMgr>.Instance._matchResult;
            // When defenderList is present, entry 0 is the streamer and entry 1 a defender. A list
            // with one entry shows only the streamer.
            if (vo.defenderList != null && vo.defenderList.Count > 0)
            {
                tips.text = "恭喜匹配到主播和保卫团";
                defendItem.gameObject.SetActive(vo.defenderList.Count > 1);
                //第一个是主播,第二个保卫团
                anchorIcon.ImgUrl = vo.defenderList[0].avatar;
                if (vo.defenderList.Count > 1)
                {
                    defendIcon.ImgUrl = vo.defenderList[1].avatar;
                }
            }
            else
            {
                // With no defenderList, the single defender record is used for both the tip text
                // and the anchor slot avatar. That record must not be null, because its name and
                // avatar are read directly.
                defendItem.gameObject.SetActive(false);
                MatchDefenderVo defenderVo = Singleton<DefendingAnchorMgr>.Instance._matchResult.defender;
                tips.text = string.Format("恭喜匹配到{0}", Singleton<DefendingAnchorMgr>.Instance._matchResult.defender.name);
                anchorIcon.ImgUrl = defenderVo.avatar;
            }

            timeCount.text = string.Format("{0}秒后自动关闭", TOTAL_TIME);
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));
        }

        /// <summary>
        /// With time 3 the label reads 2, 1, 0 at one-second steps, then Over closes the window and
        /// sends the close event.
        /// </summary>
        private IEnumerator TimeCountDown(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                timeCount.text = string.Format("{0}秒后自动关闭", --time);
            }
            Over();
        }

        private void Over()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingView>();
            EventCenter.Instance.SendEvent(EventID.EVT_DEFENDING_ANCHOR_CLOSE);
        }
    }
}
