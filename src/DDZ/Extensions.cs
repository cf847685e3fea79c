using UnityEngine;

namespace DDZ
{
    public static class Extensions
    {
        public static void PlayRoleAnim(this Animator animator, string animName)
        {
            if (animator == null)
            {
                return;
            }

            // With more than one layer the same state is played on layers 0 and 1 so both stay in
            // step; layers beyond 1 are left untouched.
            if (animator.layerCount > 1)
            {
                animator.Play(animName, 0);
                animator.Play(animName, 1);
            }
            else
            {
                animator.Play(animName);
            }
        }
    }
}
