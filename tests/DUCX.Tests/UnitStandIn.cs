using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace DUCX.Tests
{
    /// <summary>
    /// The unit's stand-in on a pseudo-terminal made by socat, with what it logs.
    /// </summary>
    sealed class UnitStandIn : IDisposable
    {
        private readonly Process prvSocat;
        private readonly StringBuilder prvLog = new StringBuilder();

        public UnitStandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "DUCX.csproj")))
            {
                root = Path.GetDirectoryName(root);
            }
            string unit = Directory.GetFiles(Path.Combine(root, "bin"), "unit.exe", SearchOption.AllDirectories).First();

            Port = Path.Combine(Path.GetTempPath(), "ducx-unit-" + Guid.NewGuid().ToString("N"));
            ProcessStartInfo start = new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 \"EXEC:mono " + unit + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            prvSocat = Process.Start(start);
            prvSocat.ErrorDataReceived += (s, e) => { lock (prvLog) prvLog.AppendLine(e.Data); };
            prvSocat.BeginErrorReadLine();
            WaitFor(() => File.Exists(Port));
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
            prvSocat.Kill();
            prvSocat.WaitForExit();
        }
    }
}
