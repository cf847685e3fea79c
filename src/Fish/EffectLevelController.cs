/*
 * Switches optional effect groups on or off to match the saved graphics quality. This happens once
 * at Start and again on each SET_GRAPHIC_QUALITY event, which the component listens for from Awake
 * until OnDestroy.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 特效等级控制器
    /// 1：最低特效等级 低配/中配/高配都显示的特效
    /// 2：中等特效等级 仅中配/高配显示的特效
    /// 3：最高等级特效 仅高配显示的特效
    ///案例：挂到effectLevel_1上 低配/中配/高配都显示的特效做effectLevel_1的子集 中配/高配才显示的特效做effectLevel_2的子集 高配才显示的特效做effectLevel_3的子集
    /// </summary>
    public class EffectLevelController : MonoBehaviour
    {
        [Tooltip("都显示")]
        public GameObject effectLevel_1;
        [Tooltip("仅中高配显示（低配不显示）")]
        public GameObject effectLevel_2;
        [Tooltip("仅高配显示（中低配不显示）")]
        public GameObject effectLevel_3;

        private void Awake()
        {
            EventCenter.Listen("SET_GRAPHIC_QUALITY", SetEffectLevel);
        }

        private void OnDestroy()
        {
            EventCenter.Ignore("SET_GRAPHIC_QUALITY", SetEffectLevel);
        }

        private void Start()
        {
            SetEffectLevel(null);
        }

        void SetEffectLevel(object[] arr)
        {
            // The event's arguments are ignored and the level is reread from PlayerPrefs, so the
            // new quality must be saved before the event fires. With nothing saved, the level
            // counts as medium (1).
            int level = PlayerPrefs.GetInt("quality_level", 1);

            // effectLevel_1 is never touched, and a level other than 0, 1 or 2 leaves every group
            // as it is.
            switch (level)
            {
                case 0: // 低配
                    if (effectLevel_2 != null)
                        effectLevel_2.SetActive(false);
                    if (effectLevel_3 != null)
                        effectLevel_3.SetActive(false);
                    break;
                case 1: // 中配
                    if (effectLevel_2 != null)
                        effectLevel_2.SetActive(true);
                    if (effectLevel_3 != null)
                        effectLevel_3.SetActive(false);
                    break;
                case 2: // 高配
                    if (effectLevel_2 != null)
                        effectLevel_2.SetActive(true);
                    if (effectLevel_3 != null)
                        effectLevel_3.SetActive(true);
                    break;
            }
        }
    }
}
