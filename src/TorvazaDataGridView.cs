/*
 * Extends DataGridView with helpers that style a grid, fill it from a double[,] array, and export
 * its contents to a pipe-separated text file, a DataTable, or, through Word automation, an .html
 * file. Every helper acts on the dGv field, which the constructors set either to this control or
 * to another grid passed in. The 前置 setup methods are meant to run before a data source is bound
 * and the 后置 ones after, since the 后置 ones touch Rows[0] and the bound columns. Each Word export
 * starts its own Word instance, builds one document, saves it through SaveAs多格式 under an .html
 * name, passes that file to TorvazaSys.净化Html文件 and quits Word in a finally block.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Office.Interop.Word;
using System.Reflection;
using System.Data;
using Word = Microsoft.Office.Interop.Word;

namespace Torvaza
{
    public class TorvazaDataGridView : DataGridView
    {
        /// <summary>
        /// All settings and exports act on dGv: this control itself, or the grid it wraps.
        /// </summary>
        public DataGridView dGv;
        /// <summary>
        /// Missing.Value, passed by ref for every optional argument that the Word interop calls
        /// leave unset.
        /// </summary>
        private object missing;

        #region 初始化部分
        /// <summary>
        /// Makes the control configure and export itself.
        /// </summary>
        public TorvazaDataGridView()
        {
            missing = Missing.Value;
            this.dGv = this;
        }
        /// <summary>
        /// Wraps an existing grid: every method then changes and reads dGv1, and this control
        /// itself stays unconfigured.
        /// </summary>
        public TorvazaDataGridView(DataGridView dGv1)
        {
            missing = Missing.Value;
            this.dGv = dGv1;
        }
        #endregion
        #region dataGridView显示美化
        /// <summary>
        /// 设置dataGridView基本信息,在绑定数据源头部需要执行该段代码
        /// </summary>
        public void DataGridView基本信息前置设置( )
        {
            //单元格自动调整高度
            this.dGv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            //复制时包含标题
            this.dGv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dGv.RowHeadersVisible = false;
            //列宽自动调整，填充整个网格
            this.dGv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // With WrapMode on and rows auto-sized to the displayed cells, long text wraps and the
            // row height grows to fit it.
            this.dGv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dGv.GridColor = Color.White;//网格颜色，网格可能在表格底部
            this.dGv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dGv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }
        /// <summary>
        /// 设置dataGridView基本信息,在绑定数据源末尾需要执行该段代码
        /// </summary>
        public void DataGridView基本信息后置设置( )
        {
            //清除dataGridView选中状态
            this.dGv.Rows[0].Selected = false;
        }

        /// <summary>
        /// Preset for numeric tables: fixed 25-pixel rows, no wrapping, right-aligned values and a
        /// 30-pixel row header column; pair it with DataGridView后置设置 once data is bound.
        /// </summary>
        public void DataGridView前置设置( )
        {
            //列宽不自动调整
            this.dGv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            //行高不自动调整
            this.dGv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            this.dGv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dGv.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dGv.RowHeadersVisible = true;
            this.dGv.RowHeadersWidth = 30;
            this.dGv.GridColor = Color.White;//网格颜色，网格可能在表格底部
            //复制时包含标题
            this.dGv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dGv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dGv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dGv.RowTemplate.Height = 25;
        }
        /// <summary>
        /// Needs at least one row, because Rows[0] throws when there is none; it then applies the
        /// "0.00" format to every column, so a double 2.5 shows as 2.50.
        /// </summary>
        public void DataGridView后置设置( )
        {
            //清除dataGridView选中状态
            this.dGv.Rows[0].Selected = false;
            //设置数据小数位数
            this.DataGridView数据字段小数取位("0.00");
        }

        /// <summary>
        /// 设置dataGridView数值字段保留小数位数
        /// </summary>
        /// <param name="小数位数"></param>
        public void DataGridView数据字段小数取位(string 小数位数)
        {
            // 小数位数 is a .NET format string, not a count: "0.000" shows 3.14159 as 3.142. It is set
            // on every column, but it affects only values that support formatting, so text cells
            // show unchanged.
            for (int i = 0; i < this.dGv.Columns.Count; i++)
            {
                this.dGv.Columns[i].DefaultCellStyle.Format = 小数位数;
            }
            this.dGv.Update();
        }
        /// <summary>
        /// 高亮对角线
        /// </summary>
        /// <param name="数组"></param>
        /// <param name="小数位"></param>
        /// <param name="颜色"></param>
        /// <param name="字体"></param>
        public void 显示数组并高亮对角线(double[,] 数组, int 小数位, Color 颜色, System.Drawing.Font 字体)
        {
            //显示数组
            this.显示数组(数组, 小数位);
            // The loop stops one short of RowCount, which leaves out the last row (the new-row
            // placeholder when the grid shows one), and numbers each row header from 0.
            // Highlighting happens only when the rows counted equal the column count: RowCount 4
            // with ColumnCount 3 colours cells (0,0), (1,1) and (2,2) with 颜色 and 字体.
            for (int i = 0; i < this.dGv.RowCount - 1; i++)
            {
                this.dGv.Rows[i].HeaderCell.Value = i.ToString();
                if (this.dGv.RowCount - 1 == this.dGv.ColumnCount)
                {
                    for (int j = 0; j < this.dGv.ColumnCount; j++)
                    {
                        if (j == i)
                        {
                            this.dGv.Rows[i].Cells[j].Style.ForeColor = 颜色;
                            this.dGv.Rows[i].Cells[j].Style.Font = 字体;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 显示数组
        /// </summary>
        /// <param name="数组"></param>
        /// <param name="小数位"></param>
        public void 显示数组(double[,] 数组, int 小数位)
        {
            // TorvazaSys.数组到表 does the conversion and the rounding to 小数位, and binding the result
            // replaces any earlier data source.
            DataTable dt = TorvazaSys.数组到表(数组, 小数位);
            this.dGv.DataSource = dt;
        }
        #endregion
        #region dataGridView导出到Docx

        /// <summary>
        /// 保存为Docx文档
        /// </summary>
        /// <param name="docx文件名"></param>
        /// <param name="标题"></param>
        public void DataGridViewToWord( string docx文件名, string 标题)
        {

            // Passed unchanged to SaveAs多格式 as the Word save format, and the target name gets an
            // .html extension.
            object format = 8;
            Document doc;
            // This Word instance serves this call only; the finally block quits it whether the
            // export succeeds or throws, including when 标题 is null and Contains throws.
            Microsoft.Office.Interop.Word.Application application = new ApplicationClass();
            try
            {
                // Three decimals by default, four when the title contains 系数 or 比例.
                string 数值格式 = "0.000";
                if (标题.Contains("系数") || 标题.Contains("比例"))
                {
                    数值格式 = "0.0000";
                }
                doc = application.Documents.Add(ref missing, ref missing, ref missing, ref missing);
                //页面为竖向A4,方便打印
                application.ActiveDocument.PageSetup.Orientation = Microsoft.Office.Interop.Word.WdOrientation.wdOrientPortrait;
                object Unit = Microsoft.Office.Interop.Word.WdUnits.wdStory;
                // Moves the insertion point to the end of the new document before the title is
                // written.
                application.Selection.EndKey(ref Unit, ref missing);

                doc.Paragraphs.Last.Range.Font.Size = 18f;
                doc.Paragraphs.Last.Range.Font.Name = "黑体";
                doc.Paragraphs.Last.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                // The title paragraph is 18-point 黑体 and centred, and the leading line break puts
                // a blank line above it. A new 10-point 宋体 paragraph follows, and its range is
                // where the table is placed.
                doc.Paragraphs.Last.Range.Text = "\r\n" + 标题;
                doc.Paragraphs.Add(ref missing);
                doc.Paragraphs.Last.Range.Font.Size = 10f;
                doc.Paragraphs.Last.Range.Font.Name = "宋体";
                doc.Paragraphs.Last.Range.Text = "\r\n";

                // Table rows = the header row + the grid's rows without its trailing new-row
                // placeholder, where it shows one; Word cells are 1-based, so data row i lands in
                // table row i + 2.
                int 数据行数 = this.dGv.NewRowIndex < 0 ? this.dGv.RowCount : this.dGv.NewRowIndex;
                // The table is inserted at the last paragraph's range. It is the document's only
                // table, so it is Tables[1] from here on.
                doc.Tables.Add(doc.Paragraphs.Last.Range, 数据行数 + 1, this.dGv.ColumnCount, ref missing, ref missing);

                for (var i = 0; i < this.dGv.ColumnCount; i++)
                {
                    doc.Tables[1].Cell(1, i + 1).Range.Text = this.dGv.Columns[i].HeaderText;

                }

                for (var i = 0; i < 数据行数; i++)
                {
                    for (int j = 0; j < this.dGv.ColumnCount; j++)
                    {
                        // IsNumeric decides the format: numeric text is re-emitted with 数值格式, so
                        // 1.23456 becomes "1.235" (or "1.2346" for 系数/比例 titles); anything else is
                        // copied as text, and an empty cell as empty text.
                        if (!Microsoft.VisualBasic.Information.IsNumeric(Convert.ToString(this.dGv.Rows[i].Cells[j].Value)))
                        {
                            // TrimEnd with an empty array removes trailing white space.
                            doc.Tables[1].Cell(i + 2, j + 1).Range.Text = Convert.ToString(this.dGv.Rows[i].Cells[j].Value).TrimEnd(new char[0]);
                        }
                        else
                        {
                            double value = Convert.ToDouble(this.dGv.Rows[i].Cells[j].Value);
                            doc.Tables[1].Cell(i + 2, j + 1).Range.Text = value.ToString(数值格式);
                        }

                    }
                }
                // Rows are at least 0.5 cm high, which CentimetersToPoints turns into about 14.17
                // points, and they may grow with their content.
                doc.Tables[1].Rows.HeightRule = Microsoft.Office.Interop.Word.WdRowHeightRule.wdRowHeightAtLeast;
                doc.Tables[1].Rows.Height = application.CentimetersToPoints(float.Parse("0.5"));
                doc.Tables[1].Range.Font.Size = 10f;
                doc.Tables[1].Range.Font.Bold = 0;

                // An empty title left-aligns the cell text and sets LineSpacing to 0.7; any other
                // title centres it.
                if (标题 == "")
                {
                    doc.Tables[1].Range.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft;
                    doc.Tables[1].Range.ParagraphFormat.LineSpacing = 0.7F;
                }
                else
                {
                    doc.Tables[1].Range.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                }
                doc.Tables[1].Range.Cells.VerticalAlignment = Microsoft.Office.Interop.Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                doc.Tables[1].Borders.OutsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleDouble;
                doc.Tables[1].Borders.InsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleSingle;
                //标题行加粗
                doc.Tables[1].Rows[1].Range.Font.Bold = 1;
                // The header row is bold and 11-point over the 10-point body, and the whole table
                // is centred on the page.
                doc.Tables[1].Rows[1].Range.Font.Size = 11f;
                doc.Tables[1].Rows.Alignment = Microsoft.Office.Interop.Word.WdRowAlignment.wdAlignRowCenter;

                // The name's extension, in any case, is changed to ".html"; the cleanup step below
                // reads that file.
                object fileName2 = Path.ChangeExtension(docx文件名, ".html");
                // Saved before Close so the file is on disk for the cleanup step.
                this.SaveAs多格式(doc, fileName2, format);// 保存
                doc.Close(ref missing, ref missing, ref missing);

                string source = "网页文件\\html模板\\docx打印纠偏.html";
                // The template path is relative, so it resolves against the process's current
                // directory. The template, the "/PF/PF[1]/D" argument and the saved file all go to
                // TorvazaSys.净化Html文件.
                TorvazaSys.净化Html文件(source, "/PF/PF[1]/D", (string)fileName2);

            }
            finally
            {
                application.Quit(ref this.missing, ref this.missing, ref this.missing);
               
            }
        }
        /// <summary>
        /// 将dwg文件插入到Docx中
        /// </summary>
        /// <param name="Dwg图路径"></param>
        public void Docx文档中插入Dwg图( string Dwg图路径)
        {
            // When the drawing does not exist, the method returns at once, before Word is started.
            if (!System.IO.File.Exists(Dwg图路径))
            {
                return;
            }
            object fileName = Dwg图路径;
            // Word is quit in the finally below, so an exception in AddOLEObject does not leave
            // this instance running.
            Microsoft.Office.Interop.Word.Application application = new Microsoft.Office.Interop.Word.ApplicationClass();
            try
            {
                Document document = application.Documents.Add(ref this.missing, ref this.missing, ref this.missing, ref this.missing);
                //页面为竖向A4,方便打印
                application.ActiveDocument.PageSetup.Orientation = Microsoft.Office.Interop.Word.WdOrientation.wdOrientPortrait;

                //等待文件生成
                while (!System.IO.File.Exists(Dwg图路径))
                {
                    System.Threading.Thread.Sleep(1000);
                }
                object classType = "AutoCAD.Drawing";
                // Embeds the file as an inline OLE object of class "AutoCAD.Drawing", which
                // becomes InlineShapes[1] of the new document.
                document.InlineShapes.AddOLEObject(ref classType, ref fileName, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing);

                try
                {
                    // Scales the shape to 700 percent in each direction; any failure here is
                    // ignored, and the document is saved as it stands.
                    document.InlineShapes[1].ScaleHeight = 700f;
                    document.InlineShapes[1].ScaleWidth = 700f;
                }
                catch { };

                // The .html name is the drawing's path with its extension, in any case, changed,
                // so the drawing itself is never written over.
                object fileName2 = Path.ChangeExtension(fileName.ToString(), ".html");
                this.SaveAs多格式(document, fileName2, 8);
                document.Close(ref this.missing, ref this.missing, ref this.missing);
                string source = "网页文件\\html模板\\docx打印纠偏.html";
                // Same template cleanup as the table export, applied to the .html saved beside the
                // drawing.
                TorvazaSys.净化Html文件(source, "/PF/PF[1]/D", (string)fileName2);
            }
            finally
            {
                application.Quit(ref this.missing, ref this.missing, ref this.missing);
            }
        }
        /// <summary>
        /// Docx单个保存
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="fileName"></param>
        /// <param name="Format"></param>
        public void SaveAs多格式(Document doc, object fileName, object Format)
        {
            // Passes the name and the format by ref, as the interop signature requires, and leaves
            // every other SaveAs option unset.
            doc.SaveAs(ref fileName, ref Format, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing, ref this.missing);
        }

        /// <summary>
        /// 数据导出为文本文件
        /// </summary>
        /// <param name="文本文件"></param>
        public void DataGridViewTo文本文件(string 文本文件)
        {
            // FileMode.Create replaces any existing file. The header line comes first, then one
            // line per row, with cells separated by | and the text encoded as GB2312.
            FileStream stream = new FileStream(文本文件, FileMode.Create);
            StreamWriter sw = new StreamWriter(stream, System.Text.Encoding.GetEncoding("GB2312"));
            string text = "";
            try
            {
                for (var i = 0; i < this.dGv.Columns.Count; i++)
                {
                    if (i > 0)
                        text += "|";
                    text += this.dGv.Columns[i].HeaderText;
                }
                sw.WriteLine(text);
                // The trailing new-row placeholder, where the grid shows one, is left out.
                int 数据行数 = this.dGv.NewRowIndex < 0 ? this.dGv.RowCount : this.dGv.NewRowIndex;
                for (var i = 0; i < 数据行数; i++)
                {
                    string aData = "";
                    for (int j = 0; j < this.dGv.ColumnCount; j++)
                    {
                        if (j > 0)
                            aData += "|";
                        // An empty cell is written as empty text.
                        aData += Convert.ToString(this.dGv.Rows[i].Cells[j].Value);
                    }
                    sw.WriteLine(aData);

                }
                sw.Close();
                stream.Close();
                // Errors land in the catch block, which shows them in a message box and does not
                // rethrow them, so the caller sees no exception either way.
                MessageBox.Show("数据导出成功");
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            finally
            {
                sw.Close();
                stream.Close();
            }

        }
        /// <summary>
        /// 当前表格转为datatable
        /// </summary>
        /// <param name="dGv"></param>
        /// <returns></returns>
        public System.Data.DataTable DataGridViewToTable(System.Windows.Forms.DataGridView dGv)
        {
            // Two tables are built in step: dt gets one string column per visible grid column,
            // named by HeaderText, and dt1 gets a matching column named by the grid column's Name.
            // dt1 serves only as a lookup, so that column k of dt can find its grid cell by Name.
            // Two visible columns with the same HeaderText, or the same Name, make Columns.Add
            // throw.
            DataTable dt = new DataTable("dt0");
            DataTable dt1 = new DataTable("0");
            // The dGv parameter hides the field, so this method reads the grid passed in, not the
            // one the class wraps.
            for (int j = 0; j < dGv.Columns.Count; j++)
            {
                if (dGv.Columns[j].Visible)
                {
                    //添加列
                    DataColumn dc = new DataColumn(dGv.Columns[j].HeaderText, typeof(string));
                    dt.Columns.Add(dc);
                    DataColumn dc1 = new DataColumn(dGv.Columns[j].Name, typeof(string));
                    dt1.Columns.Add(dc1);
                }
            }
            // Every visible row is copied, with no check for the new-row placeholder, and its
            // values are stored in the string columns.
            for (int i = 0; i < dGv.Rows.Count; i++)
            {
                if (dGv.Rows[i].Visible)
                {
                    DataRow dr = dt.NewRow();
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        dr[k] = dGv.Rows[i].Cells[dt1.Columns[k].ColumnName].Value;
                    }
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        #endregion
    }
}
