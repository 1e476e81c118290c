/*
 * Shows a fixed-size tool window, centred on its parent, with a read-only two-column table of
 * aerial types and their gain in dB. The designer code builds the list view in details view with
 * grid lines and a header that cannot be clicked. The Load handler then fills it with eight rows.
 * The gains are shown as text only, and nothing in this form reads them back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DUCX.Forms
{
	using System.ComponentModel;

	/// <summary>
	/// Summary description for AerialGainHelp.
	/// </summary>
	public class AerialGainHelp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView AerialGainHelpListView;
		private System.Windows.Forms.ColumnHeader aerialTypeColumnHeader;
		private System.Windows.Forms.ColumnHeader gainColumnHeader;

		public AerialGainHelp()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clearing the list first means that a repeated Load rebuilds the eight rows rather than
		/// appending duplicates.
		/// </summary>
		private void AerialGainHelp_Load(object sender, System.EventArgs e)
		{
			AerialGainHelpListView.Items.Clear();
			//End-fed dipole (e.g.ENF458)
			ListViewItem It = new ListViewItem();
			It.Text = "End-fed dipole (e.g. ENF458)";
			// The gain goes in as a text subitem, so it appears under the second column, "Gain
			// (dB)".
			It.SubItems.Add("0");
			AerialGainHelpListView.Items.Add(It);

			//Folded Dipole (e.g.CDF458)
			It = new ListViewItem();
			It.Text = "Folded dipole (e.g. CDF458)";
			It.SubItems.Add("0");
			AerialGainHelpListView.Items.Add(It);

			//Whip(e.g.PUG/TNC)
			It = new ListViewItem();
			It.Text = "Whip (e.g. PUG/TNC)";
			It.SubItems.Add("0");
			AerialGainHelpListView.Items.Add(It);

			//Low-profile dome (e.g.LP460J)
			It = new ListViewItem();
			It.Text = "Low-profile dome (e.g. LP460J)";
			It.SubItems.Add("0");
			AerialGainHelpListView.Items.Add(It);

			//Co-Linear (e.g.FUC3)
			It = new ListViewItem();
			It.Text = "Co-Linear (e.g. FUC3)";
			It.SubItems.Add("3");
			AerialGainHelpListView.Items.Add(It);

			//Co-Linear (e.g.FUC6)
			It = new ListViewItem();
			It.Text = "Co-Linear (e.g. FUC6)";
			It.SubItems.Add("6");
			AerialGainHelpListView.Items.Add(It);

			//8-element Yagi
			It = new ListViewItem();
			It.Text = "8-element Yagi";
			It.SubItems.Add("10");
			AerialGainHelpListView.Items.Add(It);

			//12-element Yagi
			It = new ListViewItem();
			It.Text = "12-element Yagi  ";
			It.SubItems.Add("12");
			AerialGainHelpListView.Items.Add(It);			

			// With ColumnHeaderAutoResizeStyle.None the columns are not resized, so the widths
			// stay as InitializeComponent set them: 174 for the type column and the default for
			// gain.
			AerialGainHelpListView.AutoResizeColumn(0,ColumnHeaderAutoResizeStyle.None);
			AerialGainHelpListView.AutoResizeColumn(1,ColumnHeaderAutoResizeStyle.None);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call, not during
			// finalisation.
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
			this.AerialGainHelpListView = new System.Windows.Forms.ListView();
			this.aerialTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.gainColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// AerialGainHelpListView
			// 
			this.AerialGainHelpListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.aerialTypeColumnHeader,
			this.gainColumnHeader});
			this.AerialGainHelpListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AerialGainHelpListView.GridLines = true;
			this.AerialGainHelpListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.AerialGainHelpListView.Location = new System.Drawing.Point(12, 12);
			this.AerialGainHelpListView.Name = "AerialGainHelpListView";
			this.AerialGainHelpListView.Size = new System.Drawing.Size(240, 259);
			this.AerialGainHelpListView.TabIndex = 0;
			this.AerialGainHelpListView.UseCompatibleStateImageBehavior = false;
			this.AerialGainHelpListView.View = System.Windows.Forms.View.Details;
			// 
			// aerialTypeColumnHeader
			// 
			this.aerialTypeColumnHeader.Text = "Aerial Type";
			this.aerialTypeColumnHeader.Width = 174;
			// 
			// gainColumnHeader
			// 
			this.gainColumnHeader.Text = "Gain (dB)";
			// 
			// AerialGainHelp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(277, 283);
			this.Controls.Add(this.AerialGainHelpListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AerialGainHelp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Aerial Gain Help";
			this.Load += new System.EventHandler(this.AerialGainHelp_Load);
			this.ResumeLayout(false);

		}
	}
}
