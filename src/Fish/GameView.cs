/*
 * Keeps the last awakened instance in a static field and holds the scene roots for fish, bullets
 * and lock marks.
 */
using UnityEngine;

namespace Fish
{
    public class GameView : MonoBehaviour
    {
        public static GameView inst;

        public Transform fishRoot;
        public Transform bulletRoot;
        public Transform lockRoot;

        void Awake()
        {
            inst = this;
        }

        void OnDestroy()
        {
        }
    }
}
