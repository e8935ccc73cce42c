namespace ryosyudotnet
{
	public class frmMydata : System.Windows.Forms.Form
	{
		public frmMydata()
		{
		}
	}
}
