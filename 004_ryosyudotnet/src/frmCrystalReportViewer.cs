namespace ryosyudotnet
{
	public class frmCrystalReportViewer : System.Windows.Forms.Form
	{
		public int intReportType;
		public frmCrystalReportViewer()
		{
		}
	}
}
