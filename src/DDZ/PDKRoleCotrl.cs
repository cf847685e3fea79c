/*
 * Plays character animations for three seats: each Play method takes a PDKRolePos and passes one
 * fixed animation-name constant to PlayRoleAnim on the Animator field for that seat (my, left or
 * right). The Animators are public fields that this class never assigns, so they must be set
 * before any Play call. A null field makes that seat's call do nothing. PlayMagicRoleAnim chooses
 * between the two mofa methods by a flag. JugdeSeatPos turns a seat number from 1 to 3 into the
 * PDKRolePos the Play methods expect. The class keeps no other state, so calls can come in any
 * order.
 */
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Callers choose the seat and this class chooses the Animator; access to the instance comes
    /// from the MonoSingleton&lt;PDKRoleCotrl&gt; base.
    /// </summary>
    public class PDKRoleCotrl : MonoSingleton<PDKRoleCotrl>
    {
        /// <summary>
        /// Animator for PDKRolePos.left. This field and the other two are read on every Play call
        /// and never written by this class.
        /// </summary>
        public Animator leftAnimator;
        public Animator rightAnimator;
        public Animator myAnimator;
        /// <summary>
        /// Each constant is passed unchanged as the animation name, and within this class it is
        /// used only by the Play method carrying the same suffix.
        /// </summary>
        public const string beizha = "beizha";
        public const string mofa_fx = "mofa_fx";
        public const string mofa_zx = "mofa_zx";
        public const string bujiao = "bujiao";
        public const string dapai = "dapai";
        public const string feiji = "feiji";
        public const string idle_xianjie = "idle_xianjie";
        public const string idle_zuo = "idle_zuo";
        public const string jiandaoshou = "jiandaoshou";
        public const string shengli = "shengli";
        public const string shibai = "shibai";
        public const string sikao = "sikao";
        public const string tezheng01 = "tezheng01";
        public const string tezheng02 = "tezheng02";
        public const string zhadan = "zhadan";
        public const string zuoxia = "zuoxia";
        /// <summary>
        /// Every Play method follows this dispatch. It compares pos with my, then left, then right,
        /// and calls PlayRoleAnim through ?. so a null Animator field is skipped. Any other
        /// PDKRolePos value plays nothing.
        /// </summary>
        public void Playzuoxia(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(zuoxia);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(zuoxia);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(zuoxia);
        }
        public void Playzhadan(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(zhadan);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(zhadan);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(zhadan);
        }
        /// <summary>
        /// The same three-seat dispatch, here with tezheng02; tezheng01 below differs only in the
        /// constant.
        /// </summary>
        public void Playtezheng02(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(tezheng02);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(tezheng02);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(tezheng02);
        }
        public void Playtezheng01(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(tezheng01);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(tezheng01);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(tezheng01);
        }
        public void Playsikao(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(sikao);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(sikao);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(sikao);
        }
        public void Playshibai(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(shibai);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(shibai);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(shibai);
        }
        
        public void Playshengli(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(shengli);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(shengli);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(shengli);
        }
        public void Playdapai(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(dapai);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(dapai);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(dapai);
        }
        public void Playbeizha(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(beizha);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(beizha);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(beizha);
        }
        /// <summary>
        /// PlayMagicRoleAnim reaches this method when positive is false, and callers can also call
        /// it directly.
        /// </summary>
        public void Playmofa_fx(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(mofa_fx);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(mofa_fx);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(mofa_fx);
        }
        /// <summary>
        /// PlayMagicRoleAnim reaches this method when positive is true, and callers can also call
        /// it directly.
        /// </summary>
        public void Playmofa_zx(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(mofa_zx);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(mofa_zx);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(mofa_zx);
        }
        public void Playbujiao(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(bujiao);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(bujiao);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(bujiao);
        }
        public void Playfeiji(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(feiji);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(feiji);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(feiji);
        }
        /// <summary>
        /// idle_xianjie and idle_zuo each have their own method with the same dispatch. Nothing in
        /// this class returns a seat to either idle state after another animation, so callers
        /// decide when to play them.
        /// </summary>
        public void Playidle_xianjie(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(idle_xianjie);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(idle_xianjie);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(idle_xianjie);
        }
        public void Playidle_zuo(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(idle_zuo);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(idle_zuo);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(idle_zuo);
        }
        public void Playjiandaoshou(PDKRolePos pos)
        {
            if (pos == PDKRolePos.my)
                myAnimator?.PlayRoleAnim(jiandaoshou);
            else if (pos == PDKRolePos.left)
                leftAnimator?.PlayRoleAnim(jiandaoshou);
            else if (pos == PDKRolePos.right)
                rightAnimator?.PlayRoleAnim(jiandaoshou);
        }
        /// <summary>
        /// positive selects mofa_zx and false selects mofa_fx. Both go through the normal seat
        /// dispatch, so pos follows the same rules as in the other Play methods.
        /// </summary>
        public void PlayMagicRoleAnim(bool positive, PDKRolePos pos)
        {
            if (positive)
                Playmofa_zx(pos);
            else
                Playmofa_fx(pos);
        }
        /// <summary>
        /// Maps seat 1 to my, 2 to left and 3 to right. Any other number, such as 0 or 4, falls
        /// through to my, so an unexpected seat animates myAnimator rather than nothing.
        /// </summary>
        public PDKRolePos JugdeSeatPos(int seat)
        {
            if (seat == 1) return PDKRolePos.my;
            if (seat == 2) return PDKRolePos.left;
            if (seat == 3) return PDKRolePos.right;
            return PDKRolePos.my;
        }
    }
}
