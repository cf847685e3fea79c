// Stand-in for UniFramework.Pooling.SpawnHandle: an object taken from a pool; Restore puts it back (inactive),
// Discard destroys it.
using UnityEngine;

namespace UniFramework.Pooling
{
    public class SpawnHandle
    {
        public GameObject GameObj { get; }

        public SpawnHandle(GameObject gameObj) { GameObj = gameObj; }

        public void Restore()
        {
            if (GameObj != null) GameObj.SetActive(false);
        }

        public void Discard()
        {
            if (GameObj != null) Object.Destroy(GameObj);
        }
    }
}
