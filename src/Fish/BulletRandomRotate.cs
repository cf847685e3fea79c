/*
 * Once, at Start, turns the object to a random whole-degree Z angle from 0 to 359.
 */
using UnityEngine;

namespace Fish
{
    public class BulletRandomRotate : MonoBehaviour
    {
        private void Start()
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)));
        }
    }
}
