using System.Data;

namespace DUCX.Report
{
    /// <summary>
    /// The data the configuration report is bound to. Its tables follow the sections that
    /// XmlConfigWriter writes; the schema ships as ReportDataSet.xsd.
    /// </summary>
    public class ReportDataSet : DataSet
    {
        public ReportDataSet()
        {
            ReadXmlSchema(typeof(ReportDataSet).Assembly.GetManifestResourceStream("DUCX.Report.ReportDataSet.xsd"));
        }
    }
}
