/*
 * Logs doctors in automatically on a timer: each pass fetches the day's treatment resources
 * through LoginBFL and logs in every doctor whose employee record in that department and whose
 * room are both found. Load reads the interval from the "synchronizationTime" setting and hooks
 * Elapsed, which runs one pass, writes any exception to the log and starts the timer again. The
 * form itself only shows a label; all work runs in the timer's handler.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using NORTATRO.PELDEZA.Client.BFL;
using NORTATRO.PELDEZA.Client.Common;
using NORTATRO.PELDEZA.Model;

namespace NORTATRO.PELDEZA.Client.Login
{
    public partial class frmSynchronization : Form
    {
        LoginBFL loginBFL = new LoginBFL();
        System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        /// <summary>
        /// Elapsed is raised on a thread-pool thread, not the UI thread.
        /// </summary>
        System.Timers.Timer synchronizationTimer = new System.Timers.Timer();
        public frmSynchronization()
        {
            InitializeComponent();

        }

        private void frmSynchronization_Load(object sender, EventArgs e)
        {
            synchronizationTimer.Start();
            synchronizationTimer.Enabled = true;
            // The interval is synchronizationTime in seconds, e.g. "30" gives 30000 ms between the
            // end of one pass and the start of the next.
            synchronizationTimer.Interval = Convert.ToInt32(config.AppSettings.Settings["synchronizationTime"].Value) * 1000;
            // A pass starts the timer again when it ends, so passes never overlap.
            synchronizationTimer.AutoReset = false;
            synchronizationTimer.Elapsed += new ElapsedEventHandler((objA, ee) =>
            {
                // Any exception ends the current pass and is written to Debug.log; entries after the
                // failing one wait for the next tick.
                try
                {
                    synchronizationDoctor();
                }
                catch (Exception ex)
                {
                    Log.Debug("synchronizationDoctor():" + ex);
                }
                // Runs after success and failure alike, so neither outcome stops the loop.
                synchronizationTimer.Start();
            });
        }
        public void synchronizationDoctor()
        {
            Employee tempModel;
            List<Employee> employeeList;
            Room roomModel;

            List<TreatmentResource> TreatmentResourcelist = loginBFL.GetCallTreatmentResource();//当天自动登录医生科室诊室数据集合

            for (int i = 0; i < TreatmentResourcelist.Count; i++)
            {
                tempModel = new Employee();
                //医生工号
                tempModel.DoctorID = TreatmentResourcelist[i].DoctorID;
                // The doctor's employee records are narrowed to the resource's department; the
                // first match supplies name, password and types for the login.
                employeeList = loginBFL.GetEmployeeListByEmployeeId(tempModel).Where(a => a.DepartmentID == TreatmentResourcelist[i].DepartmentID).ToList();
                //获取医生诊室信息
                var param = new Param();
                param.RoomID = TreatmentResourcelist[i].RoomID;
                param.DepartmentID = TreatmentResourcelist[i].DepartmentID;
                roomModel = loginBFL.GetByRoomId(param);
                // A resource with no matching employee or room is skipped for this pass, and the
                // remaining resources still run.
                if (employeeList == null || employeeList.Count == 0 || roomModel == null)
                {
                    continue;
                }

                // Room ID and name come from the looked-up room; DepartmentType is the employee's
                // EmployeeType passed through Convert.ToInt32.
                loginBFL.Login(new Param()
                {
                    //返回登录实体类
                    EmployeeID = TreatmentResourcelist[i].DoctorID,
                    EmployeeName = employeeList.FirstOrDefault().DoctorName,
                    PassWord = employeeList.FirstOrDefault().Password,
                    EmployeeType = employeeList.FirstOrDefault().EmployeeType,
                    DepartmentType = Convert.ToInt32(employeeList.FirstOrDefault().EmployeeType),
                    DepartmentID = TreatmentResourcelist[i].DepartmentID,
                    DepartmentName = employeeList.FirstOrDefault().DepartmentName,
                    RoomID = roomModel.RoomID,
                    RoomName = roomModel.RoomName
                });


            }

        }
    }
}
