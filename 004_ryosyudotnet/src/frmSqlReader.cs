namespace ryosyudotnet
{
	public class frmSqlReader : System.Windows.Forms.Form
	{
		public frmSqlReader()
		{
		}
	}
}
