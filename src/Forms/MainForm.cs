/*
 * MainForm is the MDI window that hosts configuration child windows, and it makes sure only one
 * copy of the program runs. Run looks for another DUCX window. If it finds one, it sends the file
 * argument to that copy over the "DUCXpipe" named pipe and exits. Otherwise it builds the UI,
 * creates the StateMachine with this form, queues any command-line file and listens on the pipe
 * for files sent by later copies. Menu, toolbar, timer and device-change handlers mostly turn user
 * actions into events queued on the StateMachine. The public methods show messages, open child
 * windows, report write progress and arm timers. Shared state includes the recent-file list (at
 * most five entries), the map of open tab titles to paths and the folder that the file dialogs
 * start in.
 */
using DUCX.Configuration;
using DUCX.Constants;
using DUCX.Events;
using DUCX.Model;
using DUCX.Persistence;
using IPAddressControlLib;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Text;

namespace DUCX.Forms
{
	public partial class MainForm : Form, DUCX.Interfaces.IControl
	{
		#region USB Plug and Play Functions and Declarations

		/// <summary>
		/// Used by Run to bring the window of an already running copy to the front after the file
		/// name has been handed over.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Run calls this with a fixed show command and the other process's main window handle
		/// before bringing that window to the front.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		/// <summary>
		/// WndProc acts on this message only when its wParam equals DBT_DEVNODES_CHANGED; other
		/// device-change notifications pass straight to the base handler.
		/// </summary>
		public const int WM_DEVICECHANGE = 0x0219;                          //device change event          
		public const int DBT_DEVNODES_CHANGED = 0x0007;                     //A device has been added to or removed from the system.

		#endregion

		/// <summary>
		/// Container that the designer part disposes in Dispose; it owns the commsTimer and
		/// resetTimer components.
		/// </summary>
		private IContainer components = null;

		#region DFU

		private String[] prvDFUenums = { "No Error",
										 "STDFU.DLL not found",
										 "Cannot open device" };

		private enum DFUenums
		{
			NO_ERROR = 0x12340000,
			DLL_NOT_FOUND = 0x12340005,
			CANNOT_OPEN_DEVICE = 0x12340006
		};

		#endregion

		#region Private Data

		#region Undefined?
		/// <summary>
		/// Created only in Run, and only when this is the sole running copy; it stays null
		/// otherwise, which is why ExitApplication tests it before use.
		/// </summary>
		private StateMachine prvStateMachine = null;
		#endregion

		/// <summary>
		/// Stays null unless InitialiseDebug ran in a DEBUG build; LogTx and LogRx do nothing while
		/// it is null.
		/// </summary>
		private ProtocolMonitorForm prvProtocolMonitorForm = null;

		/// <summary>
		/// Maps each tab title to its file path, or to an empty path for unsaved configurations.
		/// nameConfigForm uses it to keep titles unique, and saveFileDialog_FileOk uses it to
		/// reject a Save As name that is already open.
		/// </summary>
		private IDictionary<String, String> prvChildConfigFormNames = new Dictionary<String, String>();
		/// <summary>
		/// Recent files, newest first, capped at five by addFileToRecentFileList; loaded in
		/// MainForm_Load and written back by ExitApplication.
		/// </summary>
		private List<String> prvChildRecentFileNames = new List<String>();

		/// <summary>
		/// Suffix number that nameConfigForm appends to duplicate titles; OpenConfigurationFile
		/// restarts it at 1 when no child window is open.
		/// </summary>
		private int prvNewConfigurationCount = 0;

		/// <summary>
		/// Layout reapplied every time a child opens; the initial ArrangeIcons value is not matched
		/// by setMdiWindowState, so Cascade is used until the user picks a layout.
		/// </summary>
		private MdiLayout prvCurrentWindowState = System.Windows.Forms.MdiLayout.ArrangeIcons;
		/// <summary>
		/// Holds the most recently created progress form so that SetWriteProgress and
		/// CloseWriteProgress can reach it.
		/// </summary>
		private WriteConfigProgressForm prvProgressForm = null;
		/// <summary>
		/// Kept after ShowFirmwareUpgrade so that CloseFirmwareUpgrade can close the modal dialog
		/// from outside it.
		/// </summary>
		private FirmwareUpgradeForm prvDFUform = null;

		private ushort prvTargetVersion = 0;
		/// <summary>
		/// While true, WndProc ignores device-change messages; TemporarilyIgnoreDeviceConnections
		/// sets it, and it is cleared by resetTimer_Tick or by the Connect button.
		/// </summary>
		private bool prvIgnoreWndProc = false;

		/// <summary>
		/// Starts as the user's Personal folder plus "\DUCX" in Run, then follows the folder of the
		/// last file chosen in the open or save dialog.
		/// </summary>
		private string prvDefaultFolder;

		#endregion

		#region Public Properties

		/// <summary>
		/// Read-only access to the state machine; it returns null before Run has created it.
		/// </summary>
		public StateMachine StateMachine
		{
			get { return prvStateMachine; }
		}

		public UInt16 TargetVersion
		{
			get { return prvTargetVersion; }
			set { prvTargetVersion = value; }
		}

		#endregion

