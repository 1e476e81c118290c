/*
 * Forwards every view call from the logic layer to a single MainForm instance by handing
 * SafeInvokeHelper.Invoke the form, a member name as a string and the call's arguments in order.
 * The proxy keeps no state besides the form it was built with, and it returns nothing to callers.
 * Each method reports no result beyond what the helper does.
 */
using DUCX.Forms;
using DUCX.Configuration;
using DUCX.Files;
using DUCX.Interfaces;
using DUCX.Events;

namespace DUCX.Proxies
{
    /// <summary>
    /// Proxies allow the logic layer to call back to the view layer
    /// </summary>
    public class MainFormProxy : IView
    {
        private MainForm MainForm { get { return m_parent; } }
        /// <summary>
        /// Assigned once in the constructor and never changed afterwards, so every call goes to the
        /// same form.
        /// </summary>
        private MainForm m_parent = null;

        /// <summary>
        /// The form is stored without any check, so it must exist before the first IView call
        /// arrives.
        /// </summary>
        public MainFormProxy(MainForm _parent)
        {
            m_parent = _parent;
        }

        #region IView Members

        /// <summary>
        /// The compiler does not check the member name strings used below, so renaming a form
        /// member needs a matching change to its string here.
        /// </summary>
        public void ShowError(string _msg)
        {
            SafeInvokeHelper.Invoke(MainForm, "ShowError", _msg);
        }

        public void ShowWriteProgress()
        {
            SafeInvokeHelper.Invoke(MainForm, "ShowWriteProgress");
        }

        /// <summary>
        /// The arguments go to the helper in the same order as the parameters, so the message comes
        /// first and then the sent and total counts.
        /// </summary>
        public void SetWriteProgress(string _msg, int _sentMessageCount, int _totalMessageCount)
        {
            SafeInvokeHelper.Invoke(MainForm, "SetWriteProgress", _msg, _sentMessageCount, _totalMessageCount);
        }

        public void CloseWriteProgress()
        {
            SafeInvokeHelper.Invoke(MainForm, "CloseWriteProgress");
        }

        public void CloseFirmwareUpgrade()
        {
            SafeInvokeHelper.Invoke(MainForm, "CloseFirmwareUpgrade");
        }

        public void ShowInfo(string _msg)
        {
            SafeInvokeHelper.Invoke(MainForm, "ShowInfo", _msg);
        }

        public void CheckComPorts()
        {
            SafeInvokeHelper.Invoke(MainForm, "CheckComPorts");
        }

        public void ShowWarn(string _msg)
        {
            SafeInvokeHelper.Invoke(MainForm, "ShowWarn", _msg);
        }

        public void ShowConnectionState(bool _state)
        {
            SafeInvokeHelper.Invoke(MainForm, "ShowConnectionState", _state);
        }

        /// <summary>
        /// All four values go to the helper unchanged, including the configuration object and the
        /// update flag.
        /// </summary>
        public void OpenConfigurationFile(string _title, string _path, cConfiguration _config, bool _update)
        {
            SafeInvokeHelper.Invoke(MainForm, "OpenConfigurationFile", _title, _path, _config, _update);
        }

        public void UpdateConfigView(cConfiguration _config, bool _update)
        {
            SafeInvokeHelper.Invoke(MainForm, "UpdateConfigView", _config, _update);
        }

        public void SetStatusbarMessage(string _msg)
        {
            SafeInvokeHelper.Invoke(MainForm, "SetStatusbarMessage", _msg);
        } 

        public void SetChildButtonState(bool _state)
        {
            SafeInvokeHelper.Invoke(MainForm, "SetChildButtonState", _state);
        }

        public void DoComPortRefresh()
        {
            SafeInvokeHelper.Invoke(MainForm, "DoComPortRefresh");
        }

        /// <summary>
        /// The timeout value goes to the helper unchanged; this proxy does no range check on it.
        /// </summary>
        public void ArmCommsTimeout(int ms)
        {
            SafeInvokeHelper.Invoke(MainForm, "ArmCommsTimeout", ms);
        }

        public void CancelCommsTimeout()
        {
            SafeInvokeHelper.Invoke(MainForm, "CancelCommsTimeout");
        }

        public void DisconnectDevice()
        {
            SafeInvokeHelper.Invoke(MainForm, "DisconnectDevice");
        }

        /// <summary>
        /// The byte array goes into an object array of its own, so the helper gets it as one
        /// argument and not as a list of separate values.
        /// </summary>
        public void LogTx(byte[] data)
        {
            SafeInvokeHelper.Invoke(MainForm, "LogTx", new object[] { data });
        }

        public void LogRx(byte[] data)
        {
            SafeInvokeHelper.Invoke(MainForm, "LogRx", new object[] { data });
        }

        /// <summary>
        /// Like every other member, this method only hands its name string to the helper.
        /// </summary>
        public void CloseTeraTerm()
        {
            SafeInvokeHelper.Invoke(MainForm, "CloseTeraTerm");
        }

        #endregion
    }
}
