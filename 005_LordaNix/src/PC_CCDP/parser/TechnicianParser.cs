using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.tech;

namespace LordaNix.PC_CCDP.parser
{
    public class TechnicianParser
    {
        /// <summary>
        /// Missing integer fields fall back to 0, so an Id or Role of 0 may mean the reply lacked
        /// the key.
        /// </summary>
        public static TechnicianMySelf ParseTechnician(JsonObject json)
        {
            TechnicianMySelf ok = new TechnicianMySelf();
            ok.Id = json.GetInt("userId", 0);
            ok.NickName = json.Get("nickName");
            ok.Icon = json.Get("icon");
            ok.TempToken = json.Get("token");
            ok.RongToken = json.Get("rongToken");
            ok.Role = json.GetInt("role", 0);
            ok.UnionId = json.Get("unionId");

            // RoleIds is taken whole from the "roleIds" array.
            ok.RoleIds = json.GetArray("roleIds");

            ok.SellServerId = json.Get("sellServerId");
            return ok;
        }
    }
}
