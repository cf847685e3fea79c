/*
 * Data-only MonoBehaviours that hold values and references assigned in the Inspector. None of
 * these classes has methods, so all behavior that uses them lives elsewhere. Several are plain
 * array holders (GameObjects, Bools, Floats, Ints, Strings, Fonts, Materials, Sprites) that let a
 * scene object or prefab carry a typed list.
 */
namespace Serialize
{
    using UnityEngine;
    using UnityEngine.Events;
    using Fish;
    using UnityEngine.UI;
    /// <summary>
    /// Stores docked UI elements for each screen region, plus the snap scroll and grid of the four
    /// side docks. The left, leftNext, right and rightNext arrays are separate lists with their own
    /// scroll and grid.
    /// </summary>
    public class DockManager : MonoBehaviour
    {
        public RectTransform[] leftEdge;
        public RectTransform[] left;
        public RectTransform[] leftNext;

        public RectTransform[] rightEdge;
        public RectTransform[] right;
        public RectTransform[] rightNext;

        public RectTransform[] top;
        public RectTransform[] bottom;

        public RectTransform[] bottomBig;

        public UIScrollRectSnap leftScroll;
        public UIScrollRectSnap leftNextScroll;
        public UIScrollRectSnap rightScroll;
        public UIScrollRectSnap rightNextScroll;

        public UIGrid leftDockGrid;
        public UIGrid leftNextDockGrid;
        public UIGrid rightDockGrid;
        public UIGrid rightNextDockGrid;

    }

    /// <summary>
    /// Portrait counterpart that uses corner arrays instead of left and right columns.
    /// </summary>
    public class DockManagerPortrait : MonoBehaviour
    {
        public RectTransform[] leftTop;
        public RectTransform[] leftBottom;
        public RectTransform[] rightBottom;
        public RectTransform[] top;
        public RectTransform[] bottom;

    }

    public class GameEffectBossPanelRoundGain : MonoBehaviour
    {
        public int bossId;
        public int MaxTailLenth = 6;
        public bool isAscend = true;
        public bool isRollingEndScale = true; // 是否缩放
        public TextMesh text;
        public GameObject textRoot;
        public GameObject backgroundPanel;
        public bool isSetTailZero;
        public GameObject flashTextGo;
        public Transform root;
        public GameObject goShowEffectNumber;
    }

    public class GameObjects : MonoBehaviour
    {
        public GameObject[] value;
    }

    public class GameRewardItem : MonoBehaviour
    {
        /// <summary>
        /// Unity serializes enum fields by integer value, so gold is 0 and item is 4. Inserting or
        /// reordering members changes what existing assets load.
        /// </summary>
        public enum ItemType
        {
            gold,
            diamond,
            medal,
            coupon,
            item
        }
        public Image icon;
        public Text num;
        public Text centerNum; // 在center位置显示的资源数量
        public ItemType itemType;
        public GameObject lightCheng;
        public GameObject lightZi;
        public GameObject doubleImg;
    }

    public class LoginIcon : MonoBehaviour
    {
        public string loginType;
        public int iconWidth;
        public bool visible;
    }

    public class LoopFlash : MonoBehaviour
    {
        public Image[] imgs;
        public AnimationCurve curve1;
        public AnimationCurve curve2;
        public int loop;
        public float seconds;
        public int length;
    }

    public class OutlineBreath : MonoBehaviour
    {
        /// <summary>
        /// Range only limits the Inspector slider, and values set from code are not clamped.
        /// </summary>
        [Range(0, 1)]
        public float breathMinLight;
        [Range(0, 1)]
        public float outLightStrengh;
        [Range(0, 50)]
        public float outlightBreathSpeed = 20;
        [Range(0, 1)]
        public float breathMaxLight = 1f;
    }

    public class Bools : MonoBehaviour
    {
        public bool[] value;
    }

    public class Curve : MonoBehaviour
    {
        public AnimationCurve curve;
    }

    public class Floats : MonoBehaviour
    {
        public float[] value;
    }

    public class Fonts : MonoBehaviour
    {
        public Font[] value;
    }

    public class Ints : MonoBehaviour
    {
        public int[] value;
    }

    public class Materials : MonoBehaviour
    {
        public Material[] value;
    }

    public class Sprites : MonoBehaviour
    {
        /// <summary>
        /// Named sprites rather than value, unlike the other array holders.
        /// </summary>
        public Sprite[] sprites;
    }

    public class Strings : MonoBehaviour
    {
        public string[] value;
    }
}
