/*
 * Per-bullet component holding the firing seat, bullet and weapon ids, fury flag, fire interval, a
 * FishNode reference and a collision switch. It also keeps source and destination points with
 * their ticks, a bullet speed, a move direction and asset name fields, plus a pool spawn handle.
 * Two properties expose derived values, direction in design space and Z rotation, both working on
 * cached state.
 */
using UnityEngine;
using UniFramework.Pooling;

namespace Fish
{
    public class BulletNode : MonoBehaviour
    {
        [HideInInspector]
        public Transform cachedTrans;
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public int bulletId;
        [HideInInspector]
        public int weaponId;
        [HideInInspector]
        public bool isFury;
        [HideInInspector]
        public float interval;
        [HideInInspector]
        public FishNode fishNode;
        [HideInInspector]
        public bool enableCollide;

        private Transform _marsFirePoint;
        private Transform _turretFirePoint;

        protected Vector2 srcPoint;
        protected Vector2 dstPoint;
        protected long srcTick;
        protected long dstTick;
        private int bulletSpeed;
        private Vector2 moveDir;
        /// <summary>
        /// Converts the stored moveDir through Position.View2Design on every read, so callers get
        /// design-space values and not the raw vector.
        /// </summary>
        public Vector2 dir
        {
            get { return Position.View2Design(moveDir); }
        }

        /// <summary>
        /// Reads and writes cachedTrans, so cachedTrans must be assigned before use; setting it
        /// forces the local X and Y angles to zero.
        /// </summary>
        public float rotation
        {
            get
            {
                return cachedTrans.localEulerAngles.z;
            }
            set
            {
                cachedTrans.localEulerAngles = new Vector3(0, 0, value);
            }
        }

        private const int BATTERY_RADIUS = 1;

        private string _cannonFolder;

        private string _netAssetName;
        private SpawnHandle _spawnHandle;
        public bool DiscardSpawnHandle = false;

        private Vector2 dirDefault;
    }
}
