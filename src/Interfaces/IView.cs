/*
 * Declares what the rest of the program needs from the user interface. This covers error, info and
 * warning messages, connection state and configuration display, the status bar, button state and
 * port refresh. It also covers arming or cancelling a comms timeout in milliseconds,
 * disconnecting, and logging raw sent and received bytes.
 */
using System;

using DUCX.Configuration;

namespace DUCX.Interfaces
{
    public interface IView
    {
        void ShowError(String _msg);
        void ShowInfo(String _msg);
        void ShowWarn(String _msg);
        void ShowConnectionState(bool _state);
        void OpenConfigurationFile(String _title, String _path, cConfiguration _config, bool _update);
        void UpdateConfigView(cConfiguration _config, Boolean _update);
        void SetStatusbarMessage(String _msg);
        void SetChildButtonState(Boolean _state);
        void DoComPortRefresh();
        void ArmCommsTimeout(int ms);
        void CancelCommsTimeout();
        void DisconnectDevice();
        void LogTx(Byte[] data);
        void LogRx(Byte[] data);
    }
}
