/*
 * These static helpers each take loosely typed object arguments, cast them to a concrete .NET,
 * Windows Forms, data or survey type, and pass them on to one library member or one other
 * TorvazaSys or survey/Office method. They keep no state of their own, so any ordering comes from
 * the objects they touch. A table row is made with NewTableRow, filled with SetRowItem or
 * SetRowItemByName, then added with AddRow. An enumerator from GetDataCollectionEnumerator or
 * GetMatchEnumerator must be advanced with EnumeratorMoveNext before GetEnumeratorCurrent is read.
 * File dialogs are set up by the setters before ShowCommonDialog and read afterwards with
 * GetFileDialogFileName.
 */
using System;
using System.Data;

using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;
using System.Text;
using Torvaza.TorvazaSurveyingAndMaping;
using System.Web;
using Torvaza.TorvazaOfficeApplication;
using System.Globalization;
using System.Diagnostics;

namespace Torvaza
{
    public partial class TorvazaSys
    {
        /// <summary>
        /// Each method below casts its object arguments, so a wrong
        /// runtime type throws InvalidCastException here rather than in the caller.
        /// </summary>
        internal static  object GetFileDirectoryName(object a)
        {
            // A null argument passes the cast, since a reference cast of null succeeds, and then
            // fails here with NullReferenceException. The same holds for every instance-member
            // wrapper below.
            return ((FileInfo)a).DirectoryName;
        }

        internal static  object GetFileExtension(object a)
        {
            // Casting to FileSystemInfo accepts both FileInfo and DirectoryInfo. Extension keeps
            // the leading period, so "pts.txt" gives ".txt", and it is an empty string when the
            // name has none.
            return ((FileSystemInfo)a).Extension;
        }

        internal static  object StringListToArray(object a)
        {
            // ToArray copies the elements into a new array, so later changes to the list do not
            // show in the result.
            return ((List<string>)a).ToArray();
        }

        internal static  object JoinStrings(object a, object b)
        {
            // The separator goes between elements only: "," with {"a","b","c"} gives "a,b,c". A
            // null separator acts as empty.
            return string.Join((string)a, (string[])b);
        }

        internal static  void SetControlText(object a, object b)
        {
            ((Control)a).Text = (string)b;
        }

        internal static  object TrimString(object a)
        {
            // Trim removes leading and trailing white space only, so "  12.5 " becomes "12.5".
            return ((string)a).Trim();
        }

        internal static  int GetStringLength(object a)
        {
            // Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
            // counts as two.
            return ((string)a).Length;
        }

        internal static  DialogResult ShowMessage(object a)
        {
            return MessageBox.Show((string)a);
        }

        internal static  void ExitProcessWithCode(int a)
        {
            // Environment.Exit ends the whole process with this exit code and does not return to
            // the caller.
            Environment.Exit(a);
        }

        internal static  void SetCurrentDirectory(object a)
        {
            Directory.SetCurrentDirectory((string)a);
        }

        internal static  object ConcatStrings(object a)
        {
            // Null elements in the array are treated as empty strings rather than throwing.
            return string.Concat((string[])a);
        }

        internal static  bool DirectoryExists(object a)
        {
            return Directory.Exists((string)a);
        }

        internal static  object CreateDirectory(object a)
        {
            return Directory.CreateDirectory((string)a);
        }

        internal static  object ConvertAngleUnit(object a)
        {
            return 角度单位转换((string)a);
        }

        internal static  int GetArrayLength(object a, int b)
        {
            // The dimension is zero-based: for a string[3,4], GetLength(0) is 3 and GetLength(1)
            // is 4. A dimension past the array's rank throws IndexOutOfRangeException.
            return ((Array)a).GetLength(b);
        }

        internal static  bool StringContains(object a, object b)
        {
            // The match is ordinal and case-sensitive. An empty b always gives true.
            return ((string)a).Contains((string)b);
        }

        internal static  object SplitByChars(object a, object b)
        {
            // Adjacent separators yield empty entries, so "1,,2" split on ',' gives three items. A
            // null or empty char array splits on white space.
            return ((string)a).Split((char[])b);
        }

