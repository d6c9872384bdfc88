/*
 * Forwards each login-related request unchanged to one PELDEZAServiceClient, so every call gets
 * the client's synchronization-context handling. No caching, validation or retry is added here,
 * and service exceptions pass straight to the caller.
 */
using System.Collections.Generic;
using NORTATRO.PELDEZA.Model;
using NORTATRO.PELDEZA.Model.PELDEZAService;
using NORTATRO.PELDEZA.Model.View;

namespace NORTATRO.PELDEZA.Client.BFL
{
    /// <summary>
    /// 登录业务
    /// </summary>
    public class LoginBFL
    {
        /// <summary>
        /// Created along with the LoginBFL, so all calls made through the same instance share this
        /// client and its channel.
        /// </summary>
        private PELDEZAServiceClient client = new PELDEZAServiceClient();

        /// <summary>获取员工的科室</summary>
        public List<V_Employee_Department> GetDepListByEmployeeId(Param param) { return client.GetDepListByEmployeeId(param); }
        /// <summary>获取科室的诊室</summary>
        public List<Room> GetRoomListByDepartmentId(Param param) { return client.GetRoomListByDepartmentId(param); }
        /// <summary>按工号获取员工（每个科室一条）</summary>
        public List<Employee> GetEmployeeListByEmployeeId(Employee model) { return client.GetEmployeeListByEmployeeId(model); }
        /// <summary>按HIS诊室编号获取诊室</summary>
        public Room GetByCallRoomId(Room model) { return client.GetByCallRoomId(model); }
        /// <summary>按科室和HIS诊室编号获取诊室</summary>
        public List<Room> GetRoomIDByHisRoomNo(Room model) { return client.GetRoomIDByHisRoomNo(model); }
        /// <summary>按诊室ID获取HIS诊室编号</summary>
        public List<Room> GetHisRoomNo(Room model) { return client.GetHisRoomNo(model); }
        /// <summary>按科室和诊室ID获取诊室</summary>
        public Room GetByRoomId(Param param) { return client.GetByRoomId(param); }
        /// <summary>当天自动登录医生科室诊室数据集合</summary>
        public List<TreatmentResource> GetCallTreatmentResource() { return client.GetCallTreatmentResource(); }
        /// <summary>登录</summary>
        public TReslut<EntranceReflection> Login(Param param) { return client.Login(param); }
        /// <summary>上报在线状态</summary>
        public void UpdateClient(Param param) { client.UpdateClient(param); }
    }
}
