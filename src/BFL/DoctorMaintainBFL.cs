using System.Collections.Generic;
using NORTATRO.PELDEZA.Model;
using NORTATRO.PELDEZA.Model.PELDEZAService;

namespace NORTATRO.PELDEZA.Client.BFL
{
    /// <summary>
    /// 医生维护业务
    /// </summary>
    public class DoctorMaintainBFL
    {
        private PELDEZAServiceClient client = new PELDEZAServiceClient();

        /// <summary>获取全部员工</summary>
        public List<Employee> GetEmployeeList() { return client.GetEmployeeList(); }
    }
}