        internal static  DialogResult ShowMessageWithCaption(object a, object b)
        {
            return MessageBox.Show((string)a, (string)b);
        }

        internal static  object ConcatFourStrings(object a, object b, object c, object d)
        {
            // Null pieces count as empty, so the result is never null.
            return string.Concat((string)a, (string)b, (string)c, (string)d);
        }

        internal static  double DMSStringToDpMS(object a, object b)
        {
            return ((SimpleSurveyCompute)a).DMSStringToDpMS((string)b);
        }

        internal static  void OutputToFile(object a, object b, object c, object d, object e)
        {
            输出到文件((string)a, (string)b, (string)c, (string[,])d, (string)e);
        }

        internal static  object ReplaceString(object a, object b, object c)
        {
            // Every occurrence is replaced using an ordinal match. An empty b throws
            // ArgumentException.
            return ((string)a).Replace((string)b, (string)c);
        }

        internal static  double DpMSToRadin(object a, double DpMS)
        {
            return ((SimpleSurveyCompute)a).DpMSToRadin(DpMS);
        }

        internal static  double RadinToDegree(object a, double radin)
        {
            return ((SimpleSurveyCompute)a).RadinToDegree(radin);
        }

        internal static  object StringArrayToTable(object a)
        {
            return 数组到表((string[,])a);
        }

        internal static  void SaveComputationResult(object a, object b, object c)
        {
            保存计算结果((DataTable)a, (string)b, (string)c);
        }

        internal static  void CoordinateTableToWebPage(object a, object b, object c, object d, object e)
        {
            坐标DataTable表变网页((DataTable)a, (string)b, (string)c, (string)d, (string)e);
        }

        internal static  object GetControlText(object a)
        {
            return ((Control)a).Text;
        }

        internal static  object SingleSpaceSeparateLine(object a, object b)
        {
            return 单空格分隔行数据((string[])a, (string)b);
        }

        internal static  double StringToDouble(object a)
        {
            // Parsing uses the current culture, so "1,5" reads as 1.5 under a comma-decimal
            // culture. A null string returns 0, and text that is not a number throws
            // FormatException.
            return Convert.ToDouble((string)a);
        }

        internal static  object SplitByStrings(object a, object b, StringSplitOptions c)
        {
            // With StringSplitOptions.RemoveEmptyEntries, runs of separators produce no empty
            // items. With None they do.
            return ((string)a).Split((string[])b, c);
        }

        internal static  object CollapseSeparatorsToSpace(object a)
        {
            return 连续分隔符变一个空格((string)a);
        }

        internal static  int GetStringListCount(object a)
        {
            return ((List<string>)a).Count;
        }

        /// <summary>
        /// When b is true, the process's current directory is put back after the dialog closes,
        /// since browsing can change it.
        /// </summary>
        internal static  void SetRestoreDirectory(object a, bool b)
        {
            ((FileDialog)a).RestoreDirectory = b;
        }

        internal static  object GetSpecialFolderPath(Environment.SpecialFolder a)
        {
            // GetFolderPath returns an empty string when the folder does not exist on the machine.
            return Environment.GetFolderPath(a);
        }

        internal static  void SetInitialDirectory(object a, object b)
        {
            ((FileDialog)a).InitialDirectory = (string)b;
        }

        internal static  void SetFileDialogFilter(object a, object b)
        {
            ((FileDialog)a).Filter = (string)b;
        }

        internal static  void SetDefaultExt(object a, object b)
        {
            ((FileDialog)a).DefaultExt = (string)b;
        }

        internal static  void SetFileDialogFileName(object a, object b)
        {
            ((FileDialog)a).FileName = (string)b;
        }

        internal static  DialogResult ShowCommonDialog(object a)
        {
            // ShowDialog blocks until the user closes the dialog. Only a result of OK means
            // FileName or SelectedPath now holds a user choice.
            return ((CommonDialog)a).ShowDialog();
        }

        internal static  object GetFileDialogFileName(object a)
        {
            return ((FileDialog)a).FileName;
        }

