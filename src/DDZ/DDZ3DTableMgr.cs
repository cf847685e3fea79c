/*
 * Keeps one persistent 3D table rig: on Awake it loads a prefab holding the table object and the
 * anchor transform that table models are parented under, then hides the table. Set3DTable swaps
 * the model under that anchor for one whose path comes from the item config. SetTableActive shows
 * or hides the table, and showing it schedules the start-game effect after a delay that a "dizhu"
 * server message can change. Clear3DTableData resets the cached path and delay so the next room
 * starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class DDZ3DTableMgr : MonoSingleton<DDZ3DTableMgr>
    {
        private void Awake()
        {
            StartCoroutine(InitGObj());
        }
        /// <summary>
        /// 上一个桌子的延时
        /// </summary>
        private float table3DAniTime = 1.5f;
        private GameObject currentTable;
        /// <summary>
        /// 当前桌子路径 路径相同不需要重复加载 统一在退房的时候清除
        /// </summary>
        private string curTablePath = "";
        public void Clear3DTableData()
        {
            // Back to the default delay, so a delay set by a "dynamicTable" message in one room
            // does not carry into the next.
            table3DAniTime = 1.5f;
            // With the path cleared, the next Set3DTable call loads again even for the same
            // prefab.
            curTablePath = "";
        }
        public void Clear3DTable()
        {
            // Destroy only takes effect at the end of the frame, so childCount stays fixed during
            // the loop and every child is reached; curTablePath is left as it was.
            for (int i = 0; i < m_TablePos_Transform.childCount; i++)
            {
                Destroy(m_TablePos_Transform.GetChild(i).gameObject);
            }
        }

        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg(
                "dizhu",
                DizhuMsgRspHandler);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg(
                "dizhu",
                DizhuMsgRspHandler);
        }
        
        private void DizhuMsgRspHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                // Server-sent delay for the enter-table effect; a null result keeps the current
                // value.
                case "dynamicTable":
                    {
                        Table3DAniTimeResult result = (netpackage.registerObj as Table3DAniTimePackage).result;
                        if (result != null)
                        {
                            table3DAniTime = result.delay;
                        }
                    }
                    break;
            }
        }

        private GameObject m_Table_GameObject;
        private Transform m_TablePos_Transform;

        public IEnumerator InitGObj()
        {
            // Loaded asynchronously, so the two table fields stay null until the callback runs;
            // SetTableActive checks for that.
            yield return ResourceMgr.Instance.CoLoadAsync("ThreeDScene/DDZ3DTableMgr.prefab", typeof(GameObject), delegate (Object obj) {
                if (obj != null)
                {
                    GameObject go = Instantiate(obj) as GameObject;
                    gameObject.name = "DDZ3DTableMgr";
                    DontDestroyOnLoad(go);
                    UIRuntimeComponents mono = go.GetComponent<UIRuntimeComponents>();
                    mono.Reset();
                    // Both fields come from successive CurrentObject calls made after Reset, the
                    // first cast to GameObject and the second to Transform.
                    m_Table_GameObject = mono.CurrentObject() as GameObject;
                    m_TablePos_Transform = mono.CurrentObject() as Transform;
                    m_Table_GameObject.SetActiveEx(false);
                }
    }, false, true);
        }

        public void SetTableActive(int state = 0)
        {
            if (m_Table_GameObject != null)
            {
                // State 1 shows the table; 0 or any other value hides it.
                m_Table_GameObject.SetActiveEx(state == 1);
            }
            // The effect is scheduled on 1 even when the table object has not finished loading.
            if (state == 1)
            {
                //进入桌子显示动画
                ShowEnterTableEff();
            } 
        }

        public void Set3DTable(string tableId)
        {
            string path = "";
            tableId = "item:19007";
            if (ConfigFormMgr.Instance.TryGetString("item", out path, tableId, "prefabPath"))
            {
                // Same prefab already under the anchor: return before Clear3DTable so the existing
                // model stays.
                if (curTablePath == path)
                {
                    return;
                }
                // The old model is removed before the new load starts, so no table model shows
                // until the callback instantiates one.
                Clear3DTable();
                StartCoroutine(ResourceMgr.Instance.CoLoadAsync(path, typeof(GameObject), delegate (Object obj) {
                    if (obj != null)
                    {
                        // The path is recorded only on a successful load, so after a failed load
                        // the next call with the same path tries again.
                        curTablePath = path;
                        Instantiate(obj , m_TablePos_Transform);
                    }
                }, false, false));
                
            }
        }

        /// <summary>
        /// 获取当前房间是否使用3D桌子
        /// </summary>
        /// <returns></returns>
        public bool CheckIs3DTable()
        {
            if (RoomMgr.Instance.isLongWangDouRoom(RoomMgr.Instance.curRoomId))
            {
                return true;
            }
            return false;
        }

        public void ShowEnterTableEff()
        {
            // Waits table3DAniTime seconds, 1.5 by default or the server's delay, before checking.
            GameCommon.DelayExecute(table3DAniTime, delegate (object[] obj) {
                GameCommon.ColorDebug("sampledev say TableManager.Instance.enterTableEffectResult:" + (TableManager.Instance.enterTableEffectResult == null), null);
                // Opens the start effect only when there is an enter-table result and the window
                // is not already open, so repeated calls do not stack windows.
                if (TableManager.Instance.enterTableEffectResult != null && !DDZUIMgr.Instance.GetWindowActive<UIStartGameEffectView>())
                {
                    DDZUIMgr.Instance.OpenWindow<UIStartGameEffectView>();
                }
            });

        }

    }

}
