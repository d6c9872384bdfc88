// 商业控件库 DevComponents.DotNetBar 的替身：只有登录窗口用到的成员，每个控件派生自它所代替的 Windows Forms 控件。
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eCornerType { Square }
    public enum eDotNetBarStyle { }
    public enum eStyle { }

    /// <summary>控件的边框/背景样式</summary>
    public class ElementStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
    }

    /// <summary>窗体，TitleText 即标题栏文字</summary>
    public class Office2007Form : Form
    {
        public string TitleText { get { return Text; } set { Text = value; } }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    /// <summary>全局样式，替身中不改变外观</summary>
    public class StyleManager : Component
    {
        public StyleManager(IContainer container) { container.Add(this); }
        public eStyle ManagerStyle { get; set; }
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public struct MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor) { CanvasColor = canvasColor; BaseColor = baseColor; }
        public Color CanvasColor { get; }
        public Color BaseColor { get; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>下拉框：自绘各项文字，未选择时显示水印</summary>
    public class ComboBoxEx : ComboBox
    {
        public bool WatermarkEnabled { get; set; } = true;
        public string WatermarkText { get; set; }
        public eDotNetBarStyle Style { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            string text = e.Index >= 0 ? GetItemText(Items[e.Index]) : WatermarkEnabled ? WatermarkText : "";
            TextRenderer.DrawText(e.Graphics, text, Font, e.Bounds, e.Index >= 0 ? e.ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }

    /// <summary>文本框：PreventEnterBeep 时回车不响铃</summary>
    public class TextBoxX : TextBox
    {
        /// <summary>
        /// Border and DisabledBackColor are only stored in this stub and never used in drawing,
        /// unlike the library's TextBoxX, which paints its border and its disabled background from
        /// them.
        /// </summary>
        public ElementStyle Border { get; } = new ElementStyle();
        public Color DisabledBackColor { get; set; }
        public bool PreventEnterBeep { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = PreventEnterBeep && e.KeyChar == '\r';
            base.OnKeyPress(e);
        }
    }

    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
    }
}
