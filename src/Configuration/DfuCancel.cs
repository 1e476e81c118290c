namespace DUCX.Configuration
{
    /// <summary>
    /// Holds the state and reason bytes reported when a firmware update is cancelled, and turns
    /// them into text for display.
    /// </summary>
    internal class DfuCancel
    {
        private byte m_cancelState;
        
        private byte m_cancelReason;
        
        public byte CancelState
        {
            get { return m_cancelState; }
            set { m_cancelState = value; }
        }

        public byte CancelReason
        {
            get { return m_cancelReason; }
            set { m_cancelReason = value; }
        }

        /// <summary>
        /// Maps the state byte to a name. Only 0x00 to 0x04 are known; anything else gives
        /// "Unrecognized State".
        /// </summary>
        public string CancelStateString()
        {
            string cancelState = "";
            
            switch (m_cancelState)
            {
                case (0x00):
                    cancelState = "Idle";
                    break;
                case (0x01):
                    cancelState = "Initialising";
                    break;
                case (0x02):
                    cancelState = "Data";
                    break;
                case (0x03):
                    cancelState = "Verify";
                    break;
                case (0x04):
                    cancelState = "Select";
                    break;
                default:
                    cancelState = "Unrecognized State";
                    break;
            }

            return cancelState;
        }

        /// <summary>
        /// Maps the reason byte to text. 0x06 and any value above 0x08 have no entry and give
        /// "Unrecognized Reason".
        /// </summary>
        public string CancelReasonString()
        {
            string cancelReason = "";
            
            switch (m_cancelReason)
            {
                case (0x05):
                    cancelReason = "Invalid sized data message";
                    break;
                case (0x03):
                    cancelReason = "Data read failed";
                    break;
                case (0x04):
                    cancelReason = "Data write failed";
                    break;
                case (0x08):
                    cancelReason = "Image select failed";
                    break;
                case (0x01):
                    cancelReason = "Initialisation failed";
                    break;
                case (0x02):
                    cancelReason = "Firmware too big for bank";
                    break;
                // A reason of 0 means an unexpected message. It does not mean no error.
                case (0x00):
                    cancelReason = "Unexpected message received";
                    break;
                case (0x07):
                    cancelReason = "Image verification failed";
                    break;
                default:
                    cancelReason = "Unrecognized Reason";
                    break;
            }

            return cancelReason;
        }
    }
}
