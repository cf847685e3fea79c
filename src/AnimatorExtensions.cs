/*
 * Plays named states on the sibling Animator and, each LateUpdate, watches for the layer-0 state
 * named "ExitState" to reach 99% of its normalized time; it then disables the Animator and invokes
 * the callback given to Play. Play hides effects on a sibling ModelEffect, restarts the state from
 * time zero and arms the watch through the ischeck flag. GetStateInfoLength looks up clip lengths
 * by name in the controller's clip list.
 */
using UnityEngine;
using System;
public class AnimatorExtensions : MonoBehaviour
{
    private Animator animator;
    /// <summary>
    /// Gates the LateUpdate watch. It is cleared when there is no controller at Awake or after the
    /// end is detected, and set again by Play and OnDisable.
    /// </summary>
    private bool ischeck = true;
    private bool isLoop;
    private string aniName;
    private int layer;
    private AnimatorStateInfo curStateInfo;

    //动作播放完毕执行的回调
    private Action curAction;
    private ModelEffect effect;
    private string curname;

    /// <summary>
    /// Seconds since the last Play, reset to zero at Play and at end detection.
    /// </summary>
    private float time;
    private bool isend;
    private void Awake()
    {
        animator = this.gameObject.GetComponent<Animator>();
        curStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (null == animator.runtimeAnimatorController)
        {
            ischeck = false;
            return;
        }
        // When the Animator starts in "ExitState", Update(1f) advances it by one second right
        // away.
        if (curStateInfo.IsName("ExitState"))
        {
            animator.Update(1f);
        }

        this.effect = this.gameObject.GetComponent<ModelEffect>();
    }
    public void Play(string name, Action action = null, int layer = 0, float normalizedTime = Mathf.NegativeInfinity)
    {
        // Disarmed first so that a missing Animator or controller leaves the watch off and the old
        // callback in place.
        ischeck = false;
        curname = name;
        if (animator != null && null != animator.runtimeAnimatorController)
        {
            if (this.effect)
            {
                this.effect.ClearEffect();
            }
            
            animator.enabled = true;

            // Normalized time 0 restarts the state from its start, even if it is already playing.
            animator.Play(name, layer, 0);

            ischeck = true;
            curAction = action;
            time = 0;

            curStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (curStateInfo.IsName("ExitState"))
            {
                animator.Update(1f);
                
            }
            

        }
    }

    public bool CurStateInfoIsState(string state)
    {
        return curStateInfo.IsName(state);
    }

    public String CurAnimationName()
    {
        return curname;
    }

    public float GetStateInfoLength(string clipname)
    {
        if (null == animator || clipname == null || null == animator.runtimeAnimatorController)
        {
            return 0f;
        }
        
        var controller = animator.runtimeAnimatorController;
        var clips = animator.runtimeAnimatorController.animationClips;
        if (null == clips || 0 == clips.Length)
        {
            return 0f;
        }
        AnimationClip tempclip;
        if (string.IsNullOrEmpty(clipname))
        {
            tempclip = controller.animationClips[0];
            if (null != tempclip)
            {
                return tempclip.length;
            }
        }
        int nNum = clips.Length;
        // Linear search by clip name. The first match wins, and no match returns 0.
        for (int i = 0; i < nNum; ++i)
        {
            tempclip = controller.animationClips[i];
            if (null != tempclip && tempclip.name == clipname)
            {
                return tempclip.length;
            }
        }
        return 0f;
    }

    private void OnDisable()
    {
        animator.enabled = true;
        ischeck = true;
        this.curAction = null;
    }

    void onAniEndAction()
    {
        if (curAction != null)
        {
            curAction();
        }

        if (curAction != null)
        {
            Debug.LogError("---- 运行结束 执行action回调");
        }
    }

    void onAniEndActionSendToLua(string eventName)
    {
        //这个方法是动画状态机里面的动画参数编辑的动态获取的。如果更改。则不会执行。
    }
    void onPlayEffect(string eventName)
    {
        //这个方法是动画状态机里面的动画参数编辑的动态获取的。如果更改。则不会执行。
    }
    // Update is called once per frame
    void LateUpdate()
    {
         if (!ischeck)
        {
            return;
        }
        if (animator != null)
        {
            time += Time.deltaTime;

            curStateInfo = animator.GetCurrentAnimatorStateInfo(0);

            if (curStateInfo.IsName("ExitState"))
            {
                animator.Update(1f);
            }

            // Tests the state info read before the Update above, so that one-second advance only
            // shows in the next frame's read.
            if (curStateInfo.IsName("ExitState") &&  curStateInfo.normalizedTime >= 0.99f)
            {
                Debug.Log($"xxx 运行结束:  {animator.gameObject.name},  time: {time}  ");
                ischeck = false;

                time = 0f;
                animator.enabled = false;

                if (curAction != null)
                {
                    // The callback runs after ischeck is cleared, so a Play call made inside it
                    // arms a fresh watch that the rest of this frame does not undo.
                    curAction();
                }
                //这里的curaction,会在播放下一个动画时,同时调用播放(设置)下一个动画,从而被设置为null
                isend = true;
                if (curAction != null)
                {
                    Debug.Log($"xxx 运行结束 执行action回调：  {animator.gameObject.name}");
                }
            }
        } 
    }

    private void OnDestroy()
    {
    }
}
