namespace ryosyudotnet
{
	public class frmDelete : System.Windows.Forms.Form
	{
		public frmDelete()
		{
		}
	}
}
