/*
 * Prints or previews a DataGridView as a paged report, or as a checkout receipt, through one
 * shared static PrintDocument. A DataToDGV overload loads a query result into a grid.
 * Print_DataGridView records the headers of the visible columns as the fields to print, wires the
 * BeginPrint and PrintPage handlers and opens a preview. BeginPrint resets the page, row and block
 * counters and the total column width. Each PrintPage call runs DrawPage, which lays out the
 * columns on page 1, draws data rows and then sum lines or receipt lines, and asks for another
 * page when the next line would pass the bottom margin. All of this state is static and shared by
 * every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Torvaza {

    /// <summary>
    /// 实现表体打印预览、打印功能
    /// </summary>
    public partial class PrintDataGridView {

        /// <summary>
        ///美化展示的DATAGRIDVIEW，以适合打印
        /// </summary>
        /// <param name="dgv"></param>
        public static void DataGridViewSet(DataGridView dgv) {
            // Wrapping together with AllCells row sizing lets a long cell grow its row; DrawRows
            // later scales that row height for print.
            dgv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            // Cells and headers are aligned to the bottom right, matching the bottom-right
            // NStringFormat used when printing.
            dgv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
            // Fill mode sets the column widths that BeginPrint adds up into cw and that
            // CalculateColumns scales to the page.
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.RowHeadersVisible = false;
            // Only columns the grid already holds are changed, so a column added after this call
            // keeps its own sort and edit settings.
            foreach (DataGridViewColumn c in dgv.Columns) {//默认排序不能进行
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                //保证不能编辑
                c.ReadOnly = true;
            }
            foreach (DataGridViewColumn dgvc in dgv.Columns) {
                // The type name is compared exactly, so only a column whose runtime type is
                // DataGridViewImageColumn matches, not a subclass.
                if (dgvc.GetType().Name == "DataGridViewImageColumn") {
                    foreach (DataGridViewRow dgvr in dgv.Rows) {
                        // Each real row is set to the content height of its "ADCardNo" cell plus
                        // 6; the new-row placeholder is left alone.
                        if (dgvr.IsNewRow == false)
                            dgvr.Height = dgvr.Cells["ADCardNo"].ContentBounds.Height + 6;
                    }
                }
            }
        }//DataGridViewSet



        #region 变量部分
        /// <summary>
        /// 打印源
        /// </summary>
        static DataTable dtSource;
        /// <summary>
        /// 连接数据库的句柄
        /// </summary>
        static TorvazaDataBaseApplication mydb = new TorvazaDataBaseApplication();

        /// <summary>
        /// 数据单元格的字符串格式
        /// </summary>
        static StringFormat NStringFormat;
        /// <summary>
        /// 居中的字符串格式
        /// </summary>
        static StringFormat CenterStringFormat;

        static Button ButtonPrint;
        static CheckBox CheckBoxRowPrint;
        static ComboBox ComboBoxWordPrevent;

        /// <summary>
        /// 每列在页面X轴上的偏移量
        /// </summary>
        static ArrayList ListColumnOffsetX = new ArrayList();
        /// <summary>
        /// 每列的宽度
        /// </summary>
        static ArrayList ListColumnWidth = new ArrayList();
        /// <summary>
        /// 每列的类型数组
        /// </summary>
        static ArrayList ListDataType = new ArrayList();

        /// <summary>
        /// One PrintDocument serves every preview, so page settings changed in PrintSetup carry
        /// over to later prints.
        /// </summary>
        static PrintDocument myPrintDoc = new PrintDocument();

        static Font fontMain = new Font("Arial", 12, FontStyle.Bold);
        static Font fontSub = new Font("Arial", 10, FontStyle.Underline);

        /// <summary>
        /// 主标题下的间距
        /// </summary>
        static int mainTitleGap = 10;
        /// <summary>
        /// 副标题下的间距
        /// </summary>
        static int titleHeightGap = 30;

        /// <summary>
        /// 在屏幕上预览的DATAGRIDVIEW
        /// </summary>
        static DataGridView dgv = new DataGridView();
        /// <summary>
        /// 要打印的字段
        /// </summary>
        static List<string> PrintFields = new List<string>();
        static List<string> NotPrintFields4BaoCunJu = new List<string>();

        /// <summary>
        /// 表头行高
        /// </summary>
        static int headerHeight = 0;
        /// <summary>
        /// 表头行高的附加量
        /// </summary>
        static int rowHeightGap = 15;
        /// <summary>
        /// Printed data rows are 1.25 times their on-screen height; for example, a 24-pixel grid
        /// row prints 30 high.
        /// </summary>
        static float rowHeightFactor = 1.25f;
        /// <summary>
        /// 合计行与单据行的行高
        /// </summary>
        static int rowHeight = 22;
        /// <summary>
        /// 单据行间距
        /// </summary>
        static int lineSpacing = 20;

        /// <summary>
        /// Used for the captions of the sum lines.
        /// </summary>
        static Font fontGroup = new Font("楷体_GB2312", 10f, FontStyle.Bold);
        /// <summary>
        /// Built once from the font of the grid that exists when the type is initialized, not from
        /// a grid that later replaces dgv.
        /// </summary>
        static Font fontSum = new Font(dgv.Font.Name, dgv.Font.Size, FontStyle.Bold);

        /// <summary>
        /// 所有打印列的总宽度
        /// </summary>
        static int cw;
        /// <summary>
        /// 当前行
        /// </summary>
        static int iCurrentRow;
        /// <summary>
        /// 新页标志，需要打印标题和表头
        /// </summary>
        static bool newPage;
        /// <summary>
        /// 当前页
        /// </summary>
        static int currentPage;
        /// <summary>
        /// 当前行的行高
        /// </summary>
        static int RowHeight;
        /// <summary>
        /// 每页可打印的行数
        /// </summary>
        static int iPageRows;
        /// <summary>
        /// 当前打印位置的Y坐标
        /// </summary>
        static int currentY;
        /// <summary>
        /// 合计或单据部分已打印的行数，换页后从下一行接着打印
        /// </summary>
        static int iBlockLinesDone;
        /// <summary>
        /// 本页合计或单据部分已经过的行数
        /// </summary>
        static int iBlockLine;

        /// <summary>
        /// 数据格式
        /// </summary>
        public static string 数据格式 = "";
        /// <summary>
        /// 标志图片路径
        /// </summary>
        public static string logoImagePath = @"c:\logo.jpg";
        /// <summary>
        /// 打印全部行
        /// </summary>
        public static bool PrintAllRows = true;
        /// <summary>
        /// 列宽自适应宽度
        /// </summary>
        public static bool FitToPageWidth = true;
        /// <summary>
        /// 打印标题
        /// </summary>
        public static string MainTitle = "打印报表";
        /// <summary>
        /// 副标题
        /// </summary>
        public static string SubTitle = "";
        /// <summary>
        /// 带单元格线
        /// </summary>
        public static bool CellRectangleLine = true;
        /// <summary>
        /// 1;打印DataGridView中的单据。这个标志就是代表单据打印
        /// </summary>
        public static int 打印类型 = 0;
        /// <summary>
        /// 点菜结账时间会员号
        /// </summary>
        public static string 点菜结账时间会员号;
        /// <summary>
        /// 各餐桌及费用费率
        /// </summary>
        public static string 各餐桌费小表;
        /// <summary>
        /// 餐桌点菜费和
        /// </summary>
        public static double 餐桌点菜费和;
        /// <summary>
        /// 实收额
        /// </summary>
        public static double 实收额;
        public static string 操作者祝词;
        #endregion 变量部分



        #region 设置部分
        /// <summary>
        /// 设置PRINTDOCUMENT对象
        /// </summary>
        static private void myPrintDocument_BeginPrint(object sender, PrintEventArgs e) {
            try {
                // The formats are rebuilt for each print job; DrawReceipt changes NStringFormat's
                // alignment, and this restores bottom-right alignment for the next job.
                NStringFormat = new StringFormat();
                NStringFormat.Alignment = StringAlignment.Far;
                NStringFormat.LineAlignment = StringAlignment.Far;
                NStringFormat.Trimming = StringTrimming.EllipsisCharacter;
                //居中
                CenterStringFormat = new StringFormat();
                CenterStringFormat.LineAlignment = StringAlignment.Center;
                CenterStringFormat.FormatFlags = StringFormatFlags.NoWrap;
                CenterStringFormat.Trimming = StringTrimming.EllipsisCharacter;

                // The column layout lists are filled again by CalculateColumns on page 1, so they
                // must start empty for each job.
                ListColumnOffsetX.Clear();
                ListColumnWidth.Clear();
                ListDataType.Clear();

                RowHeight = 0;
                iPageRows = 0;

                ButtonPrint = new Button();
                CheckBoxRowPrint = new CheckBox();
                ComboBoxWordPrevent = new ComboBox();

                // cw is the total screen width of the columns that will print; for example, widths
                // 100, 200 and 100 give 400.
                cw = 0;
                foreach (DataGridViewColumn dc in dgv.Columns) {
                    //迭代计算打印列的总宽
                    if (!dc.Visible) continue;//隐藏列
                    // PrintFields holds header texts, so columns are matched by HeaderText and not
                    // by name.
                    if (!PrintFields.Contains(dc.HeaderText)) continue;//不打印的字段
                    cw = cw + dc.Width;
                }

                // The preview and a print started from the preview dialog each raise BeginPrint,
                // so every job starts again from row 0 on page 1.
                currentPage = 1;
                newPage = true;
                iCurrentRow = 0;
                // Block lines are the sum or receipt lines; none are done at the start of a job.
                iBlockLinesDone = 0;
            } catch (Exception eX) {
                MessageBox.Show(eX.Message, "数据打印错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }//BeginPrint

        /// <summary>
        /// 打印页面
        /// </summary>
        static private void myPrintDocument_PrintPage(object sender, PrintPageEventArgs e) {
            DrawPage(e);
        }//PrintPage
        #endregion 设置部分



        #region 打印页部分
        /// <summary>
        /// 打印一页：数据行、合计或单据、标志和页码
        /// </summary>
        static void DrawPage(PrintPageEventArgs e) {
            Rectangle margin = e.MarginBounds;
            // Each page starts at the top margin, and iBlockLine counts the block lines again from
            // 0, so lines already counted in iBlockLinesDone are skipped.
            currentY = margin.Top;
            iBlockLine = 0;
            margin = e.MarginBounds;
            int offsetx = margin.Left;
            try {
                // Column positions persist in the lists for the whole job, so they are computed
                // only on the first page.
                if (currentPage == 1)
                    CalculateColumns(e, ref offsetx);
                // Each stage returns false after NextPage has set HasMorePages, and the page ends
                // there; the next call resumes from the saved counters.
                if (!DrawRows(e)) return;
                // 打印类型 0 prints the aggregate lines, and 1 prints the receipt; any other value
                // prints neither.
                if (打印类型 == 0) {
                    if (!DrawSums(e)) return;
                } else if (打印类型 == 1) {
                    if (!DrawReceipt(e)) return;
                }
                // The logo is drawn only when every row and block line has been drawn, so it
                // appears on the last page only.
                DrawLogo(e);
                // iPageRows is the divisor in the page count, so with no rows counted on page 1
                // the final page number is not drawn.
                if (iPageRows == 0) return;
                DrawPageNumber(e, iPageRows);
                e.HasMorePages = false;
                currentY = currentY + 10;
            } catch (Exception eX) {
                MessageBox.Show(eX.Message, "数据打印错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 打印数据行，全部打印完返回true，需要换页返回false
        /// </summary>
        static bool DrawRows(PrintPageEventArgs e) {
            // iCurrentRow is kept between pages, so a row that did not fit starts the next page.
            while (iCurrentRow <= dgv.Rows.Count - 1) {
                DataGridViewRow row = dgv.Rows[iCurrentRow];
                bool skip;
                // The new-row placeholder is never printed; when PrintAllRows is false, only
                // selected rows print.
                if (row.IsNewRow)
                    skip = true;
                else if (PrintAllRows)
                    skip = false;
                else
                    skip = !row.Selected;
                if (skip) {
                    iCurrentRow++;
                    continue;
                }
                RowHeight = (int)(rowHeightFactor * row.Height);
                // The row must end above the bottom margin. When it does not fit it is not drawn
                // and not counted, and iCurrentRow stays on it.
                if (currentY + RowHeight >= e.MarginBounds.Height + e.MarginBounds.Top) {
                    NextPage(e);
                    return false;
                }
                // The titles and column header are drawn only ahead of a data row, so a page whose
                // rows are all skipped gets no header.
                if (newPage)
                    DrawHeader(e);
                DrawRow(e, row);
                currentY = currentY + RowHeight;
                iCurrentRow++;
                // iPageRows counts only the rows printed on page 1 and serves as the rows-per-page
                // figure for page numbering.
                if (currentPage == 1)
                    iPageRows++;
            }
            return true;
        }

        /// <summary>
        /// 打印一行数据
        /// </summary>
        static int DrawRow(PrintPageEventArgs e, DataGridViewRow row) {
            int i = 0;
            // i counts only printed columns in grid order, the same order CalculateColumns used,
            // so the list entries at i belong to this cell's column.
            foreach (DataGridViewCell cell in row.Cells) {
                if (!cell.OwningColumn.Visible) continue;
                if (!PrintFields.Contains(cell.OwningColumn.HeaderText)) continue;
                string typeName = ((Type)ListDataType[i]).Name;
                // Only text-box and link columns get their value drawn; other column types print
                // an empty cell, with a border if lines are on.
                if (typeName == "DataGridViewTextBoxColumn" || typeName == "DataGridViewLinkColumn") {
                    e.Graphics.DrawString(cell.Value.ToString(), cell.InheritedStyle.Font, new SolidBrush(cell.InheritedStyle.ForeColor), new RectangleF((int)ListColumnOffsetX[i], currentY, (int)ListColumnWidth[i], RowHeight), NStringFormat);
                }
                if (CellRectangleLine)
                    e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)ListColumnOffsetX[i], currentY, (int)ListColumnWidth[i], RowHeight));
                i++;
            }
            return i;
        }

        /// <summary>
        /// 打印标题、副标题、时间和表头
        /// </summary>
        static int DrawHeader(PrintPageEventArgs e) {
            // Titles are centred: x = left + (width - textWidth) / 2; for example, left 100, width
            // 600 and text 200 give x = 300.
            SizeF totalSize = e.Graphics.MeasureString(MainTitle, fontMain);
            float x = e.MarginBounds.Left + (e.MarginBounds.Width - totalSize.Width) / 2f;
            e.Graphics.DrawString(MainTitle, fontMain, Brushes.Black, x, currentY);
            currentY = currentY + fontMain.Height;
            currentY = currentY + mainTitleGap;

            totalSize = e.Graphics.MeasureString(SubTitle, fontSub);
            x = e.MarginBounds.Left + (e.MarginBounds.Width - totalSize.Width) / 2f;
            e.Graphics.DrawString(SubTitle, fontSub, Brushes.Black, x, currentY);
            currentY = currentY + fontSub.Height;
            currentY = currentY + titleHeightGap;

            string dateText = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToString("T");
            Font fontDate = new Font(dgv.Font, FontStyle.Regular);
            // The date is right-aligned to the margin: x = left + width - textWidth.
            x = e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(dateText, fontDate, e.MarginBounds.Width).Width);
            e.Graphics.DrawString(dateText, fontDate, Brushes.Black, x, currentY);
            currentY = currentY + fontDate.Height;

            int i = 0;
            foreach (DataGridViewColumn dc in dgv.Columns) {
                if (!dc.Visible) continue;
                if (!PrintFields.Contains(dc.HeaderText)) continue;
                if (CellRectangleLine) {
                    // With cell lines on, each header cell is filled light gray and outlined;
                    // without them, a single rule is drawn across the margin above the header.
                    e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle((int)ListColumnOffsetX[i], currentY, (int)ListColumnWidth[i], headerHeight));
                    e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)ListColumnOffsetX[i], currentY, (int)ListColumnWidth[i], headerHeight));
                }
                Font fontColumn = new Font(dc.InheritedStyle.Font.Name, dc.InheritedStyle.Font.Size, FontStyle.Bold);
                e.Graphics.DrawString(dc.HeaderText, fontColumn, new SolidBrush(dc.InheritedStyle.ForeColor), new RectangleF((int)ListColumnOffsetX[i], currentY, (int)ListColumnWidth[i], headerHeight), NStringFormat);
                i++;
            }
            if (!CellRectangleLine)
                e.Graphics.DrawLine(new Pen(Color.Black), e.MarginBounds.Left, currentY, e.MarginBounds.Right, currentY);
            // Clearing newPage keeps the header to once per page; NextPage sets it again.
            newPage = false;
            currentY = currentY + headerHeight;
            return i;
        }//DrawHeader

        /// <summary>
        /// 换页
        /// </summary>
        static void NextPage(PrintPageEventArgs e) {
            // The current page's number is drawn before the counter moves on, using the
            // rows-per-page count so far.
            DrawPageNumber(e, iPageRows);
            newPage = true;
            currentPage = currentPage + 1;
            e.HasMorePages = true;
        }

        /// <summary>
        /// 计算各列的位置、宽度和表头行高
        /// </summary>
        static int CalculateColumns(PrintPageEventArgs e, ref int offsetx) {
            int width = 0;
            foreach (DataGridViewColumn dc in dgv.Columns) {
                if (!dc.Visible) continue;
                if (!PrintFields.Contains(dc.HeaderText)) continue;
                // With FitToPageWidth, each width is scaled by marginWidth / cw and floored. For
                // example, widths 100, 200 and 100 with cw 400 and margin 600 become 150, 300 and
                // 150.
                if (FitToPageWidth)
                    width = (int)Math.Floor(dc.Width * ((double)e.MarginBounds.Width / cw));
                else
                    width = dc.Width;
                // headerHeight is overwritten for each column, so the value kept is the last
                // printed column's header text height, wrapped to its width, plus rowHeightGap.
                SizeF sizeF = e.Graphics.MeasureString(dc.HeaderText, dc.InheritedStyle.Font, width);
                headerHeight = (int)sizeF.Height + rowHeightGap;
                // offsetx begins at the left margin and moves right by each width, so each column
                // starts where the previous one ends.
                ListColumnOffsetX.Add(offsetx);
                ListColumnWidth.Add(width);
                ListDataType.Add(dc.GetType());
                offsetx = offsetx + width;
            }
            // Returns the width of the last printed column, or 0 if none prints.
            return width;
        }

        /// <summary>
        /// 打印页码
        /// </summary>
        static void DrawPageNumber(PrintPageEventArgs e, int rowsPerPage) {
            double rowCount = 0;
            if (PrintAllRows) {
                // With PrintAllRows the count leaves out the new-row placeholder; otherwise it is
                // the number of selected rows.
                if (dgv.Rows[dgv.Rows.Count - 1].IsNewRow)
                    rowCount = dgv.Rows.Count - 1;
                else
                    rowCount = dgv.Rows.Count;
            } else {
                rowCount = dgv.SelectedRows.Count;
            }
            // Total pages = ceiling(rows / rowsPerPage); for example, 45 rows with 20 on page 1
            // print as "1/3".
            string pageText = currentPage.ToString() + "/" + Math.Ceiling(rowCount / rowsPerPage).ToString();
            float x = e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(pageText, dgv.Font, e.MarginBounds.Width).Width) / 2f;
            // The number is drawn 31 units below the bottom margin, centred across the margin
            // width.
            e.Graphics.DrawString(pageText, dgv.Font, Brushes.Black, x, e.MarginBounds.Top + e.MarginBounds.Height + 31);
        }

        /// <summary>
        /// 打印合计行，全部打印完返回true
        /// </summary>
        static bool DrawSums(PrintPageEventArgs e) {
            if (!DrawSumLine(e, "计数", "Count")) return false;
            if (!DrawSumLine(e, "最大值", "Max")) return false;
            if (!DrawSumLine(e, "最小值", "Min")) return false;
            if (!DrawSumLine(e, "合计", "Sum")) return false;
            if (!DrawSumLine(e, "平均值", "Avg")) return false;
            return true;
        }

        /// <summary>
        /// 对数字列按聚合函数打印一行，需要换页返回false
        /// </summary>
        static bool DrawSumLine(PrintPageEventArgs e, string title, string aggregate) {
            string typeName = "";
            string sumText = "";
            // A line printed on an earlier page of this job is not printed again.
            if (iBlockLine++ < iBlockLinesDone) return true;
            // A line that would reach the bottom margin is not drawn; the next page starts with it.
            if (currentY + rowHeight >= e.MarginBounds.Height + e.MarginBounds.Top) {
                NextPage(e);
                return false;
            }
            // The caption goes in the first printed column.
            e.Graphics.DrawString(title, fontGroup, Brushes.Gray, new RectangleF((int)ListColumnOffsetX[0], currentY, (int)ListColumnWidth[0], rowHeight), NStringFormat);
            // i counts only printed columns, matching the list indexes filled by CalculateColumns;
            // each shows the aggregate of the table column it is bound to.
            int i = 0;
            foreach (DataGridViewColumn dc in dgv.Columns) {
                if (!dc.Visible) continue;
                if (!PrintFields.Contains(dc.HeaderText)) continue;
                // The DataTable column is found by the grid column's DataPropertyName; when there
                // is none, the lookup gives null and the cell stays blank.
                DataColumn column = dtSource.Columns[dc.DataPropertyName];
                typeName = column == null ? "" : column.DataType.ToString();
                if (typeName == "System.Decimal" || typeName == "System.Double" || typeName == "System.Int32") {
                    // This builds an expression such as "Sum([金额])" for DataTable.Compute. Only
                    // Decimal, Double and Int32 columns are aggregated; one with no values gives
                    // DBNull and is left blank.
                    object sum = dtSource.Compute(aggregate + "([" + column.ColumnName + "])", "");
                    if (sum != DBNull.Value) {
                        // The result is formatted with 数据格式; for example, "0.00" turns 12.5 into
                        // "12.50".
                        sumText = Convert.ToDouble(sum).ToString(数据格式);
                        e.Graphics.DrawString(sumText, fontSum, Brushes.Black, new RectangleF((int)ListColumnOffsetX[i], currentY, (int)ListColumnWidth[i], rowHeight), NStringFormat);
                    }
                }
                i++;
            }
            // A drawn line moves down rowHeight and is recorded in iBlockLinesDone, so later pages
            // skip it.
            currentY = currentY + rowHeight;
            iBlockLinesDone++;
            return true;
        }

        /// <summary>
        /// 打印标志图片
        /// </summary>
        static void DrawLogo(PrintPageEventArgs e) {
            Image logoImag;
            // Nothing is drawn when the file at logoImagePath is absent; otherwise the image is
            // scaled to 40 by 40 at 10 units from the page corner.
            if (File.Exists(logoImagePath)) {
                logoImag = Image.FromFile(logoImagePath);
                e.Graphics.DrawImage(logoImag, e.PageBounds.Left + 10, e.PageBounds.Top + 10, 40, 40);
            }
        }

        /// <summary>
        /// 打印函数，用于结账单据打印，全部打印完返回true
        /// </summary>
        static bool DrawReceipt(PrintPageEventArgs e) {
            // Fields are split on commas: in members, index 0 is printed as the time, 1 as the
            // member and 2 as the operator.
            string[] members = 点菜结账时间会员号.Split(new char[] { ',' });
            string[] tables = 各餐桌费小表.Split(new char[] { ',' });
            if (!DrawSumLine(e, "小计", "Sum")) return false;
            currentY = currentY + 10;
            // The shared NStringFormat is switched to top-left for the label lines and stays so
            // until BeginPrint builds a new one for the next job.
            NStringFormat.Alignment = StringAlignment.Near;
            NStringFormat.LineAlignment = StringAlignment.Near;
            // When the table text contains "下午" or "晚上", the second comma field is printed as the
            // table, and the amount and member lines are left out.
            if (各餐桌费小表.IndexOf("下午") >= 0 || 各餐桌费小表.IndexOf("晚上") >= 0) {
                if (!DrawLabelLine(e, "餐桌：", tables[1])) return false;
                if (!DrawLabelLine(e, "时间：", members[0])) return false;
                if (!DrawLabelLine(e, "操作者：", members[2])) return false;
                if (!DrawLabelLine(e, "祝词：", 操作者祝词)) return false;
            } else {
                if (!DrawLabelLine(e, "餐桌：", 各餐桌费小表)) return false;
                if (!DrawLabelLine(e, "菜金：", 餐桌点菜费和.ToString() + "元.")) return false;
                if (!DrawLabelLine(e, "实收额:", 实收额.ToString() + "元.")) return false;
                if (!DrawLabelLine(e, "时间：", members[0])) return false;
                if (!DrawLabelLine(e, "会员：", members[1])) return false;
                if (!DrawLabelLine(e, "操作者：", members[2])) return false;
                if (!DrawLabelLine(e, "祝词：", 操作者祝词)) return false;
            }
            return true;
        }

        /// <summary>
        /// 打印一行标签和内容，需要换页返回false
        /// </summary>
        static bool DrawLabelLine(PrintPageEventArgs e, string label, string value) {
            int labelWidth = 80;
            // A line printed on an earlier page of this job is not printed again.
            if (iBlockLine++ < iBlockLinesDone) return true;
            // The fit test uses rowHeight (22), but the line advances by lineSpacing (20). A line
            // that does not fit is not drawn; the next page starts with it.
            if (currentY + rowHeight >= e.MarginBounds.Height + e.MarginBounds.Top) {
                NextPage(e);
                return false;
            }
            // The label fills a fixed 80-unit box at the left margin, and the value uses the rest
            // of the margin width.
            e.Graphics.DrawString(label, new Font("楷体_GB2312", dgv.Font.Size, FontStyle.Bold), Brushes.Black, new RectangleF(e.MarginBounds.Left, currentY, labelWidth, rowHeight), NStringFormat);
            e.Graphics.DrawString(value, new Font("楷体_GB2312", dgv.Font.Size), Brushes.Black, new RectangleF(e.MarginBounds.Left + labelWidth, currentY, e.MarginBounds.Width - labelWidth, rowHeight), NStringFormat);
            currentY = currentY + lineSpacing;
            iBlockLinesDone++;
            return true;
        }
        #endregion 打印页部分



        #region 数据部分
        /// <summary>
        /// 把查询结果放到指定的DATAGRIDVIEW中
        /// </summary>
        public static void DataToDGV(DataGridView dgv1, string strSQL, string serverName, string DbName) {
            // The caller's grid becomes the shared grid that later prints use.
            dgv = dgv1;
            // This runs before the data is bound, so its column loops see only the columns the
            // grid already has.
            DataGridViewSet(dgv);
            // The query result becomes dtSource, which DrawSumLine aggregates over.
            dtSource = mydb.GetTabelOfQueryOneString(strSQL, serverName, DbName);
            dgv.DataSource = dtSource;
        }

        /// <summary>
        /// 查询数据并打印
        /// </summary>
        public static void DataToDGV(string strSQL, string serverName, string DbName) {
            dtSource = mydb.GetTabelOfQueryOneString(strSQL, serverName, DbName);
            // Numbers are rounded through 数据格式 before binding, so the grid and the aggregates both
            // see the rounded values.
            FormatNumbers(dtSource, 数据格式);
            // The form is never shown; it only holds the grid.
            Form form = new Form();
            // A grid of its own is placed on a form so it has a binding context. Without one,
            // setting DataSource would produce no rows to print. A caller's grid from the display
            // overload stays where it is.
            dgv = new DataGridView();
            form.Controls.Add(dgv);
            dgv.DataSource = dtSource;
            // Here the styling runs after binding, so it reaches the generated columns.
            DataGridViewSet(dgv);
            // Print_DataGridView opens a modal preview, so this call returns only after the
            // preview closes.
            Print_DataGridView();
        }

        /// <summary>
        /// 按数据格式格式化数字列
        /// </summary>
        static void FormatNumbers(DataTable table, string format) {
            string typeName = "";
            // Columns are checked by their full type name, so only Decimal, Double and Int32
            // columns are rewritten.
            for (int i = 0; i < table.Columns.Count; i++) {
                typeName = table.Columns[i].DataType.ToString();
                if (typeName == "System.Decimal" || typeName == "System.Double" || typeName == "System.Int32") {
                    foreach (DataRow dr in table.Rows) {
                        // The value is rounded through the format string and stored back as a
                        // number, so an integer column takes a decimal format too, and the column
                        // keeps its numeric type for DrawSumLine. NULL stays NULL.
                        if (dr[i] == DBNull.Value) continue;
                        // For example, 3.14159 with format "0.00" becomes "3.14" and is stored as
                        // 3.14.
                        dr[i] = Convert.ToDouble(Convert.ToDouble(dr[i].ToString()).ToString(format));
                    }
                }
            }
        }

        /// <summary>
        /// 查询数据并打印结账单据
        /// </summary>
        public static void DataToDGV(string strSQL, string serverName, string DbName, string 主标题, string 点菜结账时间会员号1, string 各餐桌费小表1, double 餐桌点菜费和1, double 实收额1, string 操作者祝词1) {
            // DrawPage chooses the receipt over the sum lines while 打印类型 is 1; it is 0 again
            // once this print is done.
            打印类型 = 1;
            // These statics feed DrawReceipt and stay set after this call returns.
            点菜结账时间会员号 = 点菜结账时间会员号1;
            各餐桌费小表 = 各餐桌费小表1;
            餐桌点菜费和 = 餐桌点菜费和1;
            实收额 = 实收额1;
            操作者祝词 = 操作者祝词1;
            MainTitle = 主标题;
            // The receipt prints with an empty subtitle, and this MainTitle stays in effect for
            // later prints.
            SubTitle = "";
            dtSource = mydb.GetTabelOfQueryOneString(strSQL, serverName, DbName);
            FormatNumbers(dtSource, 数据格式);
            Form form = new Form();
            dgv = new DataGridView();
            form.Controls.Add(dgv);
            dgv.DataSource = dtSource;
            DataGridViewSet(dgv);
            // The preview is modal, so printing from it happens while 打印类型 is still 1.
            Print_DataGridView();
            打印类型 = 0;
        }
        #endregion 数据部分



        #region 打印设置部分
        /// <summary>
        /// 配置打印机
        /// </summary>
        public static void PrintSetup() {
            PageSetupDialog PSDialog = new PageSetupDialog();
            // The dialog edits the shared document's page settings, and later previews use them.
            PSDialog.Document = myPrintDoc;
            try {
                PSDialog.ShowDialog();
            } catch (Exception eX) {
                // Only the message is kept in the rethrown exception.
                throw new Exception(eX.Message);
            }
        }

        /// <summary>
        /// 打印预览DATAGRIDVIEW：打印其全部可见列
        /// </summary>
        public static void Print_DataGridView() {
            // PrintFields is rebuilt from the current grid, so only columns visible at this moment
            // are printed.
            PrintFields.Clear();
            foreach (DataGridViewColumn dc in dgv.Columns) {
                if (!dc.Visible) continue;
                PrintFields.Add(dc.HeaderText);
                // Mono's column InheritedStyle leaves out the grid's default style; the header is
                // then measured and drawn with the grid's font and colour.
                if (dc.InheritedStyle.Font == null) dc.DefaultCellStyle.Font = dgv.DefaultCellStyle.Font;
                if (dc.InheritedStyle.ForeColor.IsEmpty) dc.DefaultCellStyle.ForeColor = dgv.DefaultCellStyle.ForeColor;
            }
            // Removing each handler before adding it keeps exactly one subscription however many
            // times this runs.
            myPrintDoc.BeginPrint -= myPrintDocument_BeginPrint;
            myPrintDoc.BeginPrint += myPrintDocument_BeginPrint;
            myPrintDoc.PrintPage -= myPrintDocument_PrintPage;
            myPrintDoc.PrintPage += myPrintDocument_PrintPage;
            PrintPreviewDialog ppvw = new PrintPreviewDialog();
            ppvw.Document = myPrintDoc;
            // The preview renders the document once through BeginPrint and PrintPage, and printing
            // from its toolbar runs the whole job again.
            ppvw.ShowDialog();
        }
        #endregion 打印设置部分

    }//class PrintDataGridView
}
