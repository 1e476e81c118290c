namespace DUCX.Forms
{
    partial class ComRoutingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.lastRepeaterNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.StationAddressNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.lastRepeaterLabel = new System.Windows.Forms.Label();
            this.StationAddressLabel = new System.Windows.Forms.Label();
            this.totalPathLabel = new System.Windows.Forms.Label();
            this.totalPathTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.lastRepeaterNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StationAddressNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // OKbutton
            // 
            this.OKbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKbutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OKbutton.Location = new System.Drawing.Point(79, 90);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(91, 28);
            this.OKbutton.TabIndex = 6;
            this.OKbutton.Text = "OK";
            this.OKbutton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.OKbutton.UseVisualStyleBackColor = false;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancel_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cancel_Button.Location = new System.Drawing.Point(173, 90);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(91, 28);
            this.Cancel_Button.TabIndex = 7;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.Cancel_Button.UseVisualStyleBackColor = false;
            this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
            // 
            // lastRepeaterNumericUpDown
            // 
            this.lastRepeaterNumericUpDown.Location = new System.Drawing.Point(138, 35);
            this.lastRepeaterNumericUpDown.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.lastRepeaterNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lastRepeaterNumericUpDown.Name = "lastRepeaterNumericUpDown";
            this.lastRepeaterNumericUpDown.Size = new System.Drawing.Size(121, 20);
            this.lastRepeaterNumericUpDown.TabIndex = 3;
            this.lastRepeaterNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lastRepeaterNumericUpDown.ValueChanged += new System.EventHandler(this.lastRepeaterNumericUpDown_ValueChanged);
            // 
            // StationAddressNumericUpDown
            // 
            this.StationAddressNumericUpDown.Location = new System.Drawing.Point(138, 9);
            this.StationAddressNumericUpDown.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.StationAddressNumericUpDown.Name = "StationAddressNumericUpDown";
            this.StationAddressNumericUpDown.Size = new System.Drawing.Size(121, 20);
            this.StationAddressNumericUpDown.TabIndex = 1;
            this.StationAddressNumericUpDown.ValueChanged += new System.EventHandler(this.StationAddressNumericUpDown_ValueChanged);
            // 
            // lastRepeaterLabel
            // 
            this.lastRepeaterLabel.Location = new System.Drawing.Point(12, 33);
            this.lastRepeaterLabel.Name = "lastRepeaterLabel";
            this.lastRepeaterLabel.Size = new System.Drawing.Size(120, 20);
            this.lastRepeaterLabel.TabIndex = 2;
            this.lastRepeaterLabel.Text = "Last Repeater :";
            this.lastRepeaterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StationAddressLabel
            // 
            this.StationAddressLabel.Location = new System.Drawing.Point(12, 9);
            this.StationAddressLabel.Name = "StationAddressLabel";
            this.StationAddressLabel.Size = new System.Drawing.Size(120, 20);
            this.StationAddressLabel.TabIndex = 0;
            this.StationAddressLabel.Text = "Outstation Address :";
            this.StationAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // totalPathLabel
            // 
            this.totalPathLabel.Location = new System.Drawing.Point(12, 60);
            this.totalPathLabel.Name = "totalPathLabel";
            this.totalPathLabel.Size = new System.Drawing.Size(120, 20);
            this.totalPathLabel.TabIndex = 4;
            this.totalPathLabel.Text = "Total Path :";
            this.totalPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.totalPathLabel.Visible = false;
            // 
            // totalPathTextBox
            // 
            this.totalPathTextBox.Location = new System.Drawing.Point(138, 61);
            this.totalPathTextBox.Name = "totalPathTextBox";
            this.totalPathTextBox.Size = new System.Drawing.Size(120, 20);
            this.totalPathTextBox.TabIndex = 5;
            this.totalPathTextBox.Visible = false;
            // 
            // ComRoutingForm
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 125);
            this.Controls.Add(this.totalPathTextBox);
            this.Controls.Add(this.totalPathLabel);
            this.Controls.Add(this.lastRepeaterNumericUpDown);
            this.Controls.Add(this.StationAddressNumericUpDown);
            this.Controls.Add(this.lastRepeaterLabel);
            this.Controls.Add(this.StationAddressLabel);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.Cancel_Button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComRoutingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Com Routing Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.lastRepeaterNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StationAddressNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.Button Cancel_Button;
        private System.Windows.Forms.NumericUpDown lastRepeaterNumericUpDown;
        private System.Windows.Forms.NumericUpDown StationAddressNumericUpDown;
        private System.Windows.Forms.Label lastRepeaterLabel;
        private System.Windows.Forms.Label StationAddressLabel;
        private System.Windows.Forms.Label totalPathLabel;
        private System.Windows.Forms.TextBox totalPathTextBox;
    }
}
