/*
 * Four-seat variant of DDZCanjuMatchReady4. initView adds hidden name rows for four user slots and
 * shows the current match name and round. RefreshUI fills and shows one row per seat in a
 * DDZEgmWaitTableInfo. When the start animation finishes, it sends the load-scene event and opens
 * DDZCanjuMatchTableOB.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchReady4OB : DDZCanjuMatchReady4
    {
        private Button _closebtn;
        private Text _titleText;
        private Text _desText;

        private List<DDZCanjuMatchOBNode> _obNodeList = new List<DDZCanjuMatchOBNode>();
        
        public override void initView()
        {
            base.initView();
            for (int i = 0; i < 4; i++)
            {
                var node = transform.Find($"content/left/user{i}").gameObject.AddComponent<DDZCanjuMatchOBNode>();
                node.Init();
                _obNodeList.Add(node);
                // Rows stay hidden until a seat entry fills them.
                node.gameObject.SetActive(false);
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
            var info = obj as DDZEgmWaitTableInfo;
            if (info != null)
            {
                int count = info.seats.Count;
                // seats may hold at most four entries; rows are only switched on here, so a row
                // shown by an earlier call stays visible.
                for (int i = 0; i < count; i++)
                {
                    _obNodeList[i].RefreshUI(info.seats[i].name, 0, false);
                    _obNodeList[i].gameObject.SetActive(true);
                }
            }
        }

        public override void OnStartAniFinish(int kindId)
        {
            // The load-scene event is sent before the table window opens.
            EventCenter.Instance.SendEvent(GameEventDef.Canju_Match_LoadScene);
            
            DDZUIMgr.Instance.OpenWindow<DDZCanjuMatchTableOB>();
        }

        protected override void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");

            DDZUIMgr.Instance.CloseWindow<DDZCanjuMatchReady4>();
        }
    }
}
