/*
 * Moves a bomb effect toward the table logo along curve-shaped paths, chosen by the object's name.
 * "myBomb" rises and then falls with x driven by curveX. "leftBomb" and "rightBomb" use the side
 * curves and mirror each other in x. Start finds the anchors, records the start position and
 * attaches a DestroyByTime; FixedUpdate advances a timer and places the object at the start
 * position plus curve values scaled by distances to the anchors. Any other name gets no motion and
 * no DestroyByTime from this script.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ZhaDan : MonoBehaviour
    {
        /// <summary>
        /// Curve time. Side bombs add raw seconds; myBomb adds 1.67 times the elapsed time.
        /// </summary>
        float timer = 0;
        /// <summary>
        /// Start position captured in Start; every offset is measured from it.
        /// </summary>
        Vector3 nowPos;
        public AnimationCurve curveX;
        public AnimationCurve curveYUp;
        public AnimationCurve curveYDown;
        Transform dian1;
        
        public AnimationCurve curveSideX;
        public AnimationCurve curveSideYUp;
        public AnimationCurve curveSideYDown;
        Transform dian2;

        private Transform boardLogo;
        
        // Start is called before the first frame update
        void Start()
        {
            // Both branches look up the same path, so boardLogo, dian1 and dian2 are the same
            // transform. If the path is missing, Find returns null and the .gameObject access
            // throws.
            if (SceneManager.GetActiveScene().name == "PZ_3D")
            {
                boardLogo = GameObject.Find("zuoyi/tableboard/logo").gameObject.transform;
                dian1 = GameObject.Find("zuoyi/tableboard/logo").gameObject.transform;
                dian2 = GameObject.Find("zuoyi/tableboard/logo").gameObject.transform;
            }
            else
            {
                boardLogo = GameObject.Find("zuoyi/tableboard/logo").gameObject.transform;
                dian1 = GameObject.Find("zuoyi/tableboard/logo").gameObject.transform;
                dian2 = GameObject.Find("zuoyi/tableboard/logo").gameObject.transform;
            }

            nowPos = this.transform.position;

            // Lifetimes are 0.6 s for myBomb and 0.5 s for the side bombs, which match the end of
            // their motion.
            if (this.name == "myBomb")
            {
                this.gameObject.AddComponent<DestroyByTime>().destroyTime = (0.6f);
            }

            if (this.name == "leftBomb")
            {
                this.gameObject.AddComponent<DestroyByTime>().destroyTime = (0.5f);
            }

            if (this.name == "rightBomb")
            {
                this.gameObject.AddComponent<DestroyByTime>().destroyTime = (0.5f);
            }
        }

        private void FixedUpdate()
        {
            if (this.name == "myBomb")
            {
                // xLength is the horizontal gap to the logo and yLength the rise to dian1's
                // height. yMaxLength is the drop from dian1 to the logo, minus 30 units outside
                // PZ_3D.
                var xLength = boardLogo.position.x - nowPos.x;
                var yLength = dian1.position.y - nowPos.y;
                float yMaxLength; 
                if (SceneManager.GetActiveScene().name == "PZ_3D")
                {
                    yMaxLength = dian1.position.y - boardLogo.position.y;
                }
                else
                {
                    yMaxLength = dian1.position.y - boardLogo.position.y - 30;
                }
                
                // The rise runs while curve time is below 0.7 and the fall from 0.7 to 1. At 1.67
                // per second the rise takes about 0.42 s and the whole flight about 0.6 s. The
                // timer grows before Evaluate, so the last step can sample just past a boundary.
                if (timer < 0.7)
                {
                    timer += Time.deltaTime * 1.67f;
                    var tem1 = new Vector3(nowPos.x +
                                           curveX.Evaluate(timer) * xLength,
                        nowPos.y +
                        curveYUp.Evaluate(timer) * yLength, nowPos.z);

                    this.transform.position = tem1;
                    // Rotation is applied once per physics step, so the spin rate follows the
                    // fixed timestep.
                    this.transform.Rotate(-12, 3, 12);
                }
                else if (timer >= 0.7 && timer < 1f)
                {
                    timer += Time.deltaTime * 1.67f;
                    // The fall is measured down from dian1's height using time since 0.7, so
                    // curveYDown is sampled from 0 at the peak.
                    var tem1 = new Vector3(nowPos.x +
                                           curveX.Evaluate(timer) * xLength,
                        dian1.position.y -
                        curveYDown.Evaluate(timer - 0.7f) * yMaxLength, nowPos.z);

                    this.transform.position = tem1;
                    this.transform.Rotate(-17, 5, 17);
                }
            }
            else if (this.name == "leftBomb")
            {
                // xLength is twice the gap to the logo, positive when starting left of it. With
                // start x -200 and logo x 0, xLength is 400, and a curve value of 0.5 lands
                // exactly on the logo's x.
                var xLength = -(nowPos.x - boardLogo.position.x) * 2;
                var yLength = dian2.position.y - nowPos.y;
                var yMaxLength = dian2.position.y - boardLogo.position.y + 5;
                // Side bombs use raw seconds: the rise lasts until 0.3 s and the fall until 0.5 s.
                // After that the position stops updating until DestroyByTime removes the object.
                timer += Time.deltaTime;
                if (timer < 0.3)
                {
                    
                    var tem1 = new Vector3(nowPos.x +
                                           curveSideX.Evaluate(timer) * xLength,
                        nowPos.y +
                        curveSideYUp.Evaluate(timer) * yLength, nowPos.z);

                    this.transform.position = tem1;
                    this.transform.Rotate(12, 0, 12);
                }
                else if (timer >= 0.3 && timer < 0.5f)
                {
                    
                    var tem1 = new Vector3(nowPos.x +
                                           curveSideX.Evaluate(timer) * xLength,
                        dian2.position.y -
                        curveSideYDown.Evaluate(timer - 0.3f) * yMaxLength, nowPos.z);

                    this.transform.position = tem1;
                    this.transform.Rotate(17, 0, 17);
                }
            }
            else if (this.name == "rightBomb")
            {
                // Mirrors leftBomb: xLength is positive when starting right of the logo, and it is
                // subtracted below.
                var xLength = (nowPos.x - boardLogo.position.x) * 2;
                var yLength = dian2.position.y - nowPos.y;
                var yMaxLength = dian2.position.y - boardLogo.position.y + 5;
                timer += Time.deltaTime;
                if (timer < 0.3)
                {
                    
                    var tem1 = new Vector3(nowPos.x -
                                           curveSideX.Evaluate(timer) * xLength,
                        nowPos.y +
                        curveSideYUp.Evaluate(timer) * yLength, nowPos.z);

                    this.transform.position = tem1;
                    this.transform.Rotate(12, 0, -12);
                }
                else if (timer >= 0.3 && timer < 0.5f)
                {
                    
                    var tem1 = new Vector3(nowPos.x -
                                           curveSideX.Evaluate(timer) * xLength,
                        dian2.position.y -
                        curveSideYDown.Evaluate(timer - 0.3f) * yMaxLength, nowPos.z);
                    this.transform.position = tem1;
                    this.transform.Rotate(17, 0, -17);
                }
            }
        }
    }
}
