/*
 * Wraps one Word automation session. The constructor starts Word, and NewDoc creates the document
 * that most other methods read, select or edit. Quit or CloseFile ends the session. The Insert
 * methods type at Word's current selection, so SelectRange calls decide where later text, blank
 * paragraphs or tables land. The read methods return text, tables, ranges and fonts taken from the
 * document's paragraph and table collections, which Word numbers from 1. wordDoc stays null until
 * NewDoc has run.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using System.Data;

namespace Office
{
    /// <summary>
    /// WORD操作类
    /// </summary>
    public class OperWord
    {
        #region 变量声明

        /// <summary>
        /// The Word instance this object owns. Quit sets it to null, after which any method that
        /// touches it throws NullReferenceException.
        /// </summary>
        private Microsoft.Office.Interop.Word.ApplicationClass wordApp;
        /// <summary>
        /// The document from the most recent NewDoc. Calling NewDoc again replaces this reference
        /// without closing the earlier document.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document wordDoc;
        /// <summary>
        /// The range most recently set by SelectRange or TableLocation; each of those calls
        /// overwrites what the other stored.
        /// </summary>
        private Microsoft.Office.Interop.Word.Range docRan;
        private Microsoft.Office.Interop.Word.Selection selRan;

        /// <summary>
        /// Passed by ref wherever an optional COM parameter should take Word's default; Pages and
        /// Replace both use it.
        /// </summary>
        private object nullobj = System.Reflection.Missing.Value;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public OperWord()
        {
            // Each OperWord starts its own Word process through COM, which stays running until
            // Quit or CloseFile with a nonzero type.
            wordApp = new ApplicationClass();
        }

        #endregion

        #region 断点选择

        /// <summary>
        /// 选择断点
        /// </summary>
        /// <param name="para">第几段</param>
        public void SelectRange(int para)
        {
            // Paragraph numbers start at 1, so SelectRange(1) selects the first paragraph; later
            // Insert calls then act on this selection.
            docRan = wordDoc.Paragraphs[para].Range;
            this.docRan.Select();
        }

        /// <summary>
        /// 计算页数
        /// </summary>
        /// <returns></returns>
        public int Pages()
        {
            // Asks Word for the page count, leaving the footnote and endnote option at its
            // default.
            return wordDoc.ComputeStatistics(WdStatistic.wdStatisticPages, ref nullobj);
        }

        /// <summary>
        /// 替换文本
        /// </summary>
        /// <param name="strOldText">查找内容</param>
        /// <param name="strNewRange">新内容</param>
        /// <returns></returns>
        public bool Replace(string strOldText, object strNewRange)
        {
            bool returnValue;
            object oMatchCase;
            object oReplace;
            object oFindText;
            object oReplaceWith;

            wordDoc.Content.Find.Text = strOldText;
            oFindText = strOldText;
            oReplaceWith = strNewRange;
            oMatchCase = true;
            // With wdReplaceAll and match case on, one Execute replaces every case-exact match:
            // "Abc" is replaced, "abc" is left alone.
            oReplace = WdReplace.wdReplaceAll;
            wordDoc.Content.Find.ClearFormatting();

            //先判断要替换的文本是否存在
            if (wordDoc.Content.Find.Execute(ref oFindText, ref oMatchCase, ref nullobj, ref nullobj, ref nullobj, ref nullobj, ref nullobj, ref nullobj, ref nullobj, ref oReplaceWith, ref oReplace, ref nullobj, ref nullobj, ref nullobj, ref nullobj))
            {
                // Execute returns true when at least one match was found, and by then all matches
                // have already been replaced.
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// 选择断点
        /// </summary>
        /// <param name="para">第几段</param>
        /// <param name="Sentences">第几句</param>
        public void SelectRange(int para, int Sentences)
        {
            // Sentences are numbered from 1 within the paragraph, so SelectRange(2, 3) selects the
            // third sentence of the second paragraph.
            docRan = wordDoc.Paragraphs[para].Range.Sentences[Sentences];
            this.docRan.Select();
        }

        /// <summary>
        /// 选择断点
        /// </summary>
        /// <param name="Stat">开始记录</param>
        /// <param name="End">结束记录</param>
        /// <param name="flag">是否选中</param>
        public void SelectRange(object Stat, object End, bool flag)
        {
            // When flag is false nothing is selected and docRan keeps its earlier value.
            if (flag)
            {
                // Stat and End are character positions counted from 0, so Stat 0 and End 10 covers
                // the first ten characters.
                docRan = ((_Document)wordDoc).Range(ref Stat, ref End);
                this.docRan.Select();
            }
        }

        #endregion 

        #region 基础方法

        /// <summary>
        /// 新建
        /// </summary>
        public void NewDoc()
        {
            object dotNormalObject = System.Reflection.Missing.Value;
            // Passing Missing as the template bases the new document on Word's Normal template;
            // the result becomes wordDoc.
            wordDoc = wordApp.Documents.Add(ref dotNormalObject, ref dotNormalObject, ref dotNormalObject, ref dotNormalObject);
            ((_Document)wordDoc).Activate();
        }

        /// <summary>
        /// 指定模板的新建
        /// </summary>
        /// <param name="FileName">文件路径</param>
        public void NewDoc(string FileName)
        {
            object Nothing = System.Reflection.Missing.Value;
            object Visible = true;
            object Template = FileName;
            // FileName is used as a template, so a new document is created from it rather than the
            // file itself being opened for editing.
            wordDoc = wordApp.Documents.Add(ref Template, ref Nothing, ref Nothing, ref Visible);
            ((_Document)wordDoc).Activate();
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="SaveType">保存类型</param>
        public void Quit(int SaveType)
        {
            object Nothing = System.Type.Missing;
            object saveType = WdSaveOptions.wdPromptToSaveChanges;
            // 0 saves changes, 1 prompts and 2 discards; any other number keeps the prompt option
            // set above.
            switch (SaveType)
            {
                case 0:
                    saveType = WdSaveOptions.wdSaveChanges;
                    break;
                case 1:
                    saveType = WdSaveOptions.wdPromptToSaveChanges;
                    break;
                case 2:
                    saveType = WdSaveOptions.wdDoNotSaveChanges;
                    break;
            }

            // Quitting closes every document in this Word instance using the chosen save option.
            wordApp.Quit(ref saveType, ref Nothing, ref Nothing);
            wordApp = null;
        }

        /// <summary>
        /// 关闭文件
        /// </summary>
        /// <param name="type">方式</param>
        public void CloseFile(int type)
        {
            // Both branches discard unsaved changes. Type 0 closes every open document but leaves
            // Word running; any other value closes only wordDoc and then quits Word.
            object closeType = WdSaveOptions.wdDoNotSaveChanges;
            object Nothing = System.Type.Missing;
            if (type == 0)
            {
                wordApp.Documents.Close(ref closeType, ref Nothing, ref Nothing);
            }
            else
            {
                ((_Document)wordDoc).Close(ref closeType, ref Nothing, ref Nothing);
                // Quit(2) also sets wordApp to null, so this object cannot be used afterwards.
                this.Quit(2);
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns>结果</returns>
        public string SaveFile(string FileName)
        {
            object oFileName;
            object oMissing;
            string result;

            oFileName = FileName;
            oMissing = System.Type.Missing;
            try
            {
                // Only the file name is given, so the format and the other options take Word's
                // defaults.
                wordDoc.SaveAs(ref oFileName, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            }
            catch (System.Exception e)
            {
                // Failures come back as the exception message instead of being thrown; an empty
                // string means the save succeeded.
                result = e.Message;
                return result;
            }
            result = "";

            return result;
        }

        #endregion

        #region 插入数据集中的数据(表格) 插入字符串数据

        /// <summary>
        /// 插入字符串数据
        /// </summary>
        public void Insert()
        {
            // Inserts a paragraph mark at the selection, which starts a new line.
            wordApp.Selection.TypeParagraph();
        }

        /// <summary>
        /// 插入字符串数据
        /// </summary>
        /// <param name="lines">增加空白行</param>
        public void Insert(int lines)
        {
            int i;

            // A lines value of zero or less inserts nothing.
            for (i = 0; i < lines; i++)
            {
                wordApp.Selection.TypeParagraph();
            }
        }

        /// <summary>
        /// 插入字符串数据
        /// </summary>
        /// <param name="text">字符串</param>
        public void Insert(string text)
        {
            wordApp.Selection.TypeText(text);
        }

        /// <summary>
        /// 插入数据集中的数据(表格)
        /// </summary>
        /// <param name="table">数据集表格</param>
        public void Insert(DataTable table)
        {
            Microsoft.Office.Interop.Word.Table tab;
            int Rows;
            int Cols;
            object oMissing;

            oMissing = System.Type.Missing;
            Rows = table.Rows.Count;
            Cols = table.Columns.Count;
            // The table is placed at the current selection, with one Word row for each DataRow;
            // column names are not written as a header row.
            tab = wordDoc.Tables.Add(wordApp.Selection.Range, Rows, Cols, ref oMissing, ref oMissing);

            for (int i = 1; i <= table.Rows.Count; i++)
            {
                for (int j = 1; j <= table.Columns.Count; j++)
                {
                    // Word cells are numbered from 1 while DataRow items start at 0, so cell (1,1)
                    // takes row 0, column 0. A DBNull value becomes an empty string, and each cell
                    // costs a separate COM call.
                    tab.Cell(i, j).Range.Text = table.Rows[i - 1].ItemArray[j - 1].ToString();
                }
            }
        }

        #endregion

        #region 读取段落

        /// <summary>
        /// 读取段落
        /// </summary>
        /// <param name="ParaCount">段落数</param>
        /// <param name="ReadOnly">只读</param>
        /// <returns>读取的字符串</returns>
        public string Read(int ParaCount, bool ReadOnly)
        {
            // The returned text includes the paragraph's closing paragraph mark.
            return wordDoc.Paragraphs[ParaCount].Range.Text;
        }

        /// <summary>
        /// 读取段落
        /// </summary>
        /// <param name="Start">开始</param>
        /// <param name="End">结束</param>
        /// <returns>读片段</returns>
        public string Read(int Start, int End)
        {
            object _Start;
            object _End;
            string chr;

            _Start = Start;
            _End = End;
            chr = "";

            // The range starts at Start and stops before End, so Read(0, 5) returns the first five
            // characters.
            chr = Convert.ToString(((_Document)wordDoc).Range(ref _Start, ref _End).Text);

            return chr;
        }

        /// <summary>
        /// 读取表格位置
        /// </summary>
        /// <param name="TableIndex">表格下标</param>
        /// <returns>位置</returns>
        public Microsoft.Office.Interop.Word.Range TableLocation(int TableIndex)
        {
            // The table's range is also stored in docRan, replacing any range that SelectRange
            // stored there.
            docRan = wordDoc.Tables[TableIndex].Range;
            return docRan;
        }

        /// <summary>
        /// 表格个数
        /// </summary>
        /// <returns>个数</returns>
        public int TableCount()
        {
            return wordDoc.Tables.Count;
        }

        /// <summary>
        /// 读取表格
        /// </summary>
        /// <param name="TableIndex">表格下标</param>
        /// <returns>读取的表格</returns>
        public Microsoft.Office.Interop.Word.Table Read(int TableIndex)
        {
            // Table numbers start at 1, and the count comes from TableCount.
            return wordDoc.Tables[TableIndex];
        }

        /// <summary>
        /// 读取段落位置
        /// </summary>
        /// <param name="ParaIndex">段落下标</param>
        /// <returns>段落位置</returns>
        public Microsoft.Office.Interop.Word.Range ParagraphLocation(int ParaIndex)
        {
            // Returns Word's live range for the paragraph, so changes made through it edit the
            // document.
            return wordDoc.Paragraphs[ParaIndex].Range;
        }

        /// <summary>
        /// 读取段落个数
        /// </summary>
        /// <returns>个数</returns>
        public int ParagraphCount()
        {
            return wordDoc.Paragraphs.Count;
        }


        /// <summary>
        /// 读取段落内容
        /// </summary>
        /// <param name="ParaIndex">段落下标</param>
        /// <returns>段落内容</returns>
        public string ParagraphText(int ParaIndex)
        {
            return wordDoc.Paragraphs[ParaIndex].Range.Text;
        }

        /// <summary>
        /// 读取段落字体
        /// </summary>
        /// <param name="ParaIndex">段落下标</param>
        /// <returns>字体</returns>
        public Microsoft.Office.Interop.Word.Font ParagraphFont(int ParaIndex)
        {
            // The returned Font is live, so setting its properties reformats the paragraph.
            return wordDoc.Paragraphs[ParaIndex].Range.Font;
        }

        #endregion
    }
}
