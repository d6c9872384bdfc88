/*
 * Wraps the service client for configuration lookups and adds integer parsing on top of the string
 * value.
 */
using System.Collections.Generic;
using NORTATRO.PELDEZA.Model;
using NORTATRO.PELDEZA.Model.PELDEZAService;

namespace NORTATRO.PELDEZA.Client.BFL
{
    /// <summary>
    /// 服务端配置
    /// </summary>
    public class ConfigsBFL
    {
        /// <summary>
        /// Each ConfigsBFL owns its own client, so callers that create one per lookup also create a
        /// client per lookup.
        /// </summary>
        private PELDEZAServiceClient client = new PELDEZAServiceClient();

        /// <summary>获取配置值（科室无配置时取全局配置）</summary>
        public string GetStrConfig(string code, string departmentId) { return client.GetStrConfig(code, departmentId); }

        /// <summary>获取整数配置值，无配置时为0</summary>
        public int GetConfigIntValue(string code, string departmentId)
        {
            // A value that is not an integer, whether null, empty or text like "1.5", gives 0, so
            // a missing setting cannot be told apart from one set to 0; "1" gives 1.
            int value;
            return int.TryParse(GetStrConfig(code, departmentId), out value) ? value : 0;
        }

        /// <summary>获取当前班次</summary>
        public List<Shift> GetShiftNo() { return client.GetShiftNo(); }
    }
}
