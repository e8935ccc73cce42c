/*
 * Binds the layout file cryDenpyo2.rpt to a report class, which frmDenpyo uses when the second
 * format (index 1) is chosen. Data comes in through SetDataSource on the base class. Each of the
 * five Section properties returns one layout section by its position, so the layout needs at least
 * five sections.
 */
namespace ryosyudotnet.Reports {
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    using System.ComponentModel;
    using System.Drawing.Printing;
    
    
    /// <summary>
    /// Typed wrapper over the embedded receipt layout named by ResourceName; it loads nothing itself, the
    /// ReportClass base reads the layout when the report is first used.
    /// </summary>
    public class cryDenpyo2 : ReportClass {
        
        public cryDenpyo2() {
        }
        
        /// <summary>
        /// Always the same file name, so this class can only stand for this one layout.
        /// </summary>
        public override string ResourceName {
            get {
                return "cryDenpyo2.rpt";
            }
            // Setting a value has no effect, so the getter's fixed name always wins.
            set {
                // Do nothing
            }
        }
        
        /// <summary>
        /// Hidden from the property grid by Browsable(false), and from designer serialization by
        /// the Hidden visibility.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                // Position 0, reached through ReportDefinition, so the layout is read when this
                // property is first used.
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
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return this.ReportDefinition.Sections[3];
            }
        }
        
        [Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return this.ReportDefinition.Sections[4];
            }
        }
    }
}
