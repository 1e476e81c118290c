namespace DUCX.Forms
{
    partial class WriteConfigProgressForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.writeToDeviceStatusLabel = new System.Windows.Forms.Label();
            this.writeToDeviceProgressBar = new System.Windows.Forms.ProgressBar();
            this.writeToDeviceStatusValueLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // writeToDeviceStatusLabel
            // 
            this.writeToDeviceStatusLabel.AutoSize = true;
            this.writeToDeviceStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.writeToDeviceStatusLabel.Location = new System.Drawing.Point(13, 9);
            this.writeToDeviceStatusLabel.Name = "writeToDeviceStatusLabel";
            this.writeToDeviceStatusLabel.Size = new System.Drawing.Size(138, 24);
            this.writeToDeviceStatusLabel.TabIndex = 0;
            this.writeToDeviceStatusLabel.Text = "Write Progress:";
            // 
            // writeToDeviceProgressBar
            // 
            this.writeToDeviceProgressBar.Location = new System.Drawing.Point(17, 36);
            this.writeToDeviceProgressBar.Name = "writeToDeviceProgressBar";
            this.writeToDeviceProgressBar.Size = new System.Drawing.Size(399, 33);
            this.writeToDeviceProgressBar.Step = 0;
            this.writeToDeviceProgressBar.TabIndex = 2;
            // 
            // writeToDeviceStatusValueLabel
            // 
            this.writeToDeviceStatusValueLabel.AutoSize = true;
            this.writeToDeviceStatusValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.writeToDeviceStatusValueLabel.Location = new System.Drawing.Point(147, 19);
            this.writeToDeviceStatusValueLabel.Name = "writeToDeviceStatusValueLabel";
            this.writeToDeviceStatusValueLabel.Size = new System.Drawing.Size(0, 20);
            this.writeToDeviceStatusValueLabel.TabIndex = 1;
            this.writeToDeviceStatusValueLabel.Visible = false;
            // 
            // WriteConfigProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 82);
            this.Controls.Add(this.writeToDeviceProgressBar);
            this.Controls.Add(this.writeToDeviceStatusValueLabel);
            this.Controls.Add(this.writeToDeviceStatusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WriteConfigProgressForm";
            this.Text = "Writing to Device";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label writeToDeviceStatusLabel;
        private System.Windows.Forms.ProgressBar writeToDeviceProgressBar;
        private System.Windows.Forms.Label writeToDeviceStatusValueLabel;
    }
}
