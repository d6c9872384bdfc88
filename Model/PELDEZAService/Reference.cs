/*
 * Declares the WCF contract for the triage service and a client that implements it by forwarding
 * each operation to ClientBase's Channel. Every client method goes through Call, which clears the
 * calling thread's SynchronizationContext for the duration of the request and puts it back
 * afterwards. The contract's ConfigurationName is the name ClientBase's default constructor uses
 * to find the endpoint in configuration. The request and result shapes come from the Model
 * classes, so a rename there changes the serialized data.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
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
        /// <summary>
        /// 在无同步上下文中调用：Mono 的 HTTP 请求可能把内部回调投递到正在等待该请求的界面线程
        /// </summary>
        private static T Call<T>(Func<T> call)
        {
            // The caller's context is saved so that the finally block can restore it; without
            // that, a UI thread would lose its Windows Forms context after its first service call.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            // The request still runs synchronously on the calling thread; an exception from the
            // channel reaches the caller only after the context has been restored.
            try { return call(); }
            finally { SynchronizationContext.SetSynchronizationContext(context); }
        }

        public List<V_Employee_Department> GetDepListByEmployeeId(Param param) { return Call(() => Channel.GetDepListByEmployeeId(param)); }
        public List<Room> GetRoomListByDepartmentId(Param param) { return Call(() => Channel.GetRoomListByDepartmentId(param)); }
        public List<Employee> GetEmployeeListByEmployeeId(Employee model) { return Call(() => Channel.GetEmployeeListByEmployeeId(model)); }
        public Room GetByCallRoomId(Room model) { return Call(() => Channel.GetByCallRoomId(model)); }
        public List<Room> GetRoomIDByHisRoomNo(Room model) { return Call(() => Channel.GetRoomIDByHisRoomNo(model)); }
        public List<Room> GetHisRoomNo(Room model) { return Call(() => Channel.GetHisRoomNo(model)); }
        public Room GetByRoomId(Param param) { return Call(() => Channel.GetByRoomId(param)); }
        public List<TreatmentResource> GetCallTreatmentResource() { return Call(() => Channel.GetCallTreatmentResource()); }
        public List<TreatmentResource> GetDepartmentIDByShiftNo(TreatmentResource model) { return Call(() => Channel.GetDepartmentIDByShiftNo(model)); }
        public List<TreatmentResource> GetDoctorIDByShiftNo(TreatmentResource model) { return Call(() => Channel.GetDoctorIDByShiftNo(model)); }
        public TReslut<EntranceReflection> Login(Param param) { return Call(() => Channel.Login(param)); }
        /// <summary>
        /// UpdateClient returns void, so the lambda returns a throwaway true only to fit Call's
        /// Func&lt;T&gt;; the value is discarded.
        /// </summary>
        public void UpdateClient(Param param) { Call(() => { Channel.UpdateClient(param); return true; }); }
        public string GetStrConfig(string code, string departmentId) { return Call(() => Channel.GetStrConfig(code, departmentId)); }
        public List<Shift> GetShiftNo() { return Call(() => Channel.GetShiftNo()); }
    }
}
