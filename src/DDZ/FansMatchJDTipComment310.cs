/*
 * Drives the pre-game button panel of a match table. Awake looks up child buttons, a prompt
 * message and a room-description text by fixed paths, wires their click handlers and fills in the
 * description. External callers pass numeric state codes to UpdateState, which picks the visible
 * buttons and the waiting message. A shared lock flag blocks the start, table-change and shuffle
 * clicks while the table-change fade runs. While the component is enabled, event 180052 hides the
 * whole panel if the waiting message is showing.
 */
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;
using DG.Tweening;
using DDZ.UI;


namespace DDZ
{
	public class FansMatchJDTipComment310 : MonoBehaviour
	{
		public Button startBtn;
		private Button jiesuanInfoBtn;
		private Button btnChangeTablecloth;
		private Button btnShuffleCards;
		private FansMatchJDPromptMessage310 waitingMessage;
		private Text roomDesc;
		private GameObject anonyMityObj;
		public int leftSeatCard;
		public int rightSeatCard;

		/// <summary>
		/// Set by the table-change click and cleared by that click's tween callback. While it is
		/// true, the start, table-change and shuffle handlers return early.
		/// </summary>
		public bool btnLockStatus = false;

		void Awake()
		{
			// A missing child path makes Find return null, so the following .gameObject access
			// throws here in Awake.
			startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();

			jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();

            waitingMessage = transform.Find("PromptMessage").GetComponent<FansMatchJDPromptMessage310>();
			// Starts hidden, so UpdateSupeiAndBtn does nothing until state 99 shows the message.
			waitingMessage.gameObject.SetActive (false);

			DDZGlobleFunc.Instance.ShowLogoImage(transform.Find("logo").gameObject);

			roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

			startBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
				// The click sound has already played, so a locked start click is still audible.
				// The shuffle handler checks the lock before its sounds.
				if (btnLockStatus == true)
                    return;
                FansMatchJDManager310.Instance.StartGame(false);
                // Hides the anonymity tip only if UpdateState has already loaded it.
                if (anonyMityObj != null)
                    GameObjectEx.SetActiveEx(anonyMityObj, false);
            });
			jiesuanInfoBtn.onClick.AddListener (() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                DDZUIMgr.Instance.OpenWindow<UIJiesuanJD>();
			});
			//换桌
            btnChangeTablecloth.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if (btnLockStatus == true)
                    return;
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTH);
                // The lock is set before the sequence is built. It lasts about 2.2 s: an instant
                // fade to 0, a 1 s wait, then a 1.2 s fade back to 1. startBtn must carry a
                // CanvasGroup, or GetComponent returns null.
                btnLockStatus = true;

                Sequence sequence = DOTween.Sequence();
                sequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0));
                sequence.AppendInterval(1f);
                sequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                // Runs only after both fades, so the unlock and the "over" event come after
                // startBtn is fully visible again.
                sequence.AppendCallback(() =>
                {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTHOVER);

                });
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", "card4", "changeTable");
            });
			//洗牌
            btnShuffleCards.onClick.AddListener(() => {
                if (btnLockStatus == true)
                    return;
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                DDZUIMgr.Instance.OpenWindow<UIShuffleCardsEffectView>();
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", "card4", "washCard");

            });

            ShowRoomDesc ();
		}


		/// <summary>
		/// Code 10 hides everything and may show the anonymity tip. Code 99 shows only the waiting
		/// message. Codes 15, 18 and 20 hide everything. Code 199 shows only the result-info
		/// button. Other codes leave visibility unchanged. No code shows startBtn.
		/// </summary>
		public void UpdateState(int stat)
		{
			
			switch(stat)
			{
                case 10:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    if (!LobbyMgr.Instance.isQuickStart &&
                        AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.Notice))
                    {
                        // A null field means the tip has never loaded. The prefab is loaded
                        // asynchronously and instantiated under this panel at local (0, 60, 0).
                        if (anonyMityObj == null)
                        {
                            StartCoroutine(ResourceMgr.Instance.CoLoadAsync(
                                "UI/Prefabs/View/AnonyMity/AnonyMityTip.prefab", typeof(GameObject),
                                pref =>
                                {
                                    // When the load fails, the field stays null, so the next state
                                    // 10 tries the load again.
                                    if (pref == null)
                                        return;
                                    anonyMityObj = pref as GameObject;
                                    anonyMityObj = GameObject.Instantiate<GameObject>(anonyMityObj, transform);
                                    anonyMityObj.transform.localPosition = new Vector3(0f, 60f, 0f);
                                    GameObjectEx.SetActiveEx(anonyMityObj, true);
                                }, false, false));
                        }
                        else
                        {
                            GameObjectEx.SetActiveEx(anonyMityObj, true);
                        }
                    }
				break;
			case 99:
				startBtn.gameObject.SetActive(false);
                btnChangeTablecloth.gameObject.SetActive(false);
                btnShuffleCards.gameObject.SetActive(false);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(true);		//等待匹配
				waitingMessage.SupeiTipShow (true);
				break;
			case 15:
			case 18:
			case 20:
				startBtn.gameObject.SetActive(false);
                btnChangeTablecloth.gameObject.SetActive(false);
                btnShuffleCards.gameObject.SetActive(false);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
				break;
            case 199:
                startBtn.gameObject.SetActive(false);
                btnChangeTablecloth.gameObject.SetActive(false);
                btnShuffleCards.gameObject.SetActive(false);
                jiesuanInfoBtn.gameObject.SetActive(true);
                waitingMessage.gameObject.SetActive(false);
                break;


            default:
				break;
			}
		}

		public void ShowRoomDesc()
		{
			// The description is built from the table info current when this runs. Awake calls it
			// once, and it must be called again to reflect later changes.
			var m = FansMatchJDManager310.Instance;

			var tableInfo = m.tableInfo;

            GameObjectEx.SetActiveEx(roomDesc.gameObject, true);

            // Both tableInfo and fansMatchInfo must be non-null. tableInfo.config is also read for
            // the multiple limit. Otherwise a fixed fallback text is shown.
            if (tableInfo != null && tableInfo.fansMatchInfo != null)
            {
                roomDesc.text =
                    $"{tableInfo.roomName}\n底分{GameCommon.ConvertLongNum2DisplayStr(tableInfo.fansMatchInfo.baseScore)} 封顶{tableInfo.config.multiplelimit}倍";
            }
            else
            {
                roomDesc.text = "水友赛连炸";
            }
		}

		void OnEnable ()
		{
			// Registering here and unregistering in OnDisable keeps the handler live only while
			// the panel is enabled.
			EventCenter.Instance.Register (180052, UpdateSupeiAndBtn);
		}
		void OnDisable ()
		{
			EventCenter.Instance.Unregister (180052, UpdateSupeiAndBtn);
		}

		public void UpdateSupeiAndBtn()
		{
			// Acts only when the waiting message itself is active. It then hides the message and
			// all four buttons together.
			if(waitingMessage.gameObject.activeSelf)
			{
				startBtn.gameObject.SetActive(false);
                btnChangeTablecloth.gameObject.SetActive(false);
                btnShuffleCards.gameObject.SetActive(false);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
			}
		}

		public void StopSupeiAni()
		{
			// Hides only the message and leaves the buttons' visibility as it is.
			waitingMessage.gameObject.SetActive(false);
		}
	}


}
