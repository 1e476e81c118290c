/*
 * Progress window for writing to the device, whose bar is set from sent and total message counts.
 */
using System.Windows.Forms;

namespace DUCX.Forms
{
    public partial class WriteConfigProgressForm : Form
    {
        float m_percentComplete = 0;
        
        public WriteConfigProgressForm()
        {
            InitializeComponent();
        }

        public void updateProgressText(string _msg, int _sentMessageCount, int _totalMessageCount)
        {          
            // The percentage is truncated and capped at 100, e.g. 3 of 8 gives 37.5 and a bar of
            // 37; a zero total with messages sent gives infinity, which the cap turns into 100.
            if (_sentMessageCount != 0)
            {
                m_percentComplete = (float)_sentMessageCount / (float)_totalMessageCount * 100;
            }
            else
            {
                m_percentComplete = 0;
            }

            if (m_percentComplete > 100) m_percentComplete = 100;
   
            writeToDeviceProgressBar.Value = (int)m_percentComplete;
        }

    }
}
