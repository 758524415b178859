/*
 * Reads the system memory status through kernel32's GlobalMemoryStatus and formats it as text, one
 * line per value. GetMemInfo fills a MEMORY_INFO and converts each size field to gigabytes with
 * Utility.ConvertBytes, using three divisions by 1024. It returns the joined lines, and
 * PrintMemInfo shows that text in a message box.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace Torvaza
{
    public class VAV_MDDFM_MEM
    {
        /// <summary>
        /// Sequential layout keeps the fields in declared order, so the native call fills them by
        /// position. The UIntPtr fields are pointer-sized, matching the width of the native size
        /// fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORY_INFO
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public System.UIntPtr dwTotalPhys;
            public System.UIntPtr dwAvailPhys;
            public System.UIntPtr dwTotalPageFile;
            public System.UIntPtr dwAvailPageFile;
            public System.UIntPtr dwTotalVirtual;
            public System.UIntPtr dwAvailVirtual;
        }

        [DllImport("kernel32")]
        static extern void GetWindowsDirectory(System.Text.StringBuilder path, int length);   //取Windows的目录
        [DllImport("kernel32")]
        static extern void GetSystemDirectory(System.Text.StringBuilder path, int length);    //取System的目录

        [DllImport("kernel32")]
        static extern void GlobalMemoryStatus(ref MEMORY_INFO meminfo);                   //取内存的状态
        public static void PrintMemInfo()
        {
         
            MessageBox.Show(GetMemInfo());
        }
        public static string  GetMemInfo()
        {
            MEMORY_INFO mi = new MEMORY_INFO();
            System.Text.StringBuilder sb;
            // The struct is passed by reference and filled in place, so this call must come before
            // any field is read.
            GlobalMemoryStatus(ref mi);
            //内存分段
            sb = new System.Text.StringBuilder();
            // The load figure is written as a bare percentage line with no label, unlike the size
            // lines below.
            sb.Append(mi.dwMemoryLoad.ToString() + "%\r\n");
            // Each size passes through its decimal string form before division, so 17179869184
            // bytes gives 16 and the line reads 16GB.
            decimal n = Utility.ConvertBytes(mi.dwTotalPhys.ToString(),3 );
            sb.Append("总物理内存  :" + n.ToString() + "GB\r\n");
            n = Utility.ConvertBytes(mi.dwAvailPhys.ToString(), 3);
            sb.Append("可使用物理内存 " + n.ToString() + "GB\r\n");
            n = Utility.ConvertBytes(mi.dwTotalPageFile.ToString(), 3);
            sb.Append("总页面文件 : " + n.ToString() + "GB\r\n");
            n = Utility.ConvertBytes(mi.dwAvailPageFile.ToString(), 3);
            sb.Append("可使用页面文件 : " + n.ToString() + "GB\r\n");
            n = Utility.ConvertBytes(mi.dwTotalVirtual.ToString(), 3);
            sb.Append("总虚拟内存 : " + n.ToString() + "GB\r\n");
            n = Utility.ConvertBytes(mi.dwAvailVirtual.ToString(), 3);
            sb.Append("可使用虚拟内存 :" + n.ToString() + "GB\r\n");
            return sb.ToString();
        }
    }
}
