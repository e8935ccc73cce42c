namespace ryosyudotnet
{
	public class frmInkan : System.Windows.Forms.Form
	{
		public frmInkan()
		{
		}
	}
}
