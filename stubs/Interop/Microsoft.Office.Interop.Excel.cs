// Stand-in for Microsoft.Office.Interop.Excel, the COM library through which the code drives
// Microsoft Excel (a host program that can't be had here: no Office, no COM). Only the types,
// members and enums the code calls. It keeps what the code puts in: workbooks of sheets of cells
// (a text beginning with Excel's text prefix "'" is kept without it). Saving writes the first
// sheet as tab-separated Unicode text, one line per row from row 1 and column A to the last used
// cell, whatever the file's extension or the format asked for; Workbooks.Open and a template
// given to Workbooks.Add read such text back (or text in the system code page). Number formats
// and column widths are not kept: they don't change the saved text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlUnicodeText }
    public enum XlSaveAsAccessMode { xlNoChange }
    public enum XlInsertFormatOrigin { xlFormatFromLeftOrAbove }

    /// <summary>The Excel application as the code holds it.</summary>
    public interface Application
    {
        Workbooks Workbooks { get; }
        bool DisplayAlerts { get; set; }
        bool AlertBeforeOverwriting { get; set; }
        void Quit();
    }

    /// <summary>A running Excel: its open workbooks and settings.</summary>
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Workbooks = new Workbooks(this);
            SheetsInNewWorkbook = 1;
        }

        public Application Application { get { return this; } }
        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get { return Workbooks.活动簿; } }

        /// <summary>The cells of the active workbook's active sheet.</summary>
        public Range Cells { get { return ((Worksheet)ActiveWorkbook.ActiveSheet).Cells; } }

        public bool DisplayAlerts { get; set; }
        public bool AlertBeforeOverwriting { get; set; }
        public bool Visible { get; set; }
        public string DefaultFilePath { get; set; }
        public int SheetsInNewWorkbook { get; set; }

        /// <summary>Ends Excel: open workbooks are closed without being saved.</summary>
        public void Quit()
        {
            foreach (Workbook b in Workbooks.列表.ToArray()) b.Close(false, Type.Missing, Type.Missing);
        }
    }

    public class Workbooks
    {
        readonly ApplicationClass 程序;
        internal readonly List<Workbook> 列表 = new List<Workbook>();
        internal Workbook 活动簿;

        internal Workbooks(ApplicationClass 程序)
        {
            this.程序 = 程序;
        }

        /// <summary>A new workbook; with a file name as Template, its first sheet holds that file's cells.</summary>
        public Workbook Add(object Template = null)
        {
            Workbook b = new Workbook(this, Template is string ? 1 : 程序.SheetsInNewWorkbook);
            if (Template is string) b.第一表.读入((string)Template);
            return 打开(b);
        }

        /// <summary>Opens the text file Filename as a workbook of one sheet.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null,
            object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            Workbook b = new Workbook(this, 1);
            b.第一表.读入(Filename);
            b.文件名 = Path.GetFullPath(Filename);
            return 打开(b);
        }

        Workbook 打开(Workbook b)
        {
            列表.Add(b);
            活动簿 = b;
            return b;
        }
    }

    /// <summary>The workbook members the code reaches through Excel's _Workbook interface.</summary>
    public interface _Workbook
    {
        Sheets Sheets { get; }
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru,
            object TextCodepage, object TextVisualLayout, object Local);
    }

    public class Workbook : _Workbook
    {
        readonly Workbooks 所属;
        internal readonly List<Worksheet> 表 = new List<Worksheet>();
        internal string 文件名;

        internal Workbook(Workbooks 所属, int 表数)
        {
            this.所属 = 所属;
            for (int i = 0; i < 表数; i++) 表.Add(new Worksheet { Name = "Sheet" + (i + 1) });
        }

        public Sheets Worksheets { get { return new Sheets(this); } }
        public Sheets Sheets { get { return new Sheets(this); } }
        public object ActiveSheet { get { return 第一表; } }
        internal Worksheet 第一表 { get { return 表[0]; } }

        /// <summary>Saves to its file (the code saves only workbooks it opened).</summary>
        public void Save()
        {
            第一表.写出(文件名);
        }

        /// <summary>Saves to Filename, which becomes the workbook's file.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru,
            object TextCodepage, object TextVisualLayout, object Local)
        {
            文件名 = Path.GetFullPath(Convert.ToString(Filename));
            第一表.写出(文件名);
        }

        /// <summary>Writes a copy to Filename; the workbook keeps its own file (or none).</summary>
        public void SaveCopyAs(object Filename)
        {
            第一表.写出(Convert.ToString(Filename));
        }

        /// <summary>Closes the workbook without saving it (the code never asks to save on closing).</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            所属.列表.Remove(this);
            if (所属.活动簿 == this) 所属.活动簿 = 所属.列表.LastOrDefault();
        }
    }

    /// <summary>A workbook's sheets, numbered from 1.</summary>
    public class Sheets
    {
        readonly Workbook 簿;

        internal Sheets(Workbook 簿)
        {
            this.簿 = 簿;
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object Index] { get { return get_Item(Index); } }

        public object get_Item(object Index)
        {
            return 簿.表[Convert.ToInt32(Index) - 1];
        }
    }

    /// <summary>The sheet members the code reaches through Excel's _Worksheet interface.</summary>
    public interface _Worksheet
    {
        Range Cells { get; }
        Range Rows { get; }
        Range get_Range(object Cell1, object Cell2);
    }

    /// <summary>A sheet: cell values by row and column (both from 1).</summary>
    public class Worksheet : _Worksheet
    {
        internal const int 最大行 = 1048576, 最大列 = 16384;
        internal Dictionary<Tuple<int, int>, object> 格 = new Dictionary<Tuple<int, int>, object>();

        /// <summary>The sheet's name: Excel's default for a new sheet (the saved text keeps no names).</summary>
        public string Name { get; internal set; }

        public Range Cells { get { return new Range(this, 1, 1, 最大行, 最大列, false); } }
        public Range Rows { get { return new Range(this, 1, 1, 最大行, 最大列, true); } }

        /// <summary>The rectangle from Cell1 to Cell2, each a Range or an A1-style address.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Range a = 格区(Cell1), b = 格区(Cell2);
            return new Range(this, Math.Min(a.行1, b.行1), Math.Min(a.列1, b.列1), Math.Max(a.行2, b.行2), Math.Max(a.列2, b.列2), false);
        }

        Range 格区(object 格)
        {
            Range r = 格 as Range;
            if (r != null) return r;
            string 地址 = Convert.ToString(格).Replace("$", "").ToUpperInvariant();
            int i = 0, 列 = 0;
            while (i < 地址.Length && 地址[i] >= 'A' && 地址[i] <= 'Z') 列 = 列 * 26 + (地址[i++] - 'A' + 1);
            int 行;
            if (列 < 1 || 列 > 最大列 || !int.TryParse(地址.Substring(i), out 行) || 行 < 1 || 行 > 最大行)
                throw new COMException("Exception from HRESULT: 0x800A03EC (" + 格 + " is not a cell address)");
            return new Range(this, 行, 列, 行, 列, false);
        }

        internal object 值(int 行, int 列)
        {
            object v;
            return 格.TryGetValue(Tuple.Create(行, 列), out v) ? v : null;
        }

        /// <summary>Stores a value; a text beginning with "'" is stored without that prefix.</summary>
        internal void 设值(int 行, int 列, object v)
        {
            string s = v as string;
            if (s != null && s.StartsWith("'")) v = s.Substring(1);
            if (v == null) 格.Remove(Tuple.Create(行, 列));
            else 格[Tuple.Create(行, 列)] = v;
        }

        /// <summary>Inserts 行数 empty rows at row 行, moving that row and those below down.</summary>
        internal void 插入行(int 行, int 行数)
        {
            格 = 格.ToDictionary(p => p.Key.Item1 >= 行 ? Tuple.Create(p.Key.Item1 + 行数, p.Key.Item2) : p.Key, p => p.Value);
        }

        /// <summary>Writes the cells as tab-separated Unicode text.</summary>
        internal void 写出(string 文件名)
        {
            int 末行 = 格.Count == 0 ? 0 : 格.Keys.Max(k => k.Item1), 末列 = 格.Count == 0 ? 0 : 格.Keys.Max(k => k.Item2);
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= 末行; i++)
            {
                for (int j = 1; j <= 末列; j++)
                {
                    if (j > 1) sb.Append('\t');
                    sb.Append(Convert.ToString(值(i, j)));
                }
                sb.Append("\r\n");
            }
            File.WriteAllText(文件名, sb.ToString(), Encoding.Unicode);
        }

        /// <summary>Reads tab-separated text (Unicode by its mark, else the system code page) into the cells.</summary>
        internal void 读入(string 文件名)
        {
            string[] 行 = File.ReadAllText(文件名, Encoding.Default).Replace("\r\n", "\n").Split('\n');
            int 行数 = 行.Length - (行[行.Length - 1] == "" ? 1 : 0);
            for (int i = 0; i < 行数; i++)
            {
                string[] 字段 = 行[i].Split('\t');
                for (int j = 0; j < 字段.Length; j++)
                {
                    if (字段[j] != "") 格[Tuple.Create(i + 1, j + 1)] = 字段[j];
                }
            }
        }
    }

    /// <summary>A rectangle of a sheet's cells; made from a sheet's Rows, indexing it gives whole rows.</summary>
    public class Range
    {
        readonly Worksheet 表;
        internal readonly int 行1, 列1, 行2, 列2;
        readonly bool 行集;

        internal Range(Worksheet 表, int 行1, int 列1, int 行2, int 列2, bool 行集)
        {
            this.表 = 表;
            this.行1 = 行1;
            this.列1 = 列1;
            this.行2 = 行2;
            this.列2 = 列2;
            this.行集 = 行集;
        }

        /// <summary>
        /// The cell at RowIndex, ColumnIndex counted from this range's first cell (a whole row when
        /// the range is a sheet's Rows); setting stores the value in that cell.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int 行 = 行1 + Convert.ToInt32(RowIndex) - 1;
                if (行集) return new Range(表, 行, 1, 行, Worksheet.最大列, false);
                return new Range(表, 行, 列1 + Convert.ToInt32(ColumnIndex) - 1, 行, 列1 + Convert.ToInt32(ColumnIndex) - 1, false);
            }
            set
            {
                ((Range)this[RowIndex, ColumnIndex]).Value2 = value;
            }
        }

        /// <summary>
        /// Puts a one-dimensional array along each row of the range (one element to a column) and
        /// anything else in every cell.
        /// </summary>
        public object Value2
        {
            set
            {
                object[] 数组 = value as object[];
                for (int i = 行1; i <= 行2; i++)
                {
                    for (int j = 列1; j <= 列2; j++)
                    {
                        if (数组 == null) 表.设值(i, j, value);
                        else if (j - 列1 < 数组.Length) 表.设值(i, j, 数组[j - 列1]);
                    }
                }
            }
        }

        /// <summary>The saved text is the same whatever the number format, so it is not kept.</summary>
        public object NumberFormat { set { } }

        public object NumberFormatLocal { set { } }

        public Range EntireColumn { get { return new Range(表, 1, 列1, Worksheet.最大行, 列2, false); } }

        /// <summary>Column widths are not kept in the saved text, so there is nothing to fit.</summary>
        public object AutoFit()
        {
            return true;
        }

        /// <summary>Inserts empty rows where this range's rows are, moving them and those below down.</summary>
        public object Insert(object Shift, object CopyOrigin)
        {
            表.插入行(行1, 行2 - 行1 + 1);
            return true;
        }
    }
}
