using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using DUCX.XTP;
using Xunit;

namespace DUCX.Tests
{
    /// <summary>
    /// The unit's stand-in on a pseudo-terminal made by socat, with what it logs; or, scripted,
    /// a second pseudo-terminal on which the test itself reads the program's frames and answers.
    /// </summary>
    sealed class UnitStandIn : IDisposable
    {
        private readonly Process prvSocat;
        private readonly StringBuilder prvLog = new StringBuilder();
        private readonly SerialPort prvLine;

        public UnitStandIn(bool scripted = false)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "DUCX.csproj")))
            {
                root = Path.GetDirectoryName(root);
            }
            string unit = Directory.GetFiles(Path.Combine(root, "bin"), "unit.exe", SearchOption.AllDirectories).First();

            Port = Path.Combine(Path.GetTempPath(), "ducx-unit-" + Guid.NewGuid().ToString("N"));
            string far = scripted ? "PTY,link=" + Port + "-unit,raw,echo=0" : "\"EXEC:mono " + unit + "\"";
            ProcessStartInfo start = new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 " + far);
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            prvSocat = Process.Start(start);
            prvSocat.ErrorDataReceived += (s, e) => { lock (prvLog) prvLog.AppendLine(e.Data); };
            prvSocat.BeginErrorReadLine();
            WaitFor(() => File.Exists(Port));
            if (scripted)
            {
                WaitFor(() => File.Exists(Port + "-unit"));
                prvLine = new SerialPort(Port + "-unit");
                prvLine.ReadTimeout = 20000;
                prvLine.Open();
            }
        }

        /// <summary>
        /// The next frame the program sends, as a scripted unit reads it.
        /// </summary>
        public XTP_Message Read()
        {
            List<byte> frame = new List<byte>();
            while ((frame.Count < 4) || (frame.Count < 10 + frame[2] + (frame[3] << 8)))
            {
                byte next = (byte)prvLine.ReadByte();
                if ((frame.Count > 0) || (next == 1)) frame.Add(next);
            }
            return new XTP_Message(frame.ToArray());
        }

        /// <summary>
        /// Sends a frame from the scripted unit, with the given flag bits set.
        /// </summary>
        public void Answer(byte opcode, byte[] payload, byte flags = 0)
        {
            byte[] frame = new XTP_Message(opcode, payload).Message;
            frame[5] = 1; // the unit's own source address
            frame[7] |= (byte)(flags << 5);
            prvLine.Write(frame, 0, frame.Length);
        }

        public string Port { get; private set; }

        public string Log
        {
            get { lock (prvLog) return prvLog.ToString(); }
        }

        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            if (prvLine != null) prvLine.Close();
            prvSocat.Kill();
            prvSocat.WaitForExit();
        }
    }
}
