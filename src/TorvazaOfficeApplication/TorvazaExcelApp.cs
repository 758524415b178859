/*
 * Moves tabular data between Excel workbooks, DataTables, tab-separated text files and lists of
 * rows, driving Excel through COM interop and reading sheets through OLE DB. Reading goes through
 * ExcelToDataTable, which first resaves the workbook with text-formatted cells via Excel表格变为文本 and
 * then queries its first sheet. The text converters bind that table to a DataGridView, skip blank
 * rows, check the layout and write tab-joined lines in Encoding.Default. The TxtToExcel methods go
 * the other way: they split each text line into cells and insert rows at the top of a sheet,
 * working from the last line up. Bad input is reported in a message box, and then Environment.Exit
 * ends the whole process.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.OleDb;

namespace Torvaza.TorvazaOfficeApplication
{
    /// <summary>
    /// The static methods each start their own Excel or use OLE DB. Among the instance methods,
    /// only ExportToExcel and DataTabletoExcelkk use the xlsApp field; the TxtToExcel methods start
    /// and quit their own Excel.
    /// </summary>
    public class TorvazaExcelApp
    {
        /// <summary>
        /// Excel instance kept across calls on this object and created when null. ExportToExcel
        /// adds a new workbook to it on each call and leaves it running, so a second export writes
        /// into another workbook of the same instance.
        /// </summary>
        Excel.ApplicationClass xlsApp;
        /// <summary>
        /// Type.Missing, passed where a COM method's optional argument is left out, as for
        /// Workbooks.Add in ExportToExcel.
        /// </summary>
        object missing;

        public TorvazaExcelApp()
        {

            // The instance's Excel is started by ExportToExcel and DataTabletoExcelkk, which use
            // it; DataTabletoExcelkk quits it, ExportToExcel leaves it open and visible.
            missing = Type.Missing;
        }

        /// <summary>
        /// Opens the workbook in its own Excel and saves it as Unicode tab-separated text over
        /// txtPath. When saving to a text format, Excel writes a single sheet, the active one.
        /// </summary>
        public static void ExcelToText(string excPath, string txtPath)
        {
            Excel.Application xlsApp = null;
            xlsApp = new Excel.ApplicationClass();
            Excel.Workbook xlsBook = xlsApp.Workbooks.Open(excPath,
                Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing,
                 Type.Missing);
#pragma warning disable CS0618 // Type or member is obsolete
            // Alerts are turned off so that SaveAs to a text format and Quit run without dialogs
            // waiting for a user.
            xlsApp.DisplayAlerts = false;
#pragma warning restore CS0618 // Type or member is obsolete
            xlsApp.AlertBeforeOverwriting = false; // 覆盖txt文件时屏蔽提示
            Excel.Worksheet xlsSheet = null;
            //取得第一个Sheet
            xlsSheet = (Excel.Worksheet)xlsBook.Worksheets[1];
            //另存为文本文件
            xlsBook.SaveAs(txtPath, Excel.XlFileFormat.xlUnicodeText,
                                Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing,
                                Type.Missing, Type.Missing, Type.Missing);
            //释放句柄，否则Excel文件无法删除
            xlsSheet = null;
            xlsBook = null;
            // Quit is called without closing the workbook first. Alerts are already off, so Quit
            // does not ask to save.
            xlsApp.Quit();
            xlsApp = null;
            // The references are cleared before GC.Collect so that the collection can release
            // their COM wrappers.
            GC.Collect();
        }

        /// <summary>
        /// Reads the first sheet through ExcelToDataTable, so the workbook file is resaved first,
        /// and writes the table with ExcelOrWordToTxt, which applies the stricter layout checks and
        /// placeholders.
        /// </summary>
        public static void ExcelToTxt(string Excel文件名, string Txt文件名)//将excle转换为Txt文格式
        {
            System.Data.DataTable dt = ExcelToDataTable(Excel文件名);
            ExcelOrWordToTxt(Txt文件名, dt);
        }

        /// <summary>
        /// Reads the sheet the same way as ExcelToTxt, but hands the table and target path to
        /// TorvazaWordApp.DataTableToText and returns that call's list.
        /// </summary>
        public static List<string> ExcelToText1(string Excel文件名, string Txt文件名)//将excle转换为Txt文格式
        {
            System.Data.DataTable dt = ExcelToDataTable(Excel文件名);
            return TorvazaWordApp.DataTableToText(dt, Txt文件名);
        }

        public static void ExcelOrWordToTxt(string Txt文件名, System.Data.DataTable dt)//将Excel转换为Txt文格式
        {
            // Rows of the grid are collected here, one list of cell strings per non-blank row. A
            // row made only of #NAME markers is kept as a single joined string. Later passes pad
            // rows from the bottom up, mark #NAME rows and append every row to the text file.
            List<List<string>> Qty1 = new List<List<string>>();
            // The grid sits on a form that is never shown, which gives it a binding context so
            // that setting DataSource fills its rows from the table.
            System.Windows.Forms.Form frmTest = new System.Windows.Forms.Form();
            System.Windows.Forms.DataGridView dgvMyData = new System.Windows.Forms.DataGridView();
            frmTest.Controls.Add(dgvMyData);
            dgvMyData.DataSource = dt;
            bool ISZHZ = false;
            // The target is deleted first because each row is added later with File.AppendAllText;
            // a file left over from an earlier run would otherwise keep its old lines.
            File.Delete(Txt文件名);

            #region 判断行号是否正确
            int m_iFileLine1;
            int m_Iclo;
            m_iFileLine1 = dgvMyData.Rows.Count;//获取datagridview的总行数
            m_Iclo = dgvMyData.Columns.Count;
            #region 检查是否文本格式是否正确
            // More than 15 columns stops the program. Environment.Exit(0) ends the whole process
            // with exit code 0 once the message box closes, not just this method.
            if (m_Iclo > 15)
            {
                MessageBox.Show("取值方式错误!请检查数据格式.(列数过大！)" + m_Iclo.ToString() + "列", "提示");
                Environment.Exit(0);
            }
            // The loop stops one short of Rows.Count because, with the grid's default
            // AllowUserToAddRows, the last grid row is the empty new-row placeholder and holds no
            // table data.
            for (int m_ILineTemp = 0; m_ILineTemp < m_iFileLine1 - 1; m_ILineTemp++)//DATATABLE:行
            {
                ISZHZ = IsBlankRow(dgvMyData, m_Iclo, m_ILineTemp);//true:空行
                if (ISZHZ == false)
                {
                    // Example: cells "#NAME", "", "#NAME" give "#NAME#NAME", which is stored as a
                    // one-element row. A cell such as "#NAME?" leaves "?" after the marker is
                    // removed, so that row goes through the normal per-cell path.
                    string nameRow = GetNameErrorRow(dgvMyData, m_Iclo, m_ILineTemp);
                    if (nameRow.Trim() != "")
                    {
                        List<string> nameLine = new List<string>();
                        nameLine.Add(nameRow);
                        Qty1.Add(nameLine);
                    }
                    else
                    {
                        List<string> v = new List<string>();
                        for (int ingreIndex = 0; ingreIndex < m_Iclo; ingreIndex++)//每行按列取值
                        {
                            // Cells holding DBNull read as an empty string, since DBNull.ToString
                            // returns "". Empty table cells therefore count as blank here and in
                            // IsBlankRow.
                            string ref1 = dgvMyData.Rows[m_ILineTemp].Cells[ingreIndex].Value.ToString().Trim();
                            // Only the first cell is required. A blank first cell ends the
                            // process, while blanks in later columns are kept as empty strings for
                            // the back-fill pass.
                            if (ingreIndex == 0)
                            {
                                if (ref1.Trim() == "")
                                {
                                    MessageBox.Show("取值方式错误!请检查数据格式.(第一列数据为空！)", "提示");
                                    Environment.Exit(0);
                                }
                            }
                            v.Add(ref1);
                        }
                        Qty1.Add(v);
                    }
                }
            }
            #endregion
            #endregion

            // Fewer than three kept rows ends the process; the blank rows skipped above do not
            // count.
            if (Qty1.Count < 3)
            {
                MessageBox.Show("取值方式错误!请检查数据格式.(数据行数过少！)");
                Environment.Exit(0);
            }

            #region 从末行向上补齐空值
            // Walks from the last row up to index 1, so row 0 is never padded. It stops at the
            // first row, seen from the bottom, with #NAME in any of its first three cells, and the
            // rows above that one keep their blanks. In other rows that IsLabelRow does not take
            // as labels, blank cells become "-----" and the row is filled out to seven cells.
            // Example: A,1,,2,"" becomes A,1,-----,2,-----,-----,-----.
            for (int m_ILineTemp = Qty1.Count - 1; m_ILineTemp > 0; m_ILineTemp--)//DATATABLE:行
            {
                List<string> line = Qty1[m_ILineTemp];
                if (line[0].Contains("#NAME") || line[1].Contains("#NAME") || line[2].Contains("#NAME"))
                {
                    break;
                }
                for (int ingreIndex = 0; ingreIndex < line.Count; ingreIndex++)//每行按列取值
                {
                    // IsLabelRow is evaluated again for each cell, after earlier cells may already
                    // hold "-----", and it can change the row. For a row whose only value is in
                    // its first cell, it writes an apostrophe into the second cell. Example: A,,,
                    // becomes A,',, and stays unpadded, since the row then counts as a two-value
                    // label.
                    if (!IsLabelRow(line) && line[ingreIndex].Trim() == "")
                    {
                        line[ingreIndex] = "-----";
                    }
                }
                // Rows that already have seven or more cells get nothing added.
                for (int k = line.Count; k < 7; k++)
                {
                    if (!IsLabelRow(line))
                    {
                        line.Add("-----");
                    }
                }
            }
            #endregion

            // Every row with #NAME in its first three cells, including the one-element rows from
            // GetNameErrorRow, gets "*****" as its first cell. This runs after the back-fill, so
            // that pass still sees the markers it stops at.
            for (int m_ILineTemp = 0; m_ILineTemp < Qty1.Count; m_ILineTemp++)
            {
                List<string> line = Qty1[m_ILineTemp];
                if (line[0].Contains("#NAME") || line[1].Contains("#NAME") || line[2].Contains("#NAME"))
                {
                    line[0] = "*****";
                }
            }

            for (int mi = 0; mi < Qty1.Count; mi++)
            {
                string[] arry = Qty1[mi].ToArray();//直接转换
                // Each row becomes one line: its cells joined by tabs and ended by CRLF, in
                // Encoding.Default. The file is opened and appended to once per row.
                string temp = string.Join("\t", arry);
                File.AppendAllText(Txt文件名, temp + "\r\n"
                    , Encoding.Default);
            }
        }

        /// <summary>
        /// 将excle转换为Txt文格式
        /// </summary>
        /// <param name="Txt文件名"></param>
        /// <param name="dtExcel"></param>

        public static void ExcelOrWordToTxt1(string Txt文件名, System.Data.DataTable dtExcel)
        {
            // A lighter variant of ExcelOrWordToTxt, with no column limit, no #NAME handling and
            // no label or padding logic. Every blank cell of a non-blank row is written as
            // "-----", and other cells keep their surrounding spaces. Only an empty result stops
            // the process.
            List<List<string>> Qty1 = new List<List<string>>();
            Form frmTest = new Form();
            DataGridView dgvMyData = new System.Windows.Forms.DataGridView();
            frmTest.Controls.Add(dgvMyData);
            dgvMyData.DataSource = dtExcel;//用excle赋值
            bool iskong = false;
            File.Delete(Txt文件名);//有Txt文件，删除文件

            #region 获取行列数
            int m_iFileLine1, m_Iclo;
            m_iFileLine1 = dgvMyData.Rows.Count;
            m_Iclo = dgvMyData.Columns.Count;
            #endregion

            #region 判断行号是否正确
            // Stops one short of Rows.Count to skip the grid's new-row placeholder, as in
            // ExcelOrWordToTxt.
            for (int m_ILineTemp = 0; m_ILineTemp < m_iFileLine1 - 1; m_ILineTemp++)//DATATABLE:行
            {
                iskong = IsBlankRow(dgvMyData, m_Iclo, m_ILineTemp);
                if (iskong == false)
                {
                    List<string> v = new List<string>();
                    for (int ingreIndex = 0; ingreIndex < m_Iclo; ingreIndex++)//每行按列取值
                    {
                        string refValue = dgvMyData.Rows[m_ILineTemp].Cells[ingreIndex].Value.ToString();
                        if (refValue.Trim().Length == 0)
                        {
                            refValue = "-----";
                        }
                        if (ingreIndex == 0 && refValue.Trim() == "")
                        {
                            MessageBox.Show("取值方式错误!请检查数据格式.(请检查此行数据是否为空！)", "提示");
                            Environment.Exit(0);
                        }
                        v.Add(refValue);
                    }
                    Qty1.Add(v);
                }
            }
            #endregion

            // A table whose rows are all blank, or one with no data rows, ends the process after
            // the message.
            if (Qty1.Count == 0)
            {
                MessageBox.Show("Excel转换文件不对，配方信息为空！");
                Environment.Exit(0);
            }

            #region 向txt复制
            // Each row is written tab-joined with CRLF in Encoding.Default and appended to the
            // file deleted at the start.
            for (int mi = 0; mi < Qty1.Count; mi++)
            {
                string[] arry = Qty1[mi].ToArray();
                string temp = string.Join("\t", arry);
                //Excel转TXT写入文件功能实现
                File.AppendAllText(Txt文件名, temp + "\r\n"
                    , Encoding.Default);
            }
            #endregion
        }

        public static List<List<string>> ExcelToTxt1(string Excel文件名)
        {
            // Returns the first sheet as rows of trimmed cell strings without writing a file. It
            // runs the same checks as the first pass of ExcelOrWordToTxt, except that the limit is
            // 16 columns instead of 15 and #NAME rows get no special handling. Example: a sheet of
            // 17 columns ends the process.
            int MAXCLO = 16;//最大列数
            List<List<string>> Qty1 = new List<List<string>>();
            System.Data.DataTable dt = ExcelToDataTable(Excel文件名);
            Form frmTest = new Form();
            DataGridView dgvMyData = new System.Windows.Forms.DataGridView();
            frmTest.Controls.Add(dgvMyData);
            dgvMyData.DataSource = dt;//用excle赋值
            #region 获取列数
            bool iszh = false;
            int m_iFileLine1;//获取当前行数
            int m_Iclo;//获取当前列数
            m_iFileLine1 = dgvMyData.Rows.Count;//getmaxlinenum;
            m_Iclo = dgvMyData.Columns.Count;//getstepnum;
            if (m_Iclo > MAXCLO) //大于16列报错
            {
                MessageBox.Show("取值方式错误!请检查数据格式.(列数过大！)" + m_Iclo.ToString() + "列", "提示");
                Environment.Exit(0);
            }
            #endregion
            for (int m_ILineTemp = 0; m_ILineTemp < m_iFileLine1 - 1; m_ILineTemp++)//导入的文件--datatable:行
            {
                iszh = IsBlankRow(dgvMyData, m_Iclo, m_ILineTemp);
                if (iszh == false)
                {
                    List<string> v = new List<string>();
                    for (int ingreIndex = 0; ingreIndex < m_Iclo; ingreIndex++)//每行按列取值
                    {
                        string ref1 = dgvMyData.Rows[m_ILineTemp].Cells[ingreIndex].Value.ToString().Trim();
                        if (ingreIndex == 0)
                        {
                            if (ref1.Trim() == "")
                            {
                                MessageBox.Show("取值方式错误!请检查数据格式.(第一列数据为空！)", "提示");
                                Environment.Exit(0);
                            }
                        }
                        v.Add(ref1);
                    }
                    Qty1.Add(v);
                }
            }
            return Qty1;
        }

        /// <summary>
        /// A row is blank when its first columnCount cells, trimmed and concatenated, give an empty
        /// string. The grid is passed as object and cast to DataGridView, so any other argument
        /// throws InvalidCastException.
        /// </summary>
        static bool IsBlankRow(object grid, int columnCount, int rowIndex)
        {
            string refValue = "";
            int iingre;
            bool iskong;
            for (iingre = 0; iingre < columnCount; iingre++)
            {
                refValue = refValue + ((DataGridView)grid).Rows[rowIndex].Cells[iingre].Value.ToString().Trim();
            }
            iskong = false;
            refValue = refValue.Trim();
            if (refValue.Length < 1)
            {
                iskong = true;
            }
            return iskong;
        }

        /// <summary>
        /// Returns the row's cells, trimmed and concatenated, when that text contains #NAME and
        /// nothing else; otherwise it returns an empty string. Example: "#NAME" and "#NAME" give
        /// "#NAME#NAME", while "#NAME" and "x" give "".
        /// </summary>
        static string GetNameErrorRow(object grid, int columnCount, int rowIndex)
        {
            string s = "";
            int p;
            string temp;
            for (p = 0; p < columnCount; p++)
            {
                s += ((DataGridView)grid).Rows[rowIndex].Cells[p].Value.ToString().Trim();
            }
            string rest = s.Replace("#NAME", "");
            if (s.Trim().Contains("#NAME") && rest.Trim() == "")
            {
                temp = s;
            }
            else
            {
                temp = "";
            }

            return temp;
        }

        /// <summary>
        /// Counts the non-blank cells. Exactly two count as a label only when they are the first
        /// two cells. Exactly one counts as a label wherever it is, and when that one is the first
        /// cell an apostrophe is written into the second cell, changing the caller's list. Any
        /// other count returns false. Example: A,B,, is a label, while A,,C is not.
        /// </summary>
        static bool IsLabelRow(List<string> a)//iszh = true--自动
        {
            string s = "";
            List<string> list = new List<string>();
            int i = 0;
            for (i = 0; i < a.Count; i++)
            {
                if (a[i].Trim() != "")
                {
                    list.Add(s);
                }
            }
            if (list.Count == 2)
            {
                if (a[0].Trim() != "" && a[1].Trim() != "")
                {
                    return true;
                }
            }
            else if (list.Count == 1)
            {
                if (a[0].Trim() != "" && a[1].Trim() == "")
                {
                    a[1] = "'";
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the workbook in its own Excel, sets every cell of the first sheet to the text
        /// number format, saves the workbook over the original file and returns that sheet's name.
        /// Every read through ExcelToDataTable therefore changes the source file on disk.
        /// </summary>
        public static string Excel表格变为文本(string filepath)
        {
            Excel.Application app = null;
            Excel.Workbook workbook = null;
            Excel.Worksheet worksheet = null;
            app = new Excel.ApplicationClass();
            workbook = app.Workbooks.Open(filepath, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
            worksheet = (Excel.Worksheet)workbook.Sheets[1];
            // "@" is Excel's text number format; it is applied to the whole first sheet.
            worksheet.Cells.NumberFormat = "@";
#pragma warning disable CS0618 // Type or member is obsolete
            // With alerts off, Save and Close go ahead without prompts.
            app.DisplayAlerts = false;
#pragma warning restore CS0618 // Type or member is obsolete
            workbook.Save();
            string 表名 = worksheet.Name;
            worksheet = null;
            workbook.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing);
            workbook = null;
            app.Quit();
            app = null;
            return 表名;
        }

        /// <summary>
        /// 采用OLEDB方式将Excel数据导入到数据表中
        /// OLEDB是object linking and embedded database的缩写. 即ole对象的链接与嵌入数据库
        /// </summary>
        /// <param name="Excel文件名">要导入数据的Excel文件的路径+文件名</param>
        /// <returns>导入数据后的数据表</returns>
        public static System.Data.DataTable ExcelToDataTable(string Excel文件名)
        {
            // The workbook is rewritten first with every cell set to text format. This is done so
            // the OLE DB driver reads numbers the way they appear instead of guessing column
            // types. It also gives the first sheet's name, which the provider's list of tables
            // (sorted by name, named ranges among them) does not tell.
            string 第一表 = Excel表格变为文本(Excel文件名) + "$";
            //1. 连接字符串
            string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;" + "data source=" + Excel文件名 + ";Extended Properties='Excel 8.0;HDR=YES;IMEX=1;'"; //此连接只能操作Excel2007之前(.xls)文件
            // Unlike the Jet string, the ACE string sets HDR=NO. When the read falls through to
            // ACE, the sheet's first row therefore comes back as a data row, and the provider
            // names the columns F1, F2 and so on.
            string strConnAce = "Provider=Microsoft.ACE.OLEDB.12.0;" + "Data Source=" + Excel文件名 + ";" + "Extended Properties='Excel 8.0;HDR=NO;IMEX=1;'"; //此连接可以操作.xls与.xlsx文件 (支持Excel2003 和 Excel2007 的连接字符串)
            //备注： "HDR=Yes;"是说Excel文件的第一行是列名而不是数据，"HDR=No;"正好与前面的相反。
            //"Imex=1 "    如果列中的数据类型不一致，使用"Imex=1"可必免数据类型冲突。
            String sheetName = "";
            //2. 建立Excel数据库连接
            DataSet DataSetTemp = new System.Data.DataSet();
            // Jet is tried first, and any exception, whether from opening or from Fill, moves on
            // to ACE. If ACE fails as well, the process ends. Jet with Excel 8.0 reads only .xls
            // files, so .xlsx input always reaches the ACE branch.
            try //因为相应版本的Excel文件 搭配 相应版本的驱动 才能使用，所以需要对其行异常处理
            {
                OleDbConnection Conn = new OleDbConnection(strConn);
                try
                {
                    // Conn only tests that the provider can open the file. The adapter is given
                    // the connection string, not Conn, and opens its own connection for Fill.
                    Conn.Open();
                    sheetName = 第一表;   //取第一个工作表
                    //4. 查询该表格工作簿的数据并填充到数据集中
                    string strExcel = "select * from  [" + sheetName.Replace("]", "]]") + "]";
                    OleDbDataAdapter MyData = new OleDbDataAdapter(strExcel, strConn);
                    MyData.Fill(DataSetTemp, sheetName);
                    //5. 关闭连接
                    Conn.Close();
                }
                finally
                {
                    if (Conn != null)
                    {
                        Conn.Dispose();
                    }
                }
            }
            catch
            {
                try //因为相应版本的Excel文件 搭配 相应版本的驱动 才能使用，所以需要对其行异常处理
                {
                    //3. 建立Excel数据库连接
                    OleDbConnection Conn = new OleDbConnection(strConnAce);
                    try
                    {
                        Conn.Open();
                        sheetName = 第一表;   //取第一个工作表
                        //5. 查询该表格工作簿的数据并填充到数据集中
                        string strExcel = "select * from  [" + sheetName.Replace("]", "]]") + "]";
                        OleDbDataAdapter MyData = new System.Data.OleDb.OleDbDataAdapter(strExcel, strConnAce);
                        MyData.Fill(DataSetTemp, sheetName);
                        //6. 关闭连接
                        Conn.Close();
                    }
                    finally
                    {
                        if (Conn != null)
                        {
                            Conn.Dispose();
                        }
                    }
                }
                catch
                {
                    MessageBox.Show(Excel文件名 + "无法查询。可能存在以下原因\n1)数据格式有误\n2)数据可能被修改");
                    Environment.Exit(0);
                }
            }
            // Fill stored the rows under sheetName, so the same key returns them here.
            return DataSetTemp.Tables[sheetName];
        }

        /// <summary>
        /// Overload taking a target path: it reads the first sheet and writes it under
        /// ExcelOrWordToTxt1's lighter rules.
        /// </summary>
        public static void ExcelToTxt1(string Excel文件名, string Txt文件名)
        {
            System.Data.DataTable dt = ExcelToDataTable(Excel文件名);
            ExcelOrWordToTxt1(Txt文件名, dt);
        }

        /// <summary>
        /// 将txt文本逐行写入新建的Excel并另存
        /// </summary>
        /// <param name="pathTxt">txt文件名</param>
        /// <param name="pathExcel">Excel文件名</param>
        public void TxtToExcelNew(string pathTxt, string pathExcel)
        {
            // These tokens act as field separators in Split: the tab between fields, and error
            // markers and these quote characters, which are dropped so the text around them
            // becomes separate cells.
            string[] PartName = { "\t", "#NAME", "#REF", "#N/A", "#NULL", "‘", "”", "..." };
            // The column index is used only for the cell given the text format below, so only
            // column A of each inserted row is formatted as text.
            int columnIndex = 1;
            // This reader is opened only to read a first line that is never used, and is closed
            // so the text file can be written again.
            StreamReader reader = new StreamReader(pathTxt);
            string firstLine = reader.ReadLine();
            reader.Close();
            object missingValue = Type.Missing;
            Excel.ApplicationClass excelApp = new Excel.ApplicationClass();
            excelApp.Application.Workbooks.Add(true);
            Excel.Workbook xlsBook = excelApp.ActiveWorkbook;
            Excel.Worksheet xlsSheet = (Excel.Worksheet)xlsBook.ActiveSheet;
            List<string> lines = new List<string>();
            // Lines are read with Encoding.Default, the encoding that the text writers in this
            // class use.
            string[] allLines = File.ReadAllLines(pathTxt, Encoding.Default);
            foreach (string line in allLines)
            {
                lines.Add(line);
            }
            // Each line is written into row 1 after a fresh row is inserted there, which pushes
            // earlier rows down. Working from the last line up leaves the sheet in file order.
            // Example: lines L1, L2, L3 are written as L3, then L2 above it, then L1 on top.
            for (int lineIndex = lines.Count - 1; lineIndex >= 0; lineIndex--)//从末行往上逐行插入
            {
                // RemoveEmptyEntries drops empty fields, so text after an empty field moves one
                // column left. Fields holding the "-----" placeholder survive the split and become
                // empty cells in place. Example: A, tab, tab, B gives cells A,B, while A, tab,
                // -----, tab, B gives A, empty, B.
                string[] ziduanArray = lines[lineIndex].Split(PartName, StringSplitOptions.RemoveEmptyEntries);
                ziduanArray = ziduanArray.Select(p => p.Replace("-----", "")).ToArray();
                ((Excel.Range)xlsSheet.Rows[1, Type.Missing]).Insert(Type.Missing, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                Excel.Range range = xlsSheet.get_Range(xlsSheet.Cells[1, columnIndex], xlsSheet.Cells[1, columnIndex]);
                range.NumberFormatLocal = "@";
                for (int k = 0; k < ziduanArray.Length; k++)
                {
                    // Cells are written one at a time in row 1, from column 1 on; a line with no
                    // fields leaves the inserted row empty.
                    xlsSheet.Cells[1, k + 1] = ziduanArray[k];
                }
            }
            // SaveCopyAs writes the file at pathExcel, and Close(false) then discards the workbook
            // unsaved, so Quit does not ask to save it.
            xlsBook.SaveCopyAs(pathExcel);
            xlsBook.Close(false, missingValue, missingValue);
            excelApp.Quit();
        }

        /// <summary>
        /// 以已有Excel为模板，将txt文本逐行写入后另存
        /// </summary>
        /// <param name="pathTxt">txt文件名</param>
        /// <param name="pathExcel">Excel文件名</param>
        public void TxtToExcelAdd(string pathTxt, string pathExcel)
        {
            // Uses the same line splitting and top-row insertion as TxtToExcelNew, but on a
            // workbook created from the file at pathExcel. The text lines therefore end up above
            // that file's existing content on its first sheet.
            string[] PartName = { "\t", "#NAME", "#REF", "#N/A", "#NULL", "‘", "”", "..." };
            int columnIndex = 1;
            List<string> lines = new List<string>();
            string[] allLines = File.ReadAllLines(pathTxt, Encoding.Default);
            foreach (string line in allLines)
            {
                lines.Add(line);
            }
            Excel.Application excelApp = new Excel.ApplicationClass();
            Excel.Workbooks xlsBooks = excelApp.Workbooks;
            // Workbooks.Add with a file name creates a new workbook based on that file, leaving
            // the file itself closed.
            Excel._Workbook xlsBook = xlsBooks.Add(pathExcel);
            object missingValue = Type.Missing;
            Excel.Sheets xlsSheets = xlsBook.Sheets;
            Excel._Worksheet xlsSheet = (Excel._Worksheet)xlsSheets.get_Item(1);
            for (int lineIndex = lines.Count - 1; lineIndex >= 0; lineIndex--)//从末行往上逐行插入
            {
                string[] ziduanArray = lines[lineIndex].Split(PartName, StringSplitOptions.RemoveEmptyEntries);
                ziduanArray = ziduanArray.Select(p => p.Replace("-----", "")).ToArray();
                ((Excel.Range)xlsSheet.Rows[1, Type.Missing]).Insert(Type.Missing, Excel.XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
                Excel.Range range = xlsSheet.get_Range(xlsSheet.Cells[1, columnIndex], xlsSheet.Cells[1, columnIndex]);
                range.NumberFormatLocal = "@";
                for (int k = 0; k < ziduanArray.Length; k++)
                {
                    xlsSheet.Cells[1, k + 1] = ziduanArray[k];
                }
            }
#pragma warning disable CS0618 // Type or member is obsolete
            // Alerts and overwrite warnings are turned off because SaveAs writes back to
            // pathExcel, the file the workbook was created from, which already exists.
            excelApp.DisplayAlerts = false;
#pragma warning restore CS0618 // Type or member is obsolete
            excelApp.AlertBeforeOverwriting = false;
            xlsBook.SaveAs(pathExcel, missingValue, missingValue, missingValue, missingValue, missingValue,
                Excel.XlSaveAsAccessMode.xlNoChange, missingValue, missingValue, missingValue, missingValue, missingValue);
            excelApp.Quit();
            excelApp = null;
            GC.Collect();
        }

        /// <summary>
        /// 将txt文本转换为同名Excel
        /// </summary>
        /// <param name="pathTxt">txt文件名</param>
        /// <returns>Excel文件名</returns>
        public string TxtToExcelNew(string pathTxt)
        {
            // The file's extension, whatever its case, becomes ".xls", so the text file is never
            // the one written.
            string pathExcel = Path.ChangeExtension(pathTxt, ".xls");
            TxtToExcelNew(pathTxt, pathExcel);
            return pathExcel;
        }

        /// <summary>
        /// True when exactly two entries are non-blank after trimming, wherever they are. The
        /// values added to the list only serve as a count.
        /// </summary>
        static bool HasTwoValues(List<string> a)
        {
            string s = "";
            List<string> list = new List<string>();
            int i = 0;
            for (i = 0; i < a.Count; i++)
            {
                if (a[i].Trim() != "")
                {
                    list.Add(s);
                }
            }
            if (list.Count == 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same count as HasTwoValues, but over the cells of a DataGridViewRow passed as object,
        /// reading each cell's Value as trimmed text.
        /// </summary>
        static bool HasTwoCells(object row)
        {
            string s = "";
            List<string> list = new List<string>();
            int i;
            bool iskong;
            DataGridViewCellCollection cells = ((DataGridViewRow)row).Cells;
            for (i = 0; i < cells.Count; i++)
            {
                s = cells[i].Value.ToString().Trim();
                if (s.Trim() != "")
                {
                    list.Add(s);
                }
            }
            if (list.Count == 2)
            {
                iskong = true;
            }
            else
            {
                iskong = false;
            }

            return iskong;
        }

        /// <summary>
        /// 导出excel
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="xlsxFileName">完整路径文件名</param>
        public void ExportToExcel(DataSet ds, string xlsxFileName)
        {
            bool flag;
            object filemiss;
            // When the DataSet has no tables, nothing is exported: a message is shown instead and
            // Excel is not started.
            flag = ds.Tables.Count != 0;
            if (flag)
            {
                filemiss = xlsxFileName;
                // Reuses the instance's Excel if one is held. The new workbook becomes the active
                // one, which is where xlsApp.Cells writes.
                if (xlsApp == null) xlsApp = new Excel.ApplicationClass();
                xlsApp.Application.Workbooks.Add(missing); //新建一个Excel文件
                try
                {
                    int r = 0;
                    for (int j = 0; j < ds.Tables.Count; j++)
                    {
                        int rowCount = ds.Tables[j].Rows.Count; //数据行数      
                        int colCount = ds.Tables[j].Columns.Count;//数据列数
                        // Each table gets a header row of column names at row r+2 and its data
                        // from row r+3, starting in column A. Example: a first table with 5 rows
                        // puts headers in row 2 and data in rows 3 to 7, then moves r to 9, so the
                        // second table's headers land in row 11.
                        for (int m = 0; m < colCount; m++)    //添加列名
                        {
                            xlsApp.Cells[r + 2, 1 + m] = ds.Tables[j].Columns[m].ColumnName;
                        }
                        for (int i = 0; i < rowCount; i++)
                        {
                            for (int k = 0; k < colCount; k++)
                            {
                                // The leading apostrophe makes Excel store the value as text, so
                                // strings such as 001 keep their zeros. The apostrophe is not
                                // shown in the cell.
                                xlsApp.Cells[r + 3 + i, 1 + k] = "'" + ds.Tables[j].Rows[i][k].ToString();   //添加数据
                            }
                        }

                        r = r + rowCount + 4;       //空四行
                    }

                    // SaveCopyAs writes the file whether or not it already exists.
                    xlsApp.ActiveWorkbook.SaveCopyAs(filemiss); //保存文件        
                    // Excel is made visible and left running with the workbook open; this method
                    // does not quit it.
                    xlsApp.Visible = true;
                }
                catch (Exception Ex)
                {
                    // An error during writing or saving only shows its message; the Excel instance
                    // and its workbook stay open.
                    MessageBox.Show("导出Excel出错：" + Ex.Message);
                }
            }
            else
            {
                MessageBox.Show("没有要导出的数据!");    //弹出提示
            }
        }

        /// <summary>
        /// 将DataTable数据导入到excel中
        /// </summary>
        /// <param name="tmpDataTable">要导入的数据</param>
        /// <param name="strFileName">导出后的excel文件名</param>
        public void DataTabletoExcelkk(System.Data.DataTable tmpDataTable, string strFileName)
        {
            // A null table returns without starting Excel, while a table with no rows still gets a
            // header-only workbook.
            if (tmpDataTable == null)
            {
                return;
            }
            int rowNum = tmpDataTable.Rows.Count;
            int columnNum = tmpDataTable.Columns.Count;
            int columnIndex = 0;
            if (xlsApp == null) xlsApp = new Excel.ApplicationClass();
            // These settings change the shared Excel instance: alerts stay on while writing, and
            // the new workbook gets a single sheet.
            xlsApp.DefaultFilePath = "";
            xlsApp.DisplayAlerts = true;
            xlsApp.SheetsInNewWorkbook = 1;
            Excel.Workbook xlWorkbook = xlsApp.Workbooks.Add(true);
            Excel.Worksheet xlWorksheet = (Excel.Worksheet)xlWorkbook.Worksheets[1];
            int colCount = tmpDataTable.Columns.Count;//列数
            // The header range runs from A1 to the letter NumToExeclRowStr gives for the column
            // count. Example: 3 columns select A1:C1, and 28 columns select A1:AB1.
            Excel.Range range = xlWorksheet.get_Range("A1", NumToExeclRowStr(colCount) + "1");//选中是几列就是几
            // One array is reused for the header and every data row, and assigning it to Value2
            // writes a whole row in one call.
            object[] objData = new object[colCount];
            foreach (DataColumn column in tmpDataTable.Columns)
            {
                objData[columnIndex] = column.ColumnName;
                columnIndex++;
            }
            range.Value2 = objData;
            for (int i = 0; i < rowNum; i++)
            {
                columnIndex = 0;
                for (int j = 0; j < columnNum; j++)
                {
                    objData[columnIndex] = tmpDataTable.Rows[i][j].ToString();
                    columnIndex++;
                }
                // Data row i goes to sheet row i+2, below the header. Example: i=0 fills row 2
                // from A to the last column letter.
                range = xlWorksheet.get_Range("A" + (i + 2).ToString(), NumToExeclRowStr(colCount) + (i + 2).ToString());
                range.Value2 = objData;
            }
            // range now holds the last row written, or the header when there are no rows. Its
            // EntireColumn covers all of its columns, so each used column is auto-fitted.
            range.EntireColumn.AutoFit();
            // SaveCopyAs writes the file. Alerts are then turned off so that Quit does not ask to
            // save the workbook, which stays unsaved.
            xlWorkbook.SaveCopyAs(strFileName);
            xlWorksheet = null;
            xlWorkbook = null;
            xlsApp.DisplayAlerts = false;
            xlsApp.Quit();
            // After Quit the shared application field is set to null, so a later call on this
            // instance starts a new Excel.
            xlsApp = null;
            GC.Collect();  // 强行销毁 
        }

        /// <summary>
        /// 根据指定列索引确定Excel列名
        /// </summary>
        /// <param name="Num"></param>
        /// <returns></returns>
        public string NumTochr(int Num)
        {
            int asciiCode;
            char tempcho;
            string rel;
            // Adding 64 maps 1 to A through 26 to Z.
            asciiCode = 64 + Num;
            tempcho = (char)asciiCode;
            rel = tempcho.ToString();

            return rel;
        }

        public string NumToExeclRowStr(int Num)
        {
            int a, b;
            bool isdoubal;
            string temp;
            // Up to 26 columns give one letter. From 27 on, a is the number of full 26-column
            // blocks before the column and b is the position within its block, from 1 to 26.
            // Examples: 27 gives a=1, b=1, AA; 52 gives a=1, b=26, AZ; 53 gives a=2, b=1, BA; 702
            // gives a=26, b=26, ZZ.
            isdoubal = Num < 27;
            if (isdoubal)
            {
                temp = NumTochr(Num);
            }
            else
            {
                a = (Num - 1) / 26;
                b = Num - a * 26;
                temp = NumTochr(a) + NumTochr(b);
            }

            return temp;
        }
    }
}
