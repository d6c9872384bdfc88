// WPF 的替身：Mono 没有 PresentationFramework，登录窗口的 Reflect 方法没有它就无法编译执行。只有 Window.ShowDialog。
namespace System.Windows
{
    public class Window
    {
        public bool? ShowDialog() { throw new NotSupportedException("WPF"); }
    }
}
