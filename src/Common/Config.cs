/*
 * Holds the logged-in user's identity, department, room and queue display settings in static
 * properties, so every form in the process shares one login state. Values stay until they are
 * overwritten, which means a later login replaces them field by field. The two helpers fetch
 * server-side settings for the current or a given department.
 */
using NORTATRO.PELDEZA.Client.BFL;

namespace NORTATRO.PELDEZA.Client.Common
{
    /// <summary>
    /// 当前登录信息
    /// </summary>
    public static class Config
    {
        /// <summary>工号</summary>
        public static string LoginID { get; set; }
        /// <summary>医生姓名</summary>
        public static string LoginName { get; set; }
        /// <summary>医生职称</summary>
        public static string Title { get; set; }
        /// <summary>员工类型 01医生 02护士</summary>
        public static string EmployeeType { get; set; }
        /// <summary>登录科室ID</summary>
        public static string LoginDepID { get; set; }
        /// <summary>登录科室名称</summary>
        public static string LoginDepName { get; set; }
        /// <summary>登录科室类型</summary>
        public static int LoginDepType { get; set; }
        /// <summary>登录诊室ID</summary>
        public static string LoginRoomId { get; set; }
        /// <summary>登录诊室名称</summary>
        public static string LoginRoomName { get; set; }
        /// <summary>叫号显示模式 0显示全部 1显示叫的号</summary>
        public static int ShowQueueModel { get; set; }
        /// <summary>是否显示普通号</summary>
        public static bool IsShowOrdinary { get; set; }
        /// <summary>会话ID</summary>
        public static string SessionID { get; set; }

        /// <summary>
        /// 是否启用按班次开机登录（服务端配置 0200030，"0" 为启用）
        /// </summary>
        public static string GetIsEnabledShift(string depId)
        {
            // Returns the raw string, not a bool, so the caller decides how to read it; a new
            // ConfigsBFL, and with it a new service client, is created on every call.
            return new ConfigsBFL().GetStrConfig("0200030", depId);
        }

        /// <summary>
        /// 是否记录本机绑定的科室诊室（服务端配置 0200040，1 为记录）
        /// </summary>
        public static bool LoginBingRoomIsReadLastInfo()
        {
            // LoginDepID is read when the method runs, so the department must be set first; a
            // missing or non-integer value becomes 0 and therefore false.
            return new ConfigsBFL().GetConfigIntValue("0200040", LoginDepID) == 1;
        }
    }
}