        internal static  void WriteAllText(object a, object b)
        {
            // The file is created or overwritten, and the text is written as UTF-8 without a byte
            // order mark.
            File.WriteAllText((string)a, (string)b);
        }

        internal static  object GetFileDirectory(object a)
        {
            return ((FileInfo)a).Directory;
        }

        internal static  object GetFullName(object a)
        {
            return ((FileSystemInfo)a).FullName;
        }

        internal static  object CoordinateTableToHtml(object a, object b, object c, object d)
        {
            return 坐标DataTableToHtml((DataTable)a, (string)b, (string)c, (string)d);
        }

        internal static  void WriteAllTextWithEncoding(object a, object b, object c)
        {
            // Unlike WriteAllText above, the caller's Encoding decides the bytes written, for
            // example Encoding.Default for legacy readers.
            File.WriteAllText((string)a, (string)b, (Encoding)c);
        }

        internal static  object FormatString(object a, object b)
        {
            // Because b has the static type object, the single-argument Format overload is chosen.
            // An object[] passed here counts as one value, so "{1}" in the format throws
            // FormatException.
            return string.Format((string)a, b);
        }

        internal static  object AppendString(object a, object b)
        {
            // Append returns the same StringBuilder instance, so the result can be chained or
            // ignored.
            return ((StringBuilder)a).Append((string)b);
        }

        internal static  object GetTableColumns(object a)
        {
            return ((DataTable)a).Columns;
        }

        internal static  object GetDataCollectionEnumerator(object a)
        {
            // InternalDataCollectionBase is the base of DataColumnCollection, DataRowCollection
            // and DataTableCollection, so this and GetDataCollectionCount work with any of them.
            return ((InternalDataCollectionBase)a).GetEnumerator();
        }

        internal static  object GetEnumeratorCurrent(object a)
        {
            // Current is only valid after EnumeratorMoveNext has returned true.
            return ((IEnumerator)a).Current;
        }

        internal static  object GetColumnName(object a)
        {
            return ((DataColumn)a).ColumnName;
        }

        internal static  bool EnumeratorMoveNext(object a)
        {
            // MoveNext returns false once the last item has been passed. Loops stop on that value.
            return ((IEnumerator)a).MoveNext();
        }

        internal static  void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }

        internal static  object GetColumnAt(object a, int b)
        {
            // The index is zero-based. An index at or above the column count throws
            // IndexOutOfRangeException.
            return ((DataColumnCollection)a)[b];
        }

        internal static  object GetRowItem(object a, int b)
        {
            // A field with no value comes back as DBNull.Value, not null, so IsNumericValue should
            // be checked before ObjectToDouble.
            return ((DataRow)a)[b];
        }

        internal static  bool IsNumericValue(object a)
        {
            return Information.IsNumeric(a);
        }

        internal static  double ObjectToDouble(object a)
        {
            // A null argument returns 0, but DBNull.Value throws InvalidCastException.
            return Convert.ToDouble(a);
        }

        internal static  object TrimStringEnd(object a, object b)
        {
            return ((string)a).TrimEnd((char[])b);
        }

        internal static  int GetDataCollectionCount(object a)
        {
            return ((InternalDataCollectionBase)a).Count;
        }

        internal static  object ShowInputBox(object a, object b, object c, int d, int e)
        {
            // Interaction.InputBox returns an empty string when the user cancels. Passing -1 for
            // the d and e positions centres the box.
            return Interaction.InputBox((string)a, (string)b, (string)c, d, e);
        }

        internal static  object SubstringWithLength(object a, int b, int c)
        {
            // A start or length that runs past the end of the string throws
            // ArgumentOutOfRangeException.
            return ((string)a).Substring(b, c);
        }

        internal static  short StringToInt16(object a)
        {
            // The value must fit Int16's range of -32768 to 32767. "40000" throws
            // OverflowException, and a null string returns 0.
            return Convert.ToInt16((string)a);
        }

        internal static  void DataTableToExcel(object a, object b, object c)
        {
            ((TorvazaExcelApp)a).DataTabletoExcelkk((DataTable)b, (string)c);
        }

        internal static  object GetDataSetTables(object a)
        {
            return ((DataSet)a).Tables;
        }

