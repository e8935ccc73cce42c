namespace ryosyudotnet
{
	public class frmErrLog : System.Windows.Forms.Form
	{
		public frmErrLog()
		{
		}
	}
}
