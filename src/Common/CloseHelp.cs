using System;

namespace NORTATRO.PELDEZA.Client.Common
{
    /// <summary>
    /// 关闭程序
    /// </summary>
    public static class CloseHelp
    {
        /// <summary>
        /// 结束进程，隐藏的登录窗口和心跳计时器不再保留进程
        /// </summary>
        public static void Close()
        {
            Environment.Exit(0);
        }
    }
}
