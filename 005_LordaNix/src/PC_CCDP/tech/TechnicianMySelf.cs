/*
 * Plain data holder for the technician's own profile as settable properties, with role ids kept as
 * a JsonArray; SqLiteKey.TecMy holds the stored key names for most of these fields.
 */
using LordaNix.PC_CCDP.json;

namespace LordaNix.PC_CCDP.tech
{
    /// <summary>
    /// 技师自身
    /// </summary>
    public class TechnicianMySelf
    {
        public TechnicianMySelf() { }

        public int Id { get; set; }
        public string UserName { get; set; }
        public string NickName { get; set; }
        public string Icon { get; set; }
        public string TempToken { get; set; }
        public string RongToken { get; set; }
        public int Role { get; set; }
        public string UnionId { get; set; }
        //角色Id数组
        public JsonArray RoleIds { get; set; }
        //服务端Id
        public string SellServerId { get; set; }
    }
}
