/*
 * Controls the hall character model, the personal-page model and a scene avatar. curRoleID records
 * the hall model's id, and _curAvatarId records the avatar's id. These two ids decide whether a
 * call reuses an existing object, clones the hall model, or starts a load coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DDZ.UI;
using YooAsset;

namespace DDZ
{
    /// <summary>
    /// 人物模型切换类
    /// </summary>
    public class RoleModelCtrl : MonoSingleton<RoleModelCtrl>
    {
        public GameObject hall_player; //大厅模型
        private int curRoleID;
        private int personal_id = -1;
        private int rank_id = -1;
        private Animator _aniPlayerInHall; //大厅模型动画器
        public GameObject personal_uiobj;
        public GameObject rank_uiobj;

        public GameObject avatar_sceneobj;

        private int _curAvatarId;
        private DateTime loadStartTime;


        /// <summary>
        /// 显示人物模型
        /// </summary>
        public void enterHall(int heroId, int skinId, Transform parent, bool isShow = true, bool isPlayRuchang = true)
        {
            string roleKey = $"{heroId}with{skinId}";
            // roleId is fixed at 10001 whatever heroId and skinId are. curRoleID starts at 0, so
            // only the first call takes the load branch. Later calls reuse hall_player.
            int roleId = 10001;
            if (roleId != curRoleID)
            {
                if (hall_player != null)
                {
                    Destroy(hall_player);
                    hall_player = null;
                }
                StartCoroutine(LoadRoleInHall(roleId, parent, isShow, isPlayRuchang));
            }
            else
            {
                if (hall_player != null)
                {
                    hall_player.SetActive(true);
                    hall_player.transform.localEulerAngles = Vector3.zero;
                    var m = hall_player.GetComponent<MoveTarget>();
                    if (m == null)
                    {
                        m = hall_player.AddComponent<MoveTarget>();
                        m.clickAct = () => { };
                    }
                    // The coroutine is started by its string name, and only string-started
                    // coroutines can be stopped by name. Stopping first keeps two hallTezheng
                    // loops from running at once.
                    StopCoroutine("hallTezheng");
                    StartCoroutine("hallTezheng");
                    LobbyMgr.Instance.ShowLobbyUI();
                }
            }
            curRoleID = roleId;
        }

        IEnumerator LoadRoleInHall(int roleId, Transform parent, bool isShow = true, bool isPlayRuchang = true)
        {
            yield break;
        }

        IEnumerator hallTezheng()
        {
            // Every 20 seconds, as long as hall_player exists and is active, it plays
            // "tezheng01_hall". It skips this when layer 0 is in the "xuanyun" state.
            // _aniPlayerInHall must be assigned, because it is not null-checked here.
            while (hall_player != null && hall_player.activeSelf)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(20f);
                if (!_aniPlayerInHall.GetCurrentAnimatorStateInfo(0).IsName("xuanyun"))
                {
                    PlayAniInHall("tezheng01_hall");
                }
            }
        }

        public void outHall()
        {
            if (hall_player != null)
            {
                // Stopping the loop here matters because hallTezheng only checks activeSelf after
                // its 20-second wait.
                StopCoroutine("hallTezheng");
                hall_player.SetActive(false);
            }
        }

        /// <summary>
        /// 播放大厅动画
        /// </summary>
        /// <param name="aniName"></param>
        public void PlayAniInHall(string aniName)
        {
            if (null != _aniPlayerInHall)
            {
                _aniPlayerInHall.PlayRoleAnim(aniName);
            }
        }

        public void setPersonalUIPlayer(int id, Transform parentTra)
        {
            // A load starts only when there is no UI object or the id has changed. personal_id is
            // updated at once, before the coroutine finishes.
            if (personal_uiobj == null || personal_id != id)
            {
                StartCoroutine(LoadPersonalUiModel(id, parentTra));
            }
            personal_id = id;
        }
        /// <summary>
        /// 加载个人主界面人物模型
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        IEnumerator LoadPersonalUiModel(int roleId, Transform parent)
        {
            yield break;
        }

        IEnumerator LoadRankMatchUiModel(int roleId, Transform parent)
        {
            yield break;
        }

        public void changeAvatar(int heroId, int skinId, Transform parent, bool showchuchang = true)
        {
            string roleKey = $"{heroId}with{skinId}";
            int roleId = heroId;
            // Example: with curRoleID 10001 and heroId 10001, hall_player is cloned under parent.
            // With heroId 5 on the first call, a load starts. A second call with 5 replays
            // "idle_zhan" on the existing avatar and raises EVENT_PERSONALOK.
            if (roleId != curRoleID)
            {
                if (roleId != _curAvatarId)
                {
                    if (avatar_sceneobj != null)
                    {
                        Destroy(avatar_sceneobj);
                    }

                    loadStartTime = DateTime.Now;
                    StartCoroutine(LoadAvatar(roleId, parent,showchuchang));
                }
                else
                {
                    if (avatar_sceneobj != null)
                    {
                        avatar_sceneobj.GetComponent<Animator>().PlayRoleAnim("idle_zhan");
                        EventCenter.Instance.SendEvent(EventID.EVENT_PERSONALOK);
                    }
                }
            }
            else
            {
                // The clone is made only when parent is active in the hierarchy. _curAvatarId is
                // still set below either way. hall_player must not be null for Instantiate.
                if (parent != null && parent.gameObject.activeInHierarchy)
                {
                    loadStartTime = DateTime.Now;
                    if (avatar_sceneobj != null)
                    {
                        Destroy(avatar_sceneobj);
                    }
                    avatar_sceneobj = Instantiate(hall_player, parent);
                    avatar_sceneobj.GetComponent<Animator>().PlayRoleAnim("idle_zhan");
                    EventCenter.Instance.SendEvent(EventID.EVENT_PERSONALOK);
                    avatar_sceneobj.transform.localEulerAngles = Vector3.zero;
                    // This swaps the MoveTarget copied from hall_player for a freshly added
                    // component.
                    Destroy(avatar_sceneobj.GetComponent<MoveTarget>());
                    avatar_sceneobj.AddComponent<MoveTarget>();
                    avatar_sceneobj.SetActive(true);
                    // Logs how many milliseconds passed since loadStartTime.
                    QDebug.Log((DateTime.Now - loadStartTime).TotalMilliseconds + " ******************** roleId:" + roleId);
                    if (showchuchang)
                    {
                        avatar_sceneobj.GetComponent<Animator>().PlayRoleAnim("ruchang");
                    }
                }
            }
            _curAvatarId = roleId;
        }

        IEnumerator LoadAvatar(int roleId, Transform parent,bool showchuchang)
        {
            
            yield break;
        }

        /// <summary>
        /// 出形象显示
        /// </summary>
        public void outAvatar()
        {
            // Resetting the id makes the next changeAvatar with a different hero load again rather
            // than reuse. The avatar is detached before Destroy because Destroy only takes effect
            // at the end of the frame.
            _curAvatarId = 0;
            if (avatar_sceneobj != null)
            {
                avatar_sceneobj.transform.parent = null;
                Destroy(avatar_sceneobj);
            }
        }
    }
}
