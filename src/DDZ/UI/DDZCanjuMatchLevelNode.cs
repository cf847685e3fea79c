/*
 * Drives a single level button in the match level grid. The level select screen clones it and
 * calls SetShow, which stores the level id, difficulty, kind, room id and 1-based index. SetShow
 * also picks the background: state 1 shows the success background and hides the number, and any
 * other state shows the common background with the index. A click on state 0 or 2 opens the match
 * table view and sends the enter-stage request with the stored values. A click on state 1 only
 * shows a tip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DDZ.UI
{
    public class DDZCanjuMatchLevelNode : MonoBehaviour
    {
        public CanjuMatchLevelDifficulty Difficulty { get; set; }

        public int State { get; set; }

        public string LevelId { get; set; }

        private GameObject _commonBgObj;

        private GameObject _successBgObj;

        private Button _btn;

        private Text _levelText;

        private int _curKind, _curRoomId;
        /// <summary>
        /// This guards InitSelf, so the lookups and the click listener are set up once even when
        /// SetShow runs repeatedly.
        /// </summary>
        private bool _isInit;
        private int _index;
        
        void InitSelf()
        {
            if (_isInit)
                return;

            _isInit = true;
            _commonBgObj = transform.Find("bg_common").gameObject;
            _successBgObj = transform.Find("bg_success").gameObject;
            _btn = transform.GetComponent<Button>();
            _btn.onClick.AddListener(OnClickBtn);
            _levelText = transform.Find("level_index").GetComponent<Text>();
        }

        public void SetShow(int state,CanjuMatchLevelDifficulty difficulty, string levelId, int kind, int roomId, int index)
        {
            InitSelf();
            State = state;
            Difficulty = difficulty;
            LevelId = levelId;
            _curKind = kind;
            _curRoomId = roomId;
            _index = index;
            
            // State 1 is the passed state. Every other value gets the common background.
            _commonBgObj.SetActive(state != 1);
            _successBgObj.SetActive(state ==1 );

            if (state != 1)
            {
                _levelText.text = _index.ToString();
            }
            else
            {
                if (state == 1)
                {
                    // This hides the number label. Neither UpdateState nor a later SetShow with
                    // another state turns it back on.
                    _levelText.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// This relies on SetShow having run InitSelf first, because otherwise the background
        /// fields are null. It swaps only the backgrounds and never touches the level text.
        /// </summary>
        public void UpdateState(int state)
        {
            State = state;
            _commonBgObj.SetActive(state != 1);
            _successBgObj.SetActive(state ==1 );
        }

        void OnClickBtn()
        {
            // Any state other than 0, 1 or 2 makes a click do nothing.
            switch (State)
            {
                case 0:
                case 2:
                    QDebug.Log($"[cj match]enter level {LevelId} , difficulty : {Difficulty}");
                    // The enter request is wrapped in the callback handed to OpenMatchTableView,
                    // so it is sent whenever that call invokes it. It uses the kind, room and
                    // level id stored by SetShow.
                    MonoSingleton<DDZCanjuMatchMgr>.Instance.OpenMatchTableView(() =>
                    {
                        MonoSingleton<DDZCanjuMatchMgr>.Instance.SendMsgForEnterStageTable(_curKind, _curRoomId, LevelId);
                    });
                    break;
                case 1:
                    GameCommon.ShowTips("已通关");
                    break;
            }
        }
    }
}
