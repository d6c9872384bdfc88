/*
 * Starts the login client: it reads the executable's app settings, may enforce a single running
 * instance with a named mutex, may hand off to an updater executable, then runs one form. When
 * "loginMoreOpen" is "1", a second start shows a message and exits with code 1. A first argument
 * of "synchronization" runs frmSynchronization instead of frmLogin.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NORTATRO.PELDEZA.Client.Business;

namespace NORTATRO.PELDEZA.Client.Login
{
    static class Program
    {
        /// <summary>
        /// 单实例互斥体，在程序运行期间一直持有
        /// </summary>
        static Mutex mutex;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] parameter)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            if (config.AppSettings.Settings["loginMoreOpen"].Value == "1")
            {
                bool isCreatedNew;
                mutex = new Mutex(true, Process.GetCurrentProcess().ProcessName, out isCreatedNew);
                if (!isCreatedNew)
                {
                    Msg.Show("程序已运行，如需登录，请在呼叫窗口点击切换账号重新登录！");
                    Environment.Exit(1);
                }
            }

            if (File.Exists(Application.StartupPath + "\\NORTATRO.PELDEZA.Update.exe"))
            {
                if (config.AppSettings.Settings["updateFalg"].Value == "1")
                {
                    // The updater receives the same command-line arguments, each quoted, and this copy
                    // exits with code 0 so only the updater continues.
                    Process.Start(Application.StartupPath + "\\NORTATRO.PELDEZA.Update.exe", string.Join(" ", parameter.Select(a => "\"" + a + "\"")));
                    Environment.Exit(0);
                }
                else if (config.AppSettings.Settings["updateFalg"].Value == "2")
                {

                }
                else
                {
                    // Any other value stores "1" in that file; this run still opens a form,
                    // because config was already loaded before the write.
                    UpdateConfig(Application.StartupPath + "\\XmlConfig\\system.config", "updateFalg", "1");
                }
            }

            //同步医生上班
            if (parameter.Length > 0 && parameter[0] == "synchronization")
            {
                Application.Run(new frmSynchronization());
                return;
            }
            Application.Run(new frmLogin(parameter));
        }
        /// <summary>
        /// 更新配置文件中的升级方式
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        private static void UpdateConfig(string filePath, string name, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            // Selects the first add element with a matching key, e.g. name "updateFalg" matches
            // key='updateFalg', then sets its value attribute and saves over the same file.
            XmlElement element = (XmlElement)doc.SelectSingleNode("//add[@key='" + name + "']");
            element.SetAttribute("value", value);
            doc.Save(filePath);
        }
    }
}