        /// <summary>
        /// Adding a table that already belongs to another DataSet throws ArgumentException.
        /// </summary>
        internal static  void AddTable(object a, object b)
        {
            ((DataTableCollection)a).Add((DataTable)b);
        }

        internal static  void ExportDataSetToWord(object a, object b, object c)
        {
            ((TorvazaWordApp)a).ExportToWord((DataSet)b, (string)c);
        }

        internal static  object GetDefaultEncoding()
        {
            // Encoding.Default is the system ANSI code page on .NET Framework but UTF-8 on .NET
            // Core and later, so files written with it may differ between runtimes.
            return Encoding.Default;
        }

        internal static  object ReadAllTextWithEncoding(object a, object b)
        {
            // A byte order mark in the file overrides the encoding given here.
            return File.ReadAllText((string)a, (Encoding)b);
        }

        internal static  DateTime StringToDateTime(object a)
        {
            // Parsing follows the current culture's date format. A null string returns
            // DateTime.MinValue.
            return Convert.ToDateTime((string)a);
        }

        internal static  double TimeDifferenceInMinutes(DateTime 现在时间, DateTime 过去时间)
        {
            return 最近与过去时间差分(现在时间, 过去时间);
        }

        internal static  double TimeDifferenceInSeconds(DateTime 现在时间, DateTime 过去时间)
        {
            return 最近与过去时间差秒(现在时间, 过去时间);
        }

        internal static  DateTime GetCurrentDateTime()
        {
            // DateTime.Now is local time, so differences taken across a daylight-saving change can
            // be off by an hour.
            return DateTime.Now;
        }

        internal static  void SetFolderBrowserDescription(object a, object b)
        {
            ((FolderBrowserDialog)a).Description = (string)b;
        }

        internal static  object GetFolderBrowserSelectedPath(object a)
        {
            return ((FolderBrowserDialog)a).SelectedPath;
        }

        internal static  object ReadAllLinesWithEncoding(object a, object b)
        {
            return File.ReadAllLines((string)a, (Encoding)b);
        }

        internal static  object ArrayToTwoDimensional(object a)
        {
            return 一维数组变二维数组((double[])a);
        }

        internal static  void ShowMatrix(object a)
        {
            显示矩阵((double[,])a);
        }

        internal static  void SetWindowState(object a, FormWindowState b)
        {
            ((Form)a).WindowState = b;
        }

        internal static  void SetDock(object a, DockStyle b)
        {
            ((Control)a).Dock = b;
        }

        internal static  void SetControlFont(object a, object b)
        {
            ((Control)a).Font = (System.Drawing.Font)b;
        }

        internal static  object GetControls(object a)
        {
            // GetControls and AddControl go together. Adding a control sets its Parent and removes
            // it from any collection it was in before.
            return ((Control)a).Controls;
        }

        internal static  void AddControl(object a, object b)
        {
            ((Control.ControlCollection)a).Add((Control)b);
        }

        internal static  object ArrayToTableWithRowNumbers(object a, int 小数位)
        {
            return 数组到表带行号((double[,])a, 小数位);
        }

        internal static  object GetDefaultCellStyle(object a)
        {
            return ((DataGridView)a).DefaultCellStyle;
        }

        internal static  void SetCellAlignment(object a, DataGridViewContentAlignment b)
        {
            ((DataGridViewCellStyle)a).Alignment = b;
        }

        internal static  object GetRowTemplate(object a)
        {
            // Changes to RowTemplate, such as SetRowHeight, apply only to rows created afterwards,
            // so they belong before SetDataSource.
            return ((DataGridView)a).RowTemplate;
        }

        internal static  void SetRowHeight(object a, int b)
        {
            ((DataGridViewRow)a).Height = b;
        }

        internal static  void SetDataSource(object a, object b)
        {
            ((DataGridView)a).DataSource = b;
        }

        internal static  DialogResult ShowFormDialog(object a)
        {
            // A form shown modally is not disposed when it closes, which is why DisposeComponent
            // is needed once its result has been read.
            return ((Form)a).ShowDialog();
        }

