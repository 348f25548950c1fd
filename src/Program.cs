/*
 * Starts the Windows Forms app through the Visual Basic single-instance framework, so a later
 * launch hands its command-line arguments to the running process instead of opening a second
 * window. Main hooks message-box handlers for unhandled exceptions, builds the main form and runs
 * SingleInstanceApp, which installs that form as the main form. Each argument, from the first
 * launch or a later one, goes to the form's ReadYoutubeFile.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace Fenvivan
{
	class SingleInstanceApp : WindowsFormsApplicationBase
	{
		private frmMain _main;

		public SingleInstanceApp(frmMain pMain)
		{
			// With this set, a later launch does not start its own form; the framework passes that
			// launch's arguments to StartupNextInstance in this process.
			this.IsSingleInstance = true;
			// The process ends when the main form closes, even if other forms are still open.
			this.ShutdownStyle = ShutdownMode.AfterMainFormCloses;
			this.Startup += this_Startup;
			this.StartupNextInstance += this_StartupNextInstance;
			_main = pMain;
		}
		protected override void OnCreateMainForm()
		{
			// Run calls this and shows whichever form is set here.
			base.MainForm = _main;
		}

		protected void this_Startup(object sender, StartupEventArgs e)
		{
			// Only the first launch starts up; a later one hands its files on instead.
			foreach (String file in e.CommandLine)
			{
				_main.ReadYoutubeFile(file);
			}
		}

		protected void this_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
		{
			// Brings the existing window to the front for the later launch.
			e.BringToForeground = true;
			foreach (String file in e.CommandLine)
			{
				_main.ReadYoutubeFile(file);
			}
		}
	}
	public static class Program
	{
		private static frmMain mainForm;
		[STAThread()]
		public static void Main(string[] args)
		{
			AppDomain.CurrentDomain.UnhandledException += AppDomain_UnhandledException;
			Application.ThreadException += Application_ThreadException;
			// CatchException sends UI-thread exceptions to ThreadException; exceptions on other
			// threads still reach the AppDomain handler.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// The form is built before Run; the files from the first launch are read at its start-up.
			mainForm = new frmMain();
			// The single-instance application runs the main form.
			SingleInstanceApp myApp = new SingleInstanceApp(mainForm);
			myApp.Run(args);
			
		}
		

		static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			MessageBox.Show("Youtube Downloader Error\r\nPlease give Morgan the following information:\r\n\r\n" + e.Exception.Message + "\r\n" + e.Exception.StackTrace ,"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private static void AppDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
		{
			Exception exc = (Exception)e.ExceptionObject;
			// When IsTerminating is true the process ends after this handler returns; only the
			// title text differs between the two branches.
			if (e.IsTerminating == true)
			{
				MessageBox.Show("Youtube Downloader Fatal Error\r\nPlease give Morgan the following information:\r\n\r\n" + exc.Message + "\r\n" + exc.StackTrace ,"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show("Youtube Downloader Error\r\nPlease give Morgan the following information:\r\n\r\n" + exc.Message + "\r\n" + exc.StackTrace ,"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
		}
	}
}
