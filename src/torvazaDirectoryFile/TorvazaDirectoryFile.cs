using System;
using System.IO;
using System.Windows.Forms;

namespace Torvaza.torvazaDirectoryFile
{
    /// <summary>
    /// 文件夹和文件路径的选择与检索。
    /// </summary>
    public class TorvazaDirectoryFile
    {
        /// <summary>
        /// 验证文件夹路径。
        /// </summary>
        /// <param name="路径">文件夹路径</param>
        /// <returns>是存在的文件夹时返回该路径，否则返回空串</returns>
        public static string 验证路径是否合法(string 路径)
        {
            if (!Directory.Exists(路径))
            {
                return "";
            }
            return 路径;
        }

        /// <summary>
        /// 得到文件夹下与通配符匹配的文件路径。
        /// </summary>
        /// <param name="文件夹路径">文件夹路径</param>
        /// <param name="通配符">文件名通配符，如：*.jpg</param>
        /// <param name="是否目录树">为true时同时检索各级子文件夹</param>
        /// <returns>文件路径串集合</returns>
        public static string[] 得到文件路径串集合(string 文件夹路径, string 通配符, bool 是否目录树)
        {
            return Directory.GetFiles(文件夹路径, 通配符, 是否目录树 ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// 在对话框中选择文件。
        /// </summary>
        /// <returns>选定的文件路径，取消时返回空串</returns>
        public static string OpenFile()
        {
            OpenFileDialog 打开文件 = new OpenFileDialog();
            if (打开文件.ShowDialog() == DialogResult.OK)
            {
                return 打开文件.FileName;
            }
            return "";
        }
    }
}
