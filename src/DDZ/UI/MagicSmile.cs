/*
 * Moves a magic-expression effect between table seats along curve-driven paths. Awake finds the
 * table window's MagicExpression through paths it stores on the shared MagicSmilesMgr. It then
 * caches each seat's start and landing transforms plus an optional left midpoint. Start attaches a
 * DestroyByTime component. FixedUpdate advances a scaled timer, picks the route from substrings of
 * the object's name, and on each axis places the object at start plus curve(timer) times an
 * offset; some routes are split into timed phases through a midpoint or an arc peak. Leaving the
 * table game destroys the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DDZ.UI
{
    public class MagicSmile : MonoBehaviour
    {
        /// <summary>
        /// The me-to-left route splits X into two curves, X1 up to meToLeftMark and X2 from it to
        /// the left seat, while the single Y curve is evaluated over the whole flight.
        /// </summary>
        public AnimationCurve magicMToLX1;
        public AnimationCurve magicMToLX2;
        public AnimationCurve magicMToLY;
        /// <summary>
        /// The Back curves drive the reverse left-to-me route, with the same split at meToLeftMark.
        /// </summary>
        public AnimationCurve magicMToLX1Back;  //左魔法表情返回我
        public AnimationCurve magicMToLX2Back;  //左魔法表情返回我
        public AnimationCurve magicMToLYBack;   //左魔法表情返回我


        /// <summary>
        /// These two curves are also reused by the me-to-opposite route and by the ObToLeft,
        /// ObToOpposite and ObToRight routes.
        /// </summary>
        public AnimationCurve magicMToRX;
        public AnimationCurve magicMToRY;
        /// <summary>
        /// Used by both the right-to-me and opposite-to-me routes, which subtract the curve value
        /// from the sender's position.
        /// </summary>
        public AnimationCurve magicMToRXBack;  //右魔法表情返回我
        public AnimationCurve magicMToRYBack;  //右魔法表情返回我

        /// <summary>
        /// Also used for left-to-opposite and right-to-opposite; the Back pair drives
        /// right-to-left, opposite-to-left, opposite-to-right and ObToMe.
        /// </summary>
        public AnimationCurve magicLToRX;
        public AnimationCurve magicLToRY;
        public AnimationCurve magicLToRXBack;   //右魔法表情返回我
        public AnimationCurve magicLToRYBack;   //右魔法表情返回我

        /// <summary>
        /// timer is scaled elapsed time; every route stops moving once it reaches 0.5, and the
        /// split routes change phase at 0.25 or 0.3.
        /// </summary>
        private float timer, delayTime;
        /// <summary>
        /// Only the z of this cached spawn position is used, so every computed position keeps the
        /// object's original depth.
        /// </summary>
        private Vector3 nowPos;
        //对象的出生地方
        private Transform myBornTrans;  //自己的
        private Transform leftBornTrans;    //左玩家的
        private Transform rightBornTrans;   //右玩家的
        private Transform oppositeBornTrans; //对家的
        //对象的接收地方
        private Transform myAcceptTrans;   //自己的
        private Transform leftAcceptTrans;  //左玩家的
        private Transform rightAcceptTrans; //右玩家的
        private Transform oppositeAcceptTrans;  //对家的
        private MagicExpression magicExp;

        private Vector3 meToLeftMark;   //我到左边的动画中分界点middle,自己到左玩家分界点为两个玩家中点

        private void Awake()
        {
            // Cached before anything else because FixedUpdate reuses this z for every position it
            // writes.
            nowPos = this.transform.position;
            if (this.name.Contains("ZhaDan"))
            {
                // _sortingOrder is declared further down but, as a field initializer, already
                // holds 5 when Awake runs.
                this.transform.Find("root/zhadan").GetComponent<MeshRenderer>().sortingOrder = _sortingOrder;
            }

            //测试专用
            if (SceneManager.GetActiveScene().name == ("PZ_3D"))
            {
                // In this scene only the born transforms and the mark come from the scene
                // hierarchy; the accept transforms and oppositeBornTrans stay null, and each route
                // below checks its transforms for null before moving.
                meToLeftMark = this.transform.parent.transform.Find("table/meToLeftMark").transform.position;
                myBornTrans = this.transform.parent.Find("player01/player001/10001 (1)/Root/Spine1_M").transform;
                leftBornTrans = this.transform.parent.Find("player_L/player/10001/Root/Spine1_M").transform;
                rightBornTrans = this.transform.parent.Find("player_R/player/10001/Root/Spine1_M").transform;
                // Returning here skips the window lookup and the MagicExpression check entirely.
                return;
            }

            // The first active table window in this chain wins and writes both paths onto the
            // shared MagicSmilesMgr singleton. If none is active, the manager keeps whatever paths
            // an earlier instance left there.
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableJD/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableJD/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableWuWangZha/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableWuWangZha/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableJD_DoubleLandlord/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableJD_DoubleLandlord/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UIFriendTableJD/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UIFriendTableJD/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableRun/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableRun/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableTDLZ/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableTDLZ/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableErdou/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableErdou/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableNormal4/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableNormal4/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableMatchJD/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableMatchJD/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
            {
                // For this window type the stored path prefix is UITableXueLiu, not the class
                // name.
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableXueLiu/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableXueLiu/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableBigBang/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableBigBang/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableGuanEgg/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableGuanEgg/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableSuperGuanEgg/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableSuperGuanEgg/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableGDY/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableGDY/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableTALVARIO/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableTALVARIO/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableGDY_XL/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableGDY_XL/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableJD_FansMatch/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableJD_FansMatch/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableGoFast/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableGoFast/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableGoFastChip/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableGoFastChip/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableJD_FansMatch310/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableJD_FansMatch310/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableDarkCard/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableDarkCard/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                MagicSmilesMgr.Instance.magicExpressionPath = "UITableLongWangDou/MagicExpressionCom/magicExpression";
                MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath = "UITableLongWangDou/MagicExpressionCom/magicExpressionPoint/meToLeftMidPoint";
            }

            // The stored path is resolved relative to this object's parent, so the effect must be
            // spawned as a sibling of the table window root.
            if (MagicSmilesMgr.Instance.magicExpressionPath != null && transform.parent.Find(MagicSmilesMgr.Instance.magicExpressionPath) != null)
            {
                magicExp = transform.parent.Find(MagicSmilesMgr.Instance.magicExpressionPath).GetComponent<MagicExpression>();
            }
            // Without a MagicExpression there are no seat transforms. Returning right after
            // Destroy keeps the lines below from calling GetSrcPosition on null.
            if (magicExp == null)
            {
                Destroy(gameObject);
                QDebug.Log(CATEGORY.ERROR, "can't find Script 'MagicExpression', confirm prefab's name");
                return;
            }
            // Start transforms for the four seats are fetched with codes 1001 to 1004, in the
            // order mine, left, right, opposite; the same codes are used for the landing
            // transforms below.
            myBornTrans = magicExp.GetSrcPosition(1001);
            leftBornTrans = magicExp.GetSrcPosition(1002);
            rightBornTrans = magicExp.GetSrcPosition(1003);
            oppositeBornTrans = magicExp.GetSrcPosition(1004);

            myAcceptTrans = magicExp.GetDestPosition(1001);
            leftAcceptTrans = magicExp.GetDestPosition(1002);
            rightAcceptTrans = magicExp.GetDestPosition(1003);
            oppositeAcceptTrans = magicExp.GetDestPosition(1004);


            // This midpoint is optional; if the path does not resolve, meToLeftMark stays at its
            // default zero vector and the two-phase left routes split there instead.
            if (MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath != null && transform.parent.Find(MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath) != null)
            {
                meToLeftMark = transform.parent.Find(MagicSmilesMgr.Instance.magicExpressionMeToLeftPointPath).transform.position;
            }

        }
        private int _sortingOrder = 5;

        private void Start()
        {
            if (name.Contains("MeiGui"))
            {
                // Roses get 1 second here and everything else 0.6; the timer scale in FixedUpdate
                // differs by the same name test.
                this.gameObject.AddComponent<DestroyByTime>().destroyTime = 1f;
            }
            else
            {
                this.gameObject.AddComponent<DestroyByTime>().destroyTime = 0.6f;
            }
        }
        private Vector3 pos;
        /// <summary>
        /// Runs every physics step. It destroys the effect once play leaves the table, advances the
        /// timer, and picks exactly one route from the name. It computes pos for that route and
        /// writes it to the transform.
        /// </summary>
        private void FixedUpdate()
        {
            // The early return stops the position update for a step in which the object has just
            // been scheduled for destruction.
            if (!MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Destroy(this.gameObject);
                return;
            }
            //时间计数
            if (name.Contains("MeiGui"))
            {
                timer += Time.deltaTime * 0.625f;
            }
            else
            {
                timer += Time.deltaTime * 0.8f;
            }


            // Routes are tested as name substrings in this order and the first match wins. A name
            // that matches none, or a route whose transforms are null, leaves pos at its last
            // value.
            if (name.Contains("MeToLeft"))  //我砸到左边玩家
            {
                if (myBornTrans != null && leftAcceptTrans != null)
                {
                    // Both X distances are measured from the midpoint, so phase one starts at the
                    // sender and phase two ends at the receiver.
                    float disMiddleMeX = meToLeftMark.x - myBornTrans.position.x;
                    float disMiddleLeftX = meToLeftMark.x - leftAcceptTrans.position.x;
                    float disTwoY = leftAcceptTrans.position.y - myBornTrans.position.y;

                    // Example: myBorn.x=0, mark.x=-3, leftAccept.x=-6 gives disMiddleMeX=-3 and
                    // disMiddleLeftX=3. With X1 at 1, x = 0 + 1·(-3) = -3 (the mark); in phase
                    // two, with X2 at 1, x = -3 - 1·3 = -6 (the left seat).
                    if (timer < (0.3f))
                    {
                        pos = new Vector3(myBornTrans.position.x + magicMToLX1.Evaluate(timer) * (disMiddleMeX), myBornTrans.position.y + magicMToLY.Evaluate(timer) * (disTwoY), nowPos.z);
                    }
                    else if (timer >= (0.3f) && timer < 0.5f)
                    {
                        // X2 is evaluated at timer-0.3 so its curve starts from its own origin,
                        // while the Y curve keeps the full timer, so vertical motion carries on
                        // across the phase change.
                        pos = new Vector3(meToLeftMark.x - magicMToLX2.Evaluate(timer - 0.3f) * (disMiddleLeftX), myBornTrans.position.y + magicMToLY.Evaluate(timer) * (disTwoY), nowPos.z);
                    }

                }
            }
            else if (name.Contains("LeftToMe"))  //左玩家砸到我
            {
                if (leftBornTrans != null && myAcceptTrans != null)
                {
                    float disMiddleLeftX = meToLeftMark.x - leftBornTrans.position.x;
                    float disMiddleMeX = meToLeftMark.x - myAcceptTrans.position.x;
                    // disTwoY is sender minus receiver, so subtracting curve·disTwoY from
                    // leftBorn.y lands on myAccept.y when the curve reaches 1.
                    float disTwoY = leftBornTrans.position.y - myAcceptTrans.position.y;

                    if (timer < (0.3f))
                    {
                        pos = new Vector3(leftBornTrans.position.x + magicMToLX1Back.Evaluate(timer) * (disMiddleLeftX), leftBornTrans.position.y - magicMToLYBack.Evaluate(timer) * (disTwoY), nowPos.z);
                    }
                    else if (timer >= (0.3f) && timer < 0.5f)
                    {
                        // Phase two starts at the mark and subtracts toward myAcceptTrans,
                        // mirroring the me-to-left route.
                        pos = new Vector3(meToLeftMark.x - magicMToLX2Back.Evaluate(timer - 0.3f) * (disMiddleMeX), leftBornTrans.position.y - magicMToLYBack.Evaluate(timer) * (disTwoY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("MeToRight"))     //我砸到右玩家
            {
                if (rightAcceptTrans != null && myBornTrans != null)
                {
                    //X和Y的动画差距结果
                    float disRightX = rightAcceptTrans.position.x - myBornTrans.position.x;
                    float disRightY = rightAcceptTrans.position.y - myBornTrans.position.y;
                    // Single phase: with curve values 0 to 1, the position runs from myBorn
                    // straight to rightAccept; e.g. disRightX=4 and a curve value of 0.5 put x two
                    // units right of myBorn.
                    if (timer < 0.5f)
                    {
                        pos = new Vector3(myBornTrans.position.x + magicMToRX.Evaluate(timer) * (disRightX), myBornTrans.position.y + magicMToRY.Evaluate(timer) * (disRightY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("RightToMe"))     //右玩家砸到我
            {
                if (rightBornTrans != null && myAcceptTrans != null)
                {
                    // The distances are sender minus receiver; subtracting curve·distance from the
                    // sender's position reaches myAccept at curve value 1.
                    float disRightX = rightBornTrans.position.x - myAcceptTrans.position.x;
                    float disRightY = rightBornTrans.position.y - myAcceptTrans.position.y;
                    if (timer < 0.5f)
                    {
                        pos = new Vector3(rightBornTrans.position.x - magicMToRXBack.Evaluate(timer) * (disRightX), rightBornTrans.position.y - magicMToRYBack.Evaluate(timer) * (disRightY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("MeToOpposite"))     //我砸到对家
            {
                if (oppositeAcceptTrans != null && myBornTrans != null)
                {
                    //X和Y的动画差距结果
                    float disOppositeX = oppositeAcceptTrans.position.x - myBornTrans.position.x;
                    float disOppositeY = oppositeAcceptTrans.position.y - myBornTrans.position.y;
                    if (timer < 0.5f)
                    {
                        // Reuses the me-to-right curves, with the offsets taken toward the
                        // opposite seat.
                        pos = new Vector3(myBornTrans.position.x + magicMToRX.Evaluate(timer) * (disOppositeX), myBornTrans.position.y + magicMToRY.Evaluate(timer) * (disOppositeY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("OppositeToMe"))     //对家砸到我
            {
                if (oppositeBornTrans != null && myAcceptTrans != null)
                {
                    float disOppositeX = oppositeBornTrans.position.x - myAcceptTrans.position.x;
                    float disOppositeY = oppositeBornTrans.position.y - myAcceptTrans.position.y;
                    if (timer < 0.5f)
                    {
                        // Reuses the right-to-me Back curves, with the offsets taken toward
                        // myAcceptTrans.
                        pos = new Vector3(oppositeBornTrans.position.x - magicMToRXBack.Evaluate(timer) * (disOppositeX), oppositeBornTrans.position.y - magicMToRYBack.Evaluate(timer) * (disOppositeY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("LeftToRight"))      //左玩家到右玩家
            {
                if (rightAcceptTrans != null && leftBornTrans != null)
                {
                    // halfSum is the arc height in world units: for the first 0.25 of timer the
                    // effect rises up to two units above leftBorn.y, then it falls toward the
                    // receiver.
                    float halfSum = 2f;
                    float disRightX = rightAcceptTrans.position.x - leftBornTrans.position.x;
                    // Measured from the arc peak down to the landing point. Example: leftBorn.y=1
                    // and rightAccept.y=0 give a peak at 3 and disRightY=3.
                    float disRightY = (leftBornTrans.position.y + halfSum) - rightAcceptTrans.position.y;
                    if (timer < 0.5f)
                    {
                        float nowX = leftBornTrans.position.x + magicLToRX.Evaluate(timer) * (disRightX);
                        if (timer < 0.25f)
                        {
                            // X keeps one continuous curve across both halves, and only Y switches
                            // from rising to falling at 0.25.
                            pos = new Vector3(nowX, leftBornTrans.position.y + magicLToRY.Evaluate(timer) * halfSum, nowPos.z);
                        }
                        else if (timer >= 0.25f && timer < 0.5f)
                        {
                            // The fall curve is evaluated at timer-0.25; with the example numbers,
                            // a curve value of 1 gives y = 1 + 2 - 1·3 = 0, the landing height.
                            pos = new Vector3(nowX, leftBornTrans.position.y + halfSum - (magicLToRY.Evaluate(timer - 0.25f)) * (disRightY), nowPos.z);
                        }
                    }
                }
            }
            else if (name.Contains("RightToLeft"))      //右玩家到左玩家
            {
                if (rightAcceptTrans != null && leftBornTrans != null && rightBornTrans != null && leftAcceptTrans != null)
                {
                    float halfSum = 2f;
                    // X distance is measured from the left accept point to the right start, so the
                    // landing x is the left seat's accept point.
                    float disRightX = rightBornTrans.position.x - leftAcceptTrans.position.x;
                    // Same peak-to-landing measure as the left-to-right route, using the Back
                    // curves and starting from the right seat.
                    float disRightY = (rightBornTrans.position.y + halfSum) - leftAcceptTrans.position.y;
                    if (timer < 0.5f)
                    {
                        float nowX = rightBornTrans.position.x - magicLToRXBack.Evaluate(timer) * (disRightX);
                        if (timer < 0.25f)
                        {
                            pos = new Vector3(nowX, rightBornTrans.position.y + magicLToRYBack.Evaluate(timer) * halfSum, nowPos.z);
                        }
                        else if (timer >= 0.25f && timer < 0.5f)
                        {
                            pos = new Vector3(nowX, rightBornTrans.position.y + halfSum - (magicLToRYBack.Evaluate(timer - 0.25f)) * (disRightY), nowPos.z);
                        }
                    }
                }
            }
            else if (name.Contains("LeftToOpposite"))       //左玩家到对家
            {
                if (oppositeAcceptTrans != null && leftBornTrans != null)
                {
                    float disOppositeX = oppositeAcceptTrans.position.x - leftBornTrans.position.x;
                    float disOppositeY = oppositeAcceptTrans.position.y - leftBornTrans.position.y;
                    if (timer < 0.5f)
                    {
                        // Straight single-phase flight with no arc, reusing the left-to-right
                        // curves.
                        pos = new Vector3(leftBornTrans.position.x + magicLToRX.Evaluate(timer) * (disOppositeX), leftBornTrans.position.y + magicLToRY.Evaluate(timer) * (disOppositeY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("OppositeToLeft"))       //对家到左玩家
            {
                if (oppositeBornTrans != null && leftAcceptTrans != null)
                {
                    float disOppositeX = oppositeBornTrans.position.x - leftAcceptTrans.position.x;
                    float disOppositeY = oppositeBornTrans.position.y - leftAcceptTrans.position.y;
                    if (timer < 0.5f)
                    {
                        // Sender minus receiver again, so the subtraction lands on leftAcceptTrans
                        // at curve value 1.
                        pos = new Vector3(oppositeBornTrans.position.x - magicLToRXBack.Evaluate(timer) * (disOppositeX), oppositeBornTrans.position.y - magicLToRYBack.Evaluate(timer) * (disOppositeY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("RightToOpposite"))      //右玩家到对家
            {
                if (oppositeAcceptTrans != null && rightBornTrans != null)
                {
                    float disOppositeX = oppositeAcceptTrans.position.x - rightBornTrans.position.x;
                    float disOppositeY = oppositeAcceptTrans.position.y - rightBornTrans.position.y;
                    if (timer < 0.5f)
                    {
                        // Same straight form as left-to-opposite, starting from the right seat.
                        pos = new Vector3(rightBornTrans.position.x + magicLToRX.Evaluate(timer) * (disOppositeX), rightBornTrans.position.y + magicLToRY.Evaluate(timer) * (disOppositeY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("OppositeToRight"))      //对家到右玩家
            {
                if (oppositeBornTrans != null && rightAcceptTrans != null)
                {
                    float disOppositeX = oppositeBornTrans.position.x - rightAcceptTrans.position.x;
                    float disOppositeY = oppositeBornTrans.position.y - rightAcceptTrans.position.y;
                    if (timer < 0.5f)
                    {
                        // Mirrors opposite-to-left, landing on rightAcceptTrans.
                        pos = new Vector3(oppositeBornTrans.position.x - magicLToRXBack.Evaluate(timer) * (disOppositeX), oppositeBornTrans.position.y - magicLToRYBack.Evaluate(timer) * (disOppositeY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("ObToMe"))        //观众到我
            {
                if (myAcceptTrans != null && myBornTrans != null)
                {
                    // Observer routes start at world x = 0, so the X distance is just the
                    // receiver's x; nowX = curve·myAccept.x.
                    float disMeX = myAcceptTrans.position.x - 0f;
                    float halfSum = 2f;
                    // Vertically the observer routes start at myBornTrans.y; this one arcs two
                    // units up before falling to myAcceptTrans.y, as in the left-to-right route.
                    float disMeY = (myBornTrans.position.y + halfSum) - myAcceptTrans.position.y;
                    if (timer < 0.5f)
                    {
                        float nowX = magicLToRXBack.Evaluate(timer) * (disMeX);
                        if (timer < 0.25f)
                        {
                            pos = new Vector3(nowX, myBornTrans.position.y + magicLToRYBack.Evaluate(timer) * halfSum, nowPos.z);
                        }
                        else if (timer >= 0.25f && timer < 0.5f)
                        {
                            pos = new Vector3(nowX, myBornTrans.position.y + halfSum - (magicLToRYBack.Evaluate(timer - 0.25f)) * (disMeY), nowPos.z);
                        }
                    }

                }
            }
            else if (name.Contains("ObToLeft"))     //观众到左玩家
            {
                if (leftAcceptTrans != null && myBornTrans != null)
                {
                    float disMeX = leftAcceptTrans.position.x - 0f;
                    float disMeY = leftAcceptTrans.position.y - myBornTrans.position.y;
                    if (timer < 0.5f)
                    {
                        // Starts at (0, myBorn.y) and flies straight to the left seat with the
                        // me-to-right curves; the other two observer routes below have the same
                        // form.
                        pos = new Vector3(0f + magicMToRX.Evaluate(timer) * (disMeX), myBornTrans.position.y + magicMToRY.Evaluate(timer) * (disMeY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("ObToOpposite"))     //观众到对家
            {
                if (oppositeAcceptTrans != null && myBornTrans != null)
                {
                    float disMeX = oppositeAcceptTrans.position.x - 0f;
                    float disMeY = oppositeAcceptTrans.position.y - myBornTrans.position.y;
                    if (timer < 0.5f)
                    {
                        pos = new Vector3(0f + magicMToRX.Evaluate(timer) * (disMeX), myBornTrans.position.y + magicMToRY.Evaluate(timer) * (disMeY), nowPos.z);
                    }
                }
            }
            else if (name.Contains("ObToRight"))    //观众到右玩家
            {
                if (rightAcceptTrans != null && myBornTrans != null)
                {
                    float disMeX = rightAcceptTrans.position.x - 0f;
                    float disMeY = rightAcceptTrans.position.y - myBornTrans.position.y;
                    if (timer < 0.5f)
                    {
                        pos = new Vector3(0f + magicMToRX.Evaluate(timer) * (disMeX), myBornTrans.position.y + magicMToRY.Evaluate(timer) * (disMeY), nowPos.z);
                    }
                }
            }

            // pos is written every step. Once the timer passes 0.5 no route updates it, so the
            // last computed position is reapplied and the effect stays there.
            if (this != null && this.transform != null)
            {
                this.transform.position = pos;
            }
        }

    }
}
