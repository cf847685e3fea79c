/*
 * Top bar of the match room. Init caches the back, info, coin and diamond buttons and binds their
 * handlers. It hides the layout, mail and feedback parts of the shared coin bar and writes the
 * current chip and diamond amounts. Back returns to the lobby, info opens the agreement popup, and
 * the coin and diamond buttons open the store with MatchRoom as the return view.
 * UpdateUserDataInfo is public so that the parent view can refresh the amounts when the coin event
 * fires.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIMatchRoomTopCom : MonoBehaviour
    {
        private Button btn_back;
        private Button btn_info;
        private Button btn_coin;
        private Button btn_diamond;
        private Text txt_coin;
        private Text txt_diamond;

        public void Init()
        {
            Transform topCoins = transform.Find("topCoins");
            btn_back = transform.Find("backbg/btn_back").GetComponent<Button>();
            btn_info = transform.Find("roomTitle/btn_info").GetComponent<Button>();
            btn_coin = transform.Find("topCoins/btn_coin").GetComponent<Button>();
            btn_diamond = transform.Find("topCoins/btn_diamond").GetComponent<Button>();
            txt_coin = btn_coin.transform.Find("txtCoin").GetComponent<Text>();
            // The amount texts are looked up under their own buttons, so each text sits inside the
            // button it belongs to.
            txt_diamond = btn_diamond.transform.Find("txtDiamond").GetComponent<Text>();

            btn_back.onClick.AddListener(BackBtnFunc);
            btn_info.onClick.AddListener(InfoBtnFunc);
            btn_coin.onClick.AddListener(CoinBtnFunc);
            btn_diamond.onClick.AddListener(DiamondBtnFunc);
            // These children of the shared coin bar are switched off so that only coin and diamond
            // show in this room.
            topCoins.Find("LayoutRoot").gameObject.SetActive(false);
            topCoins.Find("btn_mail").gameObject.SetActive(false);
            topCoins.Find("btn_feedback").gameObject.SetActive(false);

            // Amounts are written once here; later changes arrive only through UpdateUserDataInfo.
            UpdateUserDataInfo();
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");           
            // AfterLobbyOpenAction.Null asks the lobby to open with no follow-up action.
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        private void InfoBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMatchAgreementView>(null);
        }

        private void CoinBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // The first argument picks the store tab, and StoreReturnView.MatchRoom tells the
            // store which view to return to.
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.MatchRoom);
        }

        private void DiamondBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.MatchRoom);
        }

        public void UpdateUserDataInfo()
        {
            // Both values go through ConvertLongNum2DisplayStr, so large amounts appear in the
            // shortened form that helper produces.
            txt_coin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            txt_diamond.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
    }
}
