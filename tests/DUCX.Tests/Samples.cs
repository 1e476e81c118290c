/*
 * Supplies one configuration with values set in every section the tests compare, and the means to
 * compare two configurations. AssertSameSections turns each section into text through Describe,
 * which lists an object's public properties by reflection. Sections therefore compare by value,
 * and a mismatch shows which property differs. AnswerMessageBoxes runs code that may show modal
 * windows and closes them from a timer, so a test never waits on a person.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DUCX.Configuration;
using Xunit;

namespace DUCX.Tests
{
    /// <summary>
    /// A configuration with a value in every section, and the comparison of two of them.
    /// </summary>
    static class Samples
    {
        /// <summary>
        /// The target version and the interface list are set even though AssertSameSections leaves
        /// them out; the tests compare them separately.
        /// </summary>
        public static cConfiguration Configuration()
        {
            cConfiguration config = new cConfiguration();
            config.ConfigName = "Pumping Station";
            config.DUCXstatus.TargetVersionNo = 0x1012;
            config.CommsInterface[0] = 13;
            config.CommsInterface[1] = 7;

            config.XTP.SystemAddress = 3;
            config.XTP.StationAddress = 7;
            config.XTP.PrimaryPort = 1;
            config.XTP.BSSecondaryPort = 2;
            config.XTP.SlowScanRate = 1200;
            config.XTP.SlowScanWindow = 20;
            config.XTP.FastScanWindow = 30;
            config.XTP.FastRetries = 4;
            config.XTP.Flags = 1;
            config.XTP.PowerSave = 1;
            config.XTP.TransducerWarmUpTime_ms = 2000;

            config.Fieldbus.MasterPort = 1;
            config.Fieldbus.FieldbusMasterProtocol = 2;
            config.Fieldbus.ScanRate1s = 30;
            config.Fieldbus.Retries = 3;
            config.Fieldbus.RxTimeoutMs = 500;
            config.Fieldbus.SlaveAddress = 12;

            config.CommsConfig[0].BaudRate = 19200;
            config.CommsConfig[0].Bits = 0;
            config.CommsConfig[0].Parity = 1;
            config.CommsConfig[0].StopBits = 2;
            config.CommsConfig[0].RTS_CTSflowControl = 1;
            config.CommsConfig[0].RS485 = 1;
            config.CommsConfig[1].CTSdelay = 50;
            // The whole array is replaced, so its length of three is part of what must round-trip.
            config.TransmissionDelay = new ushort[] { 10, 20, 30 };

            // Only the first two port parameter sets get values, matching the two that
            // AssertSameSections compares.
            config.PortParams[0].Channel = 5;
            config.PortParams[0].AerialGain = -3;
            config.PortParams[0].CableLength = 15;
            config.PortParams[0].CableType = 3;
            config.PortParams[0].APN = "internet";
            config.PortParams[0].UserName = "user";
            config.PortParams[0].Password = "pw";
            config.PortParams[0].IpAddressString = "10.1.2.3";
            config.PortParams[0].SubnetMaskString = "255.255.255.0";
            config.PortParams[0].DefaultGatewayString = "10.1.2.1";
            config.PortParams[1].Channel = 2;
            config.PortParams[1].CableType = 0;

            // Two entries, as the configuration window leaves the table.
            config.DataRouting = config.DataRouting.Take(2).ToList();
            config.NoEntries = 2;
            Route(config.DataRouting[0], 12, 4, 5, 2, 1, 10, 4, "pump running");
            Route(config.DataRouting[1], 18, 6, 3, 3, 2, 20, 2, "tank level");

            config.CommsRouting[5] = 2;
            config.CommsRouting[9] = 5;
            // Indexes 3 and 200 lie inside the 0 to 251 range that CoreTests serialises.
            config.IPaddressTable.AddIpAddrString(3, "10.0.0.3");
            config.IPaddressTable.AddIpAddrString(200, "192.168.1.200");
            config.SMSnumberTable.SetSMSnumber(0, "+441234567890");
            config.SMSnumberTable.SetSMSnumber(1, "0123456789");
            return config;
        }

        private static void Route(cDataRouting route, byte sourceType, byte sourceAddress, float sourcePoint,
            byte destType, byte destAddress, float destPoint, byte quantity, string description)
        {
            route.Source.Type = sourceType;
            route.Source.Address = sourceAddress;
            route.Source.PointNo = sourcePoint;
            route.Dest.Type = destType;
            route.Dest.Address = destAddress;
            route.Dest.PointNo = destPoint;
            route.Quantity = quantity;
            route.Description = description;
        }

        /// <summary>
        /// Entries are taken by expected's NoEntries on both sides. Extra entries in actual are
        /// ignored, while fewer entries fail the comparison.
        /// </summary>
        public static void AssertSameSections(cConfiguration expected, cConfiguration actual)
        {
            Assert.Equal(Describe(expected.XTP), Describe(actual.XTP));
            Assert.Equal(Describe(expected.Fieldbus), Describe(actual.Fieldbus));
            Assert.Equal(expected.CommsConfig.Select(Describe), actual.CommsConfig.Select(Describe));
            Assert.Equal(expected.TransmissionDelay, actual.TransmissionDelay);
            Assert.Equal(expected.PortParams.Take(2).Select(Describe), actual.PortParams.Take(2).Select(Describe));
            Assert.Equal(expected.DataRouting.Take(expected.NoEntries).Select(Describe), actual.DataRouting.Take(expected.NoEntries).Select(Describe));
            Assert.Equal(expected.CommsRouting, actual.CommsRouting);
            Assert.Equal(expected.IPaddressTable.IPlist, actual.IPaddressTable.IPlist);
            Assert.Equal(expected.SMSnumberTable.SMStextNumberList, actual.SMSnumberTable.SMStextNumberList);
        }

        /// <summary>
        /// Runs the action, closing each message box and file dialog it shows.
        /// </summary>
        public static void AnswerMessageBoxes(Action action)
        {
            // A Windows Forms timer ticks through this thread's message loop, so boxes are closed
            // while a modal box or dialog runs its own loop. If the action never pumps messages,
            // no tick comes.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += (s, e) =>
            {
                // Windows are picked by the class names MessageBoxForm and DialogForm. They are
                // copied with ToList first because closing one changes Application.OpenForms
                // during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DialogForm").ToList())
                {
                    box.Close();
                }
            };
            timer.Start();
            action();
            timer.Stop();
        }

        /// <summary>
        /// Every public property of the object, by name and value.
        /// </summary>
        public static string Describe(object item)
        {
            // Any property named Time is left out; the rest are joined with commas as Name=value.
            return string.Join(", ", item.GetType().GetProperties().Where(p => p.Name != "Time").Select(p => p.Name + "=" + Value(p.GetValue(item))));
        }

        private static string Value(object value)
        {
            if (value is byte[])
            {
                return string.Join(".", (byte[])value);
            }
            return value is cRoutingElement ? "(" + Describe(value) + ")" : value.ToString();
        }
    }
}