        internal static  void DisposeComponent(object a)
        {
            ((System.ComponentModel.Component)a).Dispose();
        }

        internal static  object AddColumn(object a, object b)
        {
            // Add(string) creates a column of type String. A name already in the table throws
            // DuplicateNameException.
            return ((DataColumnCollection)a).Add((string)b);
        }

        internal static  int GetArrayUpperBound(object a, int b)
        {
            // For zero-based arrays this is GetLength minus one, so a double[5,3] gives 4 for
            // dimension 0. An empty dimension gives -1.
            return ((Array)a).GetUpperBound(b);
        }

        internal static  object NewTableRow(object a)
        {
            // The new row has the table's schema but stays detached until it is passed to AddRow.
            return ((DataTable)a).NewRow();
        }

        internal static  void SetRowItemByName(object a, object b, object c)
        {
            ((DataRow)a)[(string)b] = c;
        }

        /// <summary>
        /// A value that cannot be converted to the column's type throws ArgumentException when it
        /// is assigned.
        /// </summary>
        internal static  void SetRowItem(object a, int b, object c)
        {
            ((DataRow)a)[b] = c;
        }

        /// <summary>
        /// A row created by a different table throws ArgumentException.
        /// </summary>
        internal static  void AddRow(object a, object b)
        {
            ((DataRowCollection)a).Add((DataRow)b);
        }

        internal static  object RegexReplace(object a, object b, object c)
        {
            // b is a regular-expression pattern, not literal text, and c may use substitutions
            // such as $1.
            return Regex.Replace((string)a, (string)b, (string)c);
        }

        internal static  void SetStartInfoFileName(object a, object b)
        {
            ((ProcessStartInfo)a).FileName = (string)b;
        }

        internal static  object StartProcessWithInfo(object a)
        {
            // Process.Start can return null when no new process is started, for example when an
            // already running process handles a document.
            return Process.Start((ProcessStartInfo)a);
        }

        internal static  object GetInvariantNumberFormat()
        {
            // InvariantInfo is read-only and does not depend on culture, so numbers formatted with
            // it always use '.' as the decimal separator.
            return NumberFormatInfo.InvariantInfo;
        }

        internal static  Guid CreateNewGuid()
        {
            return Guid.NewGuid();
        }

        internal static  int NextRandom(object a, int b, int c)
        {
            // The upper bound is exclusive: Next(1, 7) returns 1 to 6. A b greater than c throws
            // ArgumentOutOfRangeException.
            return ((Random)a).Next(b, c);
        }

        internal static  object AppendInt(object a, int b)
        {
            return ((StringBuilder)a).Append(b);
        }

        internal static  bool IsNullOrEmptyString(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        internal static  int CompareStrings(object a, object b, bool c)
        {
            // With c true, case is ignored. The comparison is culture-sensitive, and the sign of
            // the result gives the order.
            return string.Compare((string)a, (string)b, c);
        }

        internal static  bool StringEquals(object a, object b)
        {
            // The check is ordinal and case-sensitive. A null b returns false.
            return ((string)a).Equals((string)b);
        }

        internal static  object GetStringBytes(object a, object b)
        {
            return ((Encoding)a).GetBytes((string)b);
        }

        internal static  object RegexSplit(object a, object b)
        {
            // b is a pattern, and text matched by capture groups in it is included in the returned
            // array.
            return Regex.Split((string)a, (string)b);
        }

        internal static  object MatchesBetweenStrings(object a, object b, object c)
        {
            return 取两字串间的串((string)a, (string)b, (string)c);
        }

        internal static  object GetMatchEnumerator(object a)
        {
            // The items are Match objects, and Match derives from Capture, so GetCaptureValue
            // reads each one after EnumeratorMoveNext.
            return ((MatchCollection)a).GetEnumerator();
        }

        internal static  object GetCaptureValue(object a)
        {
            return ((Capture)a).Value;
        }

        internal static  void DeleteFile(object a)
        {
            // File.Delete does not throw when the file is absent, but it does throw if the
            // directory is missing or the file is in use.
            File.Delete((string)a);
        }
    }
}
