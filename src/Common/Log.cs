/*
 * Appends one timestamped line to Debug.log in the application directory, creating the file if it
 * is absent and opening and closing it on each call.
 */
using System;
using System.IO;

namespace NORTATRO.PELDEZA.Client.Common
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// 在程序目录的 Debug.log 中追加一行带时间的日志
        /// </summary>
        public static void Debug(string text)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Debug.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
        }
    }
}
