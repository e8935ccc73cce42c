/*
 * Wraps the embedded Crystal layout cryInkanList.rpt as a ReportClass subclass that can be created
 * directly with new. ResourceName tells the base class which resource to load. Five properties
 * return sections 0 through 4 of the loaded definition by position.
 */
namespace ryosyudotnet.Reports {
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    using System.ComponentModel;
    using System.Drawing.Printing;
    
    
    public class cryInkanList : ReportClass {
        
        public cryInkanList() {
        }
        
        /// <summary>
        /// Assignments are dropped, so the resource name stays fixed at cryInkanList.rpt for every
        /// instance.
        /// </summary>
        public override string ResourceName {
            get {
                return "cryInkanList.rpt";
            }
            set {
                // Do nothing
            }
        }
        
        /// <summary>
        /// Browsable(false) keeps the accessor out of property grids, and the Hidden setting keeps
        /// the designer from writing it into serialized code. The getter looks the section up again
        /// on each call.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                return this.ReportDefinition.Sections[0];
            }
        }
        
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return this.ReportDefinition.Sections[1];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return this.ReportDefinition.Sections[3];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            // This is the fifth and last section exposed here, so the layout must hold at least
            // five sections for this getter to succeed.
            get {
                return this.ReportDefinition.Sections[4];
            }
        }
    }
}
