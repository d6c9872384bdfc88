/*
 * Runs the login screen of a triage client and, after a successful login, opens the work window.
 * An employee ID, password, department and room are filled in from one of four sources: a
 * pipe-delimited command-line argument, locally saved XML settings, today's shift schedule, or
 * what the user types. Typing an ID fires txtLoginName_TextChanged, which loads the departments
 * into cbOrg. Binding a department fires cbOrg_SelectedIndexChanged, which loads the rooms into
 * cbRoom and sets DepType. btnOK_Click copies the choices into the static Config, saves settings
 * through SetXml and calls the login service. On success, Reflect loads the window type the
 * service names from an assembly file and shows it modally. While that window is open, a timer
 * reports the session every ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using NORTATRO.PELDEZA.Client.BFL;
using NORTATRO.PELDEZA.Client.Business;
using NORTATRO.PELDEZA.Model;
using NORTATRO.PELDEZA.Model.PELDEZAService;
using NORTATRO.PELDEZA.Model.View;
using NORTATRO.PELDEZA.Client.Common;
using System.Reflection;


namespace NORTATRO.PELDEZA.Client.Login
{
    /// <summary>
    /// 登陆界面
    /// </summary>
    public class frmLogin : Office2007Form
    {
        /// <summary>
        /// Holds the second command-line argument split on '|'. Load reads four entries in order: a
        /// code compared with a config string, the employee ID, the department ID and the room ID.
        /// It stays null when fewer than two arguments are passed, and then the parameter login
        /// path is skipped.
        /// </summary>
        private string[] Parameters;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnOK;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbOrg;
        private DevComponents.DotNetBar.Controls.TextBoxX txtLoginName;
        private DevComponents.DotNetBar.Controls.TextBoxX txtLoginPwd;
        private LabelX labelX1;
        private LabelX labelX2;
        private LabelX labelX3;
        private LabelX labelX4;
        private LabelX labelX5;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbRoom;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkRememb;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkAutologin;
        private StyleManager styleManager1;
        private LoginBFL loginBFL = new LoginBFL();
        private ConfigsBFL oCBfl = new ConfigsBFL();
        private TreatmentResourceBFL oTBfl = new TreatmentResourceBFL();
        /// <summary>
        /// Ticks every 10000 ms. It is started only in Reflect, after a successful login, and
        /// drives timer_Tick.
        /// </summary>
        private Timer timer = new Timer { Interval = 10000 }; 
        /// <summary>
        /// Doctor departments from the last ID lookup. cbOrg_SelectedIndexChanged reads
        /// DepartmentType from the entry matching the selection.
        /// </summary>
        List<V_Employee_Department> departmentList = new List<V_Employee_Department>();
        /// <summary>
        /// The full, unfiltered room list of the selected department. btnOK_Click finds the chosen
        /// room here, while cbRoom shows only the rooms with CallItem == 1.
        /// </summary>
        List<Room> roomList = new List<Room>();
        /// <summary>
        /// Set to "2" when the first department record has EmployeeType "02", to "1" otherwise, and
        /// to empty when the ID has no records. Only "1" makes cbOrg_SelectedIndexChanged load
        /// rooms.
        /// </summary>
        string EmployeeType = string.Empty;
        /// <summary>
        /// -1 means no room is required: btnOK_Click skips the room checks and logs in with
        /// EmployeeType "02". Any other value is the department's DepartmentType, and the login
        /// uses "01".
        /// </summary>
        int DepType = -1;
        string ShiftNo = null;
        /// <summary>
        /// On-duty doctor entries found by GetDoctorInfo. They prefill the ID, password, department
        /// and room when shift filling is enabled.
        /// </summary>
        List<TreatmentResource> TreatmentResourceList = new List<TreatmentResource>();
        /// <summary>
        /// One shared query object. GetDoctorInfo sets RoomID on it, and cbOrg_SelectedIndexChanged
        /// sets DepartmentID and HisRoomNo, so values left by one call remain for the next.
        /// </summary>
        Room room = new Room();
        /// <summary>
        /// Filled only on the command-line path. BindDeptByDocId filters it.
        /// </summary>
        List<Employee> EmployeeList = new List<Employee>();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public frmLogin(string[] parameter)
        {
            try
            {
                //填入标识
                if (parameter != null)
                {
                    // Only the second argument is used. For example, "k|1001|D01|R05" gives
                    // Parameters {"k","1001","D01","R05"}.
                    if (parameter.Count() > 1)
                    {
                        Parameters = parameter[1].Split('|');
                    }
                }
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The error is shown and then rethrown, so the caller that creates the form still
                // sees the failure.
                MessageBox.Show(ex.ToString());
                throw;
            }           
        }

        /// <summary>
        /// 加载时绑定科室信息列表
        /// </summary>
        private void frmLogin_Load(object sender, EventArgs e)
        {
            if (Parameters != null)
            {
                // Requires Parameters to have at least four entries. If the first entry does not
                // match the config string, the application exits.
                if (oCBfl.GetStrConfig("0200020", "") == Parameters[0])
                {//Parameters[0] 验证码
                    // Loaded before the ID text is set, because setting Text fires
                    // txtLoginName_TextChanged. BindDeptByDocId then replaces cbOrg's list with
                    // the entries from this list.
                    EmployeeList = loginBFL.GetEmployeeListByEmployeeId(new Employee() { DoctorID = Parameters[1] });
                    this.txtLoginName.Text = Parameters[1];
                    //绑定科室
                    BindDeptByDocId();
                    //绑定hisroomId下的诊室
                    BindRoomByHISId();
                    this.cbOrg.SelectedValue = Parameters[2];//科室
                    Room model = new Room()
                    {
                        RoomID = Parameters[3]//诊室id
                    };
                    // Maps the room ID passed in to a RoomID through the service before selecting
                    // it.
                    this.cbRoom.SelectedValue = loginBFL.GetByCallRoomId(model).RoomID;
                    //登陆
                    var list = EmployeeList.Where(a=>a.DoctorID ==Parameters[1] && a.DepartmentID == Parameters[2]).ToList();
                    // No employee with that ID in that department: a message is shown and the
                    // application exits.
                    if (list == null || list.Count == 0)
                    {
                        MessageBox.Show("请输入正确的，账号科室，请检查后重输。");
                        Application.Exit();
                        return;
                    }
                    // The password comes from the employee record, and the login is then triggered
                    // directly with null sender and args.
                    this.txtLoginPwd.Text = list[0].Password;
                    btnOK_Click(null, null);
                }
                else
                {
                    MessageBox.Show("非法验证登陆无效，请查看验证码。");
                    Application.Exit();
                }
            }

            #region HIS单点接入，皮肤设置，开机登录处理
            // A config value equal to 3 selects the alternate background image.
            if (oCBfl.GetConfigIntValue("0200010","") == 3)
            {
                this.BackgroundImage = Properties.Resources.前景图2;
            }
            //自动登录设置
            if (LocalConfigHelper.SelectXMLValue("IsAutologin") == "true")
            {
                // Checking this box also checks chkRememb, through chkAutologin_CheckedChanged.
                chkAutologin.Checked = true;
            }
            //自动获取当班时间段及医生工号-开机登录处理
            if (Config.GetIsEnabledShift(Config.LoginDepID) == "0")
            {
                // The shift number is null when the service returns no shifts.
                ShiftNo = oCBfl.GetShiftNo().FirstOrDefault()?.ShiftNo;
                // Runs before the ID is set so that txtLoginName_TextChanged can already see
                // TreatmentResourceList.
                GetDoctorInfo();
                if (TreatmentResourceList.Count > 0)
                {
                    txtLoginName.Text = TreatmentResourceList.FirstOrDefault().DoctorID;
                }
            }
            //记住信息
            if (LocalConfigHelper.SelectXMLValue("IsRememb") == "true")
            {
                chkRememb.Checked = true;
                // Assigned after the shift doctor ID, so a remembered ID wins. Setting the text
                // fires txtLoginName_TextChanged again.
                txtLoginName.Text = LocalConfigHelper.SelectXMLValue("LastDocId");
            }
            #endregion
        }

        /// <summary>
        /// 绑定科室
        /// </summary>
        void BindDeptByDocId()
        {
            // Keeps only the entries whose DoctorID equals the current ID text.
            this.cbOrg.DataSource = this.EmployeeList.Where(d=> d.DoctorID == this.txtLoginName.Text).ToList();
            this.cbOrg.DisplayMember = "DepartmentName";
            this.cbOrg.ValueMember = "DepartmentID";
        }
        /// <summary>
        /// 获取下拉框里的科室id
        /// </summary>
        void getDoctorDepartment()
        {
            // Selecting each index fires cbOrg_SelectedIndexChanged for every item and leaves the
            // last item selected. The local depid value is not kept.
            for (int i = 0; i < cbOrg.Items.Count; i++)
            {
                cbOrg.SelectedIndex = i;
                string depid = this.cbOrg.Text;//获取科室
            }
        }
        /// <summary>
        /// 绑定诊室/号源
        /// </summary>
        void BindRoomByHISId()
        {
            // Shows only the callable rooms, CallItem == 1. During Load this list may still be
            // empty.
            this.cbRoom.DataSource = this.roomList.Where(x => x.CallItem == 1).ToList();
            this.cbRoom.ValueMember = "RoomID";
            this.cbRoom.DisplayMember = "RoomName";
        }
        /// <summary>
        /// 输入工号事件
        /// </summary>
        private void txtLoginName_TextChanged(object sender, EventArgs e)
        {

            try
            {
                cbRoom.WatermarkEnabled = true;
                string userId = this.txtLoginName.Text.Trim();
                //记密码信息的人
                if (userId != LocalConfigHelper.SelectXMLValue("LastDocId"))
                {
                    // The password field is cleared unless the ID equals the remembered LastDocId.
                    // In that case it is restored from the protected LastPwd value.
                    this.txtLoginPwd.Text = string.Empty;
                }
                else
                {
                    this.txtLoginPwd.Text = LocalConfigHelper.SelectXMLProtectedValue("LastPwd");
                }

                //自动填入当班医生的密码
                if (Config.GetIsEnabledShift(Config.LoginDepID) == "0" && TreatmentResourceList.Any(a => a.DoctorID == this.txtLoginName.Text))
                {
                    // With shift filling on, an on-duty doctor's password is taken from the
                    // employee record, replacing any remembered value.
                    Employee model = new Employee();
                    model.DoctorID = this.txtLoginName.Text;
                    List<Employee> result = loginBFL.GetEmployeeListByEmployeeId(model);
                    if (result.Count > 0)
                    {
                        this.txtLoginPwd.Text = result.FirstOrDefault().Password;
                    }
                }

                // The department records for the ID decide the employee type and the contents of
                // cbOrg.
                var records = this.loginBFL.GetDepListByEmployeeId(new Param() { EmployeeID = userId });
                if (records.Count > 0)
                {
                    if (records[0].EmployeeType == "02")//护士
                    {
                        EmployeeType = "2";
                        Config.EmployeeType = "02";

                        // ValueMember is set before DataSource, and EmployeeType is set earlier
                        // still, because binding selects the first item and fires
                        // cbOrg_SelectedIndexChanged. The handler needs both to be in place.
                        this.cbOrg.ValueMember = "DepartmentID";
                        this.cbOrg.DisplayMember = "DepartmentName";
                        // Nurses get one fixed department entry. Because EmployeeType is "2", no
                        // rooms load, DepType becomes -1 and the login is sent as "02".
                        this.cbOrg.DataSource = new List<V_Employee_Department>(){new V_Employee_Department()
                        {//科室
                            DepartmentID = records[0].DepartmentID,
                            DepartmentName =  "分诊管理"
                        }};
                    }
                    else
                    {
                        EmployeeType = "1";
                        Config.EmployeeType = "01";
                        // Records with an empty DepartmentID are dropped, so they never appear as
                        // choices.
                        departmentList = records.Where(a => !string.IsNullOrEmpty(a.DepartmentID)).ToList();
                        this.cbOrg.ValueMember = "DepartmentID";
                        this.cbOrg.DisplayMember = "DepartmentName";
                        this.cbOrg.DataSource = departmentList;//科室
                    }
                    // These Config values are later read by btnOK_Click, SetXml and timer_Tick.
                    Config.LoginID = userId;//工号
                    Config.LoginName = records[0].DoctorName;//医生姓名
                    Config.Title = records[0].DoctorTitle;//医生职称

                    if (LocalConfigHelper.SelectXMLValue("IsRememb") == "true")
                    {
                        //当将输入的医生编码存储时进行绑定科室,否则绑定绑定科室
                        if (userId == LocalConfigHelper.SelectXMLValue("LastDocId"))
                        {
                            //绑定科室
                            this.cbOrg.SelectedValue = LocalConfigHelper.SelectXMLValue("LastDeptId");
                        }
                        //自动填入科室
                        if (Config.GetIsEnabledShift(Config.LoginDepID) ==  "0")
                        {
                            // With shift filling on, the duty department overrides the remembered
                            // one.
                            if (TreatmentResourceList.Count > 0)
                                cbOrg.SelectedValue = TreatmentResourceList.FirstOrDefault().DepartmentID;
                        }
                    }
                    else
                    {
                        // Without "remember me", the last bound department is restored only for
                        // doctors, and only if that ID is still in the list.
                        if (records[0].EmployeeType != "02" && departmentList.Any(a => a.DepartmentID == LocalConfigHelper.SelectXMLValue("BingDeptId")))
                        {
                            this.cbOrg.SelectedValue = LocalConfigHelper.SelectXMLValue("BingDeptId");
                        }
                    }
                }
                else
                {
                    // For an unknown ID, both lists are cleared. The empty EmployeeType sends
                    // cbOrg_SelectedIndexChanged into its no-room branch.
                    EmployeeType = string.Empty;
                    this.cbOrg.DataSource = new List<V_Employee_Department>();
                    this.cbOrg.ValueMember = "DepartmentID";
                    this.cbOrg.DisplayMember = "DepartmentName";

                    //绑定诊室/号源
                    this.cbRoom.DataSource = new List<Room>();
                    this.cbRoom.ValueMember = "RoomID";
                    this.cbRoom.DisplayMember = "RoomName";//科室
                }

                //用户输入工号时不自动登录
                if (LocalConfigHelper.SelectXMLValue("IsAutologin") == "true" && !this.txtLoginName.Focused)
                {
                    // Auto-login fires only when the text was set by code, such as Load, and not
                    // while the user is typing in the box.
                    btnOK_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown but not rethrown, so the form stays open.
                MessageBox.Show(ex.ToString());
            }          
        }

        /// <summary>
        /// 选择科室事件
        /// </summary>
        private void cbOrg_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (EmployeeType == "1")
            {
                // SelectedValue is null when the list is empty.
                if (null == this.cbOrg.SelectedValue)
                {
                    return;
                }
                // roomList is replaced on every department change.
                this.roomList = this.loginBFL.GetRoomListByDepartmentId(new Param() { DepartmentID = this.cbOrg.SelectedValue.ToString() });
                //绑定诊室/号源
                if (roomList.Count > 0)
                {
                    this.cbRoom.ValueMember = "RoomID";
                    this.cbRoom.DisplayMember = "RoomName";
                    this.cbRoom.DataSource = roomList.Where(x => x.CallItem == 1).ToList();
                    if (LocalConfigHelper.SelectXMLValue("IsRememb") == "true")
                    {
                        if (this.txtLoginName.Text == LocalConfigHelper.SelectXMLValue("LastDocId"))
                        {
                            // Restores the remembered room only for the remembered ID.
                            this.cbRoom.SelectedValue = LocalConfigHelper.SelectXMLValue("LastRoomId");
                        }
                        //自动填入诊室/号源
                        if (Config.GetIsEnabledShift(Config.LoginDepID) == "0")
                        {
                            if (TreatmentResourceList.Count > 0)
                            {
                                // Maps the duty entry's room number to a local RoomID through the
                                // shared room object.
                                room.DepartmentID = TreatmentResourceList.FirstOrDefault().DepartmentID;
                                room.HisRoomNo = TreatmentResourceList.FirstOrDefault().RoomID;
                                Room hisRoom = loginBFL.GetRoomIDByHisRoomNo(room).FirstOrDefault();
                                if (hisRoom != null)
                                {
                                    this.cbRoom.SelectedValue = hisRoom.RoomID;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The bound room is restored only if it is callable in the new list.
                        if (roomList.Any(a => a.RoomID == LocalConfigHelper.SelectXMLValue("BingRoomId") && a.CallItem == 1))
                        {
                            this.cbRoom.SelectedValue = LocalConfigHelper.SelectXMLValue("BingRoomId");
                        }
                    }
                }
                // Expects the selected department ID to be present in departmentList.
                this.DepType = departmentList.Where(a => a.DepartmentID == this.cbOrg.SelectedValue.ToString()).ToList()[0].DepartmentType;
            }
            else
            {
                // For nurses and unknown IDs: an empty room list and DepType -1, so btnOK_Click
                // will not ask for a room.
                this.cbRoom.WatermarkEnabled = false;
                this.cbRoom.ValueMember = "RoomID";
                this.cbRoom.DisplayMember = "RoomName";
                this.cbRoom.DataSource = new List<Room>();
                this.DepType = -1;
            }
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.cbOrg.Text))
            {
                Msg.Show("请选择科室，如无科室可选，请检查用户编码是否有误！", 2);
                return;
            }
            // This assumes SelectedValue is set whenever cbOrg's text is not empty.
            Config.LoginDepID = this.cbOrg.SelectedValue.ToString();//设置登陆科室
            Config.LoginDepName = this.cbOrg.Text;//设置登陆诊名称
            if (this.DepType != -1)
            {
                if (string.IsNullOrEmpty(this.cbRoom.Text))
                {
                    Msg.Show("请选择诊室，如无诊室可选，请联系管理员进行分配！", 2);
                    return;
                }
                // The chosen room is looked up in the full roomList to read its display settings.
                Room model = roomList.Where(a => a.RoomID == this.cbRoom.SelectedValue.ToString()).ToList()[0];
                Config.LoginDepType = this.DepType;
                Config.LoginRoomName = this.cbRoom.Text;//设置登陆诊室名称
                Config.LoginRoomId = model.RoomID;//设置登陆诊室ID 
                

                Config.ShowQueueModel = model.ModelID;//叫号显示模式 0显示全部 1显示叫的号
                // A stored value of 1 becomes true; any other value becomes false.
                Config.IsShowOrdinary = model.IsShowOrdinary == 1;
            }
            try
            {
                // Settings are written before the service call, so they are saved even when the
                // login fails.
                this.SetXml();
                TReslut<EntranceReflection> resultEntranceReflection = loginBFL.Login(new Param()
                {
                    EmployeeID = this.txtLoginName.Text.Trim(),
                    EmployeeName = Config.LoginName,
                    PassWord = txtLoginPwd.Text,
                    EmployeeType = DepType == -1 ? "02" : "01",// "02" : "01"  登录处理 
                    DepartmentType = DepType,
                    DepartmentID = Config.LoginDepID,
                    DepartmentName = Config.LoginDepName,
                    RoomID = Config.LoginRoomId,
                    RoomName = Config.LoginRoomName,
                });
                // When IsSuccess is false, nothing is shown and the form stays open.
                if (resultEntranceReflection.IsSuccess)
                {
                    // A non-empty Msg on a successful result is shown, and the login stops there.
                    if (!string.IsNullOrEmpty(resultEntranceReflection.Msg))
                    {
                        Msg.Show(resultEntranceReflection.Msg, 2);
                        return;
                    }
                    Config.SessionID = resultEntranceReflection.SessionID;//设置会话ID
                    // The first TList entry names the assembly file and the fully qualified window
                    // type.
                    Reflect(resultEntranceReflection.TList[0].LibraryName, resultEntranceReflection.TList[0].WindowsName);//启动对应窗口
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 反射应用程序
        /// </summary>
        /// <param name="LibrariesName">应用程序集合名称</param>
        /// <param name="FrmName">完全限定名（包括命名空间）</param>
        private void Reflect(string LibrariesName, string FrmName)
        {
            // The file name is resolved relative to the application's startup folder.
            Assembly assembly = Assembly.LoadFrom(Application.StartupPath + "\\" + LibrariesName);
            Type type = assembly.GetType(FrmName);
            // Creates the instance through its parameterless constructor.
            object instance = type.InvokeMember(null, BindingFlags.CreateInstance, null, null, null);
            Form win = instance as Form;
            if (win != null)
            {
                win.StartPosition = FormStartPosition.CenterParent;
                // The login form is hidden and the timer started before ShowDialog, which blocks
                // until the window closes.
                this.Hide();
                timer.Tick += new EventHandler(timer_Tick);
                timer.Enabled = true;
                timer.Start();
                win.ShowDialog();
                return;
            }
            // WPF windows are also accepted and shown modally in the same way.
            System.Windows.Window child = instance as System.Windows.Window;
            if (child != null)
            {
                this.Hide();
                timer.Tick += new EventHandler(timer_Tick);
                timer.Enabled = true;
                timer.Start();
                child.ShowDialog();
                return;
            }
            // The exception is caught and shown by btnOK_Click.
            throw new NotSupportedException(string.Format("在 {1} 中无法识别的对象：{0}", FrmName, LibrariesName));
        }

        /// <summary>
        /// 每10秒上报一次
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            // Builds the session snapshot from the static Config values set at login.
            Param param = new Param()
            {
                SessionID = Config.SessionID,
                EmployeeID = Config.LoginID,
                EmployeeName = Config.LoginName,
                DepartmentID = Config.LoginDepID,
                DepartmentName = Config.LoginDepName,
                RoomID = Config.LoginRoomId,
                RoomName = Config.LoginRoomName,
                EmployeeType = Config.EmployeeType
            };
            // Only doctor sessions write a debug log line. Every tick reports the session.
            if (param.EmployeeType == "01")
            {
                Log.Debug(string.Format("UpdateClient():EmployeeID:{0},DepartmentID:{1},RoomID:{2}", param.EmployeeID, param.DepartmentID, param.RoomID));
            }
            loginBFL.UpdateClient(param);
        }

        /// <summary>
        /// 退出按钮事件
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Closing fires frmLogin_FormClosing, which calls CloseHelp.Close.
            this.Close();
        }

        private void frmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            //关闭程序
            CloseHelp.Close();
        }

        #region 复选框事件
        /// <summary>
        /// 自动登录
        /// </summary>
        private void chkAutologin_CheckedChanged(object sender, EventArgs e)
        {
            // Together with chkRememb_CheckedChanged, this keeps the rule that auto-login implies
            // "remember me".
            if (chkAutologin.Checked)
            {
                this.chkRememb.Checked = true;//填入记住工号密码
            }
        }

        /// <summary>
        /// 记录工号密码
        /// </summary>
        private void chkRememb_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking "remember me" turns auto-login off as well.
            if (!this.chkRememb.Checked)
            {
                this.chkAutologin.Checked = false;
            }
        }
        #endregion

        /// <summary>
        /// 写session文件
        /// </summary>
        private void SetXml()
        {
            // When the config allows it, the current binding is saved under the Bing* keys. Those
            // are read back when "remember me" is off.
            if (Config.LoginBingRoomIsReadLastInfo())//读取上一次绑定信息
            {
                LocalConfigHelper.UpdateXMLValue("BingDeptId", Config.LoginDepID);//科室ID
                LocalConfigHelper.UpdateXMLValue("BingDeptName", Config.LoginDepName);//科室名称
                LocalConfigHelper.UpdateXMLValue("BingRoomId", Config.LoginRoomId);//诊室编码
                LocalConfigHelper.UpdateXMLValue("BingRoomName", Config.LoginRoomName);//诊室名称
            }
            // The Last* keys, including the protected password, are read back by Load,
            // txtLoginName_TextChanged and cbOrg_SelectedIndexChanged.
            if (this.chkRememb.Checked)
            {
                LocalConfigHelper.UpdateXMLValue("LastDocId", Config.LoginID);//医生工号
                LocalConfigHelper.UpdateXMLProtectedValue("LastPwd", this.txtLoginPwd.Text);//密码（加密）
                LocalConfigHelper.UpdateXMLValue("LastDeptId", Config.LoginDepID);//科室Id
                LocalConfigHelper.UpdateXMLValue("LastDeptName", Config.LoginDepName);//科室名称
                LocalConfigHelper.UpdateXMLValue("LastRoomId", Config.LoginRoomId);//诊室编码
                LocalConfigHelper.UpdateXMLValue("LastRoomName", Config.LoginRoomName);//诊室名称
                LocalConfigHelper.UpdateXMLValue("IsRememb", "true");
            }
            else
            {
                LocalConfigHelper.UpdateXMLValue("IsRememb", "false");
            }
            LocalConfigHelper.UpdateXMLValue("IsAutologin", this.chkAutologin.Checked ? "true" : "false");

            // With shift filling on, IsAutologin is forced to "true", whatever the checkbox shows.
            if (Config.GetIsEnabledShift(Config.LoginDepID) == "0")
            {
                LocalConfigHelper.UpdateXMLValue("IsAutologin", "true");
            }
        }

        /// <summary>
        /// 自动带出该时间段 开机登录处理
        /// </summary>
        public void GetDoctorInfo()
        {
            TreatmentResource model = new TreatmentResource();
            // Looks up the HIS room number from the last remembered room.
            room.RoomID = LocalConfigHelper.SelectXMLValue("LastRoomId");//诊室编码
            string[] weekDays = new string[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
            try
            {
                model.RoomID = loginBFL.GetHisRoomNo(room).FirstOrDefault().HisRoomNo;
                model.ShiftNo = ShiftNo;
                // DayOfWeek starts at Sunday = 0, so Wednesday gives index 3 and "星期三".
                model.Week = weekDays[(int)DateTime.Now.DayOfWeek];
                model.DepartmentID = oTBfl.GetDepartmentIDByShiftNo(model).FirstOrDefault().DepartmentID;
            }
            catch
            {
                // Any failed lookup, including an empty result, returns early and leaves
                // TreatmentResourceList unchanged.
                return;
            }
            // The doctors on duty for that room, shift, weekday and department.
            TreatmentResourceList = oTBfl.GetDoctorIDByShiftNo(model);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the event handlers. AcceptButton makes Enter trigger
        /// btnOK_Click, and TopMost keeps the form above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbOrg = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.txtLoginName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtLoginPwd = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX1 = new LabelX();
            this.labelX2 = new LabelX();
            this.labelX3 = new LabelX();
            this.labelX4 = new LabelX();
            this.labelX5 = new LabelX();
            this.cbRoom = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.chkRememb = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkAutologin = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.styleManager1 = new StyleManager(this.components);
            this.SuspendLayout();
            // btnExit
            this.btnExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExit.Location = new System.Drawing.Point(377, 308);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 35);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "取消";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // btnOK
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new System.Drawing.Point(246, 308);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 35);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "登录";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // cbOrg
            this.cbOrg.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbOrg.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbOrg.DisplayMember = "Text";
            this.cbOrg.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbOrg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrg.ForeColor = System.Drawing.Color.Black;
            this.cbOrg.FormattingEnabled = true;
            this.cbOrg.ItemHeight = 21;
            this.cbOrg.Location = new System.Drawing.Point(312, 205);
            this.cbOrg.Name = "cbOrg";
            this.cbOrg.Size = new System.Drawing.Size(150, 27);
            this.cbOrg.Style = (eDotNetBarStyle)9;
            this.cbOrg.TabIndex = 3;
            this.cbOrg.WatermarkText = "请选择科室";
            this.cbOrg.SelectedIndexChanged += new System.EventHandler(this.cbOrg_SelectedIndexChanged);
            // txtLoginName
            this.txtLoginName.BackColor = System.Drawing.Color.White;
            this.txtLoginName.Border.Class = "TextBoxBorder";
            this.txtLoginName.Border.CornerType = eCornerType.Square;
            this.txtLoginName.DisabledBackColor = System.Drawing.Color.White;
            this.txtLoginName.ForeColor = System.Drawing.Color.Black;
            this.txtLoginName.Location = new System.Drawing.Point(312, 142);
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.PreventEnterBeep = true;
            this.txtLoginName.Size = new System.Drawing.Size(150, 26);
            this.txtLoginName.TabIndex = 1;
            this.txtLoginName.TextChanged += new System.EventHandler(this.txtLoginName_TextChanged);
            // txtLoginPwd
            this.txtLoginPwd.BackColor = System.Drawing.Color.White;
            this.txtLoginPwd.Border.Class = "TextBoxBorder";
            this.txtLoginPwd.Border.CornerType = eCornerType.Square;
            this.txtLoginPwd.DisabledBackColor = System.Drawing.Color.White;
            this.txtLoginPwd.ForeColor = System.Drawing.Color.Black;
            this.txtLoginPwd.Location = new System.Drawing.Point(312, 174);
            this.txtLoginPwd.Name = "txtLoginPwd";
            this.txtLoginPwd.PasswordChar = '*';
            this.txtLoginPwd.PreventEnterBeep = true;
            this.txtLoginPwd.Size = new System.Drawing.Size(150, 26);
            this.txtLoginPwd.TabIndex = 2;
            // labelX1
            this.labelX1.AutoSize = true;
            this.labelX1.BackColor = System.Drawing.Color.Transparent;
            this.labelX1.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(234, 144);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(84, 23);
            this.labelX1.TabIndex = 19;
            this.labelX1.Text = "用户工号 ：";
            // labelX2
            this.labelX2.AutoSize = true;
            this.labelX2.BackColor = System.Drawing.Color.Transparent;
            this.labelX2.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(246, 176);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(72, 23);
            this.labelX2.TabIndex = 20;
            this.labelX2.Text = "密    码 ：";
            // labelX3
            this.labelX3.AutoSize = true;
            this.labelX3.BackColor = System.Drawing.Color.Transparent;
            this.labelX3.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(246, 207);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(72, 23);
            this.labelX3.TabIndex = 21;
            this.labelX3.Text = "科    室 ：";
            // labelX4
            this.labelX4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelX4.AutoSize = true;
            this.labelX4.BackColor = System.Drawing.Color.Transparent;
            this.labelX4.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX4.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelX4.ForeColor = System.Drawing.Color.DarkCyan;
            this.labelX4.Location = new System.Drawing.Point(59, 320);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(127, 23);
            this.labelX4.TabIndex = 22;
            this.labelX4.Text = "版权所有 V8.0.2.0";
            // labelX5
            this.labelX5.AutoSize = true;
            this.labelX5.BackColor = System.Drawing.Color.Transparent;
            this.labelX5.BackgroundStyle.CornerType = eCornerType.Square;
            this.labelX5.Location = new System.Drawing.Point(228, 240);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(90, 23);
            this.labelX5.TabIndex = 21;
            this.labelX5.Text = "诊室/号源 ：";
            // cbRoom
            this.cbRoom.DisplayMember = "Text";
            this.cbRoom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbRoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRoom.ForeColor = System.Drawing.Color.Black;
            this.cbRoom.FormattingEnabled = true;
            this.cbRoom.ItemHeight = 21;
            this.cbRoom.Location = new System.Drawing.Point(312, 238);
            this.cbRoom.Name = "cbRoom";
            this.cbRoom.Size = new System.Drawing.Size(150, 27);
            this.cbRoom.Style = (eDotNetBarStyle)9;
            this.cbRoom.TabIndex = 4;
            this.cbRoom.WatermarkText = "请选择诊室/号源";
            // chkRememb
            this.chkRememb.AutoSize = true;
            this.chkRememb.BackColor = System.Drawing.Color.Transparent;
            this.chkRememb.BackgroundStyle.CornerType = eCornerType.Square;
            this.chkRememb.Location = new System.Drawing.Point(246, 274);
            this.chkRememb.Name = "chkRememb";
            this.chkRememb.Size = new System.Drawing.Size(85, 23);
            this.chkRememb.Style = (eDotNetBarStyle)9;
            this.chkRememb.TabIndex = 5;
            this.chkRememb.Text = "记住密码";
            this.chkRememb.CheckedChanged += new System.EventHandler(this.chkRememb_CheckedChanged);
            // chkAutologin
            this.chkAutologin.AutoSize = true;
            this.chkAutologin.BackColor = System.Drawing.Color.Transparent;
            this.chkAutologin.BackgroundStyle.CornerType = eCornerType.Square;
            this.chkAutologin.Location = new System.Drawing.Point(377, 274);
            this.chkAutologin.Name = "chkAutologin";
            this.chkAutologin.Size = new System.Drawing.Size(85, 23);
            this.chkAutologin.Style = (eDotNetBarStyle)9;
            this.chkAutologin.TabIndex = 6;
            this.chkAutologin.Text = "自动登录";
            this.chkAutologin.CheckedChanged += new System.EventHandler(this.chkAutologin_CheckedChanged);
            // styleManager1
            this.styleManager1.ManagerStyle = (eStyle)13;
            this.styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.FromArgb(255, 255, 255), System.Drawing.Color.FromArgb(1, 115, 199));
            // frmLogin
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.前景图;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(493, 365);
            this.Controls.Add(this.chkAutologin);
            this.Controls.Add(this.chkRememb);
            this.Controls.Add(this.labelX4);
            this.Controls.Add(this.txtLoginPwd);
            this.Controls.Add(this.txtLoginName);
            this.Controls.Add(this.cbRoom);
            this.Controls.Add(this.cbOrg);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.labelX5);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.labelX1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统登录 --> 欢迎使用分诊系统";
            this.TitleText = "系统登录 --> 欢迎使用分诊系统";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLogin_FormClosing);
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
