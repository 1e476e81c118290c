/*
 * Exercises the configuration, port settings, report and main windows by setting their private
 * controls and calling their private handlers through reflection. The result is then saved to XML
 * and opened again to see what was kept. The last test runs the whole program on its own thread,
 * hands a file to a second process started from the same assembly, and closes the program. It
 * checks that windows open on the main window's thread and that the state machine stops. A renamed
 * private field or method makes Field or Call fail when the test runs, not when it builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using DUCX.Configuration;
using DUCX.Constants;
using DUCX.Events;
using DUCX.Forms;
using IPAddressControlLib;
using Xunit;

namespace DUCX.Tests
{
    /// <summary>
    /// The windows, driven through their own members as the main window joins them.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Looks up a non-public instance field by name on the object's own type. With no such
        /// field GetField returns null, and the GetValue call throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Arguments must match the method's parameters in number and type. Exceptions from the
        /// called method arrive wrapped in a TargetInvocationException.
        /// </summary>
        private static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        private static cConfiguration SaveAndOpen(ConfigForm form)
        {
            // One fixed temp file, overwritten on each call.
            string path = Path.Combine(Path.GetTempPath(), "ducx-window-test.ducx");
            new XmlConfigWriter().WriteConfig(path, form.Config, null, null);
            return new XmlConfigReader().ReadXmlConfig(path);
        }

        [Fact]
        public void EditedConfigurationIsSavedAndOpenedAgain()
        {
            MainForm main = new MainForm();
            ConfigForm form = new ConfigForm(main, "", new cConfiguration(), false, "XTP Outstation");

            // The check must pass before the entry is stored; the reopened file later shows
            // CommsRouting[5] as 2.
            Assert.True(form.VerifyComRoutingEntry(5, 2));
            form.UpdateComRouting(null, 5, 2, "2 > 5");
            // Index 3 must be free before it is filled, and the update must report success.
            Assert.False(form.ipAddressExists(3));
            Assert.True(form.updateIpTableEntry(null, 3, "10.0.0.3"));
            Assert.True(form.updateSmsTableEntry(0, "0123456789"));
            DataGridView routes = Field<DataGridView>(form, "dataRoutingGrid");
            // Appends an empty row; its cells are then given strings, as a user would type or pick
            // them.
            Call(form, "insertDataRouting", INSERT.APPEND);
            DataGridViewCellCollection cells = routes.Rows[0].Cells;
            cells[(int)DATA_ROUTING.SOURCE_TYPE].Value = "Digital Input";
            cells[(int)DATA_ROUTING.SOURCE_POINT].Value = "5";
            cells[(int)DATA_ROUTING.DEST_TYPE].Value = "Fieldbus Input Register";
            cells[(int)DATA_ROUTING.DEST_POINT].Value = "10";
            cells[(int)DATA_ROUTING.QUANTITY].Value = "4";
            cells[(int)DATA_ROUTING.DESCRIPTION].Value = "pump running";

            // validate checks the grid, and Populate_Config copies it into form.Config, which is
            // what SaveAndOpen writes. Both must pass before saving.
            Assert.True(form.validate());
            Assert.True(form.Populate_Config());
            ConfigForm reopened = new ConfigForm(main, "saved.ducx", SaveAndOpen(form), false, "saved");

            Assert.Equal(2, reopened.Config.CommsRouting[5]);
            Assert.Equal("10.0.0.3", reopened.Config.IPaddressTable.GetIpString(3));
            Assert.Equal("0123456789", reopened.Config.SMSnumberTable.GetSmsNumber(0));
            // The reopened form builds one grid row from the saved configuration's single entry.
            Assert.Equal(1, Field<DataGridView>(reopened, "dataRoutingGrid").Rows.Count);
            Assert.Equal(Samples.Describe(form.Config.DataRouting[0]), Samples.Describe(reopened.Config.DataRouting[0]));
            // The source address column was never set, and the text shows station 0.
            Assert.Equal("Station 0 Digital Input Number 5", reopened.SourceDataRoutingStrings[0]);

            // A source point of 10001 fails validation where 5 passed; the message box that
            // appears is closed by AnswerMessageBoxes.
            cells[(int)DATA_ROUTING.SOURCE_POINT].Value = "10001";
            Samples.AnswerMessageBoxes(() => Assert.False(form.validate()));
        }

        [Fact]
        public void PortSettingsAcceptedWithOkAreSaved()
        {
            ConfigForm form = new ConfigForm(new MainForm(), "", new cConfiguration(), false, "XTP Outstation");
            // With COM1's interface set this way, the port window enables its GPRS settings.
            form.Config.CommsInterface[0] = cCommsInterface.MODEM_AND_RADIO;

            PortSettingForm cancelled = new PortSettingForm(form, cPorts.COM1);
            Field<RadioButton>(cancelled, "parityEvenRadioButton").Checked = true;
            // Cancelling leaves the configuration's parity as it was, even though the even radio
            // button was checked.
            Call(cancelled, "cancelButton_Click", null, EventArgs.Empty);
            Assert.Equal(cParity.NONE, form.Config.CommsConfig[0].Parity);
            // A COM3 window shows its IP settings disabled with this configuration.
            Assert.False(Field<GroupBox>(new PortSettingForm(form, cPorts.COM3), "IPgroupBox").Enabled);

            PortSettingForm ports = new PortSettingForm(form, cPorts.COM1);
            Assert.True(Field<GroupBox>(ports, "GPRSgroupBox").Enabled);
            Field<RadioButton>(ports, "parityOddRadioButton").Checked = true;
            Field<RadioButton>(ports, "bitLength7RadioButton").Checked = true;
            Field<NumericUpDown>(ports, "AerialGainNumericUpDown").Value = 6;
            // The RG58 choice is expected to be saved as cable type 3.
            Field<ComboBox>(ports, "CableTypeComboBox").SelectedItem = "RG58";
            Field<TextBox>(ports, "APNtextBox").Text = "internet";
            Field<IPAddressControl>(ports, "IPaddressControl").Text = "10.1.2.3";
            Field<IPAddressControl>(ports, "SubnetMaskControl").Text = "255.255.0.0";
            Field<IPAddressControl>(ports, "DefaultGatewayControl").Text = "10.1.0.1";
            // OK copies the window's controls into form.Config, which is then saved and opened.
            Call(ports, "OKbutton_Click", null, EventArgs.Empty);
            cConfiguration saved = SaveAndOpen(form);

            Assert.Equal(cParity.ODD, saved.CommsConfig[0].Parity);
            Assert.Equal(cBitLength.BITS7, saved.CommsConfig[0].Bits);
            Assert.Equal(6, saved.PortParams[0].AerialGain);
            Assert.Equal(3, saved.PortParams[0].CableType);
            Assert.Equal("internet", saved.PortParams[0].APN);
            Assert.Equal("10.1.2.3", saved.PortParams[0].IpAddressString);
            Assert.Equal("255.255.0.0", saved.PortParams[0].SubnetMaskString);
            Assert.Equal("10.1.0.1", saved.PortParams[0].DefaultGatewayString);
            Assert.Equal(cCommsInterface.MODEM_AND_RADIO, saved.CommsInterface[0]);
        }

        [Fact]
        public void ReportShowsTheConfigurationsValues()
        {
            ConfigForm form = new ConfigForm(new MainForm(), "", Samples.Configuration(), false, "Report");
            ReportForm report = new ReportForm("Report", form.Config, form.SourceDataRoutingStrings, form.DestDataRoutingStrings);

            report.Show();
            // The report's data set is read between Show and Close; the viewer's source is a
            // ReportDocument whose DataSource holds the tables.
            DataSet data = ((ReportDocument)Field<CrystalReportViewer>(report, "crystalReportViewer").ReportSource).DataSource;
            report.Close();

            Assert.Equal("10.0.0.3", data.Tables["OutstationIP"].Rows[0]["IPstring"]);
            Assert.Equal("pump running", data.Tables["Line"].Rows[0]["Description"]);
            Assert.Equal(form.SourceDataRoutingStrings[0], data.Tables["Line"].Rows[0]["SourceText"]);
            // The XTP settings fill a single row.
            Assert.Single(data.Tables["XTP"].Rows);
            Assert.Equal(5, form.Config.PortParams[0].Channel);
        }

        [Fact]
        public void ProgramStartsWithAFileTakesASecondStartsFileAndStopsOnExit()
        {
            // Two copies of the same configuration, one for the command line and one for the
            // second process, so each window can be found by its own path.
            string path = Path.Combine(Path.GetTempPath(), "ducx-handed-over.ducx");
            string started = Path.Combine(Path.GetTempPath(), "ducx-started.ducx");
            new XmlConfigWriter().WriteConfig(path, Samples.Configuration(), null, null);
            File.Copy(path, started, true);
            MainForm main = new MainForm();
            // Set on Shown, so the test waits until the main window is on screen before calling
            // into it.
            ManualResetEvent shown = new ManualResetEvent(false);
            main.Shown += (s, e) => shown.Set();

            // Its own thread, since closing the program ends that thread's message loop.
            Thread program = new Thread(() => main.Run(new[] { started }));
            program.Start();
            Assert.True(shown.WaitOne(60000));
            // Each read of a window goes through Invoke, onto the program's thread.
            Assert.Equal("DUCX - Version " + main.DucxVersion, (string)main.Invoke(new Func<string>(() => main.Text)));

            // The command line's file opens in a window made on the main window's thread.
            Func<ConfigForm> opened = () => main.MdiChildren.Cast<ConfigForm>().FirstOrDefault(c => c.XmlPath == started);
            UnitStandIn.WaitFor(() => (bool)main.Invoke(new Func<bool>(() => opened() != null)));
            // InvokeRequired being false shows that the window's handle belongs to the main
            // window's thread.
            Assert.False((bool)main.Invoke(new Func<bool>(() => opened().InvokeRequired)));
            Samples.AssertSameSections(Samples.Configuration(), ((ConfigForm)main.Invoke(opened)).Config);

            // Ctrl+C is left to the text being edited, and the monitor shows a frame it can't decode.
            main.Invoke(new Action(() => Call(main, "ProcessCmdKey", System.Windows.Forms.Message.Create(main.Handle, 0x100, (IntPtr)Keys.C, IntPtr.Zero), Keys.Control | Keys.C)));
            Assert.NotNull(main.Invoke(opened));
            // LogRx runs on the program's thread; reaching the next step shows that it returned.
            main.Invoke(new Action(() => main.LogRx(new byte[] { 1, 2, 3 })));

            // A new configuration whose Save As is cancelled still has no file.
            main.Invoke(new Action(() => main.StateMachine.QueueEvent(new EventItem(eEVENT_ID.XML_FILE_READ, null))));
            Func<ConfigForm> created = () => main.MdiChildren.Cast<ConfigForm>().FirstOrDefault(c => c.Text == "Configuration");
            UnitStandIn.WaitFor(() => (bool)main.Invoke(new Func<bool>(() => created() != null)));
            // The Save As dialog is closed unanswered, so XmlPath stays empty.
            main.Invoke(new Action(() => Samples.AnswerMessageBoxes(main.SaveXMLfileAs)));
            Assert.Equal("", ((ConfigForm)main.Invoke(created)).XmlPath);

            // A second start with a file must exit with code 0 within 60 seconds, and the running
            // program must then show a window for that file.
            Process second = Process.Start("mono", "\"" + typeof(MainForm).Assembly.Location + "\" \"" + path + "\"");
            Assert.True(second.WaitForExit(60000));
            Assert.Equal(0, second.ExitCode);
            UnitStandIn.WaitFor(() => (bool)main.Invoke(new Func<bool>(() => main.MdiChildren.Cast<ConfigForm>().Any(c => c.XmlPath == path))));

            // Closing the main window on its own thread ends Run there, so the program thread can
            // be joined; the state machine must have stopped by then.
            main.Invoke(new Action(main.Close));
            Assert.True(program.Join(60000));
            Assert.False(main.StateMachine.Running);
        }
    }
}
