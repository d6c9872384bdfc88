/*
 * Passes schedule queries to the service client; the two methods differ only in which service
 * operation receives the TreatmentResource filter.
 */
using System.Collections.Generic;
using NORTATRO.PELDEZA.Model;
using NORTATRO.PELDEZA.Model.PELDEZAService;

namespace NORTATRO.PELDEZA.Client.BFL
{
    /// <summary>
    /// 排班业务
    /// </summary>
    public class TreatmentResourceBFL
    {
        private PELDEZAServiceClient client = new PELDEZAServiceClient();

        /// <summary>按诊室、班次、星期获取排班</summary>
        public List<TreatmentResource> GetDepartmentIDByShiftNo(TreatmentResource model) { return client.GetDepartmentIDByShiftNo(model); }
        /// <summary>按科室、诊室、班次、星期获取排班医生</summary>
        public List<TreatmentResource> GetDoctorIDByShiftNo(TreatmentResource model) { return client.GetDoctorIDByShiftNo(model); }
    }
}
