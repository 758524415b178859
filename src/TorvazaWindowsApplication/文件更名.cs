/*
 * Renames every file in a folder to a name that String.Format builds from a template and a 1-based
 * counter, keeping each file's directory and extension. The parameterless, bool and bool-plus-name
 * overloads build a template and pass it to the overload that shows a FolderBrowserDialog. That
 * overload stops if the dialog is cancelled and otherwise hands the chosen path to the sorting
 * renamer. The other directory overloads rename files in the order Directory.GetFiles returns
 * them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.IO;


namespace Torvaza.TorvazaWindowsApplication
{
    public class 文件更名
    {
        public static void 批量更名文件名调试()
        {
            批量更名文件名(true);
        }
        public static void 批量更名文件名(bool 图号顺序)
        {
            批量更名文件名(图号顺序, "");
        }
        public static void 批量更名文件名(bool 图号顺序, string 图名)
        {
            // The template is the given name followed by the single character returned by
            // Conversion.Chr(20000).
            string 文件基名 = 图名 + Conversion.Chr(20000);
            批量更名文件名(文件基名, 图号顺序);
        }
        public static void 批量更名文件名(string 新文件名, bool 图号顺序)
        {
            FolderBrowserDialog 浏览文件夹 = new FolderBrowserDialog();
            string 文件目录 = null;
            if (浏览文件夹.ShowDialog() != DialogResult.OK) return;
            文件目录 = 浏览文件夹.SelectedPath;
            批量更名文件名(新文件名, 文件目录, 图号顺序);
        }
        public static void 批量更名文件名(string 新文件名, string 文件目录, bool 图号顺序)
        {
            string[] 文件名称组 = Directory.GetFiles(文件目录);
            if (文件名称组.Length > 0)
            {

                // When 图号顺序 is false, the sorted names are reversed, so the counter runs from the
                // last name. For example, a.txt and b.txt give b the number 1 and a the number 2.
                var 图号顺序逆序 = !图号顺序;
                Array.Sort(文件名称组);
                if (图号顺序逆序) Array.Reverse(文件名称组);
                for (int i = 0; i < 文件名称组.Length; i++)
                {
                    var 文件名称 = 文件名称组[i];
                    // If the template is "x{0}", the first file, c.txt, becomes x1.txt in the same
                    // folder.
                    File.Move(文件名称, Path.Combine(Path.GetDirectoryName(文件名称), String.Format(新文件名, i + 1) + Path.GetExtension(文件名称)));
                }
            }
        }
        public static void 批量更名文件名(string 新文件名, string 文件目录)
        {
            string[] 文件名称组 = Directory.GetFiles(文件目录);
            if (文件名称组.Length > 0)
            {
                // index counts in step with i, so the numbers start at 1 and follow GetFiles order
                // without any sorting.
                int index = 0;
                string[] 文件名称数组 = 文件名称组;
                for (int i = 0; i < 文件名称数组.Length; i++)
                {
                    var 文件名称 = 文件名称数组[i];
                    File.Move(文件名称, Path.Combine(Path.GetDirectoryName(文件名称), string.Format(新文件名, index + 1) + Path.GetExtension(文件名称)));
                    ++index;
                }
            }
        }
        /// <summary>
        /// 更名文件。
        /// </summary>
        /// <param name="文件目录">要更名的文件所在目录</param>
        public static void 批量更名文件名(string 文件目录)
        {
            // The template is fixed to the single character Conversion.Chr(20016), and the caller
            // cannot supply a name.
            string 文件基名 = Conversion.Chr(20016);
            string[] 文件名称组 = Directory.GetFiles(文件目录);
            if (文件名称组.Length > 0)
            {
                int i = 0;
                string[] 文件名称数组 = 文件名称组;
                for (int i1 = 0; i1 < 文件名称数组.Length; i1++)
                {
                    string 文件名称 = 文件名称数组[i1];
                    File.Move(文件名称, Path.Combine(Path.GetDirectoryName(文件名称), string.Format(文件基名, i + 1) + Path.GetExtension(文件名称)));
                    ++i;
                }
            }
        }
    }
}
