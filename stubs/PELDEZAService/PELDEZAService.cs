// 分诊中心服务 PELDEZA 的替身：在本机用 basicHttpBinding 提供服务契约的每个操作，
// 数据来自启动时读入的 XML 数据文件；每次 Login 和 UpdateClient 打印一行。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using NORTATRO.PELDEZA.Model;
using NORTATRO.PELDEZA.Model.PELDEZAService;
using NORTATRO.PELDEZA.Model.View;

namespace PELDEZAService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false)]
    public class PELDEZAService : IPELDEZAService
    {
        /// <summary>数据文件的内容</summary>
        public static XElement Data;

        static void Main()
        {
            string address = ConfigurationManager.AppSettings["address"];
            Open(address, AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings["data"]);
            Console.WriteLine("PELDEZA 服务替身已启动：" + address);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// 读入数据文件并在 address 上开启服务
        /// </summary>
        public static ServiceHost Open(string address, string dataFile)
        {
            Data = XElement.Load(dataFile);
            ServiceHost host = new ServiceHost(typeof(PELDEZAService), new Uri(address));
            host.AddServiceEndpoint(typeof(IPELDEZAService), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        /// <summary>
        /// 名为 name、属性与 pairs（属性名, 值, ...）相符的数据行
        /// </summary>
        static IEnumerable<XElement> Find(string name, params string[] pairs)
        {
            return Data.Elements(name).Where(e => Enumerable.Range(0, pairs.Length / 2).All(i => (string)e.Attribute(pairs[2 * i]) == pairs[2 * i + 1]));
        }

        /// <summary>
        /// 把数据行的属性填入同名属性
        /// </summary>
        static List<T> Rows<T>(IEnumerable<XElement> elements) where T : new()
        {
            return elements.Select(e =>
            {
                T row = new T();
                foreach (XAttribute a in e.Attributes())
                {
                    var property = typeof(T).GetProperty(a.Name.LocalName);
                    if (property != null) property.SetValue(row, Convert.ChangeType(a.Value, property.PropertyType));
                }
                return row;
            }).ToList();
        }

        public List<V_Employee_Department> GetDepListByEmployeeId(Param param) { return Rows<V_Employee_Department>(Find("Employee", "DoctorID", param.EmployeeID)); }
        public List<Room> GetRoomListByDepartmentId(Param param) { return Rows<Room>(Find("Room", "DepartmentID", param.DepartmentID)); }
        public List<Employee> GetEmployeeListByEmployeeId(Employee model) { return Rows<Employee>(Find("Employee", "DoctorID", model.DoctorID)); }
        public Room GetByCallRoomId(Room model) { return Rows<Room>(Find("Room", "HisRoomNo", model.RoomID)).FirstOrDefault(); }
        public List<Room> GetRoomIDByHisRoomNo(Room model) { return Rows<Room>(Find("Room", "DepartmentID", model.DepartmentID, "HisRoomNo", model.HisRoomNo)); }
        public List<Room> GetHisRoomNo(Room model) { return Rows<Room>(Find("Room", "RoomID", model.RoomID)); }
        public Room GetByRoomId(Param param) { return Rows<Room>(Find("Room", "DepartmentID", param.DepartmentID, "RoomID", param.RoomID)).FirstOrDefault(); }
        public List<TreatmentResource> GetDepartmentIDByShiftNo(TreatmentResource model) { return Rows<TreatmentResource>(Find("TreatmentResource", "RoomID", model.RoomID, "ShiftNo", model.ShiftNo, "Week", model.Week)); }
        public List<TreatmentResource> GetDoctorIDByShiftNo(TreatmentResource model) { return Rows<TreatmentResource>(Find("TreatmentResource", "RoomID", model.RoomID, "ShiftNo", model.ShiftNo, "Week", model.Week, "DepartmentID", model.DepartmentID)); }

        /// <summary>
        /// 当天的排班，诊室由 HIS 诊室编号换成叫号系统的诊室ID（无对应诊室时为空）
        /// </summary>
        public List<TreatmentResource> GetCallTreatmentResource()
        {
            List<TreatmentResource> list = Rows<TreatmentResource>(Find("TreatmentResource", "Week", new CultureInfo("zh-CN").DateTimeFormat.GetDayName(DateTime.Now.DayOfWeek)));
            foreach (TreatmentResource item in list)
            {
                Room room = GetRoomIDByHisRoomNo(new Room { DepartmentID = item.DepartmentID, HisRoomNo = item.RoomID }).FirstOrDefault();
                item.RoomID = room == null ? null : room.RoomID;
            }
            return list;
        }

        /// <summary>
        /// 核对工号、科室和密码；拒绝时 IsSuccess 仍为 true，原因在 Msg 中
        /// </summary>
        public TReslut<EntranceReflection> Login(Param param)
        {
            TReslut<EntranceReflection> result = new TReslut<EntranceReflection> { IsSuccess = true, TList = new List<EntranceReflection>() };
            XElement employee = Find("Employee", "DoctorID", param.EmployeeID, "DepartmentID", param.DepartmentID).FirstOrDefault();
            if (employee == null || (string)employee.Attribute("Password") != param.PassWord)
            {
                result.Msg = "工号或密码错误，请重新输入！";
            }
            else
            {
                result.SessionID = Guid.NewGuid().ToString("N");
                result.TList = Rows<EntranceReflection>(Find("Entrance", "EmployeeType", param.EmployeeType));
            }
            Console.WriteLine("Login {0} {1} {2} {3} {4}", param.EmployeeID, param.DepartmentID, param.RoomID, result.SessionID, result.Msg);
            return result;
        }

        public void UpdateClient(Param param)
        {
            Console.WriteLine("UpdateClient {0} {1} {2} {3}", param.EmployeeID, param.DepartmentID, param.RoomID, param.SessionID);
        }

        /// <summary>
        /// 科室的配置值，科室无配置时取全局配置（DepartmentID 为空）
        /// </summary>
        public string GetStrConfig(string code, string departmentId)
        {
            XElement config = Find("Config", "Code", code, "DepartmentID", departmentId).FirstOrDefault() ?? Find("Config", "Code", code, "DepartmentID", "").FirstOrDefault();
            return config == null ? "" : (string)config.Attribute("Value");
        }

        /// <summary>
        /// 当前时间所在的班次
        /// </summary>
        public List<Shift> GetShiftNo()
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            return Rows<Shift>(Find("Shift")).Where(s => TimeSpan.Parse(s.BeginTime) <= now && now <= TimeSpan.Parse(s.EndTime)).ToList();
        }
    }
}
