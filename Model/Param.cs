using System.Collections.Generic;

namespace NORTATRO.PELDEZA.Model
{
    /// <summary>
    /// 登录/上报参数
    /// </summary>
    public class Param
    {
        /// <summary>会话ID</summary>
        public string SessionID { get; set; }
        /// <summary>工号</summary>
        public string EmployeeID { get; set; }
        /// <summary>姓名</summary>
        public string EmployeeName { get; set; }
        /// <summary>密码</summary>
        public string PassWord { get; set; }
        /// <summary>员工类型 01医生 02护士</summary>
        public string EmployeeType { get; set; }
        /// <summary>科室类型</summary>
        public int DepartmentType { get; set; }
        /// <summary>科室ID</summary>
        public string DepartmentID { get; set; }
        /// <summary>科室名称</summary>
        public string DepartmentName { get; set; }
        /// <summary>诊室ID</summary>
        public string RoomID { get; set; }
        /// <summary>诊室名称</summary>
        public string RoomName { get; set; }
    }

    /// <summary>
    /// 服务返回结果
    /// </summary>
    public class TReslut<T>
    {
        /// <summary>是否成功</summary>
        public bool IsSuccess { get; set; }
        /// <summary>提示信息</summary>
        public string Msg { get; set; }
        /// <summary>会话ID</summary>
        public string SessionID { get; set; }
        /// <summary>结果集合</summary>
        public List<T> TList { get; set; }
    }

    /// <summary>
    /// 登录后启动的窗口
    /// </summary>
    public class EntranceReflection
    {
        /// <summary>员工类型</summary>
        public string EmployeeType { get; set; }
        /// <summary>程序集文件名</summary>
        public string LibraryName { get; set; }
        /// <summary>窗口完全限定名</summary>
        public string WindowsName { get; set; }
    }
}
