/*
 * Shows the current friend table's rules as toggles filled from FriendJingdianManager's table
 * info: round count, goodCard, grab and pokerMode. Awake caches the toggles, wires a tips popup
 * that the tips button opens and the popup's own button closes, then fills the toggles once
 * through InitShow.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class RulePanel : MonoBehaviour
    {
        private Toggle tog_matchcount0;
        private Toggle tog_matchcount1;
        private Toggle tog_matchcount2;
        private Toggle tog_goodcard0;
        private Toggle tog_goodcard1;
        private Toggle tog_goodcard2;
        private Toggle tog_jiaozhuang0;
        private Toggle tog_jiaozhuang1;
        private Toggle tog_pokermode;
        private Button btn_tips;
        private GameObject pokermodetips;
        void Awake()
        {
            tog_matchcount0 = transform.Find("List0/number/Toggle0").GetComponent<Toggle>();
            tog_matchcount1 = transform.Find("List0/number/Toggle1").GetComponent<Toggle>();
            tog_matchcount2 = transform.Find("List0/number/Toggle2").GetComponent<Toggle>();

            tog_goodcard0 = transform.Find("List1/number/Toggle0").GetComponent<Toggle>();
            tog_goodcard1 = transform.Find("List1/number/Toggle1").GetComponent<Toggle>();
            tog_goodcard2 = transform.Find("List1/number/Toggle2").GetComponent<Toggle>();

            tog_jiaozhuang0 = transform.Find("List2/number/Toggle0").GetComponent<Toggle>();
            tog_jiaozhuang1 = transform.Find("List2/number/Toggle1").GetComponent<Toggle>();

            tog_pokermode = transform.Find("List3/Toggle").GetComponent<Toggle>();
            btn_tips = transform.Find("List3/btn_tips").GetComponent<Button>();
            pokermodetips = transform.Find("pokermodetips").gameObject;
            pokermodetips.SetActive(false);
            btn_tips.onClick.AddListener(() => {
                // Opens only when hidden; the click sound plays on every click.
                if(!pokermodetips.activeSelf)
                {
                    pokermodetips.SetActive(true);
                }
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            // RemoveAllListeners drops listeners added at runtime earlier, so closing runs only
            // this handler; listeners set in the Inspector are not removed by it.
            pokermodetips.transform.Find("button").GetComponent<Button>().onClick.RemoveAllListeners();
            pokermodetips.transform.Find("button").GetComponent<Button>().onClick.AddListener(() => {
                pokermodetips.SetActive(false);
                SoundMgr.Instance.PlayVoice("btn_click_negative");
            });
            InitShow();
        }

        void InitShow()
        {
            // Each toggle is on only for an exact match: totalRound 3, 9 and 18 map to Toggle0,
            // Toggle1 and Toggle2, and any other count sets all three off.
            tog_matchcount0.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.totalRound == 3 ? true : false;
            tog_matchcount1.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.totalRound == 9 ? true : false;
            tog_matchcount2.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.totalRound == 18 ? true : false;

            // goodCard values 0, 1 and 4 map to the three List1 toggles; for example goodCard 4
            // turns on only Toggle2.
            tog_goodcard0.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.goodCard == 0 ? true : false;
            tog_goodcard1.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.goodCard == 1 ? true : false;
            tog_goodcard2.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.goodCard == 4 ? true : false;

            // grab 0 and 1 select the two List2 toggles; any other value sets both off.
            tog_jiaozhuang0.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.config.grab == 0 ? true : false;
            tog_jiaozhuang1.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.config.grab == 1 ? true : false;

            // Any positive pokerMode shows the poker mode toggle as on.
            tog_pokermode.isOn = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.pokerMode > 0 ? true : false;
        }
    }
}