		#region Undefined?
		/// <summary>
		/// Left empty: InitializeComponent runs in Run, so the controls exist only once Run has
		/// decided this is the sole copy.
		/// </summary>
		public MainForm()
		{
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are removed in builds without
		/// DEBUG, so the protocol monitor window exists only in debug builds.
		/// </summary>
		[Conditional("DEBUG")]
		public void InitialiseDebug()
		{
			prvProtocolMonitorForm = new ProtocolMonitorForm(this);
			prvProtocolMonitorForm.Show();
		}
		#endregion

		/// <summary>
		/// Entry routine, which returns only after the application has exited. With a file
		/// argument, args[0] is the path that is opened locally or handed to a running copy.
		/// </summary>
		public void Run(String[] args)
		{

			Process[] processes;
			ListViewItem item;
			ListView listProcessess = new ListView();

			// Accepts the file in the second position as well. For example, args {"x",
			// "C:\cfg\Site.ducx"} becomes {"C:\cfg\Site.ducx", ...} before any later use of
			// args[0].
			if (args.Length > 1)
			{
				if (args[1].Contains(".ducx"))
				{
					args[0] = args[1];
				}
			}

			//// Verify that only one instance of DUCX is open at a time
			//
			listProcessess.Items.Clear();
			// The list includes this process. Its form does not exist yet, so it has no window
			// title, and only another copy can match the "DUCX" title prefix below.
			processes = Process.GetProcessesByName("DUCX");
			foreach (Process p in processes)
			{                             
				item = listProcessess.Items.Add(p.MainWindowTitle);
				item.SubItems.Add(p.Id.ToString());
			}

			try
			{
				// Another instance of DUCX is open, pass file name and exit
				//
				int i = 0;

				// If no process matches, the loop ends with i equal to the process count; that
				// value is the test for starting up below.
				for (i = 0; i < listProcessess.Items.Count; i++)
				{
					if (processes[i].MainWindowTitle.StartsWith("DUCX"))
					{
						if (args.Length > 0)
						{
							// The write completes asynchronously and AsyncSend ends, flushes and
							// disposes the pipe; Connect waits up to 1000 ms for the other copy's
							// server.
							System.IO.Pipes.NamedPipeClientStream pipeClient =
								new System.IO.Pipes.NamedPipeClientStream(".", "DUCXpipe",
								System.IO.Pipes.PipeDirection.Out, System.IO.Pipes.PipeOptions.Asynchronous);
							byte[] buffer = System.Text.Encoding.UTF8.GetBytes(args[0]);
							pipeClient.Connect(1000);
							pipeClient.BeginWrite(buffer, 0, buffer.Length, new AsyncCallback(AsyncSend), pipeClient);
						}
						// Restores and focuses the other window. The break leaves i below the
						// count, so this copy skips startup and goes straight to ExitApplication.
						ShowWindow(processes[i].MainWindowHandle, 9);
						SetForegroundWindow(processes[i].MainWindowHandle);
						break;
					}
				}

				// Mono names every managed process after the runtime and gives it no window title, so
				// there a running copy is found by its pipe instead.
				if ((i == listProcessess.Items.Count) && (args.Length > 0) &&
					(Environment.OSVersion.Platform != PlatformID.Win32NT) && HandFileToRunningCopy(args[0]))
				{
					// Setting i to -1 fails the count test below, so this copy exits after the
					// hand-off, just as it does on the Windows path.
					i = -1;
				}

				if (i == listProcessess.Items.Count)
				{
					// This is the only instance of DUCX running so go ahead and execute
					//
					InitializeComponent();
					InitialiseDebug();

					// This title is what later copies match with StartsWith("DUCX") when they look
					// for a running instance.
					this.Text = "DUCX - Version " + this.DucxVersion;

					this.prvDefaultFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\DUCX";

					// Called before the StateMachine is created and before MainForm_Load reads the
					// file history from Parameters.
					DUCX.Persistence.Parameters.Initialise();

					// The state machine receives this form, which lets it reach the public display
					// and timer methods defined here.
					this.prvStateMachine = new StateMachine(this);

					if (args.Length != 0)
					{
						// Queued before the message loop starts, so the file named on the command
						// line is one of the first events waiting when the form runs.
						StateMachine.QueueEvent(new DUCX.Events.EventItem(
							DUCX.Constants.eEVENT_ID.XML_FILE_READ, args[0]));
					}

					//Open pipe for command line communication
					System.IO.Pipes.PipeAccessRule rule = new System.IO.Pipes.PipeAccessRule("Users",
						System.IO.Pipes.PipeAccessRights.ReadWrite, System.Security.AccessControl.AccessControlType.Allow);
					// Grants the "Users" group read/write access on Windows so that a copy started
					// by another user account can still connect.
					System.IO.Pipes.PipeSecurity security = new System.IO.Pipes.PipeSecurity();
					// Mono has neither the "Users" account nor message mode: there the pipe is a
					// byte-mode pipe without an access rule.
					bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
					if (windows) security.AddAccessRule(rule);

					// Allows a single server instance, inbound only, with a 255-byte input buffer,
					// which matches the 255-byte read in WaitForConnectionCallBack.
					System.IO.Pipes.NamedPipeServerStream pipeServer
						= new System.IO.Pipes.NamedPipeServerStream("DUCXpipe", System.IO.Pipes.PipeDirection.In,
							1, windows ? System.IO.Pipes.PipeTransmissionMode.Message : System.IO.Pipes.PipeTransmissionMode.Byte, System.IO.Pipes.PipeOptions.Asynchronous,
							255, 0, windows ? security : null);
					// The callback runs on a thread-pool thread when a later copy connects; it
					// re-arms itself, so one listener is always waiting.
					pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), pipeServer);

					// Blocks until the main form's message loop ends; control then falls through
					// to ExitApplication.
					Application.Run(this);
				}

				// Standard exit point to ensure that settings are preserved
				//
				ExitApplication();
			}
			catch (Exception e)
			{
				// Display dialog for errors that occur outside of Application.Run() - 
				// other exceptions happen within the Main form's EventPump and their stack unwinds rather than terminates.
				//
				string msg;

				// The message shown depends on whether a DUCX process other than this one was found,
				// not on the type of exception.
				if (listProcessess.Items.Count > 1)
				{
					msg = "Another instance of DUCX may be open. Close it then retry";
				}
				else
				{
					msg = e.ToString();
				}

				// EventLogEntry shows its own message box, so the user sees this text twice: once
				// there and once in the dialog below.
				EventLogEntry(msg);

				MessageBox.Show(this,"DUCX has experienced an unhandled exception:\n\n" + msg, "Fatal DUCX Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ExitApplication();
			}
		}

