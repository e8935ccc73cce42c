namespace ryosyudotnet
{
	public class frmSetting : System.Windows.Forms.Form
	{
		public frmSetting()
		{
		}
	}
}
