using System.Collections.Generic;
using System.ServiceModel;
using NORTATRO.PELDEZA.Model.View;

namespace NORTATRO.PELDEZA.Model.PELDEZAService
{
    /// <summary>
    /// 分诊服务契约
    /// </summary>
    [ServiceContract(ConfigurationName = "PELDEZAService.IPELDEZAService")]
    public interface IPELDEZAService
    {
        [OperationContract]
        List<V_Employee_Department> GetDepListByEmployeeId(Param param);
        [OperationContract]
        List<Room> GetRoomListByDepartmentId(Param param);
        [OperationContract]
        List<Employee> GetEmployeeListByEmployeeId(Employee model);
        [OperationContract]
        List<Employee> GetEmployeeList();
        [OperationContract]
        Room GetByCallRoomId(Room model);
        [OperationContract]
        List<Room> GetRoomIDByHisRoomNo(Room model);
        [OperationContract]
        List<Room> GetHisRoomNo(Room model);
        [OperationContract]
        Room GetByRoomId(Param param);
        [OperationContract]
        List<TreatmentResource> GetCallTreatmentResource();
        [OperationContract]
        List<TreatmentResource> GetDepartmentIDByShiftNo(TreatmentResource model);
        [OperationContract]
        List<TreatmentResource> GetDoctorIDByShiftNo(TreatmentResource model);
        [OperationContract]
        TReslut<EntranceReflection> Login(Param param);
        [OperationContract]
        void UpdateClient(Param param);
        [OperationContract]
        string GetStrConfig(string code, string departmentId);
        [OperationContract]
        List<Shift> GetShiftNo();
    }

    /// <summary>
    /// 分诊服务客户端（终结点见 App.config）
    /// </summary>
    public class PELDEZAServiceClient : ClientBase<IPELDEZAService>, IPELDEZAService
    {
        public List<V_Employee_Department> GetDepListByEmployeeId(Param param) { return Channel.GetDepListByEmployeeId(param); }
        public List<Room> GetRoomListByDepartmentId(Param param) { return Channel.GetRoomListByDepartmentId(param); }
        public List<Employee> GetEmployeeListByEmployeeId(Employee model) { return Channel.GetEmployeeListByEmployeeId(model); }
        public List<Employee> GetEmployeeList() { return Channel.GetEmployeeList(); }
        public Room GetByCallRoomId(Room model) { return Channel.GetByCallRoomId(model); }
        public List<Room> GetRoomIDByHisRoomNo(Room model) { return Channel.GetRoomIDByHisRoomNo(model); }
        public List<Room> GetHisRoomNo(Room model) { return Channel.GetHisRoomNo(model); }
        public Room GetByRoomId(Param param) { return Channel.GetByRoomId(param); }
        public List<TreatmentResource> GetCallTreatmentResource() { return Channel.GetCallTreatmentResource(); }
        public List<TreatmentResource> GetDepartmentIDByShiftNo(TreatmentResource model) { return Channel.GetDepartmentIDByShiftNo(model); }
        public List<TreatmentResource> GetDoctorIDByShiftNo(TreatmentResource model) { return Channel.GetDoctorIDByShiftNo(model); }
        public TReslut<EntranceReflection> Login(Param param) { return Channel.Login(param); }
        public void UpdateClient(Param param) { Channel.UpdateClient(param); }
        public string GetStrConfig(string code, string departmentId) { return Channel.GetStrConfig(code, departmentId); }
        public List<Shift> GetShiftNo() { return Channel.GetShiftNo(); }
    }
}
