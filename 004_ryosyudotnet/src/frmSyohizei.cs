namespace ryosyudotnet
{
	public class frmSyohizei : System.Windows.Forms.Form
	{
		public frmSyohizei()
		{
		}
	}
}
