/*
 * Runs an editor screen for arranging the two hands of a live endgame level. It lays out 54 cards
 * in a selection area. Clicking a card moves it into the robot or player area, whichever is being
 * edited, and greys it out in the selection area until it is clicked again in its hand area. After
 * the card prefab loads asynchronously, hands from the level's config and the level's precomputed
 * AI file are shown. Two jobs report results into fields that Update polls each frame: a
 * MinMaxEngine pre-calculation and a solvability check; Update shows progress and saves through
 * CanjuLiveMgr.
 */
using DDZ.EndGame;
using static DDZ.EndGame.EndGameAI;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 残局 配牌界面
    /// </summary>
    public class UICanjuEditorView : UIBaseView
    {
        /// <summary>
        /// Stays null until LoadRes finishes, and OnEnable uses that null to skip building the
        /// layout before the prefab exists.
        /// </summary>
        private GameObject cardPrefab;  //card prefab
        const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardOutPrefab.prefab";   //prefab的路径

        /// <summary>
        /// Kept in descending order of GetCardValueById, and the same order is used as the sibling
        /// order of the card objects under _playerArea.
        /// </summary>
        private List<int> _playerCardList = new List<int>();   //player的牌列表
        /// <summary>
        /// Maps a card id to its object in the player area, so that a click on that card can find
        /// the object and return it to the pool.
        /// </summary>
        private Dictionary<int, JDCardEndComponent> _playerAreaCardsDic = new Dictionary<int, JDCardEndComponent>();   //当前player区域的牌
        private List<int> _robotCardList = new List<int>();   //robot的牌列表
        private Dictionary<int, JDCardEndComponent> _robotAreaCardsDic = new Dictionary<int, JDCardEndComponent>();   //当前robot区域的牌
        /// <summary>
        /// Keyed by card id 0 to 53; true while the card sits in either hand, which makes its
        /// selection-area copy ignore clicks.
        /// </summary>
        private Dictionary<int, bool> _cardsUsedDic = new Dictionary<int, bool>();    //记录牌被使用的情况
        /// <summary>
        /// Holds one greyable card object for every id; all add and remove methods index it
        /// directly, so CreateSelectAreaCards must run before them.
        /// </summary>
        private Dictionary<int, JDCardEndComponent> _allCardAreaCardsDic = new Dictionary<int, JDCardEndComponent>();    //所有牌区域的牌

        /// <summary>
        /// A stack of deactivated card objects: GetOneCard takes from the end and ReCycleOneCard
        /// appends to it.
        /// </summary>
        private List<JDCardEndComponent> _cardPool = new List<JDCardEndComponent>();    //回收的牌对象池

        private Transform _allCardArea; //所有牌区域
        private Transform _robotArea;   //machine牌放置区域
        private Transform _playerArea;  //player牌放置区域

        public GameObject _robotCommonBg;   //machine未激活背景
        public GameObject _robotSelectBg;   //machine激活背景
        public GameObject _playerCommonBg;  //player未激活背景
        public GameObject _playerSelectBg;  //player激活背景

        private Text _titleText;    //关卡标题

        /// <summary>
        /// False by default, so selection clicks go to the robot hand until the player area or
        /// player button is clicked.
        /// </summary>
        private bool _isEditorPlayer = false;   //当前是否是配置玩家牌模式

        private Text _btngenText;   //生成按钮的文本

        private Transform _noticetip;   //提示节点
        private Text _noticeText;   //提示文本

        private GameObject _noticeBtn2;  //提示节点的按钮2


        #region 异步计算AI文件相关的

        /// <summary>
        /// Written by the background task's continuation and read by Update, which treats a
        /// non-null value as "pre-calculation finished"; CheckPreDataValid also compares it with
        /// the current hands.
        /// </summary>
        private AIPreData curPreData;
        private AIResult curAIResult;
        /// <summary>
        /// Used to detect stale results: StopGenTask nulls it, so a continuation from a cancelled
        /// task sees curTask != task and drops its result.
        /// </summary>
        private Task<AIPreData> curTask;
        /// <summary>
        /// Copies of the hands taken when the task starts; ShowAIPreResult saves these rather than
        /// the live lists, so the saved level matches what was calculated.
        /// </summary>
        private List<int> curTaskPlayerCards;   //当前计算任务使用的玩家牌
        private List<int> curTaskAICards;   //当前计算任务使用的机器人牌
        /// <summary>
        /// Shared by both jobs; Update reads it to show elapsed seconds, or shows -1 while it is
        /// null.
        /// </summary>
        private Stopwatch curWatch;
        /// <summary>
        /// Checked before inCheckSave in Update, so if both were set, only the pre-calculation
        /// progress would be shown.
        /// </summary>
        private bool inCalculate = false;   //正在异步计算PreData
        private bool inCheckSave = false;   //当前是否在异步保存中

        #endregion

        public override void initView()
        {
            base.initView();

            // All node lookups assume the prefab hierarchy; a renamed node gives null here and a
            // NullReferenceException on the first use.
            _allCardArea = transform.Find("ContentRoot/contents/all_card");
            _robotArea = transform.Find("ContentRoot/contents/robot_area");
            _playerArea = transform.Find("ContentRoot/contents/player_area");

            _robotCommonBg = transform.Find("ContentRoot/contents/robot_areabg/common").gameObject;
            _robotSelectBg = transform.Find("ContentRoot/contents/robot_areabg/select").gameObject;
            _playerCommonBg = transform.Find("ContentRoot/contents/player_areabg/common").gameObject;
            _playerSelectBg = transform.Find("ContentRoot/contents/player_areabg/select").gameObject;

            _titleText = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/topBg/topTitle").GetComponent<Text>();

            _btngenText = transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_gendata/Text").GetComponent<Text>();

            _noticetip = transform.Find("ContentRoot/noticetip");
            _noticeBtn2 = transform.Find("ContentRoot/noticetip/ContentRoot/Buttons/ButtonTwo").gameObject;
            _noticeBtn2.SetActive(false);
            _noticeText = transform.Find("ContentRoot/noticetip/ContentRoot/UIWindowSmall/ContentRoot/NoticeInfo").GetComponent<Text>();
            // The notice panel starts hidden and is shown only while a job runs; its second button
            // (force save) is shown only for the save check.
            _noticetip.gameObject.SetActive(false);

            // Loading is asynchronous, so the card layout appears a frame or more after initView
            // returns; SetShow is called when loading ends.
            StartCoroutine(LoadRes());
            RegsiterButtonsEvent();
        }

        protected override void OnEnable()
        {
            // On the first enable the prefab is usually still loading and LoadRes calls SetShow
            // itself; later enables rebuild the layout directly.
            if (cardPrefab != null)
            {
                SetShow();
            }
            _titleText.text = $"记牌器({Singleton<CanjuLiveMgr>.Instance.CurEditorLevel})";
        }

        /// <summary>
        /// 注册相关控件的事件等
        /// </summary>
        private void RegsiterButtonsEvent()
        {
            transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_player").GetComponent<Button>().onClick.AddListener(OnClickPlayerEditor);
            transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_robot").GetComponent<Button>().onClick.AddListener(OnClickRobotEditor);
            transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_save").GetComponent<Button>().onClick.AddListener(OnClickSave);
            transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_back").GetComponent<Button>().onClick.AddListener(OnClickBack);
            transform.Find("ContentRoot/contents/robot_title/btn_reset").GetComponent<Button>().onClick.AddListener(OnClickRobotResetBtn);
            transform.Find("ContentRoot/contents/player_title/btn_reset").GetComponent<Button>().onClick.AddListener(OnClickPlayerResetBtn);

            // Clicking either area's background also switches which hand receives cards, the same
            // as the two mode buttons.
            transform.Find("ContentRoot/contents/robot_areabg").GetComponent<Button>().onClick.AddListener(OnClickRobotEditor);
            transform.Find("ContentRoot/contents/player_areabg").GetComponent<Button>().onClick.AddListener(OnClickPlayerEditor);

            // The generate button acts as a toggle: while a calculation is running, pressing it
            // again stops it (see GenerateLevelPreDataMT).
            transform.Find("ContentRoot/BackGround/UIWindowMiddleBg/bg/btn_gendata").GetComponent<Button>().onClick.AddListener(GenerateLevelPreDataMT);

            transform.Find("ContentRoot/noticetip/ContentRoot/Buttons/ButtonOne/Button").GetComponent<Button>().onClick.AddListener(StopGenTask);
            transform.Find("ContentRoot/noticetip/ContentRoot/Buttons/ButtonTwo/Button").GetComponent<Button>().onClick.AddListener(OnForceSave);
        }

        /// <summary>
        /// 加载相关资源
        /// </summary>
        /// <returns></returns>
        IEnumerator LoadRes()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
            {
                cardPrefab = pref as GameObject;
            });
            // Waits one extra frame after the load callback before building the layout.
            yield return null;
            //资源加载成功，设置相关的显示
            SetShow();
        }

        /// <summary>
        /// 加载界面后
        /// </summary>
        private void SetShow()
        {
            //首先创建底部选择区域的牌
            CreateSelectAreaCards();

            // A null config (a level with no saved hands) leaves both areas empty.
            CanjuLiveConfig config = Singleton<CanjuLiveMgr>.Instance.GetCanjuZBConfig(Singleton<CanjuLiveMgr>.Instance.CurEditorLevel);
            if (config != null)
            {
                //将配置表中已经存在的牌放置到对应的区域
                if (config.robotCards != null && config.robotCards.Count > 0)
                {
                    foreach (int i in config.robotCards)
                    {
                        // nocheck skips the per-card validity check while the hands are loading;
                        // the check runs once when the predata file arrives.
                        AddCardToRobotArea(i, true);
                    }
                }
                //将配置表中已经存在的牌放置到对应的区域
                if (config.playerCards != null && config.playerCards.Count > 0)
                {
                    foreach (int i in config.playerCards)
                    {
                        AddCardToPlayerArea(i, true);
                    }
                }

            }

            SetBgNodeShow();  //设置背景显示

            //加载残局预计算数据
            StartCoroutine(LoadSerializeDataIE<AIPreData>("EndGame/predata_live_" + Singleton<CanjuLiveMgr>.Instance.CurEditorLevel + ".bin", (predata) =>
            {
                curPreData = predata;
                CheckPreDataValid();
            }));

        }

        /// <summary>
        /// 在备选列表处创建牌
        /// </summary>
        private void CreateSelectAreaCards()
        {
            List<int> idlist = new List<int>();
            _allCardAreaCardsDic.Clear();
            // Card ids are 0 to 53, and every id is marked unused before any hand is placed.
            for (int i = 0; i < 54; i++)
            {
                idlist.Add(i);
                _cardsUsedDic[i] = false;   //初始化为未使用
            }


            List<CardInfo> list = new List<CardInfo>();
            for (int i = 0; i < idlist.Count; i++)
            {
                list.Add(new CardInfo(idlist[i]));
            }
            // The selection area is ordered by CardCommon's sort, which may differ from the
            // descending weight order used in the two hand areas.
            list = CardCommon.GetCardListSorted(list);

            for (int i = 0; i < list.Count; i++)
            {
                JDCardEndComponent card = CreateOneCard(list[i].ServerNum, _allCardArea, OnClickSelectAreaCard);
                _allCardAreaCardsDic[list[i].ServerNum] = card;
            }
        }

        /// <summary>
        /// 添加新的牌到robot区域
        /// </summary>
        private void AddCardToRobotArea(int id, bool nocheck = false)
        {
            _cardsUsedDic[id] = true;
            // Greys the selection copy instead of moving it, so the selection area keeps a fixed
            // layout of all 54 cards.
            _allCardAreaCardsDic[id].SetGrayShow(true);
            // The returned list index becomes the object's sibling index, which keeps the
            // on-screen order equal to the list order.
            int index = AddNumToListWithOrder(_robotCardList, id);
            //创建新的牌
            JDCardEndComponent carScript = CreateOneCard(id, _robotArea, RemoveCardToSelectArea);
            carScript.transform.SetSiblingIndex(index);
            _robotAreaCardsDic[id] = carScript;
            UnityEngine.Debug.Log(string.Join(",", _robotCardList) + " ||||||  insert index : " + index);

            if (!nocheck)
            {
                CheckPreDataValid();
            }
        }

        /// <summary>
        /// 添加新的牌到player
        /// </summary>
        private void AddCardToPlayerArea(int id, bool nocheck = false)
        {
            _cardsUsedDic[id] = true;
            _allCardAreaCardsDic[id].SetGrayShow(true);
            int index = AddNumToListWithOrder(_playerCardList, id);
            //创建新的牌
            JDCardEndComponent carScript = CreateOneCard(id, _playerArea, RemoveCardToSelectArea);
            carScript.transform.SetSiblingIndex(index);
            _playerAreaCardsDic[id] = carScript;
            UnityEngine.Debug.Log(string.Join(",", _playerCardList) + " ||||||  insert index : " + index);

            if (!nocheck)
            {
                CheckPreDataValid();
            }
        }

        /// <summary>
        /// 从各自区域删除一张牌，移动到选择区域
        /// </summary>
        private void RemoveCardToSelectArea(int id)
        {
            _cardsUsedDic[id] = false;
            _allCardAreaCardsDic[id].SetGrayShow(false);

            JDCardEndComponent scripts = null;
            // The player dictionary is checked first; a card is in at most one hand, because
            // selection clicks on used cards are ignored.
            if (_playerAreaCardsDic.TryGetValue(id, out scripts))
            {
                //如果是playe区域
                _playerCardList.Remove(id);
                _playerAreaCardsDic.Remove(id);
                ReCycleOneCard(scripts);
            }
            else if (_robotAreaCardsDic.TryGetValue(id, out scripts))
            {
                //如果是robot区域
                _robotCardList.Remove(id);
                _robotAreaCardsDic.Remove(id);
                ReCycleOneCard(scripts);
            }

            // Every removal re-runs the check, so removing a card usually changes the hash and the
            // button text returns to the "generate" wording.
            CheckPreDataValid();
        }

        /// <summary>
        /// 创建一张新的牌
        /// </summary>
        /// <param name="serverNum">牌数字</param>
        /// <param name="parent">父节点</param>
        /// <param name="clickCallBack">点击回调</param>
        /// <returns></returns>
        private JDCardEndComponent CreateOneCard(int serverNum, Transform parent, System.Action<int> clickCallBack)
        {
            // A pooled card may still show grey or other state from its last use, so every display
            // flag is reset below.
            JDCardEndComponent script = GetOneCard(parent);
            script.SetCardInfoByServerNum(serverNum);
            script.SetDizhuShow(false);
            script.SetGrayShow(false);
            script.gameObject.SetActive(true);
            if (clickCallBack != null)
            {
                // The component and Button are added only when missing, because pooled objects
                // keep them from earlier uses.
                Transform first = script.transform.GetFirstChild();
                if (first.GetComponent<InvisibleGraphic>() == null)
                {
                    first.gameObject.AddComponent<InvisibleGraphic>();
                }
                Button btn = script.gameObject.GetComponent<Button>();
                if (btn == null)
                {
                    btn = script.gameObject.AddComponent<Button>();
                }
                // Clears the callback a recycled card had in its previous area before binding the
                // new one; the lambda captures serverNum, so each button reports its own card id.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() => { clickCallBack(serverNum); });
            }
            return script;
        }

        /// <summary>
        /// 设置两边背景的显示
        /// </summary>
        public void SetBgNodeShow()
        {
            // Exactly one background of each pair is active: the side being edited shows its
            // select background and the other side shows its common one.
            _playerCommonBg.SetActive(!_isEditorPlayer);
            _playerSelectBg.SetActive(_isEditorPlayer);
            _robotCommonBg.SetActive(_isEditorPlayer);
            _robotSelectBg.SetActive(!_isEditorPlayer);
        }

        /// <summary>
        /// 根据牌大小，顺序插入新增的牌
        /// </summary>
        public int AddNumToListWithOrder(List<int> list, int num)
        {
            // Inserts num before the first entry whose weight is less than or equal to its own, so
            // the list stays in descending weight order. For example, with weights [530, 141, 50],
            // id 13 (weight 131) goes in at index 2, and id 2 (weight 20) finds no smaller entry
            // and is appended at index 3.
            int len = list.Count;
            int value = GetCardValueById(num);  //根据id获取加权值
            for (int i = 0; i < len; i++)
            {
                if (value >= GetCardValueById(list[i]))
                {
                    list.Insert(i, num);
                    return i;
                }
            }
            list.Add(num);
            return len;//返回新插入的下标
        }
        /// <summary>
        /// 返回牌的权值用于计算排序
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private int GetCardValueById(int id)
        {
            // Ids 52 and 53 give 520 and 530, above the largest value for any other id (14*10+3 =
            // 143), so they always sort first.
            if (id >= 52)
            {
                return id * 10;
            }
            // Raises ranks 0 and 1 above rank 12, and the suit digit breaks ties. For example, id
            // 14 gives v=1→14, c=1, result 141; id 12 gives 120. Ids below 52 never share a value,
            // because c is 0 to 3.
            int v = id % 13; //牌值
            if (v < 2)
            {
                v = v + 13;
            }
            int c = id / 13;//花色
            return v * 10 + c;
        }

        /// <summary>
        /// 选择区域牌的点击回调
        /// </summary>
        /// <param name="id"></param>
        private void OnClickSelectAreaCard(int id)
        {
            bool isUsed = _cardsUsedDic[id];
            QDebug.Log("Select Area click : " + id + " , isUsed : " + isUsed);
            // A used card is already in a hand and is shown grey here, so its click is ignored.
            if (isUsed)
            {
                return;
            }
            if (_isEditorPlayer)
            {
                AddCardToPlayerArea(id);
            }
            else
            {
                AddCardToRobotArea(id);
            }
        }

        #region 各种按钮的注册和响应消息

        private void OnClickPlayerEditor()
        {
            _isEditorPlayer = true;
            SetBgNodeShow();
        }
        private void OnClickRobotEditor()
        {
            _isEditorPlayer = false;
            SetBgNodeShow();
        }
        private void OnClickSave()
        {
            // Both hands must be non-empty; otherwise a notice is shown and nothing is checked or
            // saved.
            if (_robotCardList.Count > 0 && _playerCardList.Count > 0)
            {
                CheckAndSave();
            }
            else
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "保存失败：机器人或玩家手牌不能为空", "确定");
            }
        }
        private void OnClickBack()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuEditorView>();
        }
        /// <summary>
        /// 重置机器人手中的牌
        /// </summary>
        private void OnClickRobotResetBtn()
        {
            // Recycling happens inside the loop, and the list is cleared only after it, so the
            // foreach never sees the list change.
            foreach (int id in _robotCardList)
            {
                ReCycleOneCard(_robotAreaCardsDic[id]);
                _robotAreaCardsDic.Remove(id);
                _allCardAreaCardsDic[id].SetGrayShow(false);
                _cardsUsedDic[id] = false;
            }
            _robotCardList.Clear();
        }
        /// <summary>
        /// 重置玩家手中的牌
        /// </summary>
        private void OnClickPlayerResetBtn()
        {
            foreach (int id in _playerCardList)
            {
                ReCycleOneCard(_playerAreaCardsDic[id]);
                _playerAreaCardsDic.Remove(id);
                _allCardAreaCardsDic[id].SetGrayShow(false);
                _cardsUsedDic[id] = false;
            }
            _playerCardList.Clear();
        }
        public void StopGenTask()
        {
            // The static flag makes the running MinMaxEngine search stop; clearing curTask makes
            // the task's continuation drop any result it still produces.
            MinMaxEngine.forceStop = true;
            curTask = null;
            inCalculate = false;
            inCheckSave = false;
            curPreData = null;
            // curPreData is null at this point, so this only resets the generate button to its
            // "generate" text.
            CheckPreDataValid();
            _noticetip.gameObject.SetActive(false);
        }

        /// <summary>
        /// 强制跳过保存
        /// </summary>
        public void OnForceSave()
        {
            // Force save applies only during the save check; the dialog warns that the layout's
            // validity will be unknown. If confirmed, the current hands are saved without a
            // result.
            if (inCheckSave)
            {
                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("注意", "若未等待计算结果跳过此牌局，系统将无法判断当前牌型是否合理，是否确认跳过？", "确定", "取消", ()=> {
                    StopGenTask();
                    _noticeBtn2.SetActive(false);
                    inCheckSave = false;
                    Singleton<CanjuLiveMgr>.Instance.SaveToJson(_robotCardList, _playerCardList);
                    string tip = "关卡已保存";
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", tip, "确定");
                    curAIResult = null;
                });
            }
        }

        private void OnDestroy()
        {
            if (inCalculate)
            {
                StopGenTask();
            }
        }
        #endregion

        private bool CheckPreDataValid()
        {
            //检测当前已计算的curPreData信息和当前配牌信息是否匹配
            bool isValid = false;
            if (curPreData != null)
            {
                // Both hands are converted, then sorted, before hashing, so the match does not
                // depend on insertion order; the hash must equal the CheckSum stored in the loaded
                // or just-computed predata.
                List<int> player = EndGameCardHelper.ConvertToBase(_playerCardList);
                List<int> robot = EndGameCardHelper.ConvertToBase(_robotCardList);
                player.Sort();
                robot.Sort();
                int hashcode = EndGameCardHelper.GetHashCode(player, robot);
                isValid = (hashcode == curPreData.CheckSum);
            }
            if (isValid)
            {
                _btngenText.text = "重新生成AI并保存";
            }
            else
            {
                _btngenText.text = "生成AI并保存配牌";
            }
            return isValid;
        }

        /// <summary>
        /// 生成指定关卡的预计算数据再保存到磁盘 (子线程计算)
        /// </summary>
        public void GenerateLevelPreDataMT()
        {
            if (inCalculate)
            {
                StopGenTask();
                return;
            }

            if (_robotCardList.Count <= 0 || _playerCardList.Count <= 0)
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "保存失败：机器人或玩家手牌不能为空", "确定");
                return;
            }
            // If the predata already matches these hands, generating runs only after the user
            // confirms, because it can take a long time.
            if (CheckPreDataValid())
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", "当前已生成过AI数据,是否重新生成,这可能耗费大量时间.", "确定", DoGenerate);
                return;
            }
            DoGenerate();
        }

        /// <summary>
        /// 进行计算
        /// </summary>
        private void DoGenerate()
        {
            int levelid = Singleton<CanjuLiveMgr>.Instance.CurEditorLevel;
            // These are copies of the live lists, so the background task is not affected by
            // edits the UI makes while it runs.
            List<int> playerCards = new List<int>(_playerCardList);
            List<int> aiCards = new List<int>(_robotCardList);
            curTaskPlayerCards = playerCards;
            curTaskAICards = aiCards;

            // The same file name that SetShow loads from, with levelid captured so that a later
            // level switch does not affect this task.
            string path = $"/EndGame/predata_live_{levelid}.bin";
            curWatch = Stopwatch.StartNew();
            curPreData = null;
            inCalculate = true;
            _noticetip.gameObject.SetActive(true);
            _noticeBtn2.SetActive(false);
            // Reset before starting, because an earlier StopGenTask may have left the flag set,
            // which would end this search at once.
            MinMaxEngine.forceStop = false;
            Task<AIPreData> task = Task.Run(() =>
            {
                return GenerateLevelPreData(levelid, playerCards, aiCards, path);
            });
            curTask = task;
            // This continuation runs only on failure and only logs; the next continuation runs
            // whatever the outcome.
            task.ContinueWith((t) =>
            {
                string tip = t.Exception.ToString();
                UnityEngine.Debug.Log("异步计算异常:" + tip);
                MinMaxEngine.forceStop = false;
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith((t) =>
            {
                curWatch.Stop();
                UnityEngine.Debug.Log($"异步计算耗时:{(curWatch.ElapsedMilliseconds * 1.0f / 1000)}");
                // Only the current task may publish: after StopGenTask, or after a newer task
                // starts, this result is discarded. Setting curPreData is what lets Update finish
                // the job on the main thread.
                if (curTask == task)
                {
                    curPreData = task.Result;
                    MinMaxEngine.forceStop = false;
                }
            });
            UnityEngine.Debug.Log("已开始异步计算,等待结果中...");
            curTask = task;
        }

        /// <summary>
        /// 检测并保存
        /// </summary>
        private void CheckAndSave()
        {
            // These refer to the live hand lists themselves, not copies, so the sorts below
            // reorder _playerCardList and _robotCardList.
            List<int> playerCards = _playerCardList;
            List<int> aiCards = _robotCardList;
            
            playerCards.Sort();
            aiCards.Sort();

            _noticetip.gameObject.SetActive(true);
            _noticeBtn2.SetActive(true);
            inCheckSave = true;
            curAIResult = null;
            curWatch = Stopwatch.StartNew();
            MinMaxEngine.forceStop = false;
            // The check's result is stored in curAIResult, and Update acts on it; isAIWin decides
            // whether the level is saved.
            CalCulateCanJu(aiCards, playerCards, new List<int>(), (result) => {
                curWatch.Stop();
                curAIResult = result;
                MinMaxEngine.forceStop = false;
            });
        }

        #region Update相关
        private void Update()
        {
            if (inCalculate)
            {
                // The text shows the engine's running count, so progress can be seen even though
                // the result has not arrived.
                float cost = curWatch == null ? -1 : curWatch.ElapsedMilliseconds * 1.0f / 1000;
                string s = $"正在预计算AI数据,已耗时{cost.ToString("0.")}秒\n" +
                    $"若计算时间过久则说明该牌局过于复杂\n" +
                    $"或AI不能胜利\n" +
                    $"当前已计算{MinMaxEngine.count}种";
                _noticeText.text = s;
                // ShowAIPreResult reads curPreData, so it must run before the field is cleared.
                if (curPreData != null)
                {
                    //计算完成
                    ShowAIPreResult();
                    inCalculate = false;
                    curPreData = null;
                }

            }
            else if (inCheckSave)
            {
                float cost = curWatch == null ? -1 : curWatch.ElapsedMilliseconds * 1.0f / 1000;
                string s = $"正在检查关卡是否可破解,已耗时{cost.ToString("0.")}秒\n" +
                   $"若计算时间过久则说明该牌局过于复杂";
                _noticeText.text = s;
                // The result is cleared after either outcome, so each result is handled exactly
                // once and the panel closes.
                if (curAIResult != null)
                {
                    if (curAIResult.isAIWin)
                    {
                        _noticetip.gameObject.SetActive(false);
                        _noticeBtn2.SetActive(false);
                        inCheckSave = false;
                        Singleton<CanjuLiveMgr>.Instance.SaveToJson(_robotCardList, _playerCardList);
                        string tip = "关卡已保存";
                        MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", tip, "确定");
                        curAIResult = null;
                    }
                    else
                    {
                        _noticetip.gameObject.SetActive(false);
                        _noticeBtn2.SetActive(false);
                        inCheckSave = false;
                        string tip = "关卡无解,无法保存";
                        MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", tip, "确定");
                        curAIResult = null;
                    }
                }
            }
        }

        /// <summary>
        /// 显示计算的结果
        /// </summary>
        private void ShowAIPreResult()
        {
            _noticetip.gameObject.SetActive(false);
            // Counts the first-move children whose value is 0; the message reports this count as
            // the number of first-step solutions, and a count of 0 means the level is reported
            // unwinnable and is not saved.
            AIPreResult[] result = curPreData.result.children;
            int value = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i].value == 0) { value++; }
            }


            // Placeholders: {0} the predata difficulty, {1} the "can"/"cannot" word, {2} the
            // first-move count, {3} a relative difficulty taken from MinMaxEngine.count, added
            // only when a solution exists.
            string s = "计算完成,耗时{0}{3}\n" +
                "该关卡玩家{1}胜利\n" +
                "第一步存在{2}种解法";

            string canWin = "可";
            string diffStr = "";
            if (value == 0)
            {
                canWin = "不可";
            }
            else
            {
                diffStr = $",相对难度:{EndGameCardHelper.GetDifficulty(MinMaxEngine.count).ToString("0.#")}";

            }
            if (value > 0)
            {
                Singleton<CanjuLiveMgr>.Instance.SaveToJson(curTaskAICards, curTaskPlayerCards);
                s += "\n关卡已保存";
            }
            else
            {
                s += "\n关卡无解!不能保存使用!";
            }

            // The hands may have been edited during the calculation, so the button text is
            // refreshed against the new predata before curPreData is cleared.
            CheckPreDataValid();
            MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", string.Format(s, curPreData.difficulty.ToString("0.##"), canWin, value, diffStr), "确定");

        }

        #endregion


        #region 对象池相关的

        /// <summary>
        /// 获取一个card的预制体对象
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private JDCardEndComponent GetOneCard(Transform parent)
        {
            int len = _cardPool.Count;
            if (len > 0)
            {
                // Takes the most recently recycled card and moves it under the new parent; the
                // caller activates it and resets its display.
                JDCardEndComponent card = _cardPool[len - 1];
                _cardPool.RemoveAt(len - 1);
                card.transform.SetParent(parent);
                return card;
            }
            GameObject cardObj = GameObject.Instantiate(cardPrefab, parent);
            // Only new instances get the pivot, normalization and scale, because pooled objects
            // keep these from when they were created.
            cardObj.transform.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);   //以(0,0.5)为锚点
            cardObj.transform.LocalNormalize();

            cardObj.transform.localScale = Vector3.one;

            return cardObj.AddComponent<JDCardEndComponent>();
        }

        /// <summary>
        /// 回收没有用的card到对象池中
        /// </summary>
        /// <param name="card"></param>
        private void ReCycleOneCard(JDCardEndComponent card)
        {
            // Only deactivates the card; its parent is left as it was until GetOneCard reparents
            // it on reuse.
            card.gameObject.SetActive(false);
            _cardPool.Add(card);
        }
        #endregion
    }
}