		/// <summary>
		/// Sends the file to the copy listening on the "DUCXpipe" pipe; false when none listens.
		/// </summary>
		private static bool HandFileToRunningCopy(String _file)
		{
			// Uses a synchronous write. A connect timeout after 1000 ms, or any other failure, is
			// reported as false, which Run treats as "no running copy".
			try
			{
				using (System.IO.Pipes.NamedPipeClientStream pipeClient = new System.IO.Pipes.NamedPipeClientStream(".", "DUCXpipe", System.IO.Pipes.PipeDirection.Out))
				{
					pipeClient.Connect(1000);
					byte[] buffer = System.Text.Encoding.UTF8.GetBytes(_file);
					pipeClient.Write(buffer, 0, buffer.Length);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Completion callback for the asynchronous write in Run. It runs off the UI thread and
		/// owns the pipe from here on, so it closes and disposes it.
		/// </summary>
		private void AsyncSend(IAsyncResult iar)
		{
			try
			{
				System.IO.Pipes.NamedPipeClientStream pipeStream = (System.IO.Pipes.NamedPipeClientStream)iar.AsyncState;
				pipeStream.EndWrite(iar);
				pipeStream.Flush();
				pipeStream.Close();
				pipeStream.Dispose();
			}
			catch (Exception e)
			{
				EventLogEntry(e.ToString());
				MessageBox.Show(this,"AsyncSend Error:\n\n" + e.ToString(), "Fatal DUCX Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Pipe server callback. It reads one message of at most 255 bytes, queues it as a file to
		/// open, then creates a fresh server and waits again. Any exception stops the listening
		/// without a message.
		/// </summary>
		private void WaitForConnectionCallBack(IAsyncResult iar)
		{
			try
			{
				System.IO.Pipes.NamedPipeServerStream pipeServer = (System.IO.Pipes.NamedPipeServerStream)iar.AsyncState;

				// End waiting for the connection
				pipeServer.EndWaitForConnection(iar);

				byte[] buffer = new byte[255];

				// Read the incoming message
				pipeServer.Read(buffer, 0, 255);

				// Convert byte buffer to string
				string fileName = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);

				StateMachine.QueueEvent(new DUCX.Events.EventItem(
					DUCX.Constants.eEVENT_ID.XML_FILE_READ, fileName.Trim('\0')));

				// A server that has served a client is closed rather than reused. The new one
				// below keeps the message/byte mode choice made in Run but uses default buffers
				// and no access rule.
				pipeServer.Close();
				pipeServer = null;

				pipeServer = new System.IO.Pipes.NamedPipeServerStream("DUCXpipe",
					System.IO.Pipes.PipeDirection.In, 1, Environment.OSVersion.Platform == PlatformID.Win32NT ? System.IO.Pipes.PipeTransmissionMode.Message : System.IO.Pipes.PipeTransmissionMode.Byte, System.IO.Pipes.PipeOptions.Asynchronous);
				pipeServer.BeginWaitForConnection(new AsyncCallback(WaitForConnectionCallBack), pipeServer);
			}
			catch
			{
				//no action
			}
		}

		public String DucxVersion
		{
            get
            {
                string ver = AssemblyVersion;
                string[] letters = ver.Split('.');
                string retVal = "";
                if (Int32.Parse(letters[2]) < 10)
                {
                    retVal = letters[0] + "." + letters[1] + ".0" + letters[2];
                }
                else
                {
                    retVal = letters[0] + "." + letters[1] + "." + letters[2];
                }

                return retVal;
            }
		}

		public static string AssemblyVersion
		{
			get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
		}

		/// <summary>
		/// Despite its name, this only shows an error message box; nothing is written to a log.
		/// </summary>
		public static void EventLogEntry(String text)
		{
			MessageBox.Show("DUCX has experienced an unhandled exception:\n\n" + text, "Fatal DUCX Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

        /// <summary>
        /// Skips device-change handling while prvIgnoreWndProc is set, but always forwards every
        /// message to the base handler.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (!prvIgnoreWndProc)
            {
                if (m.Msg == WM_DEVICECHANGE)
                {
                    IntPtr wParam = m.WParam;
                    int val = wParam.ToInt32();

                    switch (val)
                    {
                        case DBT_DEVNODES_CHANGED:  //A device has been added to or removed from the system.
                            // BeginInvoke followed at once by EndInvoke runs the port scan on
                            // another thread, but the message handler still waits until the scan
                            // has finished.
                            DelegateCheckComPorts del = new DelegateCheckComPorts(this.CheckComPorts);
                            IAsyncResult _iar = del.BeginInvoke(null, "");
                            del.EndInvoke(_iar);
                            break;
                        default:
                            break;
                    }
                }
            }

            base.WndProc(ref m);
        }

		public delegate void DelegateCheckComPorts();

		/// <summary>
		/// Finds connected devices by asking WMI for Win32_SerialPort entries whose Name contains
		/// "Mega Link". It then queues TOGGLE_CONNECTION with the list of matching ports, or with
		/// null when none was found.
		/// </summary>
		public void CheckComPorts()
		{
			List<SerialPortBean> ports = new List<SerialPortBean>();

			string[] comList = System.IO.Ports.SerialPort.GetPortNames();

			string Description = string.Empty;
			string DeviceID = string.Empty;
			string Win32Device = string.Empty;

			System.Management.ManagementObjectSearcher Searcher = new System.Management.ManagementObjectSearcher("Select * from WIN32_SerialPort");

			try
			{
				// Both the searcher and the result collection are disposed when the loop ends; a
				// ManagementException stops the scan and leaves whatever ports had been collected
				// by then.
				using (Searcher)
				using (System.Management.ManagementObjectCollection found = Searcher.Get())
				foreach (System.Management.ManagementObject Mobject in found)
				{
					Description = Mobject["Name"].ToString();
					DeviceID = Mobject["DeviceID"].ToString();

					if (Description.IndexOf("Mega Link") > -1)
					{
						SerialPortBean portBeanInstance = new SerialPortBean(DeviceID);
						ports.Add(portBeanInstance);
					}
				}
			}
			catch (System.Management.ManagementException)
			{
				//Do Nothing
			}

			if (ports.Count > 0)
			{
				StateMachine.QueueEvent(new
				   DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.TOGGLE_CONNECTION, ports));
			}
			else
			{
				StateMachine.QueueEvent(new
				   DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.TOGGLE_CONNECTION, null));
				// With no device present, any open terminal program windows are asked to close;
				// that program is the one the Diagnostic Terminal command starts.
				this.CloseTeraTerm();
			}
		}

        /// <summary>
        /// Asks every process named "ttermpro" to close its main window. It does not kill them, so
        /// a process may stay open if it ignores the request.
        /// </summary>
        public void CloseTeraTerm()
        {
            Process[] allProc = Process.GetProcesses();

            foreach (Process proc in allProc)
            {
                try
                {
                    if (proc.ProcessName.Equals("ttermpro"))
                    {
                        proc.CloseMainWindow();
                    }
                }
                catch (InvalidOperationException)
                {
                    // The process ended after the list was read; it needs no close request.
                }
            }
        }

		/// <summary>
		/// Saves the recent-file list and queues SHUTDOWN, then keeps pumping window messages until
		/// the state machine reports that it has stopped, and only then calls Application.Exit.
		/// When the state machine was never created, or is not running, it exits at once.
		/// </summary>
		private void ExitApplication()
		{
			if ((StateMachine != null) && (StateMachine.Running))
			{
				Parameters.SetFileHistory(this.prvChildRecentFileNames);
			StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.SHUTDOWN));

			while (StateMachine.Running)
			{
				Application.DoEvents();
			}
			}

			Application.Exit();
		}

		/// <summary>
		/// Reapplies the chosen MDI layout; any value other than the three menu choices falls back
		/// to Cascade.
		/// </summary>
		private void setMdiWindowState()
		{
			if (prvCurrentWindowState == MdiLayout.Cascade)
			{
				LayoutMdi(MdiLayout.Cascade);
			}
			else if (prvCurrentWindowState == MdiLayout.TileHorizontal)
			{
				LayoutMdi(MdiLayout.TileHorizontal);
			}
			else if (prvCurrentWindowState == MdiLayout.TileVertical)
			{
				LayoutMdi(MdiLayout.TileVertical);
			}
			else
			{
				LayoutMdi(MdiLayout.Cascade);
			}
		}

		/// <summary>
		/// Enables the Close menu item only while at least one child window is open.
		/// </summary>
		private void toggleCloseConfig()
		{
			if (MdiChildren.Length > 0)     // Disable Close button if a form is already open
			{
				closeConfigurationToolStripMenuItem.Enabled = true;
			}
			else
			{
				closeConfigurationToolStripMenuItem.Enabled = false;
			}
		}

		/// <summary>
		/// Writes the active child's configuration; ActiveMdiChild is assumed to be a ConfigForm
		/// because this form opens no other kind of MDI child.
		/// </summary>
		private void writeConfiguration()
		{
			if (MdiChildren.Length > 0)
			{
				ConfigForm config = (ConfigForm)ActiveMdiChild;
				config.writeConfigToDevice();
			}
			else
			{
				ShowError("No active configuration available to write.");
			}
		}

		/// <summary>
		/// Shown modally; the form is kept in prvDFUform so CloseFirmwareUpgrade can close it.
		/// </summary>
		private void ShowFirmwareUpgrade()
		{
			prvDFUform = new FirmwareUpgradeForm(this);
			prvDFUform.ShowDialog(this);
		}

		public void ShowError(String _msg)
		{
			MessageBox.Show(this, _msg, "DUCX Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Looks for a form of exactly this type: subclasses do not count.
		/// </summary>
		public static bool IsFormOpen(Type FormType)
		{
			bool retVal = false;
			foreach (Form f in Application.OpenForms)
			{
				if (f.GetType() == FormType)
					retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Checks that a form of this type is still open before closing prvDFUform.
		/// </summary>
		public void CloseFirmwareUpgrade()
		{
			if (IsFormOpen(typeof(FirmwareUpgradeForm)))
			{
				prvDFUform.Close();
			}
		}

		/// <summary>
		/// Modeless, so the write can go on while it is shown; each call replaces the reference
		/// held in prvProgressForm.
		/// </summary>
		public void ShowWriteProgress()
		{
			//use this function to open the writing progress form
			prvProgressForm = new WriteConfigProgressForm();
			prvProgressForm.Show();
		}

		/// <summary>
		/// Creates the progress form on first use. For example, the first call ("Sending", 1, 40)
		/// opens the form and then shows 1 of 40.
		/// </summary>
		public void SetWriteProgress(string _msg, int _sentMessageCount, int _totalMessageCount)
		{
			//use this function to update the writing progress form
			if (IsFormOpen(typeof(WriteConfigProgressForm)))
			{
				prvProgressForm.updateProgressText(_msg, _sentMessageCount, _totalMessageCount);
			}
			else
			{
				ShowWriteProgress();
				prvProgressForm.updateProgressText(_msg, _sentMessageCount, _totalMessageCount);
			}
		}

		/// <summary>
		/// Closes the progress form only if one is currently open.
		/// </summary>
		public void CloseWriteProgress()
		{
			//use this function to close the write progress form
			if (IsFormOpen(typeof(WriteConfigProgressForm)))
			{
				prvProgressForm.Close();
			}
		}

		public void ShowInfo(String _msg)
		{
			MessageBox.Show(this, _msg, "DUCX Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public void ShowWarn(String _msg)
		{
			MessageBox.Show(this, _msg, "DUCX Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// The Connect button doubles as a status indicator: green with the text "Disconnect" when
		/// connected, red with the text "Connect" otherwise.
		/// </summary>
		public void ShowConnectionState(Boolean _state)
		{
			if (_state == true)
			{
				connectToolStripButton.Image = DUCX.Properties.Resources.bullet_triangle_glass_green;
				connectToolStripButton.Text = "Disconnect";
			}
			else
			{
				connectToolStripButton.Image = DUCX.Properties.Resources.bullet_triangle_glass_red;
				connectToolStripButton.Text = "Connect";
			}
		}

		/// <summary>
		/// Opens a ConfigForm child for a configuration. The title goes into the title map if it is
		/// not already there, a non-empty path goes into the recent list, and the layout and Close
		/// item are updated. The numbering counter restarts at 1 when this is the first child, and
		/// otherwise goes up by one: the first window gives 1, the second gives 2.
		/// </summary>
		public void OpenConfigurationFile(String _title, String _path, cConfiguration _config, Boolean _update)
		{
			if (MdiChildren.Length > 0)  // only update this if it is a new configuration
			{
				prvNewConfigurationCount++;
			}
			else
			{
				prvNewConfigurationCount = 0;
				prvNewConfigurationCount++;
			}

			ConfigForm childForm = new ConfigForm(this, _path, _config, _update, _title);
			childForm.MdiParent = this;
			if (!prvChildConfigFormNames.ContainsKey(childForm.Text))
			{
				prvChildConfigFormNames.Add(childForm.Text, childForm.XmlPath);
			}

			if (!String.IsNullOrEmpty(childForm.XmlPath))
			{
				addFileToRecentFileList(childForm.XmlPath);
			}

			childForm.Show();
			setMdiWindowState();
			toggleCloseConfig();

			SetStatusbarMessage("Opened configuration - " + childForm.Text);

			// Set flag to prompt when tab is closed to save data if a file does not already exist
			//
			if (String.IsNullOrEmpty(_path))
			{
				childForm.promptSave = true;
			}
			else
			{
				childForm.promptSave = false;
			}
		}

		/// <summary>
		/// Returns a unique tab title. If Title is taken, the current counter is appended and the
		/// new name is registered: with "XTP Outstation" already open and the counter at 2, the
		/// result is "XTP Outstation.2". If that name is also taken, the Add exception is caught
		/// and the suffixed name is returned anyway.
		/// </summary>
		public String nameConfigForm(String Title, String Path)
		{
			String retVal;

			if (prvChildConfigFormNames.ContainsKey(Title))
			{
				retVal = "." + prvNewConfigurationCount.ToString();
				try
				{
					prvChildConfigFormNames.Add(Title + retVal, Path);
				}
				catch (Exception e)
				{
					Path = e.ToString();
				}

				return Title + retVal;
			}
			return Title;
		}

		/// <summary>
		/// Frees a title so a later window may use it again; removing an unknown title does
		/// nothing.
		/// </summary>
		public void removeTitleFromList(String Title)
		{
			if (prvChildConfigFormNames.ContainsKey(Title))
			{
				prvChildConfigFormNames.Remove(Title);
			}
		}

		/// <summary>
		/// Moves the file to the front of the recent list and trims the list to five entries. For
		/// example, opening B with the list [A, B, C] gives [B, A, C]; adding a sixth new file
		/// drops the oldest. The menu items are rebuilt each time.
		/// </summary>
		public void addFileToRecentFileList(String _fileName)
		{
			//remove the duplicates
			if (prvChildRecentFileNames.Contains(_fileName))
			{
				prvChildRecentFileNames.Remove(_fileName);
			}

			//Add the newest file to the order list
			prvChildRecentFileNames.Insert(0, _fileName);

			//Remove the oldest files until have 5 contains 5 or less entries
			while (prvChildRecentFileNames.Count > 5)
			{
				prvChildRecentFileNames.RemoveAt(prvChildRecentFileNames.Count - 1);
			}

			//Reset the file menu items
			MainForm_RefreshRecentFileMenuItems();
		}

		/// <summary>
		/// Save for the active child. It stops quietly if validate or Populate_Config fails, and
		/// moves to Save As when the configuration has no file yet. Otherwise it creates the target
		/// folder if needed, records the title and recent file, clears the save prompt and queues
		/// XML_FILE_WRITE with the path and configuration.
		/// </summary>
		public void SaveXMLfile()
		{
			if (MdiChildren.Length > 0)  // make sure there is a form to save first
			{
				ConfigForm configToSave = (ConfigForm)ActiveMdiChild;
				if (configToSave.validate() == true)
				{
					if (configToSave.Populate_Config() == true)
					{
						// Check for a valid file already existing
						if (String.IsNullOrEmpty(configToSave.XmlPath))
						{
							// Prompt for file save
							SaveXMLfileAs();
						}
						else
						{
							// Save as existing DUCX file
							// Ensure that the directory to saved to exists before saving
							//
							String pth = System.IO.Path.GetDirectoryName(configToSave.XmlPath);

							if (!System.IO.Directory.Exists(pth))
							{
								System.IO.Directory.CreateDirectory(pth);
							}

							if (!prvChildConfigFormNames.ContainsKey(configToSave.Text))
							{
								prvChildConfigFormNames.Add(configToSave.Text, configToSave.XmlPath);
							}

							addFileToRecentFileList(configToSave.XmlPath);

							// Set flag so that save is not prompted again
							//
							configToSave.promptSave = false;

							object[] args;
							args = new object[] {configToSave.XmlPath, ((ConfigForm)ActiveMdiChild).Config };
							StateMachine.QueueEvent(new DUCX.Events.EventItem(
								DUCX.Constants.eEVENT_ID.XML_FILE_WRITE, args));
						}
					}
				}
			}
			else
			{
				ShowError("No active configuration available to save.");
			}
		}

		/// <summary>
		/// Save As for the active child. The dialog starts in the folder of the current path, or in
		/// the default folder under a name built from the tab title. The write itself is queued by
		/// saveFileDialog_FileOk, which runs when the user confirms, before ShowDialog returns.
		/// </summary>
		public void SaveXMLfileAs()
		{
			if (MdiChildren.Length > 0)  // make sure there is a form to save first
			{
				ConfigForm configToSave = (ConfigForm)ActiveMdiChild;
				if (configToSave.validate() == true)
				{
					if (configToSave.Populate_Config() == true)
					{
						// A cancelled dialog puts this path back, so a later Save still asks for a name.
						String oldPath = configToSave.XmlPath;
						if (String.IsNullOrEmpty(configToSave.XmlPath))
						{
							// For an unsaved tab titled "XTP Outstation", this proposes "<default
							// folder>\XTP Outstation.ducx".
							configToSave.XmlPath = prvDefaultFolder + "\\" + configToSave.Text + ".ducx";
						}

						// The folder of the proposed path becomes the default and is created if
						// missing, so the dialog can open in it.
						prvDefaultFolder = System.IO.Path.GetDirectoryName(configToSave.XmlPath);
						if (!System.IO.Directory.Exists(prvDefaultFolder))
						{
							System.IO.Directory.CreateDirectory(prvDefaultFolder);
						}

						saveFileDialog.InitialDirectory = prvDefaultFolder;
						saveFileDialog.Title = "Save " + System.IO.Path.GetFileName(configToSave.XmlPath);
						saveFileDialog.FileName = System.IO.Path.GetFileName(configToSave.XmlPath);

						if (saveFileDialog.ShowDialog() == DialogResult.OK)
						{
							string fileName = saveFileDialog.FileName;
							prvDefaultFolder = System.IO.Path.GetDirectoryName(fileName);
						}
						else
						{
							configToSave.XmlPath = oldPath;
						}
					}
				}
			}
			else
			{
				ShowError("No active configuration available to save.");
			}
		}

		/// <summary>
		/// Opens a configuration in a new child window with no file path, so it is marked to ask
		/// for a save when closed. The tab is titled "XTP Basestation" when the primary port is 2
		/// or above and "XTP Outstation" otherwise, unless the configuration's own name passes the
		/// checks below.
		/// </summary>
		public void UpdateConfigView(cConfiguration Config, Boolean _update)
		{
			String tabname;
			char[] chars = Config.ConfigName.ToCharArray();
			byte index = 0;

			// Determine title for tab based on configuration set
			//
			if (Config.XTP.PrimaryPort >= 0 && Config.XTP.PrimaryPort >= 2)
			{
				tabname = "XTP Basestation";
			}
			else
			{
				tabname = "XTP Outstation";
			}

			// A name of 1 to 49 characters is used only if its first character is a letter or
			// digit and each later character is printable ASCII (0x20-0x7E) that is also allowed
			// in file names. For example, "Site 1" is used, while "_Site" keeps the default title.
			if ((Config.ConfigName.Length > 0) && Config.ConfigName.Length < 50)
			{
				string invalid = new String(Path.GetInvalidFileNameChars());

				for (index = 0; index < Config.ConfigName.Length; index++)
				{
					if (index == 0)
					{
						// First character must be alphanumeric
						//
						if (!Char.IsLetterOrDigit(chars[index]))
						{
							break;
						}
					}
					else if ((chars[index] < 0x20) || (chars[index] > 0x7E) || (invalid.Contains(chars[index].ToString())))
					{
						break;
					}
				}

				// The loop runs to the end only when no character failed, leaving index equal to
				// the name length.
				if (index == Config.ConfigName.Length)
				{
					tabname = Config.ConfigName;
				}
			}

			OpenConfigurationFile(tabname, "", Config, _update);
		}

		/// <summary>
		/// Shows the text in the status bar. One specific "ignored" message also reports a
		/// disconnected device and rescans the ports.
		/// </summary>
		public void SetStatusbarMessage(String _msg)
		{
			//I figuer that we want to intercept certain messages here.
			statusbarLabel.Text = _msg;
			if (_msg.Equals("Event: READ_FROM_DEVICE ignored.") == true)
			{
				ShowError("Device Not Connected.\nWill attempt to re-connect");
				CheckComPorts();
			}
		}

		public void SetChildButtonState(bool _state)
		{
			if (MdiChildren.Length > 0)
			{
				for (int i = 0; i < MdiChildren.Length; i++)
				{
					ConfigForm config = (ConfigForm)MdiChildren[i];
				}
			}
		}

		/// <summary>
		/// One-shot timeout: commsTimer_Tick stops the timer before queuing CONNECTION_TIMED_OUT,
		/// and CancelCommsTimeout stops it early.
		/// </summary>
		public void ArmCommsTimeout(int _ms)
		{
			commsTimer.Interval = _ms;
			commsTimer.Start();
		}

		/// <summary>
		/// The interval set here replaces the designer's 3000 ms default; the tick clears the
		/// device-change suppression and rescans.
		/// </summary>
		public void ArmResetTimer(int _ms)
		{
			resetTimer.Interval = _ms;
			resetTimer.Start();
		}

		public void CancelCommsTimeout()
		{
			commsTimer.Stop();
		}

		/// <summary>
		/// Only queues DISCONNECT; the state machine handles the rest.
		/// </summary>
		public void DisconnectDevice()
		{
			StateMachine.QueueEvent(new
				DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.DISCONNECT));
		}

		/// <summary>
		/// Copies sent bytes to the protocol monitor when it exists.
		/// </summary>
		public void LogTx(Byte[] data)
		{
			if (this.prvProtocolMonitorForm != null)
			{
				this.prvProtocolMonitorForm.LogTx(data);
			}
		}

		/// <summary>
		/// Copies received bytes to the protocol monitor when it exists.
		/// </summary>
		public void LogRx(Byte[] data)
		{
			if (this.prvProtocolMonitorForm != null)
			{
				this.prvProtocolMonitorForm.LogRx(data);
			}
		}
		#region Private Functions
		/// <summary>
		/// Ignores device add/remove notifications for _ms milliseconds, after which
		/// resetTimer_Tick turns them back on and rescans the ports.
		/// </summary>
		public void TemporarilyIgnoreDeviceConnections(int _ms)
		{
			prvIgnoreWndProc = true;
			ArmResetTimer(_ms);
		}

		/// <summary>
		/// Sets the Close item, runs an initial port scan, then loads the saved file history and
		/// fills the recent-file menu.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			toggleCloseConfig();
			CheckComPorts();
			prvChildRecentFileNames = DUCX.Persistence.Parameters.GetFileHistory();
			MainForm_RefreshRecentFileMenuItems();
		}

		/// <summary>
		/// Hides all five recent-file items, then gives one item to each list entry in order, so
		/// entries beyond the fifth never appear.
		/// </summary>
		private void MainForm_RefreshRecentFileMenuItems()
		{
			openRecentToolStripMenuItem0.Visible = false;
			openRecentToolStripMenuItem1.Visible = false;
			openRecentToolStripMenuItem2.Visible = false;
			openRecentToolStripMenuItem3.Visible = false;
			openRecentToolStripMenuItem4.Visible = false;

			int count = 0;
			foreach (String fileName in prvChildRecentFileNames)
			{
				switch (count++)
				{
					case 0: openRecentToolStripMenuItem0.Text = fileName; openRecentToolStripMenuItem0.Visible = true; break;
					case 1: openRecentToolStripMenuItem1.Text = fileName; openRecentToolStripMenuItem1.Visible = true; break;
					case 2: openRecentToolStripMenuItem2.Text = fileName; openRecentToolStripMenuItem2.Visible = true; break;
					case 3: openRecentToolStripMenuItem3.Text = fileName; openRecentToolStripMenuItem3.Visible = true; break;
					case 4: openRecentToolStripMenuItem4.Text = fileName; openRecentToolStripMenuItem4.Visible = true; break;
				}
				if (count == 5) // allow a maximum of 5 entries in the recent list
				{
					break;
				}
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Application.Exit closes this form too; Mono's has no guard against being called
			// again from here.
			if (e.CloseReason != CloseReason.ApplicationExitCall)
			{
				// A close from the title bar or Alt+F4 runs the normal shutdown; that ends in
				// Application.Exit, whose own close arrives here with ApplicationExitCall and is
				// let through.
				ExitApplication();
			}
		}

		/// <summary>
		/// Queues the read as soon as the dialog confirms, before ShowDialog returns; OpenXMLfile
		/// then only remembers the folder.
		/// </summary>
		private void openFileDialog_FileOk(object sender, CancelEventArgs e)
		{
			StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_READ, openFileDialog.FileName));
		}

		/// <summary>
		/// Takes the new tab title from the chosen file name, keeping the ".ducx" extension but
		/// removing ".xml": "C:\cfg\Site.xml" gives "Site", while "Site.ducx" stays "Site.ducx". If
		/// that title belongs to another open tab, nothing is written. Otherwise the path, title
		/// and save flag are updated and XML_FILE_WRITE is queued.
		/// </summary>
		private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
		{
			ConfigForm configToSave = (ConfigForm)ActiveMdiChild;
			String oldTitle = configToSave.Text;

			// Determine file to save to
			//
			String filePath = saveFileDialog.FileName;
			int slashIndex = filePath.LastIndexOf('\\') + 1;
			String newTitle = filePath.Substring(slashIndex);

			if (newTitle.EndsWith(".xml"))
			{
				newTitle = newTitle.Substring(0, newTitle.Length - 4);
			}

			if (newTitle != oldTitle)
			{
				if (prvChildConfigFormNames.ContainsKey(newTitle))
				{
					MessageBox.Show(this, "A file of this name is already open. Please close it or choose another name", "File name in use", MessageBoxButtons.OK, MessageBoxIcon.Error);
					newTitle = "";
				}
				else
				{
					prvChildConfigFormNames.Add(newTitle, filePath);
					addFileToRecentFileList(filePath);
				}
			}

			if (newTitle != "")
			{
				configToSave.XmlPath = filePath;
				configToSave.Text = newTitle;
				// Set flag so that save is not prompted again
				configToSave.promptSave = false;

				object[] args;
				args = new object[] { configToSave.XmlPath, configToSave.Config };
				StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_WRITE, args));
			}
		}

		/// <summary>
		/// Queues a file-read event with a null path. This is the same event id the open commands
		/// use, told apart only by the missing file name.
		/// </summary>
		private void newConfigToolStripMenuItem_Click(object sender, EventArgs e)
		{

			StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_READ, null));
		}

		private void openConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenXMLfile();
		}

		private void saveConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveXMLfile();
		}

		/// <summary>
		/// Closes the active child and then updates the Close item for whatever windows remain.
		/// </summary>
		private void closeConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
		{

			if (MdiChildren.Length > 0)
			{
				ActiveMdiChild.Close();
			}

			toggleCloseConfig();
		}

		private void portToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CheckComPorts();
		}

