/*
 * Strongly typed wrapper for the report CrystalReport1.rpt, which is loaded as an embedded
 * resource named by FullResourceName. The other properties return sections of the report
 * definition by position and are hidden from the property grid and from designer serialization.
 */
namespace DUCX.Report
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    
    
    public class CrystalReport1 : ReportClass
    {
        
        public CrystalReport1()
        {
        }
        
        /// <summary>
        /// The setters of this property and the next two ignore the value, so these three
        /// properties always return the fixed values shown.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "CrystalReport1.rpt";
            }
            set
            {
            }
        }
        
        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        
        /// <summary>
        /// Namespace plus file name of the embedded report; if the namespace or the .rpt file is
        /// renamed, this string has to change with it.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "DUCX.Report.CrystalReport1.rpt";
            }
            set
            {
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
                // Each section property is tied to a fixed index in ReportDefinition.Sections, not
                // to a section name. Adding, removing or reordering sections in the report file
                // therefore shifts which section each property returns.
                return this.ReportDefinition.Sections[0];
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Section Section2
        {
            get
            {
                return this.ReportDefinition.Sections[1];
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Section Section3
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection10
        {
            get
            {
                // The detail sections are not in numeric order: DetailSection10 is index 3,
                // DetailSection11 index 4, DetailSection9 index 5, DetailSection6 index 6,
                // DetailSection3 index 7, DetailSection1 index 8 and DetailSection2 index 9.
                return this.ReportDefinition.Sections[3];
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Section DetailSection11
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection9
        {
            get
            {
                return this.ReportDefinition.Sections[5];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection6
        {
            get
            {
                return this.ReportDefinition.Sections[6];
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Section DetailSection3
        {
            get
            {
                return this.ReportDefinition.Sections[7];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection1
        {
            get
            {
                return this.ReportDefinition.Sections[8];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection2
        {
            get
            {
                return this.ReportDefinition.Sections[9];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                // Section4 and Section5 take the last two of the twelve positions used here,
                // indexes 10 and 11.
                return this.ReportDefinition.Sections[10];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            get
            {
                return this.ReportDefinition.Sections[11];
            }
        }
    }
}
