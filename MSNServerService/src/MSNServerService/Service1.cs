/*
 * One executable serves as both the Windows service and its own installer. Main looks for a
 * service with the same name. If the service control manager is starting that service, Main runs
 * Service1 as a service. Otherwise a message box asks whether to install or uninstall it through
 * SelfInstaller. As a service, OnStart reads a retry timeout and account settings from the app
 * config and starts an MSN connection. It also arms a repeating timer that appends a line to an
 * hourly log file. Unhandled exceptions are written to a trace file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Collections;
using System.Configuration;
using System.ComponentModel.Design;
using System.Configuration.Install;
using System.Windows.Forms;
using MSNConnector;

namespace MSNServerService
{
    public class Service1 : ServiceBase
    {
        private System.ComponentModel.Container components = null;

        Connection conn = new Connection();
        /// <summary>
        /// The interval is in milliseconds, so 360000 gives a tick every six minutes.
        /// </summary>
        System.Timers.Timer t = new System.Timers.Timer(360000);


        public bool LoggedIn = false;

        string FilePath = AppDomain.CurrentDomain.BaseDirectory;
        string RandomNicksFile = "";

        ArrayList NickList = new ArrayList();

        Random rnd = new Random();

        public Service1()
        {
            InitializeComponent();
        }

        static void Main()
        {

            // All Trace output, including unhandled-exception text, goes to this fixed path.
            Trace.Listeners.Add(new TextWriterTraceListener(@"c:\msnservice\log.txt"));
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            bool serviceIsInstalled = false;
            bool serviceIsStarting = false;
            string serviceName = "MSNServerService";            // remember to set this
            ServiceController[] scServices;
            scServices = ServiceController.GetServices();

            foreach (ServiceController scTemp in scServices)
            {
                if (scTemp.ServiceName.Equals(serviceName))
                {
                    serviceIsInstalled = true;
                    // StartPending means the service control manager launched this process. Any
                    // other state, including Running, falls through to the uninstall prompt.
                    if (scTemp.Status == ServiceControllerStatus.StartPending)
                    {
                        serviceIsStarting = true;
                    }
                    break;
                }
            }

            if (serviceIsStarting)
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[] { new Service1() };
                ServiceBase.Run(ServicesToRun);
            }
            else
            {
                if (serviceIsInstalled)
                {
                    DialogResult result = DialogResult.None;
                    result = System.Windows.Forms.MessageBox.Show("Do you REALLY like to uninstall the " + serviceName + "?", "Danger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        if (SelfInstaller.UninstallMe())
                            System.Windows.Forms.MessageBox.Show("Successfully uninstalled the " + serviceName, "Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            System.Windows.Forms.MessageBox.Show("Could not uninstall the " + serviceName, "Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    DialogResult result = DialogResult.None;
                    result = System.Windows.Forms.MessageBox.Show("Do you REALLY like to install the " + serviceName + "?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        if (SelfInstaller.InstallMe())
                            System.Windows.Forms.MessageBox.Show("Successfully installed the " + serviceName, "Status", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            System.Windows.Forms.MessageBox.Show("Could not install the " + serviceName, "Status", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Trace.WriteLine(e.ExceptionObject.ToString());
            // Flushes at once because the process may end right after an unhandled exception, and
            // buffered trace text would then be lost.
            Trace.Flush();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "MSNServerService";
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public void Log(string msg)
        {
            // Creating a folder that already exists does nothing, so this can run before every
            // write.
            Directory.CreateDirectory("c:\\logs\\msn\\");
            // The name joins year, month, day and hour without zero padding. Each hour therefore
            // gets its own file, and the true argument appends to it.
            StreamWriter w = new StreamWriter(String.Format("c:\\logs\\msn\\log{0}{1}{2}{3}.txt",DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour),true);
            w.Write(msg+"\r\n");
            w.Close();
        }

        protected override void OnStart(string[] args)
        {
            Trace.WriteLine("------------------STARTING SERVICE " + DateTime.Now.ToString() + "------------------");
            // AutoReset keeps the timer firing every interval instead of only once.
            t.AutoReset = true;
            t.Elapsed += new System.Timers.ElapsedEventHandler(t_Elapsed);
            t.Enabled = true;
            System.Collections.Specialized.NameValueCollection config = ConfigurationSettings.AppSettings;
            string timeout = config["ConnectionRetryTimeout"];
            // A missing or blank setting leaves the connection's own default in place. A
            // non-numeric value makes Convert.ToInt64 throw out of OnStart.
            if (timeout != null && timeout.Trim() != "") conn.ConnectionRetryTimeout = Convert.ToInt64(timeout);
            conn.OnLogin += new Connection.LoginEventHandler(conn_OnLogin);
            // Credentials come straight from the app config keys. The login handler is attached
            // before this call.
            conn.StartMSN(config["MSNEmail"], config["MSNPassword"]);
        }

        void conn_OnLogin(object sender, EventArgs e)
        {
            
        }

        protected override void OnStop()
        {
            Trace.WriteLine("------------------ENDING SERVICE " + DateTime.Now.ToString() + "------------------");
            // Flushes so that the end marker reaches the trace file.
            Trace.Flush();
        }


        void LoadNicks()
        {
            StreamReader sr = new StreamReader(RandomNicksFile);
            string source = sr.ReadToEnd();
            sr.Close();
            // Splits on CRLF only, so a file with bare LF line endings becomes one entry.
            string[] ss = System.Text.RegularExpressions.Regex.Split(source, "\r\n");
            foreach (string s in ss)
            {
                // Blank and whitespace-only lines are skipped. Kept lines are added without
                // trimming.
                if (s != null && s.Trim() != "") NickList.Add(s);
            }
        }

        void t_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping while logging keeps a slow write from overlapping the next tick; the timer
            // restarts after the write, even a failed one.
            t.Stop();
            try
            {
                Log("t_Elapsed");
            }
            finally
            {
                t.Start();
            }
        }
    }


}
