namespace NORTATRO.PELDEZA.Model
{
    /// <summary>
    /// 员工（一个科室一条）
    /// </summary>
    public class Employee
    {
        /// <summary>工号</summary>
        public string DoctorID { get; set; }
        /// <summary>姓名</summary>
        public string DoctorName { get; set; }
        /// <summary>密码</summary>
        public string Password { get; set; }
        /// <summary>员工类型 01医生 02护士</summary>
        public string EmployeeType { get; set; }
        /// <summary>科室ID</summary>
        public string DepartmentID { get; set; }
        /// <summary>科室名称</summary>
        public string DepartmentName { get; set; }
    }
}
