/*
 * Two-seat variant of DDZCanjuMatchReady2. initView adds a name row component to two user slots,
 * with no click callback, and shows the current match name and round from the manager. RefreshUI
 * writes seat names from a DDZEgmWaitTableInfo. When the start animation finishes, it sends the
 * load-scene event and opens the two-seat table window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchReady2OB : DDZCanjuMatchReady2
    {
        private Button _closebtn;
        private Text _titleText;
        private Text _desText;

        private List<DDZCanjuMatchOBNode> _obNodeList = new List<DDZCanjuMatchOBNode>();

        public override void initView()
        {
            base.initView();
            for (int i = 0; i < 2; i++)
            {
                var node = transform.Find($"content/left/user{i}").gameObject.AddComponent<DDZCanjuMatchOBNode>();
                // No callback is given and RefreshUI passes canClick false, so these rows never
                // report clicks.
                node.Init();
                _obNodeList.Add(node);
            }
            
            _titleText = transform.Find("content/top/des/title").GetComponent<Text>();
            _desText = transform.Find("content/top/des/des").GetComponent<Text>();
            _closebtn = transform.Find("content/close_btn").GetComponent<Button>();
            _closebtn.onClick.AddListener(CloseWindow);
            _titleText.text = DDZCanjuMatchMgr.Instance.CurMatchNameStr;
            _desText.text = DDZCanjuMatchMgr.Instance.CurMatchTurnStr;
        }

        public override void RefreshUI(object obj)
        {
            base.RefreshUI(obj);
            // Objects of any other type are ignored after the base refresh.
            var info = obj as DDZEgmWaitTableInfo;
            if (info != null)
            {
                // Rows without a matching seat entry are shown with an empty name.
                for (int i = 0; i < _obNodeList.Count; i++)
                {
                    var seatName = i < info.seats.Count() ? info.seats[i].name : string.Empty;
                    _obNodeList[i].RefreshUI(seatName, 0, false);
                }
            }
        }

        protected override void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");

            DDZUIMgr.Instance.CloseWindow<DDZCanjuMatchReady2OB>();
        }

        public override void OnStartAniFinish()
        {
            // The load-scene event is sent before the table window opens.
            EventCenter.Instance.SendEvent(GameEventDef.Canju_Match_LoadScene);

            DDZUIMgr.Instance.OpenWindow<DDZCanjuMatchTable2OB>();
        }
    }
}
