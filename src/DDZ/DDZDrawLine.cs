/*
 * Draws a connected path of UI pieces through a list of local positions. For each point it copies
 * a marker template and a label template. For each point that has a next point, it copies a
 * segment template, stretched to the distance and rotated to the angle from angle_360.
 * SetLineData_Detail and SetLineData_Reward first look up the templates and parent nodes into
 * shared fields, then call the matching Drawing method. The Drawing methods therefore depend on a
 * Set call having filled those fields. The reward path also moves a single first-place marker and
 * adds win or fail result badges for the self line.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZDrawLine : MonoBehaviour
    {
        private LineRenderer lineRenderer1;
        private LineRenderer lineRenderer2;
        private Text         preText;
        /// <summary>
        /// Templates that get copied for segments, markers and results; each SetLineData_* call
        /// reassigns them.
        /// </summary>
        private RectTransform preLine;
        private RectTransform prePos;
        private RectTransform preResult;
        /// <summary>
        /// Parents for the copies; they point at whichever line group the last SetLineData_* call
        /// looked up.
        /// </summary>
        private Transform lineNode;
        private Transform posNode;
        private Transform textNode;
        private Transform resultNode;
        /// <summary>
        /// Single shared first-place markers; they are moved rather than copied, so only one of
        /// each appears.
        /// </summary>
        private RectTransform preFirst_Self;
        private RectTransform preFirst_Best;

        void Start()
        {
            lineRenderer2 = transform.Find("Line2").GetComponent<LineRenderer>();
        }

        public void SetLineData_Detail(Vector3[] targetPos, Color lineColor, string[] textDes)
        {
            lineRenderer1 = transform.Find("Line1").GetComponent<LineRenderer>();
            lineNode      = transform.Find("Line1/LineNode");
            posNode       = transform.Find("Line1/PosNode");
            textNode      = transform.Find("Line1/TextNode");
            prePos        = transform.Find("prePos").GetComponent<RectTransform>();
            preText       = transform.Find("preText").GetComponent<Text>();
            preLine       = transform.Find("preLine").GetComponent<RectTransform>();
            DrawingLine_Detail(targetPos, textDes);
        }


        //Detail
        public void DrawingLine_Detail(Vector3[] targetPos, string[] textDes)
        {
            for (int i = 0; i < targetPos.Length; i++)
            {
                // Only points with a successor start a segment, so n points give n-1 segments and
                // a lone point gets just a marker and label.
                if (targetPos.Length > 1 && i < targetPos.Length - 1)
                {
                    // Returns the distance and angle of the vector from point i to point i+1; for
                    // example, (0,0) to (30,40) gives length 50 and about 53.13 degrees.
                    float[] angle_length = angle_360(targetPos[i + 1], targetPos[i]);
                    RectTransform rect = Instantiate(preLine, lineNode);
                    rect.localPosition = targetPos[i];
                    // Width is the point-to-point distance so the rotated segment reaches the next
                    // point; thickness is fixed at 10.
                    rect.sizeDelta = new Vector2(angle_length[0], 10);
                    rect.localRotation = Quaternion.Euler(0, 0, angle_length[1]);
                    rect.gameObject.SetActiveEx(true);
                }

                RectTransform prePos_ = Instantiate(prePos, posNode);
                prePos_.localPosition = targetPos[i];
                prePos_.gameObject.SetActiveEx(true);

                Text text = Instantiate(preText, textNode);
                // The label sits 20 units above its point, and textDes needs at least one entry
                // per point.
                text.transform.localPosition = new Vector2(targetPos[i].x, targetPos[i].y + 20);
                text.gameObject.SetActiveEx(true);
                text.text                    = $"{textDes[i]}";
            }
        }
        
        public void SetLineData_Reward(List<Vector3> targetPos, List<string> textDes, List<int> result, bool isSelf = true)
        {
            // isSelf picks the Line2 group with the Self templates, otherwise the Line1 group with
            // the Best templates.
            string l = isSelf ? "Line2" : "Line1";
            string t = isSelf ? "preText_SelfText" : "preText_BestText";;
            string p = isSelf ? "preLine_SelfLine" : "preLine_BestLine";
            string s = isSelf ? "prePos_SelfPos" : "prePos_BestPos";
            lineNode    = transform.Find(l + "/LineNode");
            posNode     = transform.Find(l + "/PosNode");
            textNode    = transform.Find(l + "/TextNode");
            resultNode  = transform.Find(l + "/ResultNode");
            prePos      = transform.Find(s + "/prePos").GetComponent<RectTransform>();
            // The result template and both first-place markers are looked up the same way for
            // either side.
            preResult   = transform.Find("preResult").GetComponent<RectTransform>();
            preText     = transform.Find(t + "/preText").GetComponent<Text>();
            preLine     = transform.Find(p + "/preLine").GetComponent<RectTransform>();
            preFirst_Self  = transform.Find("preFirst_Self").GetComponent<RectTransform>();
            preFirst_Best = transform.Find("preFirst_Best").GetComponent<RectTransform>();

            DrawingLine_Reward(targetPos, textDes, result, isSelf);
        }
        public void DrawingLine_Reward(List<Vector3> targetPos, List<string> textDes, List<int> result, bool isSelf)
        {
            for (int i = 0; i < targetPos.Count; i++)
            {
                if (i < targetPos.Count - 1)
                {
                    float[]       angle_length = angle_360(targetPos[i + 1], targetPos[i]);
                    RectTransform rect         = Instantiate(preLine, lineNode);
                    rect.localPosition = targetPos[i];
                    rect.sizeDelta     = new Vector2(angle_length[0], 10);
                    rect.localRotation = Quaternion.Euler(0, 0, angle_length[1]);
                    rect.gameObject.SetActiveEx(true);
                }

                RectTransform prePos_ = Instantiate(prePos, posNode);
                
                prePos_.localPosition = targetPos[i];
                prePos_.gameObject.SetActiveEx(true);

                // The first point gets a marker only, with no label, first-place marker or result.
                if (i > 0)
                {
                    // Copies the label's whole parent container rather than just the Text, then
                    // finds the Text inside the copy.
                    Transform textParent = Instantiate(preText.transform.parent, textNode);
                    Text      textPanel  = textParent.Find("preText").GetComponent<Text>();
                    textParent.transform.localPosition = new Vector2(targetPos[i].x, targetPos[i].y);
                    textParent.gameObject.SetActiveEx(true);
                    textPanel.text                     = $"{textDes[i]}";

                    // When the previous label is "1", the first-place marker moves onto this point
                    // and this label is hidden; later matches move the marker again.
                    if (string.Equals(textDes[i - 1], "1"))
                    {
                        preFirst_Self.gameObject.SetActiveEx(isSelf);
                        preFirst_Best.gameObject.SetActiveEx(!isSelf);
                        preFirst_Self.transform.localPosition  = targetPos[i];
                        preFirst_Best.transform.localPosition = targetPos[i];
                        textParent.gameObject.SetActiveEx(false);
                    }
                    
                    if (isSelf)
                    {
                        // Result badges appear only on the self line, at a fixed y of -28 under
                        // each point.
                        RectTransform res = Instantiate(preResult, resultNode);
                        res.transform.localPosition = new Vector2(targetPos[i].x, -28);
                        res.gameObject.SetActiveEx(true);
                        // A result value of 1 shows win and any other value shows fail; result is
                        // indexed per point.
                        bool rtType = result[i] == 1;
                        res.Find("win").gameObject.SetActiveEx(rtType);
                        res.Find("fail").gameObject.SetActiveEx(!rtType);
                    }
                }
            }
        }

        /// <summary>
        /// Returns {length, degrees} for the vector from to_ to from_, with degrees in the range
        /// -180 to 180.
        /// </summary>
        private float[] angle_360(Vector3 from_, Vector3 to_)
        {
            float angle  = from_.x - to_.x;
            float other  = from_.y - to_.y;
            float ALength = Mathf.Sqrt(Mathf.Pow(angle, 2f) + Mathf.Pow(other, 2f));
            // Acos alone gives 0 to π without a sign, so the sign comes from the y difference
            // below.
            float Angle   = Mathf.Acos(angle / ALength);
            // Equal to Angle * 180 / π, which converts radians to degrees. For example, next
            // (-10,-10) from (0,0) gives 135, then -135 after the sign step.
            float Hudu    = 180f / (Mathf.PI / Angle);
            if (other < 0) Hudu = -Hudu;
            else if (other == 0 && angle < 0) Hudu = 180;
            return new float[] {ALength, Hudu};
        }
    }
}
