/*
 * Holds one queued role-effect request built by RoleEffectManager. Its constructor defaults, pos 1
 * and configName "role", match the defaults of ShowRoleEffect.
 */
namespace DDZ
{
    public class ShowRoleEffectData
    {
        public string RoleID = "";
        public string ParamStr = "";
        public int Idx;
        public int Pos;
        public string ConfigName = "role";

        public ShowRoleEffectData(string roleID, string paramStr, int idx, int pos = 1, string configName = "role")
        {
            RoleID = roleID;
            ParamStr = paramStr;
            Idx = idx;
            Pos = pos;
            ConfigName = configName;
        }
    }
}
