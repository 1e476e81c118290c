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
            byte[] frame = (byte[])sent.Message.Clone();

            Assert.False(new XTP_Message().Decode(frame)); // its own frame is not for it
            frame[5] = 1; // as the unit sends it: its own source address
            XTP_Message received = new XTP_Message();
            Assert.True(received.Decode(frame));
            Assert.Equal(137, received.OpCode);
            Assert.Equal(payload, received.Payload);
            Assert.Equal(sent.calcCRC(sent.Message.Skip(1).Take(frame.Length - 3).ToArray()), received.CRC);
        }

        [Fact]
        public void SavedConfigurationOpensWithItsValues()
        {
            cConfiguration config = Samples.Configuration();
            string path = Path.Combine(Path.GetTempPath(), "ducx-core-test.ducx");

            new XmlConfigWriter().WriteConfig(path, config, null, null);
            cConfiguration read = new XmlConfigReader().ReadXmlConfig(path);

            Samples.AssertSameSections(config, read);
            Assert.Equal(config.CommsInterface.Take(2), read.CommsInterface.Take(2));
            Assert.Equal(config.DUCXstatus.TargetVersionNo, read.DUCXstatus.TargetVersionNo);
        }

        [Fact]
        public void EverySectionSentToTheUnitReadsBackTheSame()
        {
            Serialise serialise = new Serialise();
            cConfiguration config = Samples.Configuration();
            cConfiguration read = new cConfiguration();
            read.DUCXstatus.TargetVersionNo = config.DUCXstatus.TargetVersionNo;

            byte[] count = { 0xFF, 0xFF, (byte)config.NoEntries, 0 };
            serialise.ConvertPayloadToDataRouting(read, count, 0);
            for (ushort i = 0; i < config.NoEntries; i++)
            {
                serialise.ConvertPayloadToDataRouting(read, serialise.ConvertDataRoutingToPayload(config, i), i);
                byte[] text = serialise.SerialiseText(new byte[] { (byte)i, 0, 1, 0 }.Concat(new byte[80]).ToArray(), 4, config.DataRouting[i].Description, 80);
                serialise.SerialDataRoutingTextToConfig(read, text, i);
            }
            Assert.True(serialise.ConvertPayloadToSysConfig(ref read, serialise.ConvertSysConfigToPayload(config)));
            serialise.ConvertPayloadToConfig_CommsRouting(read, serialise.ConvertConfig_CommsRoutingToPayload(config));
            Assert.True(serialise.ConvertPayloadToConfig_IPaddressTable(ref read, serialise.ConvertConfig_IPaddressTableToPayload(config, 0, 251)));
            Assert.True(serialise.ConvertPayloadToConfig_PortParameters(ref read, serialise.ConvertConfig_PortParametersToPayload(config)));
            Assert.True(serialise.ConvertPayloadToSMSnumbers(ref read, serialise.ConvertSMSnumbersToPayload(config)));

            Assert.Equal(config.NoEntries, read.NoEntries);
            Assert.Equal(config.ConfigName, read.ConfigName);
            Samples.AssertSameSections(config, read);
        }
    }
}
