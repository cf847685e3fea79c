/*
 * Role reveal popup: ShowRole loads a box prefab, then toShowRole fills the level label and name
 * from config and starts a coroutine that loads the role's UI model, waits a fixed 2.5 seconds and
 * places it with a RoleController. PreviewRole shows the same role statically, hiding the box and
 * button row and skipping the delay. The chosen item id is kept in roleId so the use button can
 * equip it. The ok and close buttons and the Jump_CloseRoleView event all go to CloseView, which
 * is empty here and overridden by the subclasses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// UI视图组件模拟UIRoleShow
    /// </summary>
    public class UIRoleShow : UIBaseView
    {
        /// <summary>
        /// Values are compared against MButton.eventID in OnButtonClick; any other id falls into
        /// the default branch and does nothing.
        /// </summary>
        private enum MButtonEventID
        {
            okBtn = 1,
            useBtn = 2,
            closeBtn = 3,
        }

        private List<MButton> ButtonList = new List<MButton>();
        public Image m_sky_Image = null;
        public GameObject m_glowluo_GameObject = null;
        public GameObject m_glowchong_GameObject = null;
        public GameObject m_qiziluo_GameObject = null;
        public GameObject m_qizizong_GameObject = null;
        public GameObject m_ui_eff_end_fenwei_GameObject = null;
        public GameObject m_eff_HuoDeXinJueSe_GameObject = null;
        public GameObject m_ui_eff_special_mark_GameObject = null;
        public Text m_ui_roleNmaeText_Text = null;
        public Image m_ui_biaoqian_Image = null;
        public GameObject m_root_GameObject = null;
        public GameObject m_ui_node_btns_GameObject = null;
        public GameObject m_hezi_GameObject = null;
        public GameObject m_glow_GameObject = null;
        public GameObject m_closeBtn_GameObject = null;
        public GameObject m_ui_role_pos_GameObject = null;
        public GameObject m_role_GameObject = null;
        public GameObject m_ContentRoot_GameObject = null;
        public CanvasGroup m_ContentRoot_CanvasGroup = null;
        public GameObject m_eff_dengjibiaoqian_GameObject = null;
        /// <summary>
        /// Item id of the role currently shown, set by toShowRole and PreviewRole and read when the
        /// use button is clicked.
        /// </summary>
        string roleId = "";
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Each assignment takes the next object after Reset, so the line order has to follow
            // the runtime component list.
            var _runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            _runtimeComponents.Reset();

            m_sky_Image = _runtimeComponents.CurrentObject() as Image;
            m_glowluo_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_glowchong_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_qiziluo_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_qizizong_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_ui_eff_end_fenwei_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_eff_HuoDeXinJueSe_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_ui_eff_special_mark_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_ui_roleNmaeText_Text = _runtimeComponents.CurrentObject() as Text;
            m_ui_biaoqian_Image = _runtimeComponents.CurrentObject() as Image;
            m_root_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_ui_node_btns_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_hezi_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_glow_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_closeBtn_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_ui_role_pos_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_role_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_ContentRoot_GameObject = _runtimeComponents.CurrentObject() as GameObject;
            m_ContentRoot_CanvasGroup = _runtimeComponents.CurrentObject() as CanvasGroup;
            m_eff_dengjibiaoqian_GameObject = _runtimeComponents.CurrentObject() as GameObject;
        }


        private void RegisterButton()
        {
            var _runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = _runtimeComponents.ButtonList;
            // ButtonList is the component's own list here, so the Contains check in
            // AddButtonListener never adds to it while this loop walks it.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mBtn = ButtonList[i];
                AddButtonListener(_mBtn);
            }
        }

        private void UnRegisterButton()
        {
            // Backwards, because each call removes the current button from ButtonList.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var _mBtn = ButtonList[i];
                RemoveButtonListener(_mBtn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
                return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
        }
        public void UnRegisterEventHandler()
        {
        }



        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // Stops any role voice when the window is destroyed; the subclasses call StopRoleVoice
            // again after this base method.
            SoundMgr.Instance.StopRoleVoice();
        }

        public override void OnAddListener()
        {
            // Registered through OnAddListener rather than the empty RegisterEventHandler, so an
            // external Jump_CloseRoleView closes the window the same way its buttons do.
            EventCenter.Instance.Register(EventEnum.Jump_CloseRoleView, CloseView);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventEnum.Jump_CloseRoleView, CloseView);
        }




        public void InitView()
        {
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            base.OnButtonClick(mButton);
            // Handling stops here when HasBeenClicked reports true, after the base handler has
            // already run.
            if (mButton.HasBeenClicked())
                return;
            int _eventID = mButton.eventID;
            switch (_eventID)
            {
                case (int)MButtonEventID.okBtn:
                {
                    CloseView();
                    break;
                }
                case (int)MButtonEventID.closeBtn:
                {
                    CloseView();
                    break;
                }
                case (int)MButtonEventID.useBtn:
                {
                    // roleId holds an id such as "item:1001", and stripping the prefix gives 1001.
                    // Convert.ToInt32 throws FormatException if what remains is not a whole
                    // number, which includes the empty roleId before any role is shown.
                    var roleid =  System.Convert.ToInt32(roleId.Replace("item:", ""));
                    Singleton<DecorationMgr>.Instance.SetDecorationWearByKindID(roleid);
                    string[] _paramsValue =
                    {
                        "params01", roleid.ToString()
                    };
                 
                    // The analytics event use_role carries the numeric id under params01, passed
                    // as a key/value pair in the array.
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "use_role", _paramsValue);
                    
                    CloseView();
                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Starts the box load and the role reveal together: toShowRole runs at once without
        /// waiting for the box, which is instantiated under m_hezi whenever its callback arrives.
        /// An empty mangheType falls back to mangheObtain_normal.
        /// </summary>
        public virtual void ShowRole(string itemId ,string mangheType = "", bool isSpecial = false)
        {
            if (string.IsNullOrEmpty(mangheType))
            {
                mangheType = "normal";
            }
            string _path = string.Format("UI/Prefabs/View/UIRoleShow/mangheObtain_{0}.prefab", mangheType);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(_path, typeof(GameObject), (gObj) =>
            {
                if (gObj == null)
                {
                    return;
                }
                var _gObj = Instantiate(gObj as GameObject, m_hezi_GameObject.transform);
            }, true);

            toShowRole(itemId, isSpecial);
        }
        
        /// <summary>
        /// Sets up the reveal for itemId. With a role config entry it loads the grade label (grade
        /// 2 gives baglevel_2.png), shows the root, plays eff_mangheall, writes the name and hides
        /// the model slot, then hands an item prefabPath to toLoadRole. When either lookup fails,
        /// only the close button is revealed.
        /// </summary>
        public void toShowRole(string itemId ,  bool isSpecial = false)
        {
            roleId = itemId;

            BaseConfigItem _baseConfigItem;
            
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("role", out _baseConfigItem , itemId))
            {
                int grade;
                if (_baseConfigItem.TryGetInt(out grade,"grade"))
                {
                    string _path = string.Format("UI/Atlas/comment/baglevel_{0}.png", grade);
                    GameCommon.LoadImage(m_ui_biaoqian_Image, _path);
                }
                m_root_GameObject.SetActiveEx(true);
                gameObject.GetComponent<Animator>().Play("eff_mangheall");
 
                GameCommon.SetTextByItemId(m_ui_roleNmaeText_Text, "item", itemId, "noUnitName");
                // The model slot stays hidden until toLoadRole reactivates it after its delay.
                m_role_GameObject.SetActiveEx(false);
                string _path2;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out _path2 , itemId, "prefabPath"))
                {
                    StartCoroutine(toLoadRole(_path2,itemId, isSpecial));
                }
                else
                {
                    m_closeBtn_GameObject.SetActiveEx(true);
                }
            }
            else
            {
                m_closeBtn_GameObject.SetActiveEx(true);
            }
        }

        
        /// <summary>
        /// Coroutine that finishes the reveal: it loads the _UI variant of the prefab, waits a
        /// further 2.5 seconds and only then shows the model slot. The close button and the
        /// new-role effect appear even if loading returned null, so the window can still be closed.
        /// </summary>
        System.Collections.IEnumerator toLoadRole(string path,string itemId,bool isSpecial = false)
        {
            GameObject _gObj = null;
            // Replace rewrites every ".prefab" in the path; "Roles/A.prefab" becomes
            // "Roles/A_UI.prefab".
            path = path.Replace(".prefab", "_UI.prefab");
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path, typeof(GameObject), (obj) =>
            {
                if (obj != null)
                {
                    _gObj = obj as GameObject;
                }
            }, true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2.5f);
            m_role_GameObject.SetActiveEx(true);
            if (_gObj != null)
            {
                string _layer = "UI";
                // All descendants, inactive ones included, are moved to the UI layer, or to OutUI
                // when LobbyMgr sets needChangeLayerOrder.
                if (MonoSingleton<LobbyMgr>.Instance.needChangeLayerOrder == true)
                {
                    _layer = "OutUI";
                }
                var _instance = Instantiate(_gObj, m_ui_role_pos_GameObject.transform);
                // The transform is reset so the model sits exactly on m_ui_role_pos, whatever the
                // prefab root's own offset, rotation or scale.
                _instance.transform.localPosition = Vector3.zero;
                _instance.transform.localScale = Vector3.one;
                _instance.transform.localRotation = Quaternion.identity;
                var _list = _instance.GetComponentsInChildren<Transform>(true);
                for (int i = 0, length = _list.Length; i < length; i++)
                {
                    _list[i].gameObject.layer = LayerMask.NameToLayer(_layer);
                }
                SetAddGameObjectOrderByMax(_instance);
                (m_role_GameObject).AddComponent<ParentEventDispatcher>();
                // RoleController is added at runtime and initialised from the item config before
                // the one-shot show animation starts.
                RoleController _RoleController = _instance.AddComponent<RoleController>();
                _RoleController.InitConfigData(itemId, true);
                _RoleController.PlayShowOnceOnEnable();
                // 按钮动画触发点
            }
            m_closeBtn_GameObject.SetActiveEx(true);
            m_eff_HuoDeXinJueSe_GameObject.SetActiveEx(true);
            if (isSpecial)
            {
                // isSpecial only turns the special mark on; when false the mark is left as it was.
                m_ui_eff_special_mark_GameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Static preview of a role. m_glow, m_hezi, m_glowchong and the button row are hidden, the
        /// root Animator is disabled, and the model is loaded through GameCommon.LoadPrefab without
        /// the 2.5-second wait. The level label stays hidden until its image has loaded. Every
        /// branch ends with the close button shown and m_ContentRoot fully opaque, so the preview
        /// can be dismissed even when the config lookups fail.
        /// </summary>
        public void PreviewRole(string itemId)
        {
            m_ui_biaoqian_Image.gameObject.SetActiveEx(false);
            roleId = itemId;
            BaseConfigItem _baseConfigItem;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("role", out _baseConfigItem, itemId))
            {
                int grade;
                if (_baseConfigItem.TryGetInt(out grade, "grade"))
                {
                    string _path = string.Format("UI/Atlas/comment/baglevel_{0}.png", grade);
                    GameCommon.LoadImage(m_ui_biaoqian_Image, _path ,ImageSizeType.None,()=> {m_ui_biaoqian_Image.gameObject.SetActiveEx(true);});
                }
                m_glow_GameObject.SetActiveEx(false);
                m_hezi_GameObject.SetActiveEx(false);
                m_ui_node_btns_GameObject.SetActiveEx(false);
                gameObject.GetComponent<Animator>().enabled = false;
                gameObject.GetComponent<Animator>().Play("eff_manghe_loop_01");
                m_eff_dengjibiaoqian_GameObject.SetActiveEx(true);
                m_glowchong_GameObject.SetActiveEx(false);
                GameCommon.SetTextByItemId(m_ui_roleNmaeText_Text, "item", itemId, "noUnitName");
                string _path2;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out _path2, itemId, "prefabPath"))
                {
                    m_role_GameObject.SetActiveEx(true);
                    // Uses the same _UI variant naming as toLoadRole.
                    _path2 = _path2.Replace(".prefab", "_UI.prefab");
                    GameCommon.LoadPrefab(m_ui_role_pos_GameObject.transform, _path2 ,(go) =>
                    {
                        string _layer = "UI";
                        if (MonoSingleton<LobbyMgr>.Instance.needChangeLayerOrder == true)
                        {
                            _layer = "OutUI";
                        }

                        var _list = go.GetComponentsInChildren<Transform>(true);
                        for (int i = 0, length = _list.Length; i < length; i++)
                        {
                            _list[i].gameObject.layer = LayerMask.NameToLayer(_layer);
                        }

                        (gameObject.GetComponent<UICanvas>())?.ResetOrderArrayAfterInitView();
                        (m_role_GameObject).AddComponent<ParentEventDispatcher>();
                        RoleController _RoleController = go.AddComponent<RoleController>();
                        _RoleController.InitConfigData(itemId, true);
                        _RoleController.PlayShow(-1, true); // 按钮动画触发点
                        m_closeBtn_GameObject.SetActiveEx(true);
                        m_ContentRoot_GameObject.SetActiveEx(true);
                        m_ContentRoot_CanvasGroup.alpha = 1;
                    });
                }
                else
                {
                    m_closeBtn_GameObject.SetActiveEx(true);
                    m_ContentRoot_GameObject.SetActiveEx(true);
                    m_ContentRoot_CanvasGroup.alpha = 1;
                }
            }
            else
            {
                m_closeBtn_GameObject.SetActiveEx(true);
                m_ContentRoot_GameObject.SetActiveEx(true);
                m_ContentRoot_CanvasGroup.alpha = 1;
            }
        }
        
        /// <summary>
        /// Empty in the base; each subclass overrides it to close its own window type through
        /// DDZUIMgr.
        /// </summary>
        public virtual void CloseView()
        {
        }
    }
}
