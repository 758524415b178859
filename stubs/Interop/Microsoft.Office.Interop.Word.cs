// Stand-in for Microsoft.Office.Interop.Word, the COM library through which the code drives
// Microsoft Word (a host program that can't be had here: no Office, no COM). Only the types,
// members and enums the code calls. It keeps what the code puts in: a document is a list of
// paragraphs (outside tables) and tables of cells, read as Word's text (each paragraph ends in
// "\r", each cell and each row end in "\r\a"). SaveAs writes the paragraphs and tables as plain
// HTML for format 8 (wdFormatHTML) and as plain text otherwise (a table row is one line of
// tab-separated cells), both in the system code page. There is no layout here, so a document's
// pages are its manual page breaks ("\f") plus one, formatting is taken but not kept, and
// embedded OLE objects can't be made.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdStatistic { wdStatisticPages }
    public enum WdReplace { wdReplaceAll }
    public enum WdSaveOptions { wdDoNotSaveChanges, wdSaveChanges, wdPromptToSaveChanges }
    public enum WdOrientation { wdOrientPortrait }
    public enum WdUnits { wdStory }
    public enum WdParagraphAlignment { wdAlignParagraphLeft, wdAlignParagraphCenter }
    public enum WdRowHeightRule { wdRowHeightAtLeast }
    public enum WdCellVerticalAlignment { wdCellAlignVerticalCenter }
    public enum WdLineStyle { wdLineStyleSingle, wdLineStyleDouble }
    public enum WdRowAlignment { wdAlignRowCenter }

    /// <summary>The Word application as the code holds it.</summary>
    public interface Application
    {
        Documents Documents { get; }
        Document ActiveDocument { get; }
        Selection Selection { get; }
        float CentimetersToPoints(float Centimeters);
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>A running Word: its open documents and the selection in the active one.</summary>
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Documents = new Documents();
            Selection = new Selection(this);
        }

        public Documents Documents { get; private set; }

        public Document ActiveDocument
        {
            get
            {
                if (Documents.活动文档 == null) throw 错误.无文档();
                return Documents.活动文档;
            }
        }

        public Selection Selection { get; private set; }

        /// <summary>Centimetres to points (72 points to the inch of 2.54 cm).</summary>
        public float CentimetersToPoints(float Centimeters)
        {
            return Centimeters * 72f / 2.54f;
        }

        /// <summary>Closes every document (saving them as SaveChanges says) and ends Word.</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Documents.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }
    }

    /// <summary>The open documents of one Word.</summary>
    public class Documents
    {
        internal readonly List<Document> 列表 = new List<Document>();
        internal Document 活动文档;

        /// <summary>A new document; with a template file, its lines become the first paragraphs.</summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            Document doc = new Document();
            string 模板 = Template as string;
            if (!string.IsNullOrEmpty(模板))
            {
                if (!File.Exists(模板)) throw new COMException("This file could not be found. (" + 模板 + ")");
                object 起 = 0, 止 = 0;
                doc.Range(ref 起, ref 止).Text = string.Join("\r", File.ReadAllLines(模板, Encoding.Default));
            }
            doc.所属 = this;
            列表.Add(doc);
            活动文档 = doc;
            return doc;
        }

        /// <summary>Closes every open document.</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (Document doc in 列表.ToArray())
            {
                doc.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
            }
        }
    }

    /// <summary>The document members the code reaches through Word's _Document interface.</summary>
    public interface _Document
    {
        void Activate();
        Range Range(ref object Start, ref object End);
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>A document: paragraphs and tables in order, always ending in a paragraph.</summary>
    public class Document : _Document
    {
        /// <summary>Paragraphs (<see cref="Paragraph"/>) and tables (<see cref="Table"/>) in order.</summary>
        internal readonly List<object> 块 = new List<object>();
        internal Documents 所属;
        internal string 文件名;
        bool 存为网页;
        /// <summary>The selection: start and end as positions in the document's text.</summary>
        internal int 选区起点, 选区终点;

        public Document()
        {
            块.Add(new Paragraph(this));
        }

        public Paragraphs Paragraphs { get { return new Paragraphs(this); } }
        public Tables Tables { get { return new Tables(this); } }
        public Range Content { get { return new Range(this, null, 0, 长度); } }
        public InlineShapes InlineShapes { get { return new InlineShapes(); } }
        public PageSetup PageSetup { get { return new PageSetup(); } }

        public void Activate()
        {
            if (所属 != null) 所属.活动文档 = this;
        }

        /// <summary>The range from character position Start to End (End not included).</summary>
        public Range Range(ref object Start, ref object End)
        {
            int 起 = Start == null || Start is Missing ? 0 : Convert.ToInt32(Start);
            int 止 = End == null || End is Missing ? 长度 : Convert.ToInt32(End);
            if (起 < 0 || 止 > 长度 || 起 > 止) throw new COMException("Value out of range");
            return new Range(this, null, 起, 止);
        }

        /// <summary>Only the page count: manual page breaks plus one, as there is no layout here.</summary>
        public int ComputeStatistics(WdStatistic Statistic, ref object IncludeFootnotesAndEndnotes)
        {
            return 全文().Count(c => c == '\f') + 1;
        }

        /// <summary>Saves to FileName: plain HTML for format 8, plain text otherwise.</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            bool 网页 = FileFormat is int && (int)FileFormat == 8;
            string 名 = Path.GetFullPath(Convert.ToString(FileName));
            File.WriteAllText(名, 网页 ? 网页文本() : 纯文本(), System.Text.Encoding.Default);
            存为网页 = 网页; // only a write that succeeds renames the document
            文件名 = 名;
        }

        /// <summary>Closes the document; when SaveChanges is wdSaveChanges and it has a file, it is saved there first as before.</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (SaveChanges is WdSaveOptions && (WdSaveOptions)SaveChanges == WdSaveOptions.wdSaveChanges && 文件名 != null)
                File.WriteAllText(文件名, 存为网页 ? 网页文本() : 纯文本(), System.Text.Encoding.Default);
            if (所属 == null) return;
            所属.列表.Remove(this);
            if (所属.活动文档 == this) 所属.活动文档 = 所属.列表.LastOrDefault();
        }

        internal int 长度 { get { return 全文().Length; } }

        /// <summary>The document as Word's text.</summary>
        internal string 全文()
        {
            StringBuilder sb = new StringBuilder();
            foreach (object b in 块) sb.Append(块文本(b));
            return sb.ToString();
        }

        static string 块文本(object b)
        {
            Paragraph p = b as Paragraph;
            if (p != null) return p.文字 + "\r";
            StringBuilder sb = new StringBuilder();
            foreach (Row row in ((Table)b).行) sb.Append(行文本(row));
            return sb.ToString();
        }

        static string 行文本(Row row)
        {
            return string.Concat(row.单元格.Select(c => c.文字 + "\r\a")) + "\r\a";
        }

        /// <summary>Where a paragraph, cell, row or table lies in the document's text.</summary>
        internal void 定位(object 单元, out int 起, out int 止)
        {
            int 位置 = 0;
            foreach (object b in 块)
            {
                if (b == 单元) { 起 = 位置; 止 = 位置 + 块文本(b).Length; return; }
                Table t = b as Table;
                if (t != null)
                {
                    int 行起 = 位置;
                    foreach (Row row in t.行)
                    {
                        if (row == 单元) { 起 = 行起; 止 = 行起 + 行文本(row).Length; return; }
                        int 格起 = 行起;
                        foreach (Cell c in row.单元格)
                        {
                            if (c == 单元) { 起 = 格起; 止 = 格起 + c.文字.Length + 2; return; }
                            格起 += c.文字.Length + 2;
                        }
                        行起 += 行文本(row).Length;
                    }
                }
                位置 += 块文本(b).Length;
            }
            throw new COMException("Object has been deleted.");
        }

        /// <summary>The paragraphs and cells a span of the text touches (the one holding it when empty).</summary>
        internal List<文字单元> 覆盖(int 起, int 止)
        {
            List<文字单元> 结果 = new List<文字单元>();
            int 位置 = 0;
            foreach (object b in 块)
            {
                Paragraph p = b as Paragraph;
                if (p != null) { 加入(结果, p, ref 位置, 1, 起, 止); continue; }
                foreach (Row row in ((Table)b).行)
                {
                    foreach (Cell c in row.单元格) 加入(结果, c, ref 位置, 2, 起, 止);
                    位置 += 2;
                }
            }
            return 结果;
        }

        static void 加入(List<文字单元> 结果, 文字单元 u, ref int 位置, int 标记长, int 起, int 止)
        {
            int 长 = u.文字.Length + 标记长;
            if (起 < 位置 + 长 && (止 > 位置 || 起 >= 位置)) 结果.Add(u);
            位置 += 长;
        }

        /// <summary>
        /// Replaces the text from 起 to 止 outside tables with 新文字 ("\r", "\n" or "\r\n" start a
        /// new paragraph). As in Word, the document's last paragraph mark stays, and removing the
        /// mark of another paragraph joins it with the next. Returns the end of the new text.
        /// </summary>
        internal int 替换(int 起, int 止, string 新文字)
        {
            新文字 = (新文字 ?? "").Replace("\r\n", "\r").Replace('\n', '\r');
            止 = Math.Min(止, 长度 - 1);
            起 = Math.Min(起, 止);
            int 位置 = 0, 首 = -1, 末 = -1, 首位置 = 0;
            for (int i = 0; i < 块.Count; i++)
            {
                int 长 = 块文本(块[i]).Length;
                if (首 < 0 && 起 < 位置 + 长) { 首 = i; 首位置 = 位置; }
                if (首 >= 0 && 止 >= 位置)
                {
                    if (块[i] is Table)
                    {
                        if (止 > 位置) throw new COMException("The stand-in edits text outside tables only.");
                        break;
                    }
                    末 = i;
                }
                if (止 < 位置 + 长) break;
                位置 += 长;
            }
            if (块[首] is Table) throw new COMException("The stand-in edits text outside tables only.");
            List<Paragraph> 旧 = 块.GetRange(首, 末 - 首 + 1).Cast<Paragraph>().ToList();
            string 合 = string.Concat(旧.Select(p => p.文字 + "\r"));
            合 = 合.Substring(0, 起 - 首位置) + 新文字 + 合.Substring(止 - 首位置);
            bool 补标记 = !合.EndsWith("\r");
            if (补标记) 合 += "\r";
            string[] 段 = 合.Substring(0, 合.Length - 1).Split('\r');
            List<object> 新 = new List<object>();
            for (int k = 0; k < 段.Length; k++)
            {
                Paragraph p = k < 旧.Count ? 旧[k] : new Paragraph(this);
                p.文字 = 段[k];
                新.Add(p);
            }
            块.RemoveRange(首, 旧.Count);
            块.InsertRange(首, 新);
            移动选区(起, 止, 新文字.Length + (补标记 ? 1 : 0));
            return 起 + 新文字.Length;
        }

        /// <summary>Keeps the selection on its text when the span 起..止 becomes 新长 characters long.</summary>
        internal void 移动选区(int 起, int 止, int 新长)
        {
            int 增量 = 新长 - (止 - 起);
            选区起点 = 选区起点 >= 止 ? 选区起点 + 增量 : Math.Min(选区起点, 起);
            选区终点 = 选区终点 >= 止 ? 选区终点 + 增量 : Math.Min(选区终点, 起);
        }

        /// <summary>Puts a table where 起 lies in a paragraph, splitting the paragraph there.</summary>
        internal Table 插入表格(int 起, int 行数, int 列数)
        {
            if (行数 < 1 || 列数 < 1) throw new COMException("Value out of range");
            List<文字单元> 所在 = 覆盖(起, 起);
            Paragraph p = 所在.Count == 1 ? 所在[0] as Paragraph : null;
            if (p == null) throw new COMException("The stand-in puts tables outside tables only.");
            int 段起, 段止;
            定位(p, out 段起, out 段止);
            int 偏移 = 起 - 段起;
            Table t = new Table(this, 行数, 列数);
            int 序 = 块.IndexOf(p);
            if (偏移 > 0)
            {
                Paragraph 后 = new Paragraph(this);
                后.文字 = p.文字.Substring(偏移);
                p.文字 = p.文字.Substring(0, 偏移);
                块.Insert(序 + 1, 后);
                移动选区(起, 起, 1);
                序++;
                起++;
            }
            块.Insert(序, t);
            移动选区(起, 起, 块文本(t).Length);
            return t;
        }

        string 纯文本()
        {
            StringBuilder sb = new StringBuilder();
            foreach (object b in 块)
            {
                Paragraph p = b as Paragraph;
                if (p != null) sb.Append(p.文字).Append("\r\n");
                else foreach (Row row in ((Table)b).行) sb.Append(string.Join("\t", row.单元格.Select(c => c.文字))).Append("\r\n");
            }
            return sb.ToString();
        }

        string 网页文本()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<html>\r\n<head>\r\n<meta http-equiv=Content-Type content=\"text/html; charset=")
              .Append(System.Text.Encoding.Default.WebName).Append("\">\r\n</head>\r\n<body>\r\n");
            foreach (object b in 块)
            {
                Paragraph p = b as Paragraph;
                if (p != null) { sb.Append("<p>").Append(网页转义(p.文字)).Append("</p>\r\n"); continue; }
                sb.Append("<table border=1>\r\n");
                foreach (Row row in ((Table)b).行)
                {
                    sb.Append("<tr>");
                    foreach (Cell c in row.单元格) sb.Append("<td>").Append(网页转义(c.文字)).Append("</td>");
                    sb.Append("</tr>\r\n");
                }
                sb.Append("</table>\r\n");
            }
            return sb.Append("</body>\r\n</html>\r\n").ToString();
        }

        static string 网页转义(string 文字)
        {
            return 文字.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }

    /// <summary>What paragraphs and cells share: their text (without marks).</summary>
    public abstract class 文字单元
    {
        internal string 文字 = "";
    }

    public class Paragraph : 文字单元
    {
        readonly Document 文档;

        internal Paragraph(Document 文档)
        {
            this.文档 = 文档;
        }

        public Range Range { get { return new Range(文档, this); } }
        /// <summary>Formatting is not kept (see <see cref="Font"/>).</summary>
        public WdParagraphAlignment Alignment { set { } }
    }

    /// <summary>The paragraphs of a document outside its tables, numbered from 1.</summary>
    public class Paragraphs
    {
        readonly Document 文档;

        internal Paragraphs(Document 文档)
        {
            this.文档 = 文档;
        }

        List<Paragraph> 列表 { get { return 文档.块.OfType<Paragraph>().ToList(); } }

        public int Count { get { return 列表.Count; } }
        public Paragraph Last { get { return 列表.Last(); } }

        public Paragraph this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Count) throw 错误.无此成员();
                return 列表[Index - 1];
            }
        }

        /// <summary>A new empty paragraph at the end of the document.</summary>
        public Paragraph Add(ref object Range)
        {
            Paragraph p = new Paragraph(文档);
            文档.块.Add(p);
            return p;
        }
    }

    /// <summary>A stretch of a document: a paragraph, cell, row or table, or a span of its text.</summary>
    public class Range
    {
        internal readonly Document 文档;
        readonly object 所属;
        readonly int 起点, 终点;

        internal Range(Document 文档, object 所属, int 起点 = 0, int 终点 = 0)
        {
            this.文档 = 文档;
            this.所属 = 所属;
            this.起点 = 起点;
            this.终点 = 终点;
        }

        internal int Start { get { int 起, 止; 范围(out 起, out 止); return 起; } }
        internal int End { get { int 起, 止; 范围(out 起, out 止); return 止; } }

        void 范围(out int 起, out int 止)
        {
            if (所属 == null) { 起 = 起点; 止 = 终点; }
            else 文档.定位(所属, out 起, out 止);
        }

        /// <summary>The text with its marks; set, it replaces the stretch (a cell keeps its end mark).</summary>
        public string Text
        {
            get
            {
                int 起, 止;
                范围(out 起, out 止);
                return 文档.全文().Substring(起, 止 - 起);
            }
            set
            {
                Cell c = 所属 as Cell;
                if (c != null)
                {
                    int 起, 止;
                    范围(out 起, out 止);
                    string 旧 = c.文字;
                    c.文字 = (value ?? "").Replace("\r\n", "\r").Replace('\n', '\r');
                    文档.移动选区(起, 起 + 旧.Length, c.文字.Length);
                }
                else
                {
                    文档.替换(Start, End, value);
                }
            }
        }

        public Font Font { get { return new Font(); } }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(); } }
        public Cells Cells { get { return new Cells(); } }
        public Find Find { get { return new Find(this); } }
        public Sentences Sentences { get { return new Sentences(this); } }

        /// <summary>Makes this stretch the document's selection.</summary>
        public void Select()
        {
            文档.选区起点 = Start;
            文档.选区终点 = End;
        }
    }

    /// <summary>The sentences of a range, numbered from 1: each runs to . ! ? 。！？ and the spaces after.</summary>
    public class Sentences
    {
        readonly Range 范围;

        internal Sentences(Range 范围)
        {
            this.范围 = 范围;
        }

        public Range this[int Index]
        {
            get
            {
                string 文 = 范围.Text;
                List<int> 止 = new List<int>();
                for (int i = 0; i < 文.Length; i++)
                {
                    if (".!?。！？".IndexOf(文[i]) < 0) continue;
                    while (i + 1 < 文.Length && 文[i + 1] == ' ') i++;
                    止.Add(i + 1);
                }
                // What follows the last stop (the paragraph or cell mark) belongs to the last sentence.
                if (止.Count > 0 && 文.Substring(止.Last()).Trim('\r', '\a', ' ') == "") 止[止.Count - 1] = 文.Length;
                else 止.Add(文.Length);
                if (Index < 1 || Index > 止.Count) throw 错误.无此成员();
                int 起 = Index == 1 ? 0 : 止[Index - 2];
                return new Range(范围.文档, null, 范围.Start + 起, 范围.Start + 止[Index - 1]);
            }
        }
    }

    /// <summary>
    /// Formatting of a stretch: nothing here lays text out and SaveAs writes plain text or HTML,
    /// so settings are taken and not kept.
    /// </summary>
    public class Font
    {
        public float Size { set { } }
        public string Name { set { } }
        public int Bold { set { } }
    }

    /// <summary>Paragraph formatting: taken and not kept (see <see cref="Font"/>).</summary>
    public class ParagraphFormat
    {
        public WdParagraphAlignment Alignment { set { } }
        public float LineSpacing { set { } }
    }

    /// <summary>Finds text in a range; with wdReplaceAll it replaces every match.</summary>
    public class Find
    {
        readonly Range 范围;

        internal Find(Range 范围)
        {
            this.范围 = 范围;
        }

        public string Text { get; set; }

        /// <summary>Formatting is not searched here, so there is none to clear.</summary>
        public void ClearFormatting()
        {
        }

        /// <summary>True when FindText (or Text) occurs in the range's paragraphs and cells.</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            string 查找 = FindText is string ? (string)FindText : Text;
            if (string.IsNullOrEmpty(查找)) return false;
            StringComparison 比较 = MatchCase is bool && (bool)MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            bool 全部替换 = Replace is WdReplace && (WdReplace)Replace == WdReplace.wdReplaceAll;
            string 替换为 = ReplaceWith == null || ReplaceWith is Missing ? "" : Convert.ToString(ReplaceWith);
            bool 找到 = false;
            foreach (文字单元 u in 范围.文档.覆盖(范围.Start, 范围.End))
            {
                int i = u.文字.IndexOf(查找, 比较);
                if (i < 0) continue;
                找到 = true;
                if (!全部替换) break;
                StringBuilder sb = new StringBuilder();
                int 自 = 0;
                for (; i >= 0; i = u.文字.IndexOf(查找, 自, 比较))
                {
                    sb.Append(u.文字, 自, i - 自).Append(替换为);
                    自 = i + 查找.Length;
                }
                u.文字 = sb.Append(u.文字.Substring(自)).ToString();
            }
            return 找到;
        }
    }

    /// <summary>The insertion point or selected stretch in Word's active document.</summary>
    public class Selection
    {
        readonly ApplicationClass 程序;

        internal Selection(ApplicationClass 程序)
        {
            this.程序 = 程序;
        }

        Document 文档 { get { return 程序.ActiveDocument; } }

        public Range Range { get { return new Range(文档, null, 文档.选区起点, 文档.选区终点); } }

        /// <summary>Types text over the selection and leaves the insertion point after it.</summary>
        public void TypeText(string Text)
        {
            Document d = 文档;
            int 止 = d.替换(d.选区起点, d.选区终点, Text);
            d.选区起点 = d.选区终点 = 止;
        }

        public void TypeParagraph()
        {
            TypeText("\r");
        }

        /// <summary>Moves the insertion point to the end of the document; returns how far it moved.</summary>
        public int EndKey(ref object Unit, ref object Extend)
        {
            Document d = 文档;
            int 末 = d.长度 - 1, 移动 = 末 - d.选区终点;
            d.选区起点 = d.选区终点 = 末;
            return 移动;
        }
    }

    public class Tables
    {
        readonly Document 文档;

        internal Tables(Document 文档)
        {
            this.文档 = 文档;
        }

        public int Count { get { return 文档.块.OfType<Table>().Count(); } }

        public Table this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Count) throw 错误.无此成员();
                return 文档.块.OfType<Table>().ElementAt(Index - 1);
            }
        }

        /// <summary>A new empty table that takes the place of Range (or goes in at it, when empty).</summary>
        public Table Add(Range Range, int NumRows, int NumColumns, ref object DefaultTableBehavior, ref object AutoFitBehavior)
        {
            int 起 = Range.Start;
            if (Range.End > 起) 文档.替换(起, Range.End, "");
            return 文档.插入表格(起, NumRows, NumColumns);
        }
    }

    public class Table
    {
        readonly Document 文档;
        internal readonly List<Row> 行 = new List<Row>();

        internal Table(Document 文档, int 行数, int 列数)
        {
            this.文档 = 文档;
            for (int i = 0; i < 行数; i++) 行.Add(new Row(文档, 列数));
            Rows = new Rows(this);
        }

        public Range Range { get { return new Range(文档, this); } }
        public Rows Rows { get; private set; }
        public Borders Borders { get { return new Borders(); } }

        /// <summary>The cell at Row, Column (both from 1).</summary>
        public Cell Cell(int Row, int Column)
        {
            if (Row < 1 || Row > 行.Count || Column < 1 || Column > 行[Row - 1].单元格.Count) throw 错误.无此成员();
            return 行[Row - 1].单元格[Column - 1];
        }
    }

    public class Row
    {
        readonly Document 文档;
        internal readonly List<Cell> 单元格 = new List<Cell>();

        internal Row(Document 文档, int 列数)
        {
            this.文档 = 文档;
            for (int j = 0; j < 列数; j++) 单元格.Add(new Cell(文档));
        }

        public Range Range { get { return new Range(文档, this); } }
    }

    /// <summary>A table's rows, numbered from 1; their settings are taken and not kept (see <see cref="Font"/>).</summary>
    public class Rows
    {
        readonly Table 表;

        internal Rows(Table 表)
        {
            this.表 = 表;
        }

        internal int Count { get { return 表.行.Count; } }

        public Row this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Count) throw 错误.无此成员();
                return 表.行[Index - 1];
            }
        }

        public WdRowHeightRule HeightRule { set { } }
        public float Height { set { } }
        public WdRowAlignment Alignment { set { } }
    }

    public class Cell : 文字单元
    {
        readonly Document 文档;

        internal Cell(Document 文档)
        {
            this.文档 = 文档;
        }

        public Range Range { get { return new Range(文档, this); } }
    }

    /// <summary>Cell formatting: taken and not kept (see <see cref="Font"/>).</summary>
    public class Cells
    {
        public WdCellVerticalAlignment VerticalAlignment { set { } }
    }

    /// <summary>Table borders: taken and not kept (see <see cref="Font"/>).</summary>
    public class Borders
    {
        public WdLineStyle OutsideLineStyle { set { } }
        public WdLineStyle InsideLineStyle { set { } }
    }

    /// <summary>Page layout: taken and not kept (see <see cref="Font"/>).</summary>
    public class PageSetup
    {
        public WdOrientation Orientation { set { } }
    }

    /// <summary>Objects embedded in the text. None can be made here: that needs the object's own program.</summary>
    public class InlineShapes
    {
        public InlineShape this[int Index]
        {
            get { throw 错误.无此成员(); }
        }

        public InlineShape AddOLEObject(ref object ClassType, ref object FileName, ref object LinkToFile, ref object DisplayAsIcon,
            ref object IconFileName, ref object IconIndex, ref object IconLabel, ref object Range)
        {
            throw new COMException("The server application for " + ClassType + " is not available here.");
        }
    }

    /// <summary>An embedded object; none can be made here (see <see cref="InlineShapes"/>).</summary>
    public class InlineShape
    {
        public float ScaleHeight { set { } }
        public float ScaleWidth { set { } }
    }

    static class 错误
    {
        internal static COMException 无此成员()
        {
            return new COMException("The requested member of the collection does not exist.");
        }

        internal static COMException 无文档()
        {
            return new COMException("This command is not available because no document is open.");
        }
    }
}
