using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DUCX.Configuration;
using DUCX.Constants;
using DUCX.Events;
using DUCX.Forms;
using DUCX.Model;
using DUCX.XTP;
using Xunit;

namespace DUCX.Tests
{
    /// <summary>
    /// The state machine and the port handler, as the main window joins them, against the unit's
    /// stand-in.
    /// </summary>
    public class DeviceTests
    {
        private static StateMachine Connect(UnitStandIn unit)
        {
            StateMachine stateMachine = new StateMachine(new MainForm());
            stateMachine.QueueEvent(new EventItem(eEVENT_ID.CONNECT, new List<SerialPortBean> { new SerialPortBean(unit.Port) }));
            UnitStandIn.WaitFor(() => stateMachine.Config.DUCXstatus.TargetVersionNo != 0);
            return stateMachine;
        }

        private static void Stop(StateMachine stateMachine)
        {
            stateMachine.QueueEvent(new EventItem(eEVENT_ID.SHUTDOWN));
            UnitStandIn.WaitFor(() => !stateMachine.Running);
        }

        [Fact]
        public void ConnectReadsTheUnitsStatus()
        {
            using (UnitStandIn unit = new UnitStandIn())
            {
                StateMachine stateMachine = Connect(unit);

                cDUCXstatus status = stateMachine.Config.DUCXstatus;
                Assert.Equal(0x1012, status.TargetVersionNo);
                Assert.Equal(1, status.CurrentBank);
                Assert.Equal(new[] { 13, 7 }, status.CommsInterface.Take(2));
                Assert.NotNull(stateMachine.SerialPort);
                Stop(stateMachine);
            }
        }

        [Fact]
        public void WrittenConfigurationReadsBackInEverySection()
        {
            using (UnitStandIn unit = new UnitStandIn())
            {
                StateMachine stateMachine = Connect(unit);
                cConfiguration written = Samples.Configuration();

                stateMachine.QueueEvent(new EventItem(eEVENT_ID.WRITE_TO_DEVICE, written));
                UnitStandIn.WaitFor(() => unit.Log.Contains("opcode 139"));
                stateMachine.QueueEvent(new EventItem(eEVENT_ID.READ_FROM_DEVICE));
                UnitStandIn.WaitFor(() => (stateMachine.Config != written) && (stateMachine.Config.SMSnumberTable.GetSmsNumber(1) != null));

                Samples.AssertSameSections(written, stateMachine.Config);
                Assert.Equal(written.NoEntries, stateMachine.Config.NoEntries);
                Assert.Equal(written.ConfigName, stateMachine.Config.ConfigName);
                Stop(stateMachine);
            }
        }

        [Fact]
        public void FirmwareUpgradeSendsTheUpgradeBanksHalfOfTheImage()
        {
            using (UnitStandIn unit = new UnitStandIn())
            {
                StateMachine stateMachine = Connect(unit);
                byte[] image = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();

                stateMachine.QueueEvent(new EventItem(eEVENT_ID.FIRMWARE_UPGRADE, image));
                UnitStandIn.WaitFor(() => unit.Log.Contains("bank 2 selected"));

                // The unit runs bank 1, so bank 2 takes the image's second half.
                byte[] crc = new XTP_Message().calcLongCRC(image.Skip(500).ToArray());
                Match kept = Regex.Match(unit.Log, "bank 2 holds (\\d+) bytes, CRC (\\d+)");
                Assert.Equal("500", kept.Groups[1].Value);
                Assert.Equal((crc[0] + (crc[1] << 8)).ToString(), kept.Groups[2].Value);
                UnitStandIn.WaitFor(() => stateMachine.SerialPort == null);
                Stop(stateMachine);
            }
        }
    }
}
