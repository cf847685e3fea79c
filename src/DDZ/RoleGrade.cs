/*
 * Four role grades, 0 to 3. Each has an EnumNameAttribute display name.
 */
using DDZ;
using UnityEngine;

namespace DDZ
{
    public enum RoleGrade
    {
        [EnumNameAttribute("高级")]
        gaoji = 0,
        [EnumNameAttribute("史诗")]
        shishi = 1,
        [EnumNameAttribute("传说")]
        chuanshuo = 2,
        [EnumNameAttribute("至尊")]
        zhizun = 3
    }
}
