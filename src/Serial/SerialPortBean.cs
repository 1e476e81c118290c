namespace DUCX
{
    /// <summary>
    /// One serial port found by the port scan, and whether a connection to it was tried.
    /// </summary>
    public class SerialPortBean
    {
        public SerialPortBean(string _port)
        {
            Port = _port;
        }

        public string Port { get; private set; }

        public bool ConnectAttempted { get; set; }
    }
}
