/*
 * Dialog for entering or editing one SMS text number, identified by an index object passed in by
 * the parent ConfigForm. On OK, the text is first checked with a separate SMStextNumberTable and
 * then handed to the parent through updateSmsTableEntry. The form closes only when both steps
 * succeed; Cancel or Escape closes it without saving.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DUCX.Configuration;

#endregion

namespace DUCX.Forms
{
    /// <summary>
    /// UI for entry of SMS text number
    /// </summary>
    public class SmsNumberEntryForm : Form
    {
        private Button OKbutton;
        private Button cancelButton;
        private TextBox smsNumberTextBox;
        private ConfigForm m_parent = null;
        private object m_currentIndex = null;
        private string m_currentSmsText = null;
        private IContainer components = null;

        /// <summary>
        /// A null _smsText leaves the box empty. Index is kept as an opaque object and passed
        /// unchanged to both the validation and the parent.
        /// </summary>
        public SmsNumberEntryForm(ConfigForm _parent, object Index, string _smsText)
        {
            InitializeComponent();
            m_parent = _parent;
            m_currentIndex = Index;
            m_currentSmsText = _smsText;
            if (m_currentSmsText != null)
            {
                smsNumberTextBox.Text = m_currentSmsText;
            }
        }

        // Event handler for OK button
        private void OKbutton_Click(object sender, EventArgs e)
        {
            if (validate() == true)
            {
                if (updateSmsTable() == true)
                {
                    this.Close();
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private bool validate()
        { // validates entries
            bool result = true;
            // check SMS text entry
            SMStextNumberTable smsTable = new SMStextNumberTable();
            // The table is created only to run the SetSMSnumber check and is then discarded, so
            // nothing is stored until updateSmsTable runs.
            if (smsTable.SetSMSnumber(m_currentIndex, smsNumberTextBox.Text) == false)
            {
                result = false;
                MessageBox.Show("The SMS Text Number entered is invalid. Please correct.", "Invalid SMS Text Number");
                // Selecting the whole text lets the user retype it at once. This step is skipped
                // when the box is empty.
                if (string.IsNullOrEmpty(smsNumberTextBox.Text) == false)
                {
                    smsNumberTextBox.SelectionStart = 0;
                    smsNumberTextBox.SelectionLength = smsNumberTextBox.Text.Length;
                }
            }
            return result;
        }

        private bool updateSmsTable()
        {
            bool result = m_parent.updateSmsTableEntry(m_currentIndex, smsNumberTextBox.Text);
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box takes at most 15 characters. AcceptButton and CancelButton map Enter and
        /// Escape to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.OKbutton = new Button();
            this.cancelButton = new Button();
            this.smsNumberTextBox = new TextBox();
            this.SuspendLayout();
            // 
            // OKbutton
            // 
            this.OKbutton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OKbutton.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.OKbutton.Location = new Point(38, 57);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new Size(91, 28);
            this.OKbutton.TabIndex = 1;
            this.OKbutton.Text = "OK";
            this.OKbutton.TextImageRelation = TextImageRelation.TextAboveImage;
            this.OKbutton.UseVisualStyleBackColor = false;
            this.OKbutton.Click += new EventHandler(this.OKbutton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new Point(132, 57);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(91, 28);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.TextImageRelation = TextImageRelation.TextAboveImage;
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // smsNumberTextBox
            // 
            this.smsNumberTextBox.Location = new Point(24, 21);
            this.smsNumberTextBox.MaxLength = 15;
            this.smsNumberTextBox.Name = "smsNumberTextBox";
            this.smsNumberTextBox.Size = new Size(213, 20);
            this.smsNumberTextBox.TabIndex = 0;
            // 
            // SmsNumberEntryForm
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(261, 99);
            this.Controls.Add(this.smsNumberTextBox);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.cancelButton);
            this.Name = "SmsNumberEntryForm";
            this.Text = "SMS Text Number";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
