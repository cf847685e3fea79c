/*
 * Lets the user spin a character model about its Y axis by dragging horizontally, and fires
 * clickAct on a tap that was not part of a drag. Each drag step rotates the model by the pointer's
 * horizontal change and adds the same distance to a dizziness value. When that value reaches the
 * maximum and the animator is in neither the dizzy state nor the entry state, the dizzy animation
 * and a per-character effect play and the value resets. FixedUpdate drains the value while no drag
 * is active. At Start the effect object is found, or created, from the first five characters of
 * the GameObject's name.
 */
using System;
using System.Collections;
using DDZ.AssetBundles;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class MoveTarget : EventTrigger
    {
        /// <summary>
        /// Runs on a tap; while it is null, taps do nothing.
        /// </summary>
        public Action clickAct;

        /// <summary>
        /// Cleared by every drag event and set on Start and 0.1 s after release. Unity sends the click
        /// right after pointer-up, so a click that ends a drag finds it false and clickAct is
        /// skipped. It also gates dizziness decay.
        /// </summary>
        public bool isClick;
        //眩晕值
        const float XUANYUN_MAX_POINT = 1800;
        //眩晕值下潜
        const float XUANYUN_DECREASE_POINT = 100;

        /// <summary>
        /// Seconds the dizziness effect stays visible before it is hidden again.
        /// </summary>
        const float XUANYUN_EFFECT_TIME = 3;
        //播放眩晕动画的animator
        private Animator _animator;
        //眩晕值
        private float xuanyunPoint = 0;
        //眩晕特效实例
        private GameObject _newXuanyunEffect;
        // Start is called before the first frame update
        void Start()
        {
            EventTriggerListener.GetListener(gameObject).onDrag += onDrag;
            EventTriggerListener.GetListener(gameObject).onBeginDrag += onBeginDrag;
            EventTriggerListener.GetListener(gameObject).onPointerClick += onPointerClick;
            EventTriggerListener.GetListener(gameObject).onPointerUp += onPointerUp;
            _animator = GetComponent<Animator>();
            // Starts true, so a tap before any drag fires clickAct and decay runs from the first
            // physics step.
            isClick = true;
            FindXuanyunEffect();
        }

        void OnEnable()
	    {
            // Hides an effect still showing from before the object was disabled. On the first
            // enable this runs before Start, when no effect is cached yet, so nothing happens.
            CloseXuanyunEffect();
	    }

        /// <summary>
        /// Last pointer X in screen pixels. Each drag step measures from it and then moves it
        /// forward.
        /// </summary>
        float beginfloat;
        public void onBeginDrag(GameObject go, PointerEventData eventData)
        {

            beginfloat = eventData.position.x;
            
            
        }


        public void onDrag(GameObject go, PointerEventData eventData)
        {
            isClick = false;
            // The threshold is checked before this step's distance is added, so a step that
            // crosses it only triggers on the next step.
            PlayXuanyunAnimation();
            IncreaseXuanyunPoint(eventData.position.x);
            // Subtracts the X change from yaw, one degree per pixel: a 20 px drag to the right
            // turns the model by -20 degrees.
            transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y - (eventData.position.x - beginfloat), transform.localRotation.eulerAngles.z);
            beginfloat = eventData.position.x;
        }


        public void onPointerUp(GameObject go, PointerEventData eventData)
        {
            // Decay is also held off for this 0.1 s, because it waits for isClick to become true
            // again.
            StartCoroutine(delayTime(0.1f));
        }

        private IEnumerator delayTime(float numtimes)
        {
            // Gets the wait object from a shared provider instead of allocating a new
            // WaitForSeconds.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(numtimes);
            isClick = true;
        }

        public void onPointerClick(GameObject go, PointerEventData eventData)
        {
            
            if (clickAct != null && isClick)
            {
                clickAct();
            }
        }


        #region 眩晕动画逻辑
        private void IncreaseXuanyunPoint(float endfloat)
        {
            //正在播放眩晕动画时不增加眩晕值
            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("xuanyun"))
            {
                // Adds the absolute X distance of the step, so a move from 400 to 380 adds 20, and
                // so does the move back. Shaking back and forth therefore builds dizziness.
                xuanyunPoint += Mathf.Abs(beginfloat - endfloat);
                
            }

        }

        private void DecreaseXuanyunPoint()
        {
            
            // Decays only while no drag is in progress and the 0.1 s after release has passed.
            if (isClick)
            {
                if (xuanyunPoint > 0)
                {
                    // Drops 100 per physics step, which is 5000 per second at Unity's default 0.02
                    // s step, so 1800 reaches zero in 18 steps. A value such as 50 goes to -50
                    // here and is clamped to 0 on the next step.
                    xuanyunPoint -= XUANYUN_DECREASE_POINT;
                }
                else if (xuanyunPoint < 0)
                {
                    xuanyunPoint = 0;
                }
            }

            
        }

        private void FixedUpdate()
        {
            DecreaseXuanyunPoint();
        }

        /// <summary>
        /// 播放眩晕动画
        /// </summary>
        private void PlayXuanyunAnimation()
        {
            // Needs 1800 pixels of horizontal drag in total; decay is paused during the drag, so
            // two uninterrupted 900 px sweeps are enough.
            if (xuanyunPoint >= XUANYUN_MAX_POINT)
            {
                //正在播放眩晕动画时无效
                if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("xuanyun"))
                {
                    //正在播放入场动画时无效
                    if(!_animator.GetCurrentAnimatorStateInfo(0).IsName("ruchang"))
                    {
                        _animator.PlayRoleAnim("xuanyun");
                        PlayXuanyunEffect();
                        // Resetting means the next trigger needs the full 1800 again. Increases
                        // are also blocked while the dizzy state is current.
                        xuanyunPoint = 0;
                    }

                }

            }
        }

        /// <summary>
        /// 查找眩晕特效
        /// </summary>
        private void FindXuanyunEffect()
        {
            string roleId = GetRoleModelId();
            if (!roleId.Equals(""))
            {
                //已经创建了特效直接停用
                if (_newXuanyunEffect != null)
                {
                    _newXuanyunEffect.SetActive(false);
                    return;
                }
                //根据不同人物寻找对应的角色眩晕特效
                switch (roleId)
                {
                    case "10001":
                        // Each model carries the effect under its own bone path. A clone that was
                        // instantiated earlier is reused before the asset is loaded again.
                        _newXuanyunEffect = transform.Find("Bip001/Bip001 Footsteps/xuanyun_10001(Clone)")?.gameObject;
                        break;
                    case "10002":
                        _newXuanyunEffect = transform.Find("Bone001/Bip001/Bip001 Footsteps/xuanyun_10002(Clone)")?.gameObject;
                        break;
                    case "10003":
                        _newXuanyunEffect = transform.Find("BipedA/root/Bip001/Bip001 Footsteps/xuanyun_10003(Clone)")?.gameObject;
                        break;
                    case "10004":
                        _newXuanyunEffect = transform.Find("Bone001/root/xuanyun_10004(Clone)")?.gameObject;
                        break;
                    case "10005":
                        _newXuanyunEffect = transform.Find("Bip001/Bip001 Footsteps/xuanyun_10005(Clone)")?.gameObject;
                        break;
                }
                if (_newXuanyunEffect != null)
                {
                    _newXuanyunEffect.SetActive(false);
                    return;
                }
                //没有寻找到眩晕特效则直接加载资源
                string path = "EffPref/xuanyun/xuanyun_" + roleId + ".prefab";
                // The asset is read straight after the request, and the loader is disposed whether
                // or not it produced one.
                BaseAssetAsyncLoader assetLoaderAsync = AssetBundleManager.Instance.LoadAssetAsync(path, typeof(GameObject));
                GameObject newXuanyunModel = assetLoaderAsync?.asset as GameObject;
                assetLoaderAsync.Dispose();
                if (newXuanyunModel != null)
                {
                    Transform xuanyunEffectArr = null;
                    //根据不同人物创建角色眩晕特效
                    switch (roleId)
                    {
                        case "10001":
                            // These parents match the paths the first switch searches. Instantiate
                            // adds "(Clone)" to the name, so the same copy is found there next
                            // time.
                            xuanyunEffectArr = transform.Find("Bip001/Bip001 Footsteps");
                            break;
                        case "10002":
                            xuanyunEffectArr = transform.Find("Bone001/Bip001/Bip001 Footsteps");
                            break;
                        case "10003":
                            xuanyunEffectArr = transform.Find("BipedA/root/Bip001/Bip001 Footsteps");
                            break;
                        case "10004":
                            xuanyunEffectArr = transform.Find("Bone001/root");
                            break;
                        case "10005":
                            xuanyunEffectArr = transform.Find("Bip001/Bip001 Footsteps");
                            break;
                    }
                    if (xuanyunEffectArr != null)
                    {
                        _newXuanyunEffect = Instantiate(newXuanyunModel, xuanyunEffectArr);
                        // Kept hidden until a dizzy animation starts.
                        _newXuanyunEffect.SetActive(false);
                    }
                    else
                    {
                        Debug.Log("没有找到人物眩晕特效放置的Transform");
                    }
                }
                else
                {
                    Debug.Log("没有找到人物眩晕特效" + path);
                }

            }
            else
            {
                Debug.Log("没有获取到当前人物id");
            }
        }

        /// <summary>
        /// 播放眩晕特效
        /// </summary>
        private void PlayXuanyunEffect()
        {
            if (_newXuanyunEffect != null)
            {
                _newXuanyunEffect.SetActive(true);
            }
            //关闭特效
            Invoke("CloseXuanyunEffect", XUANYUN_EFFECT_TIME);

        }

        /// <summary>
        /// 关闭眩晕特效
        /// </summary>
        private void CloseXuanyunEffect()
        {
            if (_newXuanyunEffect != null)
            {
                _newXuanyunEffect.SetActive(false);
            }
        }

        //根据模型名字获取当前角色id
        string GetRoleModelId()
        {
            // Uses the first five characters of the object's name as the role id, so "10003_model"
            // gives "10003". A name shorter than five characters makes Substring throw
            // ArgumentOutOfRangeException.
            return gameObject.name.Substring(0, 5);
        }

        #endregion

    }
}
