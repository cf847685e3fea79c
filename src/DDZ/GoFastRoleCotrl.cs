/*
 * Plays named animations on up to three role animators, one for each seat position. Each Play
 * method maps a GoFastRolePos value to the animator for that seat and passes one of the string
 * constants to the PlayRoleAnim extension. All the Play methods share the same three animator
 * fields and differ only in the constant they pass. PlayMagicRoleAnim chooses between the two mofa
 * constants from a flag. JugdeSeatPos turns a seat number into the position the Play methods take,
 * so a seat can be converted first and the result passed straight to a Play method.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 速玩房动画组件
    /// </summary>
    public class GoFastRoleCotrl : MonoSingleton<GoFastRoleCotrl>
    {
        /// <summary>
        /// These constants reach PlayRoleAnim unchanged as animation names. Each value must match
        /// the name that PlayRoleAnim looks up on the animators, so changing a value here changes
        /// which animation that Play method asks for.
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
        /// The three animators are public fields that no code in this class assigns. They must be
        /// set in the inspector or from outside. A field left null makes the matching Play calls do
        /// nothing, because each call goes through the null-conditional operator.
        /// </summary>
        public Animator leftAnimator;
        public Animator rightAnimator;
        public Animator myAnimator;
        /// <summary>
        /// Each of the sixteen Play methods has this shape. my, left and right each select their
        /// own animator, and any other enum value reaches default and plays nothing. This one
        /// passes zuoxia.
        /// </summary>
        public void Playzuoxia(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(zuoxia);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(zuoxia);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(zuoxia);
                    break;
                // An undefined GoFastRolePos value, such as one cast from an out-of-range int,
                // lands here and is silently ignored rather than throwing.
                default:
                    break;
            }
        }
        public void Playzhadan(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(zhadan);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(zhadan);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(zhadan);
                    break;
                default:
                    break;
            }
        }
        public void Playtezheng02(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(tezheng02);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(tezheng02);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(tezheng02);
                    break;
                default:
                    break;
            }
        }
        public void Playtezheng01(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(tezheng01);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(tezheng01);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(tezheng01);
                    break;
                default:
                    break;
            }
        }
        public void Playsikao(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(sikao);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(sikao);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(sikao);
                    break;
                default:
                    break;
            }
        }
        public void Playshibai(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(shibai);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(shibai);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(shibai);
                    break;
                default:
                    break;
            }
        }
        public void Playshengli(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(shengli);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(shengli);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(shengli);
                    break;
                default:
                    break;
            }
        }
        public void Playdapai(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(dapai);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(dapai);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(dapai);
                    break;
                default:
                    break;
            }
        }
        
        public void Playbeizha(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(beizha);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(beizha);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(beizha);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// PlayMagicRoleAnim reaches this method when its flag is false. It can also be called
        /// directly with a seat.
        /// </summary>
        public void Playmofa_fx(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(mofa_fx);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(mofa_fx);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(mofa_fx);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// PlayMagicRoleAnim reaches this method when its flag is true.
        /// </summary>
        public void Playmofa_zx(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(mofa_zx);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(mofa_zx);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(mofa_zx);
                    break;
                default:
                    break;
            }
        }
        public void Playbujiao(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(bujiao);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(bujiao);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(bujiao);
                    break;
                default:
                    break;
            }
        }
        public void Playfeiji(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(feiji);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(feiji);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(feiji);
                    break;
                default:
                    break;
            }
        }
        public void Playidle_xianjie(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(idle_xianjie);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(idle_xianjie);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(idle_xianjie);
                    break;
                default:
                    break;
            }
        }
        public void Playidle_zuo(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(idle_zuo);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(idle_zuo);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(idle_zuo);
                    break;
                default:
                    break;
            }
        }
        public void Playjiandaoshou(GoFastRolePos pos)
        {
            switch (pos)
            {
                case GoFastRolePos.my:
                    myAnimator?.PlayRoleAnim(jiandaoshou);
                    break;
                case GoFastRolePos.left:
                    leftAnimator?.PlayRoleAnim(jiandaoshou);
                    break;
                case GoFastRolePos.right:
                    rightAnimator?.PlayRoleAnim(jiandaoshou);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Plays mofa_zx when positive is true and mofa_fx otherwise, so one call never plays both.
        /// The seat is passed through unchanged. Example: (false, left) plays mofa_fx on
        /// leftAnimator.
        /// </summary>
        public void PlayMagicRoleAnim(bool positive, GoFastRolePos pos)
        {
            if (positive)
            {
                Playmofa_zx(pos);
            }
            else
            {
                Playmofa_fx(pos);
            }
        }
        /// <summary>
        /// Maps seat numbers 1, 2 and 3 to my, left and right, in that order. Example:
        /// JugdeSeatPos(3) returns right, so Playshengli(JugdeSeatPos(3)) plays shengli on
        /// rightAnimator.
        /// </summary>
        public GoFastRolePos JugdeSeatPos(int seat)
        {
            if (seat == 1)
            {
                return GoFastRolePos.my;
            }
            else if (seat == 2)
            {
                return GoFastRolePos.left;
            }
            else if (seat == 3)
            {
                return GoFastRolePos.right;
            }
            // Any seat outside 1 to 3, including 0 and negative numbers, falls back to my. Such a
            // value therefore animates myAnimator rather than playing nothing.
            return GoFastRolePos.my;
        }
    }

}
