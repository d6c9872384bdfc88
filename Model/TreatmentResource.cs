namespace NORTATRO.PELDEZA.Model
{
    /// <summary>
    /// 排班（出诊资源）
    /// </summary>
    public class TreatmentResource
    {
        /// <summary>医生工号</summary>
        public string DoctorID { get; set; }
        /// <summary>科室ID</summary>
        public string DepartmentID { get; set; }
        /// <summary>诊室（排班中为HIS诊室编号）</summary>
        public string RoomID { get; set; }
        /// <summary>班次</summary>
        public string ShiftNo { get; set; }
        /// <summary>星期</summary>
        public string Week { get; set; }
    }

    /// <summary>
    /// 班次
    /// </summary>
    public class Shift
    {
        /// <summary>班次</summary>
        public string ShiftNo { get; set; }
        /// <summary>开始时间</summary>
        public string BeginTime { get; set; }
        /// <summary>结束时间</summary>
        public string EndTime { get; set; }
    }
}
