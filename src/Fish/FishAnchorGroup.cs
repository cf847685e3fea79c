/*
 * Each frame, walks the anchors in order and shows marks only on the first one found on screen,
 * using the perspective or standard visibility check as each anchor requires. Anchors after it,
 * and any anchor off screen, hide their marks; null anchors are skipped.
 */
using UnityEngine;

namespace Fish
{
    public class FishAnchorGroup : MonoBehaviour
    {
        //锚点数组
        public FishAnchor[] anchors;

        void Update()
        {
            if (anchors == null || anchors.Length == 0)
            {
                return;
            }

            bool hasInView = false;
            for (int i = 0, imax = anchors.Length; i < imax; i++ )
            {
                FishAnchor anchor = anchors[i];
                if (anchor == null || anchor.cachedTrans == null || anchor.cachedTrans.gameObject == null)
                {
                    continue;
                }

                Vector3 worldPos = anchor.cachedTrans.position;
                // Once one anchor is visible, later ones are hidden without being checked; e.g. A
                // off, B on, C on shows only B.
                if (hasInView)
                {
                    anchor.HideMark();
                    continue;
                }

                if (anchor.isPerspective ? Position.CheckInScreenViewPerspective(worldPos) :Position.CheckInScreenView(worldPos))
                {
                    hasInView = true;
                    anchor.ShowMark();
                }
                else
                {
                    anchor.HideMark();
                }
            }
        }
    }
}
