namespace ryosyudotnet
{
	public class frmKeisyo : System.Windows.Forms.Form
	{
		public frmKeisyo()
		{
		}
	}
}
