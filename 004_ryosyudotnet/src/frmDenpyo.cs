namespace ryosyudotnet
{
	public class frmDenpyo : System.Windows.Forms.Form
	{
		public frmDenpyo()
		{
		}
	}
}
