/*
 * Role reveal variant that picks its box prefab from the role's roleTag config value when one
 * exists and raises the box's sorting order after instantiation; closing sends
 * EE_PlayRoleChangeEffect like the other variants.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class UIRoleShowMecha : UIRoleShow
    {
        string roleId = "";
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        protected override void Awake()
        {
            base.Awake();
            InitView();
        }
        
        public override void ShowRole(string itemId ,string mangheType = "", bool isSpecial = false)
        {
            if (string.IsNullOrEmpty(mangheType))
            {
                mangheType = "normal";
            }
            string _path = string.Format("UI/Prefabs/View/UIRoleShow/mangheObtain_{0}.prefab", mangheType);
            string roleTag;
            // A roleTag found in the role config replaces mangheType in the box file name; without
            // one, the mangheType path, defaulting to normal, is kept.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("role", out roleTag , itemId, "roleTag"))
            {
                _path = string.Format("UI/Prefabs/View/UIRoleShow/mangheObtain_{0}.prefab", roleTag);
            }
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(_path, typeof(GameObject), (gObj) =>
            {
                if (gObj == null)
                {
                    return;
                }
                var _gObj = Instantiate(gObj as GameObject, m_hezi_GameObject.transform);
                // Unlike the base ShowRole, this raises the box's sorting order after it is
                // instantiated.
                SetAddGameObjectOrderByMax(_gObj);
            }, true);

            toShowRole(itemId, isSpecial);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            SoundMgr.Instance.StopRoleVoice();
        }

        public override void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRoleShowMecha>(true, () =>{EventCenter.Instance.SendEvent(EventEnum.EE_PlayRoleChangeEffect);});
        }
    }
}
