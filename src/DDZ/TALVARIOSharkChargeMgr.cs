using System;
using EvmeTia;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Loads the shark charge button of the TALVARIO table, the same prefab the other modes' bars
    /// load, and hands it to whoever listens on OnGetAnchorBtn (null when the load fails).
    /// </summary>
    public class TALVARIOSharkChargeMgr : Singleton<TALVARIOSharkChargeMgr>
    {
        public static event Action<UnityEngine.Object> OnGetAnchorBtn;

        public void GetPrefab()
        {
            string path = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
            if (Singleton<AppInfoManager>.Instance.isNeededChannel("DOUYINZB"))
            {
                path = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
            }
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(GameObject), (obj) => OnGetAnchorBtn?.Invoke(obj));
        }
    }
}
