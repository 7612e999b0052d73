/*
 * Copies fields from a JSON object into a new TechnicianMySelf, with userId and role falling back
 * to 0 when absent.
 */
using LordaNix.PC_CCDP.json;
using LordaNix.PC_CCDP.tech;

namespace LordaNix.PC_CCDP.parser
{
    public class TechnicianParser
    {
        public static TechnicianMySelf ParseTechnician(JsonObject json)
        {
            TechnicianMySelf technician = new TechnicianMySelf();
            technician.Id = json.GetInt("userId", 0);
            technician.NickName = json.Get("nickName");
            technician.Icon = json.Get("icon");
            // The JSON key "token" is stored as TempToken, kept apart from the separate rongToken
            // value.
            technician.TempToken = json.Get("token");
            technician.RongToken = json.Get("rongToken");
            technician.Role = json.GetInt("role", 0);
            technician.UnionId = json.Get("unionId");

            technician.RoleIds = json.GetArray("roleIds");

            technician.SellServerId = json.Get("sellServerId");
            return technician;
        }
    }
}
