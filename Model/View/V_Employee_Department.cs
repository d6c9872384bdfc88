namespace NORTATRO.PELDEZA.Model.View
{
    /// <summary>
    /// 员工科室视图
    /// </summary>
    public class V_Employee_Department
    {
        /// <summary>科室ID</summary>
        public string DepartmentID { get; set; }
        /// <summary>科室名称</summary>
        public string DepartmentName { get; set; }
        /// <summary>科室类型</summary>
        public int DepartmentType { get; set; }
        /// <summary>员工类型 01医生 02护士</summary>
        public string EmployeeType { get; set; }
        /// <summary>姓名</summary>
        public string DoctorName { get; set; }
        /// <summary>职称</summary>
        public string DoctorTitle { get; set; }
    }
}