		/// <summary>
		/// Goes through ExitApplication so the recent-file history is saved and the state machine
		/// is shut down before exit.
		/// </summary>
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ExitApplication();
		}

		/// <summary>
		/// Stores the layout choice so later child windows are arranged the same way, then applies
		/// it now.
		/// </summary>
		private void cascadeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			prvCurrentWindowState = MdiLayout.Cascade;
			setMdiWindowState();
		}

		private void horizontalToolStripMenuItem_Click(object sender, EventArgs e)
		{
			prvCurrentWindowState = MdiLayout.TileHorizontal;
			setMdiWindowState();
		}

		private void verticalToolStripMenuItem_Click(object sender, EventArgs e)
		{
			prvCurrentWindowState = MdiLayout.TileVertical;
			setMdiWindowState();
		}

		/// <summary>
		/// Modal About box.
		/// </summary>
		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutForm af = new AboutForm();
			af.ShowDialog();
		}

		/// <summary>
		/// Same action as the New menu item.
		/// </summary>
		private void newConfigToolStripButton_Click(object sender, EventArgs e)
		{
			StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_READ, null));
		}

		private void openConfigToolStripButton_Click(object sender, EventArgs e)
		{
			OpenXMLfile();
		}

		/// <summary>
		/// Creates the default folder if needed and shows the open dialog there. The file is queued
		/// by openFileDialog_FileOk, so this only records the chosen folder for next time.
		/// </summary>
		private void OpenXMLfile()
		{
			if (!System.IO.Directory.Exists(prvDefaultFolder))
			{
				System.IO.Directory.CreateDirectory(prvDefaultFolder);
			}

			openFileDialog.InitialDirectory = prvDefaultFolder;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog.FileName;
				prvDefaultFolder = System.IO.Path.GetDirectoryName(fileName);
			}
		}

		private void saveConfigToolStripButton_Click(object sender, EventArgs e)
		{
			SaveXMLfile();
		}

		/// <summary>
		/// A manual connect also ends any device-change suppression before scanning the ports.
		/// </summary>
		private void connectToolStripButton_Click(object sender, EventArgs e)
		{
			prvIgnoreWndProc = false;
			CheckComPorts();
		}

		/// <summary>
		/// Starts the terminal program from the application folder; CloseTeraTerm closes it again
		/// when no device is found.
		/// </summary>
		private void diagnosticsToolStripButton_Click(object sender, EventArgs e)
		{
			Process.Start(Application.StartupPath + "\\ttermpro.exe");
		}

		/// <summary>
		/// Reports use the same path as printing.
		/// </summary>
		private void ReportToolStripButton_Click(object sender, EventArgs e)
		{
			printToolStripMenuItem1_Click(sender, e);
		}
		


		/// <summary>
		/// Queues READ_FROM_DEVICE without any check here; SetStatusbarMessage reacts when the
		/// state machine reports that it ignored the event.
		/// </summary>
		private void readDeviceToolStripButton_Click(object sender, EventArgs e)
		{
			StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.READ_FROM_DEVICE));
		}

		private void onlineManualToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string strStartPath = Application.StartupPath + "/Docs/Mega_Link Manual Iss 6.pdf";

				if (System.IO.File.Exists(strStartPath) == true)
				{
					Process.Start(strStartPath);
				}
				else
				{
					MessageBox.Show(this, "The system cannot find the Mega_Link Manual", "Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				MessageBox.Show(this, "An error occurred when opening the Mega_Link Manual:\n\n" + ex.ToString(), "Technical Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + ex.ToString(), "User Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Stops the timer so the timeout fires only once per arming.
		/// </summary>
		private void commsTimer_Tick(object sender, EventArgs e)
		{
			commsTimer.Stop();
			StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.CONNECTION_TIMED_OUT));
		}
		
		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveXMLfileAs();
		}

		private void saveAsConfigToolStripButton_Click(object sender, EventArgs e)
		{
			SaveXMLfileAs();
		}

		/// <summary>
		/// Uses the menu item's text as the file path. A missing file is reported and left in the
		/// recent list.
		/// </summary>
		private void openRecentToolStripMenuItem0_Click(object sender, EventArgs e)
		{
			if (System.IO.File.Exists(openRecentToolStripMenuItem0.Text))
			{
				StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_READ, openRecentToolStripMenuItem0.Text));
			}
			else
			{
				MessageBox.Show(openRecentToolStripMenuItem0.Text + " doesn't exist.", "File Not Found", MessageBoxButtons.OK);
			}
		}

		private void openRecentToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if (System.IO.File.Exists(openRecentToolStripMenuItem1.Text))
			{
				StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_READ, openRecentToolStripMenuItem1.Text));
			}
			else
			{
				MessageBox.Show(openRecentToolStripMenuItem1.Text + " doesn't exist.", "File Not Found", MessageBoxButtons.OK);
			}
		}

		private void openRecentToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			if (System.IO.File.Exists(openRecentToolStripMenuItem2.Text))
			{
				StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_READ, openRecentToolStripMenuItem2.Text));
			}
			else
			{
				MessageBox.Show(openRecentToolStripMenuItem2.Text + " doesn't exist.", "File Not Found", MessageBoxButtons.OK);
			}
		}

		private void openRecentToolStripMenuItem3_Click(object sender, EventArgs e)
		{
			if (System.IO.File.Exists(openRecentToolStripMenuItem3.Text))
			{
				StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_READ, openRecentToolStripMenuItem3.Text));
			}
			else
			{
				MessageBox.Show(openRecentToolStripMenuItem3.Text + " doesn't exist.", "File Not Found", MessageBoxButtons.OK);
			}
		}

		private void openRecentToolStripMenuItem4_Click(object sender, EventArgs e)
		{
			if (System.IO.File.Exists(openRecentToolStripMenuItem4.Text))
			{
				StateMachine.QueueEvent(new DUCX.Events.EventItem(DUCX.Constants.eEVENT_ID.XML_FILE_READ, openRecentToolStripMenuItem4.Text));
			}
			else
			{
				MessageBox.Show(openRecentToolStripMenuItem4.Text + " doesn't exist.", "File Not Found", MessageBoxButtons.OK);
			}
		}

		private void writeConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			writeConfiguration();
		}

		private void writeConfigurationToolStripButton_Click(object sender, EventArgs e)
		{
			writeConfiguration();
		}

		private void FirmwareUpgradeToolStripButton_Click(object sender, EventArgs e)
		{
			ShowFirmwareUpgrade();
		}

		private void FirmwareUpgradeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowFirmwareUpgrade();
		}

		/// <summary>
		/// Ends the suppression window set by TemporarilyIgnoreDeviceConnections and rescans, so a
		/// device change missed during that time is still picked up.
		/// </summary>
		private void resetTimer_Tick(object sender, EventArgs e)
		{
			resetTimer.Stop();
			prvIgnoreWndProc = false;
			CheckComPorts();
		}

		/// <summary>
		/// Opens the PDF with the program associated with it; a Win32Exception from starting it is
		/// reported apart from other failures.
		/// </summary>
		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			try
			{
				string strStartPath = Application.StartupPath + "/Docs/Mega_Link Quick-Start Manual.pdf";

				if (System.IO.File.Exists(strStartPath) == true)
				{
					Process.Start(strStartPath);
				}
				else
				{
					MessageBox.Show(this,"The system cannot find the Mega_Link Quick-Start Manual", "Quick-Start Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				MessageBox.Show(this,"An error occurred when opening the Mega_Link Quick-Start Manual:\n\n" + ex.ToString(), "QuickStart Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this,"DUCX has experienced an unhandled exception:\n\n" + ex.ToString(), "QuickStart Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Builds a report window for the active child. The report name is the file path, or the
		/// tab title when there is no path, with everything from the last '.' and everything up to
		/// the last '\' removed. "C:\cfg\Site.ducx" gives "Site"; an unsaved tab titled "XTP
		/// Outstation.2" gives "XTP Outstation".
		/// </summary>
		private void printToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if (MdiChildren.Length > 0)  // make sure there is a form to print data from
			{
				ConfigForm configToPrint = (ConfigForm)ActiveMdiChild;
				configToPrint.Populate_Config();

				String winName = configToPrint.Text;
				String cfgName = configToPrint.XmlPath;

				if (cfgName.Equals(""))
				{
					cfgName = winName;
				}

				int dotIndex = cfgName.LastIndexOf('.');
				if (dotIndex != -1)
				{
					cfgName = cfgName.Remove(dotIndex);
				}

				int slashIndex = cfgName.LastIndexOf('\\');
				if (slashIndex != -1)
				{
					cfgName = cfgName.Remove(0, slashIndex + 1);
				}

				// The wait cursor covers building the report form; it is reset here and again
				// after the if/else.
				this.Cursor = Cursors.WaitCursor;
				ReportForm newForm = new ReportForm(cfgName, configToPrint.Config, configToPrint.SourceDataRoutingStrings, configToPrint.DestDataRoutingStrings);
				newForm.Text = winName;
				newForm.WindowState = FormWindowState.Normal;
				newForm.Show(this);
				this.Cursor = Cursors.Default;
			}
			else
			{
				ShowError("No active configuration available to view report.");
			}

			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Opens the ReadMe file from the Docs folder with its associated program, reporting a
		/// missing file or a failed start.
		/// </summary>
		private void readMeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string strStartPath = Application.StartupPath + "/Docs/ReadMe.rtf";

				if (System.IO.File.Exists(strStartPath) == true)
				{
					Process.Start(strStartPath);
				}
				else
				{
					MessageBox.Show(this, "The system cannot find ReadMe", "ReadMe", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				MessageBox.Show(this, "An error occurred when opening ReadMe:\n\n" + ex.ToString(), "ReadMe", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + ex.ToString(), "ReadMe", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void mainToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
		}

		/// <summary>
		/// The toolbar Print button shares the Print menu handler.
		/// </summary>
		private void PrintButtonClicked(object sender, EventArgs e)
		{
			printToolStripMenuItem1_Click(sender, e);
		}

		/// <summary>
		/// Opens the Mega_Messenger quick-start PDF from the Docs folder, the same way as the other
		/// manual items.
		/// </summary>
		private void megaMessengerQuickStartManualToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string strStartPath = Application.StartupPath + "/Docs/Mega_Messenger Quick-Start Manual.pdf";

				if (System.IO.File.Exists(strStartPath) == true)
				{
					Process.Start(strStartPath);
				}
				else
				{
					MessageBox.Show(this, "The system cannot find the Mega_Messenger Quick-Start Manual", "Mega_Messenger Quick-Start Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				MessageBox.Show(this, "An error occurred when opening the Mega_Messenger Quick-Start Manual:\n\n" + ex.ToString(), "Mega_Messenger Quick-Start Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + ex.ToString(), "Mega_Messenger Quick-Start Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Opens the SMS quick-start PDF from the Docs folder; a missing file and a failed start
		/// each have their own message.
		/// </summary>
		private void sMSTextMessagingQuickStartManualToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string strStartPath = Application.StartupPath + "/Docs/SMS Text Messaging Quick Start Manual.pdf";

				if (System.IO.File.Exists(strStartPath) == true)
				{
					Process.Start(strStartPath);
				}
				else
				{
					MessageBox.Show(this, "The system cannot find the SMS Text Messaging Quick Start Manual", "Quick-Start Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				MessageBox.Show(this, "An error occurred when opening the SMS Text Messaging Quick Start Manual:\n\n" + ex.ToString(), "QuickStart Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + ex.ToString(), "SMS Text Messaging Quick Start Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		private void fileToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Opens the USB driver instructions PDF from the Docs folder with its associated program.
		/// </summary>
		private void uSBDriverInstallationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string strStartPath = Application.StartupPath + "/Docs/USB Driver Installation.pdf";

				if (System.IO.File.Exists(strStartPath) == true)
				{
					Process.Start(strStartPath);
				}
				else
				{
					MessageBox.Show(this, "The system cannot find the USB Driver Installation instructions", "USB Driver Installation instructions", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				MessageBox.Show(this, "An error occurred when opening the USB Driver Installation instructions:\n\n" + ex.ToString(), "USB Driver Installation instructions", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + ex.ToString(), "USB Driver Installation instructions", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Opens the technical manual PDF from the Docs folder, reporting a missing file or a
		/// failed start.
		/// </summary>
		private void megaLinkTechnicalManualToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string strStartPath = Application.StartupPath + "/Docs/Mega_Link Manual Iss 6.pdf";

				if (System.IO.File.Exists(strStartPath) == true)
				{
					Process.Start(strStartPath);
				}
				else
				{
					MessageBox.Show(this, "The system cannot find the Mega_Link Technical Manual", "Mega_Link Technical Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				MessageBox.Show(this, "An error occurred when opening the Mega_Link Technical Manual:\n\n" + ex.ToString(), "Mega_Link Technical Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + ex.ToString(), "Mega_Link Technical Manual", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion  // Private Functions
	}
}
