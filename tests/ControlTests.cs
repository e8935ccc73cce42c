/*
 * Checks that each input control of the library raises GotFocus once and LostFocus once when focus
 * moves to it and then to a button on a shown form, and that a NumericTextBox holding only "-" is
 * cleared on losing focus.
 */
using System.Windows.Forms;
using Elbelor.Controls;
using Xunit;

namespace ryosyudotnet.Tests
{
	public class ControlTests
	{
		[Fact]
		public void InputControlsRaiseGotFocusAndLostFocus()
		{
			NumericTextBox minus = new NumericTextBox();
			minus.Text = "-";
			Control[] inputs = { new StandardTextBox(), new NumericTextBox(), minus, new StandardComboBox() };
			using (Form f = new Form())
			{
				Button other = new Button();
				f.Controls.Add(other);
				f.Controls.AddRange(inputs);
				f.Show();
				foreach (Control c in inputs)
				{
					int got = 0, lost = 0;
					c.GotFocus += delegate { got++; };
					c.LostFocus += delegate { lost++; };
					c.Focus();
					other.Focus();
					Assert.Equal(1, got);
					Assert.Equal(1, lost);
				}
				Assert.Equal(string.Empty, minus.Text);
			}
		}
	}
}
