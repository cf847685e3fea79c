/*
 * Component for a bullet net that holds a pool spawn handle and a discard flag.
 */
using UnityEngine;
using UniFramework.Pooling;

namespace Fish
{
    public class BulletNet : MonoBehaviour
    {
        private SpawnHandle _spawnHandle;
        public bool DiscardSpawnHandle = false;
    }
}
