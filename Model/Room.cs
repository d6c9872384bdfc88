namespace NORTATRO.PELDEZA.Model
{
    /// <summary>
    /// 诊室/号源
    /// </summary>
    public class Room
    {
        /// <summary>诊室ID</summary>
        public string RoomID { get; set; }
        /// <summary>诊室名称</summary>
        public string RoomName { get; set; }
        /// <summary>科室ID</summary>
        public string DepartmentID { get; set; }
        /// <summary>HIS诊室编号</summary>
        public string HisRoomNo { get; set; }
        /// <summary>是否叫号 1叫号</summary>
        public int CallItem { get; set; }
        /// <summary>叫号显示模式 0显示全部 1显示叫的号</summary>
        public int ModelID { get; set; }
        /// <summary>是否显示普通号 1显示</summary>
        public int IsShowOrdinary { get; set; }
    }
}
