/*
 * Runs the master-maintenance forms against a fresh TestDb, setting their private controls by name
 * and invoking their private click handlers. A save with no row picked inserts; picking a row in
 * the list first makes the next save update it, so each pair of checks counts rows to show no
 * duplicate was added.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ryosyudotnet.Tests
{
	public class MasterTests
	{
		[Fact]
		public void MydataSaveInsertsWithSharedCodeThenUpdatesPickedRow()
		{
			using (TestDb db = new TestDb())
			using (frmMydata f = new frmMydata())
			{
				// Uses up number 1 of the shared counter, so the new company gets code 0002.
				new ryosyudotnet().GetDenNo();
				f.Show();
				TestDb.Field<TextBox>(f, "txtName").Text = "株式会社テスト";
				TestDb.Field<TextBox>(f, "txtTel").Text = "03-0000-0000";
				TestDb.Click(f, "btnSave_Click");
				Assert.Equal("0002", db.Scalar("SELECT my_cd FROM tblmydata WHERE my_name = '株式会社テスト'"));

				TestDb.Click(f, "btnNew_Click");
				// Picking the row by its code loads it back into the text boxes, as the next
				// assert shows.
				TestDb.Field<ListBox>(f, "lstMydata").SelectedValue = "0002";
				Assert.Equal("03-0000-0000", TestDb.Field<TextBox>(f, "txtTel").Text);
				TestDb.Field<TextBox>(f, "txtTel").Text = "06-1111-1111";
				TestDb.Click(f, "btnSave_Click");
				Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM tblmydata"));
				Assert.Equal("06-1111-1111", db.Scalar("SELECT my_tel FROM tblmydata WHERE my_cd = '0002'"));
			}
		}

		[Fact]
		public void TokSaveKeepsHonorificThenUpdatesPickedRow()
		{
			using (TestDb db = new TestDb())
			using (frmTok f = new frmTok())
			{
				f.Show();
				TestDb.Field<TextBox>(f, "txtName").Text = "山田商店";
				TestDb.Field<ComboBox>(f, "cmbKeisyo").Text = "御中";
				TestDb.Click(f, "btnSave_Click");
				// Nothing has been drawn from the counter yet, so the first customer is 0001.
				Assert.Equal("御中", db.Scalar("SELECT keisyo FROM tbltok WHERE tok_cd = '0001'"));

				TestDb.Field<ListBox>(f, "lstTok").SelectedValue = "0001";
				TestDb.Field<TextBox>(f, "txtName").Text = "山田商事";
				TestDb.Click(f, "btnSave_Click");
				Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM tbltok"));
				Assert.Equal("山田商事", db.Scalar("SELECT tok_name FROM tbltok WHERE tok_cd = '0001'"));
			}
		}

		[Fact]
		public void KeisyoSaveAddsARow()
		{
			using (TestDb db = new TestDb())
			using (frmKeisyo f = new frmKeisyo())
			{
				f.Show();
				TestDb.Field<TextBox>(f, "txtKeisyo").Text = "殿";
				TestDb.Click(f, "btnSave_Click");
				Assert.Equal(1L, db.Scalar("SELECT COUNT(*) FROM tblkeisyo WHERE keisyo = '殿'"));
				// Two seeded honorifics plus the new one, showing the list is reloaded after
				// saving.
				Assert.Equal(3, TestDb.Field<ListBox>(f, "lstKeisyo").Items.Count);
			}
		}

		[Fact]
		public void InkanSaveStoresTheBitmap()
		{
			using (TestDb db = new TestDb())
			using (frmInkan f = new frmInkan())
			{
				f.Show();
				TestDb.Field<TextBox>(f, "txtName").Text = "角印";
				TestDb.Field<PictureBox>(f, "picInkan").Image = new Bitmap(40, 30);
				TestDb.Click(f, "btnSave_Click");
				byte[] bytes = (byte[])db.Scalar("SELECT inkan_image FROM tblinkan WHERE inkan_name = '角印'");
				// The stored blob is decoded back into an image, and only its size is compared.
				Assert.Equal(new Size(40, 30), Image.FromStream(new MemoryStream(bytes)).Size);
			}
		}

		[Fact]
		public void InkanRuleRefusesASixthSeal()
		{
			using (TestDb db = new TestDb())
			{
				// With four seals stored, IsFull is false; after a fifth is added, a newly shown
				// form reports full.
				for (int i = 0; i < 4; i++)
					db.Lib().ExecuteSQL("INSERT INTO tblinkan (inkan_name) VALUES ('印')");
				using (frmInkan f = new frmInkan())
				{
					f.Show();
					Assert.False(Rule(f));
				}
				db.Lib().ExecuteSQL("INSERT INTO tblinkan (inkan_name) VALUES ('印')");
				using (frmInkan f = new frmInkan())
				{
					f.Show();
					Assert.True(Rule(f));
				}
			}
		}

		private static bool Rule(frmInkan f)
		{
			// IsFull is private, so it is looked up with NonPublic | Instance and its boxed bool
			// is unboxed.
			return (bool)typeof(frmInkan).GetMethod("IsFull", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, null);
		}
	}
}
