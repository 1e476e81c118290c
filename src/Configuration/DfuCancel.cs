/*
 * Stores the state and reason bytes of a cancelled DFU transfer and turns each into fixed English
 * text for display. The two properties are plain byte stores with no range check, and the two
 * string methods read those same fields. Any byte can therefore be set and later rendered, and a
 * value that matches no enum member gives the "Unrecognized" default text rather than an
 * exception.
 */
using DUCX.Constants;

namespace DUCX.Configuration
{
    internal class DfuCancel
    {
        /// <summary>
        /// Raw state byte, interpreted only when CancelStateString casts it to DFUCancelState.
        /// </summary>
        private byte m_cancelState;
        
        /// <summary>
        /// Raw reason byte, interpreted only when CancelReasonString casts it to DFUCancelReasons.
        /// </summary>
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

        public string CancelStateString()
        {
            string cancelState = "";
            
            // Casting a byte to an enum never fails in C#, so an undefined value reaches the
            // default branch. For example, a state byte with no DFUCancelState member returns
            // "Unrecognized State".
            switch ((DFUCancelState)m_cancelState)
            {
                case DFUCancelState.DFU_STATE_IDLE:
                    cancelState = "Idle";
                    break;
                case DFUCancelState.DFU_STATE_INITIALISING:
                    cancelState = "Initialising";
                    break;
                case DFUCancelState.DFU_STATE_DATA:
                    cancelState = "Data";
                    break;
                case DFUCancelState.DFU_STATE_VERIFY:
                    cancelState = "Verify";
                    break;
                case DFUCancelState.DFU_STATE_SELECT:
                    cancelState = "Select";
                    break;
                default:
                    cancelState = "Unrecognized State";
                    break;
            }

            return cancelState;
        }

        public string CancelReasonString()
        {
            string cancelReason = "";
            
            // Matches on enum members rather than literal numbers, so the text follows whatever
            // numbers DFUCancelReasons assigns. An unmatched byte gives "Unrecognized Reason".
            switch ((DFUCancelReasons)m_cancelReason)
            {
                case DFUCancelReasons.DFU_CANCEL_REASON_DATA_LEN:
                    cancelReason = "Invalid sized data message";
                    break;
                case DFUCancelReasons.DFU_CANCEL_REASON_DATA_READ_FAIL:
                    cancelReason = "Data read failed";
                    break;
                case DFUCancelReasons.DFU_CANCEL_REASON_DATA_WRITE_FAIL:
                    cancelReason = "Data write failed";
                    break;
                case DFUCancelReasons.DFU_CANCEL_REASON_IMAGE_SELECT_FAIL:
                    cancelReason = "Image select failed";
                    break;
                case DFUCancelReasons.DFU_CANCEL_REASON_INIT_FAIL:
                    cancelReason = "Initialisation failed";
                    break;
                case DFUCancelReasons.DFU_CANCEL_REASON_BUILD_TOO_BIG:
                    cancelReason = "Firmware too big for bank";
                    break;
                case DFUCancelReasons.DFU_CANCEL_REASON_UNEXPECTED_MSG:
                    cancelReason = "Unexpected message received";
                    break;
                case DFUCancelReasons.DFU_CANCEL_REASON_VERIFY_FAIL:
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
