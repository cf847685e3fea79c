/*
 * Singleton that runs the game's startup sequence and drives per-frame callbacks by priority.
 * InitManager is a coroutine that starts the network manager and then each model in turn, each
 * waiting for the one before. AddManagedUpdate and RemoveManagedUpdate keep a sorted list of
 * priorities and a list of actions for each. Update walks them every frame from highest priority
 * to lowest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chess;
using Core;
using Hall;
using QFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace GameCore
{
    public class GameManager : MonoSingleton<GameManager>
    {

        public string GameVersion { get; set; }

        public IEnumerator InitManager()
        {
            var client_id = Global.Instance.uuid;
            yield return NetManager.Instance.InitAsync();
            // The log level is set only after the network manager's InitAsync has finished.
            NetManager.Instance.SetLogLevel(NetLogLevel.Error);
            yield return Singleton<LoginModel>.Instance.InitAsync();
            yield return Singleton<PluginGamesModel>.Instance.InitAsync();
            yield return Singleton<PreloadAssets>.Instance.InitAsync();
            yield return Singleton<UserInfoModel>.Instance.InitAsync();
            //初始化事件监听器
            yield return EnumEventSystem.Global;
            //初始化象棋游戏模块
            yield return Singleton<ChessGameModel>.Instance.InitAsync();
        }

        #region Late Update
        /// <summary>
        /// Maps each priority to its actions. A priority whose last action is removed keeps its key
        /// but holds null.
        /// </summary>
        readonly Dictionary<int, List<Action>> _managedUpdate = new Dictionary<int, List<Action>>();
        /// <summary>
        /// Priorities in ascending order, holding only those that still have at least one action.
        /// </summary>
        readonly List<int> _priorityList = new List<int>();
        public void AddManagedUpdate(int priority, Action action)
        {
            // A new priority is inserted and the list re-sorted, so Update's reverse walk stays
            // highest-first. Adding the same action twice registers it twice.
            if (!_priorityList.Contains(priority))
            {
                _priorityList.Add(priority);
                _priorityList.Sort();
                _managedUpdate[priority] = new List<Action>();
            }
            _managedUpdate[priority].Add(action);
        }

        public void RemoveManagedUpdate(int priority, Action action)
        {
            if (_managedUpdate.ContainsKey(priority) && _managedUpdate[priority] != null)
            {
                // List.Remove drops one matching action; an unknown priority or action changes
                // nothing.
                _managedUpdate[priority].Remove(action);

                if (_managedUpdate[priority].Count == 0)
                {
                    _managedUpdate[priority] = null;
                    _priorityList.Remove(priority);
                }
            }
        }
        private void Update()
        {
            // update with priority
            var priorities = _priorityList.ToArray();
            // Walking backwards runs higher numbers first, so with priorities 1 and 5, priority
            // 5's actions run before priority 1's. Because this is a snapshot, priorities added
            // during this frame wait for the next.
            for (int i = priorities.Length - 1; i >= 0; i--)
            {
                // Copies are walked, so a callback may add or remove actions at any priority.
                var actions = _managedUpdate[priorities[i]];
                // A priority emptied by a callback earlier this frame is skipped here.
                if (actions == null) continue;
                foreach (var action in actions.ToArray())
                {
                    action?.Invoke();
                }
            }
        }

        #endregion
    
        public string varName = "";
        private string _anotherVar = "";
    }
}
