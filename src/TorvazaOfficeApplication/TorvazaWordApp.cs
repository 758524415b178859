using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace Torvaza.TorvazaOfficeApplication
{
    public class TorvazaWordApp
    {
        Word.ApplicationClass wordApp;
        object missing;

        public TorvazaWordApp()
        {
            // Each instance starts its own Word; DataSetToTable quits it when the document is saved.
            wordApp = new Word.ApplicationClass();
            missing = Type.Missing;
        }

        /// <summary>
        /// DataTable写成文本文件：首行为列名，其余每行一条记录，字段间用","分隔
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="文本文件名">文本文件名</param>
        /// <returns>写入的各行</returns>
        public static List<string> DataTableToText(DataTable dt, string 文本文件名)
        {
            List<string> dataList = new List<string>();
            dataList.Add(string.Join(",", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow dr in dt.Rows)
            {
                dataList.Add(string.Join(",", dr.ItemArray.Select(v => v.ToString())));
            }
            File.WriteAllLines(文本文件名, dataList, Encoding.Default);
            return dataList;
        }

        /// <summary>
        /// DataSet中的每个表写入Word文档的一个表格（首行为列名），表格间空一段，保存后退出Word
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="docx文件名">完整路径文件名</param>
        public void DataSetToTable(DataSet ds, string docx文件名)
        {
            Word.Document doc = wordApp.Documents.Add(ref missing, ref missing, ref missing, ref missing);
            try
            {
                foreach (DataTable dt in ds.Tables)
                {
                    Word.Table tab = doc.Tables.Add(doc.Paragraphs.Last.Range, dt.Rows.Count + 1, dt.Columns.Count, ref missing, ref missing);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        tab.Cell(1, j + 1).Range.Text = dt.Columns[j].ColumnName;
                    }
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            tab.Cell(i + 2, j + 1).Range.Text = dt.Rows[i][j].ToString();
                        }
                    }
                    doc.Paragraphs.Add(ref missing);
                }
                object fileName = docx文件名;
                doc.SaveAs(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                doc.Close(ref missing, ref missing, ref missing);
            }
            finally
            {
                wordApp.Quit(ref missing, ref missing, ref missing);
            }
        }

        /// <summary>
        /// 导出Word
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="docx文件名">完整路径文件名</param>
        public void ExportToWord(DataSet ds, string docx文件名)
        {
            if (ds.Tables.Count == 0)
            {
                MessageBox.Show("没有要导出的数据!");
                return;
            }
            try
            {
                DataSetToTable(ds, docx文件名);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("导出Word出错：" + Ex.Message);
            }
        }
    }
}
