/*
 * Tells the Crystal Reports caching engine how to cache CrystalReport1: the report is cacheable,
 * does not share database logon info and uses the default cache timeout. The setters of these
 * three properties discard any value assigned to them.
 */
namespace DUCX.Report
{
    using System;
    using CrystalDecisions;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
	using System.ComponentModel;
	using System.Drawing;
    
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedCrystalReport1 : Component, ICachedReport
    {
        public CachedCrystalReport1()
        {
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
            }
        }
        
        /// <summary>
        /// Each call builds a new CrystalReport1 and gives it this component's Site, so the report
        /// sits in the same container as this component.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            CrystalReport1 rpt = new CrystalReport1();
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// Returns null, so no custom cache key is supplied.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            return key;
        }
    }
}
