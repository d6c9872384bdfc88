/*
 * Tests the login program against a PELDEZAService host running in this process. The tests drive
 * frmLogin through reflection on its private fields and handlers, and check results in the host's
 * console lines, which are captured in a StringWriter. While an action runs, a Windows Forms timer
 * ticking every 200 ms closes message boxes and the workstation window and records their text in
 * seen. The static constructor starts the host once. Each instance constructor restores
 * system.config and reloads data.xml. Parallel runs are disabled because tests share the console,
 * the host's static Data and Config. Scenarios that end the process run this assembly as a mono
 * child process in a temporary copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using NORTATRO.PELDEZA.Client.Common;
using Xunit;
using Service = PELDEZAService.PELDEZAService;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NORTATRO.PELDEZA.Client.Login.Tests
{
    /// <summary>
    /// 子进程入口：打印并关闭提示框，再运行登录程序的 Main（会结束进程的启动方式在子进程中测试）
    /// </summary>
    public static class Child
    {
        static void Main(string[] args)
        {
            // The timer starts before the entry point is invoked, because that Main blocks in its
            // message loop; done is always false, so the workstation is never closed, and each
            // dialog text goes to stdout for the parent to read.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) => CloseDialogs(Console.WriteLine, () => false);
            timer.Start();
            typeof(frmLogin).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// 记下并关闭打开的提示框；工作站窗口在 done() 为真时关闭，记为“工作站”。
        /// 窗体不交给终结器：Mono 在终结器中释放窗体时重新布局，会使进程崩溃
        /// </summary>
        public static void CloseDialogs(Action<string> seen, Func<bool> done)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // A form counts as a message box when its type has a private instance field named
                // msgbox_text, and that field's value is recorded as the box text.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                // Because && binds tighter than ||, message boxes are always closed, and the
                // workstation window is closed only when done() is true.
                if (text != null || form.Text == "分诊工作站" && done())
                {
                    seen(text == null ? "工作站" : (string)text.GetValue(form));
                    form.Close();
                    GC.SuppressFinalize(form);
                }
            }
        }
    }

    /// <summary>
    /// 登录程序的测试，服务替身在本进程中运行
    /// </summary>
    public class LoginTests
    {
        /// <summary>
        /// TrimEnd plus "/" leaves exactly one trailing slash, and all paths below are built with
        /// '/'.
        /// </summary>
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        /// <summary>
        /// A snapshot taken once when the type initializes; each test constructor writes it back so
        /// that local settings changed by one test do not carry into the next.
        /// </summary>
        static readonly string LocalConfig = File.ReadAllText(Base + "XmlConfig/system.config");
        static readonly StringWriter Output = new StringWriter();
        /// <summary>
        /// Every login form opened by any test is kept here, so Run can stop each one's timer; the
        /// list is static and keeps growing across tests.
        /// </summary>
        static readonly List<frmLogin> Forms = new List<frmLogin>();
        /// <summary>
        /// xUnit creates a new instance for each test, so seen starts empty in every test.
        /// </summary>
        readonly List<string> seen = new List<string>();

        static LoginTests()
        {
            // Output is redirected before the host opens, so its Login and UpdateClient lines are
            // captured from the first call.
            Console.SetOut(Output);
            Service.Open("http://localhost:8733/PELDEZAService", Base + "data.xml");
        }

        public LoginTests()
        {
            File.WriteAllText(Base + "XmlConfig/system.config", LocalConfig);
            // The host reads the static Data on every call, so replacing it here discards one
            // test's edits, such as changed configs, removed Shift rows or added schedules.
            Service.Data = XElement.Load(Base + "data.xml");
            // 本进程的 Application.StartupPath 是测试宿主的目录：入口的程序集改为从那里指向本目录
            string library = string.Concat(Application.StartupPath.Split('/').Skip(1).Select(d => "../")) + Base.Substring(1) + "NORTATRO.PELDEZA.Client.Workstation.dll";
            foreach (XElement entrance in Service.Data.Elements("Entrance")) entrance.SetAttributeValue("LibraryName", library);
            Output.GetStringBuilder().Clear();
            // The output and SessionID are cleared so that assertions using Config.SessionID see
            // only this test's login.
            Config.SessionID = null;
        }

        /// <summary>执行 action，期间记下并关闭提示框；工作站窗口在 done() 为真时关闭；之后停掉心跳，窗体不交给终结器</summary>
        void Run(Action action, Func<bool> done = null)
        {
            // The timer ticks only while the UI thread pumps messages, which happens inside the
            // dialogs and message loops that the action opens; by default, done always allows the
            // workstation to close.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) => Child.CloseDialogs(seen.Add, done ?? (() => true));
            timer.Start();
            // The finally block runs even when the action throws, and it stops the private timer
            // of every form opened so far, so heartbeat lines from earlier forms cannot show up in
            // later tests.
            try { action(); }
            finally { timer.Dispose(); Forms.ForEach(f => { Field<System.Windows.Forms.Timer>(f, "timer").Stop(); GC.SuppressFinalize(f); }); }
        }

        /// <summary>如程序启动时一样创建并显示登录窗口，加载后隐藏</summary>
        frmLogin Open()
        {
            var form = new frmLogin(new string[0]);
            Forms.Add(form);
            // Show runs the form's Load handling inside Run, so any prompt or auto-login during
            // load is closed and recorded.
            Run(() => { form.Show(); form.Hide(); });
            return form;
        }

        static T Field<T>(frmLogin form, string name)
        {
            // GetField returns null for an unknown name, so a wrong field name fails here with
            // NullReferenceException.
            return (T)typeof(frmLogin).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        void Click(frmLogin form, string handler, Func<bool> done = null)
        {
            // The handler is invoked with a null sender and EventArgs.Empty, as a click would
            // invoke it but without any UI input.
            Run(() => typeof(frmLogin).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }), done);
        }

        void Type(frmLogin form, string id, string password = null)
        {
            // Only the ID is set inside Run. The password is set afterwards, so it replaces any
            // password the form filled in for that ID.
            Run(() => Field<TextBox>(form, "txtLoginName").Text = id);
            if (password != null) Field<TextBox>(form, "txtLoginPwd").Text = password;
        }

        void Select(frmLogin form, string departmentId)
        {
            Run(() => Field<ComboBox>(form, "cbOrg").SelectedValue = departmentId);
        }

        static string[] Items(frmLogin form, string combo)
        {
            var box = Field<ComboBox>(form, combo);
            // GetItemText gives the displayed text according to the combo's DisplayMember, which
            // is why the expected arrays hold names and not IDs.
            return box.Items.Cast<object>().Select(box.GetItemText).ToArray();
        }

        /// <summary>工号、密码、科室、诊室</summary>
        static string[] Fields(frmLogin form)
        {
            // Indexes 0 to 3 are ID, password, department and room; a combo with no selection
            // gives null.
            return new[] { Field<TextBox>(form, "txtLoginName").Text, Field<TextBox>(form, "txtLoginPwd").Text, (string)Field<ComboBox>(form, "cbOrg").SelectedValue, (string)Field<ComboBox>(form, "cbRoom").SelectedValue };
        }

        static void Local(params string[] pairs)
        {
            // The pairs alternate key and value, so an odd count throws IndexOutOfRangeException
            // on the last key.
            for (int i = 0; i < pairs.Length; i += 2) LocalConfigHelper.UpdateXMLValue(pairs[i], pairs[i + 1]);
        }

        static void SetConfig(string code, string value)
        {
            // Single requires data.xml to hold exactly one Config element with that code, whatever
            // its DepartmentID.
            Service.Data.Elements("Config").Single(e => (string)e.Attribute("Code") == code).SetAttributeValue("Value", value);
        }

        static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 300 times at 100 ms, about 30 seconds, then evaluates the condition once
            // more so the result reflects the final state.
            for (int i = 0; i < 300 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        /// <summary>把测试目录复制到临时目录，并改写其中的本地配置</summary>
        static string Copy(params string[] pairs)
        {
            // Each call gets its own directory, so child processes never share a system.config;
            // every file under Base is copied, keeping subfolders.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            foreach (string file in Directory.GetFiles(Base, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dir + file.Substring(Base.Length)));
                File.Copy(file, dir + file.Substring(Base.Length));
            }
            XDocument config = XDocument.Load(dir + "XmlConfig/system.config");
            // Each key given must appear exactly once in the copied config, or Single throws.
            for (int i = 0; i < pairs.Length; i += 2) config.Root.Elements().Single(e => (string)e.Attribute("key") == pairs[i]).SetAttributeValue("value", pairs[i + 1]);
            config.Save(dir + "XmlConfig/system.config");
            return dir;
        }

        /// <summary>在 dir 中以子进程启动登录程序</summary>
        static Process Start(string dir, string args)
        {
            // Standard output is redirected so the parent can read the dialog texts that the child
            // prints.
            return Process.Start(new ProcessStartInfo("mono", "\"" + dir + "NORTATRO.PELDEZA.Client.Login.Tests.exe\" " + args) { UseShellExecute = false, RedirectStandardOutput = true });
        }

        [Fact]
        public void 打开登录窗口_皮肤配置为3时用前景图2()
        {
            // The 1x1 and 2x2 sizes tell the two background bitmaps apart; skin config 0200010 is
            // changed to "3" only before the second Open.
            Assert.Equal(new Size(1, 1), Open().BackgroundImage.Size);
            SetConfig("0200010", "3");
            Assert.Equal(new Size(2, 2), Open().BackgroundImage.Size);
            Assert.Empty(seen);
        }

        [Fact]
        public void 输入工号_医生列出其科室_护士为分诊管理_未知工号清空()
        {
            // The protected password is saved for LastDocId 1001, so typing 1001 fills it in and
            // typing 2001 leaves the password empty.
            Local("LastDocId", "1001");
            LocalConfigHelper.UpdateXMLProtectedValue("LastPwd", "123");
            var form = Open();
            Type(form, "1001");
            Assert.Equal(new[] { "内科", "外科" }, Items(form, "cbOrg"));
            Assert.Equal("123", Field<TextBox>(form, "txtLoginPwd").Text);
            Type(form, "2001");
            Assert.Equal(new[] { "分诊管理" }, Items(form, "cbOrg"));
            Assert.Equal("", Field<TextBox>(form, "txtLoginPwd").Text);
            Type(form, "9999");
            Assert.Empty(Items(form, "cbOrg"));
            Assert.Empty(Items(form, "cbRoom"));
            Assert.Empty(seen);
        }

        [Fact]
        public void 选择科室_列出叫号诊室并选中绑定或记住的诊室()
        {
            // The bound room R02 is selected among the 内科 rooms. Once the binding is cleared and
            // the remembered values are set, selecting 0101 again picks LastRoomId.
            Local("BingRoomId", "R02");
            var form = Open();
            Type(form, "1001");
            Assert.Equal(new[] { "内科一诊室", "内科二诊室" }, Items(form, "cbRoom"));
            Assert.Equal("R02", Fields(form)[3]);
            Select(form, "0102");
            Assert.Equal(new[] { "外科一诊室" }, Items(form, "cbRoom"));
            Local("BingRoomId", "", "IsRememb", "true", "LastDocId", "1001", "LastRoomId", "R02");
            Select(form, "0101");
            Assert.Equal("R02", Fields(form)[3]);
            Assert.Empty(seen);
        }

        [Fact]
        public void 登录_保存本地设置并打开服务指定的工作站()
        {
            var form = Open();
            Type(form, "1001", "123");
            Select(form, "0102");
            Click(form, "btnOK_Click");
            Assert.Equal(new[] { "工作站" }, seen);
            // The stub prints "Login id department room session message"; on success Msg is null
            // and prints as nothing, hence the trailing space after the session ID.
            Assert.Contains("Login 1001 0102 R04 " + Config.SessionID + " ", Output.ToString());
            Assert.Equal("R04", LocalConfigHelper.SelectXMLValue("BingRoomId"));
            Assert.False(form.Visible);
        }

        [Fact]
        public void 登录_无科室无诊室或密码错误时提示()
        {
            var form = Open();
            // The first click, with nothing typed, gives the department prompt, and the wrong
            // password 000 gives the service's message. Setting CallItem to 0 on R04 leaves 外科
            // without a listed room, which gives the room prompt, in that order.
            Click(form, "btnOK_Click");
            Type(form, "1001", "000");
            Click(form, "btnOK_Click");
            Service.Data.Elements("Room").Single(e => (string)e.Attribute("RoomID") == "R04").SetAttributeValue("CallItem", "0");
            Select(form, "0102");
            Click(form, "btnOK_Click");
            Assert.Equal(new[] { "请选择科室，如无科室可选，请检查用户编码是否有误！", "工号或密码错误，请重新输入！", "请选择诊室，如无诊室可选，请联系管理员进行分配！" }, seen);
        }

        [Fact]
        public void 工作站打开期间_每10秒上报在线()
        {
            var form = Open();
            Type(form, "1001", "123");
            // Debug.log is deleted so the final assertion sees only this run's heartbeat line.
            File.Delete(Base + "Debug.log");
            DateTime deadline = DateTime.Now.AddSeconds(30);
            // The workstation is closed only once an UpdateClient line has appeared or 30 seconds
            // have passed, so the heartbeat timer gets to fire while the workstation is open. No
            // department was selected, so the report shows 0101 and R01.
            Click(form, "btnOK_Click", () => Output.ToString().Contains("UpdateClient") || DateTime.Now > deadline);
            Assert.Contains("UpdateClient 1001 0101 R01 " + Config.SessionID, Output.ToString());
            Assert.Contains("UpdateClient():EmployeeID:1001,DepartmentID:0101,RoomID:R01", File.ReadAllText(Base + "Debug.log"));
        }

        [Fact]
        public void 记住密码与自动登录_保存后下次启动带回并自动登录()
        {
            var form = Open();
            var remember = Field<CheckBox>(form, "chkRememb");
            var auto = Field<CheckBox>(form, "chkAutologin");
            // Checking auto-login also checks remember-password, and unchecking remember-password
            // clears auto-login.
            auto.Checked = true;
            Assert.True(remember.Checked);
            remember.Checked = false;
            Assert.False(auto.Checked);
            auto.Checked = true;
            Type(form, "1001", "123");
            Select(form, "0102");
            Click(form, "btnOK_Click");
            // The saved password must differ from the plain text, because it is stored protected.
            Assert.NotEqual("123", LocalConfigHelper.SelectXMLValue("LastPwd"));
            seen.Clear();
            // The second form logs in by itself during load, which the recorded workstation shows,
            // and restores all four fields.
            var next = Open();
            Assert.Equal(new[] { "工作站" }, seen);
            Assert.Equal(new[] { "1001", "123", "0102", "R04" }, Fields(next));
            // 用户逐字输入工号时不自动登录
            seen.Clear();
            var box = Field<TextBox>(next, "txtLoginName");
            // With focus on the box, the ID is set one character at a time as typing would set it;
            // no workstation may appear for the partial IDs.
            Run(() => { next.Show(); box.Focus(); foreach (string id in new[] { "2", "20", "200", "2001" }) box.Text = id; });
            Assert.Empty(seen);
        }

        [Fact]
        public void 按班次开机登录_由排班带出医生科室诊室()
        {
            // Config 0200030 set to "0" enables shift login, and the schedule's 0101/R01 replace
            // the remembered department 0102 and room R01.
            SetConfig("0200030", "0");
            Local("IsRememb", "true", "LastDocId", "1001", "LastDeptId", "0102", "LastRoomId", "R01");
            var form = Open();
            Assert.Empty(seen);
            Assert.Equal(new[] { "1001", "123", "0101", "R01" }, Fields(form));
            // 不当班的员工不带出密码
            Type(form, "2001");
            Assert.Equal("", Fields(form)[1]);
            // 当前时间没有班次时照常打开
            Service.Data.Elements("Shift").Remove();
            Assert.Equal(new[] { "1001", "" }, Fields(Open()).Take(2));
        }

        [Fact]
        public void 取消_结束程序()
        {
            using (Process child = Start(Copy(), ""))
            {
                // timeout limits the wait to 60 seconds; xdotool waits for a visible window whose
                // name contains " --> " and clicks at fixed coordinates in it. An exit code of 0
                // is then expected from the child.
                Process.Start("timeout", "60 xdotool search --sync --onlyvisible --name \" --> \" mousemove --window %1 417 325 click 1").WaitForExit();
                Assert.True(child.WaitForExit(30000));
                Assert.Equal(0, child.ExitCode);
            }
        }

        [Fact]
        public void 同步医生上班_登录当天排班医生_无员工或诊室的跳过()
        {
            string today = new CultureInfo("zh-CN").DateTimeFormat.GetDayName(DateTime.Now.DayOfWeek);
            // Adds two of today's schedule rows that must be skipped: 9999 has no employee record,
            // and H999 has no matching room in 0102.
            Service.Data.Add(new XElement("TreatmentResource", new XAttribute("DoctorID", "9999"), new XAttribute("DepartmentID", "0101"), new XAttribute("RoomID", "H101"), new XAttribute("ShiftNo", "1"), new XAttribute("Week", today)),
                new XElement("TreatmentResource", new XAttribute("DoctorID", "1001"), new XAttribute("DepartmentID", "0102"), new XAttribute("RoomID", "H999"), new XAttribute("ShiftNo", "1"), new XAttribute("Week", today)));
            using (Process child = Start(Copy("synchronizationTime", "1"), "synchronization"))
            {
                // At least two Login lines for 1001/0101/R01 show that synchronization ran more
                // than once before the child is killed.
                Assert.True(WaitFor(() => Output.ToString().Split('\n').Count(l => l.StartsWith("Login 1001 0101 R01 ")) >= 2));
                child.Kill();
            }
            Assert.DoesNotContain("Login 9999", Output.ToString());
            Assert.DoesNotContain("Login 1001 0102", Output.ToString());
        }

        [Fact]
        public void HIS单点登录_验证码正确时按HIS诊室登录()
        {
            // The argument after "x" is a pipe-separated code, ID, department and HIS room; H201
            // in 0102 maps to room R04.
            using (Process child = Start(Copy(), "x HIS2026|1001|0102|H201"))
            {
                Assert.True(WaitFor(() => Output.ToString().Contains("Login 1001 0102 R04 ")));
                child.Kill();
            }
        }

        [Fact]
        public void HIS单点登录_验证码错误或账号科室不符时提示并退出()
        {
            foreach (var run in new[] { new[] { "x BAD|1001|0101|H101", "非法验证登陆无效，请查看验证码。" }, new[] { "x HIS2026|1001|0103|H101", "请输入正确的，账号科室，请检查后重输。" } })
            {
                using (Process child = Start(Copy(), run[0]))
                {
                    Assert.True(child.WaitForExit(30000));
                    // The first line of the child's output is the text of the dialog that its
                    // timer closed.
                    Assert.Equal(run[1], child.StandardOutput.ReadLine());
                }
            }
            Assert.DoesNotContain("Login", Output.ToString());
        }

        [Fact]
        public void 有升级程序时_交给升级程序_或把升级方式改为1并打开登录窗口()
        {
            // With updateFalg "1", the fake updater receives the child's arguments and the child
            // exits with 0. With "0", the flag is rewritten to "1", the login window stays open
            // and the updater never runs.
            foreach (string flag in new[] { "1", "0" })
            {
                string dir = Copy("updateFalg", flag);
                // The fake updater is a shell script that writes its arguments to a file named
                // updated.
                File.WriteAllText(dir + "NORTATRO.PELDEZA.Update.exe", "#!/bin/sh\necho \"$@\" > " + dir + "updated\n");
                Process.Start("chmod", "+x " + dir + "NORTATRO.PELDEZA.Update.exe").WaitForExit();
                using (Process child = Start(dir, "a b"))
                {
                    if (flag == "1")
                    {
                        Assert.True(child.WaitForExit(30000));
                        Assert.Equal(0, child.ExitCode);
                        Assert.True(WaitFor(() => File.Exists(dir + "updated")));
                        Assert.Equal("a b", File.ReadAllText(dir + "updated").Trim());
                    }
                    else
                    {
                        Assert.True(WaitFor(() => File.ReadAllText(dir + "XmlConfig/system.config").Contains("key=\"updateFalg\" value=\"1\"")));
                        Assert.False(child.HasExited);
                        child.Kill();
                        Assert.False(File.Exists(dir + "updated"));
                    }
                }
            }
        }
    }
}
