using System;
using System.IO;
using System.Xml;

namespace NORTATRO.PELDEZA.Client.Common
{
    /// <summary>
    /// 本地配置 XmlConfig\system.config 的读写
    /// </summary>
    public static class LocalConfigHelper
    {
        private static readonly string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XmlConfig\\system.config");

        /// <summary>
        /// 读取配置值
        /// </summary>
        public static string SelectXMLValue(string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            return ((XmlElement)doc.SelectSingleNode("//add[@key='" + key + "']")).GetAttribute("value");
        }

        /// <summary>
        /// 更新配置值
        /// </summary>
        public static void UpdateXMLValue(string key, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            ((XmlElement)doc.SelectSingleNode("//add[@key='" + key + "']")).SetAttribute("value", value);
            doc.Save(filePath);
        }
    }
}
