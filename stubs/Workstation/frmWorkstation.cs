// 工作站窗口的替身：登录成功后由服务返回的 LibraryName/WindowsName 反射打开的一个普通窗体。
using System.Windows.Forms;

namespace NORTATRO.PELDEZA.Client.Workstation
{
    public class frmWorkstation : Form
    {
        public frmWorkstation()
        {
            Text = "分诊工作站";
        }
    }
}
