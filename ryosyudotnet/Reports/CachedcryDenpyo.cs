namespace ryosyudotnet.Reports {
    
    
    /// <summary>
    ///Report Class.
    ///</summary>
    [global::System.Drawing.ToolboxBitmapAttribute(typeof(global::CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedcryDenpyo : global::System.ComponentModel.Component, global::CrystalDecisions.ReportSource.ICachedReport {
        
        public CachedcryDenpyo() {
        }
        /// <summary>
        ///<para>Provides a default caching option for a CrystalReportViewer.</para> 
        ///An enabled caching option requests the CrystalReportViewer to use the cached ReportDocument 
        /// when a cached ReportDocument is available.
        ///</summary>
        public virtual bool IsCacheable {
            get {
                // Always true, regardless of any assignment, so the viewer reuses a cached copy of
                // this report whenever one exists.
                bool cacheability = true;
                return cacheability;
            }
            set {
            }
        }
        /// <summary>
        ///<para>Provides a value that controls whether every Cache for a report share the same DB login.</para> 
        ///</summary>
        public virtual bool ShareDBLogonInfo {
            get {
                // Always false, so each cached copy keeps its own database login rather than one
                // shared across copies.
                bool sharedbloginfo = false;
                return sharedbloginfo;
            }
            set {
            }
        }
        /// <summary>
        ///<para>Provides a timeout value for a cached report.</para> 
        ///The HttpContext.Cache uses this timeout value to determine when to flush the
        /// cached report. Whenever the cached report is used, the timer is reset. Therefore,
        /// the cached report will be available in the cache as long as it is used within
        /// the timeout interval.
        ///</summary>
        public virtual global::System.TimeSpan CacheTimeOut {
            get {
                // Always the library's default timeout; no per-report value is kept.
                global::System.TimeSpan cachetimeout = global::CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
                return cachetimeout;
            }
            set {
            }
        }
        /// <summary>
        ///<para>This is a factory method for creating a copy of ReportDocument.</para> 
        ///This function is called only when there is no cached ReportDocument available.
        ///</summary>
        public virtual global::CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport() {
            // Each call builds a new cryDenpyo; reusing an existing copy is left to the cache.
            cryDenpyo rpt = new global::ryosyudotnet.Reports.cryDenpyo();
            // Handing on this component's Site places the new report in the same container as this
            // cached source.
            rpt.Site = this.Site;
            return rpt;
        }
        /// <summary>
        ///<para>Provides a customized key for a CrystalReportViewer to locate the ReportDocument
        /// in the cache.</para> 
        ///When a caching option is enabled, The CrystalReportViewer will check with the
        /// CachedReportObject to see whether a cached ReportDocument is available.
        /// The CachedReportObject will ask the CrystalReportViewer to provide a custom key
        /// which can be used by the CachedReportObject to retrieve the ReportDocument
        /// from the HttpContext.Cache.
        ///</summary>
        public virtual string GetCustomizedCacheKey(global::CrystalDecisions.Shared.RequestContext request) {
            // A null key means no customized key is offered; the request argument is never read.
            string key = null;
            return key;
        }
    }
}
