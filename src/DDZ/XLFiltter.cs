/*
 * Moves this object by a given offset on the x or y axis, but only when GameCommon.IsWideScreen is
 * true. Each call adds to the current local position.
 */
using UnityEngine;

namespace DDZ
{
    public class XLFiltter : MonoBehaviour
    {
        public void ChangePosition(float deltaX)
        {
            if (GameCommon.IsWideScreen())
            {
                transform.localPosition += new Vector3(deltaX, 0, 0);
            }
        }
        public void ChangeYPosition(float deltaX)
        {
            if (GameCommon.IsWideScreen())
            {
                transform.localPosition += new Vector3(0, deltaX, 0);
            }
        }
    }
}
