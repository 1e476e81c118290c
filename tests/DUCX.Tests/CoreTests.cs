/*
 * Checks, without any serial line, the code that turns frames and configurations into bytes or
 * text and back. An XTP frame is built, given the unit's source address and decoded again. A
 * configuration is saved as XML under one culture and opened under another. Each configuration
 * section goes through its Serialise payload converter and back into an empty configuration. The
 * assembly attribute makes every test class in this assembly run one at a time, so tests that
 * write the same fixed temp file names never overlap.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using DUCX.Configuration;
using DUCX.Message;
using DUCX.XTP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DUCX.Tests
{
    public class CoreTests
    {
        [Fact]
        public void XtpMessageDecodesWhatItEncodes()
        {
            byte[] payload = { 1, 2, 3, 250 };
            XTP_Message sent = new XTP_Message(137, payload);
            // Cloned so that setting byte 5 leaves sent.Message as it was built, and the CRC check
            // below reads that unchanged frame.
            byte[] frame = (byte[])sent.Message.Clone();

            Assert.False(new XTP_Message().Decode(frame)); // its own frame is not for it
            frame[5] = 1; // as the unit sends it: its own source address
            XTP_Message received = new XTP_Message();
            Assert.True(received.Decode(frame));
            Assert.Equal(137, received.OpCode);
            Assert.Equal(payload, received.Payload);
            // The expected CRC covers sent.Message from its second byte up to, but not including,
            // its last two bytes. For a frame of n bytes that is n - 3 bytes.
            Assert.Equal(sent.calcCRC(sent.Message.Skip(1).Take(frame.Length - 3).ToArray()), received.CRC);

            // An opcode whose upper bits go in the length field as another value than 128's.
            frame = new XTP_Message(0x25, payload).Message;
            frame[5] = 1;
            // The constructor that takes a frame decodes it as well, so the opcode comes back
            // without a separate Decode call.
            Assert.Equal(0x25, new XTP_Message(frame).OpCode);

            CRC16 crc = new CRC16();
            // Two hashes of the same payload must match, so ComputeHash carries nothing over from
            // one call to the next.
            Assert.Equal(crc.ComputeHash(payload), crc.ComputeHash(payload));
        }

        [Fact]
        public void SavedConfigurationOpensWithItsValues()
        {
            cConfiguration config = Samples.Configuration();
            // XML must escape & and <, so this value checks that the writer escapes them and the
            // reader restores them.
            config.PortParams[1].Password = "a&b<c";
            // A fractional point number. Under de-DE, a culture-bound parse of "20.5" would not
            // give 20.5, so reading it back exactly shows the file does not depend on culture.
            config.DataRouting[1].Dest.PointNo = 20.5f;
            string path = Path.Combine(Path.GetTempPath(), "ducx-core-test.ducx");
            // Kept so the finally block can put this thread's culture back even if writing or
            // reading throws.
            CultureInfo culture = CultureInfo.CurrentCulture;
            cConfiguration read = null;

            // Saved where "." is the decimal mark, opened where it is ",".
            File.Delete(path);
            try
            {
                // Any message box or file dialog that the writer or reader shows is closed as it
                // appears, so the test never waits on one.
                Samples.AnswerMessageBoxes(() =>
                {
                    CultureInfo.CurrentCulture = new CultureInfo("en-US");
                    new XmlConfigWriter().WriteConfig(path, config, null, null);
                    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                    read = new XmlConfigReader().ReadXmlConfig(path);
                });
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Samples.AssertSameSections(config, read);
            // The interface list and the target version lie outside AssertSameSections, so they
            // are compared here.
            Assert.Equal(config.CommsInterface.Take(2), read.CommsInterface.Take(2));
            Assert.Equal(config.DUCXstatus.TargetVersionNo, read.DUCXstatus.TargetVersionNo);
        }

        [Fact]
        public void EverySectionSentToTheUnitReadsBackTheSame()
        {
            Serialise serialise = new Serialise();
            cConfiguration config = Samples.Configuration();
            cConfiguration read = new cConfiguration();
            // Only the target version is carried over; every other value in read has to come from
            // the payloads.
            read.DUCXstatus.TargetVersionNo = config.DUCXstatus.TargetVersionNo;

            // The payload starts with 0xFF 0xFF, as the program's entry-count request does, and
            // holds the count in its third byte. It is taken as the entry count, which the
            // NoEntries assertion below checks.
            byte[] count = { 0xFF, 0xFF, (byte)config.NoEntries, 0 };
            serialise.ConvertPayloadToDataRouting(read, count, 0);
            for (ushort i = 0; i < config.NoEntries; i++)
            {
                serialise.ConvertPayloadToDataRouting(read, serialise.ConvertDataRoutingToPayload(config, i), i);
                // Each description goes at offset 4 of an 84-byte buffer, at most 80 bytes long,
                // after a header that starts with the entry index as a single byte.
                byte[] text = serialise.SerialiseText(new byte[] { (byte)i, 0, 1, 0 }.Concat(new byte[80]).ToArray(), 4, config.DataRouting[i].Description, 80);
                serialise.SerialDataRoutingTextToConfig(read, text, i);
            }
            Assert.True(serialise.ConvertPayloadToSysConfig(ref read, serialise.ConvertSysConfigToPayload(config)));
            serialise.ConvertPayloadToConfig_CommsRouting(read, serialise.ConvertConfig_CommsRoutingToPayload(config));
            // Indexes 0 to 251 are serialised, which takes in the sample's entries at 3 and 200.
            Assert.True(serialise.ConvertPayloadToConfig_IPaddressTable(ref read, serialise.ConvertConfig_IPaddressTableToPayload(config, 0, 251)));
            Assert.True(serialise.ConvertPayloadToConfig_PortParameters(ref read, serialise.ConvertConfig_PortParametersToPayload(config)));
            Assert.True(serialise.ConvertPayloadToSMSnumbers(ref read, serialise.ConvertSMSnumbersToPayload(config)));

            Assert.Equal(config.NoEntries, read.NoEntries);
            Assert.Equal(config.ConfigName, read.ConfigName);
            Samples.AssertSameSections(config, read);
        }
    }
}
