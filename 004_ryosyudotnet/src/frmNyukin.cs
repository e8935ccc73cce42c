namespace ryosyudotnet
{
	public class frmNyukin : System.Windows.Forms.Form
	{
		public frmNyukin()
		{
		}
	}
}
