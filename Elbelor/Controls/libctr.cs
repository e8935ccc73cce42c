/*
 * Clears the text of one kind of custom text box on a form and appends failures to an error log
 * beside the executable. FormInitialized walks the form's top-level controls plus one level inside
 * any Panel or GroupBox. Any exception during the walk is passed to WriteErrLog, and the method
 * then returns false.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Elbelor.Controls
{
	public class libctr
	{
		/// <summary>
		/// 入力欄を初期化
		/// </summary>
		///<param name="frmF">対象画面</param>
		/// <param name="intType">             1:数値変数
		/// 2:日本語対応文字列変数
		/// 3:文字列変数 </param>
		/// <returns>true:成功 false:失敗</returns>
		public bool FormInitialized(Form frmF, int intType)
		{
			try
			{
				foreach(System.Windows.Forms.Control i in frmF.Controls)
				{
					// Type 1 clears NumericTextBox, 2 clears HuriganaTextBox and 3 clears
					// StandardTextBox; any other value clears nothing and still returns true.
					if(intType==1)
					{
						// The comparison is on the exact type, so subclasses of these boxes are
						// not cleared. Controls nested deeper than one Panel or GroupBox level are
						// never reached.
						if(i.GetType() == typeof(Elbelor.Controls.NumericTextBox))
							i.Text = "";
						if(i.GetType() == typeof(System.Windows.Forms.Panel))
						{
							foreach(System.Windows.Forms.Control j in i.Controls)
							{
								if(j.GetType() == typeof(Elbelor.Controls.NumericTextBox))
									j.Text = "";
							}
						}
						if(i.GetType() == typeof(System.Windows.Forms.GroupBox))
						{
							foreach(System.Windows.Forms.Control j in i.Controls)
							{
								if(j.GetType() == typeof(Elbelor.Controls.NumericTextBox))
									j.Text = "";
							}
						}
					}
					if(intType==2)
					{
						if(i.GetType() == typeof(Elbelor.Controls.HuriganaTextBox))
							i.Text = "";
						if(i.GetType() == typeof(System.Windows.Forms.Panel))
						{
							foreach(System.Windows.Forms.Control j in i.Controls)
							{
								if(j.GetType() == typeof(Elbelor.Controls.HuriganaTextBox))
									j.Text = "";
							}
						}
						if(i.GetType() == typeof(System.Windows.Forms.GroupBox))
						{
							foreach(System.Windows.Forms.Control j in i.Controls)
							{
								if(j.GetType() == typeof(Elbelor.Controls.HuriganaTextBox))
									j.Text = "";
							}
						}
					}
					if(intType==3)
					{
						if(i.GetType() == typeof(Elbelor.Controls.StandardTextBox))
							i.Text = "";
						if(i.GetType() == typeof(System.Windows.Forms.Panel))
						{
							foreach(System.Windows.Forms.Control j in i.Controls)
							{
								if(j.GetType() == typeof(Elbelor.Controls.StandardTextBox))
									j.Text = "";
							}
						}
						if(i.GetType() == typeof(System.Windows.Forms.GroupBox))
						{
							foreach(System.Windows.Forms.Control j in i.Controls)
							{
								if(j.GetType() == typeof(Elbelor.Controls.StandardTextBox))
									j.Text = "";
							}
						}
					}
				}

				return true;
			}
			catch(Exception e)
			{
				WriteErrLog("FormInitialized",e.Message);
				return false;
			}
		}
		/// <summary>
		/// エラーログ出力
		/// </summary>
		/// <param name="strCName">対象クラス名、メソッド名</param>
		/// <param name="strMsg">エラーメッセージ</param>
		/// <returns>true:成功 false:失敗</returns>
		public bool WriteErrLog(string strCName,string strMsg)
		{
			StreamWriter sw = null;
			string path;
			try
			{
				//ディレクトリ取得
				if(Application.StartupPath.EndsWith(@"\")==true)
				{
					// StartupPath may or may not end in a backslash; either way the log lands as
					// err.log directly in that folder.
					path = Application.StartupPath + "err.log";
				}
				else
				{
					path = Application.StartupPath + @"\err.log";
				}

				// The true argument opens the file in append mode and creates it if it does not
				// exist; Encoding.Default writes in the system's default code page.
				sw = new StreamWriter(path,true,Encoding.Default);
				sw.WriteLine("============================================================================");
				sw.WriteLine("日時: " + System.DateTime.Now.ToString());
				sw.WriteLine("場所: " + strCName);
				sw.WriteLine("内容: " + strMsg);
				sw.WriteLine("----------------------------------------------------------------------------");
				sw.WriteLine("\n");
				return true;
			}
			catch
			{
				// Any failure while logging is swallowed and reported only as false, so a caller
				// such as FormInitialized gets no exception from logging.
				return false;
			}
			finally
			{
				if (sw!=null)
				{
					// The writer is closed whether or not a write failed; sw stays null when
					// opening the file threw, so nothing is closed in that case.
					sw.Close();
					sw =null;
				}
			}
		}
	}
}
