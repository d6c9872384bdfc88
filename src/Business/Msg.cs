using System.Windows.Forms;

namespace NORTATRO.PELDEZA.Client.Business
{
    /// <summary>
    /// 提示框
    /// </summary>
    public static class Msg
    {
        /// <summary>
        /// 信息提示
        /// </summary>
        public static void Show(string text)
        {
            Show(text, 1);
        }

        /// <summary>
        /// 提示，type 为 2 时为警告
        /// </summary>
        public static void Show(string text, int type)
        {
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, type == 2 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }
    }
}
