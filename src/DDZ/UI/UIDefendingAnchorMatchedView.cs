/*
 * Shows the round number, remaining defender count and up to three attacker avatars from
 * DefendingAnchorMgr's _matchResult, then closes itself after a countdown. Enabling the view runs
 * Init, which fills the texts and avatar slots and starts TimeCountDown. When the countdown ends,
 * Over closes the window and sends EVT_DEFENDING_ANCHOR_CLOSE. The close button does the same
 * early and stops the countdown. initView must run before enable, because Init uses the fields it
 * assigns.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorMatchedView : UIBaseView
    {
        Button btn_x;
        Text timeCount;
        Text title;
        Text defenderRemain;

        int TOTAL_TIME = 3;

        public override void initView()
        {
            Transform contentRoot = transform.Find("ContentRoot");

            timeCount = contentRoot.Find("timeCount").GetComponent<Text>();
            title = contentRoot.Find("title").GetComponent<Text>();
            defenderRemain = contentRoot.Find("defenderRemain").GetComponent<Text>();
            btn_x = contentRoot.Find("btn_close").GetComponent<Button>();
            // Clearing first keeps a repeated initView from stacking handlers that would send the
            // close event more than once.
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchedView>();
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

        private Coroutine coroutime;

        public void Init()
        {
            title.text = string.Format("第{0}轮对局", Singleton<DefendingAnchorMgr>.Instance._matchResult.round);
            defenderRemain.text = string.Format("主播保卫团剩余{0}人", Singleton<DefendingAnchorMgr>.Instance._matchResult.defenderRemain);

            // attackerList must not be null, because its Count is read below.
            System.Collections.Generic.List<MatchAttackVo> MatchAttackVoList = Singleton<DefendingAnchorMgr>.Instance._matchResult.attackerList;
            // Slots attackItem1 to attackItem3 map to list entries 0 to 2. With two attackers,
            // slot 3 is hidden; attackers past the third are not shown.
            for (int i = 0; i < 3; i++)
            {
                Transform item = transform.Find("ContentRoot/attackBox/attackItem" + (i + 1));
                URLRawImage userIcon = item.Find("userIcon").GetComponent<URLRawImage>();
                if (MatchAttackVoList.Count > i)
                {
                    item.gameObject.SetActive(true);
                    userIcon.ImgUrl = MatchAttackVoList[i].avatar;
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            timeCount.text = string.Format("{0}秒后自动关闭", TOTAL_TIME);
            coroutime = StartCoroutine(TimeCountDown(TOTAL_TIME));
        }

        /// <summary>
        /// With time 3 the label reads 2, 1, 0 at one-second steps, then Over closes the window.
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
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchedView>();
            EventCenter.Instance.SendEvent(EventID.EVT_DEFENDING_ANCHOR_CLOSE);
        }
    }
}
