/*
 * Drives the StateMachine, built on a MainForm, through queued events over a socat
 * pseudo-terminal. Connect puts the unit program on the far end, so whole reads, writes and
 * upgrades run against it and its log. ConnectScripted puts the test itself there, reading each
 * frame with UnitStandIn.Read and replying with Answer. Each step queues an event, then polls
 * through UnitStandIn.WaitFor for a visible result: a nonzero target version once connected, a
 * null SerialPort once the port has closed, or a line in the unit's log. Each test ends with Stop
 * so the state machine finishes before the UnitStandIn is disposed.
 */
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
        /// <summary>
        /// The target version turning nonzero is taken as the mark that the unit's status reply has
        /// been stored. Otherwise WaitFor fails the test after 60 seconds.
        /// </summary>
        private static StateMachine Connect(UnitStandIn unit)
        {
            StateMachine stateMachine = new StateMachine(new MainForm());
            stateMachine.QueueEvent(new EventItem(eEVENT_ID.CONNECT, new List<SerialPortBean> { new SerialPortBean(unit.Port) }));
            UnitStandIn.WaitFor(() => stateMachine.Config.DUCXstatus.TargetVersionNo != 0);
            return stateMachine;
        }

        /// <summary>
        /// The status a scripted unit answers with: firmware 1.0.18, bank 1, COM1 radio, COM2 Ethernet.
        /// </summary>
        private static readonly byte[] Status = { 1, 0x12, 0x10, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2, 1, 13, 7 };

        private static StateMachine ConnectScripted(UnitStandIn unit, StateMachine stateMachine = null)
        {
            // A state machine passed in is reused after its port has closed.
            stateMachine = stateMachine ?? new StateMachine(new MainForm());
            // A fresh configuration replaces the one from any earlier connection, so the wait
            // below watches a version that only this ping's answer fills in.
            stateMachine.Config = new cConfiguration();
            stateMachine.QueueEvent(new EventItem(eEVENT_ID.CONNECT, new List<SerialPortBean> { new SerialPortBean(unit.Port) }));
            // The first frame after connecting must be a ping; any other opcode fails here, before
            // an answer is sent.
            Assert.Equal((byte)eOPCODE.PING_COMMAND, unit.Read().OpCode);
            unit.Answer((byte)eOPCODE.RESPOND_PING_COMMAND, Status);
            UnitStandIn.WaitFor(() => stateMachine.Config.DUCXstatus.TargetVersionNo != 0);
            return stateMachine;
        }

        /// <summary>
        /// Asks for a read, which pings first, and takes the ping off the line.
        /// </summary>
        private static void RequestRead(UnitStandIn unit, StateMachine stateMachine)
        {
            stateMachine.QueueEvent(new EventItem(eEVENT_ID.READ_FROM_DEVICE));
            Assert.Equal((byte)eOPCODE.PING_COMMAND, unit.Read().OpCode);
        }

        private static void AssertEntryCountRequested(UnitStandIn unit)
        {
            XTP_Message request = unit.Read();
            Assert.Equal((byte)eOPCODE.GET_DATA_ROUTING_REQUEST, request.OpCode);
            // The entry-count request is told apart from other data-routing requests by 0xFF 0xFF
            // in its first two payload bytes.
            Assert.Equal(new byte[] { 0xFF, 0xFF }, request.Payload.Take(2));
        }

        private static void Stop(StateMachine stateMachine)
        {
            stateMachine.QueueEvent(new EventItem(eEVENT_ID.SHUTDOWN));
            // Running going false marks the end of the state machine's work.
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
                // SerialPort stays set while connected; the other tests take it turning null as
                // the port having closed.
                Assert.NotNull(stateMachine.SerialPort);
                Stop(stateMachine);
            }
        }

        [Fact]
        public void PingAnsweredWithAnotherReplyOrNotAtAllClosesThePort()
        {
            using (UnitStandIn unit = new UnitStandIn(true))
            {
                StateMachine stateMachine = ConnectScripted(unit);

                RequestRead(unit, stateMachine);
                // A reply with any opcode other than the ping answer must close the port.
                unit.Answer((byte)eOPCODE.MESSAGE_RECEIVED, new byte[0]);
                UnitStandIn.WaitFor(() => stateMachine.SerialPort == null);

                // The same state machine connects again. This time the ping is left unanswered,
                // and the test queues the time-out event itself.
                ConnectScripted(unit, stateMachine);
                RequestRead(unit, stateMachine);
                stateMachine.QueueEvent(new EventItem(eEVENT_ID.CONNECTION_TIMED_OUT));
                UnitStandIn.WaitFor(() => stateMachine.SerialPort == null);
                Stop(stateMachine);
            }
        }

        [Fact]
        public void ReadGoesOnAfterAPingAnswerWithFlagsAndStartsAgainAfterAnInterruptedRead()
        {
            using (UnitStandIn unit = new UnitStandIn(true))
            {
                StateMachine stateMachine = ConnectScripted(unit);

                RequestRead(unit, stateMachine);
                // Flags 1 is shifted into byte 7 as 1 << 5 = 0x20. With that bit set the answer
                // still counts, and the read goes on to ask for the entry count.
                unit.Answer((byte)eOPCODE.RESPOND_PING_COMMAND, Status, 1);
                AssertEntryCountRequested(unit);

                // The entry count is never answered; the link is dropped and made again.
                stateMachine.QueueEvent(new EventItem(eEVENT_ID.DISCONNECT));
                UnitStandIn.WaitFor(() => stateMachine.SerialPort == null);
                ConnectScripted(unit, stateMachine);
                // After reconnecting, a new read starts again with a ping and the entry count
                // instead of carrying on from the unanswered request.
                RequestRead(unit, stateMachine);
                unit.Answer((byte)eOPCODE.RESPOND_PING_COMMAND, Status);
                AssertEntryCountRequested(unit);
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
                // The unit program's log line for opcode 139 is taken as the end of the write.
                UnitStandIn.WaitFor(() => unit.Log.Contains("opcode 139"));
                stateMachine.QueueEvent(new EventItem(eEVENT_ID.READ_FROM_DEVICE));
                // A read replaces Config with a new object. The second SMS number being filled is
                // taken as the read having reached that section.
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
            // A size that needs no padding after one that did.
            DFUconfig sizes = new DFUconfig();
            sizes.UpgradeImageSize = 301;
            // TotalSize must follow the latest size: 300 gives 300, so nothing worked out for 301
            // may remain.
            sizes.UpgradeImageSize = 300;
            Assert.Equal(300u, sizes.TotalSize);

            using (UnitStandIn unit = new UnitStandIn())
            {
                StateMachine stateMachine = Connect(unit);
                // Each byte is i * 7 cut to a byte, so the two halves of the 1000-byte image hold
                // different data.
                byte[] image = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();

                stateMachine.QueueEvent(new EventItem(eEVENT_ID.FIRMWARE_UPGRADE, image));
                UnitStandIn.WaitFor(() => unit.Log.Contains("bank 2 selected"));

                // The unit runs bank 1, so bank 2 takes the image's second half.
                byte[] crc = new XTP_Message().calcLongCRC(image.Skip(500).ToArray());
                // The unit logs the length and the CRC as decimal numbers. The expected CRC is
                // built low byte first, crc[0] + crc[1] * 256, over the 500 bytes of the second
                // half.
                Match kept = Regex.Match(unit.Log, "bank 2 holds (\\d+) bytes, CRC (\\d+)");
                Assert.Equal("500", kept.Groups[1].Value);
                Assert.Equal((crc[0] + (crc[1] << 8)).ToString(), kept.Groups[2].Value);
                // The port closes once the upgrade has ended.
                UnitStandIn.WaitFor(() => stateMachine.SerialPort == null);
                Stop(stateMachine);
            }
        }
    }
}
