/*
 * Builds and filters the game-record list on a personal-info page. InitRoot looks up the child
 * objects once and wires the tab and permission-switch clicks, and InitView then rebuilds the rows
 * and selects the all-records tab. Record data comes from the userProfileGameRecord of the shared
 * PersonalInfoMgr singleton. SetData rewrites some entries' typeId in place from their room name,
 * and RecordDataShow instantiates one row prefab per non-ranked record inside an async load
 * callback. Tab clicks never rebuild rows: they map each row back to its record by position
 * through GetRowRecordType and toggle row visibility by typeId.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.PersonalInfo;
using YooAsset;

namespace DDZ.UI
{
    /// <summary>
    /// Call InitRoot before InitView, because InitView and everything it calls dereference the
    /// transforms and buttons that InitRoot fills in. OnDestroy undoes the resident flags that
    /// InitRoot sets.
    /// </summary>
    public class PersonalInfoRecord : MonoBehaviour
    {
        /// <summary>
        /// Root of the tab strip; InitRoot only looks objects up while this is still null, so it
        /// doubles as the "already initialised" marker.
        /// </summary>
        private Transform zhanjiTitle;
        /// <summary>
        /// Object holding the ScrollRect whose inertia ZhanJiTabControl turns off and
        /// WaitTimeSetComponentScrollRect turns back on.
        /// </summary>
        private Transform zhanjiScroll;
        /// <summary>
        /// Each tab button must have "select" and "unselect" children, which ZhanJiTabControl
        /// toggles as a pair; tabs are told apart by reference comparison against these fields.
        /// </summary>
        private Button quanbu;
        private Button jingdian;
        private Button bisai;
        private Button chuangguan;
        private Button haoyou;
        private Button pdk;
        private Button qixing;
        private Button bomb;
        private Button gdy;
        private Button zhy;
        private Button talvario;
        private Button bdk;
        private Button lwd;
        private Button darkcard;
        /// <summary>
        /// Parent of the instantiated record rows; child i is the i-th record that is neither
        /// "appRank" nor "segment", in list order, and the tab filters depend on that ordering.
        /// </summary>
        private Transform recordPoint;
        /// <summary>
        /// Permission toggle; its "selected" child is active when userProfileGameRecord.@switch is
        /// not 1, and clicking it flips that child and sends the new state.
        /// </summary>
        private Button zhanjiShowSwitchBtn;
        /// <summary>
        /// Bottom bar holding the permission toggle; GameRecordShow hides it on every rebuild.
        /// </summary>
        private Transform zhanjiDown;
        /// <summary>
        /// Tip object under the list whose child Text carries the message shown when there are no
        /// rows to display.
        /// </summary>
        private GameObject checkTip;
        /// <summary>
        /// Also pinned resident in InitRoot and released in OnDestroy, besides being the type image
        /// for "classic", "pdk" and "erdou" rows.
        /// </summary>
        private const string jingdianPath = "UI/Atlas/personalInfo/personal_result/personal_result_jigndian.png";
        private const string bisaiPath = "UI/Atlas/personalInfo/personal_result/personal_result_bisai.png";
        private const string haoyouPath = "UI/Atlas/personalInfo/personal_result/personal_result_haoyou.png";
        /// <summary>
        /// Used only by the "appRank"/"segment" case in RecordDataShow.
        /// </summary>
        private const string paiweiPath = "UI/Atlas/personalInfo/personal_result/personal_result_paiwei.png";
        private const string paodekuaiPath = "UI/Atlas/personalInfo/personal_result/personal_result_paodekuai.png";
        private const string team2v2Path = "UI/Atlas/personalInfo/personal_result/personal_result_team2v2.png";
        private const string normal4Path = "UI/Atlas/personalInfo/personal_result/personal_result_normal4.png";
        private const string qixingPath = "UI/Atlas/personalInfo/personal_result/personal_result_qixing.png";
        private const string bombPath = "UI/Atlas/personalInfo/personal_result/personal_result_bomb.png";
        private const string gdyPath = "UI/Atlas/personalInfo/personal_result/personal_result_gdy.png";
        /// <summary>
        /// Used as the type image for "zhahongyan" records.
        /// </summary>
        private const string gdy_xlPath = "UI/Atlas/personalInfo/personal_result/personal_result_zhy.png";
        /// <summary>
        /// Used as the type image for "qiwangwuersan" records.
        /// </summary>
        private const string talvario_Path = "UI/Atlas/personalInfo/personal_result/personal_result_7w.png";
        private const string bdk_Path = "UI/Atlas/personalInfo/personal_result/personal_result_bdk.png";
        private const string lwd_Path = "UI/Atlas/personalInfo/personal_result/personal_result_longwang.png";
        private const string darkcard_path = "UI/Atlas/personalInfo/personal_result/personal_result_anpai.png";

        private void Awake()
        {
        }

        /// <summary>
        /// 初始化战绩页面
        /// </summary>
        public void InitView()
        {
            // Runs first so that stale rows are queued for destruction and, for the viewer's own
            // profile, the row prefab load is started before the tabs are reset.
            GameRecordShow();
            //默认全部界面显示
            ZhanJiTabClear();
            // After every tab is deselected, the all-records tab is selected, which also resets
            // the scroll position and row visibility.
            ZhanJiTabControl(quanbu, true);
            // This guard matters because every IsShow* helper reads recordList.Count without a
            // null check.
            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList != null
                && Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count > 0)
            {
                // Each optional tab is shown only if at least one record of its type exists; with
                // only "classic" and "GDY" records, for example, gdy is the only one of these
                // eight tabs turned on. When the list is null or empty the eight tabs keep
                // whatever visibility they had before.
                qixing.gameObject.SetActiveEx(IsShowStar());
                bomb.gameObject.SetActiveEx(IsShowBomb());
                gdy.gameObject.SetActiveEx(IsShowGDY());
                zhy.gameObject.SetActiveEx(IsShowZHY());
                talvario.gameObject.SetActiveEx(IsShowTALVARIO());
                bdk.gameObject.SetActiveEx(IsShowBDK());
                lwd.gameObject.SetActiveEx(IsShowLWD());
                darkcard.gameObject.SetActiveEx(IsShowDarkCard());
            }
        }

        /// <summary>
        /// 初始化根节点战绩相关组件
        /// </summary>
        public void InitRoot()
        {
            //加载战绩节点
            if (zhanjiTitle == null)
            {
                //加载战绩资源
                MonoSingleton<ResourceMgr>.Instance.SetAssetBundleResident(jingdianPath, true);
                // Pinned together with jingdianPath while this view exists; OnDestroy passes false
                // for both same paths.
                MonoSingleton<ResourceMgr>.Instance.SetAssetBundleResident("UI/Atlas/localPicDecoration/touxiang/6200.png", true);
                // All lookups use fixed child paths; if a path is missing, Find returns null and
                // the following GetComponent or gameObject access throws.
                zhanjiTitle = transform.Find("title");
                zhanjiScroll = transform.Find("main");
                // All fourteen tabs sit under the same tabbuttons parent; note that lwd is looked
                // up by the child name "longwangdou".
                quanbu = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/quanbu").GetComponent<Button>();
                jingdian = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/jingdian").GetComponent<Button>();
                bisai = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/bisai").GetComponent<Button>();
                chuangguan = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/chuangguan").GetComponent<Button>();
                haoyou = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/haoyou").GetComponent<Button>();
                pdk = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/pdk").GetComponent<Button>();
                qixing = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/qixing").GetComponent<Button>();
                bomb = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/bomb").GetComponent<Button>();
                gdy = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/gdy").GetComponent<Button>();
                zhy = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/zhy").GetComponent<Button>();
                talvario = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/talvario").GetComponent<Button>();
                bdk = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/bdk").GetComponent<Button>();
                lwd = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/longwangdou").GetComponent<Button>();
                darkcard = zhanjiTitle.Find("Scroll View/Viewport/tabbuttons/darkcard").GetComponent<Button>();
                // Content object of the "main" ScrollRect; rows are instantiated here and its
                // local position is reset on every tab change.
                recordPoint = transform.Find("main/Viewport/Content");
                zhanjiShowSwitchBtn = transform.Find("down/switchZhanjiCheck").GetComponent<Button>();
                zhanjiDown = transform.Find("down");
                checkTip = transform.Find("main/tip").gameObject;
                // Sits inside the null check so the click handlers are registered once, not again
                // on later InitRoot calls.
                ZhanjiTabEventListener();
            }
        }

        /// <summary>
        /// Normalises typeId in place on the manager's shared list, so the change is visible to
        /// RecordDataShow, the IsShow* checks and the tab filters. Only the first matching branch
        /// applies to each record.
        /// </summary>
        private void SetData()
        {
            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList != null
                && Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count > 0)
            {
                // Records with a typeId other than "pdk" have roomName.Contains called on them, so
                // each such record needs a non-null roomName.
                for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
                {
                    //全新版本上线前的兼容方式
                    if (string.Equals(Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId, "pdk"))
                    {
                        // Example: a record with typeId "pdk" becomes "classic" whatever its room
                        // name is, and none of the room-name checks run for it.
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "classic";
                    }
                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("冲冲冲"))
                    {
                        // A room-name match overwrites whatever typeId the record had; a record
                        // whose room name matches nothing keeps its original typeId.
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "combo_bomb";
                    }
                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("大乱斗"))
                    {
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "BigBang";
                    }
                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("疯狂"))
                    {
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "crazy_bomb";
                    }
                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("瞪眼"))
                    {
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "GDY";
                    }
                    //炸红眼
                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("炸红眼"))
                    {
                        // These branches are tested in order, so a room name containing two of the
                        // keywords takes the mapping of whichever is tested first.
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "zhahongyan";
                    }
                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("七王贴贴贴"))
                    {
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "qiwangwuersan";
                    }
                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("飚得快"))
                    {
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "bdk";
                    }
                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("龙王斗"))
                    {
                        // After this pass, the tab filters and the IsShow* checks match on these
                        // rewritten ids rather than the ids originally received.
                        Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId = "dragon_king";
                    }
                }
            }
        }

        //战绩Tab按钮事件
        private void ZhanjiTabEventListener()
        {
            //全部按钮
            GameCommon.RegisterButtonClickEvent(quanbu.transform, func =>
            {
                // Each handler deselects every tab and then selects its own, so exactly one tab
                // shows its "select" state after any click.
                ZhanJiTabClear();
                ZhanJiTabControl(quanbu, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(jingdian.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(jingdian, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(bisai.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(bisai, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(qixing.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(qixing, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(bomb.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(bomb, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(chuangguan.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(chuangguan, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(haoyou.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(haoyou, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(pdk.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(pdk, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(gdy.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(gdy, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(zhy.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(zhy, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(talvario.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(talvario, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(bdk.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(bdk, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(lwd.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(lwd, true);
            }, true, true);
            GameCommon.RegisterButtonClickEvent(darkcard.transform, func =>
            {
                ZhanJiTabClear();
                ZhanJiTabControl(darkcard, true);
            }, true, true);

            // The permission toggle's handler does not touch the rows; it only flips the toggle
            // and sends the new state.
            GameCommon.RegisterButtonClickEvent(zhanjiShowSwitchBtn.transform, func =>
            {
                zhanjiShowSwitchToOther();
            }, true, true);
        }

        /// <summary>
        /// 战绩展示及查看权限修改
        /// </summary>
        private void GameRecordShow()
        {
            // Queues the destruction of existing rows before any new ones are built for the
            // current profile.
            RecordDataClear();
            // The permission bar is hidden for every profile here, including the viewer's own.
            zhanjiDown.gameObject.SetActive(false);
            // Only the viewer's own profile gets the count check and the row build in this path;
            // for anyone else, no rows are created and checkTip is left as it was.
            if (GameCommon.IsSelf(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId))
            {
                RecordCountShow();
                RecordDataShow();
            }
            // Runs for every profile, after RecordDataShow has started its async prefab load; the
            // rows are built inside that load's callback, which reads typeId at the moment it
            // runs.
            SetData();
        }

        /// <summary>
        /// 战绩查看权限修改
        /// </summary>
        private void RecordDataSwitch()
        {
            bool isShow = Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.@switch == 1;
            if (zhanjiShowSwitchBtn != null)
            {
                zhanjiShowSwitchBtn.transform.Find("selected").gameObject.SetActive(!isShow);
            }
            if (GameCommon.IsSelf(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId))
            {
                RecordCountShow();
                zhanjiDown.gameObject.SetActive(true);
                RecordDataShow();
            }
            else
            {
                if (zhanjiDown != null)
                {
                    zhanjiDown.gameObject.SetActive(false);
                    if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.@switch == 1)
                    {
                        RecordCountShow();
                        RecordDataShow();
                    }
                    else
                    {
                        RecordDataClear();
                        checkTip.SetActive(true);
                        checkTip.GetComponentInChildren<Text>().text = "无法查看用户战绩";
                    }
                }
            }
        }

        /// <summary>
        /// 战绩条数查看
        /// </summary>
        private void RecordCountShow()
        {
            // Counts only the records that will get a row, so the tip logic agrees with what
            // RecordDataShow builds.
            int showRecordCount = 0;
            // A null or empty list shows the no-records tip immediately, without counting.
            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList == null
                || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count == 0)
            {
                checkTip.SetActive(true);
                checkTip.GetComponentInChildren<Text>().text = "暂无战绩";
            }
            else
            {
                //统计显示战绩的结果
                foreach (RecordList item in Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList)
                {
                    // Ranked entries ("appRank" and "segment") are excluded; for example,
                    // [classic, appRank, segment] gives a count of 1.
                    if (item.typeId != "appRank" && item.typeId != "segment")
                    {
                        showRecordCount++;
                    }
                }
                // A list made only of ranked entries ends up with the same tip as an empty list.
                if (showRecordCount == 0)
                {
                    checkTip.SetActive(true);
                    checkTip.GetComponentInChildren<Text>().text = "暂无战绩";
                }
                else
                {
                    checkTip.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 具体战绩显示
        /// </summary>
        private void RecordDataShow()
        {
            // @switch == 1 means records are visible to others; the "selected" child is shown for
            // any other value, matching the 0/1 mapping in zhanjiShowSwitchToOther.
            bool isShow = Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.@switch == 1;
            //修改权限
            zhanjiShowSwitchBtn.transform.Find("selected").gameObject.SetActive(!isShow);
            // SearchRecordNull is true when the list is null, empty, or holds nothing but "friend"
            // records; in all of those cases no rows are built and the tip is shown instead.
            if (!SearchRecordNull())
            {
                string RecordPrefabPath = "UI/Prefabs/View/personalInfo/resultLine.prefab";
                // Rows are built only when the prefab load completes, by reading the manager's
                // list inside the callback; nothing in the callback checks whether loadPrefab is
                // null.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RecordPrefabPath, typeof(GameObject), loadPrefab =>
                {
                    // Iterates the full list but creates rows only for non-ranked records,
                    // producing the row order that GetRowRecordType reproduces.
                    for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
                    {
                        if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "appRank"
                            || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "segment")
                        {
                            //战绩列表中不显示排位赛的结算战绩
                        }
                        else
                        {
                            // Each new row is appended as the last child of recordPoint, so row
                            // index follows the order of non-ranked records.
                            GameObject recordLine = Instantiate(loadPrefab as GameObject, recordPoint);
                            // "team_2v2", "xueliubabao" and "dark_cards" rows take the else branch
                            // below, which always shows the landlord icon and blanks the role
                            // text.
                            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId != "team_2v2"
                                && Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId != "xueliubabao"
                                && Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId != "dark_cards")
                            {
                                // The win and lose badges are mutually exclusive, driven by
                                // winLose.
                                recordLine.transform.Find("result/win").gameObject.SetActive(Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].winLose);
                                recordLine.transform.Find("result/lose").gameObject.SetActive(!Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].winLose);
                                // Rows of these four types always show the farmer icon with empty
                                // role text, regardless of isDizhuBool.
                                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "GDY"
                                    || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "zhahongyan"
                                    || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "bdk"
                                    || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "qiwangwuersan")
                                {
                                    recordLine.transform.Find("idIcon/dizhu").gameObject.SetActive(false);
                                    recordLine.transform.Find("idIcon/nongmin").gameObject.SetActive(true);
                                    recordLine.transform.Find("idKindTxt").GetComponent<Text>().text = "";
                                }
                                else
                                {
                                    // For all other types, the landlord and farmer icons and the
                                    // role text follow isDizhuBool.
                                    recordLine.transform.Find("idIcon/dizhu").gameObject.SetActive(Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].isDizhuBool);
                                    recordLine.transform.Find("idIcon/nongmin").gameObject.SetActive(!Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].isDizhuBool);
                                    recordLine.transform.Find("idKindTxt").GetComponent<Text>().text = Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].isDizhuBool ? "地主" : "农民";
                                    // Any room name containing "跑得快" blanks the role text while
                                    // leaving the icon as set just above.
                                    if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName.Contains("跑得快"))
                                    {
                                        recordLine.transform.Find("idKindTxt").GetComponent<Text>().text = "";
                                    }
                                }
                            }
                            else
                            {
                                // Only the landlord icon is turned on here; the farmer icon is
                                // left in the state it has in the prefab.
                                recordLine.transform.Find("idIcon/dizhu").gameObject.SetActive(true);
                                recordLine.transform.Find("idKindTxt").GetComponent<Text>().text = "";
                                recordLine.transform.Find("result/win").gameObject.SetActive(Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].winLose);
                                recordLine.transform.Find("result/lose").gameObject.SetActive(!Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].winLose);
                            }
                            // Cleared on every row; only the "xueliubabao" case below writes to it
                            // again.
                            recordLine.transform.Find("CardType").GetComponent<Text>().text = "";
                            // Each case chooses the currency icon through PlayModeResult (true for
                            // the gold icon, false for the points icon), starts loading the type
                            // image, and sets the visibility of the score block.
                            switch (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId)
                            {
                                case "classic":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, jingdianPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "appRank":
                                case "segment":
                                    PlayModeResult(recordLine, false);
                                    LoadRecordTypeImg(recordLine, paiweiPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(false);
                                    break;
                                case "match":
                                    // Match records use the points icon instead of the gold icon.
                                    PlayModeResult(recordLine, false);
                                    LoadRecordTypeImg(recordLine, bisaiPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "friend":
                                    // Friend records also use the points icon.
                                    PlayModeResult(recordLine, false);
                                    LoadRecordTypeImg(recordLine, haoyouPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "team_2v2":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, team2v2Path);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "normal4":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, normal4Path);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "pdk"://兼容全新版本上线后剩余通知在客户端显示的老版本战绩
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, jingdianPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "erdou":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, jingdianPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "xueliubabao":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, qixingPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    // maxHu is shown only when it is set; otherwise CardType stays
                                    // empty from the reset above.
                                    if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].maxHu != null)
                                    {
                                        recordLine.transform.Find("CardType").GetComponent<Text>().text = string.Format("◆{0}◆", Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].maxHu);
                                    }
                                    break;
                                case "BigBang":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, bombPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    // Identity values 1, 2 and 3 replace the role text set earlier
                                    // and turn it black; any other value leaves the text from the
                                    // isDizhuBool branch.
                                    if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].identity == 1)
                                    {
                                        recordLine.transform.Find("idKindTxt").GetComponent<Text>().text = "明地主";
                                        recordLine.transform.Find("idKindTxt").GetComponent<Text>().color = new Color(0, 0, 0, 255);
                                    }
                                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].identity == 2)
                                    {
                                        recordLine.transform.Find("idKindTxt").GetComponent<Text>().text = "暗地主";
                                        recordLine.transform.Find("idKindTxt").GetComponent<Text>().color = new Color(0, 0, 0, 255);
                                    }
                                    else if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].identity == 3)
                                    {
                                        recordLine.transform.Find("idKindTxt").GetComponent<Text>().text = "农民";
                                        recordLine.transform.Find("idKindTxt").GetComponent<Text>().color = new Color(0, 0, 0, 255);
                                    }
                                    break;
                                case "combo_bomb":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, bombPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "combo_bomb_joker":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, bombPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "crazy_bomb":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, bombPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "GDY":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, gdyPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "zhahongyan":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, gdy_xlPath);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "qiwangwuersan":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, talvario_Path);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "bdk":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, bdk_Path);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "dragon_king":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, lwd_Path);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                case "dark_cards":
                                    PlayModeResult(recordLine, true);
                                    LoadRecordTypeImg(recordLine, darkcard_path);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                                // Unlisted types get the gold icon but no type image load, so
                                // gameKind keeps whatever sprite the prefab has.
                                default:
                                    PlayModeResult(recordLine, true);
                                    recordLine.transform.Find("huanledou").gameObject.SetActive(true);
                                    break;
                            }
                            // The room name is written straight onto the row, after the type image
                            // load was started.
                            recordLine.transform.Find("gameKind/Text").GetComponent<Text>().text = Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].roomName;
                            // Only strictly positive deltas get a "+" prefix and the Store
                            // formatter. Zero and negative values go to the else branch: for
                            // example, 0 is formatted with the New formatter and turns blue.
                            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].deltaScore > 0)
                            {
                                recordLine.transform.Find("huanledou/num").GetComponent<Text>().text = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStrStore(Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].deltaScore));
                            }
                            else
                            {
                                // The blue colour is set only on this branch, so positive rows
                                // keep the prefab's text colour.
                                recordLine.transform.Find("huanledou/num").GetComponent<Text>().color = new Color32(65, 123, 218, 255);
                                recordLine.transform.Find("huanledou/num").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStrNew(Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].deltaScore);
                            }
                            // createTimestamp is taken as whole seconds since the 1970 epoch and
                            // turned into local time by StampToDateTime.
                            System.DateTime consequence = StampToDateTime(Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].createTimestamp.ToString());
                            // Month and day are not zero-padded, but the time is; for example 7
                            // March at 14:05 is shown as "3/7   14:05", with three spaces before
                            // the time.
                            string timeRecord = string.Format("{0}/{1}   {2}", consequence.Month, consequence.Day, consequence.ToString("HH:mm"));
                            recordLine.transform.Find("time/Text").GetComponent<Text>().text = timeRecord;
                        }
                    }
                }, true, false);
            }
            else
            {
                checkTip.SetActive(true);
                checkTip.GetComponentInChildren<Text>().text = "暂无战绩";
            }
        }

        /// <summary>
        /// Switches between the two currency icons inside the score block: type true shows "jinbi"
        /// and hides "jifen", and false does the opposite.
        /// </summary>
        private void PlayModeResult(GameObject go, bool type)
        {
            //玩法结算金豆
            go.transform.Find("huanledou/jinbi").gameObject.SetActive(type);
            //玩法结算积分
            go.transform.Find("huanledou/jifen").gameObject.SetActive(!type);
        }

        /// <summary>
        /// Returns false as soon as it finds any record whose typeId is not "friend". For example,
        /// [friend, friend] gives true, and [friend, classic] gives false at index 1.
        /// </summary>
        private bool SearchRecordNull()
        {
            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList != null
                && Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count > 0)
            {
                for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
                {
                    if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId != "friend")
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Like the other IsShow* helpers, this reads recordList.Count directly, so it may only be
        /// called once the list is known to be non-null.
        /// </summary>
        private bool IsShowStar()
        {
            for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
            {
                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "xueliubabao")
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsShowGDY()
        {
            for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
            {
                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "GDY")
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsShowZHY()
        {
            for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
            {
                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "zhahongyan")
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsShowTALVARIO()
        {
            for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
            {
                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "qiwangwuersan")
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsShowBDK()
        {
            for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
            {
                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "bdk")
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsShowLWD()
        {
            for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
            {
                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "dragon_king")
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsShowDarkCard()
        {
            for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
            {
                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "dark_cards")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Unlike the single-type checks, four different typeIds count as bomb records here,
        /// matching the set the bomb tab filter uses.
        /// </summary>
        private bool IsShowBomb()
        {
            for (int i = 0; i < Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count; i++)
            {
                if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "BigBang"
                    || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "combo_bomb"
                    || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "crazy_bomb"
                    || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList[i].typeId == "combo_bomb_joker")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 战绩列表清空
        /// </summary>
        private void RecordDataClear()
        {
            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // during the loop and the index walk reaches every row. Those rows still count as
            // children until then.
            if (recordPoint != null && recordPoint.childCount != 0)
            {
                for (int i = 0; i < recordPoint.childCount; i++)
                {
                    Destroy(recordPoint.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// Loads the sprite asynchronously and applies it to the row's gameKind Image when the load
        /// completes.
        /// </summary>
        private void LoadRecordTypeImg(GameObject go, string loadIconPath)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(loadIconPath, typeof(Sprite), loadImage =>
            {
                // A row destroyed before the sprite arrives compares equal to null in Unity, so
                // the late callback is ignored instead of touching a dead object.
                if (loadImage == null || go == null)
                {
                    return;
                }

                Sprite sp = loadImage as Sprite;
                go.transform.Find("gameKind").GetComponent<Image>().sprite = sp;
                // Resizes the Image to the sprite's own pixel size, so each type image keeps its
                // native dimensions instead of the prefab's rect.
                go.transform.Find("gameKind").GetComponent<Image>().SetNativeSize();
            }, true, false);
        }

        /// <summary>
        /// 时间戳为：1970年1月1日0:0:0到现在的秒数
        /// 需要转换成DateTime类型
        /// </summary>
        public System.DateTime StampToDateTime(string timeStamp)
        {
            // The epoch is converted with the current time zone's ToLocalTime before the seconds
            // are added, so the result is in local time.
            System.DateTime dateTimeStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
            // Appending seven zeros multiplies the seconds by 10^7, which is the tick count, since
            // one tick is 100 ns. For example "1" becomes 10000000 ticks, one second. Non-numeric
            // text makes long.Parse throw a FormatException, and very large values throw an
            // OverflowException.
            long lTime = long.Parse(timeStamp + "0000000");
            System.TimeSpan toNow = new System.TimeSpan(lTime);
            return dateTimeStart.Add(toNow);
        }

        /// <summary>
        /// Deselects all fourteen tabs. Each call also resets the scroll position and starts
        /// another inertia coroutine, because ZhanJiTabControl does that before checking select.
        /// </summary>
        private void ZhanJiTabClear()
        {
            ZhanJiTabControl(quanbu, false);
            ZhanJiTabControl(jingdian, false);
            ZhanJiTabControl(bisai, false);
            ZhanJiTabControl(qixing, false);
            ZhanJiTabControl(bomb, false);
            ZhanJiTabControl(chuangguan, false);
            ZhanJiTabControl(haoyou, false);
            ZhanJiTabControl(pdk, false);
            ZhanJiTabControl(gdy, false);
            ZhanJiTabControl(zhy, false);
            ZhanJiTabControl(talvario, false);
            ZhanJiTabControl(bdk, false);
            ZhanJiTabControl(lwd, false);
            ZhanJiTabControl(darkcard, false);
        }

        /// <summary>
        /// Returns the typeId of the record shown by the given row. Ranked entries get no row, so
        /// they are skipped when counting.
        /// </summary>
        private string GetRowRecordType(int row)
        {
            // Example: for [classic, appRank, GDY], row 0 gives "classic", row 1 gives "GDY" and
            // row 2 gives null. Each call rescans from the start of the list.
            var list = Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].typeId == "appRank" || list[i].typeId == "segment")
                {
                    continue;
                }
                if (row == 0)
                {
                    return list[i].typeId;
                }
                row--;
            }
            // Reached when the row index is past the last non-ranked record.
            return null;
        }
        /// <summary>
        /// Updates the tab's select/unselect visuals, snaps the list back to the top, and, when
        /// select is true, shows or hides each existing row according to this tab's type set.
        /// </summary>
        private void ZhanJiTabControl(Button tab, bool select)
        {
            tab.transform.Find("select").gameObject.SetActiveEx(select);
            tab.transform.Find("unselect").gameObject.SetActiveEx(!select);
            // Inertia stays off while the content is moved back to its origin, and the coroutine
            // turns it back on 0.5 s later.
            zhanjiScroll.GetComponent<ScrollRect>().inertia = false;
            recordPoint.GetComponent<RectTransform>().localPosition = Vector3.zero;

            // Every call starts its own coroutine, so a tab click (fifteen calls counting
            // ZhanJiTabClear) leaves several pending re-enables that all set the same value.
            StartCoroutine(WaitTimeSetComponentScrollRect());

            // The tab visuals and scroll reset above have already run, even when there is no
            // record data to filter.
            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord == null)
            {
                return;
            }
            if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList == null
              || Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count == 0)
            {
                return;
            }
            //当前战绩总数
            int totalCount = Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord.recordList.Count;
            // With select false only the visuals and scroll change; row visibility is decided
            // solely by the tab being selected.
            if (select)
            {
                string recordType;
                if (tab == quanbu)
                {
                    // Row visibility is matched to the non-ranked records by position, and the
                    // loop stops at whichever of the two counts is smaller.
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        // GetRowRecordType skips ranked entries, so it never returns "appRank" or
                        // "segment", and every row in range is activated here.
                        recordType = GetRowRecordType(i);
                        if (recordType == "appRank" || recordType == "segment")
                        {
                            //战绩列表中不显示排位赛的结算战绩
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                    }
                }
                else if (tab == jingdian)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        recordType = GetRowRecordType(i);
                        // The classic-style tab groups four typeIds; after SetData has run,
                        // records that arrived as "pdk" already carry "classic".
                        if (recordType == "classic" || recordType == "normal4" || recordType == "erdou" || recordType == "pdk")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == chuangguan)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        recordType = GetRowRecordType(i);
                        if (recordType == "appRank" || recordType == "segment")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == qixing)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        // Only "xueliubabao" rows stay visible; every other row in range is
                        // hidden.
                        if (GetRowRecordType(i) == "xueliubabao")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == bomb)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        recordType = GetRowRecordType(i);
                        // Same four bomb typeIds as IsShowBomb, so the tab is visible exactly when
                        // this filter can match at least one row.
                        if (recordType == "BigBang" || recordType == "combo_bomb" || recordType == "crazy_bomb" || recordType == "combo_bomb_joker")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == gdy)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        recordType = GetRowRecordType(i);
                        if (recordType == "GDY")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == zhy)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        recordType = GetRowRecordType(i);
                        if (recordType == "zhahongyan")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == talvario)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        recordType = GetRowRecordType(i);
                        if (recordType == "qiwangwuersan")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == bdk)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        recordType = GetRowRecordType(i);
                        if (recordType == "bdk")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == haoyou)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        recordType = GetRowRecordType(i);
                        // The friend tab also shows "team_2v2" records.
                        if (recordType == "friend" || recordType == "team_2v2")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == pdk)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        if (GetRowRecordType(i) == "pdk")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == lwd)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        if (GetRowRecordType(i) == "dragon_king")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
                else if (tab == darkcard)
                {
                    for (int i = 0; i < recordPoint.childCount && i < totalCount; i++)
                    {
                        if (GetRowRecordType(i) == "dark_cards")
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(true);
                        }
                        else
                        {
                            recordPoint.GetChild(i).gameObject.SetActiveEx(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 等待0.5s后开启拖拽功能
        /// 目的：解决战绩点滑动时自我弹动问题
        /// </summary>
        private IEnumerator WaitTimeSetComponentScrollRect()
        {
            // The delay comes from WaitForTimeMgr; after 0.5 s inertia is turned back on, whether
            // or not another tab change happened in the meantime.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            zhanjiScroll.GetComponent<ScrollRect>().inertia = true;
        }

        /// <summary>
        /// Flips the toggle locally first and derives the state to send from its new look.
        /// </summary>
        private void zhanjiShowSwitchToOther()
        {
            zhanjiShowSwitchBtn.transform.Find("selected").gameObject.SetActive(!zhanjiShowSwitchBtn.transform.Find("selected").gameObject.activeSelf);
            // A visible "selected" child sends 0 and a hidden one sends 1, the reverse of the
            // reading in RecordDataShow where @switch == 1 hides it.
            int recordState = zhanjiShowSwitchBtn.transform.Find("selected").gameObject.activeSelf ? 0 : 1;
            Singleton<PersonalInfoMgr>.Instance.SendReqGameRecordSwitch(recordState);
            // The success tip is shown right after the request call, and nothing here waits for or
            // checks a reply.
            GameCommon.ShowTips("战绩查看权限修改成功");
        }

        /// <summary>
        /// Clears the resident flag on the same two paths that InitRoot pinned; it does this even
        /// if InitRoot never ran.
        /// </summary>
        private void OnDestroy()
        {
            //卸载战绩资源
            MonoSingleton<ResourceMgr>.Instance.SetAssetBundleResident(jingdianPath, false);
            MonoSingleton<ResourceMgr>.Instance.SetAssetBundleResident("UI/Atlas/localPicDecoration/touxiang/6200.png", false);
        }
    }
}
