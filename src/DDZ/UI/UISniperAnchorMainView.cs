
/*
 * Drives the event's main window. It shows the event period, shows the settings button only to
 * streamers and the heat-rank button only when entranceInfo enables it, and routes the button
 * clicks. Help, hot list and settings open their windows directly. Search only sends an
 * anchor-list request; while this window is enabled, it listens for SniperOpenListEvent, and
 * Refresh opens the list window when that event arrives. Every enable runs Init from the cached
 * entranceInfo and also asks for fresh entrance info.
 */
using DDZ.UI;
using EvmeTia;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UISniperAnchorMainView : UIAniBaseView
    {

       private GameObject mask;
       private GameObject mainView;
       private Button btnClose;
       private Button btnSearch;
       private Button btnHot;
       private Button anchorSetting;
       private Button btnHelp;
       private Text time;
       public override void initView()
       {
          mainView = transform.Find("ContentRoot").gameObject;
          mask = transform.Find("BgRoot/mask").gameObject;
          time = mainView.transform.Find("activeTime/time").GetComponent<Text>();
          btnClose = mainView.transform.Find("btn_close").GetComponent<Button>();
          btnClose.onClick.RemoveAllListeners();
          btnClose.onClick.AddListener(() =>
          {
             SoundMgr.Instance.PlayVoice("btn_click_negative");
             DDZUIMgr.Instance.CloseWindow<UISniperAnchorMainView>();
          });

          btnSearch = mainView.transform.Find("Layout/btn_search").GetComponent<Button>();
          btnHot = mainView.transform.Find("Layout/btn_hot").GetComponent<Button>();
          btnSearch.onClick.RemoveAllListeners();
          btnSearch.onClick.AddListener(() =>
          {
             GAManager.Instance.track("ClickSearchButton");
             SoundMgr.Instance.PlayVoice("btn_click_positive");
             // No window opens here; the list window opens from Refresh once SniperOpenListEvent
             // is raised, and only while this window is enabled.
             SniperAnchorMgr.Instance.SendReqAnchorList();

          });
          btnHot.onClick.RemoveAllListeners();
          btnHot.onClick.AddListener(() =>
          {
             SoundMgr.Instance.PlayVoice("btn_click_positive");
             DDZUIMgr.Instance.OpenWindow<UISniperAnchorHotListView>();
          });
          btnHelp= mainView.transform.Find("btn_help").GetComponent<Button>();
          btnHelp.onClick.RemoveAllListeners();
          btnHelp.onClick.AddListener(() =>
          {
             SoundMgr.Instance.PlayVoice("btn_click_positive");
             DDZUIMgr.Instance.OpenWindow<UISniperAnchorMainRuleView>();
          });

          anchorSetting = mainView.transform.Find("anchorSetting").GetComponent<Button>();
          anchorSetting.onClick.RemoveAllListeners();
          anchorSetting.onClick.AddListener(() =>
          {
             SoundMgr.Instance.PlayVoice("btn_click_positive");
             DDZUIMgr.Instance.OpenWindow<UISniperAnchorSettingView>();
          });
       }

       protected override void OnEnable()
       {
          base.OnEnable();
          GAManager.Instance.track("OpenJujiWindow");
          // The event is registered only while the window is enabled and is removed in OnDisable,
          // so a closed main window never opens the list.
          EventCenter.Instance.Register(SniperAnchorMgrEvent.SniperOpenListEvent, Refresh);
          Init();
       }
       protected override void OnDisable()
       {
          base.OnDisable();
          EventCenter.Instance.Unregister(SniperAnchorMgrEvent.SniperOpenListEvent, Refresh);
       }
       public void Refresh()
       {
          DDZUIMgr.Instance.OpenWindow<UISniperAnchorListView>();
       }
       public void Init()
       {
          // The times are shown as the manager stores them; a start of A and an end of B reads
          // "活动时间：A-B".
          time.text = string.Format("活动时间：{0}-{1}", SniperAnchorMgr.Instance.entranceInfo.startTime, SniperAnchorMgr.Instance.entranceInfo.endTime);
          anchorSetting.gameObject.SetActive(SniperAnchorMgr.Instance.entranceInfo.isStreamer);
          //热度榜按钮显影
          SniperAnchorMgr.Instance.SendReqEntranceInfo();
          if (SniperAnchorMgr.Instance.entranceInfo.heatRank)
          {
             btnHot.gameObject.SetActive(true);
          }
          else
          {
             btnHot.gameObject.SetActive(false);
          }
       }
       
    }
}
