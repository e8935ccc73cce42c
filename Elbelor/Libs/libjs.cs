/*
 * Utility methods for a Windows Forms application that validate input, compute dates and ages,
 * clear form controls, export tables to CSV, round numbers, read machine details, copy files and
 * read or write registry values. The class holds no state, so its methods can be called in any
 * order. Most methods catch their own exceptions, pass the message to WriteErrLog and return a
 * marker value instead (false, null or -1). WriteErrLog and WriteStatusLog append to err.log and
 * status.log in the application's startup folder. ExportCsvForm produces the same CSV as ExportCsv
 * while showing frmProgressBar and pumping window messages after each row.
 */
using System;
using System.Windows.Forms;
using System.Data;

//========================================================================================================================================
//
//新コンポーネント：ライブラリー        libjs()  1.00.00
//
//----------------------------------------------------------------------------------------------------------------------------------------
//
//関数：
//
////エラーログ         WriteErrLog(場所, 内容) ... ◆Trueで戻る   
////ステータスログ         WriteStatusLog(内容) ... ◆Trueで戻る   
//
////日付チェック        IsDate(日付) ... ◆True/Falseで戻る 
////数字のチェック        IsNumeric(数字) ... ◆True/Falseで戻る
////年齢チェック        IsAge(生年月日) ... ◆年齢が戻る
//
////フォーム初期化            --- 1. textbox＋richtextbox   
////                        --- 2. label
////                        --- 3. listbox＋combobox＋checkbox
//                        FormInitialized(フォーム, タイプ)... ◆True/Falseで戻る
//
////その月の最終日を計算        EndDays(西暦, 月) ... ◆最終日が戻る
////指定日の後数           DaysAfter(日付, 日数) ... ◆指定日の後数が戻る
////指定月の後数           MonthAfter(日付, 月数) ... ◆指定月の後数が戻る
////曜日計算            WeekDays(今日) ... ◆曜日が戻る
//
////CSVファイル出力        --- 1. DataTables
////                     --- 2. DataView
//                      ExportCsv(変数名, 出力先ファイル名, カラム名を付加, クォーテーションを付加) ... ◆True/Falseで戻る
////CSVファイル出力(フォーム付)   
////                     --- 1. DataTables
////                     --- 2. DataView
//                      ExportCsvForm(変数名, 出力先ファイル名, カラム名を付加, クォーテーションを付加) ... ◆True/Falseで戻る
//
////指定桁で四捨五入       StandardRound(値, 桁数) ... ◆計算された値が戻る
////指定桁で切り上げ       StandardRoundUp(値, 桁数) ... ◆計算された値が戻る
////指定桁で切り下げ       StandardRoundDown(値, 桁数) ... ◆計算された値が戻る
//
////コンピュータの名前取得       GetComputerName() ... ◆コンピュータの名前が戻る
////IPアドレス取得        GetIpAddress() ... ◆IPアドレスが戻る
//
////ファイルのバックアップ        BackUp(オリジナルファイル, バックアップファイル) ... ◆True/Falseで戻る
//
////レジストリーキー取得        GetRegKey(情報の場所, 情報) ... ◆キーの値が戻る
////レジストリーキー書込        SetRegKey(情報の場所, 情報, 値) ... ◆True/Falseで戻る

//========================================================================================================================================

