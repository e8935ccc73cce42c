namespace ryosyudotnet
{
	public class frmBackUp : System.Windows.Forms.Form
	{
		public frmBackUp()
		{
		}
	}
}
