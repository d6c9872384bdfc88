/*
 * Reads and writes the value attribute of add elements, matched by key, in XmlConfig\system.config
 * under the application base directory, loading the whole file on every call. The protected
 * variants store Base64 text of DPAPI output that is bound to the current Windows user, so only
 * that user can read the value back.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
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
            // The key is placed directly inside the XPath. If no element matches, SelectSingleNode
            // returns null and the cast call throws NullReferenceException. An element that has no
            // value attribute gives an empty string.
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

        /// <summary>
        /// 读取按当前 Windows 用户加密保存的配置值，为空、未加密或无法解密时返回空
        /// </summary>
        public static string SelectXMLProtectedValue(string key)
        {
            try
            {
                // The value is read, Base64-decoded, unprotected without extra entropy, and then
                // decoded as UTF-8. Text that is not Base64, such as an old plain-text password,
                // raises FormatException. Base64 that is not DPAPI data for this user raises
                // CryptographicException. A missing key still throws, because that exception is
                // not caught.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(SelectXMLValue(key)), null, DataProtectionScope.CurrentUser));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 按当前 Windows 用户加密后更新配置值
        /// </summary>
        public static void UpdateXMLProtectedValue(string key, string value)
        {
            // The value is protected with no entropy and CurrentUser scope, as
            // SelectXMLProtectedValue expects, then Base64-encoded so the bytes fit in an XML
            // attribute.
            UpdateXMLValue(key, Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser)));
        }
    }
}