namespace Elbelor.Libs
{
    /// <summary>
    /// The class has no fields and every member is an instance method, so callers create an
    /// instance before use, as the usage examples near the registry methods do.
    /// </summary>
    public class libjs
    {
        //===============================================================================================================================
        //エラーログ
        public bool WriteErrLog(string strCName, string strMsg)
        {
            // Starts as null so the finally block can tell whether the file was ever opened before
            // it calls Close.
            System.IO.StreamWriter objSw = null;
            string strTarget;
            bool boolFunc;

            try
            {
                // Adds a backslash only when StartupPath lacks one, so the folder and the file
                // name always end up joined by exactly one separator.
                if (System.Windows.Forms.Application.StartupPath.EndsWith(@"\"))
                {
                    strTarget = System.Windows.Forms.Application.StartupPath + "err.log";
                }
                else
                {
                    strTarget = System.Windows.Forms.Application.StartupPath + @"\" + "err.log";
                }
                // The true argument opens the file in append mode, so each call adds one block
                // after the existing entries; Encoding.Default is the system's ANSI code page on
                // .NET Framework.
                objSw = new System.IO.StreamWriter(strTarget, true, System.Text.Encoding.Default);
                objSw.WriteLine("============================================================================");
                // The timestamp uses the current culture's default date and time format, so the
                // text of this line changes with the machine's regional settings.
                objSw.WriteLine("日時: " + System.DateTime.Now.ToString());
                objSw.WriteLine("場所: " + strCName);
                objSw.WriteLine("内容: " + strMsg);
                objSw.WriteLine("----------------------------------------------------------------------------");
                // Writing "\n" through WriteLine outputs that newline plus the line terminator,
                // which leaves blank lines between entries.
                objSw.WriteLine("\n");
                boolFunc = true;
            }
            catch
            {
                // Any failure, such as a read-only folder, is swallowed here; false is the
                // caller's only sign that the entry was not written.
                boolFunc = false;
            }
            finally
            {
                // Close flushes the buffered text to disk; if it were skipped, the entry could
                // stay in memory and be lost.
                if (objSw != null)
                {
                    objSw.Close();
                    objSw = null;
                }
            }
            return boolFunc;
        }
        //ステータスログ
        public bool WriteStatusLog(string strMsg)
        {
            // Follows the same steps as WriteErrLog, but writes to status.log and records no
            // location line.
            System.IO.StreamWriter objSw = null;
            string strTarget;
            bool boolFunc;

            try
            {
                if (System.Windows.Forms.Application.StartupPath.EndsWith(@"\"))
                {
                    strTarget = System.Windows.Forms.Application.StartupPath + "status.log";
                }
                else
                {
                    strTarget = System.Windows.Forms.Application.StartupPath + @"\" + "status.log";
                }
                objSw = new System.IO.StreamWriter(strTarget, true, System.Text.Encoding.Default);
                objSw.WriteLine("============================================================================");
                objSw.WriteLine("日時: " + System.DateTime.Now.ToString());
                objSw.WriteLine("内容: " + strMsg);
                objSw.WriteLine("----------------------------------------------------------------------------");
                objSw.WriteLine("\n");
                boolFunc = true;
            }
            catch
            {
                boolFunc = false;
            }
            finally
            {
                if (objSw != null)
                {
                    objSw.Close();
                    objSw = null;
                }
            }
            return boolFunc;
        }
        //===============================================================================================================================
        //日付チェック
        public bool IsDate(string strDay)
        {
            try
            {
                // DateTime.Parse follows the current culture's date formats; a null or unparsable
                // string throws, and every rejected value also leaves an entry in err.log.
                System.DateTime conv = System.DateTime.Parse(strDay);
                return true;
            }
            catch (Exception e)
            {
                WriteErrLog("IsDate", e.Message);
                return false;
            }
        }
        //数字チェック
        public bool IsNumeric(string strInt)
        {
            System.Text.RegularExpressions.Match objMatch;

            try
            {
                //カンマのチェック-----------------------------------------------------------------------
                string sInt = strInt;
                // Trailing separators are rejected before they are stripped; otherwise "12." would
                // become "12" and pass.
                if (sInt.EndsWith("."))
                {
                    return false;
                }
                if (sInt.EndsWith(","))
                {
                    return false;
                }

                // All commas and periods are removed wherever they appear, so "1,2.3" becomes
                // "123" and passes, as does ".5" once it becomes "5"; a null argument already
                // fails at EndsWith and lands in the catch as false.
                sInt = sInt.Replace(",", "");
                sInt = sInt.Replace(".", "");

                // The pattern allows one optional leading minus and at least one digit, so "",
                // "+5" and "1e3" fail; .NET's \d also matches non-ASCII decimal digits such as
                // full-width ones.
                objMatch = System.Text.RegularExpressions.Regex.Match(sInt, @"^-?\d+$");
                if (objMatch.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                WriteErrLog("IsNumeric", e.Message);
                return false;
            }
        }
        //年齢チェック
        public int IsAge(System.DateTime timDay)
        {
            // Holds the birthday as it falls in the current year, which decides whether this
            // year's birthday has passed yet.
            System.DateTime thisDate;
            int age;

            try
            {
                //2月29日生まれのとき 閏年なら2/29とさせる
                if (timDay.Month == 2 && timDay.Day == 29)
                {
                    // In a non-leap year a 29 February birthday counts as 1 March. Someone born on
                    // 29 February is therefore one year younger on 28 February and gains the year
                    // on 1 March.
                    if (System.DateTime.IsLeapYear(System.DateTime.Today.Year) == false)
                    {
                        //閏年以外は3/1とさせる
                        thisDate = new System.DateTime(System.DateTime.Today.Year, 3, 1);
                    }
                    else
                    {
                        thisDate = new System.DateTime(System.DateTime.Today.Year, timDay.Month, timDay.Day);
                    }
                }
                else
                {
                    // Building a DateTime from the current year cannot fail here, because the only
                    // month and day that do not exist in every year are handled above.
                    thisDate = new System.DateTime(System.DateTime.Today.Year, timDay.Month, timDay.Day);
                }
                //本日の年から誕生日の年を引きます
                age = System.DateTime.Today.Year - timDay.Year;
                // Both sides are midnight values, so on the birthday itself the dates are equal
                // and the year already counts. A birthday later this year takes one off the
                // difference in years.
                if (System.DateTime.Today < thisDate)
                {
                    //誕生日がまだ来ていなければ満年齢は1つ少ない
                    age--;
                }
                //年齢を戻す
                return (age);
            }
            catch (Exception e)
            {
                WriteErrLog("IsAge", e.Message);
                // -1 is the failure marker callers should check for, because a real age is never
                // returned through this path.
                return (-1);
            }
        }
        //===============================================================================================================================
        //フォーム初期化
        public bool FormInitialized(Form frmF, int intType)
        {
            // intType picks one group of controls to reset; any value other than 1, 2 or 3 changes
            // nothing and still returns true. Only direct children of the form are visited, plus
            // the children one level inside a Panel or GroupBox; deeper nesting and other
            // containers are not searched. The exact GetType() comparison means controls of a
            // derived class are skipped.
            try
            {
                //テキストボックスタイプ
                if (intType == 1)
                {
                    // The loop only changes each control's contents and never adds or removes
                    // controls, so enumerating Controls directly stays valid.
                    foreach (Control ctl in frmF.Controls)
                    {
                        if (ctl.GetType() == typeof(TextBox))
                        {
                            TextBox ctl1 = (TextBox)ctl;
                            ctl1.Clear();
                        }
                        if (ctl.GetType() == typeof(RichTextBox))
                        {
                            RichTextBox ctl2 = (RichTextBox)ctl;
                            ctl2.Clear();
                        }
                        // Only Panel and GroupBox are opened as containers; controls inside them
                        // that are themselves containers are not looked into.
                        if (ctl.GetType() == typeof(Panel))
                        {
                            foreach (Control child in ctl.Controls)
                            {
                                if (child.GetType() == typeof(TextBox))
                                {
                                    TextBox ctl1 = (TextBox)child;
                                    ctl1.Clear();
                                }
                                if (child.GetType() == typeof(RichTextBox))
                                {
                                    RichTextBox ctl2 = (RichTextBox)child;
                                    ctl2.Clear();
                                }
                            }
                        }
                        if (ctl.GetType() == typeof(GroupBox))
                        {
                            foreach (Control child in ctl.Controls)
                            {
                                if (child.GetType() == typeof(TextBox))
                                {
                                    TextBox ctl1 = (TextBox)child;
                                    ctl1.Clear();
                                }
                                if (child.GetType() == typeof(RichTextBox))
                                {
                                    RichTextBox ctl2 = (RichTextBox)child;
                                    ctl2.Clear();
                                }
                            }
                        }
                    }
                }
                //ラベルタイプ
                if (intType == 2)
                {
                    foreach (Control ctl in frmF.Controls)
                    {
                        //ラベル
                        if (ctl.GetType() == typeof(Label))
                        {
                            Label ctl1 = (Label)ctl;
                            // Labels are blanked by setting Text to an empty string, since Label
                            // has no Clear method.
                            ctl1.Text = "";
                        }
                        if (ctl.GetType() == typeof(Panel))
                        {
                            foreach (Control child in ctl.Controls)
                            {
                                if (child.GetType() == typeof(Label))
                                {
                                    Label ctl1 = (Label)child;
                                    ctl1.Text = "";
                                }
                            }
                        }
                        if (ctl.GetType() == typeof(GroupBox))
                        {
                            foreach (Control child in ctl.Controls)
                            {
                                if (child.GetType() == typeof(Label))
                                {
                                    Label ctl1 = (Label)child;
                                    ctl1.Text = "";
                                }
                            }
                        }
                    }
                }
                //ボックスタイプ
                if (intType == 3)
                {
                    // For list and combo boxes the effect depends on where they sit. Directly on
                    // the form or in a Panel their Items are removed, but inside a GroupBox only
                    // the selection is cleared (see below). Check boxes are unchecked in all three
                    // places.
                    foreach (Control ctl in frmF.Controls)
                    {
                        //リストボックス
                        if (ctl.GetType() == typeof(ListBox))
                        {
                            ListBox ctl1 = (ListBox)ctl;
                            ctl1.Items.Clear();
                        }
                        //コンボボックス
                        if (ctl.GetType() == typeof(ComboBox))
                        {
                            ComboBox ctl1 = (ComboBox)ctl;
                            ctl1.Items.Clear();
                        }
                        //チェックボックス
                        if (ctl.GetType() == typeof(CheckBox))
                        {
                            CheckBox ctl1 = (CheckBox)ctl;
                            ctl1.Checked = false;
                        }
                        if (ctl.GetType() == typeof(Panel))
                        {
                            foreach (Control child in ctl.Controls)
                            {
                                //リストボックス
                                if (child.GetType() == typeof(ListBox))
                                {
                                    ListBox ctl1 = (ListBox)child;
                                    ctl1.Items.Clear();
                                }
                                //コンボボックス
                                if (child.GetType() == typeof(ComboBox))
                                {
                                    ComboBox ctl1 = (ComboBox)child;
                                    ctl1.Items.Clear();
                                }
                                //チェックボックス
                                if (child.GetType() == typeof(CheckBox))
                                {
                                    CheckBox ctl1 = (CheckBox)child;
                                    ctl1.Checked = false;
                                }
                            }
                        }
                        if (ctl.GetType() == typeof(GroupBox))
                        {
                            foreach (Control child in ctl.Controls)
                            {
                                //リストボックス
                                if (child.GetType() == typeof(ListBox))
                                {
                                    ListBox ctl1 = (ListBox)child;
                                    // Setting SelectedIndex to -1 removes the selection but keeps
                                    // every item, unlike the Items.Clear calls used for the form
                                    // and for panels.
                                    ctl1.SelectedIndex = -1;
                                }
                                //コンボボックス
                                if (child.GetType() == typeof(ComboBox))
                                {
                                    ComboBox ctl1 = (ComboBox)child;
                                    ctl1.SelectedIndex = -1;
                                }
                                //チェックボックス
                                if (child.GetType() == typeof(CheckBox))
                                {
                                    CheckBox ctl1 = (CheckBox)child;
                                    ctl1.Checked = false;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // A null form throws when Controls is read; that is logged and reported as false.
                WriteErrLog("FormInitialized", e.Message);
                return false;
            }
        }
        //===============================================================================================================================
        //その月の最終日を計算
        /*
         *EndDays(西暦, 月)
         */
        public string EndDays(int intYear, int intMonth)
        {
            int intEndDays;

            try
            {
                // DaysInMonth throws for a month outside 1 to 12 or a year outside 1 to 9999; the
                // catch turns that into null.
                intEndDays = DateTime.DaysInMonth(intYear, intMonth);
                // Parts are joined without zero padding, so April of any year gives a string
                // ending in "/4/30" and February of a leap year one ending in "/2/29".
                return intYear.ToString() + "/" + intMonth.ToString() + "/" + intEndDays.ToString();
            }
            catch (Exception e)
            {
                WriteErrLog("EndDays", e.Message);
                return null;
            }
        }
        //指定日の後数
        /*
         *DaysAfter(日付, 日数)日付から指定日数分計算し、
         *指定日の後の日付を日本語で戻す。
         *例：2003/12/02  を 2003年12月07日
         */
        public string DaysAfter(System.DateTime timDate, int intDays)
        {
            System.DateTime timLastDay;

            try
            {
                // A negative intDays moves backwards. A result outside DateTime's range throws,
                // which is logged and returned as null.
                timLastDay = timDate.AddDays(intDays);
                // ToLongDateString formats with the current culture's long date pattern, so the
                // Japanese text shown in the example above depends on the machine's culture
                // settings.
                return timLastDay.ToLongDateString();
            }
            catch (Exception e)
            {
                WriteErrLog("DaysAfter", e.Message);
                return null;
            }
        }
        //指定月の後数
        /*
         *MonthAfter(日付, 月数)
         */
        public string MonthAfter(System.DateTime timDate, int intMonth)
        {
            System.DateTime timLastDay;

            try
            {
                // AddMonths keeps the day number when it can and otherwise uses the last day of
                // the target month, so the 31st plus one month lands on the final day of a shorter
                // month.
                timLastDay = timDate.AddMonths(intMonth);
                return timLastDay.ToLongDateString();
            }
            catch (Exception e)
            {
                WriteErrLog("MonthAfter", e.Message);
                return null;
            }
        }
        //曜日計算
        //引数を曜日に変換
        /*
         *WeekDays(今日)
         */
        public string WeekDays(System.DateTime timToDay)
        {
            // Formatting the DayOfWeek enum with "d" gives its numeric value as text, which is
            // parsed back into an int; Sunday is 0 and Saturday is 6.
            int intDayOfWeek = int.Parse(timToDay.DayOfWeek.ToString("d"));
            string strWeekDays = null;
            try
            {
                // DayOfWeek only has the values 0 to 6, and each has a case, so a DateTime
                // argument always gets one of the seven Japanese day names.
                switch (intDayOfWeek)
                {
                    case 0:
                        strWeekDays = "日曜日";
                        break;
                    case 1:
                        strWeekDays = "月曜日";
                        break;
                    case 2:
                        strWeekDays = "火曜日";
                        break;
                    case 3:
                        strWeekDays = "水曜日";
                        break;
                    case 4:
                        strWeekDays = "木曜日";
                        break;
                    case 5:
                        strWeekDays = "金曜日";
                        break;
                    case 6:
                        strWeekDays = "土曜日";
                        break;
                }
                return strWeekDays;
            }
            catch (Exception e)
            {
                WriteErrLog("WeekDays", e.Message);
                return null;
            }
        }
        //=============================================================================================================================== 
        //DataTables、DataViewをCsvFile形式で出力
        //ExportCsv(変数名, 出力先ファイル名, カラム名を付加, クォーテーションを付加)
        /*
        "\"" & フィールド & "\"," 
        */
        public bool ExportCsv(object sender, string strFile, bool addCols, bool addQuotation)
        {
            // Starts as null; C# treats a null string as empty when concatenating, so the first
            // field needs no special case.
            string lineString = null;
            System.IO.StreamWriter sw = null;
            DataTable dt;
            DataView dv;

            try
            {
                //出力ファイルの設定
                sw = new System.IO.StreamWriter(strFile, false, System.Text.Encoding.Default);
                //オブジェクトの種類をチェックし 出力
                if (sender.GetType() == typeof(DataTable))
                {
                    // The type must match DataTable exactly, so a subclass such as a typed-dataset
                    // table takes the final else branch and returns false.
                    dt = (DataTable)sender;
                    if (addCols)
                    {
                        foreach (DataColumn dc in dt.Columns)
                        {
                            if (addQuotation == false)
                            {
                                // Header text comes from DataColumn.ToString(). ExportCsvForm uses
                                // ColumnName instead, and the two give the same header for
                                // ordinary columns.
                                lineString = lineString + dc.ToString() + ",";
                            }
                            else
                            {
                                // In quoted mode header names are wrapped in quotes but their
                                // embedded quotes are not doubled, unlike the data fields below.
                                lineString = lineString + "\"" + dc.ToString() + "\"" + ",";
                            }
                        }
                        // Drops the trailing comma left by the loop; columns A and B in quoted
                        // mode give "A","B", then a comma, which becomes "A","B". A table with no
                        // columns leaves lineString null, so Substring throws and the method
                        // returns false.
                        lineString = lineString.Substring(0, lineString.Length - 1);
                        sw.WriteLine(lineString);
                        // The buffer is reset after each written line so the next line starts
                        // empty.
                        lineString = String.Empty;
                    }
                    // Rows.Count and this loop include rows marked Deleted, and reading a field of
                    // such a row throws. The export then stops partway, the error is logged and
                    // false is returned.
                    foreach (DataRow dr in dt.Rows)
                    {
                        foreach (DataColumn dc in dt.Columns)
                        {
                            if (addQuotation == false)
                            {
                                // Unquoted values are written as they are, so a comma or line
                                // break inside a value changes the field count of that line;
                                // DBNull becomes an empty field.
                                lineString = lineString + dr[dc].ToString() + ",";
                            }
                            else
                            {
                                // Embedded quotes are doubled before wrapping, so the value He
                                // said "hi" is written as "He said ""hi""".
                                lineString = lineString + "\"" + dr[dc].ToString().Replace("\"", "\"\"") + "\"" + ",";
                            }
                        }
                        lineString = lineString.Substring(0, lineString.Length - 1);
                        sw.WriteLine(lineString);
                        lineString = String.Empty;
                    }
                }
                else if (sender.GetType() == typeof(DataView))
                {
                    dv = (DataView)sender;
                    if (addCols)
                    {
                        foreach (DataColumn dc in dv.Table.Columns)
                        {
                            if (addQuotation == false)
                            {
                                lineString = lineString + dc.ToString() + ",";
                            }
                            else
                            {
                                lineString = lineString + "\"" + dc.ToString() + "\"" + ",";
                            }
                        }
                        lineString = lineString.Substring(0, lineString.Length - 1);
                        sw.WriteLine(lineString);
                        lineString = String.Empty;
                    }
                    // Indexing the DataView applies its current sort, RowFilter and row-state
                    // filter. Rows come out in the view's order, and deleted rows are excluded
                    // under the default filter.
                    for (int row = 0; row < dv.Count; row++)
                    {
                        // Columns come from the underlying table, so every column is written; the
                        // view's filter selects rows only.
                        foreach (DataColumn dc in dv.Table.Columns)
                        {
                            if (addQuotation == false)
                            {
                                lineString = lineString + dv[row].Row[dc].ToString() + ",";
                            }
                            else
                            {
                                lineString = lineString + "\"" + dv[row].Row[dc].ToString().Replace("\"", "\"\"") + "\"" + ",";
                            }
                        }
                        lineString = lineString.Substring(0, lineString.Length - 1);
                        sw.WriteLine(lineString);
                        lineString = String.Empty;
                    }
                }
                else
                {
                    // An unsupported type returns false without an err.log entry, unlike the
                    // exception path below.
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                WriteErrLog("ExportCsv", e.Message);
                return false;
            }
            finally
            {
                // Runs on every exit, including the early return, so the output file is always
                // closed and its contents flushed.
                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }
            }
        }
        //DataTables、DataViewをCsvFile形式で出力(フォーム付)
        //ExportCsvForm(変数名, 出力先ファイル名, カラム名を付加, クォーテーションを付加)
        /*
        frmProgressBar を使用。
        */
        public bool ExportCsvForm(object sender, string strFile, bool addCols, bool addQuotation)
        {
            // Writes the same rows and fields as ExportCsv. Header names come from ColumnName, and
            // the progress form is updated once per data row.
            System.IO.StreamWriter sw = null;
            string lineString = null;
            int intCount = 0;
            frmProgressBar objForm;
            DataTable dt;
            DataView dv;

            // The form is created before the try block, so a failure in its constructor is not
            // caught or logged. Once the try is entered, the finally block always closes and
            // disposes it.
            objForm = new frmProgressBar();
            try
            {
                objForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                // Show is modeless and the export runs on the UI thread. DoEvents lets the form
                // paint before the loop starts, and it also dispatches any other pending window
                // messages.
                objForm.Show();
                //表示を更新するために必要
                Application.DoEvents();
                //出力ファイルの設定
                sw = new System.IO.StreamWriter(strFile, false, System.Text.Encoding.Default);
                // The progress range runs from 0 to the number of rows to be written. The header
                // line is not counted, so PresentValue reaches MaxValue exactly after the last
                // data row.
                objForm.MinValue = 0;
                //オブジェクトの種類をチェックし 出力
                if (sender.GetType() == typeof(DataTable))
                {
                    dt = (DataTable)sender;
                    // Rows.Count includes deleted rows; as in ExportCsv, reading one of them
                    // throws and ends the export with false before the bar is full.
                    objForm.MaxValue = dt.Rows.Count;
                    objForm.InitialValueSet();
                    if (addCols)
                    {
                        foreach (DataColumn dc in dt.Columns)
                        {
                            if (addQuotation == false)
                            {
                                lineString = lineString + dc.ColumnName.ToString() + ",";
                            }
                            else
                            {
                                lineString = lineString + "\"" + dc.ColumnName.ToString() + "\"" + ",";
                            }
                        }
                        lineString = lineString.Substring(0, lineString.Length - 1);
                        sw.WriteLine(lineString);
                        lineString = String.Empty;
                    }
                    foreach (DataRow dr in dt.Rows)
                    {
                        foreach (DataColumn dc in dt.Columns)
                        {
                            if (addQuotation == false)
                            {
                                lineString = lineString + dr[dc].ToString() + ",";
                            }
                            else
                            {
                                lineString = lineString + "\"" + dr[dc].ToString().Replace("\"", "\"\"") + "\"" + ",";
                            }
                        }
                        lineString = lineString.Substring(0, lineString.Length - 1);
                        sw.WriteLine(lineString);
                        lineString = String.Empty;
                        //カウント
                        intCount += 1;
                        // intCount is raised after each row is written, so PresentValue equals the
                        // number of data rows already in the file; the three form calls run in
                        // this order once per row.
                        objForm.PresentValue = intCount;
                        objForm.PresentLocationSet();
                        objForm.ShowCounter();
                        //表示を更新するために必要
                        Application.DoEvents();
                    }
                }
                else if (sender.GetType() == typeof(DataView))
                {
                    dv = (DataView)sender;
                    // For a view the range is dv.Count, the number of rows that pass its filters,
                    // which matches the number of iterations of the loop below.
                    objForm.MaxValue = dv.Count;
                    objForm.InitialValueSet();
                    if (addCols)
                    {
                        foreach (DataColumn dc in dv.Table.Columns)
                        {
                            if (addQuotation == false)
                            {
                                lineString = lineString + dc.ColumnName.ToString() + ",";
                            }
                            else
                            {
                                lineString = lineString + "\"" + dc.ColumnName.ToString() + "\"" + ",";
                            }
                        }
                        lineString = lineString.Substring(0, lineString.Length - 1);
                        sw.WriteLine(lineString);
                        lineString = String.Empty;
                    }
                    for (int row = 0; row < dv.Count; row++)
                    {
                        foreach (DataColumn dc in dv.Table.Columns)
                        {
                            if (addQuotation == false)
                            {
                                lineString = lineString + dv[row].Row[dc].ToString() + ",";
                            }
                            else
                            {
                                lineString = lineString + "\"" + dv[row].Row[dc].ToString().Replace("\"", "\"\"") + "\"" + ",";
                            }
                        }
                        lineString = lineString.Substring(0, lineString.Length - 1);
                        sw.WriteLine(lineString);
                        lineString = String.Empty;
                        //カウント
                        intCount += 1;
                        objForm.PresentValue = intCount;
                        objForm.PresentLocationSet();
                        objForm.ShowCounter();
                        //表示を更新するために必要
                        Application.DoEvents();
                    }
                }
                else
                {
                    // The form is still closed and disposed by the finally block, so nothing is
                    // left on screen for an unsupported type.
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                WriteErrLog("ExportCsvForm", e.Message);
                return false;
            }
            finally
            {
                if (sw != null)
                {
                    // The writer is closed before the form, so the file is complete by the time
                    // the progress window disappears.
                    sw.Close();
                    sw = null;
                }
                objForm.Close();
                objForm.Dispose();
            }
        }
        //===============================================================================================================================
        //指定桁で四捨五入
        //StandardRound(値, 桁数)
        public double StandardRound(double dblSuu, int intMarume)
        {
            try
            {
                // calc is 10 raised to the digit count, so 2 keeps hundredths, 0 rounds to a whole
                // number and -2 rounds to hundreds.
                double calc = System.Math.Pow(10, intMarume);
                // Halves always go up: 1.25 with one digit gives 12.5 + 0.5 = 13, hence 1.3, while
                // -1.25 gives -12.5 + 0.5 = -12, hence -1.2. Overflow gives infinity or NaN rather
                // than an exception.
                return System.Math.Floor(dblSuu * calc + 0.5) / calc;
            }
            catch (Exception e)
            {
                WriteErrLog("StandardRound", e.Message);
                // The original exception is logged but not attached, so callers receive a plain
                // FormatException whatever the cause.
                throw new System.FormatException();
            }
        }
        //指定桁で切り上げ
        //StandardRoundUp(値, 桁数)
        public double StandardRoundUp(double dblSuu, int intMarume)
        {
            try
            {
                double calc = System.Math.Pow(10, intMarume);
                // Ceiling moves toward positive infinity: 1.25 with one digit gives ceiling(12.5)
                // = 13, so 1.3, and -1.25 gives ceiling(-12.5) = -12, so -1.2.
                return System.Math.Ceiling(dblSuu * calc) / calc;
            }
            catch (Exception e)
            {
                WriteErrLog("StandardRoundUp", e.Message);
                throw new System.FormatException();
            }
        }
        //指定桁で切り下げ
        //StandardRoundDown(値, 桁数)
        public double StandardRoundDown(double dblSuu, int intMarume)
        {
            try
            {
                double calc = System.Math.Pow(10, intMarume);
                // Floor moves toward negative infinity rather than toward zero: 1.25 with one
                // digit becomes 1.2, but -1.25 becomes floor(-12.5) = -13, so -1.3.
                return System.Math.Floor(dblSuu * calc) / calc;
            }
            catch (Exception e)
            {
                WriteErrLog("StandardRoundDown", e.Message);
                throw new System.FormatException();
            }
        }
        //===============================================================================================================================
        //コンピュータの名前
        //GetComputerName()
        public string GetComputerName()
        {
            try
            {
                return System.Windows.Forms.SystemInformation.ComputerName;
            }
            catch (Exception e)
            {
                WriteErrLog("GetComputerName", e.Message);
                return null;
            }
        }
        //IPアドレス
        //GetIpAddress()
        public string GetIpAddress()
        {
            try
            {
                // When SystemInformation.Network reports no network connection, an entry is logged
                // and null is returned without attempting the lookup.
                if (!System.Windows.Forms.SystemInformation.Network)
                {
                    WriteErrLog("GetIpAddress", "ネットワークに接続されていません。");
                    return null;
                }
                // The machine's own name is resolved through DNS and only the first address in the
                // list is returned; an empty list throws, which is logged and returned as null.
                return System.Net.Dns.Resolve(System.Windows.Forms.SystemInformation.ComputerName).AddressList[0].ToString();
            }
            catch (Exception e)
            {
                WriteErrLog("GetIpAddress", e.Message);
                return null;
            }
        }
        //===============================================================================================================================
        //ファイルのバックアップ
        //BackUp(オリジナルファイル, バックアップファイル)
        public bool BackUp(string strOriginalFile, string strNewFile)
        {
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(strOriginalFile);
                // Checking first produces a clear log message for a missing source file; other
                // failures come from CopyTo and land in the catch.
                if (!fi.Exists)
                {
                    WriteErrLog("BackUp", "ファイルが見つかりません。");
                    return false;
                }
                // true allows an existing backup at strNewFile to be replaced; a missing
                // destination folder or a locked file throws and returns false.
                fi.CopyTo(strNewFile, true);
                return true;
            }
            catch (Exception e)
            {
                WriteErrLog("BackUp", e.Message);
                return false;
            }
        }
        //===============================================================================================================================
        //レジストリーキー取得
        //GetRegKey(情報の場所, 情報)
        //例:txtKEY.Text = clsLibjs.GetRegKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName");
        public string GetRegKey(string strRegKey, string strValueName)
        {
            try
            {
                // OpenSubKey opens the key under HKEY_LOCAL_MACHINE read-only and returns null if
                // the key does not exist. The GetValue call below then throws
                // NullReferenceException, which is the only exception type this method catches.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strRegKey);
                // A missing value name, or a value that is not a string, gives null without an
                // error.
                string strReturnValue = regKey.GetValue(strValueName) as string;
                // Close releases the registry handle; it runs only on the success path.
                regKey.Close();
                return strReturnValue;
            }
            catch (System.NullReferenceException e)
            {
                WriteErrLog("GetRegKey", e.Message);
                // Other exceptions, such as a security error when opening the key, are not caught
                // here and pass to the caller unlogged.
                return null;
            }
        }
        //レジストリーキー書込
        //SetRegKey(情報の場所, 情報, 値)
        //例:
        //clsLibjs.SetRegKey(@"SOFTWARE\Example\App", "Setting", strValue);
        public bool SetRegKey(string strRegKey, string strValueName, string strValue)
        {
            try
            {
                // CreateSubKey opens the key for writing and creates any missing part of the path.
                // Writing under HKEY_LOCAL_MACHINE usually needs administrator rights, and a
                // denied write is logged and returned as false.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(strRegKey);
                // RegistryKey.SetValue rejects a null value, so null is stored as an empty string
                // instead.
                if (strValue == null)
                {
                    //空白値をセットしたいとき
                    strValue = "";
                }
                // A string value is stored as REG_SZ; a null or empty strValueName writes the
                // key's default value.
                regKey.SetValue(strValueName, strValue);
                regKey.Close();
                return true;
            }
            catch (Exception e)
            {
                WriteErrLog("SetRegKey", e.Message);
                return false;
            }
        }
        //===============================================================================================================================
    }
}
