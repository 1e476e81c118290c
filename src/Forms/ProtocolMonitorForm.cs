/*
 * Shows XTP frames passed to LogTx and LogRx as a colored hex log in a rich text box. Each call
 * takes a lock on the text box and does nothing unless Update is checked. It writes a direction
 * marker with a UTC timestamp, and then LogXTP decodes the bytes with XTP_Message, prints the
 * decoded header fields and dumps the header, payload and checksum bytes sixteen per row. Count is
 * state shared by LogXTP and LogBytes: it is reset for each frame and keeps counting across the
 * three byte groups, so rows wrap at sixteen bytes even where the color changes.
 */
namespace DUCX.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Threading;
    using DUCX.XTP;

    public class ProtocolMonitorForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private MainForm m_parent = null;
 
        public ProtocolMonitorForm(MainForm parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        private RichTextBox logTextBox;
        private Button clearButton;
        private CheckBox updateCheckBox;
        /// <summary>
        /// Number of bytes written so far for the current frame; LogBytes uses it to break rows
        /// every 16 bytes.
        /// </summary>
        private int m_count;

        private int Count { get { return m_count; } set { m_count = value; } }

        

        /// <summary>
        /// Update starts checked, so logging is on as soon as the form opens; ControlBox is off, so
        /// the title bar has no close, minimize or maximize buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolMonitorForm));
            this.logTextBox = new System.Windows.Forms.RichTextBox();
            this.clearButton = new System.Windows.Forms.Button();
            this.updateCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // logTextBox
            // 
            this.logTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logTextBox.Location = new System.Drawing.Point(12, 12);
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.Size = new System.Drawing.Size(608, 400);
            this.logTextBox.TabIndex = 0;
            this.logTextBox.Text = "";
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clearButton.Location = new System.Drawing.Point(545, 418);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(75, 23);
            this.clearButton.TabIndex = 1;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // updateCheckBox
            // 
            this.updateCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.updateCheckBox.AutoSize = true;
            this.updateCheckBox.Checked = true;
            this.updateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.updateCheckBox.Location = new System.Drawing.Point(12, 424);
            this.updateCheckBox.Name = "updateCheckBox";
            this.updateCheckBox.Size = new System.Drawing.Size(61, 17);
            this.updateCheckBox.TabIndex = 2;
            this.updateCheckBox.Text = "Update";
            this.updateCheckBox.UseVisualStyleBackColor = true;
            // 
            // ProtocolMonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 453);
            this.ControlBox = false;
            this.Controls.Add(this.updateCheckBox);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.logTextBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProtocolMonitorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XTP FieldbusMasterProtocol Monitor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public void LogTx(byte[] data)
        {
            // LogTx and LogRx lock the same text box, so lines from two calls to them are not
            // interleaved.
            lock (logTextBox)
            {
                // While Update is unchecked, frames are dropped, not buffered.
                if (updateCheckBox.Checked)
                {
                    DateTime now = DateTime.UtcNow;
                    // Milliseconds are padded to three digits, so 7 ms shows as .007.
                    string msg = ">> " + now.ToLongTimeString() + '.' + now.Millisecond.ToString("D3");
                    logTextBox.AppendText(msg + Environment.NewLine);

                    LogXTP(data);

                    // Puts the caret at the end and scrolls so the newest frame stays in view.
                    logTextBox.SelectionStart = logTextBox.TextLength;
                    logTextBox.ScrollToCaret();
                }
            }
        }

        public void LogRx(byte[] data)
        {
            lock (logTextBox)
            {
                if (updateCheckBox.Checked)
                {
                    DateTime now = DateTime.UtcNow;
                    // Same steps as LogTx, with << marking a received frame.
                    string msg = "<< " + now.ToLongTimeString() + '.' + now.Millisecond.ToString("D3");
                    logTextBox.AppendText(msg + Environment.NewLine);

                    LogXTP(data);

                    logTextBox.SelectionStart = logTextBox.TextLength;
                    logTextBox.ScrollToCaret();
                }
            }
        }
        private void LogXTP(byte[] data)
        {
            XTP_Message xtp = new XTP_Message(data);

            LogHeader(xtp);

            // Reset so each frame's hex dump starts a new row at column zero.
            Count = 0;

            // Header bytes are green, payload blue, checksum red. A frame that is not decoded has
            // no payload, so only its header and checksum are shown.
            LogBytes(Color.Green, xtp.Header);
            if (xtp.Payload != null) LogBytes(Color.Blue, xtp.Payload);
            LogBytes(Color.Red, xtp.CRC);
            // Example: 8 header bytes, 5 payload bytes and 2 checksum bytes leave Count at 15, so
            // the last row is closed here; with 16, LogBytes has already ended the row and only
            // the blank separator line follows.
            if (Count % 16 != 0) logTextBox.AppendText(Environment.NewLine);
            logTextBox.AppendText(Environment.NewLine);
           
        }

        private void LogHeader(XTP_Message xtp)
        {
            string msg; 
            // Dest is printed for RouteLength + 1 entries, and Flags in binary without padding. If
            // reading any field throws, for example on a frame that Decode did not parse, the
            // exception message is logged in place of the header lines.
            try
            {
                msg = "    OpCode: " + xtp.OpCode.ToString("X2") + " Flags: " + Convert.ToString(xtp.Flags, 2) + " Payload Len: " + xtp.PayloadLength.ToString("X4") + Environment.NewLine +
                      "    System: " + xtp.SystemAddress.ToString("X2") + " Source: " + xtp.Source.ToString("X2") + " Route Len: " + xtp.RouteLength.ToString("X2") + " Dest: [ ";
                for (int i = 0; i <= xtp.RouteLength; i++) msg += xtp.Dest[i].ToString("X2") + ' ';
                msg += "]" + Environment.NewLine;
            }
            catch (Exception e)
            {
                msg = e.Message + Environment.NewLine;
            }
            logTextBox.AppendText(msg);
        }
        private void LogBytes(Color color, byte[] data)
        {
            for (int i = 0; i < data.Length; ++i)
            {
                // At the start of each row, writes a four-space indent in the group's color.
                if (Count % 16 == 0)
                {
                    logTextBox.SelectionColor = color;
                    logTextBox.SelectedText = "    ";
                }

                // SelectionColor is set before each SelectedText, so the text inserted at the
                // selection takes the group's color.
                logTextBox.SelectionColor = color;
                logTextBox.SelectedText = data[i].ToString("X2") + ' ';
                Count += 1;
                if (Count % 16 == 0)
                {
                    logTextBox.SelectionColor = color;
                    logTextBox.SelectedText = Environment.NewLine;
                }
                
            }
        }

        
        private void clearButton_Click(object sender, EventArgs e)
        {
            logTextBox.Clear();
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
    }
}
