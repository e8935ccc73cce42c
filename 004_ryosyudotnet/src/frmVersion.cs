namespace ryosyudotnet
{
	public class frmVersion : System.Windows.Forms.Form
	{
		public frmVersion()
		{
		}
	}
}
