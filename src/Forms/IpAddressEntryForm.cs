/*
 * Provides a dialog that edits one station address and IPv4 address pair for a parent ConfigForm.
 * One constructor starts a blank entry, and the other carries an existing row's index, station
 * address and address bytes. Load copies the stored values into the spinner and the IP control. OK
 * reads them back, validates them, then asks the parent to store the entry, and closes only when
 * both steps succeed. Cancel is bound to DialogResult.Cancel, so it closes without touching the
 * parent.
 */
using System;
using System.Windows.Forms;
using DUCX.Constants;

namespace DUCX.Forms
{
	using System.ComponentModel;
	using System.Drawing;
	using IPAddressControlLib;

	/// <summary>
	/// Summary description for IpAddressEntryForm.
	/// </summary>
	public class IpAddressEntryForm : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private ConfigForm m_parent = null;
		private Object m_index = null;
		private UInt32 m_StationAddress = 0;
		private byte[] m_ipAddress = null;
		private System.Windows.Forms.Label StationAddressLabel;
		private System.Windows.Forms.NumericUpDown StationAddressNumericUpDown;
		private System.Windows.Forms.Label ipAddressLabel;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button cancelButton;
		private IPAddressControl ipEntryIpAddressControl;
		
		public IpAddressEntryForm(ConfigForm _parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_parent = _parent;
			m_StationAddress = 0;
			// Four bytes match the length that validate later requires of the address.
			m_ipAddress = new byte[4];
		}

		public IpAddressEntryForm(ConfigForm _parent, Object Index, UInt32 _StationAddress, byte[] _ipAddress)
		{
			InitializeComponent();

			m_parent = _parent;
			m_index = Index;
			m_StationAddress = _StationAddress;
			m_ipAddress = _ipAddress;
		}
		private void populateView()
		{
			// Value must lie within the spinner's range of 0 to 250, or the assignment throws
			// during Load.
			StationAddressNumericUpDown.Value = m_StationAddress;
			ipEntryIpAddressControl.SetAddressBytes(m_ipAddress);
		}

		/// <summary>
		/// Any failure leaves the dialog open so the user can correct the input.
		/// </summary>
		private void OKbutton_Click(object sender, System.EventArgs e)
		{
			if (validate())
			{
				if (updateIpTable())
				{
					Close();
				}
			}
		}

		private bool validate() {
			bool inputValid = true;
			m_StationAddress = (UInt32)StationAddressNumericUpDown.Value;
			m_ipAddress = ipEntryIpAddressControl.GetAddressBytes();
			// The checks run in order and stop at the first failure. Only the duplicate case shows
			// a message; the range, null and length failures return false silently.
			if (m_StationAddress >= Defines.IP_MAX_ENTRIES) {
				inputValid = false;
			}
			else if (m_parent.ipAddressExists(m_StationAddress)){
				inputValid = false;
				MessageBox.Show("This Station Address is a duplicate. Please choose another address.", "Duplicate Station Address");
			}
			else if (m_ipAddress == null) {
				inputValid = false;
			}
			else if (m_ipAddress.Length!=4) {
				inputValid = false;
			}
			return inputValid;
		} 

		private bool updateIpTable() {
			bool rc = true;
			
			m_StationAddress = (UInt32)StationAddressNumericUpDown.Value;
			// The parent receives the address as the control's text, not the byte array that
			// validate checked. For a blank entry, m_index is still null here.
			rc=m_parent.updateIpTableEntry(m_index, m_StationAddress, ipEntryIpAddressControl.Text);
			return rc;
		}

		private void IpAddressEntryForm_Load(object sender, System.EventArgs e)
		{
			populateView();
		}

		private void ipEntryIpAddressControl_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.StationAddressLabel = new System.Windows.Forms.Label();
			this.StationAddressNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.ipAddressLabel = new System.Windows.Forms.Label();
			this.OKbutton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.ipEntryIpAddressControl = new IPAddressControlLib.IPAddressControl();
			((System.ComponentModel.ISupportInitialize)(this.StationAddressNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// StationAddressLabel
			// 
			this.StationAddressLabel.AutoSize = true;
			this.StationAddressLabel.Location = new System.Drawing.Point(12, 9);
			this.StationAddressLabel.Name = "StationAddressLabel";
			this.StationAddressLabel.Size = new System.Drawing.Size(87, 13);
			this.StationAddressLabel.TabIndex = 0;
			this.StationAddressLabel.Text = "Station Address :";
			// 
			// StationAddressNumericUpDown
			// 
			this.StationAddressNumericUpDown.Location = new System.Drawing.Point(114, 7);
			this.StationAddressNumericUpDown.Maximum = new decimal(new int[] {
			250,
			0,
			0,
			0});
			this.StationAddressNumericUpDown.Name = "StationAddressNumericUpDown";
			this.StationAddressNumericUpDown.Size = new System.Drawing.Size(120, 20);
			this.StationAddressNumericUpDown.TabIndex = 1;
			// 
			// ipAddressLabel
			// 
			this.ipAddressLabel.AutoSize = true;
			this.ipAddressLabel.Location = new System.Drawing.Point(44, 42);
			this.ipAddressLabel.Name = "ipAddressLabel";
			this.ipAddressLabel.Size = new System.Drawing.Size(64, 13);
			this.ipAddressLabel.TabIndex = 2;
			this.ipAddressLabel.Text = "IP Address :";
			// 
			// OKbutton
			// 
			this.OKbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKbutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OKbutton.Location = new System.Drawing.Point(38, 76);
			this.OKbutton.Name = "OKbutton";
			this.OKbutton.Size = new System.Drawing.Size(91, 28);
			this.OKbutton.TabIndex = 4;
			this.OKbutton.Text = "OK";
			this.OKbutton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			this.OKbutton.UseVisualStyleBackColor = false;
			this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cancelButton.Location = new System.Drawing.Point(132, 76);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(91, 28);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			this.cancelButton.UseVisualStyleBackColor = false;
			// 
			// ipEntryIpAddressControl
			// 
			this.ipEntryIpAddressControl.AllowInternalTab = false;
			this.ipEntryIpAddressControl.AutoHeight = true;
			this.ipEntryIpAddressControl.BackColor = System.Drawing.SystemColors.Window;
			this.ipEntryIpAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ipEntryIpAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.ipEntryIpAddressControl.Location = new System.Drawing.Point(114, 39);
			this.ipEntryIpAddressControl.MinimumSize = new System.Drawing.Size(87, 20);
			this.ipEntryIpAddressControl.Name = "ipEntryIpAddressControl";
			this.ipEntryIpAddressControl.ReadOnly = false;
			this.ipEntryIpAddressControl.Size = new System.Drawing.Size(120, 20);
			this.ipEntryIpAddressControl.TabIndex = 3;
			this.ipEntryIpAddressControl.Text = "...";
			this.ipEntryIpAddressControl.Click += new System.EventHandler(this.ipEntryIpAddressControl_Click);
			// 
			// IpAddressEntryForm
			// 
			this.AcceptButton = this.OKbutton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(261, 122);
			this.Controls.Add(this.ipEntryIpAddressControl);
			this.Controls.Add(this.OKbutton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.ipAddressLabel);
			this.Controls.Add(this.StationAddressNumericUpDown);
			this.Controls.Add(this.StationAddressLabel);
			this.Name = "IpAddressEntryForm";
			this.Text = "IP Address";
			this.Load += new System.EventHandler(this.IpAddressEntryForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.StationAddressNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
