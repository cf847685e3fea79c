/*
 * Runs a tutorial overlay: a full-screen Image whose material takes either a circle setting or up
 * to three rectangle slots, and which passes pointer events only to chosen targets under it.
 * Callers first pick a target with SetCircleMaskAndClick or a SetRectMaskAndClick overload. That
 * call converts the target position into canvas-local coordinates, writes the shader properties
 * and arms isReciveClick. The pointer handlers then raycast through the overlay, and PassEvent
 * relays each event to the first hit matching btnNode or btnNodeList; nodes named "Front" are
 * reached through their grandparent. A matched click on btnNode calls ClearState, which disarms
 * input until the next Set call, while ReSetRectMask only moves the opening.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 用于引导点击的组件
    /// 主要功能：1. 根据设置来让指定的按钮可以被点击 2. 将点击事件透传给目标按钮或 EventTriggerListener
    /// </summary>
    public class GuideEvent : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler
    {

        /// <summary>
        /// Last canvas-local center computed by a Set or ReSet call and returned to the caller; it
        /// starts at zero.
        /// </summary>
        private Vector2 centerLocalPos = Vector2.zero;
        private Vector2 centerWorldPos;
        private Canvas canvas;
        private Camera uiCamera;
        private Image circleImg;
        private Material circleMat;

        private Transform fingerSkeleton;

        private Transform btnNode; //需要指定点击的节点
        public List<Transform> btnNodeList;

        /// <summary>
        /// Gate for all four pointer handlers; SetCircleMaskAndClick, both SetRectMaskAndClick
        /// overloads and every SetRectMask_Expand variant set it true, and only ClearState sets it
        /// false.
        /// </summary>
        private bool isReciveClick = false; // 当前是否可以接受点击，如果不能就什么都不接受

        /// <summary>
        /// Filled by OnPointerDown and OnPointerClick and reused by OnPointerEnter and OnPointerUp,
        /// so those two see whatever the last press or click found.
        /// </summary>
        private GameObject raycastCurrentObj;
        private List<RaycastResult> raycastResults = new List<RaycastResult>();
        
        
        void Awake()
        {
            // Hard-coded scene path; if it is absent, Find returns null and Awake throws here.
            canvas = GameObject.Find("GameStart/DDZUIManager/SceneLayer").GetComponent<Canvas>();
            uiCamera = canvas.GetComponent<Camera>();

            circleImg = transform.GetComponent<Image>();
            // Every mask setter below writes into this one material, so the circle and all three
            // rectangle slots live together.
            circleMat = circleImg.material;

            fingerSkeleton = transform.parent.parent.Find("FingerAvatar");
        }


        /// <summary>
        /// 圆形遮罩
        /// </summary>
        public Vector3 SetCircleMaskAndClick(Transform target, float silder = 3000)
        {
            // Unlike the Transform rectangle overload, btnNodeList is not cleared here, so a list
            // set earlier is still checked by PassEvent.
            btnNode = target;

            centerWorldPos = btnNode.position;

            // The target's world position is passed in as the screen point; the result is in the
            // canvas rect's local space and is also stored and returned.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, centerWorldPos, this.uiCamera, out centerLocalPos);

            circleMat.SetFloat("_isCircle", 1); // 是否是圆形
            circleMat.SetVector("_Center", new Vector4(centerLocalPos.x, centerLocalPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Silder", silder); //遮罩范围半径设置


            this.enabled = true;
            isReciveClick = true;
            return centerLocalPos;
        }

        /// <summary>
        /// 矩形遮罩-设置引导的按钮
        /// </summary>
        public Vector3 SetRectMaskAndClick(Transform target, float width = 3000, float high = 3000)
        {
            // Clearing the list leaves btnNode as the only target PassEvent looks for.
            btnNodeList = null;

            btnNode = target;
            centerWorldPos = btnNode.position;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, centerWorldPos, this.uiCamera, out centerLocalPos);

            circleMat.SetFloat("_isCircle", 0); // 是否是圆形
            circleMat.SetVector("_Center", new Vector4(centerLocalPos.x, centerLocalPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Width", width); //遮罩范围宽度
            circleMat.SetFloat("_High", high); //遮罩范围高度

            this.enabled = true;
            isReciveClick = true;
            return centerLocalPos;
        }

        /// <summary>
        /// 重新设置遮罩-设置引导的按钮
        /// </summary>
        public Vector3 SetRectMaskAndClick(List<Transform> target, float width = 3000, float high = 3000)
        {
          
            // The reverse of the single-target overload: only list members are matched afterwards.
            btnNode = null;

            btnNodeList = target;
            // Only the first element centers the opening; the rest are clickable but not centered.
            // An empty or null list throws here, before any material write.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, target[0].position, this.uiCamera, out centerLocalPos);

            circleMat.SetFloat("_isCircle", 0); // 是否是圆形
            circleMat.SetVector("_Center", new Vector4(centerLocalPos.x, centerLocalPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Width", width); //遮罩范围宽度
            circleMat.SetFloat("_High", high); //遮罩范围高度

            this.enabled = true;
            isReciveClick = true;
            return centerLocalPos;
        }


        /// <summary>
        /// 重新设置矩形遮罩
        /// </summary>
        /// <param name="localPos"></param>
        /// <param name="width"></param>
        /// <param name="high"></param>
        public Vector2 ReSetRectMask(Vector2 localPos, float width = 3000, float high = 3000)
        {
            // Takes a point that is already canvas-local, for example from GetRectTransPos.
            // Targets, enabled and isReciveClick are left alone, and the point is returned
            // unchanged.
            circleMat.SetFloat("_isCircle", 0); // 是否是圆形
            circleMat.SetVector("_Center", new Vector4(localPos.x, localPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Width", width); //遮罩范围宽度
            circleMat.SetFloat("_High", high); //遮罩范围高度

            return localPos;
        }


        /// <summary>
        /// 重新设置矩形遮罩-传入遮罩节点node
        /// </summary>
        public Vector3 ReSetRectMask(Transform target, float width = 3000, float high = 3000)
        {
            // Updates centerWorldPos and centerLocalPos but keeps btnNode and btnNodeList, so
            // clicks still go to the earlier targets.
            centerWorldPos = target.position;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, centerWorldPos, this.uiCamera, out centerLocalPos);

            circleMat.SetFloat("_isCircle", 0); // 是否是圆形
            circleMat.SetVector("_Center", new Vector4(centerLocalPos.x, centerLocalPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Width", width); //遮罩范围宽度
            circleMat.SetFloat("_High", high); //遮罩范围高度

            return centerLocalPos;
        }

        /// <summary>
        /// 矩形遮罩-Exp-只设置遮罩不设置引导按钮
        /// </summary>
        public Vector3 SetRectMask_Expand(Transform target, float width = 3000, float high = 3000)
        {
            // Assigning to Vector2 drops z; centerLocalPos is overwritten, so afterwards it
            // describes this second opening rather than the main one.
            Vector2 targetPos = target.position;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, targetPos, this.uiCamera, out centerLocalPos);

            // Setting _isCircle to 0 switches the whole mask to rectangle mode, even after
            // SetCircleMaskAndClick.
            circleMat.SetFloat("_isCircle", 0); // 是否是圆形
            // Writes the second rectangle slot, leaving _Center, _Width and _High from the main
            // call intact.
            circleMat.SetVector("_Center2", new Vector4(centerLocalPos.x, centerLocalPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Width2", width); //遮罩范围宽度
            circleMat.SetFloat("_High2", high); //遮罩范围高度

            this.enabled = true;
            isReciveClick = true;
            return centerLocalPos;
        }

        /// <summary>
        /// 矩形遮罩-Exp2-只设置遮罩不设置引导按钮
        /// </summary>
        public Vector3 SetRectMask_Expand2(Transform target, float width = 3000, float high = 3000)
        {
            Vector2 targetPos = target.position;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, targetPos, this.uiCamera, out centerLocalPos);

            circleMat.SetFloat("_isCircle", 0); // 是否是圆形
            // Third rectangle slot; the main and second slots are untouched.
            circleMat.SetVector("_Center3", new Vector4(centerLocalPos.x, centerLocalPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Width3", width); //遮罩范围宽度
            circleMat.SetFloat("_High3", high); //遮罩范围高度

            this.enabled = true;
            isReciveClick = true;

            return centerLocalPos;
        }

        /// <summary>
        /// 大矩形位置(设置固定点)
        /// </summary>
        public void SetRectMask_Expand(Vector2 localPos, float width = 3000, float high = 3000)
        {
            // Fixed-point form: uses the given local point directly, returns nothing and does not
            // update centerLocalPos.
            circleMat.SetFloat("_isCircle", 0); // 是否是圆形
            circleMat.SetVector("_Center2", new Vector4(localPos.x, localPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Width2", width); //遮罩范围宽度
            circleMat.SetFloat("_High2", high); //遮罩范围高度

            this.enabled = true;
            isReciveClick = true;
        }

        /// <summary>
        /// 中矩形位置
        /// </summary>
        public void SetRectMask_Expand2(Vector2 localPos, float width = 3000, float high = 3000)
        {
            circleMat.SetFloat("_isCircle", 0); // 是否是圆形
            circleMat.SetVector("_Center3", new Vector4(localPos.x, localPos.y, 0, 0)); //遮罩中心
            circleMat.SetFloat("_Width3", width); //遮罩范围宽度
            circleMat.SetFloat("_High3", high); //遮罩范围高度

            this.enabled = true;
            isReciveClick = true;
        }

        /// <summary>
        /// 遮罩显示隐藏
        /// </summary>
        public void SetMaskShow(bool isShow = true)
        {
            // Only the color changes, black at alpha 1 or 0; raycastTarget, isReciveClick and the
            // material values stay as they are.
            circleImg.color = new Color(0, 0, 0, isShow ? 1 : 0);
        }

        /// <summary>
        /// 清理数据
        /// </summary>
        public void ClearMaskData()
        {
            // Zeros the center and size of all three slots; _isCircle, enabled and the click state
            // are untouched, so ClearState is a separate call.
            circleMat.SetVector("_Center", new Vector4(0, 0, 0, 0));
            circleMat.SetFloat("_Width", 0);
            circleMat.SetFloat("_High", 0);
            circleMat.SetFloat("_Silder", 0);

            circleMat.SetVector("_Center2", new Vector4(0, 0, 0, 0));
            circleMat.SetFloat("_Width2", 0);
            circleMat.SetFloat("_High2", 0);
            circleMat.SetFloat("_Silder2", 0);

            circleMat.SetVector("_Center3", new Vector4(0, 0, 0, 0));
            circleMat.SetFloat("_Width3", 0);
            circleMat.SetFloat("_High3", 0);
            circleMat.SetFloat("_Silder3", 0);
        }

        /// <summary>
        /// 这是目标节点相对于Image界面的位置
        /// </summary>
        public Vector2 GetRectTransPos(Transform target)
        {
            Vector2 localPos;
            // Same conversion as the Set methods, but the result is neither stored nor written to
            // the material.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, target.position, this.uiCamera, out localPos);
            return localPos;
        }


        #region 处理外部事件



        /// <summary>
        /// 处理点击事件
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isReciveClick)//未激活情况下不处理
            {
                return;
            }
            
            // Collects every UI hit under the pointer into raycastResults; only press and click
            // refresh this list.
            EventSystem.current.RaycastAll(eventData, raycastResults);
            // The hit the event system delivered to, normally the overlay itself; PassEvent skips
            // it.
            raycastCurrentObj = eventData.pointerCurrentRaycast.gameObject;

            PassEvent(eventData, ExecuteEvents.pointerClickHandler);
        }



        /// <summary>
        /// 处理进入事件
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!isReciveClick)//未激活情况下不处理
            {
                return;
            }
          
            // Uses the list from the last press or click; before any such event the list is empty,
            // so nothing is forwarded.
            PassEvent(eventData, ExecuteEvents.pointerEnterHandler);
        }

        /// <summary>
        /// 处理点击按下事件
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (!isReciveClick)//未激活情况下不处理
            {
                return;
            }
            
            EventSystem.current.RaycastAll(eventData, raycastResults);
            raycastCurrentObj = eventData.pointerCurrentRaycast.gameObject;

            PassEvent(eventData, ExecuteEvents.pointerDownHandler);
        }

        /// <summary>
        /// 处理点击抬起事件
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (!isReciveClick)//未激活情况下不处理
            {
                return;
            }
            // Reuses the list from the press, so the release goes to whatever was under the
            // pointer when it went down.
            PassEvent(eventData, ExecuteEvents.pointerUpHandler);
        }

        //处理透传事件
        public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
            where T : IEventSystemHandler
        {
            // Set only when a click reaches btnNode; the list branch never sets it, so clicking a
            // list target leaves the guide armed.
            bool hasFindClick = false;

            for (int i = 0; i < raycastResults.Count; i++)
            {
                // Skips the overlay hit so the event is not delivered back to itself.
                if (raycastCurrentObj != raycastResults[i].gameObject)
                {
                    // Hits carrying none of these four components are passed over; the first match
                    // that is handled ends the loop.
                    if (raycastResults[i].gameObject.GetComponent<Button>() == null
                        && raycastResults[i].gameObject.GetComponent<Toggle>() == null
                        && raycastResults[i].gameObject.GetComponent<InvisibleGraphic>() == null
                        && raycastResults[i].gameObject.GetComponent<Image>() == null
                       )
                    {
                        continue;
                    }

                    Debug.Log("click  " + raycastResults[i].gameObject.name);

                    if (btnNode != null)
                    {
                        if (raycastResults[i].gameObject == btnNode.gameObject)
                        {
                            // A "Front" node forwards to its grandparent rather than to itself.
                            if (btnNode.name.Equals("Front"))
                            {
                                // Front must be the hit directly under the top one: with hits
                                // [overlay, Front, …] index 1 is Front and the event goes on. If
                                // anything else sits at index 1, the loop stops and nothing is
                                // forwarded.
                                if (btnNode != raycastResults[1].gameObject.transform)
                                {
                                    break;
                                }

                                // The click only sets the flag here; the listener branch below has
                                // no click case, so a click with a listener present is not
                                // delivered, it just ends the guide.
                                if (function.Equals(ExecuteEvents.pointerClickHandler))
                                {
                                    hasFindClick = true;
                                }

                                // A listener on the grandparent receives down, up and enter
                                // directly instead of going through ExecuteEvents.
                                var uiListener = btnNode.parent.parent.gameObject.GetComponent<EventTriggerListener>();
                                if (uiListener != null)
                                {
                                    if (function.Equals(ExecuteEvents.pointerDownHandler))
                                    {
                                        uiListener.OnPointerDown(data);
                                    }
                                    else if (function.Equals(ExecuteEvents.pointerUpHandler))
                                    {
                                        uiListener.OnPointerUp(data);
                                    }
                                    else if (function.Equals(ExecuteEvents.pointerEnterHandler))
                                    {
                                        uiListener.OnPointerEnter(data);
                                    }

                                    break;
                                }
                                else
                                {
                                    // Without a listener, the grandparent gets the event through
                                    // ExecuteEvents, including clicks.
                                    ExecuteEvents.Execute<T>(btnNode.parent.parent.gameObject, data, function);
                                    break;
                                }
                            }
                            else
                            {
                                if (function.Equals(ExecuteEvents.pointerClickHandler))
                                {
                                    hasFindClick = true;
                                }

                                // A non-Front target receives the event on the hit itself.
                                ExecuteEvents.Execute<T>(raycastResults[i].gameObject, data, function);
                                break;
                            }
                        }
                    }

                    // Reached when btnNode is null or did not match this hit; with both targets
                    // set, the same hit is tested against each.
                    if (btnNodeList != null)
                    {
                        Transform node = raycastResults[i].gameObject.transform;
                        if (btnNodeList.Contains(node))
                        {
                            if (node.name.Equals("Front"))
                            {
                                // Here any list member at index 1 is accepted, not only this node.
                                if (!btnNodeList.Contains(raycastResults[1].gameObject.transform))
                                {
                                    break;
                                }

                                var uiListener = node.parent.parent.gameObject.GetComponent<EventTriggerListener>();
                                if (uiListener != null)
                                {
                                    if (function.Equals(ExecuteEvents.pointerDownHandler))
                                    {
                                        // Turns off raycasts on the overlay's Image while the
                                        // press is held; the up branch below or ClearState turns
                                        // them back on.
                                        this.transform.GetComponent<Image>().raycastTarget = false;
                                        uiListener.OnPointerDown(data);
                                    }
                                    else if (function.Equals(ExecuteEvents.pointerEnterHandler))
                                    {
                                        uiListener.OnPointerEnter(data);
                                    }
                                    else if (function.Equals(ExecuteEvents.pointerUpHandler))
                                    {
                                        uiListener.OnPointerUp(data);
                                        this.transform.GetComponent<Image>().raycastTarget = true;
                                    }

                                    break;
                                }
                                else
                                {
                                    ExecuteEvents.Execute<T>(node.parent.parent.gameObject, data, function);
                                    break;
                                }
                            }
                            else
                            {
                                // A non-Front list target receives the event directly.
                                ExecuteEvents.Execute(raycastResults[i].gameObject, data, function);
                                break;
                            }
                        }
                    }
                }
            }

            // Only a click on btnNode ends the guide; presses, releases and enters leave it armed.
            if (hasFindClick)
            {
                ClearState();
            }
        }

        #endregion

        /// <summary>
        /// 清理点击状态
        /// </summary>
        public void ClearState()
        {
            // Disarms input and drops cached hits, but leaves the mask material, btnNode and
            // btnNodeList, so the opening stays drawn until a Set or clear call.
            isReciveClick = false;
            raycastResults.Clear();
            raycastCurrentObj = null;
            // Restores the raycastTarget that the list branch may have turned off on press.
            transform.GetComponent<Image>().raycastTarget = true;
        }

        private void OnDisable()
        {
            // Only the first slot's center is moved to this fixed point; its size and the second
            // and third slots keep their values.
            circleMat.SetVector("_Center", new Vector4(1000, 1000, 0, 0));
        }
    }
}
