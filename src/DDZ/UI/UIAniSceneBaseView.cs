/*
 * Animates a scene view's panels in on enable. "Top" under "BgRoot" falls from 75 units above,
 * "Left" under "ContentRoot" comes from leftDifference to the left, and "Right" comes from 700 to
 * the right. Each panel overshoots its rest, bounces back a little and settles. The rest positions
 * come from the children's layout on the first enable and are reused afterwards. Subclasses steer
 * this through isRightMove (whether Right moves at all) and isWaiting (defer the animation to a
 * later ViewAni call).
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIAniSceneBaseView : UIBaseView
    {
        protected Transform contextroot;

        protected Transform bgroot;

        protected Transform Top;

        protected Transform Left;

        protected Transform Right;

        protected Vector3 topPosition;

        protected Vector3 leftPosition;

        protected Vector3 rightPosition;

        protected bool isRightMove = true;
        protected bool isWaiting = false;

        /// <summary>
        /// Starting distance of Left from its rest x: 210 by default, or 300 once OnEnable detects
        /// a wide screen.
        /// </summary>
        protected int leftDifference=210;

        /// <summary>
        /// Each panel moves in three stages lasting 0.18s, 0.12s and 0.12s. Only Top's last stage
        /// calls AniFinsh, so subclasses hear about completion from Top alone. Right, for example,
        /// goes x+700, x-8, x+3, x.
        /// </summary>
        protected virtual void ViewAni()
        {
            Top.gameObject.SetActive(true);
            Top.transform.DOKill();
            Top.transform.localPosition = new Vector3(Top.transform.localPosition.x, topPosition.y + 75, Top.transform.localPosition.z);
            Top.transform.DOLocalMoveY(topPosition.y - 4, 0.18f).onComplete += () =>
            {
                Top.transform.localPosition = new Vector3(Top.transform.localPosition.x, topPosition.y - 4, Top.transform.localPosition.z);
                Top.transform.DOLocalMoveY(topPosition.y + 1.5f, 0.12f).onComplete += () =>
                {
                    Top.transform.localPosition = new Vector3(Top.transform.localPosition.x, topPosition.y + 1.5f, Top.transform.localPosition.z);
                    Top.transform.DOLocalMoveY(topPosition.y, 0.12f).OnComplete(AniFinsh);
                };
            };

            Left.gameObject.SetActive(true);
            // DOKill drops any slide still running from a previous enable before the position is
            // reset.
            Left.transform.DOKill();
            Left.transform.localPosition = new Vector3(leftPosition.x - leftDifference, Left.transform.localPosition.y, Left.transform.localPosition.z);
            Left.transform.DOLocalMoveX(leftPosition.x + 8, 0.18f).onComplete += () =>
            {
                // Setting the exact stage target before chaining makes every bounce start from a
                // fixed point.
                Left.transform.localPosition = new Vector3(leftPosition.x + 8, Left.transform.localPosition.y, Left.transform.localPosition.z);
                Left.transform.DOLocalMoveX(leftPosition.x - 3, 0.12f).onComplete += () =>
                {
                    Left.transform.localPosition = new Vector3(leftPosition.x - 3, Left.transform.localPosition.y, Left.transform.localPosition.z);
                    Left.transform.DOLocalMoveX(leftPosition.x, 0.12f);
                };
            };

            if (isRightMove)
            {
                Right.gameObject.SetActive(true);
                Right.transform.DOKill();
                Right.transform.localPosition = new Vector3(rightPosition.x + 700, Right.transform.localPosition.y, Right.transform.localPosition.z);
                Right.transform.DOLocalMoveX(rightPosition.x - 8, 0.18f).onComplete += () =>
                {
                    Right.transform.localPosition = new Vector3(rightPosition.x - 8, Right.transform.localPosition.y, Right.transform.localPosition.z);
                    Right.transform.DOLocalMoveX(rightPosition.x + 3, 0.12f).onComplete += () =>
                    {
                        Right.transform.localPosition = new Vector3(rightPosition.x + 3, Right.transform.localPosition.y, Right.transform.localPosition.z);
                        Right.transform.DOLocalMoveX(rightPosition.x, 0.12f);
                    };
                };
            }
        }
        protected virtual void AniFinsh()
        {
        }

        protected override void OnEnable()
        {
            // The lookup block runs once; the saved rest positions are taken before anything has
            // been animated.
            if (contextroot == null)
            {
                contextroot = transform.Find("ContentRoot");

                Right = contextroot.Find("Right");
                // Right is hidden only when it will be animated in; otherwise it stays as laid
                // out.
                if (isRightMove) 
                {
                    Right.gameObject.SetActive(false);
                }

                Left = contextroot.Find("Left");
                if (!isWaiting)
                {
                    Left.gameObject.SetActive(false);
                }

                leftPosition = Left.localPosition;
                rightPosition = Right.localPosition;
            }

            if (bgroot == null)
            {
                bgroot = this.transform.Find("BgRoot");

                Top = bgroot.Find("Top");
                Top.gameObject.SetActive(false);
                topPosition = Top.localPosition;
            }

            if (GameCommon.IsWideScreen())
            {
                leftDifference = 300;
            }

            // With isWaiting set, a subclass must call ViewAni itself to play the entrance.
            if (!isWaiting)
            {
                ViewAni();
            }

            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

    }
}
