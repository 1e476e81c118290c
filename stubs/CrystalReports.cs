// Stand-in for the report engine and viewer, which no registry serves. The report keeps the data
// it is given, and the viewer shows each table and its rows as plain text; no layout is rendered.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    public class ExportOptions
    {
    }

    public class RequestContext
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        ReportDocument CreateReport();
        string GetCustomizedCacheKey(RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Section
    {
    }

    public class ReportDefinition
    {
        public List<Section> Sections { get; } = Enumerable.Range(0, 12).Select(i => new Section()).ToList();
    }

    public class ReportDocument : Component
    {
        public virtual string ResourceName { get; set; }
        public virtual bool NewGenerator { get; set; }
        public virtual string FullResourceName { get; set; }

        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();

        /// <summary>
        /// The data last given to SetDataSource.
        /// </summary>
        public DataSet DataSource { get; private set; }

        public event EventHandler DataSourceChanged;

        public void SetDataSource(DataSet _dataSet)
        {
            DataSource = _dataSet;
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ReportClass : ReportDocument
    {
    }
}

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox prvText = new TextBox();
        private object prvReportSource;

        public CrystalReportViewer()
        {
            prvText.Multiline = true;
            prvText.ReadOnly = true;
            prvText.ScrollBars = ScrollBars.Both;
            prvText.WordWrap = false;
            prvText.Dock = DockStyle.Fill;
            Controls.Add(prvText);
        }

        public int ActiveViewIndex { get; set; }
        public string SelectionFormula { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public string ViewTimeSelectionFormula { get; set; }

        public object ReportSource
        {
            get { return prvReportSource; }
            set
            {
                prvReportSource = value;
                ReportDocument report = value as ReportDocument;
                if (report != null)
                {
                    report.DataSourceChanged += (s, e) => render(report.DataSource);
                    render(report.DataSource);
                }
            }
        }

        /// <summary>
        /// Each table that holds rows, then one line a row of its named values; the columns that
        /// only link tables together are left out.
        /// </summary>
        private void render(DataSet _data)
        {
            StringBuilder text = new StringBuilder();

            foreach (DataTable table in _data == null ? new DataTable[0] : _data.Tables.Cast<DataTable>().Where(t => t.Rows.Count > 0))
            {
                List<DataColumn> columns = table.Columns.Cast<DataColumn>().Where(c => !c.ColumnName.EndsWith("_Id")).ToList();
                text.AppendLine("[" + table.TableName + "]");
                foreach (DataRow row in table.Rows)
                {
                    text.AppendLine("  " + String.Join(", ", columns.Select(c => c.ColumnName + ": " + row[c])));
                }
                text.AppendLine();
            }

            prvText.Text = text.ToString();
        }
    }
}
