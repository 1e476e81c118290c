// Stand-in for Windows' serial-port inventory (the WMI query of System.Management), which Mono
// does not implement. It lists this machine's serial ports; the environment variable
// DUCX_SERIAL_PORTS ("device=name;device=name") adds ports and gives them their names, so a
// port can carry the name the port scan looks for.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace System.Management
{
    public class ManagementException : Exception
    {
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> prvProperties = new Dictionary<string, object>();

        public object this[string _name]
        {
            get { return prvProperties[_name]; }
            set { prvProperties[_name] = value; }
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string _query)
        {
        }

        public ManagementObjectCollection Get()
        {
            Dictionary<string, string> names = SerialPort.GetPortNames().ToDictionary(p => p, p => p);

            foreach (string entry in (Environment.GetEnvironmentVariable("DUCX_SERIAL_PORTS") ?? "").Split(';'))
            {
                int split = entry.IndexOf('=');
                if (split > 0)
                {
                    names[entry.Substring(0, split)] = entry.Substring(split + 1);
                }
            }

            ManagementObjectCollection found = new ManagementObjectCollection();
            found.AddRange(names.Select(n =>
            {
                ManagementObject port = new ManagementObject();
                port["DeviceID"] = n.Key;
                port["Name"] = n.Value;
                return port;
            }));
            return found;
        }

        public void Dispose()
        {
        }
    }
}
