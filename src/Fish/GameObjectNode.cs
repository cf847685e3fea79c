/*
 * Tags a GameObject with a lookup string so that a child transform can be found by that string
 * rather than by its name or hierarchy path.
 */
using UnityEngine;

namespace Fish
{
    public class GameObjectNode : MonoBehaviour
    {

        //UI当前节点
        public string String;
        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// Searches root and every descendant, inactive ones included, and returns the transform of
        /// the first component whose String equals targetStr; returns null when none matches.
        /// </summary>
        public static Transform GetNode(Transform root, string targetStr)
        {
            GameObjectNode[] goArray = root.GetComponentsInChildren<GameObjectNode>(true);
            for (int index = 0; index < goArray.Length; index++)
            {
                string temp = goArray[index].String;
                if (targetStr == temp)
                {
                    return goArray[index].transform;
                }
            }

            return null;
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
