/*
 * Manages one persistent 3D scene that sits behind the lobby UI. Initialize loads a single prefab,
 * keeps it across scene loads, and reads its camera, slot transforms and components into fields in
 * a fixed order; every other method assumes those fields are set. Background, stage and main role
 * models are swapped the same way: the requested path is recorded first, and an asynchronous load
 * only attaches its result if that path is still current, otherwise it releases what it loaded.
 * The role slot slides to a left, centre or right position computed from the screen aspect ratio.
 * The last placement is kept so the screen-adjust event can re-apply it without animation, and
 * match and multi-role previews fill their own sets of slot transforms.
 */
using DDZ;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace DDZ
{
    /// <summary>
    ///3D场景信息管理
    /// </summary>
    public class DDZ3DMgr : Singleton<DDZ3DMgr>
    {
        #region field
        /// <summary>
        /// Path of the background prefab most recently requested. It is set before its load
        /// finishes, so while a load is in flight it names the pending request rather than the
        /// instance on screen.
        /// </summary>
        private string currentBGPath = "";
        /// <summary>
        /// Path of the stage prefab most recently requested, kept under the same rule as the
        /// background path.
        /// </summary>
        private string currentStagePath = "";
        /// <summary>
        /// Item id of the role most recently requested; ChangeRole compares against it before
        /// looking anything up.
        /// </summary>
        private string currentRoleItemId = "";
        /// <summary>
        /// Prefab path resolved from config for the current item id; two ids that resolve to the
        /// same path share one loaded model.
        /// </summary>
        private string currentRolePath = "";
        /// <summary>
        /// Match slots not yet given to a joining player. InitMatch pushes them and ShowMatchPlayer
        /// pops them, so slots are handed out in reverse order of pushing.
        /// </summary>
        private Stack<Transform> playerTransfoms = new Stack<Transform>();

        /// <summary>
        /// Last placement chosen by the RoleIn methods. It starts at Left, the enum's first value,
        /// so a ScreenAdjust before any placement call positions the role on the left.
        /// </summary>
        private RoleLocation roleLocation;

        /// <summary>
        /// Root of the instantiated prefab; null until Initialize's load callback runs, and
        /// destroyed by Destroy.
        /// </summary>
        private GameObject gameObject;
        private Transform transform;

        /// <summary>
        /// Instance currently parented under the background slot; it is replaced and destroyed only
        /// after a newer load succeeds.
        /// </summary>
        private GameObject currentBG = null;
        private GameObject currentStage = null;
        private GameObject currentRole = null;
        #endregion

        #region reference   
        private Camera m_Camera;
        private GameObject m_Lobby_GameObject;//大厅的物体
        private Transform m_BG_Transform;
        private Transform m_Stage_Transform;
        private Transform m_Role_Transform;

        /// <summary>
        /// Root of the match slots, activated by InitMatch and hidden by EndMatch.
        /// </summary>
        private GameObject m_Match_GameObject;
        private Transform m_MatchRole1_Transform;
        /// <summary>
        /// Holds the local player's model during a match; InitMatch moves its x depending on player
        /// count.
        /// </summary>
        private Transform m_MatchRole2_Transform;
        private Transform m_MatchRole3_Transform;
        private Transform m_MatchRole4_Transform;

        /// <summary>
        /// Enabled together with the lobby and the whole 3D scene, and disabled when they are
        /// hidden.
        /// </summary>
        private PostProcessLayer m_Camera_PostProcessLayer;
        private GameObject m_0215Light_GameObject;
        /// <summary>
        /// May be absent, so every caller checks for null before calling SetHDR.
        /// </summary>
        private DDZ.UI.CameraSetting m_Camera_CameraSetting;

        private GameObject m_SeveralRole_GameObject;//商店-背包界面角色
        private Transform m_SeveralRole1_Transform;
        private Transform m_SeveralRole2_Transform;
        private Transform m_SeveralRole3_Transform;
        /// <summary>
        /// The three multi-role slots in index order; index i receives itemIds[i] in
        /// LoadSeveralRole. Null until Initialize completes.
        /// </summary>
        private List<Transform> severalRoleTransforms = null;
        #endregion

        #region property
        #endregion

        #region function
        /// <summary>
        /// Adds nothing to the base initialisation; the scene objects come from Initialize, which
        /// has to run as a coroutine before the other methods are used.
        /// </summary>
        protected override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Yields until the prefab load finishes. If the load returns null, nothing is assigned and
        /// every reference field stays null.
        /// </summary>
        public IEnumerator Initialize()
        {
            //加载全局预制体
            yield return ResourceMgr.Instance.CoLoadAsync("ThreeDScene/DDZ3DMgr.prefab", typeof(GameObject), (obj) =>
            {
                if (obj != null)
                {
                    // Instantiated with no parent; DontDestroyOnLoad keeps it alive when scenes
                    // change.
                    var go = GameObject.Instantiate(obj) as GameObject;
                    gameObject = go;
                    gameObject.name = "DDZ3DMgr";
                    transform = go.transform;
                    GameObject.DontDestroyOnLoad(go);

                    // Reset is called before the run of CurrentObject reads. Each result is cast
                    // with as, which yields null on a type mismatch, so the order of these reads
                    // has to line up with the objects the component returns.
                    var tool = gameObject.GetComponent<UIRuntimeComponents>();
                    tool.Reset();

                    m_Camera = tool.CurrentObject() as Camera;
                    m_Lobby_GameObject = tool.CurrentObject() as GameObject;
                    m_BG_Transform = tool.CurrentObject() as Transform;
                    m_Stage_Transform = tool.CurrentObject() as Transform;
                    m_Role_Transform = tool.CurrentObject() as Transform;

                    m_Match_GameObject = tool.CurrentObject() as GameObject;
                    m_MatchRole1_Transform = tool.CurrentObject() as Transform;
                    m_MatchRole2_Transform = tool.CurrentObject() as Transform;
                    m_MatchRole3_Transform = tool.CurrentObject() as Transform;
                    m_MatchRole4_Transform = tool.CurrentObject() as Transform;

                    m_Camera_PostProcessLayer = tool.CurrentObject() as PostProcessLayer;
                    m_0215Light_GameObject = tool.CurrentObject() as GameObject;
                    m_Camera_CameraSetting = tool.CurrentObject() as DDZ.UI.CameraSetting;

                    m_SeveralRole_GameObject = tool.CurrentObject() as GameObject;
                    m_SeveralRole1_Transform = tool.CurrentObject() as Transform;
                    m_SeveralRole2_Transform = tool.CurrentObject() as Transform;
                    m_SeveralRole3_Transform = tool.CurrentObject() as Transform;
                    // Built in slot order 1, 2, 3 so list indexes match the slots.
                    severalRoleTransforms = new List<Transform>();
                    severalRoleTransforms.Add(m_SeveralRole1_Transform);
                    severalRoleTransforms.Add(m_SeveralRole2_Transform);
                    severalRoleTransforms.Add(m_SeveralRole3_Transform);

                    // Applies the stored placement (Left on first run) without animation, then
                    // removes an enabled camera tagged Background.
                    ScreenAdjust();

                    DelBackgroundCamera();
                }
            });
        }

        protected override void RegisterMsg()
        {
            // Lets other code re-run the placement after the screen changes without holding a
            // reference to this manager.
            EventCenter.Instance.Register(EventDefine.DDZ3DMgr_ScreenAdjust, ScreenAdjust);
        }

        protected override void UnRegisterMsg()
        {
            EventCenter.Instance.Unregister(EventDefine.DDZ3DMgr_ScreenAdjust, ScreenAdjust);
        }
        #endregion

        #region 角色镜头 

        /// <summary>
        /// 屏幕适配处理
        /// </summary>
        public void ScreenAdjust()
        {
            // Re-applies the current placement with isPlayDotween false, so the role snaps instead
            // of tweening; the snap path still sends RolePositionOk with argument 0.
            if (roleLocation == RoleLocation.Left)
            {
                RoleInLeft(false);
            }
            else if (roleLocation == RoleLocation.Center)
            {
                RoleInCenter(false);
            }
            else if (roleLocation == RoleLocation.Right)
            {
                RoleInRight(false);
            }
        }

        /// <summary>
        /// 角色到左方位
        /// </summary>
        public void RoleInLeft(bool isPlayDotween = true, float offsetX = 0)
        {
            //关闭当前的动画
            m_Role_Transform.DOKill();
            // Set before positioning, so a later ScreenAdjust re-applies Left even if this tween
            // is cut short.
            roleLocation = RoleLocation.Left;
            //默认偏移值
            float x = 1f;
            //默认大厅适配值
            float stand = 1.46f;

            //手机屏幕比宽
            float screenRate = Screen.width * 1f / Screen.height;

            //判断是否低于标准值
            if (screenRate > stand)
            {
                //修改大厅的位置
                m_Lobby_GameObject.transform.localPosition = Vector3.zero;
                //计算位置
                if (screenRate >= 2.212766f)
                {
                    // Aspect ratio 2.4 takes this branch: x = 2.4 / 2.212766 * 1.2 ≈ 1.30.
                    x = screenRate / 2.212766f * 1.2f;
                }
                else if (screenRate < 2.212766f && screenRate >= 1.9f)
                {
                    // A 2340 by 1080 screen gives 2.1667, so x = 2.1667 / 2.212766 * 1.3 ≈ 1.27
                    // and the role ends at local x ≈ -1.27.
                    x = screenRate / 2.212766f * 1.3f;
                }
                else
                {
                    // 16:9 gives 1.7778, so x ≈ 0.8034 * 1.5 ≈ 1.21. That ratio is also below 1.8,
                    // so the lobby is scaled to 0.9 below.
                    x = screenRate / 2.212766f * 1.5f;
                }


                // Ratios in (1.46, 1.8) shrink the lobby to 0.9; 1.8 and above keep it at full
                // size.
                if (screenRate < 1.8)
                {
                    m_Lobby_GameObject.transform.localScale = Vector3.one * 0.9f;
                }
                else
                {
                    m_Lobby_GameObject.transform.localScale = Vector3.one;
                }
            }
            else
            {
                //修改大厅的位置和缩放
                m_Lobby_GameObject.transform.localScale = Vector3.one * 0.6f;
                // Ratios of 1.46 and under, such as 4:3, get a lobby scaled to 0.6 and raised by
                // 0.4.
                m_Lobby_GameObject.transform.localPosition = new Vector3(0, 0.4f, 0);
                // Normalised to 4:3: at 1.3333 x is exactly 1.5, and narrower screens pull the
                // role closer to the centre.
                x = screenRate / (4f / 3f) * 1.5f;
            }
            // offsetX is subtracted before negation, so a positive offset moves the role right,
            // toward the centre.
            x = x - offsetX;
            if (isPlayDotween == true)
            {
                // The target is negative x, left of centre. DOKill above kills without completing,
                // so an interrupted tween never sends its completion event; only a tween that
                // finishes sends RolePositionOk with 1.
                m_Role_Transform.DOLocalMoveX(-x, 0.35f).SetEase(Ease.OutBack).OnComplete(delegate ()
                {
                    EventCenter.Instance.SendEvent(EventDefine.DDZ3DMgr_RolePositionOk, 1);
                });
            }
            else
            {
                // Keeps y and z and sends RolePositionOk with 0 at once, so listeners can tell a
                // snap (0) from a finished animation (1).
                var originPos = m_Role_Transform.localPosition;
                m_Role_Transform.localPosition = new Vector3(-x, originPos.y, originPos.z);
                EventCenter.Instance.SendEvent(EventDefine.DDZ3DMgr_RolePositionOk, 0);
            }
            //改变旋转角度
            m_Role_Transform.localEulerAngles = new Vector3(0, 170, 0);
        }

        /// <summary>
        /// 获取人物位置
        /// </summary>
        /// <returns></returns>
        public Vector3 GetRolePosition()
        {
            // World-space position, which reflects the tween's progress if one is running.
            return m_Role_Transform.position;
        }

        /// <summary>
        /// 获取角色位置类型
        /// </summary>
        /// <returns></returns>
        public int GetRoleLocation()
        {
            // Left, Center and Right map to 0, 1 and 2.
            return (int)roleLocation;
        }

        /// <summary>
        /// 角色到右方位
        /// </summary>
        public void RoleInRight(bool isPlayDotween = true)
        {
            //关闭当前的动画
            m_Role_Transform.DOKill();

            // Recorded first so ScreenAdjust re-applies Right.
            roleLocation = RoleLocation.Right;

            //默认偏移值
            float x = 2f;
            //默认大厅适配值
            float stand = 1.46f;

            //手机屏幕比宽
            float screenRate = Screen.width * 1f / Screen.height;

            //判断是否低于标准值
            if (screenRate > stand)
            {
                //修改大厅的位置
                m_Lobby_GameObject.transform.localPosition = Vector3.zero;
                //计算位置
                x = 1.6f;

                // Unlike RoleInLeft, the wide-screen x is a fixed 1.6 whatever the ratio; only the
                // lobby scale follows the 1.8 threshold.
                if (screenRate < 1.8)
                {
                    m_Lobby_GameObject.transform.localScale = Vector3.one * 0.9f;
                }
                else
                {
                    m_Lobby_GameObject.transform.localScale = Vector3.one;
                }
            }
            else
            {
                //修改大厅的位置和缩放
                m_Lobby_GameObject.transform.localScale = Vector3.one * 0.6f;
                m_Lobby_GameObject.transform.localPosition = new Vector3(0, 0.4f, 0);
                // At 4:3 this gives x = 2; narrower ratios scale it down, e.g. 1.25 gives 1.25 /
                // 1.3333 * 2 = 1.875.
                x = screenRate / (4f / 3f) * 2f;
            }


            if (isPlayDotween == true)
            {
                // Positive x places the role right of centre. This method has no offset parameter.
                m_Role_Transform.DOLocalMoveX(x, 0.35f).SetEase(Ease.OutBack).OnComplete(delegate ()
                {
                    EventCenter.Instance.SendEvent(EventDefine.DDZ3DMgr_RolePositionOk, 1);
                });
            }
            else
            {
                var originPos = m_Role_Transform.localPosition;
                // Snaps immediately. The 195 rotation below is applied after either branch, so it
                // is never animated.
                m_Role_Transform.localPosition = new Vector3(x, originPos.y, originPos.z);
                EventCenter.Instance.SendEvent(EventDefine.DDZ3DMgr_RolePositionOk, 0);
            }
            //改变旋转角度
            m_Role_Transform.localEulerAngles = new Vector3(0, 195, 0);
        }

        /// <summary>
        /// 角色回到中间
        /// </summary>
        public void RoleInCenter(bool isPlayDotween = true)
        {
            //关闭当前的动画
            m_Role_Transform.DOKill();

            // Centre uses the same lobby scaling rules but needs no x calculation, and it leaves
            // the rotation as the last left or right call set it.
            roleLocation = RoleLocation.Center;

            //默认大厅适配值
            float stand = 1.46f;

            //手机屏幕比宽
            float screenRate = Screen.width * 1f / Screen.height;

            //判断是否低于标准值
            if (screenRate > stand)
            {
                //修改大厅的位置
                m_Lobby_GameObject.transform.localPosition = Vector3.zero;
                if (screenRate < 1.8)
                {
                    m_Lobby_GameObject.transform.localScale = Vector3.one * 0.9f;
                }
                else
                {
                    m_Lobby_GameObject.transform.localScale = Vector3.one;
                }
            }
            else
            {
                //修改大厅的位置和缩放
                m_Lobby_GameObject.transform.localScale = Vector3.one * 0.6f;
                m_Lobby_GameObject.transform.localPosition = new Vector3(0, 0.4f, 0);
            }
            if (isPlayDotween == true)
            {
                // Tweens to local x 0 with the same 0.35 s OutBack ease as the side placements.
                m_Role_Transform.DOLocalMoveX(0, 0.35f).SetEase(Ease.OutBack).OnComplete(delegate ()
                {
                    EventCenter.Instance.SendEvent(EventDefine.DDZ3DMgr_RolePositionOk, 1);
                });
            }
            else
            {
                var originPos = m_Role_Transform.localPosition;
                m_Role_Transform.localPosition = new Vector3(0, originPos.y, originPos.z);
                EventCenter.Instance.SendEvent(EventDefine.DDZ3DMgr_RolePositionOk, 0);
            }
        }
        #endregion

        #region 背景方法   
        /// <summary>
        /// 获取当前背景配置路径
        /// </summary>
        /// <returns></returns>
        public string GetCurrBGPath()
        {
            return currentBGPath;
        }

        /// <summary>
        /// 背景图更改
        /// </summary>
        /// <param name="path"></param>
        /// <param name="callBack"></param>
        public void ChangeBG(string path, Action callBack = null)
        {
            // Asking for the path that is already current, whether loaded or still loading, skips
            // loading. The instance is reactivated and the callback runs synchronously.
            if (currentBGPath == path)
            {
                currentBG?.SetActiveEx(true);
                if (callBack != null)
                {
                    callBack();
                }
                return;
            }

            // Stops the previous load so only the newest request continues.
            if (loadBG_Coroutine != null)
            {
                CoroutineMgr.Instance.Stop(loadBG_Coroutine);
            }

            var oldPath = currentBGPath;
            // The path is switched before loading so toLoadBG can detect that a newer request has
            // superseded it.
            currentBGPath = path;

            loadBG_Coroutine = CoroutineMgr.Instance.StartCoroutine(toLoadBG(m_BG_Transform, oldPath, path, callBack));
        }

        Coroutine loadBG_Coroutine = null;
        /// <summary>
        /// On success under a still-current path it swaps instances and releases the previous
        /// path's resource; otherwise it releases the resource it just loaded. The callback runs
        /// only on success.
        /// </summary>
        private IEnumerator toLoadBG(Transform parent, string oldPath, string path, Action callBack = null)
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(GameObject), (obj) =>
            {
                // A newer ChangeBG changes currentBGPath, so a stale result fails this check and
                // is released instead of shown.
                if (path == currentBGPath && obj != null && parent != null)
                {
                    var go = GameObject.Instantiate(obj, parent) as GameObject;

                    // Resets the local transform so the prefab sits exactly on the slot whatever
                    // its saved root transform.
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.transform.localRotation = Quaternion.identity;

                    // The old instance is destroyed only after the new one exists, so the slot is
                    // not left empty during the swap.
                    currentBG?.DestroyEx();
                    currentBG = go;

                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident(oldPath);

                    loadBG_Coroutine = null;

                    if (callBack != null)
                    {
                        callBack();
                    }
                }
                else
                {
                    // Also reached when the load returned null or the slot is gone; the release is
                    // issued for the requested path in every such case.
                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident(path);
                }
            });
        }

        /// <summary>
        /// Toggles the slot's GameObject, which hides or shows whatever instance is under it;
        /// currentBG's own active flag is untouched.
        /// </summary>
        public void ShowBG()
        {
            m_BG_Transform.gameObject.SetActiveEx(true);
        }
        public void HideBG()
        {
            m_BG_Transform.gameObject.SetActiveEx(false);
        }
        #endregion

        #region 台子方法    
        /// <summary>
        /// 获取当前台子配置路径
        /// path : ThreeDScene/Stage/xxxxx.prefab
        /// </summary>
        /// <returns></returns>
        public string GetCurrStagePath()
        {
            return currentStagePath;
        }

        /// <summary>
        /// 台子更改
        /// </summary>
        /// <param name="path"></param>
        /// <param name="callBack"></param>
        public void ChangeStage(string path, Action callBack = null)
        {
            // Same flow as ChangeBG, with its own path, coroutine handle and instance.
            if (currentStagePath == path)
            {
                currentStage?.SetActiveEx(true);
                if (callBack != null)
                {
                    callBack();
                }
                return;
            }

            if (loadStage_Coroutine != null)
            {
                CoroutineMgr.Instance.Stop(loadStage_Coroutine);
            }

            var oldPath = currentStagePath;
            currentStagePath = path;

            loadStage_Coroutine = CoroutineMgr.Instance.StartCoroutine(toLoadStage(m_Stage_Transform, oldPath, path, callBack));
        }

        Coroutine loadStage_Coroutine = null;
        private IEnumerator toLoadStage(Transform parent, string oldPath, string path, Action callBack = null)
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(GameObject), (obj) =>
            {
                // Same staleness check as the background load, against currentStagePath.
                if (path == currentStagePath && obj != null && parent != null)
                {
                    var go = GameObject.Instantiate(obj, parent) as GameObject;

                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.transform.localRotation = Quaternion.identity;

                    currentStage?.DestroyEx();
                    currentStage = go;

                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident(oldPath);

                    loadStage_Coroutine = null;

                    if (callBack != null)
                    {
                        callBack();
                    }
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident(path);
                }
            });
        }

        public void ShowStage()
        {
            m_Stage_Transform.gameObject.SetActiveEx(true);
        }


        /// <summary>
        /// 关闭给素
        /// </summary>
        public void HideStage()
        {
            m_Stage_Transform.gameObject.SetActiveEx(false);
        }
        #endregion

        #region 角色模型方法    
        /// <summary>
        /// 获取当前角色ItemId
        /// </summary>
        /// <returns></returns>
        public string GetCurrRoleItemId()
        {
            return currentRoleItemId;
        }

        /// <summary>
        /// 获取角色3D模型是否激活
        /// </summary>
        /// <returns></returns>
        public bool GetCurrRoleActive()
        {
            // Uses activeSelf, so it reports the slot's own flag, not whether a parent such as the
            // lobby is hidden.
            return m_Role_Transform.gameObject.activeSelf;
        }

        /// <summary>
        /// 角色更改
        /// </summary>
        /// <param name="path"></param>
        /// <param name="callBack"></param>
        public void ChangeRole(string itemId, Action callback = null)
        {
            // Compared by item id first, so re-selecting the same item reuses the model and fires
            // the callback synchronously.
            if (currentRoleItemId == itemId)
            {
                currentRole?.SetActiveEx(true);
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            // Resolves the item's prefab path from the item config. If no entry exists, nothing
            // changes and the callback is not called.
            if (!Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, itemId, "prefabPath")) return;
            // A different item with the same prefab only updates the stored id; no new model is
            // loaded and RoleController is not initialised again.
            if (currentRolePath == path)
            {
                currentRoleItemId = itemId;
                currentRole?.SetActiveEx(true);
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            if (loadRole_Coroutine != null)
            {
                CoroutineMgr.Instance.Stop(loadRole_Coroutine);
            }

            // Id and path are recorded before loading, so a repeated request for this id while it
            // loads takes the early return above.
            currentRoleItemId = itemId;

            var oldPath = currentRolePath;
            currentRolePath = path;

            loadRole_Coroutine = CoroutineMgr.Instance.StartCoroutine(toLoadRole(m_Role_Transform, oldPath, path, itemId, callback));
        }

        Coroutine loadRole_Coroutine = null;
        private IEnumerator toLoadRole(Transform parent, string oldPath, string path, string itemId, Action callback = null)
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(GameObject), (obj) =>
            {
                if (path == currentRolePath && obj != null && parent != null)
                {

                    var go = GameObject.Instantiate(obj, parent) as GameObject;

                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.transform.localRotation = Quaternion.identity;

                    currentRole?.DestroyEx();
                    currentRole = go;

                    //添加一个控制器
                    var roleController = go.AddComponent<RoleController>();
                    // Initialised with the id passed in, then plays the show animation with audio.
                    // This runs for every newly loaded model, so switching roles plays the
                    // entrance.
                    roleController.InitConfigData(itemId);
                    roleController.PlayShow(playAudio: true);
                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident(oldPath);

                    loadRole_Coroutine = null;

                    if (callback != null)
                    {
                        callback();
                    }
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.ReleaseResident(path);
                }
            });
        }

        /// <summary>
        /// 播放出场动作
        /// </summary>
        /// <param name="playAudio"></param>
        public void PlayShow(bool playAudio = true)
        {
            // Does nothing when no role instance exists or it carries no RoleController.
            var roleController = currentRole?.GetComponent<RoleController>();
            if (roleController == null) return;

            roleController.PlayShow(playAudio: playAudio);
        }

        public void ShowRole()
        {
            // Toggles the role slot, not the model; the model keeps its state while hidden.
            m_Role_Transform.gameObject.SetActiveEx(true);
        }
        public void HideRole()
        {
            m_Role_Transform.gameObject.SetActiveEx(false);
        }
        #endregion

        #region 大厅Lobby  
        /// <summary>
        /// 显示大厅的场景
        /// </summary>
        public void ShowLobby()
        {
            //背景图
            m_BG_Transform.gameObject.SetActiveEx(true);
            //台子
            m_Stage_Transform.gameObject.SetActiveEx(true);
            //角色
            m_Role_Transform.gameObject.SetActiveEx(true);
            //整体Lobby
            m_Lobby_GameObject.SetActiveEx(true);
            //主相机后处理
            m_Camera_PostProcessLayer.enabled = true;

            // HDR is set only when CameraSetting exists, and the camera is switched on last.
            if (m_Camera_CameraSetting != null)
            {
                m_Camera_CameraSetting.SetHDR();
            }
            Show3DCamera();
        }

        /// <summary>
        /// 隐藏大厅的场景
        /// </summary>
        public void HideLobby()
        {
            //背景图
            m_BG_Transform.gameObject.SetActiveEx(false);
            //台子
            m_Stage_Transform.gameObject.SetActiveEx(false);
            //角色
            m_Role_Transform.gameObject.SetActiveEx(false);
            //整体Lobby
            m_Lobby_GameObject.SetActiveEx(false);
            //主相机后处理
            m_Camera_PostProcessLayer.enabled = false;
        }

        /// <summary>
        /// 进入二级大厅，进行的处理
        /// </summary>
        public void EnterSecondaryHall()
        {
            // Starts the background and stage swaps, which finish asynchronously, before moving
            // the camera.
            SetLobbyStage();
            m_Camera.transform.DOKill();
            // Dollies forward to local z 3 over 0.8 s. DOKill runs first so a running exit move
            // does not fight this one.
            m_Camera.transform.DOLocalMoveZ(3, 0.8f);
            ShowLobby();
            // Has to follow ShowLobby, which turns the role slot back on.
            HideRole();
        }

        /// <summary>
        /// 退出二级大厅，进行的处理
        /// </summary>
        public void ExitSecondaryHall()
        {
            // Returns the camera to z 0 and shows the role; the background and stage stay as
            // SetLobbyStage left them.
            m_Camera.transform.DOKill();
            m_Camera.transform.DOLocalMoveZ(0, 0.8f);
            ShowRole();
        }

        /// <summary>
        /// 进入极速场
        /// </summary>
        public void EnterGofast()
        {
            // Hides lobby content and post-processing but leaves the 3D camera enabled.
            HideLobby();
        }

        /// <summary>
        /// 退出极速场
        /// </summary>
        public void ExitGofast()
        {
            // ShowLobby also re-enables the camera and applies HDR.
            ShowLobby();
        }

        /// <summary>
        /// 进入商店界面
        /// </summary>
        public void EnterBag()
        {
            // Tweened move to the right placement; listeners get RolePositionOk with 1 when it
            // lands.
            RoleInRight();
        }

        /// <summary>
        /// 退出商店界面
        /// </summary>
        public void ExitBag()
        {
            // Tweened move back to the left placement with no offset.
            RoleInLeft();
        }

        /// <summary>
        /// 进入活动收集界面
        /// </summary>
        public void EnterActivityCollection()
        {
            HideRole();
        }

        /// <summary>
        /// 退出活动收集界面
        /// </summary>
        public void ExitActivityCollection()
        {
            ShowRole();
            // Replays the entrance animation with audio on the existing model.
            PlayShow();
        }
        #endregion

        #region 大厅Match  
        /// <summary>
        /// 匹配初始化
        /// </summary>
        /// <param name="playerNum"></param>
        public void InitMatch(int playerNum, Action<Transform> callBack = null)
        {
            // Clears models left from a previous match in all four slots before assigning new
            // ones.
            GameCommon.DestroyAllChild(m_MatchRole1_Transform);
            GameCommon.DestroyAllChild(m_MatchRole2_Transform);
            GameCommon.DestroyAllChild(m_MatchRole3_Transform);
            GameCommon.DestroyAllChild(m_MatchRole4_Transform);

            m_Match_GameObject.SetActiveEx(true);

            // Rebuilt on each call. With four or more players slots 1, 3 and 4 are pushed, so pops
            // hand out slot 4, then 3, then 1; otherwise slot 4, then slot 1.
            playerTransfoms.Clear();

            //只有3人和4人才会有不一样的变化
            if (playerNum >= 4)
            {
                playerTransfoms.Push(m_MatchRole1_Transform);
                playerTransfoms.Push(m_MatchRole3_Transform);
                playerTransfoms.Push(m_MatchRole4_Transform);
                // The local player's slot shifts to x -0.4 with four players and stays at 0
                // otherwise, with z -1.15 in both cases.
                m_MatchRole2_Transform.localPosition = new Vector3(-0.4f, 0, -1.15f);
            }
            else
            {
                playerTransfoms.Push(m_MatchRole1_Transform);
                playerTransfoms.Push(m_MatchRole4_Transform);
                m_MatchRole2_Transform.localPosition = new Vector3(0f, 0, -1.15f);
            }

            //加载自己
            GameCommon.LoadPrefabByItemId(m_MatchRole2_Transform, "item", UserData.Instance.roleId, "prefabPath", (go) =>
            {
                // Loads the local player's model from the item config by UserData.roleId, plays
                // relax with argument 3, and passes slot 2 to the callback.
                var roleController = go.AddComponent<RoleController>();
                roleController.InitConfigData(UserData.Instance.roleId);
                roleController.PlayRelax(3);
                if (callBack != null)
                {
                    callBack(m_MatchRole2_Transform);
                }
            }, false);
        }

        /// <summary>
        /// 显示匹配玩家
        /// </summary>
        /// <param name="itemId"></param>
        public void ShowMatchPlayer(string itemId, Action<Transform> callBack = null)
        {
            Transform playerTrans;
            // Once every slot has been popped, the call does nothing and the callback is never
            // invoked.
            if (playerTransfoms != null && playerTransfoms.Count > 0)
            {
                //取出一个再删掉
                playerTrans = playerTransfoms.Pop();
                // The slot is popped before loading, so two calls in a row get different slots
                // even if their loads finish out of order.
                GameCommon.LoadRole3D(playerTrans, itemId, (ob) =>
                {
                    if (callBack != null)
                    {
                        callBack(playerTrans);
                    }
                });
            }
        }

        /// <summary>
        /// 匹配结束
        /// </summary>
        public void EndMatch()
        {
            // Hides the match root, drops unused slots and destroys every slot's children, leaving
            // InitMatch to rebuild the state.
            m_Match_GameObject.SetActiveEx(false);

            playerTransfoms.Clear();

            GameCommon.DestroyAllChild(m_MatchRole1_Transform);
            GameCommon.DestroyAllChild(m_MatchRole2_Transform);
            GameCommon.DestroyAllChild(m_MatchRole3_Transform);
            GameCommon.DestroyAllChild(m_MatchRole4_Transform);
        }
        #endregion

        #region 多角色显示      

        /// <summary>
        /// 多个角色预览
        /// </summary>
        /// <param name="itemIds"></param>
        /// <returns></returns>
        public IEnumerator LoadSeveralRole(List<string> itemIds)
        {
            // Loads one model per frame into slot i. It does not activate the multi-role root, so
            // ShowSeveralRole has to be called separately.
            for (int i = 0; i < itemIds.Count; i++)
            {
                // With more ids than the three slots it logs an error and stops, leaving the
                // earlier slots loaded.
                if (i >= severalRoleTransforms.Count)
                {
                    QDebug.LogError("角色数量与位置数量不是一一对应，请检查");
                    break;
                }

                // Copied into a loop-local variable so each load callback captures its own id.
                var itemId = itemIds[i];
                //加载自己
                GameCommon.LoadPrefabByItemId(severalRoleTransforms[i], "item", itemId, "prefabPath", (go) =>
                {
                    var roleController = go.AddComponent<RoleController>();
                    roleController.InitConfigData(itemId);
                    roleController.PlayIdle();
                }, false);
                // Yields one frame between load requests; the loads themselves may finish later.
                yield return null;
            }
        }

        /// <summary>
        /// 清除角色
        /// </summary>
        public void ClearSeveralRole()
        {
            // Destroys the models in every slot and then hides the root; HideSeveralRole alone
            // keeps the models.
            for (int i = 0, len = severalRoleTransforms.Count; i < len; i++)
            {
                GameCommon.DestroyAllChild(severalRoleTransforms[i]);
            }
            HideSeveralRole();
        }

        /// <summary>
        /// 隐藏多角色
        /// </summary>
        public void HideSeveralRole()
        {
            m_SeveralRole_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 返回对应的转换
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Vector3 GetSeveralPosition(int index)
        {
            // An index at or beyond the slot count returns Vector3.zero instead of reading the
            // list.
            if (severalRoleTransforms.Count > index)
            {
                return severalRoleTransforms[index].position;
            }
            else
            {
                return Vector3.zero;
            }
        }

        public void ShowSeveralRole()
        {
            m_SeveralRole_GameObject.SetActiveEx(true);
        }

        #endregion

        #region 其他外部  
        /// <summary>
        /// 获取相机
        /// </summary>
        /// <returns></returns>
        public UnityEngine.Camera Get3dCamera()
        {
            return m_Camera;
        }

        /// <summary>
        /// 关闭3D相机
        /// </summary>
        public void Hide3DCamera()
        {
            // Disables rendering only; the GameObject and its children stay active.
            m_Camera.enabled = false;
        }

        /// <summary>
        /// 打开3D相机
        /// </summary>
        public void Show3DCamera()
        {
            m_Camera.enabled = true;
        }

        /// <summary>
        /// 隐藏大厅的相机
        /// </summary>
        public void DelBackgroundCamera()
        {
            // Camera.allCameras lists only enabled cameras, so a disabled Background camera is not
            // found; only the first tagged match is destroyed.
            var cameras = Camera.allCameras;
            foreach (var camera in cameras)
            {
                if (camera.tag == "Background")
                {
                    GameObject.Destroy(camera.gameObject);
                    return;
                }
            }
        }

        /// <summary>
        /// 显示DDZ3D场景
        /// </summary>
        public void ShowDDZ3D()
        {
            // Reverses HideDDZ3D by restoring the camera, role, root scale, post-processing and
            // light, then lets the settings manager check quality before HDR is set.
            Show3DCamera();
            ShowRole();
            transform.localScale = Vector3.one;
            m_Camera_PostProcessLayer.enabled = true;
            m_0215Light_GameObject.SetActiveEx(true);
            MonoSingleton<DDZ.UI.UISettingMgr>.Instance.CheckQuality();
            if (m_Camera_CameraSetting != null)
            {
                m_Camera_CameraSetting.SetHDR();
            }
        }

        /// <summary>
        /// 隐藏DDZ3D场景
        /// </summary>
        public void HideDDZ3D()
        {
            Hide3DCamera();
            HideRole();
            // Scaling the root to zero collapses every child model without deactivating it, so the
            // loaded background, stage and role keep their state.
            transform.localScale = Vector3.zero;
            m_Camera_PostProcessLayer.enabled = false;
            m_0215Light_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 切换进大厅的台子样式 默认浅色
        /// </summary>
        public void SetLobbyStage()
        {
            // Chooses one of two fixed background and stage pairs by the login's hallShowType.
            // ChangeBG and ChangeStage skip reloading when the path is already current.
            if (Singleton<Login>.Instance.hallShowType == "common")
            {
                ChangeBG("ThreeDScene/BG/BG_hall_xiyou/BG_hall_xiyou.prefab");
                ChangeStage("ThreeDScene/Stage/stage_hall_xiyou/stage_hall_xiyou.prefab");
            }
            else
            {
                ChangeBG("ThreeDScene/BG/BG_hall_zhounianqing/BG_hall_zhounianqing.prefab");
                ChangeStage("ThreeDScene/Stage/stage_hall_zhounianqing/stage_hall_zhounianqing.prefab");
            }

        }

        /// <summary>
        /// 切换场景背景和台子
        /// </summary>
        /// <param name="bgPath"></param>
        /// <param name="stagePath"></param>
        public void SetMatchStage(string bgPath, string stagePath)
        {
            // Goes through the singleton instance, which is this manager, so the usual path check
            // and stale-load handling apply.
            DDZ3DMgr.Instance.ChangeBG(bgPath);
            DDZ3DMgr.Instance.ChangeStage(stagePath);
        }
        #endregion

        public override void Destroy()
        {
            // Destroys the root created in Initialize, and with it every slot and loaded instance.
            GameObject.Destroy(gameObject);
        }

        #region 挂载组件的声明
        /// <summary>
        /// Values 0 to 2 are what GetRoleLocation returns; Left is the default value of the
        /// roleLocation field.
        /// </summary>
        public enum RoleLocation
        {
            /// <summary>
            /// 左
            /// </summary>
            Left,
            /// <summary>
            /// 中
            /// </summary>
            Center,
            /// <summary>
            /// 右
            /// </summary>
            Right,
        }
        #endregion
    }
}
