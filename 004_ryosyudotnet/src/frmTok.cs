namespace ryosyudotnet
{
	public class frmTok : System.Windows.Forms.Form
	{
		public frmTok()
		{
		}
	}
}
