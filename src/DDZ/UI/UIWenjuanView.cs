/*
 * Builds a single-choice form from the subjects in UIWenjuanMgr.wenjuanInfo, collects one answer
 * per subject and submits them. initView wires the buttons and starts LoadPrefabs, which loads
 * five prefabs one after another, waits for the end of the frame and then calls InitWenjuan.
 * InitWenjuan registers RefreshUI for the refresh event and asks UIWenjuanMgr for data. RefreshUI
 * lays out every subject through InitCSubject, whose toggles write the chosen branch key into
 * wenjuanResult via Select. SubmitWJ accepts only when every subject has an answer, then swaps to
 * the success panel, sends the result and starts a countdown that closes the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIWenjuanView : UIAniBaseView
    {
        private Button btn_close;
        private Button btn_submit;
        private Transform wenjuanContent;
        private RectTransform wenjuanContentRect;

        private GameObject wenjuan;
        private GameObject wenjuanSuccess;

        /// <summary>
        /// Kept as a double so that branches.Count / columNum divides without truncation before
        /// Math.Ceiling.
        /// </summary>
        private readonly double columNum = 3;

        private string cellRowPath = "UI/Prefabs/View/wenjuan/CellRow.prefab";
        private string cellImgPath = "UI/Prefabs/View/wenjuan/CellImg.prefab";
        private string cellTextPath = "UI/Prefabs/View/wenjuan/CellText.prefab";
        private string subjectImgPath = "UI/Prefabs/View/wenjuan/subjectImg.prefab";
        private string subjectTextPath = "UI/Prefabs/View/wenjuan/subjectText.prefab";

        private GameObject cellRow;
        private GameObject cellImg;
        private GameObject cellText;
        private GameObject subjectImg;
        private GameObject subjectText;
        private WenjuanInfo wenjuanInfo;

        private Text _timeDown;
        private Text topTitleText;

        /// <summary>
        /// Maps subject key to chosen branch key; it is recreated on every RefreshUI, so earlier
        /// answers are dropped.
        /// </summary>
        private Dictionary<string, string> wenjuanResult;

        private Coroutine _coroutine;
        /// <summary>
        /// Only read by the countdown; when it is true, the countdown stops without closing the
        /// view.
        /// </summary>
        private bool pauseCountDown;
        private bool timeDownFinish;

        public override void initView()
        {
            base.initView();
            // An open UIWenjuanStartView is closed first, so the two windows are not shown
            // together.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIWenjuanStartView>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWenjuanStartView>();

            topTitleText = UITools.GetChild("Text_topTitle", this.transform).GetComponent<Text>();

            btn_close = UITools.GetChild("btn_close", this.transform).GetComponent<Button>();
            btn_close.onClick.AddListener(CloseWenjuanView);

            btn_submit = UITools.GetChild("btn_submit", this.transform).GetComponent<Button>();
            btn_submit.onClick.AddListener(SubmitWJ);
            wenjuan = UITools.GetChild("Wenjuan", this.transform).gameObject;
            wenjuanSuccess = UITools.GetChild("WenjuanSuccess", this.transform).gameObject;

            wenjuanContent = UITools.GetChild("WenjuanContent", this.transform).transform;
            wenjuanContentRect = wenjuanContent.GetComponent<RectTransform>();

            _timeDown = UITools.GetChild("TimeDownText", this.transform).GetComponent<Text>();

            // The prefabs load asynchronously, and InitWenjuan runs only after all five have
            // arrived, because InitCSubject instantiates them.
            StartCoroutine(LoadPrefabs());
        }

        private IEnumerator LoadPrefabs()
        {
            // Each load is awaited before the next one begins, so the five loads run strictly in
            // sequence.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellRowPath, typeof(GameObject), pref =>
            {
                cellRow = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellImgPath, typeof(GameObject), pref =>
            {
                cellImg = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(cellTextPath, typeof(GameObject), pref =>
            {
                cellText = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(subjectImgPath, typeof(GameObject), pref =>
            {
                subjectImg = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(subjectTextPath, typeof(GameObject), pref =>
            {
                subjectText = pref as GameObject;
            });
            yield return new WaitForEndOfFrame();
            InitWenjuan();
        }

        private void RefreshUI()
        {
            // Reads the shared info held by UIWenjuanMgr each time the refresh event fires; the
            // answer map is reset at the same time.
            wenjuanInfo = MonoSingleton<UIWenjuanMgr>.Instance.wenjuanInfo;
            wenjuanResult = new Dictionary<string, string>();
            var subjectInfos = wenjuanInfo.questionnaire;
            if (MonoSingleton<UIWenjuanMgr>.Instance.wenjuanSurveyInfo != null)
            {
                topTitleText.text = MonoSingleton<UIWenjuanMgr>.Instance.wenjuanSurveyInfo.title;
            }
            int subjectCt = 0;
            // Subjects are numbered from 1 in the dictionary's enumeration order. That number is
            // the title prefix and, minus one, the sibling index, which keeps the subjects in
            // order under wenjuanContent.
            foreach (var t in subjectInfos)
            {
                subjectCt++;

                // InitCSubject does all its building before its first yield, so each subject is
                // laid out during this StartCoroutine call.
                StartCoroutine(InitCSubject(t.Value, subjectCt, t.Key));
            }


            // The submit button is shown only after the subjects have been built.
            btn_submit.gameObject.SetActive(true);
        }


        /// <summary>
        /// Builds one subject under wenjuanContent. Image subjects get one cell per branch; text
        /// subjects arrange their branches in rows of columNum cells. All toggles of a subject
        /// share its ToggleGroup, so at most one of them is on.
        /// </summary>
        private IEnumerator InitCSubject(SubjectInfo subInfo, int ct, string subKey)
        {
            var isImgSubject = subInfo.type.Equals("image");
            var olderBranches = subInfo.branches;
            var branches = olderBranches;
            // Shuffling produces a new list, so subInfo.branches itself keeps its order.
            if (subInfo.random.Equals("true"))
            {
                branches = RandomSort(branches);
            }

            if (isImgSubject)
            {
                var subItem = Instantiate(subjectImg, wenjuanContent);
                subItem.transform.SetSiblingIndex(ct - 1);
                subItem.transform.Find("cube").Find("QText").GetComponent<Text>().text = ct + "." + subInfo.title;
                var toggleGroup = subItem.transform.Find("toggleGroup").GetComponent<ToggleGroup>();
                // The foreach variable is captured fresh on each pass, so each toggle reports its
                // own branch key.
                foreach (var tgInfo in branches)
                {
                    var img = tgInfo.img;
                    var cellItem = Instantiate(cellImg, toggleGroup.transform).transform.Find("Toggle").GetComponent<Toggle>();
                    Text txt = cellItem.transform.Find("Label").GetComponent<Text>();
                    cellItem.onValueChanged.AddListener(isOn =>
                    {
                        Select(subKey, tgInfo.key, isOn);
                    });
                    txt.text = tgInfo.txt;
                    cellItem.group = toggleGroup;
                    if (img != null)
                    {
                        URLRawImage subUrlImg = cellItem.transform.Find("Img").GetComponent<URLRawImage>();
                        subUrlImg.imgSizeType = ImageSizeType.None;
                        subUrlImg.ImgUrl = img;

                    }
                }
            }
            else
            {
                var subItem = Instantiate(subjectText, wenjuanContent);
                subItem.transform.SetSiblingIndex(ct - 1);
                subItem.transform.Find("cube").Find("QText").GetComponent<Text>().text = ct + "." + subInfo.title;
                var toggleGroup = subItem.transform.Find("toggleGroup").GetComponent<ToggleGroup>();
                // For example, 7 branches give Ceiling(7 / 3) = 3 rows, with 7 % 3 = 1 cell in the
                // last row. 6 branches give 2 rows and a remainder of 0, which the next line turns
                // into a full last row of 3. With no branches, no row is made.
                int cellRowCt = (int)Math.Ceiling(branches.Count / columNum);
                int lastCellColumCt = branches.Count % (int)columNum;
                lastCellColumCt = lastCellColumCt == 0 ? (int)columNum : lastCellColumCt;
                int cellItemIndex = 0;
                for (int i = 0; i < cellRowCt; i++)
                {
                    var cellRowItem = Instantiate(cellRow, toggleGroup.transform);
                    var cellRowRectTrans = cellRowItem.GetComponent<RectTransform>();
                    // Each row is at least 50 high and grows to fit the tallest label in it.
                    float maxOfCellTextHeight = 50;
                    for (int j = 0; j < columNum; j++)
                    {
                        // Stops the last row after lastCellColumCt cells, so no cell reads past
                        // the end of branches.
                        if (i == cellRowCt - 1 && j > lastCellColumCt - 1)
                            break;
                        var cellItem = Instantiate(cellText, cellRowItem.transform).transform.Find("Toggle").GetComponent<Toggle>();
                        var txt = cellItem.transform.Find("Label").GetComponent<Text>();
                        var txtRect = txt.gameObject.GetComponent<RectTransform>();
                        // Copies the running index for the closure; capturing cellItemIndex itself
                        // would give every toggle the index's final value.
                        int ii = cellItemIndex;
                        cellItem.onValueChanged.AddListener(isOn =>
                        {
                            Select(subKey, branches[ii].key, isOn);
                        });

                        txt.text = branches[cellItemIndex].txt;
                        cellItem.group = toggleGroup;
                        cellItemIndex++;
                        // Forces the label layout to update now, so its rect height reflects the
                        // new text before it is measured.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(txtRect);
                        maxOfCellTextHeight = Math.Max(maxOfCellTextHeight, txtRect.rect.height);
                    }
                    cellRowRectTrans.sizeDelta = new Vector2(cellRowRectTrans.sizeDelta.x, maxOfCellTextHeight);
                }
            }


            // Rebuilds the whole content after this subject is added, so the content's size
            // includes the new rows.
            LayoutRebuilder.ForceRebuildLayoutImmediate(wenjuanContentRect);

            yield return 0;
        }

        private void InitWenjuan()
        {
            // Registered before the request is sent, so the refresh event raised for that request
            // finds RefreshUI; OnDisable removes the registration.
            EventCenter.Instance.Register(UIEventType.UI_WENJUAN_INFO_REFRESH, RefreshUI);
            MonoSingleton<UIWenjuanMgr>.Instance.SendMsgForWenjuan();
            string[] param =
            {
                "param_0",MonoSingleton<UIWenjuanMgr>.Instance.wenjuanID, "param01","wenjuanView"
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "wenjuanOpenWindow", param);
        }

        private void SubmitWJ()
        {
            // While any subject is unanswered, only a tip is shown and the form stays open.
            if (HasEmptySubject())
            {
                GameCommon.ShowTips("有题目还未作答，请完成后提交:)");
            }
            else
            {
                wenjuan.SetActive(false);
                wenjuanSuccess.SetActive(true);
                MonoSingleton<UIWenjuanMgr>.Instance.SendWenjuanResult();
                EventCenter.Instance.SendEvent(UIEventType.UI_WENJUAN_BUTTON_DEACTIVE);
                // The countdown starts at 3 and closes the view through CloseWenjuanView when it
                // ends.
                StartCoroutine(StartTimeCountDown(3));
                // AnswerToString runs only after the completeness check, because it reads an
                // answer for every subject key.
                string result = AnswerToString(wenjuanResult);
                string[] param =
                {
                    "param_0",MonoSingleton<UIWenjuanMgr>.Instance.wenjuanID, "param01",result
                };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "wenjuanResult", param);
            }
            // This click event is tracked on every press, whether or not the form was accepted.
            string[] param0 =
            {
                "param_0",MonoSingleton<UIWenjuanMgr>.Instance.wenjuanID, "param01","button_submit"
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "wenjuanClick", param0);

        }

        /// <summary>
        /// Joins key_answer pairs in questionnaire order, each followed by a comma; for example,
        /// answers q1→a and q2→b give "q1_a,q2_b,".
        /// </summary>
        private string AnswerToString(Dictionary<string, string> answer)
        {
            string result = "";
            foreach (var key in wenjuanInfo.questionnaire.Keys)
            {
                result = result + key + "_" + answer[key] + ",";
            }
            return result;
        }

        private bool HasEmptySubject()
        {
            // Comparing counts is enough because Select only stores keys of subjects on this form,
            // so equal counts mean every subject has an answer.
            if (wenjuanInfo.questionnaire.Count != wenjuanResult.Count)
                return true;
            return false;
        }

        /// <summary>
        /// Also called by the countdown, so an automatic close is tracked with the same
        /// close-button event.
        /// </summary>
        private void CloseWenjuanView()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWenjuanView>();
            string[] param =
            {
                "param_0",MonoSingleton<UIWenjuanMgr>.Instance.wenjuanID, "param01","button_wj_close"
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "wenjuanClick", param);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_WENJUAN_INFO_REFRESH, RefreshUI);
        }

        /// <summary>
        /// 单选
        /// </summary>
        void Select(string subject, string sel, bool isOn)
        {
            // Only a toggle turning on writes an answer, replacing any earlier one for that
            // subject. A toggle turning off leaves the stored answer untouched.
            if (isOn)
            {
                wenjuanResult[subject] = sel;
            }
        }

        /// <summary>
        /// 多选
        /// </summary>
        void SelectMult(string subject, string sel, bool isOn)
        {
            Dictionary<string, List<string>> answer = new Dictionary<string, List<string>>();
            if (isOn)
            {
                if (answer[subject] == null)
                {
                    answer[subject] = new List<string>();
                }
                else
                {
                    answer[subject].Add(sel);
                }
            }
            else
            {
                if (answer[subject].Contains(sel))
                {
                    answer[subject].Remove(sel);
                }
            }
        }

        /// <summary>
        /// Each pass draws a random index from those not yet used and removes it, so every element
        /// appears exactly once. For example, with three items, a first draw of 2 leaves [0, 1] to
        /// draw from. The input list is not changed.
        /// </summary>
        List<T> RandomSort<T>(List<T> list)
        {
            var random = new System.Random();
            var newList = new List<T>();
            var processList = new List<int>();
            for (var i = 0; i < list.Count; i++)
            {
                processList.Add(i);
            }
            for (var i = 0; i < list.Count; i++)
            {
                var randomIndex = processList[random.Next(processList.Count)];
                processList.Remove(randomIndex);
                var randomItem = list[randomIndex];
                newList.Add(randomItem);
            }
            return newList;
        }

        /// <summary>
        /// Counts closeSec down to 0 inclusive, one second per step. With closeSec 3 it shows 3, 2,
        /// 1 and 0, then closes about four seconds after submit. If pauseCountDown is set, the loop
        /// stops and the view stays open; otherwise timeDownFinish is set before the view closes.
        /// </summary>
        private IEnumerator StartTimeCountDown(int closeSec)
        {
            for (int sec = closeSec; sec >= 0; sec--)
            {
                if (pauseCountDown)
                    break;
                int countTime = sec;
                _timeDown.text = $"感谢参与！请到邮件中查收奖励！\n（{countTime}s后自动关闭）";
                yield return new WaitForSeconds(1.0f);
            }

            if (pauseCountDown)
                yield return null;
            else
            {
                timeDownFinish = true;
                CloseWenjuanView();
            }


        }
    }
}
