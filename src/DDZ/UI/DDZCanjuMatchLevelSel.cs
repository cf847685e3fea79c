/*
 * Builds and refreshes the endgame match level select screen. While enabled it listens for
 * ES2C_DDZ_EGM_RECORD; RefreshUI then restarts the countdown to DDZCanjuMatchMgr.StopTimeSecond
 * and sets each stage's win score label. On the first record RefreshUI clones the level_node
 * template into left and right areas for normal, difficult and expert stages. Later records only
 * update node states through _nodeDic, which maps level ids to the clones and is shared by
 * creation and update. A coroutine rewrites the remaining time as HH:MM:SS once per second.
 */
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchLevelSel : UIBaseView
    {
        /// <summary>
        /// This is keyed by level id. If an id appears in two stages, the later node replaces the
        /// earlier entry, and only that node gets later state updates.
        /// </summary>
        private Dictionary<string, DDZCanjuMatchLevelNode> _nodeDic =
            new Dictionary<string, DDZCanjuMatchLevelNode>(System.StringComparer.Ordinal);
        
        Button btn_back;
        private Transform _content;

        //原节点
        private DDZCanjuMatchLevelNode _normalNode;

        //左右待创建节点Area
        private Transform _normalLeftArea;
        private Transform _normalRightArea;
        private Transform _diffLeftArea;
        private Transform _diffRightArea;
        private Transform _expertLeftArea;
        private Transform _expertRightArea;

        private Text _timeDown;
        private Text _normalScoreText;
        private Text _diffScoreText;
        private Text _expertScoreText;

        /// <summary>
        /// Once this is set, later records change only node states. Card lists that change after
        /// the first build are not re-laid out.
        /// </summary>
        private bool _hasCreate;
        private Coroutine _coroutine;
        
        /// <summary>
        /// This is checked at every countdown tick. Setting it stops the coroutine early, and
        /// timeDownFinish then stays false.
        /// </summary>
        private bool pauseCountDown;
        private bool timeDownFinish;

        public override void initView()
        {
            base.initView();
            _content = transform.Find("content");

            _timeDown = _content.Find("bg_time/time").GetComponent<Text>();
            _normalNode = transform.Find("level_node").GetComponent<DDZCanjuMatchLevelNode>();
            _normalLeftArea = _content.Find("layout/normal/bg/left");
            _normalRightArea = _content.Find("layout/normal/bg/right");
            _diffLeftArea = _content.Find("layout/diff/bg/left");
            _diffRightArea = _content.Find("layout/diff/bg/right");
            _expertLeftArea = _content.Find("layout/expert/bg/left");
            _expertRightArea = _content.Find("layout/expert/bg/right");

            _normalScoreText = _content.Find("layout/normal/score").GetComponent<Text>();
            _diffScoreText = _content.Find("layout/diff/score").GetComponent<Text>();
            _expertScoreText = _content.Find("layout/expert/score").GetComponent<Text>();

            RegisterButtonsEvent();
        }

        /// <summary>
        /// This expects info.stage to hold at least three entries, in the order normal, difficult,
        /// expert.
        /// </summary>
        private void CreateLevelNodes(DDZEgmStageInfo info)
        {
            if (_hasCreate)
                return;

            _hasCreate = true;

            _nodeDic.Clear();

            var stages = info.stage;
            //普通
            var nodeInfo = stages[0];
            var cnt = nodeInfo.cards.Count;
            for (var i = 0; i < cnt; i++)
            {
                var index = i + 1;
                var cardKey = nodeInfo.cards[i];
                // A level with no record entry is shown as state 0, so it stays clickable.
                if (!info.record.TryGetValue(cardKey, out int state))
                {
                    state = 0;
                }
                DDZCanjuMatchLevelNode node;
                // The first ten normal levels go to the left area and the rest go to the right.
                // For example, 14 cards give 10 left and 4 right. The right side shows indexes 11
                // to 14 because index is i + 1.
                if (i < 10)
                {
                    node = Object.Instantiate(_normalNode, _normalLeftArea);
                }
                else
                {
                    node = Object.Instantiate(_normalNode, _normalRightArea);
                }
                
                node.SetShow(state,CanjuMatchLevelDifficulty.normal, cardKey,info.kind,info.roomId,index);
                _nodeDic[cardKey] = node;
            }
            //困难
            var diffInfo = stages[1];
            var cnt2 = diffInfo.cards.Count;
            for (var i = 0; i < cnt2; i++)
            {
                var index = i + 1;
                var cardKey = diffInfo.cards[i];
                if (!info.record.TryGetValue(cardKey, out int state))
                {
                    state = 0;
                }
                DDZCanjuMatchLevelNode node;
                if (i < 10)
                {
                    node = Object.Instantiate(_normalNode, _diffLeftArea);
                }
                else
                {
                    node = Object.Instantiate(_normalNode, _diffRightArea);
                }
                
                node.SetShow(state,CanjuMatchLevelDifficulty.difficult, cardKey ,info.kind,info.roomId,index);
                _nodeDic[cardKey] = node;
            }
            //专家
            var exInfo = stages[2];
            var cnt3 = exInfo.cards.Count;
            for (var i = 0; i < cnt3; i++)
            {
                var index = i + 1;
                var cardKey = exInfo.cards[i];
                if (!info.record.TryGetValue(cardKey, out int state))
                {
                    state = 0;
                }
                
                DDZCanjuMatchLevelNode node;
                // Expert levels split at five instead of ten.
                if (i < 5)
                {
                    node = Object.Instantiate(_normalNode, _expertLeftArea);
                }
                else
                {
                    node = Object.Instantiate(_normalNode, _expertRightArea);
                }
                
                node.SetShow(state,CanjuMatchLevelDifficulty.expert, cardKey, info.kind,info.roomId,index);
                _nodeDic[cardKey] = node;
            }
        }
        
        /// <summary>
        /// Nodes whose id is absent from the record keep their current state.
        /// </summary>
        void UpdateLevelNodesState(Dictionary<string,int> record)
        {
            foreach (var kv in _nodeDic)
            {
                if (record.TryGetValue(kv.Key, out int state))
                {
                    kv.Value.UpdateState(state);
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Registering here and unregistering in OnDisable means only the visible screen reacts
            // to record messages.
            RegisterEventHandler();
        }

        void RegisterButtonsEvent()
        {
            btn_back = UITools.GetChild("btn_back", this.transform).GetComponent<Button>();
            btn_back.onClick.AddListener(CloseWindow);
        }

        //注册事件
        void RegisterEventHandler()
        {
            EventCenter.Instance.Register(CLIENT_MSG_ID.ES2C_DDZ_EGM_RECORD, RefreshUI);
        }

        public void RefreshUI(object obj)
        {
            // The payload must be a DDZEgmStageInfo, otherwise the cast throws. A null payload
            // fails later when record or stage is read.
            var info = (DDZEgmStageInfo) obj;
            
            if (_coroutine != null)
            {
                // The previous countdown is stopped so two coroutines never write the time text at
                // once.
                StopCoroutine(_coroutine);
            }
            long timeNow = GameCommon.NowTimer()/1000;
            // Example: StopTimeSecond 5000 and a timeNow of 4880 give 120 remaining seconds. Zero
            // or less starts no countdown, and the label keeps its last text.
            long closeSec = MonoSingleton<DDZCanjuMatchMgr>.Instance.StopTimeSecond - timeNow;
            if(closeSec > 0)
            {
                _coroutine = StartCoroutine(StartTimeCountDown(closeSec));
            }
            if (_hasCreate)
            {
                UpdateLevelNodesState(info.record);
            }
            else
            {
                CreateLevelNodes(info);
            }
            // Each label reads its stage's winScore, so this also needs three stages.
            _normalScoreText.text = $"胜利+{info.stage[0].winScore}分";
            _diffScoreText.text = $"胜利+{info.stage[1].winScore}分";
            _expertScoreText.text = $"胜利+{info.stage[2].winScore}分";
        }

        //关闭界面
        void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close", null);
            // Back opens DDZCanjuLevelSelView instead of closing this view directly.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuLevelSelView>(null, null);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        //注销事件
        void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(CLIENT_MSG_ID.ES2C_DDZ_EGM_RECORD, RefreshUI);
        }

        private IEnumerator StartTimeCountDown(long closeSec)
        {
            // The count runs from closeSec down to 0 inclusive, so it shows closeSec + 1 values
            // one second apart.
            for (long i = closeSec; i >= 0; i--)
            {
                if (pauseCountDown)
                {
                    break;
                }

                var _time = i;
                var seconds = _time % 60;
                var minitus = ((_time / 60) % 60);
                // Example: 3725 seconds gives hours 1, minutes 2 and seconds 5, shown as
                // "01:02:05". Hours are not wrapped, so 100 or more hours print three digits.
                var hours = _time / 3600;

                var strSeconds = seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();
                var strMinitus = minitus < 10 ? "0" + minitus.ToString() : minitus.ToString();
                var strHours = hours < 10 ? "0" + hours.ToString() : hours.ToString();

                _timeDown.text = strHours + ":" + strMinitus + ":" + strSeconds;
                yield return new WaitForSeconds(1);
            }

            if (pauseCountDown)
            {
                yield return null;
            }
            else
            {
                timeDownFinish = true;
            }

        }

        /// <summary>
        /// This clears the pause flag and restarts the countdown from DDZCanjuMgr.HeartTimeDown,
        /// but only when that value is positive.
        /// </summary>
        void ReStartTimeCountDown()
        {
            if (MonoSingleton<DDZCanjuMgr>.Instance.HeartTimeDown > 0)
            {
                pauseCountDown = false;
                _coroutine = StartCoroutine(StartTimeCountDown(MonoSingleton<DDZCanjuMgr>.Instance.HeartTimeDown));
            }
        }
    }
}
