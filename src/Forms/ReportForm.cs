/*
 * Shows a configuration report in a Crystal Reports viewer. The constructor only stores the path,
 * the configuration and the two routing-string lists. The work happens when the form loads:
 * prvLoadReportForm writes them to XML with XmlConfigWriter, reads that XML into a plain DataSet
 * and into the typed ReportDataSet, merges tables with matching names, and binds the typed set to
 * CrystalReport1.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using DUCX.Configuration;
using DUCX.Report;

#endregion

namespace DUCX.Forms
{
    /// <summary>
    /// Generates Configuration Report.
    /// </summary>
    public class ReportForm : Form
    {
        private cConfiguration prvConfig;
        private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer;
        private string prvPath = "";
        private List<string> prvSourceDataRoutingStrings = new List<string>();
        private List<string> prvDestDataRoutingStrings = new List<string>();
        private IContainer components = null;

        public ReportForm(string Path, cConfiguration Config, List<string> SourceDataRoutingStrings, List<string> DestDataRoutingStrings)
        {
            InitializeComponent();

            prvPath = Path;
            prvConfig = Config;
            prvSourceDataRoutingStrings = SourceDataRoutingStrings;
            prvDestDataRoutingStrings = DestDataRoutingStrings;
        }

        private void prvLoadCrystalReportViewer(object sender, EventArgs e)
        {
        }

        private void prvLoadReportForm(object sender, EventArgs e)
        {
            XmlConfigWriter writer = new XmlConfigWriter();

            //Channel starts at 0, so just fudge these, 
            //just for the report to say the right thing!!!!!!!!!
            prvConfig.PortParams[0].Channel += 1;
            prvConfig.PortParams[1].Channel += 1;

            XmlDocument xmldoc = writer.WriteConfig(prvPath, prvConfig, prvSourceDataRoutingStrings, prvDestDataRoutingStrings);

            prvConfig.PortParams[0].Channel -= 1;
            prvConfig.PortParams[1].Channel -= 1;

            string x = "";
            DataSet ds = new DataSet();
            ReportDataSet MyCrystalRowData = new ReportDataSet();
            int i = 0;
            try
            {
                // The same XML is read twice. The plain DataSet infers its own tables, and the
                // typed ReportDataSet gives the tables that the report is bound to.
                ds.ReadXml(new XmlNodeReader(xmldoc));
                MyCrystalRowData.ReadXml(new XmlNodeReader(xmldoc));
                for (i = 0; i < ds.Tables.Count; i++)
                {
                    string TableName = ds.Tables[i].TableName;
                    // Finds the typed table with the same name. The break after a match stops the
                    // search at the first one.
                    for (int j = 0; j < MyCrystalRowData.Tables.Count; j++)
                    {
                        x = MyCrystalRowData.Tables[j].TableName;
                        if (x == TableName)
                        {
                            // Tables with these six names keep only the rows that the typed
                            // ReadXml loaded. Any other matching table also gets the rows of the
                            // plain copy merged in.
                            switch (x)
                            {
                                case "COMport":
                                case "COMinterface":
                                case "DataRouting":
                                case "CommsRouting":
                                case "IPaddressTable":
                                case "SMSnumberTable":
                                    break;
                                default:
                                    MyCrystalRowData.Tables[j].Merge(ds.Tables[i]);
                                    break;
                            }
                            break;
                        }
                    }
                }

                CrystalReport1 cr = new CrystalReport1();
                crystalReportViewer.ReportSource = cr;
                cr.SetDataSource(MyCrystalRowData);
                // Reached only when every step above succeeds. Any exception goes to the message
                // box instead.
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "DUCX has experienced an unhandled exception:\n\n" + ex.ToString(), "Report Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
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
        /// The viewer fills the maximized form. prvLoadReportForm is attached to the form's Load
        /// event, so the report is built when the form is first shown.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportForm));
            this.crystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // crystalReportViewer
            // 
            this.crystalReportViewer.ActiveViewIndex = -1;
            this.crystalReportViewer.BorderStyle = BorderStyle.FixedSingle;
            this.crystalReportViewer.Cursor = Cursors.Default;
            this.crystalReportViewer.Dock = DockStyle.Fill;
            this.crystalReportViewer.Location = new Point(0, 0);
            this.crystalReportViewer.Name = "crystalReportViewer";
            this.crystalReportViewer.SelectionFormula = "";
            this.crystalReportViewer.ShowGroupTreeButton = false;
            this.crystalReportViewer.Size = new Size(1184, 762);
            this.crystalReportViewer.TabIndex = 0;
            this.crystalReportViewer.ViewTimeSelectionFormula = "";
            this.crystalReportViewer.Load += new EventHandler(this.prvLoadCrystalReportViewer);
            // 
            // ReportForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new Size(1184, 762);
            this.Controls.Add(this.crystalReportViewer);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReportForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Report";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.prvLoadReportForm);
            this.ResumeLayout(false);
        }
    }
}
